using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Assets.Scripts.Tools.FileProcessing
{
	/// <summary>
	/// Reads the worlds saved under the game's data folder.
	/// </summary>
	public class FileHelper
	{
		private static readonly FileHelper _instance = new FileHelper();

		public static FileHelper Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// The saved worlds, newest first: of the current mode only, or of both modes. A world is a
		/// folder of its mode's save folder that holds a level.dat.
		/// </summary>
		public List<SavedGame> GetSavedGames(bool currentModeOnly)
		{
			var savedGames = new List<SavedGame>();
			foreach (var gameType in new[] { GameType.Creative, GameType.Survival })
			{
				if (currentModeOnly && gameType != Globals.GameType) continue;
				var modeDir = Path.Combine(OptionsStorage.PersistentDataPath, Constants.SaveDirName,
					gameType == GameType.Creative ? Constants.CreativeSaveDirName : Constants.SurvivalSaveDirName);
				if (!Directory.Exists(modeDir)) continue;
				foreach (var worldDir in Directory.GetDirectories(modeDir))
				{
					var levelDat = new FileInfo(Path.Combine(worldDir, Constants.LevelDatName));
					if (!levelDat.Exists) continue;
					savedGames.Add(new SavedGame
					{
						GameName = Path.GetFileName(worldDir),
						DateTime = levelDat.LastWriteTime,
						GameType = gameType,
						Screenshot = new FileInfo(Path.Combine(worldDir, Constants.ScreenShotName))
					});
				}
			}
			return savedGames.OrderByDescending(s => s.DateTime).ToList();
		}
	}
}
