using UnityEngine;

/// <summary>
/// An object that lives as long as the game, for coroutines that must outlive the screens that
/// start them.
/// </summary>
public class Immortal : MonoBehaviour
{
	private static Immortal _instance;

	public static Immortal Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("Immortal").AddComponent<Immortal>();
			}
			return _instance;
		}
	}
}
