namespace com.bribevex.Common
{
    /// <summary>
    /// Goal table row: Id is Utils.GetTargetIdByTypeAndColor of the piece that counts for it.
    /// </summary>
    public class TableTemplateTarget
    {
        public int Id;
        public string TextureName;
    }
}
