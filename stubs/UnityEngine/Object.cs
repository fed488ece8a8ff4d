// Stand-in of the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), written from the calls in src/. `new GameObject(name)` and `SendMessage` are the
// host's part: the example and the tests build scenes with them and deliver the physics engine's
// contact messages through them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>False for null and for a destroyed object, as the scripts test it.</summary>
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		public static void Destroy(Object obj)
		{
			if (obj)
				obj.Remove();
		}

		internal virtual void Remove()
		{
			destroyed = true;
		}

		/// <summary>The first live component of type T on an active object.</summary>
		public static T FindObjectOfType<T>() where T : Component =>
			Engine.components.OfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// Gives a script's null public fields what Unity's serializer gives them, and calls its Awake
		/// at once on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			Engine.components.Add(component);
			if (component is MonoBehaviour script)
			{
				foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (field.GetValue(script) != null)
						continue;
					if (field.FieldType == typeof(string))
						field.SetValue(script, "");
					else if (field.FieldType.IsArray)
						field.SetValue(script, Array.CreateInstance(field.FieldType.GetElementType(), 0));
					else if (field.FieldType == typeof(UnityEvent))
						field.SetValue(script, new UnityEvent());
				}
				if (activeInHierarchy)
					script.Awaken();
			}
			return component;
		}

		/// <summary>Host: calls methodName, private ones too, on each script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				Engine.Call(script, methodName, value);
		}

		internal override void Remove()
		{
			base.Remove();
			foreach (Component component in components.ToArray())
				component.Remove();
			for (int i = transform.childCount - 1; i >= 0; i--)
				transform.GetChild(i).gameObject.Remove();
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public bool CompareTag(string tag) => gameObject.CompareTag(tag);

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal override void Remove()
		{
			base.Remove();
			gameObject.components.Remove(this);
			Engine.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal void Awaken()
		{
			awoken = true;
			Engine.Call(this, "Awake");
		}

		/// <summary>Runs the routine to its first yield at once; the engine's frames go on with it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Pending { owner = this, routine = routine });
		}

		public void Invoke(string methodName, float time)
		{
			Engine.pending.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.pending.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}
}
