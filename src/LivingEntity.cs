/// <summary>
/// An entity that moves by itself.
/// </summary>
public class LivingEntity : Entity
{
	public bool IsJumping { get; set; }
}
