namespace com.bribevex.Common
{
    /// <summary>
    /// Board guide of one stage (Id = MapID = stage id): per step, the element ids that take taps
    /// (GIds, a null entry ends the guide) and the one to tap (TIds).
    /// </summary>
    public class TableTemplateGuide
    {
        public int Id;
        public int MapID;
        public int[][] GIds;
        public int[] TIds;
    }
}
