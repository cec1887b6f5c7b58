/*
 * Start command registered for the idiom context; it only writes a log line.
 */
using UnityEngine.iOS;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomStartCommand : CommandBase
    {
        public override void Execute()
        {
            LogManager.Log("Idiom Start Command");
        }
    }
}
