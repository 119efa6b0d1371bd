/*
 * Fills the cache from the Skins resource on the first GetSkin call. An unknown id gives null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's skins, read from the id;name;price lines of Resources/Skins.
/// </summary>
public static class SkinHelper
{
	private static Dictionary<string, Skin> _skins;

	public static Skin GetSkin(string skinId)
	{
		if (_skins == null)
		{
			_skins = new Dictionary<string, Skin>();
			foreach (var line in Resources.Load<TextAsset>("Skins").text.Split('\n'))
			{
				var fields = line.Trim().Split(';');
				// Lines without exactly three fields are skipped, a repeated id replaces the
				// earlier skin, and a non-integer price makes int.Parse throw.
				if (fields.Length == 3) _skins[fields[0]] = new Skin { Id = fields[0], Name = fields[1], Price = int.Parse(fields[2]) };
			}
		}
		Skin skin;
		return _skins.TryGetValue(skinId, out skin) ? skin : null;
	}
}
