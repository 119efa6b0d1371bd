using UnityEngine;

/// <summary>
/// The in-game screen; holds the message box that in-game windows use.
/// </summary>
public class HUD : MonoBehaviour
{
	public MessageWnd MessageWnd;

	public static HUD Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}
}
