// Stand-in for Unity's UI Button: the host's press invokes onClick; its image is the Image on its object.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public Image image => GetComponent<Image>();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
