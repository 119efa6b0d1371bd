using System;
using System.IO;

namespace Assets.Scripts.Tools.FileProcessing
{
	/// <summary>
	/// A world saved on disk.
	/// </summary>
	public class SavedGame
	{
		public string GameName;
		public DateTime DateTime;
		public GameType GameType;
		public FileInfo Screenshot;
	}
}
