// Stand-in for the Unity engine: Object, instantiation of registered views and destruction.
using System;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool _destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		internal virtual bool IsDead
		{
			get { return _destroyed; }
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate<Object>(original);
		}

		/// <summary>
		/// Rebuilds a registered template with its builder, whereas Unity clones any object with
		/// its current state.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject template = original as GameObject;
			if (template == null || template._build == null)
			{
				throw new NotSupportedException("Only views registered with Resources can be instantiated");
			}
			GameObject copy;
			Engine.Building++;
			try
			{
				copy = template._build();
			}
			finally
			{
				Engine.Building--;
			}
			if (Engine.Building == 0)
			{
				Engine.WakePending();
			}
			return copy as T;
		}

		/// <summary>
		/// Takes effect at once here, whereas Unity defers Destroy to the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			Component component = obj as Component;
			if (component is Component && !(component is Transform))
			{
				Engine.Kill(component);
				component._gameObject._components.Remove(component);
				return;
			}
			GameObject go = component is Component ? component.gameObject : (GameObject)obj;
			Engine.DestroyTree(go);
			go.transform.Detach();
		}

		public static T FindObjectOfType<T>()
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public static T[] FindObjectsOfType<T>()
		{
			System.Collections.Generic.List<T> found = new System.Collections.Generic.List<T>();
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (go.activeInHierarchy)
				{
					found.AddRange(go.GetComponents<T>());
				}
			}
			return found.ToArray();
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.IsDead;
			bool bNull = ReferenceEquals(b, null) || b.IsDead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
