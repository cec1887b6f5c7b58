namespace com.bribevex.Common
{
    /// <summary>
    /// One plot line: Id is level * 1000 + type * 100 + line number (from 1); Side 0 speaks on the
    /// left, 1 on the right; DialogContent holds the speaker's name, then the line.
    /// </summary>
    public class TableTemplatePlot
    {
        public int Id;
        public int Side;
        public string BGImage;
        public string AvatarImage;
        public string[] DialogContent;
    }
}
