/// <summary>
/// The kinds of room list.
/// </summary>
public enum RoomType
{
	Rooms,
	RoomsReadOnly
}
