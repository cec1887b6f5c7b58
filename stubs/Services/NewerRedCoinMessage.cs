// Stand-in for the red-coin server's message sender: the login message is recorded.
using Stubs;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    /// <summary>Messages to the red-coin server.</summary>
    public class NewerRedCoinMessage
    {
        public static NewerRedCoinMessage Instance { get; } = new NewerRedCoinMessage();

        public void SendLoginMsg() => ServiceLog.Record("NewerRedCoinMessage.SendLoginMsg");
    }
}
