// Stand-in of the Unity engine's UnityEngine.UI Button and Text, written from the calls in src/: they
// only hold what the scripts set and read; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
