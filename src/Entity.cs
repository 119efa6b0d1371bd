using UnityEngine;

/// <summary>
/// A thing in the world with health.
/// </summary>
public class Entity : MonoBehaviour
{
	public static Map Map = new Map();

	public int Health = 20;

	public void DamageEntity(int points, Entity attacker)
	{
		Health -= points;
	}
}
