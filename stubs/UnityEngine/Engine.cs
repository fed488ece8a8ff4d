// Stand-in of the Unity engine's frame loop and Time. Engine is the host's part, not Unity's API: the
// example and the tests run frames with Step and Run, and start each scene clean with Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float FrameTime = 0.02f;
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Pending> pending = new List<Pending>();
		internal static int frame;

		/// <summary>A coroutine, or an Invoke by method name, waiting for its time.</summary>
		internal class Pending
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public float due, rate;
		}

		/// <summary>
		/// Runs frames of 0.02 s: Start for scripts not yet started, FixedUpdate, the rigidbody step,
		/// Update, due coroutines and Invokes, LateUpdate; then time moves on.
		/// </summary>
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				Send("FixedUpdate");
				foreach (Rigidbody body in components.OfType<Rigidbody>().ToArray())
					if (body.gameObject.activeInHierarchy)
						body.Step();
				Send("Update");
				foreach (Pending p in pending.ToArray())
				{
					if (p.due > Time.time + 0.001f)
						continue;
					pending.Remove(p);
					if (!p.owner)
						continue;
					if (p.routine != null)
						Resume(p);
					else
					{
						Call(p.owner, p.method);
						if (p.rate > 0)
						{
							p.due += p.rate;
							pending.Add(p);
						}
					}
				}
				Send("LateUpdate");
				frame++;
			}
		}

		public static void Run(float seconds)
		{
			Step((int)Math.Round(seconds / FrameTime));
		}

		/// <summary>Empties the scene and sets time to 0.</summary>
		public static void Reset()
		{
			foreach (Component component in components)
				component.destroyed = component.gameObject.destroyed = true;
			components.Clear();
			pending.Clear();
			ControlFreak2.CF2Input.axes.Clear();
			frame = 0;
		}

		static IEnumerable<MonoBehaviour> Scripts() =>
			components.OfType<MonoBehaviour>().ToArray().Where(s => s && s.enabled && s.gameObject.activeInHierarchy);

		static void Send(string message)
		{
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
			{
				if (!script.awoken)
					script.Awaken();
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in Scripts())
				Call(script, message);
		}

		internal static void Call(MonoBehaviour script, string method, params object[] args)
		{
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>Runs a coroutine to its next yield, and waits for the time it yields.</summary>
		internal static void Resume(Pending p)
		{
			if (!p.routine.MoveNext())
				return;
			p.due = Time.time + (p.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			pending.Add(p);
		}
	}

	public static class Time
	{
		public static float deltaTime => Engine.FrameTime;
		public static float fixedDeltaTime => Engine.FrameTime;
		public static float smoothDeltaTime => Engine.FrameTime;
		public static float time => Engine.frame * Engine.FrameTime;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
