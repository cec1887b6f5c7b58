// Stand-in for the game-server service interface injected into commands; nothing is called on it.
namespace com.bribevex.SDK.Message
{
    /// <summary>The game-server service.</summary>
    public interface IGSService
    {
    }
}
