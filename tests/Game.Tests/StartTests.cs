using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The splash screen and the start menu, run through the host's scenes 0 and 1.
	public class StartTests : HostTest
	{
		[Fact]
		public void SplashShowsEachEntryThenLoadsTheMenuWithinItsSummedTimes()
		{
			Start((int)Enum.scene.splash);
			Run("wait 1.4");
			float alpha = Find<GUITexture>("SplashScreen").color.a;
			Assert.InRange(alpha, 0.001f, 0.49f);   // fading in
			Run("wait 7.4");
			Assert.Equal((int)Enum.scene.splash, Application.loadedLevel);
			Assert.Contains("current Splash : 1", Log.ToString());
			// 0.9 s before the first entry, 4 s an entry, 0.3 s of loading bar.
			Run("wait 1");
			Assert.Equal((int)Enum.scene.menu, Application.loadedLevel);
			Assert.Contains("current Splash : 2", Log.ToString());
			Assert.NotNull(GameObject.Find("BtnCampaign"));
		}

		[Fact]
		public void MenuForegroundFadesInAndOutAndQuitEndsTheProgram()
		{
			Start((int)Enum.scene.menu);
			Run("wait 3.1");
			GUITexture foreground = Find<GUITexture>("Foreground");
			Assert.InRange(foreground.color.a, 0.45f, 0.5f);
			Run("wait 4.5");
			Assert.InRange(foreground.color.a, 0f, 0.05f);
			Run("wait 1.5");
			Assert.InRange(foreground.color.a, 0.2f, 0.3f);
			Assert.False(Run("gui 890 235"));
			Assert.True(Engine.QuitRequested);
		}
	}
}
