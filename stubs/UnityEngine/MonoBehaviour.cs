// Stand-in for Unity's MonoBehaviour: Engine sends its messages (Start, Update, OnDestroy, collisions) by name.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }
}
