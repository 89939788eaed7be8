// Stand-in for Unity's Input: what the host presses lasts one frame.
namespace UnityEngine
{
    public static class Input
    {
        internal static int mouseButton = -1;
        internal static KeyCode? key;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseButton == button;
        }

        public static bool GetKeyDown(KeyCode keyCode)
        {
            return key == keyCode;
        }
    }
}
