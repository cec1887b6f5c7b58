using System;
using System.Collections.Generic;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// A screen. When shown, its [AutoUIInject] fields are filled, its clickable nodes report to
    /// OnClickSignal, the context that bound its type mediates it, then InitAfterShow runs.
    /// </summary>
    public class UIView : MonoBehaviour
    {
        /// <summary>
        /// How each bound view type gets its mediator (filled by SignalMVCSContext.BindUIView).
        /// </summary>
        internal static readonly Dictionary<Type, Func<UIView, UIMediator>> Mediations = new Dictionary<Type, Func<UIView, UIMediator>>();

        /// <summary>
        /// The screens shown, by name.
        /// </summary>
        private static readonly Dictionary<string, UIView> shownViews = new Dictionary<string, UIView>();

        private bool shown;
        private UIMediator mediator;

        public string UIName { get; private set; }

        public object[] ShowParams { get; private set; }

        public Signal<EventTriggerListener> OnClickSignal { get; } = new Signal<EventTriggerListener>();

        /// <summary>
        /// Closes the screen of that name if one is shown: OnHide, its mediator's OnRemove, then
        /// the screen is destroyed.
        /// </summary>
        internal static void Close(string uiName)
        {
            if (!shownViews.TryGetValue(uiName, out UIView view))
            {
                return;
            }
            shownViews.Remove(uiName);
            if (view == null)
            {
                return;
            }
            view.OnHide();
            if (view.mediator != null)
            {
                view.mediator.OnRemove();
            }
            Destroy(view.gameObject);
        }

        internal void Show(string uiName, object[] showParams)
        {
            shown = true;
            UIName = uiName;
            ShowParams = showParams;
            shownViews[uiName] = this;
            AutoInjectUI.Inject(this, transform);
            foreach (EventTriggerListener listener in GetComponentsInChildren<EventTriggerListener>(true))
            {
                listener.OnClickDelegate += (go, data) => OnClickSignal.Dispatch(listener);
            }
            mediator = Mediations.TryGetValue(GetType(), out Func<UIView, UIMediator> mediate) ? mediate(this) : null;
            InitAfterShow();
        }

        /// <summary>
        /// A screen the scene holds from the start shows itself, named after its node.
        /// </summary>
        private void Start()
        {
            if (!shown)
            {
                Show(name, null);
            }
        }

        /// <summary>
        /// Runs once the screen is filled, injected and mediated; the screen comes to the front.
        /// </summary>
        protected virtual void InitAfterShow()
        {
            transform.SetAsLastSibling();
        }

        /// <summary>
        /// Runs when the screen closes, before its mediator is removed; the screen is hidden.
        /// </summary>
        protected virtual void OnHide()
        {
            gameObject.SetActiveSilent(false);
        }
    }
}
