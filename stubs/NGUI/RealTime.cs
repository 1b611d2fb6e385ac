// Stands in for NGUI's RealTime (follows the engine's Time).
using UnityEngine;

public class RealTime : MonoBehaviour
{
	public static float time
	{
		get { return Time.time; }
	}

	public static float deltaTime
	{
		get { return Time.deltaTime; }
	}
}
