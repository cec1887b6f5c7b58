namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Watch-a-video-for-energy-or-items screen.
    /// </summary>
    public class VideoForItemUIView : IdiomBaseUIView
    {
    }
}
