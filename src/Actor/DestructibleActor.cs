/*
 * Empty MonoBehaviour base type for actors; Unit derives from it.
 */
using UnityEngine;

namespace Zenmetor.Actor
{
	public class DestructibleActor : MonoBehaviour
	{
	}
}
