using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Main screen: the level map.
    /// </summary>
    public class IdiomMainUIView : IdiomBaseUIView
    {
        /// <summary>
        /// The red-packet button on the screen's node, set up and refreshed when the screen shows.
        /// </summary>
        private RedPacketButtonElementView redPacketButton;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            CloseLevelScreens();
            redPacketButton = new RedPacketButtonElementView(transform, null);
            redPacketButton.Init();
            redPacketButton.Refresh(new RedPacketButtonParameter { IsCanPlayRedPacketAnimation = true, IsRefreshButton = true });
        }

        /// <summary>
        /// Shown with true, the main screen is the return from a level: the screens of that level
        /// close (the win and fail flows open their own loading screen after this).
        /// </summary>
        private void CloseLevelScreens()
        {
            if (!ShowParams.GetParam(0, false))
            {
                return;
            }
            foreach (string uiName in new[] { UIDefine.Name.IdiomFillInTheBlank, UIDefine.Name.GameWin, UIDefine.Name.GameFail, UIDefine.Name.Plot, UIDefine.Name.IdiomLoading })
            {
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(uiName);
            }
        }
    }
}
