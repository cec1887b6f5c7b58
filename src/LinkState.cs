/// <summary>
/// State of a recommended link.
/// </summary>
public enum LinkState {
	Available
}
