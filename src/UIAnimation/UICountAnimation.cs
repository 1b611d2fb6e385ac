/*
 * Counts a label's number from the last value shown to a target over 0.5 s. Each frame's value is
 * truncated, and the count lands exactly on the target at the end.
 */
using System;
using Zenmetor.ContractKiller3;
using UnityEngine;

namespace Zenmetor.UIAnimation
{
	public class UICountAnimation : MonoBehaviour
	{
		private const float DURATION = 0.5f;

		private Func<int, string> _format;
		private int _from;
		private int _current;
		private int _to;
		private float _time;

		public void Play(int count, Func<int, string> format)
		{
			_format = format;
			_from = _current;
			_to = count;
			_time = 0;
			enabled = true;
		}

		private void Update()
		{
			_time += Time.deltaTime;
			// Example: from 0 to 100 at 0.26 s, Lerp gives 52. A fresh component starts counting
			// from 0.
			_current = _time >= DURATION ? _to : (int)Mathf.Lerp(_from, _to, _time / DURATION);
			GetComponent<LabelLocalization>().nonLocalizedText = _format(_current);
			enabled = _time < DURATION;
		}
	}
}
