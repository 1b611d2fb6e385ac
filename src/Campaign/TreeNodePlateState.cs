/*
 * The two states a tree-node plate can be in.
 */
namespace Zenmetor.ContractKiller3
{
	public enum TreeNodePlateState
	{
		LOCKED,
		AVAILABLE
	}
}
