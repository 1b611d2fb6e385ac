/*
 * Actor that keeps a link to its own distance-to-player behaviour.
 */
namespace Zenmetor.Actor
{
	public class Unit : DestructibleActor
	{
		public DistanceToPlayerBehaviour distanceToPlayerBehaviour;
	}
}
