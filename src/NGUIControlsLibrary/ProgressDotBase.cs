/*
 * The common base that lets dot controls set any dot's marked state without knowing its component
 * type.
 */
using UnityEngine;

namespace NGUIControlsLibrary
{
	public abstract class ProgressDotBase : MonoBehaviour
	{
		public abstract void SetMarked(bool marked);
	}
}
