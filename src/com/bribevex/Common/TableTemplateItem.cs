namespace com.bribevex.Common
{
    /// <summary>
    /// Item table row: the item's icon.
    /// </summary>
    public class TableTemplateItem
    {
        public int Id;
        public SpriteId SpriteId;
    }
}
