/*
 * Connects RedPacketTiXianJiLuUIView to UI signals: on register it adds the view's click listener
 * and maps its Quit button to closing the view, and on remove it undoes both after the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using DG.Tweening;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace com.bribevex.Context.Game.Idiom
{
    public class RedPacketTiXianJiLuUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public RedPacketTiXianJiLuUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // Quit is the only mapped button; tapping it dispatches a close for this view's
            // UIName.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()     
            {
                {View.Quit, ()=>UISignalManager.CloseUISignal.Dispatch(View.UIName)},
            };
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
