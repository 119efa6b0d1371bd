/// <summary>
/// The game's table of list rows.
/// </summary>
public class UITablePositioned : UITable
{
}
