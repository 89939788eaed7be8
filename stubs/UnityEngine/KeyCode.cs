// Stand-in for Unity's KeyCode: the keys that the scripts read.
namespace UnityEngine
{
    public enum KeyCode
    {
        A = 97,
        Z = 122
    }
}
