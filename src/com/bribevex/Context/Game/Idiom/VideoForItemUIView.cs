/*
 * Trades a rewarded video for energy. Showing the screen fills the hint and button texts from the
 * text dictionary. A press on Video plays the button sound, then either shows a ready video or
 * asks the SDK to reload one. Only the video's success callback changes any state.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Watch-a-video-for-energy-or-items screen; opened with param 2 (energy) when a start finds
    /// too little energy: a watched video gives the energy of one start.
    /// </summary>
    public class VideoForItemUIView : IdiomBaseUIView
    {
        [AutoUIInject("BG/Text")]
        public Text txt_Hint;

        [AutoUIInject("BG/Video")]
        public EventTriggerListener Video;

        [AutoUIInject("BG/Video/Text")]
        public Text txt_Video;

        [AutoUIInject("BG/Close")]
        public EventTriggerListener Close;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            txt_Hint.text = ManagerMediator.TextDict.GetString(TextDictType.LookVideoGetTiLiHint);
            txt_Video.text = ManagerMediator.TextDict.GetString(TextDictType.LookVideoGetTiLi);
        }

        public void VideoEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // The success callback is passed but no failure callback, so only a finished video
            // leads on to ShowVideoSuccess.
            if (IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.showVideo(ShowVideoSuccess, null);
            }
            else
            {
                // With no video ready, nothing is granted and the screen stays open, so the player
                // can press again later.
                IdiomSDKManager.reloadVideo();
            }
        }

        private void ShowVideoSuccess()
        {
            // Adds the energy of one level start, shows a prompt, tells the main screen to redraw
            // its counters, and finally closes this screen.
            Model.AddEnergy(IdiomModel.LevelEnergy);
            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.GetTiLi));
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomMainUIRefreshSignal.Dispatch();
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
    }
}
