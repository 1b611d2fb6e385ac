// Stands in for NGUI's RealTime (follows the engine's Time).
using UnityEngine;

public class RealTime : MonoBehaviour
{
	public static float time => Time.time;
	public static float deltaTime => Time.deltaTime;
}
