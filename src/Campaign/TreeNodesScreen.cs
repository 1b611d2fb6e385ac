/*
 * Base screen that builds one plate per node reference returned by GetRefs and routes plate clicks
 * into a selection hook. Populate destroys the previous plates, creates new ones and then calls
 * UpdatePlates, where subclasses place and style them.
 */
using System.Collections.Generic;
using Zenmetor.ContractKiller3.Model;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public abstract class TreeNodesScreen : BaseScreen
	{
		public UIScrollView ScrollView;
		public GameObject PlatePrefab;

		protected List<TreeNodePlate> _plates = new List<TreeNodePlate>();

		protected abstract List<TreeNodeRef> GetRefs();
		protected abstract bool IsRefEarned(string id);
		protected abstract bool IsRefLocked(string id);
		protected abstract Vector3 GetNodeCoords(TreeNodeRef nodeRef);
		protected abstract void UpdatePlates();

		protected void Populate()
		{
			_plates.ForEach(p => Destroy(p.gameObject));
			_plates.Clear();
			foreach (TreeNodeRef nodeRef in GetRefs())
			{
				TreeNodePlate plate = CreatePlate(nodeRef);
				if (plate != null)
				{
					_plates.Add(plate);
				}
			}
			UpdatePlates();
		}

		/// <summary>
		/// The prefab must carry a TreeNodePlate. Subclasses may return null to skip a reference,
		/// and Populate leaves such a reference out of the list.
		/// </summary>
		protected virtual TreeNodePlate CreatePlate(TreeNodeRef nodeRef)
		{
			GameObject view = Instantiate(PlatePrefab);
			Utils.PlaceUnderAndApplyLayer(view, ScrollView.transform);
			TreeNodePlate plate = view.GetComponent<TreeNodePlate>();
			plate.Screen = this;
			return plate;
		}

		public virtual void OnPlateClicked(TreeNodePlate plate)
		{
			SetSelection(plate);
		}

		public virtual void OnPlatePressed(bool pressed)
		{
		}

		protected void SetSelection(TreeNodePlate plate)
		{
			OnSelectionChanged(plate);
		}

		protected virtual void OnSelectionChanged(TreeNodePlate selectedPlate)
		{
		}
	}
}
