/*
 * Console driver for the game. Main starts the game, optionally from a state file named by the
 * first argument, then executes one command line at a time from standard input until input ends or
 * "quit" is given. Start resets the engine, builds the UI root with its orthographic camera plus a
 * player camera, and fills Commands. Execute looks up the first word, runs the handler and prints
 * how the described scene changed. Objects are addressed by name with an optional "#n" suffix
 * through Find, and taps reach handlers by reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DLC;
using Zenmetor.ContractKiller3;
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Platform;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Does the engine's part: starts the game, builds the scene's root objects, runs frames and
	/// routes typed commands (taps, drags, gameplay events) to the game's objects.
	/// </summary>
	public static class Host
	{
		public const float FRAME_TIME = 1f / 30f;

		/// <summary>
		/// Keyed by command word. Start clears and refills it, and HudCommands.Register then adds
		/// further entries, replacing any key already present.
		/// </summary>
		public static Dictionary<string, Action<string[]>> Commands = new Dictionary<string, Action<string[]>>();

		/// <summary>
		/// Set by the "quit" command; Main checks it before reading the next line.
		/// </summary>
		private static bool _quit;

		public static void Main(string[] args)
		{
			Start(args.Length > 0 ? args[0] : null);
			string line;
			while (!_quit && (line = Console.ReadLine()) != null)
			{
				Execute(line);
			}
		}

		public static void Start(string stateFile = null)
		{
			Engine.Reset();
			GameStart.Run(stateFile);

			GameObject root = new GameObject("UI Root");
			root.layer = LayerMask.NameToLayer("UI");
			root.AddComponent<UIRoot>();
			Camera uiCamera = root.AddComponent<Camera>();
			uiCamera.orthographic = true;
			uiCamera.orthographicSize = 320;
			// Each layer number becomes one bit, so the UI camera draws only the UI and HUD
			// layers. The player camera's mask of 1 is layer 0 alone.
			uiCamera.cullingMask = 1 << root.layer | 1 << LayerMask.NameToLayer("HUD");
			root.AddComponent<UICamera>();
			new GameObject("Player Camera").AddComponent<Camera>().cullingMask = 1;
			Utils.PlaceUnderAndApplyLayer(Utils.LoadAndInstantiate("GUI/Common/Prefabs/ScreensManager"), root.transform);

			// Cleared so that calling Start again leaves only the commands registered below.
			Commands.Clear();
			Commands["frames"] = a => RunFrames(int.Parse(a[1]));
			Commands["tap"] = a => Tap(a[1], a[2], a.Length > 3 ? a[3] : null);
			Commands["drag"] = a => Drag(Find(a[1]), ParseFloat(a[2]));
			Commands["show"] = a => Array.ForEach(Roots(), t => Show(t, ""));
			Commands["online"] = a => Networking.SetOnline(true);
			Commands["offline"] = a => Networking.SetOnline(false);
			Commands["quit"] = a => _quit = true;
			Commands["bank"] = a => BankDialog.Create();
			Commands["campaign"] = a => ScreensManager.Instance.SwitchTo<PVECampaignScreen>();
			Commands["store"] = a => OpenStore(a[1]);
			Commands["bundle"] = a => AssetBundlePack.SetStatus(a[1], Enum.Parse<AssetBundlePack.Status>(a[2]));
			Commands["leaderboards"] = a => GameMessenger.Get<MessageLeaderboardsUpdated>().Send();
			HudCommands.Register();
		}

		/// <summary>
		/// The line is split on spaces with empty parts dropped, so "tap  Button   OnClick" gives
		/// three words.
		/// </summary>
		public static void Execute(string line)
		{
			string[] args = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Action<string[]> command;
			if (args.Length == 0 || !Commands.TryGetValue(args[0], out command))
			{
				Console.WriteLine("Unknown command: " + line);
				return;
			}
			// Both snapshots are taken even if the command throws, so changes it made before
			// failing are still printed.
			Dictionary<Transform, string> before = Snapshot();
			try
			{
				command(args);
			}
			catch (Exception e)
			{
				// Handlers invoked by reflection in Tap arrive wrapped; unwrapping shows the
				// handler's own exception.
				e = e is TargetInvocationException ? e.InnerException : e;
				// Missing arguments and unparsable numbers are reported as wrong arguments. Any
				// other exception prints its message, and the input loop goes on.
				Console.WriteLine(e is IndexOutOfRangeException || e is FormatException ? "Wrong arguments: " + line : "Error: " + e.Message);
			}
			PrintChanges(before, Snapshot());
		}

		/// <summary>
		/// Each frame advances the engine by a fixed FRAME_TIME, so "frames 30" simulates one
		/// second.
		/// </summary>
		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Engine.RunFrame(FRAME_TIME);
			}
		}

		/// <summary>
		/// The suffix is 1-based: "Button#2" is the second object named Button, and no suffix means
		/// the first. FindObjectsOfType skips inactive objects. An index out of range, including 0,
		/// yields null and so the exception.
		/// </summary>
		public static GameObject Find(string nameWithIndex)
		{
			string[] parts = nameWithIndex.Split('#');
			int index = parts.Length > 1 ? int.Parse(parts[1]) : 1;
			GameObject found = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == parts[0]).Select(t => t.gameObject).ElementAtOrDefault(index - 1);
			if (found == null)
			{
				throw new InvalidOperationException("No active object " + nameWithIndex);
			}
			return found;
		}

		/// <summary>
		/// A target with a disabled BoxCollider is skipped with a message, while a target with no
		/// BoxCollider is still tapped. The handler is the first method, public or not, with the
		/// given name and zero or one parameter. It is searched on every MonoBehaviour of the
		/// target and then of each parent in turn.
		/// </summary>
		private static void Tap(string objectName, string method, string arg)
		{
			GameObject target = Find(objectName);
			BoxCollider collider = target.GetComponent<BoxCollider>();
			if (collider != null && !collider.enabled)
			{
				Console.WriteLine("Tap ignored: the collider of " + objectName + " is disabled");
				return;
			}
			int argCount = arg == null ? 0 : 1;
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				foreach (MonoBehaviour behaviour in t.GetComponents<MonoBehaviour>())
				{
					MethodInfo handler = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == argCount);
					if (handler != null)
					{
						// The single text argument is converted to the parameter's type with
						// invariant culture, e.g. "3" becomes an int for an int parameter.
						object[] values = argCount == 0 ? null : new[] { Convert.ChangeType(arg, handler.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
						handler.Invoke(behaviour, values);
						return;
					}
				}
			}
			throw new InvalidOperationException("No handler " + method + " on " + objectName);
		}

		/// <summary>
		/// The scroll view comes from the target's UIDragScrollView link if it has one, otherwise
		/// from the nearest UIScrollView above it. Only a horizontal offset is applied.
		/// </summary>
		private static void Drag(GameObject target, float dx)
		{
			UIDragScrollView dragged = target.GetComponent<UIDragScrollView>();
			UIScrollView scrollView = dragged != null ? dragged.scrollView : target.transform.GetComponentInParent<UIScrollView>();
			scrollView.Drag(new Vector3(dx, 0, 0));
		}

		/// <summary>
		/// Opens the store screen on the item's category and selects the item; the callback runs
		/// when the screen is switched to.
		/// </summary>
		private static void OpenStore(string storeItemId)
		{
			StoreItemRef item = Env.play.reference.Get<StoreItemRef>(storeItemId);
			if (item == null)
			{
				throw new InvalidOperationException("No store item " + storeItemId);
			}
			ScreensManager.Instance.SwitchTo<StoreScreen>(s =>
			{
				(s as StoreScreen).Init(item.Get_category_id(), false);
				(s as StoreScreen).Select(item.id);
			});
		}

		private static float ParseFloat(string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}

		private static Transform[] Roots()
		{
			return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToArray();
		}

		private static string Describe(Transform t)
		{
			UILabel label = t.GetComponent<UILabel>();
			Camera camera = t.GetComponent<Camera>();
			// Orthographic cameras are tagged as UI cameras and others show their field of view,
			// so camera changes appear in the printed diff.
			string name = camera == null ? t.name : t.name + (camera.orthographic ? " [UI camera]" : " [camera, field of view " + camera.fieldOfView + "]");
			return label != null && !string.IsNullOrEmpty(label.text) ? name + ": " + label.text : name;
		}

		/// <summary>
		/// Indents two more spaces per level and descends only into children whose own active flag
		/// is set.
		/// </summary>
		private static void Show(Transform t, string indent)
		{
			Console.WriteLine(indent + Describe(t));
			foreach (Transform child in t)
			{
				if (child.gameObject.activeSelf)
				{
					Show(child, indent + "  ");
				}
			}
		}

		/// <summary>
		/// Maps every active Transform to its one-line description. Comparing two snapshots finds
		/// objects that appeared, changed text or disappeared.
		/// </summary>
		private static Dictionary<Transform, string> Snapshot()
		{
			return UnityEngine.Object.FindObjectsOfType<Transform>().ToDictionary(t => t, Describe);
		}

		/// <summary>
		/// "+" marks a new object, "~" one whose description changed, and "-" one no longer found,
		/// which includes objects that were deactivated.
		/// </summary>
		private static void PrintChanges(Dictionary<Transform, string> before, Dictionary<Transform, string> after)
		{
			foreach (KeyValuePair<Transform, string> shown in after)
			{
				string old;
				if (!before.TryGetValue(shown.Key, out old))
				{
					Console.WriteLine("+ " + shown.Value);
				}
				else if (old != shown.Value)
				{
					Console.WriteLine("~ " + shown.Value);
				}
			}
			foreach (KeyValuePair<Transform, string> hidden in before.Where(b => !after.ContainsKey(b.Key)))
			{
				Console.WriteLine("- " + hidden.Value);
			}
		}
	}
}
