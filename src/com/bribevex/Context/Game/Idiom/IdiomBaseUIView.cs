using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Base idiom view, injected with the shared idiom model.
    /// </summary>
    public abstract class IdiomBaseUIView : UIView
    {
        [Inject]
        public IdiomModel Model { get; set; }
    }
}
