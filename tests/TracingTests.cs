/*
 * Drives the tracing menu and the tracing screen through host commands. Menu clears the MyGlobals
 * choice between letters and digits and both scroll positions before loading. Trace stores a
 * character id under the PlayerPrefs key the screen reads. The tests then check the panels and
 * carousel items found by name, the text in DisplayText, the clips played, and the stroke files
 * and LineRenderers each character keeps.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TracingTests : Play
{
	// Opens the tracing menu on letters, centred on A (or on the first digit).
	void Menu()
	{
		// These static values outlive a scene load, so they are cleared for each test to open on
		// letters at the start.
		MyGlobals.currentSceneAlphabetOrDigits = 0;
		MyGlobals.currentPositionOfScrollViewAlphabets = 0;
		MyGlobals.currentPositionOfScrollViewDigits = 0;
		Load("TracingGameMenu");
	}

	// Opens the tracing screen on a character, as the menu does.
	void Trace(TracingGameImageID character)
	{
		// The key's spelling must match the one a menu tap saves, as asserted in the tap test.
		PlayerPrefs.SetInt("TracingingGameImageId", (int)character);
		Load("TracingGame");
		Run("wait 0.3");
	}

	void Stroke(int y)
	{
		// Presses at (900,y), then moves and releases at (960,y+20).
		Run("down 900 " + y, "frames 1", "move 960 " + (y + 20), "up 960 " + (y + 20));
	}

	static LineRenderer[] Lines()
	{
		return Player.sceneObjects.Select(go => go.GetComponent<LineRenderer>()).Where(line => line != null).ToArray();
	}

	static string Shown { get { return Get<Text>("DisplayText").text; } }

	static float Content(string panel)
	{
		return Get<RectTransform>(panel + "Content").anchoredPosition.x;
	}

	[Fact]
	public void TheMenuOpensOnLettersOrDigitsAsLeftCentredOnTheItemCentredLastTime()
	{
		Menu();
		Assert.NotNull(Find("AlphabetsPanel"));
		Assert.Null(Find("DigitsPanel"));

		// Switches to digits, drags, and leaves. The reload must reopen on digits with the content
		// at -800.
		Run("click SwitchToDigits", "drag DigitsPanel -800", "wait 2", "click BackButton", "wait 1");
		Load("TracingGameMenu");

		Assert.NotNull(Find("DigitsPanel"));
		Assert.Null(Find("AlphabetsPanel"));
		Assert.Equal(-800, Content("DigitsPanel"));
	}

	[Fact]
	public void SwitchingSwapsThePanelsCarouselsAndSwitchButtonsAndPlaysTheModesClip()
	{
		Menu();

		string[] digits = { "DigitsPanel", "MenuPanelDigits", "GameControllerNumbers", "SwitchToAlphabets" };
		string[] letters = { "AlphabetsPanel", "MenuPanelAlphabets", "GameController", "SwitchToDigits" };

		Run("click SwitchToDigits");
		Assert.All(digits, name => Assert.NotNull(Find(name)));
		Assert.All(letters, name => Assert.Null(Find(name)));
		Assert.Equal("Digits", Get<AudioSource>("TracingGameMenu").played.name);

		Run("click SwitchToAlphabets");
		Assert.All(letters, name => Assert.NotNull(Find(name)));
		Assert.All(digits, name => Assert.Null(Find(name)));
		Assert.Equal("Alphabets", Get<AudioSource>("TracingGameMenu").played.name);
	}

	[Fact]
	public void TheCarouselHoldsStillWhileDraggedThenEasesToTheNearestItemAndEnlargesIt()
	{
		Menu();

		// While being dragged by -1000, the content stays within 25 of the drag. After easing it
		// settles at -1200, with carousel_004 scaled to about 1.26 and carousel_001 below 1.
		Run("drag AlphabetsPanel -1000");
		Assert.InRange(Content("AlphabetsPanel"), -1025, -1000);

		Run("wait 3");
		Assert.InRange(Content("AlphabetsPanel"), -1201, -1199);
		Assert.InRange(Find("carousel_004").transform.localScale.x, 1.25f, 1.27f);
		Assert.True(Find("carousel_001").transform.localScale.x < 1);
	}

	[Fact]
	public void PastItsOffsetsTheCarouselStopsScrolling()
	{
		Menu();

		// A 600 drag to the right, past the first item, stops between 200 and 260 and then eases
		// back to 0.
		Run("drag AlphabetsPanel 600");

		Assert.InRange(Content("AlphabetsPanel"), 200, 260);
		Run("wait 3");
		Assert.InRange(Content("AlphabetsPanel"), -1, 1);
	}

	[Fact]
	public void BackButtonAndEscapeReturnToTheMenuWithoutAds()
	{
		Menu();
		Run("click BackButton", "wait 0.6");
		Assert.Equal("MenuScreen", Scene);
		// Leaving this way saves ShowAd as 0, while a tap on an item saves it as 1.
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAd", -1));

		Menu();
		Run("key escape", "wait 0.6");
		Assert.Equal("MenuScreen", Scene);
	}

	[Fact]
	public void ATapOnAnItemSavesItPlaysItsClipAndOpensTracingASecondLater()
	{
		Menu();

		// carousel_003 saves id 2 and plays TGID_C. The tracing screen opens between 0.9 and 1.1
		// seconds later.
		Run("click carousel_003");
		Assert.Equal(2, PlayerPrefs.GetInt("TracingingGameImageId", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAd", -1));
		Assert.Equal("TGID_C", Get<AudioSource>("TracingGameMenu").played.name);

		Run("wait 0.9");
		Assert.Equal("TracingGameMenu", Scene);
		Run("wait 0.2");
		Assert.Equal("TracingGame", Scene);
		Assert.Equal("C C", Shown);
	}

	[Fact]
	public void OnImageButtonClickedChoosesTheCharacterForTracing()
	{
		Menu();

		Get<TracingGameMenuScript>("TracingGameMenu").OnImageButtonClicked(Find("carousel_005"));
		Run("wait 0.6");

		Assert.Equal("TracingGame", Scene);
		Assert.Equal("E E", Shown);
	}

	[Fact]
	public void TheCharacterShowsTwiceAtItsSizeAndHeightWithTheOtherCaseOnTheButton()
	{
		Trace(TracingGameImageID.TGID_A);
		Assert.Equal("A A", Shown);
		Assert.Equal("a", Get<Text>("ChangeCaseButtonText").text);

		Trace(TracingGameImageID.TGID_W);
		// W is shown with no space, at a smaller font and a raised position. 10 also shows with no
		// space, and digits have no case button.
		Assert.Equal("WW", Shown);
		Assert.Equal(915, Get<Text>("DisplayText").fontSize);
		Assert.Equal(103.47f, Get<RectTransform>("DisplayText").anchoredPosition.y);

		Trace(TracingGameImageID.TGID_10);
		Assert.Equal("10", Shown);
		Assert.Equal(820, Get<Text>("DisplayText").fontSize);
		Assert.Null(Find("ChangeCaseButton"));
	}

	[Fact]
	public void StrokesAreSavedUnderTheCharacterTwiceForACapitalAndOnceOtherwiseAndComeBack()
	{
		Trace(TracingGameImageID.TGID_A);
		Stroke(500);
		Assert.Equal("StarMaterial1", Get<Renderer>("StarParticles(Clone)").material.name);
		Vector3[] drawn = Enumerable.Range(0, Lines()[0].positionCount).Select(Lines()[0].GetPosition).ToArray();
		Run("click ChangeCaseButton");
		Stroke(600);
		Trace(TracingGameImageID.TGID_1);
		Stroke(700);

		// A capital is saved under its letter twice (AA); a small letter or a digit is saved once
		// (a, 1).
		foreach (string name in new[] { "AA", "a", "1" })
			Assert.True(File.Exists(Path.Combine(DataPath, "LineDataX" + name)), name);
		Trace(TracingGameImageID.TGID_A);
		Assert.Equal(drawn, Enumerable.Range(0, Lines().Single().positionCount).Select(Lines().Single().GetPosition));
		Assert.Equal(new Color(1f, 0.302f, 0.302f), Lines().Single().startColor);
	}

	[Fact]
	public void NextAndPrevStepThroughTheLettersOrDigitsWithTheirClipsAndStrokesAndStopAtTheEnds()
	{
		Trace(TracingGameImageID.TGID_Y);
		Stroke(500);

		// Z is the last letter, so a second Next stays on it. Prev to Y brings back Y's saved
		// stroke. Digits stop the same way at 1 and at 10.
		Run("click NextButton");
		Assert.Equal("Z Z", Shown);
		Assert.Equal("TGID_Z", Get<AudioSource>("TracingGameCanvas").played.name);
		Assert.Empty(Lines());
		Run("click NextButton");
		Assert.Equal("Z Z", Shown);
		Run("click PrevButton");
		Assert.Equal("Y Y", Shown);
		Assert.Single(Lines(), line => line.gameObject.name == "DrawLine(Clone)");

		Trace(TracingGameImageID.TGID_1);
		Run("click PrevButton");
		Assert.Equal("1 1", Shown);
		for (int i = 0; i < 10; i++)
			Run("click NextButton");
		Assert.Equal("10", Shown);
	}

	[Fact]
	public void SoundPlaysTheCharactersClipAgain()
	{
		Trace(TracingGameImageID.TGID_K);

		Run("click SoundButton");

		Assert.Equal("TGID_K", Get<AudioSource>("TracingGameCanvas").played.name);
	}

	[Fact]
	public void ChangeCaseTogglesCapitalAndSmallLetterEachWithItsOwnStrokes()
	{
		Trace(TracingGameImageID.TGID_B);
		Stroke(500);

		// Each case keeps its own strokes: the small b opens empty, and switching back shows B's
		// single line.
		Run("click ChangeCaseButton");
		Assert.Equal("b b", Shown);
		Assert.Equal("B", Get<Text>("ChangeCaseButtonText").text);
		Assert.Empty(Lines());

		Run("click ChangeCaseButton");
		Assert.Equal("B B", Shown);
		Assert.Single(Lines());
	}

	[Fact]
	public void ResetRemovesTheCharactersLinesAndFiles()
	{
		Trace(TracingGameImageID.TGID_D);
		Stroke(500);
		Stroke(600);

		Run("click ResetButton");

		Assert.Empty(Lines());
		Assert.False(File.Exists(Path.Combine(DataPath, "LineDataXDD")));
	}

	[Fact]
	public void EachBrushSetsTheLineColourAndTheSparkleAndGrows()
	{
		Trace(TracingGameImageID.TGID_A);
		// Each brush must give the next stroke its colour and sparkle material, grow to 1.5 and
		// return the previous brush to 1.2.
		for (int brush = 2; brush <= 14; brush++)
		{
			Run("click Brush" + brush, "wait 0.4");
			Stroke(300 + brush * 30);

			Assert.Equal(Get<BrushButtonScript>("Brush" + brush).BrushColor, Lines().Last().startColor);
			Assert.Equal("StarMaterial" + brush, Get<Renderer>("StarParticles(Clone)").material.name);
			Assert.Equal(1.5f, Find("Brush" + brush).transform.localScale.x);
			Assert.Equal(1.2f, Find("Brush" + (brush - 1)).transform.localScale.x, 3);
		}
	}

	[Fact]
	public void EscapeReturnsToTheTracingMenu()
	{
		Trace(TracingGameImageID.TGID_A);

		Run("key escape", "frames 1");

		Assert.Equal("TracingGameMenu", Scene);
	}
}
