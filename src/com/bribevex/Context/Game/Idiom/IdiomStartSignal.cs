using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Signal that starts the idiom context.
    /// </summary>
    public class IdiomStartSignal : Signal
    {
    }
}
