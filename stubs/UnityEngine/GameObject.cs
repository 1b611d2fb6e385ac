// Stand-in for the Unity engine: GameObject with its components, active flags and children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal Func<GameObject> _build;
		private bool _active = true;

		public int layer;

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform();
			transform._gameObject = this;
			_components.Add(transform);
			Engine.Objects.Add(this);
		}

		internal GameObject(string name, Func<GameObject> build)
		{
			this.name = name;
			_build = build;
		}

		public bool activeSelf
		{
			get { return _active; }
		}

		public bool activeInHierarchy
		{
			get { return _active && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			_active = value;
			HierarchyChanged(was);
		}

		internal void HierarchyChanged(bool was)
		{
			if (activeInHierarchy != was)
			{
				Engine.Activate(this, !was);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			T component = Activator.CreateInstance<T>();
			component._gameObject = this;
			_components.Add(component);
			if (Engine.Building > 0)
			{
				Engine.Pending.Add(component);
			}
			else if (activeInHierarchy)
			{
				Engine.Wake(component);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in _components)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in _components.ToArray())
			{
				if (component is T)
				{
					found.Add((T)(object)component);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform)
			{
				child.gameObject.Collect(found, includeInactive);
			}
		}

		/// <summary>
		/// A name containing '/' is matched whole here, whereas Unity treats it as a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.Objects.Find(go => go.name == name && go.activeInHierarchy);
		}
	}
}
