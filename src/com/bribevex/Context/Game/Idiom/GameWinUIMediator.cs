/*
 * Links the win screen's Exit and Next buttons to their actions. Exit removes its own dictionary
 * entry before calling the view's exit and ending the 3D game, and Next closes the view before
 * calling NextEvent.
 */
using com.bribevex.Common;
using com.bribevex.Context.Event;
using System;
using System.Collections.Generic;

namespace com.bribevex.Context.Game.Idiom
{
    public class GameWinUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public GameWinUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // The dictionary is filled before base.OnRegister so the base class sees both entries.
            ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, Action>()
            {
                { View.Exit,()=>
                    {
                        // The entry is removed first, so a later lookup finds no Exit action and
                        // the exit cannot run twice.
                        ViewEventTriggerActions.Remove(View.Exit);
                        View.ExitEvent();
                        Singleton<EventRouterSingle>.Instance.Trigger(EventName.Game3D_Quit_Game);
                    }
                },
                { View.Next,()=>
                    {
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        View.NextEvent();
                    }
                },
            };
            base.OnRegister();
        }
        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            // Clearing the dictionary after the base removal drops both button actions.
            ViewEventTriggerActions = null;
        }
    }
}
