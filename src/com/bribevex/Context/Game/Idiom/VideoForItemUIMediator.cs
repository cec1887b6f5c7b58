using System;
using System.Collections.Generic;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Routes the video screen's buttons to the view: Video plays the video, Close closes.
    /// </summary>
    public class VideoForItemUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public VideoForItemUIView View { get; set; }

        public override void OnRegister()
        {
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Video, View.VideoEvent },
                { View.Close, () => UISignalManager.CloseUISignal.Dispatch(View.UIName) },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            ViewEventTriggerActions = null;
        }
    }
}
