// Stand-in for Unity's SpriteRenderer: nothing is drawn; it holds its sprite and whether it is shown.
namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }
}
