/// <summary>
/// A set of skins sold together.
/// </summary>
public class SkinPack
{
}
