namespace com.bribevex.Common
{
    /// <summary>
    /// Kinds of object that GuidGenerator makes ids for.
    /// </summary>
    public enum ObjectType
    {
        CountDown = 1
    }
}
