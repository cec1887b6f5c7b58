using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Base idiom mediator.
    /// </summary>
    public abstract class IdiomBaseUIMediator : UIMediator
    {
    }
}
