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
            redPacketButton = new RedPacketButtonElementView(transform, null);
            redPacketButton.Init();
            redPacketButton.Refresh(new RedPacketButtonParameter { IsCanPlayRedPacketAnimation = true, IsRefreshButton = true });
        }
    }
}
