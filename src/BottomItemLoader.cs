using UnityEngine;

/// <summary>
/// The loading row at the end of a list.
/// </summary>
public class BottomItemLoader : MonoBehaviour
{
	public bool Enabled
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}
}
