// Stand-in for the Unity engine: the screen, the application's data folder, PlayerPrefs, the console,
// system information, Resources, WWW for local files, textures, fonts, colliders and attributes.
// Written from how the game calls it; not Unity's code. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Screen
	{
		private static int _width = 1280;
		private static int _height = 720;

		public static int width
		{
			get { return _width; }
		}

		public static int height
		{
			get { return _height; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			_width = width;
			_height = height;
		}
	}

	public static class Application
	{
		/// <summary>
		/// The host sets it to a folder on this machine.
		/// </summary>
		public static string persistentDataPath { get; set; }

		/// <summary>
		/// There is no browser: the address is written to the console.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The host may set it; the stand-in presents itself as an Android device.
		/// </summary>
		public static string operatingSystem = "Android OS 4.4.4 / API-19";
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> Builtin = new Dictionary<string, Object>();

		/// <summary>
		/// Loads a text asset shipped in the game's Resources folder.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
		}

		/// <summary>
		/// The engine's own assets; here a blank placeholder of that name.
		/// </summary>
		public static T GetBuiltinResource<T>(string path) where T : Object, new()
		{
			Object found;
			if (!Builtin.TryGetValue(path, out found)) Builtin[path] = found = new T { name = path };
			return (T)found;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Font : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	/// <summary>
	/// Loads local file:// addresses at once; there is no network.
	/// </summary>
	public class WWW : IDisposable
	{
		private readonly Texture2D _texture;

		public WWW(string url)
		{
			var path = Uri.UnescapeDataString(url.StartsWith("file://") ? url.Substring(7) : url);
			if (File.Exists(path)) _texture = new Texture2D { name = url };
		}

		public static string EscapeURL(string s, System.Text.Encoding e)
		{
			return System.Web.HttpUtility.UrlEncode(s, e);
		}

		public Texture2D textureNonReadable
		{
			get { return _texture; }
		}

		public void Dispose()
		{
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// There is no sound.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}
	}

	public class Collider : Component
	{
		[SerializeField]
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField]
		private Vector3 _size;
		[SerializeField]
		private Vector3 _center;

		public Vector3 size
		{
			get { return _size; }
			set { _size = value; }
		}

		public Vector3 center
		{
			get { return _center; }
			set { _center = value; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute
	{
	}
}
