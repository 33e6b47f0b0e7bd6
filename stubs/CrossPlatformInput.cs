// Stand-in for Unity's Standard Assets cross-platform input: the joystick axes a host sets.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }
}
