/// <summary>
/// A piece that takes damage from clears and skills next to it.
/// </summary>
public interface IHurtAble
{
}
