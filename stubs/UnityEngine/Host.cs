// Stand-in for the Unity engine: the host's part (scene loading, the frame loop that calls Start and
// Update and steps coroutines, key presses), Time, Input and the yield instructions.
// Written from how the game calls it; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static int frame;
		private static bool _endOfFrame;

		/// <summary>
		/// Starts an object outside the scene, as a prefab or a scene being built: nothing below it
		/// awakes until Load puts it into the scene, and Instantiate copies it in.
		/// </summary>
		public static GameObject Asset(string name)
		{
			var gameObject = new GameObject(name);
			gameObject.asset = true;
			return gameObject;
		}

		/// <summary>
		/// Puts an object built with Asset into the scene, as a scene load does: Awake, then OnEnable.
		/// </summary>
		public static void Load(GameObject root)
		{
			root.asset = false;
			root.Sync();
		}

		/// <summary>
		/// The key reads as pressed during the next frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		/// <summary>
		/// Destroys everything in the scene and outside it and sets the clock back, as a new start.
		/// </summary>
		public static void Reset()
		{
			foreach (var root in roots.ToList()) root.DestroyTree();
			roots.Clear();
			coroutines.Clear();
			keysDown.Clear();
			Time.time = 0;
			frame = 0;
		}

		public static void Step(float deltaTime, int frames = 1)
		{
			for (var i = 0; i < frames; i++)
			{
				frame++;
				Time.deltaTime = deltaTime;
				Time.time += deltaTime;
				foreach (var behaviour in Roots().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()).ToList())
				{
					if (!behaviour.Alive || !behaviour.gameObject.Live || !behaviour.enabled) continue;
					if (!behaviour.started)
					{
						behaviour.started = true;
						Call(behaviour, "Start");
					}
					if (behaviour.Alive && behaviour.gameObject.Live && behaviour.enabled) Call(behaviour, "Update");
				}
				Resume();
				_endOfFrame = true;
				Resume();
				_endOfFrame = false;
				keysDown.Clear();
			}
		}

		internal static List<GameObject> Roots()
		{
			return roots.Where(r => r.Live).ToList();
		}

		private static void Resume()
		{
			foreach (var coroutine in coroutines.ToArray())
			{
				if (coroutines.Contains(coroutine) && coroutine.Ready(_endOfFrame)) Advance(coroutine);
			}
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		private static void Advance(Coroutine coroutine)
		{
			try
			{
				if (!coroutine.routine.MoveNext())
				{
					coroutine.Finish();
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				coroutine.Finish();
				return;
			}
			coroutine.wait = coroutine.routine.Current;
			coroutine.frame = frame;
			coroutine.atEndOfFrame = _endOfFrame;
			var nested = coroutine.wait as IEnumerator;
			if (nested != null) coroutine.wait = Start(coroutine.owner, nested, null);
			var seconds = coroutine.wait as WaitForSeconds;
			if (seconds != null) coroutine.due = Time.time + seconds.seconds;
		}

		/// <summary>
		/// Calls a method by name as Unity calls its messages, private ones of base classes too;
		/// an exception is logged and the frame goes on.
		/// </summary>
		internal static object Call(object target, string methodName, object value = null)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (value == null ? 0 : 1));
				if (method == null) continue;
				try
				{
					return method.Invoke(target, value == null ? null : new[] { value });
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
					return null;
				}
			}
			return null;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float realtimeSinceStartup
		{
			get { return time; }
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Host.keysDown.Contains(key);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object wait;
		internal int frame;
		internal bool atEndOfFrame;
		internal float due;
		internal bool done;

		internal void Finish()
		{
			done = true;
			Host.coroutines.Remove(this);
		}

		// A coroutine goes on in a later frame than the one it yielded in, but for WaitForEndOfFrame.
		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame && (Host.frame > frame || !atEndOfFrame);
			if (endOfFrame || Host.frame <= frame) return false;
			var nested = wait as Coroutine;
			if (nested != null) return nested.done;
			return !(wait is WaitForSeconds) || Time.time >= due - 0.0001f;
		}
	}
}
