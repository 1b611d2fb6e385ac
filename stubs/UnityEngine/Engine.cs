// Stand-in for the Unity engine's player loop: the life cycle of behaviours and the frame, run by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> Objects = new List<GameObject>();
		internal static List<Component> Pending = new List<Component>();
		internal static int Building;
		private static Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The stand-in's own call: runs one frame (Start, Update, coroutines, LateUpdate).</summary>
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			foreach (MonoBehaviour behaviour in Running(false))
			{
				behaviour._started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Running(true))
			{
				Call(behaviour, "Update");
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.IsDead && b.gameObject.activeInHierarchy))
			{
				behaviour.StepCoroutines();
			}
			foreach (MonoBehaviour behaviour in Running(true))
			{
				Call(behaviour, "LateUpdate");
			}
		}

		/// <summary>The stand-in's own call: destroys every object, as loading an empty scene would.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (go.transform.parent == null)
				{
					Object.Destroy(go);
				}
			}
			Objects.Clear();
			Pending.Clear();
			Time.time = 0;
			Time.frameCount = 0;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return Objects.ToArray().SelectMany(go => go._components).OfType<MonoBehaviour>().ToList();
		}

		private static IEnumerable<MonoBehaviour> Running(bool started)
		{
			return Behaviours().Where(b => !b.IsDead && b._started == started && b._awoken && b.isActiveAndEnabled).ToList();
		}

		internal static void WakePending()
		{
			Component[] pending = Pending.ToArray();
			Pending.Clear();
			foreach (Component component in pending)
			{
				if (!component.IsDead && !component._awoken && component.gameObject.activeInHierarchy)
				{
					Wake(component);
				}
			}
		}

		/// <summary>
		/// Wake sends only Awake, so no OnEnable is ever sent, whereas Unity follows Awake with
		/// OnEnable and sends OnEnable again on each re-activation.
		/// </summary>
		internal static void Wake(Component component)
		{
			component._awoken = true;
			Call(component, "Awake");
		}

		internal static void Activate(GameObject go, bool active)
		{
			if (Building > 0)
			{
				return;
			}
			foreach (Component component in go._components.ToArray())
			{
				Behaviour behaviour = component as Behaviour;
				if (active && !component._awoken)
				{
					Wake(component);
				}
				else if (!active && behaviour != null && behaviour.enabled && component._awoken)
				{
					Call(component, "OnDisable");
				}
				if (!active && component is MonoBehaviour)
				{
					((MonoBehaviour)component).StopAllCoroutines();
				}
			}
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeSelf)
				{
					Activate(child.gameObject, active);
				}
			}
		}

		internal static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform)
			{
				DestroyTree(child.gameObject);
			}
			foreach (Component component in go._components.ToArray())
			{
				Kill(component);
			}
			go._destroyed = true;
			Objects.Remove(go);
		}

		internal static void Kill(Component component)
		{
			if (component._destroyed)
			{
				return;
			}
			component._destroyed = true;
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (ReferenceEquals(behaviour, null) || !behaviour._awoken)
			{
				return;
			}
			behaviour.StopAllCoroutines();
			if (behaviour.isActiveAndEnabled)
			{
				Call(behaviour, "OnDisable");
			}
			Call(behaviour, "OnDestroy");
		}

		internal static void Call(Component component, string message)
		{
			if (!(component is MonoBehaviour))
			{
				return;
			}
			Type type = component.GetType();
			MethodInfo method;
			if (!_messages.TryGetValue((type, message), out method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				_messages[(type, message)] = method;
			}
			try
			{
				if (method != null)
				{
					// A message written as a coroutine, such as an IEnumerator Start, returns an
					// iterator that is dropped here, so its body never runs, unlike Unity, which
					// starts it as a coroutine.
					method.Invoke(component, null);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}
}
