// Stand-in of the Unity engine's UnityEngine.Events, written from the calls in src/. AddListener is
// the host's part: the Inspector's listeners, which the example and the tests add.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction listener in listeners.ToArray())
				listener();
		}
	}
}
