// Stand-in for the Unity engine: GameObject, its components and their lifecycle
// (Awake, OnEnable, OnDisable, OnDestroy). Written from how the game calls it; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates GameObject, its components and Transform, calling Awake, OnEnable, OnDisable and
	/// OnDestroy at once through Sync whenever activity, parent or enabled state changes;
	/// transforms hold only local position, scale and rotation, with no world values.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		// An asset (a prefab) is never in the scene: only Instantiate brings a copy of it in.
		internal bool asset;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Host.roots.Add(this);
		}

		public Transform transform { get; private set; }

		public int layer { get; set; }

		public bool activeSelf
		{
			get { return activeSelfField; }
		}

		public bool activeInHierarchy
		{
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool Live
		{
			get { return Alive && activeSelfField && (transform.parent == null ? !asset : transform.parent.gameObject.Live); }
		}

		public void SetActive(bool value)
		{
			activeSelfField = value;
			Sync();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = (T)Attach(new T());
			Sync();
			return component;
		}

		internal Component Attach(Component component)
		{
			component.gameObjectField = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault(c => c);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found) where T : Component
		{
			if (!Alive || !activeSelfField) return;
			found.AddRange(components.OfType<T>().Where(c => c));
			foreach (var child in transform.children.ToArray()) child.gameObject.Collect(found);
		}

		/// <summary>
		/// When no behaviour has a method of that name, nothing happens here, whereas Unity by
		/// default logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToArray())
			{
				if (component is MonoBehaviour) Host.Call(component, methodName, value);
			}
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (var child in transform.children.ToArray())
			{
				foreach (var below in child.gameObject.Tree()) yield return below;
			}
		}

		// Brings the components below this object in line with whether they are live: Awake once,
		// then OnEnable; OnDisable and the end of their coroutines when they stop being live.
		internal void Sync()
		{
			foreach (var gameObject in Tree().ToList())
			{
				foreach (var component in gameObject.components.ToArray())
				{
					// A destroyed behaviour compares equal to null, so it is tested by reference.
					var behaviour = component as Behaviour;
					var isBehaviour = !ReferenceEquals(behaviour, null);
					if (gameObject.Live && component.Alive)
					{
						if (!component.awoken)
						{
							component.awoken = true;
							Host.Call(component, "Awake");
						}
						if (isBehaviour && behaviour.enabled && !behaviour.onEnabled && gameObject.Live && component.Alive)
						{
							behaviour.onEnabled = true;
							Host.Call(component, "OnEnable");
						}
					}
					else if (isBehaviour && behaviour.onEnabled)
					{
						behaviour.onEnabled = false;
						Host.Call(component, "OnDisable");
					}
					if (!gameObject.Live) Host.coroutines.RemoveAll(c => ReferenceEquals(c.owner, component));
				}
			}
		}

		internal void DestroyTree()
		{
			var tree = Tree().ToList();
			foreach (var gameObject in tree) gameObject.destroyed = true;
			Sync();
			foreach (var gameObject in tree)
			{
				foreach (var component in gameObject.components.ToArray())
				{
					if (component.awoken) Host.Call(component, "OnDestroy");
				}
			}
			transform.SetParent(null);
			Host.roots.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectField;
		internal bool awoken;

		public GameObject gameObject
		{
			get { return gameObjectField; }
		}

		public Transform transform
		{
			get { return gameObjectField.transform; }
		}

		public override string name
		{
			get { return gameObjectField.name; }
			set { gameObjectField.name = value; }
		}

		internal override bool Alive
		{
			get { return !destroyed && gameObjectField.Alive; }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObjectField.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObjectField.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObjectField.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool _enabled = true;
		internal bool onEnabled;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				gameObject.Sync();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
		{
			return Host.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Host.Start(this, (System.Collections.IEnumerator)Host.Call(this, methodName), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Host.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;
		[SerializeField]
		private Vector3 _localPosition;
		[SerializeField]
		private Vector3 _localScale = Vector3.one;
		[SerializeField]
		private Quaternion _localRotation;

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		/// <summary>
		/// Setting the parent leaves localPosition as it is, whereas Unity keeps the world position
		/// and changes the local one.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				SetParent(value);
				gameObject.Sync();
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		/// <summary>
		/// Only direct children with exactly that name match, whereas Unity also accepts a
		/// slash-separated path.
		/// </summary>
		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}

		internal void SetParent(Transform parent)
		{
			if (!ReferenceEquals(_parent, null)) _parent.children.Remove(this);
			else Host.roots.Remove(gameObject);
			_parent = parent;
			if (!ReferenceEquals(_parent, null)) _parent.children.Add(this);
			else if (gameObject.Alive) Host.roots.Add(gameObject);
		}
	}
}
