// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour with coroutines, and colliders.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool _awoken;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		internal override bool IsDead
		{
			get { return _destroyed || _gameObject._destroyed; }
		}

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return _gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return _gameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return _gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			T found = GetComponent<T>();
			return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled here sends no OnEnable or OnDisable, unlike Unity, where changing it
		/// runs them.
		/// </summary>
		public bool enabled { get; set; } = true;

		public bool isActiveAndEnabled
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> _coroutines = new List<Coroutine>();
		internal bool _started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(routine);
			_coroutines.Add(coroutine);
			coroutine.Step(this);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			_coroutines.ForEach(c => c._done = true);
			_coroutines.Clear();
		}

		internal void StepCoroutines()
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (coroutine.Ready)
				{
					coroutine.Step(this);
				}
			}
			_coroutines.RemoveAll(c => c._done);
		}
	}

	public sealed class Coroutine
	{
		private IEnumerator _routine;
		private object _wait;
		private int _frame;
		internal bool _done;

		internal Coroutine(IEnumerator routine)
		{
			_routine = routine;
		}

		/// <summary>
		/// A null, WaitForEndOfFrame or any other plain yielded value resumes the routine on the
		/// next frame's step, whereas Unity resumes WaitForEndOfFrame at the end of the same frame.
		/// </summary>
		internal bool Ready
		{
			get
			{
				Coroutine nested = _wait as Coroutine;
				return !_done && _frame != Time.frameCount && (nested == null || nested._done);
			}
		}

		internal void Step(MonoBehaviour owner)
		{
			_frame = Time.frameCount;
			try
			{
				if (!_routine.MoveNext())
				{
					_done = true;
					return;
				}
			}
			catch (System.Exception e)
			{
				_done = true;
				Debug.LogError(e);
				return;
			}
			IEnumerator nested = _routine.Current as IEnumerator;
			_wait = nested != null ? owner.StartCoroutine(nested) : _routine.Current;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size;
	}
}
