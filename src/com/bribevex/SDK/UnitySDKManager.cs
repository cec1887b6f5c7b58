using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Persistent SDK object holding the player's save record.
    /// </summary>
    public class UnitySDKManager : MonoBehaviour
    {
        private GameRecordData gameRecord;

        public GameRecordData GameRecord
        {
            get { return gameRecord ?? (gameRecord = new GameRecordData()); }
        }
    }
}
