// Stand-in for Unity's UI (UnityEngine.UI): texts, images, buttons and toggles.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Controls only hold values; no drawing or pointer input reaches them here.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public class ButtonClickedEvent : UnityEvent { }
    }

    public class Toggle : Selectable
    {
        bool on;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public class ToggleEvent : UnityEvent<bool> { }

        /// <summary>A new value tells onValueChanged.</summary>
        public bool isOn
        {
            get { return on; }
            set { if (on != value) { on = value; onValueChanged.Invoke(value); } }
        }
    }
}
