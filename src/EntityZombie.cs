/// <summary>
/// The game's hostile mob.
/// </summary>
public class EntityZombie : EntityMob
{
}
