using System;

/// <summary>
/// Scroll view that raises BottomReached when its content is scrolled to the end.
/// </summary>
public class UIScrollViewAdv : UIScrollView
{
	public event Action BottomReached;

	public override void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		base.SetDragAmount(x, y, updateScrollbars);
		if (y >= 1f && BottomReached != null)
		{
			BottomReached();
		}
	}
}
