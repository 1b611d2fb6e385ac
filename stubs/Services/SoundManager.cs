// Stands in for the sound manager.
using System;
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

		public static SoundManager Instance
		{
			get
			{
				if (_instance == null)
					_instance = new GameObject("SoundManager").AddComponent<SoundManager>();
				return _instance;
			}
		}

		public ISoundEffect GetEffect(string id)
		{
			return new Effect { Id = id };
		}

		private class Effect : ISoundEffect
		{
			public string Id;

			public void Play()
			{
				Console.WriteLine("sound: " + Id);
			}

			public void Dispose()
			{
			}
		}
	}
}
