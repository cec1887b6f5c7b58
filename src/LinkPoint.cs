/// <summary>
/// A cell of the link-up board: column x, row y. -1 and the size mark the ring just outside the grid.
/// </summary>
public class LinkPoint {
	public int x;
	public int y;

	public LinkPoint(int x, int y) {
		this.x = x;
		this.y = y;
	}
}
