// Stand-in for Unity's UI Image: nothing is drawn; it holds its sprite, colour and fill amount.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }
}
