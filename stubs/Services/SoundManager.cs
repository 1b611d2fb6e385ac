// Stands in for the sound manager.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenmetor.SoundManager
{
	public interface ISoundEffect : IDisposable
	{
		void Play();
	}

	public class SoundManager : MonoBehaviour
	{
		private static SoundManager _instance;
		public List<string> Played = new List<string>();

		public static SoundManager Instance
		{
			get
			{
				if (_instance == null)
					_instance = new GameObject("SoundManager").AddComponent<SoundManager>();
				return _instance;
			}
		}

		public ISoundEffect GetEffect(string id) => new Effect { Id = id, Played = Played };

		private class Effect : ISoundEffect
		{
			public string Id;
			public List<string> Played;

			public void Play()
			{
				Played.Add(Id);
				Console.WriteLine("sound: " + Id);
			}

			public void Dispose()
			{
			}
		}
	}
}
