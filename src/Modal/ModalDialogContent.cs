/*
 * The base for dialog content: subclasses may override Init and the scale-animation switch, and
 * Destroy removes the object this component sits on.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3.Modal
{
	public class ModalDialogContent : MonoBehaviour
	{
		public virtual bool IsScaleAnimationEnabled()
		{
			return true;
		}

		public virtual void Init()
		{
		}

		public void Destroy()
		{
			Object.Destroy(gameObject);
		}
	}
}
