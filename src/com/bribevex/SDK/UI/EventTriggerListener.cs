using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Clickable UI node: a click calls OnClickDelegate with this node and the pointer's data.
    /// </summary>
    public class EventTriggerListener : MonoBehaviour
    {
        public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

        public PointerDelegate OnClickDelegate;

        /// <summary>
        /// A click on this node, as the event system sends it; a node that is not active in the
        /// scene takes no click.
        /// </summary>
        public void Click()
        {
            if (gameObject.activeInHierarchy)
            {
                OnClickDelegate?.Invoke(gameObject, new PointerEventData(EventSystem.current));
            }
        }
    }
}
