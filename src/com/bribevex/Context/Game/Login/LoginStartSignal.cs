/*
 * Parameterless signal type that serves as the login context's start signal.
 */
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Login
{
    public class LoginStartSignal : Signal
    {
    }
}
