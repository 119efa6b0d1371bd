/*
 * A row for one saved game. It shows the name, date and type, raises delete and upload events with
 * itself as the argument, and loads the save's screenshot from disk into a texture. The screenshot
 * dictionary belongs to the caller and is shared by all rows, keyed by file URL, so each image is
 * read once per cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Assets.Scripts.Tools.FileProcessing;
using UnityEngine;
using WWW = UnityEngine.WWW;

public class SavedGameListItem : ListItem
{
	public UIButtonAdv DeleteButton;
	public UIButtonAdv UploadOnlineButton;
	public UITexture   ScreenshotTexture;
	public UILabel     DateLabel;
	public UILabel     GameTypeLbl;

	protected override void Awake()
	{
		base.Awake ();
		DeleteButton.Clicked += DeleteButtonOnClick;
		DeleteButton.Label.text = Language.Get ("SinglePlayerWnd_DELETE");
		UploadOnlineButton.Clicked += UploadOnlineButtonOnClick;
		UploadOnlineButton.Label.text = Language.Get ("SinglePlayerWnd_UPLOAD_ONLINE");
	}

	private void DeleteButtonOnClick() {
		if (OnDeleteClick != null)
			OnDeleteClick (this);
	}

	public event Action<SavedGameListItem> OnDeleteClick;
	public event Action<SavedGameListItem> OnUploadOnlineButtonClick;

	private void UploadOnlineButtonOnClick() {
		if (OnUploadOnlineButtonClick != null)
			OnUploadOnlineButtonClick (this);
	}

	public void Init(SavedGame savedGame, Dictionary<string, Texture2D> screenshotCache)
	{
		Text               = savedGame.GameName;
		// hh with tt gives a 12-hour clock, for example 03:45 PM.
		DateLabel.text     = savedGame.DateTime.ToString("dd/MM/yyyy hh:mm tt");
		GameTypeLbl.text = savedGame.GameType.ToString ();
		// World saves have their upload button destroyed.
		if(savedGame.GameType == GameType.World)
			Destroy (UploadOnlineButton.gameObject);
		SetValue(savedGame);
		// Without a screenshot file, the texture is left as the prefab set it.
		if(!savedGame.Screenshot.Exists)
			return;
		// The full path is URL-escaped, then slashes and backslashes are turned back. The + that
		// escaping gives a space becomes %20, so the string works as a file URL.
		var path     = WWW.EscapeURL(savedGame.Screenshot.FullName,Encoding.UTF8).Replace("%2f","/").Replace("%5c","\\").Replace("+", "%20");
		var imageSrc = string.Format("file:///{0}", path);
		StartCoroutine(LoadImageUrl(imageSrc,screenshotCache));
	}

	private IEnumerator LoadImageUrl(string imagePath, Dictionary<string, Texture2D> screenshotCache)
	{
		Texture2D screenshot;
		// On a hit, the cached texture is assigned without yielding. On a miss, the file is loaded
		// through WWW and the result is stored under the URL.
		if (!screenshotCache.TryGetValue (imagePath, out screenshot)) {
			var www = new WWW (imagePath);
			yield return www;
			screenshot = www.textureNonReadable;
			screenshotCache [imagePath] = screenshot;
			www.Dispose ();
		}
		ScreenshotTexture.mainTexture = screenshot;
	}
}
