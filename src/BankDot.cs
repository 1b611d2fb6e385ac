  /*
   * A progress dot typed on Transform, adding no members of its own.
   */
  using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class BankDot : NGUIControlsLibrary.ProgressDot<Transform> 
	{

	}

}
