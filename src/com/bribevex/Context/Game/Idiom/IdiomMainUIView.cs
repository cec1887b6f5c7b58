namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Main screen: the level map.
    /// </summary>
    public class IdiomMainUIView : IdiomBaseUIView
    {
    }
}
