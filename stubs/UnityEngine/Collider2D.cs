// Stand-in for Unity's 2D colliders: a box of size centred on its object (rotation ignored), solid or a trigger.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;
    }
}
