using UnityEngine;

/// <summary>
/// The game's sounds.
/// </summary>
public static class Audio
{
	public static void PlayButtonClick()
	{
		AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Sounds/ButtonClick"), Vector3.zero);
	}
}
