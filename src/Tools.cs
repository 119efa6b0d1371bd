using UnityEngine;

namespace Assets.Scripts.Tools
{
	/// <summary>
	/// Screen measures of the game's user interface.
	/// </summary>
	public static class Tools
	{
		public const float SmallMargin = 10f;
		public const float BigMargin = 20f;

		/// <summary>
		/// The screen in NGUI's units: the root's height, and the width that keeps the screen's
		/// aspect.
		/// </summary>
		public static Vector2 NGUIScreenResolution
		{
			get
			{
				float height = NGUITools.FindActive<UIRoot>()[0].manualHeight;
				return new Vector2(height * Screen.width / Screen.height, height);
			}
		}
	}
}
