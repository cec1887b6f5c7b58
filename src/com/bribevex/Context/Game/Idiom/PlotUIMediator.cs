/*
 * Connects the plot screen to its view while the mediator is registered: it listens for the view's
 * clicks and pairs each button with a view handler, and removal undoes both.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Routes the plot's Skip and Forward buttons to the view.
    /// </summary>
    public class PlotUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public PlotUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // Skip goes to SkipEvent and Forward to ForwardEvent; the table is filled before the
            // base registration runs.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Skip, View.SkipEvent },
                { View.Forward, View.ForwardEvent },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            // Cleared after the base removal so that no trigger still points at this view's
            // handlers.
            ViewEventTriggerActions = null;
        }
    }
}
