/*
 * Connects LoginUIView to its handlers. On register it listens to the view's click signal and maps
 * the WeiXin login trigger to the view's WeiXin login call; on remove it undoes both.
 */
using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.Login
{
    public class LoginUIMediator : LoginBaseUIMediator
    {
        public const string Platform_QQ = "1";
        public const string Platform_WX = "2";
        [Inject]
        public LoginUIView View { get; set; }
        
        public override void OnRegister()
        {
            base.OnRegister();

            View.OnClickSignal.AddListener(OnClick);
            
            // Assigning the dictionary on register and setting it to null on remove ties the
            // WeiXin trigger's action to the mediator's lifetime.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
               {View.WeiXinLogin,(()=>
                    {
                        View.WeiXinLoginEvent();
                    })},
            };
        }


        public override void OnRemove()
        {
            base.OnRemove();

            View.OnClickSignal.RemoveListener(OnClick);

            ViewEventTriggerActions = null;
        }

    }
}
