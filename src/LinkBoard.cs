using System.Collections.Generic;

/// <summary>
/// Link-up board: a grid of item tiles. Two tiles of the same item link when a path of straight
/// segments through empty cells, with at most maxDegree turns, joins them; the path may run along
/// the ring of cells just outside the grid.
/// </summary>
public class LinkBoard {
	private const int EMPTY = -1;
	// Item of each cell, indexed [x + 1, y + 1] so that the outside ring is part of the array.
	private int[,] cells;
	private int maxDegree;

	public Link recommandLink;

	public void initBoard(BarrierData barrierData) {
		int width = barrierData.horizontalMax;
		int height = barrierData.verticalMax;
		maxDegree = barrierData.maxDegree;
		cells = new int[width + 2, height + 2];
		int next = 0;
		for (int x = 0; x < width + 2; x++) {
			for (int y = 0; y < height + 2; y++) {
				cells [x, y] = EMPTY;
			}
		}
		// Tiles take the items column by column.
		for (int x = 0; x < width; x++) {
			for (int y = 0; y < height; y++) {
				if (barrierData.boardColumn [x].patches [y].inPattern) {
					cells [x + 1, y + 1] = barrierData.items [next++];
				}
			}
		}
		recommandLink = null;
	}

	public bool isCanLink(LinkPoint p1, LinkPoint p2) {
		return findPath (p1, p2);
	}

	/// <summary>
	/// Removes both tiles when they can link. Returns null and changes nothing otherwise.
	/// </summary>
	public LinkDesc link(LinkPoint p1, LinkPoint p2) {
		if (!findPath (p1, p2)) {
			return null;
		}
		cells [p1.x + 1, p1.y + 1] = EMPTY;
		cells [p2.x + 1, p2.y + 1] = EMPTY;
		return new LinkDesc ();
	}

	/// <summary>
	/// Finds the first linkable pair (column by column) and stores it in recommandLink; false and
	/// null when none is left.
	/// </summary>
	public bool recommand() {
		recommandLink = null;
		List<LinkPoint> tiles = new List<LinkPoint> ();
		for (int x = 1; x < cells.GetLength (0) - 1; x++) {
			for (int y = 1; y < cells.GetLength (1) - 1; y++) {
				if (cells [x, y] != EMPTY) {
					tiles.Add (new LinkPoint (x - 1, y - 1));
				}
			}
		}
		for (int i = 0; i < tiles.Count; i++) {
			for (int j = i + 1; j < tiles.Count; j++) {
				if (isCanLink (tiles [i], tiles [j])) {
					recommandLink = new Link ();
					recommandLink.points = new LinkPoint[] { tiles [i], tiles [j] };
					recommandLink.state = LinkState.Available;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Whether a path with at most maxDegree turns joins two tiles of the same item. Breadth first
	/// by segments: each round runs straight lines from the cells the previous round reached.
	/// </summary>
	private bool findPath(LinkPoint p1, LinkPoint p2) {
		int item = cells [p1.x + 1, p1.y + 1];
		if (item == EMPTY || item != cells [p2.x + 1, p2.y + 1] || (p1.x == p2.x && p1.y == p2.y)) {
			return false;
		}
		int width = cells.GetLength (0);
		int height = cells.GetLength (1);
		bool[,] reachedBefore = new bool[width, height];
		List<LinkPoint> frontier = new List<LinkPoint> ();
		frontier.Add (new LinkPoint (p1.x + 1, p1.y + 1));
		reachedBefore [p1.x + 1, p1.y + 1] = true;
		int[] dx = { 1, -1, 0, 0 };
		int[] dy = { 0, 0, 1, -1 };
		for (int segment = 0; segment <= maxDegree && frontier.Count > 0; segment++) {
			List<LinkPoint> reached = new List<LinkPoint> ();
			foreach (LinkPoint from in frontier) {
				for (int d = 0; d < 4; d++) {
					int x = from.x + dx [d];
					int y = from.y + dy [d];
					for (; x >= 0 && y >= 0 && x < width && y < height; x += dx [d], y += dy [d]) {
						if (x == p2.x + 1 && y == p2.y + 1) {
							return true;
						}
						if (cells [x, y] != EMPTY) {
							break;
						}
						if (!reachedBefore [x, y]) {
							reachedBefore [x, y] = true;
							reached.Add (new LinkPoint (x, y));
						}
					}
				}
			}
			frontier = reached;
		}
		return false;
	}
}
