/// <summary>
/// The result of a link: the path's corner points, from the first cell to the second.
/// </summary>
public class LinkDesc {
	public LinkPoint[] points;
}
