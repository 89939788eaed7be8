// Stand-in for TextMesh Pro's TextMeshProUGUI: nothing is drawn; it holds its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }
}
