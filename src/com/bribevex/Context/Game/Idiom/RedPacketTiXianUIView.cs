namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Red-packet withdrawal screen.
    /// </summary>
    public class RedPacketTiXianUIView : IdiomBaseUIView
    {
    }
}
