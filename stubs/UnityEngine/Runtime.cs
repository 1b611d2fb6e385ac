// Stand-in for the Unity engine's runtime services: Time, Debug, Application, LayerMask and Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		internal static int frameCount { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		/// <summary>
		/// Settable here, whereas Unity's internetReachability is read-only.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public struct LayerMask
	{
		private static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "HUD" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(Names, layerName);
		}
	}

	public static class Resources
	{
		private static Dictionary<string, GameObject> _views = new Dictionary<string, GameObject>();

		/// <summary>The stand-in's own call: registers the builder of the view loaded under this path.</summary>
		public static void Register(string path, Func<GameObject> build)
		{
			_views[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), build);
		}

		/// <summary>
		/// Only paths passed to Register load here, whereas Unity reads assets from Resources
		/// folders.
		/// </summary>
		public static Object Load(string path)
		{
			GameObject view;
			return _views.TryGetValue(path, out view) ? view : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}
}
