/// <summary>
/// The kinds of creature.
/// </summary>
public enum CreatureType
{
	Monster
}
