namespace com.bribevex.Common
{
    /// <summary>
    /// Sorting layer names; ToString() gives the layer name.
    /// </summary>
    public enum SortingLayerType
    {
        DefaultPlus1
    }
}
