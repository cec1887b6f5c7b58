using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// A part of a screen handled by a plain object: its [AutoUIInject] fields are filled from
    /// the part's node tree. The callers pass no click delegate; they hook their buttons
    /// themselves.
    /// </summary>
    public class UIElementView
    {
        public Transform Transform { get; }

        public UIElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
        {
            Transform = elementViewTransform;
            AutoInjectUI.Inject(this, elementViewTransform);
        }
    }
}
