using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Base of the data classes saved as JSON.
    /// </summary>
    [Serializable]
    public class JsonData
    {
    }
}
