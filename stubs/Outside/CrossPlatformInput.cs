// Stand-in for the Standard Assets' cross-platform input (not its code): the virtual axes that the
// on-screen sticks set, here set by the host.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;

        /// <summary>
        /// What an on-screen stick does when the player moves it.
        /// </summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void Reset() => axes.Clear();
    }
}
