/*
 * Drives the menu scene through Play's scripted steps and checks the loading screen, the scene
 * that follows each game button, the settings pane and its volume sliders, what is saved to
 * PlayerPrefs and kept over a Restart, and the banner messages AdmobBanner writes to Output.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Theory]
	[InlineData("TracingGameButton", "TracingGameMenu")]
	[InlineData("MatchingGameButton", "MatchingGame")]
	[InlineData("PaintingGameButton", "PaintingGameMenu")]
	public void AGameButtonShowsLoadingPlaysTheClickAndLoadsItsGameHalfASecondLater(string button, string game)
	{
		Load("MenuScreen");

		Run("click " + button);
		Assert.NotNull(Find("Loading"));
		Assert.Equal("ButtonClick", Get<AudioSource>("MenuScreenCanvas").played.name);

		Run("wait 0.4");
		Assert.Equal("MenuScreen", Scene);
		Run("wait 0.2");
		// The game loads between 0.4 and 0.6 s after the click.
		Assert.Equal(game, Scene);
	}

	[Fact]
	public void OnceAGameIsChosenTheOtherButtonsDoNothing()
	{
		Load("MenuScreen");

		Run("click MatchingGameButton", "click TracingGameButton", "click SettingsButton", "wait 1");

		Assert.Equal("MatchingGame", Scene);
		// -1 is the default, so ShowAd was never written: the clicks after the first reach neither
		// tracing nor settings.
		Assert.Equal(-1, PlayerPrefs.GetInt("ShowAd", -1));
	}

	[Fact]
	public void MatchingAndPaintingDestroyTheBannerWhileTracingSetsShowAdAndKeepsIt()
	{
		Load("MenuScreen");
		Run("click PaintingGameButton");
		Assert.Contains("Banner destroyed", Output);

		Load("MenuScreen");
		Forget();
		Run("click TracingGameButton", "wait 1");
		Assert.DoesNotContain("Banner destroyed", Output);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAd", -1));
	}

	[Fact]
	public void SettingsHideTheMenuButtonsAndShowTheCurrentVolumes()
	{
		PlayerPrefs.SetFloat("MusicVolume", 0.2f);
		PlayerPrefs.SetFloat("SoundVolume", 0.7f);
		Load("MenuScreen");
		Assert.Null(Find("SettingsCanvas"));

		Run("click SettingsButton");

		Assert.NotNull(Find("SettingsCanvas"));
		foreach (string button in new[] { "TracingGameButton", "MatchingGameButton", "PaintingGameButton", "SettingsButton" })
			Assert.Null(Find(button));
		// The sliders take the values stored before the menu loaded.
		Assert.Equal(0.2f, Get<Slider>("MusicSlider").value);
		Assert.Equal(0.7f, Get<Slider>("SoundSlider").value);
	}

	[Fact]
	public void SlidersSetTheVolumesWhichComeBackAfterARestartAndReachEachScenesSound()
	{
		Load("MenuScreen");
		Run("click SettingsButton", "slide MusicSlider 0.8", "slide SoundSlider 0.3");
		Assert.Equal(0.8f, Get<AudioSource>("BackgroundMusic").volume);
		Assert.Equal(0.3f, Get<AudioSource>("MenuScreenCanvas").volume);

		Restart();
		Run("wait 4");

		Assert.Equal("MenuScreen", Scene);
		Assert.Equal(0.8f, Get<AudioSource>("BackgroundMusic").volume);
		Assert.Equal(0.3f, Get<AudioSource>("MenuScreenCanvas").volume);
		// Each pair names a scene and the object whose AudioSource plays its sounds.
		foreach (string[] sound in new[] { new[] { "MatchingGame", "MainGameCanvas" }, new[] { "PaintingGameMenu", "PaintingGameMenu" },
			new[] { "TracingGameMenu", "TracingGameMenu" }, new[] { "TracingGame", "TracingGameCanvas" } })
		{
			Load(sound[0]);
			Assert.Equal(0.3f, Get<AudioSource>(sound[1]).volume);
		}
	}

	[Fact]
	public void APressOutsideTheSettingsImageClosesThePaneAndOneInsideKeepsItOpen()
	{
		Load("MenuScreen");
		Run("click SettingsButton");

		// Positions are screen pixels: the centre, 960 540, lies on the settings image and 100 100
		// outside it.
		Run("down 960 540", "up 960 540");
		Assert.NotNull(Find("SettingsCanvas"));

		Run("down 100 100");
		Assert.Null(Find("SettingsCanvas"));
		Assert.NotNull(Find("MatchingGameButton"));
	}

	[Fact]
	public void EscapeOnTheMenuEndsTheProgramAndThePrefsAreSaved()
	{
		Load("MenuScreen");
		Run("click SettingsButton", "slide SoundSlider 0.4");

		Run("key escape");

		Assert.True(Host.Ended);
		Host.End();
		// The saved line is key, type and value separated by tabs, with the value in invariant
		// culture.
		Assert.Contains("SoundVolume\tfloat\t0.4", File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.txt")));
	}

	[Fact]
	public void TheBannerShowsAtStartUnlessShowAdIsZero()
	{
		Load("MenuScreen");
		Assert.Contains("Banner shown", Output);

		PlayerPrefs.SetInt("ShowAd", 0);
		Forget();
		Load("MenuScreen");
		// With ShowAd 0, nothing about the banner is logged at all.
		Assert.DoesNotContain("Banner", Output);
	}

	[Fact]
	public void DestroyAdRemovesTheBannerOnceAndShowAdAfterItMakesANewOne()
	{
		Load("MenuScreen");
		AdmobBanner banner = Get<AdmobBanner>("Ads");
		Forget();

		banner.DestroyAd();
		banner.DestroyAd();
		// A second DestroyAd logs nothing; carriage returns are dropped so the check holds with
		// either line ending.
		Assert.Equal("Banner destroyed while shown\n", Output.Replace("\r", ""));

		banner.ShowAd();
		Assert.Contains("Banner created", Output);
		Assert.EndsWith("Banner shown\n", Output.Replace("\r", ""));
	}
}
