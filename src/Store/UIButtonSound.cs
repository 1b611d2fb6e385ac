/*
 * Plays the effect keyed "button_" plus the lower-cased enum name, so Buy gives button_buy. The
 * effect is disposed right after Play.
 */
using Zenmetor.SoundManager;
using UnityEngine;

public class UIButtonSound : MonoBehaviour
{
	public enum ButtonSound
	{
		Buy
	}

	public static void PlaySound(ButtonSound sound)
	{
		using (ISoundEffect effect = Zenmetor.SoundManager.SoundManager.Instance.GetEffect("button_" + sound.ToString().ToLower()))
		{
			effect.Play();
		}
	}
}
