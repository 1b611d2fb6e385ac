  /*
   * Shows the charge level of a charging weapon as a row of pieces with a count label. A weapon
   * change sizes the row for the new weapon's charge count. Charging messages set the level, and a
   * fire input clears it; the indicator hides whenever the charge is zero.
   */
  using System;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class WeaponChargeIndicator : MonoBehaviour,
		MessagePlayerWeaponChangeStarted.ISubscriber,
		MessageInput.ISubscriber,
		MessageWeaponCharging.ISubscriber
	{
		public NGUIControlsLibrary.ProgressDotsControl ProgressControl;
		public LabelLocalization Label;
		public int BarWidth;
		public int Spacing;

		private bool _enabled;
		private int _maxCharges;
		private int _pieceWidth;

		void Start()
		{
			_enabled = false;
			SetVisible(false);
			GameMessenger.Get<MessagePlayerWeaponChangeStarted>().Subscribe(this);
			GameMessenger.Get<MessageInput>().Subscribe(this);
			GameMessenger.Get<MessageWeaponCharging>().Subscribe(this);
		}

		void OnDestroy()
		{
			GameMessenger.UnsubscribeFromAll(this);
		}

		private void SetVisible(bool visible)
		{
			this.gameObject.SetActive(visible);
		}

		private void SetValue(float t)
		{
			// Converts charge progress to a floored count: 0.5 of 3 charges gives 1.
			SetValue(Mathf.FloorToInt(t * _maxCharges));
		}

		private void SetValue(int charge)
		{
			SetVisible(charge > 0);
			ProgressControl.Mark(charge - 1);
			Label.nonLocalizedText = charge > 0 ? charge.ToString() : string.Empty;
		}


		public void OnPlayerWeaponChangeStarted(PlayerWeapon newWeapon)
		{
			ChargingPlayerWeapon chargingWeapon = newWeapon as ChargingPlayerWeapon;
			if (chargingWeapon != null)
			{
				_enabled = true;
				_maxCharges = chargingWeapon.max_charges;

				// Integer division splits what is left of the bar after the gaps: width 100,
				// spacing 4 and 3 charges give (100 - 8) / 3 = 30, with pieces placed every 34.
				int pieceWidth = Mathf.FloorToInt((BarWidth - (_maxCharges - 1) * Spacing) / _maxCharges);
				ProgressControl.Offset = Spacing + pieceWidth;
				ProgressControl.Create(_maxCharges);
				foreach (NGUIControlsLibrary.ProgressDotBase dot in ProgressControl.Dots)
				{
					WeaponChargePiece piece = dot as WeaponChargePiece;
					piece.SetWidth(pieceWidth);
				}
			}
			else
			{
				_enabled = false;
			}
		}

		public void OnInput(MessageInput.Type inputType, bool pressed)
		{
			if (_enabled && inputType == MessageInput.Type.Fire)
			{
				SetValue(0);
			}
		}

		public void OnWeaponCharging(float t)
		{
			SetValue(t);
		}
	}
}
