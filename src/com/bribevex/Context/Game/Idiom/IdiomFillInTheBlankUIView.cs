namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Play screen shown over the board while a level is played.
    /// </summary>
    public class IdiomFillInTheBlankUIView : IdiomBaseUIView
    {
    }
}
