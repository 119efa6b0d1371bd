using UnityEngine;

/// <summary>
/// Base of the game's windows.
/// </summary>
public class DefaultWnd : MonoBehaviour
{
	/// <summary>
	/// The button that closed a window.
	/// </summary>
	public enum Result
	{
		LeftButton,
		RightButton
	}
}
