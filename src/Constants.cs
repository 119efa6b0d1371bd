/*
 * Gathers the game's fixed values: scene names, PlayerPrefs keys, web links, sprite names, input
 * limits, networking settings and save-file path templates. Most members are compile-time
 * constants. The path properties are recomputed on each read from Globals.GameType or a storage
 * path, and the world web URLs are static fields built from the host and port constants. Several
 * path members return templates that still contain {0} and {1}, so callers must fill them in with
 * string.Format before use.
 */
using UnityEngine;

/// <summary>
/// Container of the constants of the game.
/// </summary>
public class Constants
{
	/// <summary>
	/// This is a static field rather than a const, so it can be reassigned at run time and readers
	/// always see the current value. It sits beside PriceListFilePath, the price list file
	/// location.
	/// </summary>
	public static string PriceListFileCryptoKey = "PLACEHOLDER_KEY_";

	/// <summary>
	/// Container of the names of the scenes of the game.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Scene names are plain strings, so changing a value changes which scene a name-based
		/// lookup finds.
		/// </summary>
		public const string Menu = "Menu";
		public const string Game = "Game";
		public const string Empty = "Empty";
	}

    /// <summary>
    /// Container of the PlayerPrefs string constants.
    /// These constants identify the values that must be 
    /// saved into PlayerPref cache.
    /// </summary>
    public class Prefs
    {
	    /// <summary>
	    /// The string values, not the constant names, are the stored keys. Changing a value leaves
	    /// data saved under the old key unread. Several values differ from their names, e.g.
	    /// ChatColorHexPref keeps its "Pref" suffix.
	    /// </summary>
	    public const string BannerAdsCallsCount = "BannerAdsCallsCount";
	    public const string FullscreenAdsCallsCount = "FullscreenAdsCallsCount";

        public const string AdsShowPref = "AdsShow";

        public const string ChunkLoadRadiusPref = "ChunkLoadRadius";
        
        public const string FPSPref = "FPS";

        public const string HotKeysPref = "HotKeys";
        
        public const string InvertYAxisPref = "InvertYAxis";
        
        public const string LeftHandedMode = "LeftHandedMode";
        public const string SplitControlsMode = "SplitControlsMode";
        public const string HideMovePad = "HideMovePad";
        public const string Autojump = "Autojump";
        public const string LockScreenOrientation = "LockScreenOrientation";

        public const string DarkAreaBrightness = "DarkAreaBrightness";

        public const string EnableSkies = "EnableSkies";

        public const string MusicValuePref = "MusicValue";
        
        public const string PlayerNamePref = "PlayerName";

		public const string Rated = "Rated";

		public const string ApplicationIsStarted = "ApplicationIsStarted";

		public const string RateUsPeriod = "RateUsPeriod";

		public const string GamesStarted = "GamesStarted";

		/// <summary>
		/// This is the key under which a build number is stored. It is separate from the integer
		/// Constants.BuildNumber (24).
		/// </summary>
		public const string BuildNumber = "BuildNumber";

		public const string EulaAccepted = "EulaAccepted";

		public const string TouchOrClassicalAccepted = "TouchOrClassicalAccepted";

		public const string TouchOrClassical = "TouchOrClassical";

		public const string CreativeGamesMoved = "CreativeGamesMoved";

		public const string SkinPref = "Skin";

		public const string SoundValuePref = "SoundValue";

		public const string CoinsPref = "Coins";

		public const string EncodedCoinsPref = "EncodedCoins";

		public const string ResurrectionsPref = "Resurrections";


		
		
		public const string MarketOperationversionPref = "MarketOperationversion";

		public const string PurchasesIdPref = "PurchasesId";

		public const string UnverifiedInAppPref = "UnverifiedInApp";

		public const string CompassIdPref = "CompassId";

		public const string ChatColorHexPref = "ChatColorHexPref";

		public const string TexturePackPref = "TexturePackPref";

		public const string ChatEnablePref = "ChatEnablePref";

        //Parental controll

		public const string ParentPasswordPref = "ParentPasswordPref";

		public const string ParentalControllEmailPref = "ParentalControllEmailPref";

		public const string ConfirmEmailCodePrefs = "ConfirmEmailCodePref";

		public const string IsEmailConfirmedPrefs = "IsEmailConfirmedPref";

	    public const string IsFistEnterInParentalControlPref = "IsFistEnterInParentalControlPref";

	    public const string SponsoredVideoCountPrefs = "SponsoredVideoCountPrefs";
	    public const string SponsoredVideoLastTimeShowPrefs = "SponsoredVideoLastTimeShowPrefs";

    }

	/// <summary>
	/// Container of the path strings for the game's web pages.
	/// </summary>
	public static class Links
	{
		public const string Wiki = "http://examplestudio.wikia.com/wiki/Example_Studio_Wiki";
		public const string Forum = "http://woc.studio.example/forum";
		public const string Videos = "http://www.youtube.com/user/ExampleStudio/feed";
		public const string WebSite = "http://woc.studio.example/";
		public const string Updates = "http://woc.studio.example/content/updates";
		public const string Facebook = "https://www.facebook.com/examplestudiogame";
		public const string Twitter  = "https://twitter.com/ExampleStudio";
	}

	/// <summary>
	/// Container of the string constants corresponding
	/// to the names of the game's atlased sprites.
	/// </summary>
	public static class SpritesName
	{
		public const string DollarSpriteName = "dollar";
		public const string CoinsSpriteName  = "coins_icon";
	}

	#region FileProcessing

	public const string SaveDirName = "Saved";

	public const string RegionDirName = "region";

	public const string ScreenShotName = "screen.png";

	public const string CreativeSaveDirName = "Creative";
	public const string SurvivalSaveDirName = "Survival";

	public static string SaveSubDirName
	{
		get
		{
			// Globals.GameType is read on every access, so every path built from this follows the
			// current game type. Creative gives "Saved/Creative"; any other game type gives
			// "Saved/Survival".
			return string.Format("{0}/{1}", SaveDirName, Globals.GameType == GameType.Creative ? CreativeSaveDirName : SurvivalSaveDirName);
		}
	}

	public static string SavePathMap
    {
        get
        {
            // Doubled braces survive this first format as literal placeholders, so the result is
            // itself a template. With Creative it is "{0}/Saved/Creative/{1}/", waiting for two
            // more arguments.
            return string.Format("{{0}}/{0}/{{1}}/", SaveSubDirName);
        }
    }
    public static string SavePathRegion
    {
        get
        {
            // This uses the same two-stage scheme with the region folder appended. Survival gives
            // "{0}/Saved/Survival/{1}/region/".
            return string.Format("{{0}}/{0}/{{1}}/{1}/", SaveSubDirName, RegionDirName);
        }
    }

	public static string ScreenShotSavePathMap
	{
		get
		{
			// With Creative this gives "{0}/Saved/Creative/{1}/screen.png", a screenshot inside
			// one {1} folder.
			return string.Format("{{0}}/{0}/{{1}}/{1}", SaveSubDirName, ScreenShotName);
		}
	}

	public static string ScreenShotSaveTempPathMap
	{
		get
		{
			// Only the {0} placeholder is left, e.g. "{0}/Saved/Survival/screen.png". This single
			// file sits directly in the game-type folder and is shared rather than kept per {1}
			// folder.
			return string.Format("{{0}}/{0}/{1}", SaveSubDirName, ScreenShotName);
		}
	}

	public const string DownloadPathMap = "{0}/Downloaded/{1}";
	public const string UploadPathMap = "{0}/Upload/{1}";

	public const string StreamingAssetsPathMap = "{0}/Maps/{1}/";

	public const string StreamingAssetsPathLevel = "{0}/Maps/{1}/{2}";

	public const string DefaultWorldName = "World_{0}";
	public const string LevelDatName = "level.dat";
	public const string SavedChunksName = "saved.chk";
	/// <summary>
	/// The leading slash lets this be appended straight onto a folder path. Arguments 1 and -2 give
	/// "/r.1.-2.mcr".
	/// </summary>
	public const string McrName = "/r.{0}.{1}.mcr";

    /// <summary>
    /// CompressedWorldName below is this name with a ".gz" suffix added.
    /// </summary>
    public const string CompressedWorldTarName = "game.tar";

	/// <summary>
	/// Static initializers run in textual order, so this must stay above WorldUploadURL and
	/// WorldDownloadURL, which append to it. The host and port are consts inlined at compile time,
	/// so their later position is harmless.
	/// </summary>
	public static readonly string WorldWebURL = "http://" + MultiplayerServerIp + ":" + WorldWebPort + "/worldcraft-web/";
	public static readonly string WorldUploadURL = WorldWebURL + "upload";
	public static readonly string WorldDownloadURL = WorldWebURL + "rooms/";

	/// <summary>
	/// Compressed gzip world ending
	/// </summary>
	public static readonly string CompressedWorldName = "game.tar.gz";

	public static string PriceListFilePath
	{
		get
		{
            // This is rebuilt on every read from OptionsStorage.PersistentDataPath, so it follows
            // any change to that value.
            return string.Format("{0}/{1}", OptionsStorage.PersistentDataPath, "/purchases.txt");
		}
	}

	#endregion

	#region Browser

	public class InputMaxLengths
	{
		/// <summary>
		/// These are character limits for text inputs. Password matches
		/// ParentalControlMaxPasswordLength (both 16), but the two are separate constants and do
		/// not track each other.
		/// </summary>
		public const int ChatMessage = 50;
		public const int Password = 16;
		public const int PlayerName = 16;
		public const int RoomName = 16;
	}

	#endregion

	#region Networking

	public static bool IsUndegroundBuild
	{
		get
		{
			// A fixed literal is tested for the substring "underground". As written the literal
			// lacks it, so the property returns false.
			return "com.examplestudio.woc2".Contains("underground");
		}
	}

	public const int BuildNumber = 24;

	public const string ProductionMultiplayerServerIp = "worldcraft.studio.example";

	/// <summary>
	/// This holds the same value as ProductionMultiplayerServerIp, but only this one feeds
	/// WorldWebURL.
	/// </summary>
	public const string MultiplayerServerIp = "worldcraft.studio.example";

	public const int MaxEventSize = 5000;

	public const int Port = 443;

	public const int WorldWebPort = 80;

	/// <summary>
	/// Size of the buffer for sending data
	/// </summary>
	public const int NetBufferSize = 512;

	public const int MaxVisibleChatMessagesCount = 128;

	public const int ReconnectTryCount = 3;

	public const float EpsilonFloat = 0.001f;

	/// <summary>
	/// Flag that indicates that photo making is supported on this platform.
	/// </summary>
	public const bool IsMakingPhotoSupport = false;

	#endregion

	#region Validation

	/// <summary>
	/// Maximum value of the lenght of the parental control password
	/// </summary>
	public const int ParentalControlMaxPasswordLength = 16;

	#endregion
}
