using System.IO;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    /// <summary>
    /// Red-coin player data kept on the device.
    /// </summary>
    public class NewerRedCoinModel : Singleton<NewerRedCoinModel>
    {
        /// <summary>
        /// The stored red-coin player id (file PlayerID.txt in the persistent data folder), or ""
        /// when none is stored.
        /// </summary>
        public string GetPlayerID()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerID.txt");
            return File.Exists(path) ? File.ReadAllText(path).Trim() : "";
        }
    }
}
