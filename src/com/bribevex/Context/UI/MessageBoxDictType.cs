namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Message box kinds; MessageBox3 is the update notice with a confirm button.
    /// </summary>
    public enum MessageBoxDictType
    {
        MessageBox3 = 3
    }
}
