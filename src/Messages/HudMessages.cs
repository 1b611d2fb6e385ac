/*
 * Messages that HUD code sends and subscribes to through GameMessenger. They cover distance
 * visibility, HUD reset, input, weapon change and charging, the weapon switch button, and updates
 * or removal of unit plates. Each Send passes its arguments unchanged to the subscribers' handler,
 * synchronously and in subscription order.
 */
using Zenmetor.Actor;
using Zenmetor.ContractKiller3.HUD;

namespace Zenmetor.ContractKiller3
{
	public class MessageDistanceToEnemyVisibilityChanged : Message<MessageDistanceToEnemyVisibilityChanged.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnDistanceToEnemyVisibilityChanged();
		}

		/// <summary>
		/// Subscribers read the new visibility from this property, since their handler takes no
		/// argument.
		/// </summary>
		public bool Visible { get; private set; }

		public void Send()
		{
			// Visible flips on every Send: it starts false, reads true after one send and false
			// again after two, so senders must not send twice for one change.
			Visible = !Visible;
			Notify(s => s.OnDistanceToEnemyVisibilityChanged());
		}
	}

	public class MessageHUDReset : Message<MessageHUDReset.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnHUDReset();
		}

		public void Send()
		{
			Notify(s => s.OnHUDReset());
		}
	}

	public class MessageInput : Message<MessageInput.ISubscriber>
	{
		public enum Type
		{
			Fire
		}

		public new interface ISubscriber : Message.ISubscriber
		{
			void OnInput(Type inputType, bool pressed);
		}

		public void Send(Type inputType, bool pressed)
		{
			Notify(s => s.OnInput(inputType, pressed));
		}
	}

	public class MessagePlayerWeaponChangeStarted : Message<MessagePlayerWeaponChangeStarted.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnPlayerWeaponChangeStarted(PlayerWeapon newWeapon);
		}

		public void Send(PlayerWeapon newWeapon)
		{
			Notify(s => s.OnPlayerWeaponChangeStarted(newWeapon));
		}
	}

	public class MessageUnitPlatePart : Message<MessageUnitPlatePart.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			/// <summary>
			/// plateType selects the UnitPlate part, visible is the desired state, and actor
			/// identifies whose plate is meant.
			/// </summary>
			void OnUnitPlatePartUpdated(UnitPlate.PlateType plateType, bool visible, DestructibleActor actor);
		}

		public void Send(UnitPlate.PlateType plateType, bool visible, DestructibleActor actor)
		{
			Notify(s => s.OnUnitPlatePartUpdated(plateType, visible, actor));
		}
	}

	public class MessageUnitPlateRemove : Message<MessageUnitPlateRemove.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnUnitPlateRemove(DestructibleActor actor);
		}

		public void Send(DestructibleActor actor)
		{
			// Only the actor is carried; subscribers must look up its plate themselves.
			Notify(s => s.OnUnitPlateRemove(actor));
		}
	}

	public class MessageWeaponCharging : Message<MessageWeaponCharging.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			/// <summary>
			/// t is passed through as given, with no clamping.
			/// </summary>
			void OnWeaponCharging(float t);
		}

		public void Send(float t)
		{
			Notify(s => s.OnWeaponCharging(t));
		}
	}

	public class MessageWeaponSwitchButtonVisibility : Message<MessageWeaponSwitchButtonVisibility.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnWeaponSwitchButtonVisibility(bool visible);
		}

		public void Send(bool visible)
		{
			// The handler receives the requested visibility, unlike the distance message, which
			// keeps its state on the message.
			Notify(s => s.OnWeaponSwitchButtonVisibility(visible));
		}
	}
}
