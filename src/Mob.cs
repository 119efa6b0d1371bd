/// <summary>
/// A creature of the world: it ages by one each update.
/// </summary>
public abstract class Mob : LivingEntity
{
	public string[] AttackAnimation;
	public EntityModel Model;
	public int Age;

	/// <summary>
	/// Awake and Update are private, so subclasses hook in through AwakeInternal and
	/// OnLivingUpdate.
	/// </summary>
	private void Awake()
	{
		AwakeInternal();
	}

	private void Update()
	{
		OnLivingUpdate();
	}

	protected virtual void AwakeInternal()
	{
	}

	/// <summary>
	/// Update calls only this, once a frame, so an override that skips the base stops Age from
	/// counting.
	/// </summary>
	public virtual void OnLivingUpdate()
	{
		Age++;
	}

	public abstract float GetBlockPathWeight(int x, int y, int z);

	public abstract void AttackEntityAsMob(Entity entity);

	public abstract int AttackPoints { get; }

	public abstract CreatureType CreatureType { get; }

	public abstract int GetMinRequiredSpawnLight();

	public abstract int GetMaxRequiredSpawnLight();
}
