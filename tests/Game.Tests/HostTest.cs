using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>Runs the game as the host program does, with its own PlayerPrefs file and the log kept.</summary>
	public abstract class HostTest : IDisposable
	{
		protected readonly StringWriter Log = new StringWriter();
		protected readonly string PrefsFile = Path.GetTempFileName();

		protected void Start(int scene, string prefs = "", bool touch = false, int seed = 1)
		{
			File.WriteAllText(PrefsFile, prefs);
			Engine.Output = line => Log.WriteLine(line);
			Host.Program.Start(scene, touch, seed, PrefsFile);
		}

		/// <summary>Starts the match (scene 2) as quick play on a map; the human gets these card types if given.</summary>
		protected void StartMatch(string map = "Map01", int[] humanCards = null, int seed = 1, bool touch = false)
		{
			GameFlow.setQuickPlayMapSelection(new QuickPlayType { mapId = 1, mapName = map, mapBGMName = "bgm_DrumOfWar", mapBestTime = 120, mapBestTimeMultipler = 2 });
			GameFlow.setSelectedCards(humanCards == null ? null : new[] { new CardSet { playerId = "8", cards = humanCards, legendaryId = 22 } });
			Start((int)Enum.scene.gamePlay, touch: touch, seed: seed);
			Run("wait 1");
		}

		protected static Player Human { get { return PlayerManager.getPlayer((int)Enum.player.player1); } }

		/// <summary>Runs host commands; false once one of them ended the program.</summary>
		protected bool Run(params string[] commands)
		{
			foreach (string c in commands) if (!Host.Program.Execute(c)) return false;
			return true;
		}

		protected static T Find<T>(string name) where T : Component
		{
			GameObject go = GameObject.Find(name);
			return go == null ? null : go.GetComponent<T>();
		}

		public virtual void Dispose()
		{
			Engine.Output = Console.WriteLine;
			File.Delete(PrefsFile);
		}
	}
}
