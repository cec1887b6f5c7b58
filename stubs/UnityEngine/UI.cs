// Stand-in for the Unity engine's UI (Canvas, UnityEngine.UI, UnityEngine.EventSystems): component state only; nothing is laid out or drawn.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
    }

    public abstract class UIBehaviour : MonoBehaviour { }

    public abstract class BaseRaycaster : UIBehaviour { }

    /// <summary>Source of UI pointer events. The headless screen has no laid-out UI to hit, so the pointer is never over it.</summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem s_current;

        /// <summary>The scene's event system, made on an "EventSystem" object when the scene has none.</summary>
        public static EventSystem current
        {
            get
            {
                if (s_current == null) s_current = Object.FindObjectOfType<EventSystem>() ?? new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_current;
            }
        }

        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    /// <summary>Something drawn on a canvas.</summary>
    public class Graphic : UIBehaviour
    {
        Color m_color = Color.white;

        public virtual Color color { get => m_color; set => m_color = value; }

        /// <summary>Sizes the rect to the content's own size; a plain graphic has none.</summary>
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        /// <summary>The rect takes the sprite's size.</summary>
        public override void SetNativeSize()
        {
            if (sprite != null) ((RectTransform)transform).sizeDelta = sprite.rect.size;
        }
    }

    public class Text : MaskableGraphic
    {
        string m_text = "";

        public virtual string text { get => m_text; set => m_text = value; }
    }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable { }

    public class GraphicRaycaster : BaseRaycaster { }
}
