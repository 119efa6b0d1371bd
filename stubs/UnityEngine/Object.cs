// Stand-in for the Unity engine: Object and its null rule, Instantiate, Destroy, FindObjectOfType.
// Written from how the game calls it; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Object with Unity's rule that a destroyed object equals null, copies objects for
	/// Instantiate by reflection over public and serialized fields, and destroys objects
	/// immediately.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		private string _name;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		internal virtual bool Alive
		{
			get { return !destroyed; }
		}

		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && exists.Alive;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			if (!x || !y) return !x && !y;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// Gives only the name, whereas Unity also adds the type in brackets.
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public static Object Instantiate(Object original)
		{
			var component = original as Component;
			var source = component ? component.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var copy = Clone(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			}
			copy.Sync();
			return component ? map[component] : copy;
		}

		private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.activeSelfField = source.activeSelfField;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var component in source.components)
			{
				if (component is Transform) continue;
				map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
			}
			foreach (var child in source.transform.children)
			{
				Clone(child.gameObject, map).transform.SetParent(copy.transform);
			}
			return copy;
		}

		// Copies what Unity serializes: public fields and [SerializeField] private ones.
		private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			for (; type != typeof(Object) && type != typeof(object); type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) continue;
					field.SetValue(to, CopyValue(field.GetValue(from), map));
				}
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			var unityObject = value as Object;
			if (!ReferenceEquals(unityObject, null))
			{
				Object mapped;
				return map.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
			}
			if (value == null || value is string || value.GetType().IsValueType) return value;
			var list = value as IList;
			if (list != null)
			{
				var copy = value is Array ? (IList)Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
				for (var i = 0; i < list.Count; i++)
				{
					if (copy is Array) copy[i] = CopyValue(list[i], map);
					else copy.Add(CopyValue(list[i], map));
				}
				return copy;
			}
			var result = RuntimeHelpers.GetUninitializedObject(value.GetType());
			CopyFields(value, result, value.GetType(), map);
			return result;
		}

		/// <summary>
		/// Destruction and OnDestroy happen during this call, whereas Unity waits until the current
		/// frame's updates have run.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj) return;
			var gameObject = obj as GameObject;
			if (gameObject != null)
			{
				gameObject.DestroyTree();
				return;
			}
			var component = (Component)obj;
			component.destroyed = true;
			component.gameObject.Sync();
			component.gameObject.components.Remove(component);
			if (component.awoken) Host.Call(component, "OnDestroy");
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var root in Host.Roots())
			{
				foreach (var found in root.GetComponentsInChildren<Component>())
				{
					if (found is T) return (T)(Object)found;
				}
			}
			return null;
		}
	}
}
