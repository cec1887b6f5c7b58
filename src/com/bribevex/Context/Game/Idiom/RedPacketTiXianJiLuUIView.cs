using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Withdrawal-record screen; Quit closes it.
    /// </summary>
    public class RedPacketTiXianJiLuUIView : IdiomBaseUIView
    {
        [AutoUIInject("Quit")]
        public EventTriggerListener Quit;
    }
}
