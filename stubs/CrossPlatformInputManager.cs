// Stand-in for the Standard Assets' CrossPlatformInputManager: virtual buttons that on-screen controls press
// and release with SetButtonDown and SetButtonUp, read with GetButton and GetButtonDown. Written from its
// callers; not the Standard Assets' code.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Buttons buttons = new Buttons();

        public static bool GetButton(string name) => buttons.Held(name);
        public static bool GetButtonDown(string name) => buttons.Down(name);
        public static void SetButtonDown(string name) => buttons.Press(name);
        public static void SetButtonUp(string name) => buttons.Release(name);
    }
}
