/*
 * Tests the room list, its paging and its scaling, the comparator that orders rooms by how well
 * their names match, and the search window built on them. Rooms makes numbered rooms with ids from
 * 1, where room 2 has a password and room 3 is read-only, all with the same counts and rating.
 * Rows reads a table's room rows in child order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests
{
	public RoomTests()
	{
		Scene.New();
	}

	private static List<RoomPack> Rooms(int count, string name = "Castle ")
	{
		return Enumerable.Range(1, count).Select(i => new RoomPack { Id = i, Name = name + i, HasPassword = i == 2, IsReadOnly = i == 3, UserCount = 4, MaxUserCount = 10, Rating = 7 }).ToList();
	}

	private static RoomListItem[] Rows(UITable table)
	{
		return table.GetChildList().Select(t => t.GetComponent<RoomListItem>()).ToArray();
	}

	[Fact]
	public void RoomListAddsOneRowPerNewRoom()
	{
		var list = Scene.Load(Scene.List(RoomType.Rooms));
		ListItem clicked = null;
		list.AddItems(Rooms(3), Scene.RoomRow(), row => clicked = row);
		// Rooms already in the list are not added again, so this call adds only Castle 4; rows are
		// named by a five-digit index.
		list.AddItems(Rooms(4), Scene.RoomRow(), null);
		var rows = Rows(list.Table);
		Assert.Equal(new[] { "00000", "00001", "00002", "00003" }, rows.Select(r => r.name));
		Assert.Equal(new[] { "Castle 1", "Castle 2", "Castle 3", "Castle 4" }, rows.Select(r => r.Text));
		Assert.Equal(new[] { false, true, false, false }, rows.Select(r => r.HasPassword));
		Assert.Equal(new[] { false, false, true, false }, rows.Select(r => r.IsReadOnly));
		// The bottom label shows user count, maximum and rating.
		Assert.Equal("Players: 4/10  Rating: 7", rows[0].BottomLabel.text);
		Scene.Click(rows[1]);
		Assert.Same(rows[1], clicked);
		list.Clear();
		// Clear removes every row from the table.
		Assert.Equal(0, list.Table.transform.childCount);
	}

	[Fact]
	public void ReadOnlyRoomListShowsNoReadOnlyIcon()
	{
		var list = Scene.Load(Scene.List(RoomType.RoomsReadOnly));
		list.AddItems(Rooms(3), Scene.RoomRow(), null);
		// A read-only list type shows no read-only flag on any row, room 3 included.
		Assert.All(Rows(list.Table), r => Assert.False(r.IsReadOnly));
	}

	[Fact]
	public void OnlyAFullPageAsksForMoreAtTheEnd()
	{
		var list = Scene.Load(Scene.List(RoomType.Rooms));
		var asked = new List<int>();
		list.EndReached += (type, count) => asked.Add(count);
		// The first add of 49 rooms brings no request at the end of the scroll.
		list.AddItems(Rooms(49), Scene.RoomRow(), null);
		list.Panel.SetDragAmount(0, 1, false);
		Assert.Empty(asked);
		// Rooms 50 to 99 make a batch of 50; scrolling to the end then asks with the total of 99
		// and shows the bottom loader.
		list.AddItems(Rooms(99).Skip(49).ToList(), Scene.RoomRow(), null);
		list.Panel.SetDragAmount(0, 1, false);
		Assert.Equal(new[] { 99 }, asked);
		Assert.True(list.BottomItemLoader.Enabled);
		// This batch of 50 overlaps rooms 95 to 99, so only 45 are new and the total reported is
		// 144.
		list.AddItems(Rooms(144).Skip(94).ToList(), Scene.RoomRow(), null);
		list.Panel.SetDragAmount(0, 1, false);
		Assert.Equal(new[] { 99, 144 }, asked);
	}

	[Fact]
	public void RoomListScalesWithTheScreen()
	{
		var wide = Scene.Load(Scene.List(RoomType.Rooms));
		Host.Step(0.02f);
		// The table's scale follows the screen shape: 1.1 at the default resolution and 1 / 1.3 at
		// 1024 by 768.
		Assert.Equal(1.1f, wide.Table.transform.localScale.x, 3);
		Screen.SetResolution(1024, 768, true);
		var square = Scene.Load(Scene.List(RoomType.Rooms));
		Host.Step(0.02f);
		Assert.Equal(1 / 1.3f, square.Table.transform.localScale.x, 3);
		Assert.Equal(76, square.Label.width);
	}

	[Fact]
	public void RoomsAreOrderedByHowWellTheirNamesMatch()
	{
		var rooms = new[] { "My castle", "Farm", "Castles", "castle", "A castle" }.Select(n => new RoomPack { Name = n }).ToList();
		rooms.Sort(new RoomPack.RoomComparatorByName("Castle"));
		// An exact case-insensitive match comes first, then a name starting with the text, then
		// names containing it later, and names without it come last.
		Assert.Equal(new[] { "castle", "Castles", "A castle", "My castle", "Farm" }, rooms.Select(r => r.Name));
	}

	private SearchWnd Search(string text)
	{
		// Search wires a new window to the room list, types the text, presses the left button and
		// steps once so the results are built.
		var search = Scene.Load(Scene.SearchWnd());
		Scene.SearchRooms(search);
		search.Show(null, null, null, false, "Search", "Cancel");
		search.Input.value = text;
		Scene.Click(search.LeftButton);
		Host.Step(0.02f);
		return search;
	}

	[Fact]
	public void SearchListsTheMatchingRoomsAndSelectsOne()
	{
		Multiplayer.Instance.Rooms.AddRange(Rooms(3, "Farm ").Concat(new[] { new RoomPack { Id = 10, Name = "Farm" } }));
		var search = Search("farm");
		RoomPack selected = null;
		search.ItemSelected += room => selected = room;
		Assert.Equal("Search results", search.Label.text);
		var rows = Rows(search.ResultTable);
		// Matching ignores case and the exact name comes before the numbered ones.
		Assert.Equal(new[] { "Farm", "Farm 1", "Farm 2", "Farm 3" }, rows.Select(r => r.Text));
		Scene.Click(rows[2]);
		// Clicking a result raises ItemSelected with that room and closes the window.
		Assert.Equal("Farm 2", selected.Name);
		Assert.False(search.Enabled);
	}

	[Fact]
	public void SearchWithoutMatchShowsTheNoResultsRow()
	{
		Multiplayer.Instance.Rooms.AddRange(Rooms(3));
		var rows = Rows(Search("tower").ResultTable);
		// With no match, the table holds a single placeholder row.
		Assert.Equal("No rooms found", rows.Single().Text);
	}

	[Fact]
	public void SearchAsksForTheNextPageAtTheEnd()
	{
		Multiplayer.Instance.Rooms.AddRange(Rooms(200));
		var search = Search("castle");
		// Results come in pages of 50, and scrolling to the end loads the next page.
		Assert.Equal(50, search.ResultTable.transform.childCount);
		search.ResultPanel.SetDragAmount(0, 1, false);
		Host.Step(0.02f);
		Assert.Equal(100, search.ResultTable.transform.childCount);
		Assert.Equal("00099", search.ResultTable.GetChildList().Last().name);
		// Five more rooms are inserted at the front after paging has begun; two more pages then
		// leave 190 rows.
		Multiplayer.Instance.Rooms.InsertRange(0, Rooms(205).Skip(200));
		for (var page = 0; page < 2; page++)
		{
			search.ResultPanel.SetDragAmount(0, 1, false);
			Host.Step(0.02f);
		}
		Assert.Equal(190, search.ResultTable.transform.childCount);
	}
}
