namespace com.bribevex.SDK
{
    /// <summary>
    /// What the channel SDK returns on sign-in (LoginModel.SDKData).
    /// </summary>
    public class SDKData
    {
    }
}
