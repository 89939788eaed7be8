// Stand-in for Unity's Collision2D: the other object of a collision.
namespace UnityEngine
{
    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
