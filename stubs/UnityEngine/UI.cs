// A plain stand-in for the Unity engine, which is not rebuilt: the UI components and their click
// event, with only the members that the scripts and example/ call.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction _calls;

        public void AddListener(UnityAction call) { _calls += call; }
        public void Invoke() { if (_calls != null) { _calls(); } }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.black;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class InputField : Selectable
    {
        private string _text = string.Empty;

        /// <summary>
        /// Null is kept as an empty string.
        /// </summary>
        public string text { get { return _text; } set { _text = value ?? string.Empty; } }
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
