// Stand-in for the Unity engine: Transform hierarchy with local and world positions and scales (no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		private List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			// Assigning a parent keeps the local values here, whereas Unity's parent setter keeps
			// the world position, as SetParent with true does.
			set { SetParent(value, false); }
		}

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 worldPosition = position;
			Vector3 worldScale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			Detach();
			_parent = parent;
			if (parent != null)
			{
				parent._children.Add(this);
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				localScale = parent == null ? worldScale : Vector3.Divide(worldScale, parent.lossyScale);
			}
			gameObject.HierarchyChanged(was);
		}

		internal void Detach()
		{
			if (_parent != null)
			{
				_parent._children.Remove(this);
				_parent = null;
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Vector3.Divide(value - _parent.position, _parent.lossyScale); }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}
	}
}
