namespace com.bribevex.Common
{
    /// <summary>
    /// Stage table row. Cells holds the board row by row from the top; each code is
    /// ElementType * 100 + ElementColor * 10 + hit points (0 = part of a larger piece or empty).
    /// Covers lists bubbles and cages as [x, y, ElementType] with row 0 at the bottom.
    /// </summary>
    public class TableTemplateStage
    {
        public int Id;
        public int TemplateId;
        public int[] TargetId;
        public int[] TargetNum;
        public int Step;
        public int MaxScore;
        public int[] Colors;
        public int[][] Cells;
        public int[][] Covers;
    }
}
