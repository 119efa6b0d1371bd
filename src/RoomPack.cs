using System;
using System.Collections.Generic;

/// <summary>
/// A multiplayer room as the server lists it.
/// </summary>
public class RoomPack
{
	public int Id;
	public string Name;
	public bool HasPassword;
	public bool IsReadOnly;
	public int UserCount;
	public int MaxUserCount;
	public int Rating;

	/// <summary>
	/// Orders rooms by how well their names match a search text: the same name first, then names
	/// that start with it, then names that hold it, then the rest; each group by name.
	/// </summary>
	public class RoomComparatorByName : IComparer<RoomPack>
	{
		private readonly string _text;

		public RoomComparatorByName(string text)
		{
			_text = text ?? string.Empty;
		}

		public int Compare(RoomPack a, RoomPack b)
		{
			var result = Rank(a.Name).CompareTo(Rank(b.Name));
			return result != 0 ? result : string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
		}

		private int Rank(string name)
		{
			if (string.Equals(name, _text, StringComparison.OrdinalIgnoreCase)) return 0;
			if (name.StartsWith(_text, StringComparison.OrdinalIgnoreCase)) return 1;
			return name.IndexOf(_text, StringComparison.OrdinalIgnoreCase) >= 0 ? 2 : 3;
		}
	}
}
