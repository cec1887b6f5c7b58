/// <summary>
/// Degree figures of a link path, compared and sorted by LinkUpUtil.
/// </summary>
public class LinkPath {
	// Turns of the path that removes the pair.
	public int degree;
	// Length of the longest degenerate path.
	public int lowDegree;
	public bool degreePathExist;
}
