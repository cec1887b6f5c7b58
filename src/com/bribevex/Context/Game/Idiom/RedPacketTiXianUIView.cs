using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Red-packet withdrawal screen.
    /// </summary>
    public class RedPacketTiXianUIView : IdiomBaseUIView
    {
        /// <summary>
        /// The work list on the Work node, built when the screen shows.
        /// </summary>
        private WorkScrollView workScrollView;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            workScrollView = new WorkScrollView(transform.Find("Work"), null);
            workScrollView.Refresh();
        }
    }
}
