using System;
using UnityEngine;

/// <summary>
/// The player's keys: raises EscapePressed for the Escape (back) key.
/// </summary>
public class PlayerInput : MonoBehaviour
{
	private static PlayerInput _instance;

	public event Action EscapePressed;

	public static PlayerInput Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("PlayerInput").AddComponent<PlayerInput>();
			}
			return _instance;
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && EscapePressed != null)
		{
			EscapePressed();
		}
	}
}
