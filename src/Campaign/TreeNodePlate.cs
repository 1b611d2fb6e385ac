/*
 * Base plate for tree-node screens; it passes clicks and presses to the screen that created it and
 * holds a locked or available state.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class TreeNodePlate : MonoBehaviour
	{
		public TreeNodesScreen Screen;

		public TreeNodePlateState State { get; private set; }

		public void SetState(TreeNodePlateState state)
		{
			State = state;
		}

		public void OnClick()
		{
			Screen.OnPlateClicked(this);
		}

		public void OnPress(bool pressed)
		{
			Screen.OnPlatePressed(pressed);
		}
	}
}
