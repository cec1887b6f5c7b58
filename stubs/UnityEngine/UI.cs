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
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public abstract class UIBehaviour : MonoBehaviour { }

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

        public bool IsPointerOverGameObject() => false;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    /// <summary>Something drawn on a canvas.</summary>
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        /// <summary>The rect takes the sprite's size.</summary>
        public void SetNativeSize()
        {
            if (sprite != null) ((RectTransform)transform).sizeDelta = sprite.rect.size;
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Button : UIBehaviour { }

    public class GraphicRaycaster : UIBehaviour { }
}
