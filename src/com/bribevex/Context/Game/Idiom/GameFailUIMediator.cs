using System;
using System.Collections.Generic;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Routes the level-start dialog's and the fail panel's buttons to the view: Exit and Restart
    /// start the level, the Close buttons leave and close the dialog, the item buttons select.
    /// </summary>
    public class GameFailUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public GameFailUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            Action close = () =>
            {
                View.CloseEvent();
                UISignalManager.CloseUISignal.Dispatch(View.UIName);
            };
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Exit, View.ExitEvent },
                { View.Restart, View.ExitEvent },
                { View.Close, close },
                { View.FailBGClose, close },
            };
            for (int i = 0; i < View.Items3_Button.Length; i++)
            {
                int index = i;
                ViewEventTriggerActions.Add(View.Items3_Button[i], () => View.SelectEvent(index));
                ViewEventTriggerActions.Add(View.FailBGItems3_Button[i], () => View.SelectEvent(index));
            }
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
