/// <summary>
/// A linkable pair of cells found by LinkBoard.recommand.
/// </summary>
public class Link {
	public LinkPoint[] points;
	public LinkState state;
}
