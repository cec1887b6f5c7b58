namespace com.bribevex.SDK
{
    /// <summary>
    /// The player's save record held by UnitySDKManager.
    /// </summary>
    public class GameRecordData
    {
        public RoleRecord Role = new RoleRecord();
    }
}
