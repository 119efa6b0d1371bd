// Stand-in for the game server's client, which can't be had here: it holds the rooms the host gives
// it and answers room searches from them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Multiplayer : MonoBehaviour
{
	private static Multiplayer _instance;

	/// <summary>
	/// The rooms on the server; the host fills it.
	/// </summary>
	public readonly List<RoomPack> Rooms = new List<RoomPack>();

	public event Action<List<RoomPack>> SearchRoomListed;

	public static Multiplayer Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("Multiplayer").AddComponent<Multiplayer>();
			}
			return _instance;
		}
	}

	public bool IsUserActive { get; set; }

	/// <summary>
	/// Answers on the next frame, as the server would later, with at most 50 of the rooms whose
	/// names hold the text, from the offset on.
	/// </summary>
	public void RoomSearch(string text, int offset)
	{
		StartCoroutine(Answer(Rooms.Where(r => r.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).Skip(offset).Take(50).ToList()));
	}

	private IEnumerator Answer(List<RoomPack> found)
	{
		yield return null;
		if (SearchRoomListed != null)
		{
			SearchRoomListed(found);
		}
	}
}
