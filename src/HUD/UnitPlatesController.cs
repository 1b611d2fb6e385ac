  /*
   * Pools HUD plates for actors. Awake builds 30 plates under the UI root and subscribes to plate
   * messages. An actor takes a plate from the pool when any of its parts first becomes visible.
   * The plate returns to the pool on a remove message or a HUD reset; hiding parts never returns
   * it.
   */
  using System.Collections.Generic;
using Zenmetor.Actor;
using UnityEngine;

namespace Zenmetor.ContractKiller3.HUD
{
	public class UnitPlatesController : MonoBehaviour, 
		MessageUnitPlatePart.ISubscriber,
		MessageUnitPlateRemove.ISubscriber,
		MessageHUDReset.ISubscriber
	{
		private const int MAX_PLATES = 30;

		private const string PLATE_PREFAB_PATH = "GUI/HUD/Prefabs/UnitPlate";

		private Stack<UnitPlate> _freePlates = new Stack<UnitPlate>(MAX_PLATES);
		/// <summary>
		/// Each actor maps to at most one plate; a plate is either in this map or in the free
		/// stack.
		/// </summary>
		private Dictionary<DestructibleActor, UnitPlate> _activePlates = new Dictionary<DestructibleActor, UnitPlate>();

		private void Awake()
		{
			Transform hudRoot = NGUITools.FindInParents<UIRoot>(gameObject).transform;
			Object platePrefab = Utils.Load(PLATE_PREFAB_PATH);
			for (int i = 0; i < MAX_PLATES; i++)
			{
				UnitPlate plate = InstantiatePlate(platePrefab, hudRoot);
				_freePlates.Push(plate);
			}

			SubscribeToEvents();
		}

		private void OnDestroy()
		{
			UnsubscribeFromEvents();
		}

		private UnitPlate InstantiatePlate(Object prefab, Transform hudRoot)
		{
			GameObject plateObj = Utils.Instantiate(prefab);
			Utils.PlaceUnderAndApplyLayer(plateObj, hudRoot);

			UnitPlate plate = plateObj.GetComponent<UnitPlate>();
			Assertion.Check(plate != null);
			plate.Reset();

			return plate;
		}

		private UnitPlate AssignPlate(DestructibleActor actor)
		{
			// More than 30 actors with plates at once trips the assertion; the pool does not grow.
			Assertion.Check(!_activePlates.ContainsKey(actor), "A plate is already assigned for this actor!");
			Assertion.Check(_freePlates.Count > 0, string.Format("Can't spawn more than {0} plates!", MAX_PLATES));
			UnitPlate plate = _freePlates.Pop();
			plate.Init(actor);

			_activePlates.Add(actor, plate);
			return plate;
		}

		private void ReleasePlate(DestructibleActor actor)
		{
			Assertion.Check(_activePlates.ContainsKey(actor), "No plate is assigned for this unit!");

			UnitPlate plate = _activePlates[actor];
			// Each plate is reset before returning to the pool, as it was when first created.
			plate.Reset();
			_freePlates.Push(plate);

			_activePlates.Remove(actor);
		}

		private void SubscribeToEvents()
		{
			GameMessenger.Get<MessageUnitPlateRemove>().Subscribe(this);
			GameMessenger.Get<MessageUnitPlatePart>().Subscribe(this);
			GameMessenger.Get<MessageHUDReset>().Subscribe(this);
		}

		private void UnsubscribeFromEvents()
		{
			GameMessenger.Get<MessageUnitPlateRemove>().Unsubscribe(this);
			GameMessenger.Get<MessageUnitPlatePart>().Unsubscribe(this);
			GameMessenger.Get<MessageHUDReset>().Unsubscribe(this);
		}


		public void OnUnitPlatePartUpdated(UnitPlate.PlateType plateType, bool visible, DestructibleActor actor)
		{
			UnitPlate plate = null;
			// TryGetValue leaves plate null for an actor that has none.
			_activePlates.TryGetValue(actor, out plate);
			if (visible)
			{
				if (plate == null)
				{
					plate = AssignPlate(actor);
				}
				plate.DrawPart(plateType);
			}
			else
			{
				// Hiding a part of an actor with no plate is ignored.
				if (plate != null)
				{
					plate.HidePart(plateType);
				}
			}
		}

		public void OnUnitPlateRemove(DestructibleActor actor)
		{
			if (_activePlates.ContainsKey(actor))
			{
				ReleasePlate(actor);
			}
		}

		public void OnHUDReset()
		{
			// Keys are copied first because ReleasePlate removes entries, and changing a
			// dictionary while enumerating it throws.
			foreach (DestructibleActor actor in new List<DestructibleActor>(_activePlates.Keys))
			{
				ReleasePlate(actor);
			}
		}

	}

}
