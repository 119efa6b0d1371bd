/*
 * Named properties over Language.Get, grouped by screen in nested static classes. Each getter
 * looks its key up on every read, so a key with no entry shows as the key itself.
 */
namespace Assets.Scripts.Enums
{
	/// <summary>
	/// The game's texts, by where they are shown.
	/// </summary>
	public static class LangResources
	{
		/// <summary>
		/// The store's texts, among them the messages for rewarded videos and for Twitter checks
		/// that fail.
		/// </summary>
		public static class Store
		{
			public static string RewardedVideoPorblemTitle
			{
				get { return Language.Get("Store_REWARDED_VIDEO_PROBLEM"); }
			}

			public static string TryAgainLater
			{
				get { return Language.Get("Store_TRY_AGAIN_LATER"); }
			}

			public static string CheckTweetFailedMessage
			{
				get { return Language.Get("Store_CHECK_TWEET_FAILED"); }
			}

			public static string CheckTwitterFollowFailedMessage
			{
				get { return Language.Get("Store_CHECK_FOLLOW_FAILED"); }
			}
		}

		public static class Errors
		{
			public static string Error
			{
				get { return Language.Get("Errors_ERROR"); }
			}
		}

		public static class Messages
		{
			public static string ChoosePlayer
			{
				get { return Language.Get("Messages_CHOOSE_PLAYER"); }
			}

			public static string EnterReportDescr
			{
				get { return Language.Get("Messages_ENTER_REPORT_DESCR"); }
			}

			public static string NoMessagesFromPlayer
			{
				get { return Language.Get("Messages_NO_MESSAGES_FROM_PLAYER"); }
			}
		}
	}
}
