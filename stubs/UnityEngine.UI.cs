// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events):
// only the members the code, the example and the tests use. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke() => listeners.ForEach(call => call());

        internal UnityEvent Copy()
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        static readonly Material defaultMaterial = new Material("Default UI Material");
        Material assigned;
        public Color color = Color.white;

        /// <summary>The shared default material until one is assigned.</summary>
        public Material material
        {
            get => assigned ?? defaultMaterial;
            set => assigned = value;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
    }

    public class Selectable : UIBehaviour
    {
        public ColorBlock colors;

        public void Select() { }
        public void OnSelect(BaseEventData eventData) { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override Component Copy()
        {
            var copy = (Button)base.Copy();
            // A copy keeps listeners added with AddListener; Unity's Instantiate carries over only
            // listeners saved in the inspector.
            copy.onClick = (ButtonClickedEvent)onClick.Copy();
            return copy;
        }
    }

    public class Slider : Selectable
    {
        float current;

        public float value
        {
            get => current;
            // Clamped to a fixed 0..1 and raises no onValueChanged; Unity's Slider clamps to its
            // minValue and maxValue and raises onValueChanged.
            set => current = System.Math.Clamp(value, 0f, 1f);
        }
    }
}
