/// <summary>
/// The result of a link; nothing in this fragment reads more than that one was made.
/// </summary>
public class LinkDesc {
}
