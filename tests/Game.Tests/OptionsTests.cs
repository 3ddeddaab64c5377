/*
 * Exercises pause, the options pop-up, the music and sound switches and the quit confirmation
 * during a match. The game writes "[sound] name" lines to the log, and Count counts them from an
 * offset so that lines logged before a step are ignored. The audio switches are static, so each
 * test switches both on before relying on them.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Pause and the options pop-up, the music and sound switches, leaving to the menu through the confirmation.
	public class OptionsTests : HostTest
	{
		/// <summary>
		/// GameObject.Find returns only active objects, so a hidden pop-up counts as not shown.
		/// </summary>
		static bool Shown(string name) { return GameObject.Find(name) != null; }
		static AudioSource Bgm { get { return Find<AudioManager>("AudioManager").m_bgm; } }
		/// <summary>
		/// The texture name tells a ticked switch from an unticked one.
		/// </summary>
		static string Texture(string name) { return Find<GUITexture>(name).texture.name; }
		/// <summary>How many times the line was printed since the log had the given length.</summary>
		int Count(string line, int from = 0) { return Log.ToString().Substring(from).Split(line).Length - 1; }

		/// <summary>A match with music and sound on (the switches are static and outlive a test).</summary>
		void StartMatchWithSound()
		{
			StartMatch();
			AudioManager.setBGM(true);
			AudioManager.setSound(true);
		}

		[Fact]
		public void PauseShowsTheOptionsOverTheMaskAndFreezesTheMatchUntilBack()
		{
			StartMatchWithSound();
			Run("click CardSlot0/CardSlotCover", "click CardSlot0/Leader", "tile 19");
			CardObjects leader = HexGrid.GetTile(19).unitInTile;
			Transform effects = GameObject.Find("EffectsManager").transform;
			// Waits up to 3 s for the first effect under EffectsManager, which appears after the
			// leader is placed.
			for (int i = 0; i < 30 && effects.childCount == 0; i++) Run("wait 0.1");
			Transform effect = effects.GetChild(0);
			// The slot mask's height tracks the card's cooldown, so it can show whether the
			// cooldown advanced.
			GUITexture slotMask = GameObject.Find("CardSlot0").transform.Find("CardSlotMask").guiTexture;
			Run("click PauseGameButton");
			Assert.True(Shown("OptionMenu") && Shown("PopUpMask"));
			// A higher z draws the back button in front of the mask.
			Assert.True(Find<GUITexture>("OptionBackButton").transform.position.z > Find<GUITexture>("PopUpMask").transform.position.z);
			Assert.Equal(1, Count("[sound] PopUp"));
			// Over 6 s of pause, neither the game timer nor the cooldown mask may move.
			float timer = GameFlow.getGameTimer(), mask = slotMask.pixelInset.height;
			Run("wait 6");
			Assert.Equal(timer, GameFlow.getGameTimer());
			Assert.Equal(mask, slotMask.pixelInset.height);
			Assert.False(Human.getHand().getCanSummon(Enum.handIndexes.card00));
			Assert.False(leader.HasInit());
			// A destroyed Unity object tests false, so this shows the effect still exists during
			// the pause.
			Assert.True(effect);
			Run("click PauseGameButton");   // the mask takes the click: no second pause
			Assert.Equal(1, Count("[sound] PopUp"));
			Run("click OptionBackButton");
			Assert.False(Shown("OptionMenu") || Shown("PopUpMask"));
			Run("wait 3");
			// About 3 s of play after resuming: the timer runs again, the cooldown mask shrinks,
			// the leader finishes its setup and the effect is gone.
			Assert.InRange(GameFlow.getGameTimer() - timer, 2.9f, 3.1f);
			Assert.True(slotMask.pixelInset.height < mask);
			Assert.False(Human.getHand().getCanSummon(Enum.handIndexes.card00));   // 8 s cooldown, 4 s of it run
			Assert.True(leader.HasInit());
			Assert.False(effect);
		}

		[Fact]
		public void MusicAndSoundSwitchesStopAndRestoreFollowTheTicksAndAreKeptForTheNextStart()
		{
			StartMatchWithSound();
			int from = Log.ToString().Length;
			Run("click PauseGameButton", "click OptionBGMToggleButton", "click OptionSoundToggleButton");
			Assert.False(Bgm.isPlaying);
			Assert.Equal("m_untickButtonTexture", Texture("OptionBGMToggleButton"));
			Assert.Equal("m_untickButtonTexture", Texture("OptionSoundToggleButton"));
			// The popup sound is counted once because sound was already off when the second pause
			// opened. With sound off, selecting a card plays nothing.
			Run("click OptionBackButton", "click PauseGameButton", "click OptionBackButton", "click CardSlot3/CardSlotCover", "click CardSlot3/Soldier");
			Assert.Equal(1, Count("[sound] PopUp", from));
			Assert.Equal(0, Count("[sound] SelectCard", from));
			string prefs = File.ReadAllText(PrefsFile);
			Assert.Contains("BGMOnOff=0", prefs);
			Assert.Contains("SoundOnOff=0", prefs);

			// The next start (the splash) reads them back; the options show them and switch both on again.
			AudioManager.setBGM(true);   // as in a new process, both start on
			AudioManager.setSound(true);
			Start((int)Enum.scene.splash, prefs);
			Run("wait 0.1");
			// The splash loads the saved zeros, which switches both toggles back off.
			Assert.False(AudioManager.getBGMToggle() || AudioManager.getSoundToggle());
			from = Log.ToString().Length;
			StartMatch();
			Assert.Equal(0, Count("[sound] bgm_DrumOfWar", from));
			Run("click PauseGameButton");
			Assert.Equal("m_untickButtonTexture", Texture("OptionBGMToggleButton"));
			// Ticking both switches starts the music again, and the pause that follows plays the
			// popup once.
			Run("click OptionBGMToggleButton", "click OptionSoundToggleButton", "click OptionBackButton", "click PauseGameButton");
			Assert.True(Bgm.isPlaying);
			Assert.Equal(1, Count("[sound] bgm_DrumOfWar", from));
			Assert.Equal(1, Count("[sound] PopUp", from));
			Assert.Equal("m_tickButtonTexture", Texture("OptionBGMToggleButton"));
			Assert.Equal("m_tickButtonTexture", Texture("OptionSoundToggleButton"));
		}

		[Fact]
		public void MainMenuAsksForConfirmationCancelGoesBackAndOkLoadsTheMenu()
		{
			StartMatchWithSound();
			Run("click PauseGameButton", "click OptionMainMenuButton");
			Assert.False(Shown("OptionMenu"));
			Assert.True(Shown("ConfirmationPopUp") && Shown("PopUpMask"));
			Assert.Equal("Are you sure you wish to quit?", Find<GUIText>("ConfirmationText").text);
			// Cancel closes only the confirmation and returns to the options, which stay over the
			// mask.
			Run("click ConfirmationBtnCancel");
			Assert.False(Shown("ConfirmationPopUp"));
			Assert.True(Shown("OptionMenu") && Shown("PopUpMask"));
			Run("click OptionMainMenuButton", "click ConfirmationBtnOk", "wait 0.5");
			Assert.Equal((int)Enum.scene.menu, Application.loadedLevel);
			Assert.NotNull(GameObject.Find("BtnCampaign"));
		}

		[Fact]
		public void GameWonWhilePausedEndsAfterResuming()
		{
			StartMatchWithSound();
			Run("click PauseGameButton");
			// The win happens while the match is paused. After 4 s the music is still playing, so
			// the game-over step has not run yet.
			GameFlow.endGame((int)Enum.player.player1);
			Run("wait 4");
			Assert.Equal("Player Win!", GameFlow.getWinner());
			Assert.True(Bgm.isPlaying);   // the game-over step waits for the resume
			Run("click OptionBackButton");
			float timer = GameFlow.getGameTimer();
			Run("wait 2.9");
			Assert.True(Bgm.isPlaying);
			Run("wait 0.2");
			Assert.False(Bgm.isPlaying);  // LoadGameOverScene ran 3 s after the resume
			Assert.False(GameFlow.isGameRunning());
			// The game timer stopped at the win, so it still holds the value read at resume.
			Assert.Equal(timer, GameFlow.getGameTimer());
		}

		[Fact]
		public void TheChosenMapsMusicPlays()
		{
			// The music comes from the quick-play map selection, not from a mission.
			GameFlow.setQuickPlayMapSelection(new QuickPlayType { mapId = 1, mapName = "Map01", mapBGMName = "bgm_Menu", mapBestTime = 120, mapBestTimeMultipler = 2 });
			Start((int)Enum.scene.gamePlay);
			AudioManager.setBGM(true);
			Run("wait 1");
			Assert.Equal("bgm_Menu", Bgm.clip.name);
			Assert.True(Bgm.isPlaying);
			Assert.Contains("[sound] bgm_Menu", Log.ToString());
			Assert.DoesNotContain("[sound] bgm_DrumOfWar", Log.ToString());
		}
	}
}
