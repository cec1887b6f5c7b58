/// <summary>
/// The result of a link; nothing reads more than that one was made.
/// </summary>
public class LinkDesc {
}
