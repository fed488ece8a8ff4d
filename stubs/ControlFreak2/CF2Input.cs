// Stand-in of ControlFreak2's CF2Input, the touch controls (a device): GetAxis gives the value last
// set for an axis, 0 for one never set. SetAxis is the device's part, used by the example and the
// tests; Engine.Reset clears the axes with the scene.
using System.Collections.Generic;

namespace ControlFreak2
{
	public static class CF2Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}
	}
}
