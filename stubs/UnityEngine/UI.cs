// Stand-in for the Unity engine's UI (Canvas, UnityEngine.UI, UnityEngine.EventSystems): component state only; nothing is laid out or drawn.
using System;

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
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public abstract class AbstractEventData
    {
        public bool used { get; private set; }
        public void Use() { used = true; }
    }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
        public GameObject selectedObject { get; set; }
    }

    /// <summary>A pointer event: where, which pointer, and on what.</summary>
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public GameObject pointerPress { get; set; }
    }

    public abstract class UIBehaviour : MonoBehaviour { }

    public abstract class BaseRaycaster : UIBehaviour { }

    /// <summary>Source of UI pointer events. The headless screen has no laid-out UI to hit, so no pointer is ever over it.</summary>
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
            set { s_current = value; }
        }

        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    /// <summary>Something drawn on a canvas: colour and raycast flag.</summary>
    public class Graphic : UIBehaviour
    {
        Color m_color = Color.white;

        public virtual Color color { get { return m_color; } set { m_color = value; } }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        /// <summary>Sizes the rect to the content's own size (Image: its sprite).</summary>
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;

        public override void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class Text : MaskableGraphic
    {
        string m_text = "";

        public virtual string text { get { return m_text; } set { m_text = value; } }
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class GraphicRaycaster : BaseRaycaster { }
}
