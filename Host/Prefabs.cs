// The host program's prefabs (not part of the game): what Unity's prefab files held, built in code and
// registered under the Resources path the game loads them by. Templates never wake; Instantiate copies them.
using System;
using UnityEngine;

namespace Host
{
	public static class Prefabs
	{
		public static void Register()
		{
			foreach (string name in new[] { "Error", "SelectCard", "UpgradeCard", "PlaceCard" })
				Engine.RegisterPrefab("Sound/Effect/" + name, () => SoundObject(name));
			foreach (string name in new[] { "bgm_Menu", "bgm_DrumOfWar" })
				Engine.RegisterPrefab("Sound/BGM/Prefab/" + name, () => SoundObject(name));
		}

		static GameObject SoundObject(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<AudioSource>().clip = new AudioClip { name = name };
			return go;
		}

		public static AudioSource Sound(string name) { return (AudioSource)Resources.Load("Sound/Effect/" + name, typeof(AudioSource)); }
		public static AudioSource Bgm(string name) { return (AudioSource)Resources.Load("Sound/BGM/Prefab/" + name, typeof(AudioSource)); }
	}
}
