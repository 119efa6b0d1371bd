/// <summary>
/// Where a map comes from: a save, or generated at random or flat.
/// </summary>
public enum MapType
{
	Saved,
	Random,
	Flat
}
