using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Mediator of a screen: a click on one of the view's nodes runs the action that
    /// ViewEventTriggerActions holds for it.
    /// </summary>
    public class UIMediator : MonoBehaviour
    {
        /// <summary>
        /// The mediated view (subclasses also take it typed, by injection).
        /// </summary>
        public UIView View { get; internal set; }

        public UISignalManager UISignalManager
        {
            get { return Singleton<UISignalManager>.Instance; }
        }

        protected Dictionary<EventTriggerListener, Action> ViewEventTriggerActions { get; set; }

        public virtual void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
        }

        public virtual void OnRemove()
        {
            View.OnClickSignal.RemoveListener(OnClick);
        }

        protected void OnClick(EventTriggerListener listener)
        {
            if (ViewEventTriggerActions != null && ViewEventTriggerActions.TryGetValue(listener, out Action action))
            {
                action();
            }
        }
    }
}
