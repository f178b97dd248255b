/*
 * Drives the painting menu and the painting screen through the host's text commands. It then
 * checks the active scene, the values saved in PlayerPrefs, the files under DataPath and the
 * LineRenderers left in the scene. Paint stores a picture id in PlayerPrefs before loading the
 * painting scene, so the screen opens on that picture. Stroke turns a flat list of coordinates
 * into one press, move and release sequence. Lines, Points and Shown read back what was drawn or
 * displayed, and the tests compare these with expected positions, colours, sizes and names.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaintingTests : Play
{
	/// <summary>
	/// Every picture button in the menu is a clone with this name. All(Picture) returns the active
	/// ones in scene order, and Shown counts them from one.
	/// </summary>
	const string Picture = "PaintingGameMenuButton(Clone)";

	// Opens the painting screen on a picture, as the picture menu does.
	void Paint(PaintingGameImageID picture)
	{
		// The none picture is saved as -1 instead of its enum value. Any other picture is saved as
		// its enum's integer value.
		PlayerPrefs.SetInt("PaintingGameImageId", picture == PaintingGameImageID.PGID_EMPTY ? -1 : (int)picture);
		Load("PaintingGame");
		// The short wait lets the loaded screen settle before a test strokes on it or reads its
		// lines.
		Run("wait 0.3");
	}

	// Presses at the first point, holds a frame, moves through the others and releases at the last.
	void Stroke(params int[] xy)
	{
		// xy holds x,y pairs and needs at least one. The single frame keeps the press apart from
		// the first move. For example, Stroke(900, 500, 950, 520) runs down 900 500, frames 1,
		// move 950 520, up 950 520, so the release repeats the last point.
		Run("down " + xy[0] + " " + xy[1], "frames 1");
		// The loop starts at index 2 because the first pair was used for the press; each later
		// pair becomes one move.
		for (int i = 2; i < xy.Length; i += 2)
			Run("move " + xy[i] + " " + xy[i + 1]);
		Run("up " + xy[xy.Length - 2] + " " + xy[xy.Length - 1]);
	}

	static LineRenderer[] Lines()
	{
		// Every scene object that has a LineRenderer, in scene order. The brush test takes the
		// last one as the newest stroke.
		return Player.sceneObjects.Select(go => go.GetComponent<LineRenderer>()).Where(line => line != null).ToArray();
	}

	static Vector3[] Points(LineRenderer line)
	{
		// Copies the renderer's positions in index order so they can be compared as an array.
		return Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray();
	}

	static Texture Shown(int button)
	{
		// button is one-based. Shown(2) reads the second active picture button, which the tap test
		// finds saving id 1 and playing the airplane clip.
		return All(Picture)[button - 1].GetComponent<PaintingGameImageButtonScript>().Image.GetComponent<RawImage>().texture;
	}

	[Fact]
	public void TheMenuShowsEachPicturesOutlineOrItsSavedDrawingAtItsDrawnSizeAndMoreToComeLast()
	{
		// A 640 by 480 airplane.png is written before the menu loads, so the second button should
		// show that texture instead of an outline.
		File.WriteAllBytes(Path.Combine(DataPath, "airplane.png"), new Texture2D(640, 480).EncodeToPNG());
		Load("PaintingGameMenu");

		GameObject[] buttons = All(Picture);
		Assert.Equal(53, buttons.Length);
		Assert.Equal(27, buttons.Count(b => b.transform.position.y == buttons[0].transform.position.y));
		// From the third button on, each shows the outline named by GetImageNameForImageID(i - 1).
		// The first button is the none choice and the second shows the saved drawing, so both are
		// skipped here.
		for (int i = 3; i <= 53; i++)
			Assert.Equal(PaintingGameMenuScript.GetImageNameForImageID((PaintingGameImageID)(i - 1)), Shown(i).name);
		Assert.Equal(640, Shown(2).width);
		// The saved drawing is displayed at a fixed 400 by 250, whatever its own 640 by 480 size.
		Assert.Equal(new Vector2(400, 250), buttons[1].GetComponent<PaintingGameImageButtonScript>().Image.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal("MoreToCome", Get<PaintingGameImageButtonScript>("PaintingGameMenuMoreToCome(Clone)").Image.GetComponent<RawImage>().texture.name);
	}

	[Fact]
	public void ThePanelOpensAtTheButtonCentredLastTime()
	{
		// Starting from position 1, the panel opens at -20. After the -820 drag and leaving the
		// menu, the next load must reopen the panel at -840.
		MyGlobals.currentPositionOfScrollView = 1;
		Load("PaintingGameMenu");
		Assert.Equal(-20, Get<RectTransform>("ScrollPanel").anchoredPosition.x);

		Run("drag ScrollView -820", "key escape", "wait 1");
		Load("PaintingGameMenu");

		Assert.Equal(-840, Get<RectTransform>("ScrollPanel").anchoredPosition.x);
	}

	[Fact]
	public void ScrolledPastItsOffsetsThePanelLocksAndGlidesBackForASecond()
	{
		MyGlobals.currentPositionOfScrollView = 1;
		Load("PaintingGameMenu");

		// A 600 drag to the right, past the first button, leaves the panel between 300 and 450.
		// After 1.2 seconds it must be back near -20 with horizontal scrolling on again.
		Run("drag ScrollView 600");
		Assert.InRange(Get<RectTransform>("ScrollPanel").anchoredPosition.x, 300, 450);

		Run("wait 1.2");
		Assert.InRange(Get<RectTransform>("ScrollPanel").anchoredPosition.x, -21, -18);
		Assert.True(Get<ScrollRect>("ScrollView").horizontal);
	}

	[Fact]
	public void BackButtonAndEscapeReturnToTheMenu()
	{
		Load("PaintingGameMenu");
		Run("click BackButton", "wait 0.6");
		Assert.Equal("MenuScreen", Scene);

		Load("PaintingGameMenu");
		Run("key escape", "wait 0.6");
		Assert.Equal("MenuScreen", Scene);
	}

	[Fact]
	public void ATapOnAPictureSavesItPlaysItsClipAndOpensItInThePaintingScreenAfterASecondAndAHalf()
	{
		Load("PaintingGameMenu");

		// The down and up are 10 pixels apart, which still counts as a tap. In the drag test they
		// are 200 apart, and that choice is ignored.
		Run("down 800 800", "up 810 800", "click " + Picture + " 2");
		Assert.Equal(1, PlayerPrefs.GetInt("PaintingGameImageId", -2));
		Assert.Equal("airplane", Get<AudioSource>("PaintingGameMenu").played.name);

		// The screen is expected to change after about 1.5 seconds: still on the menu at 1.4 and
		// on the painting screen by 1.6.
		Run("wait 1.4");
		Assert.Equal("PaintingGameMenu", Scene);
		Run("wait 0.2");
		Assert.Equal("PaintingGame", Scene);
		Assert.Equal("airplane", Get<Image>("ImgMain").sprite.name);
	}

	[Fact]
	public void NoneIsSavedAsMinusOneAndShowsNoOutline()
	{
		Load("PaintingGameMenu");

		Run("down 800 800", "up 800 800", "click " + Picture + " 1", "wait 2");

		Assert.Equal(-1, PlayerPrefs.GetInt("PaintingGameImageId", -2));
		Assert.Equal("PaintingGame", Scene);
		Assert.False(Get<Image>("ImgMain").enabled);
	}

	[Fact]
	public void ADragThatEndsOnAPictureAndMoreToComeChooseNothing()
	{
		Load("PaintingGameMenu");

		// A 200-pixel drag ending on button 3 and a tap on MoreToCome must both save nothing, so
		// the lookup returns its -2 fallback and the menu stays.
		Run("down 800 800", "up 1000 800", "click " + Picture + " 3");
		Run("down 800 800", "up 800 800", "click PaintingGameMenuMoreToCome(Clone)", "wait 2");

		Assert.Equal(-2, PlayerPrefs.GetInt("PaintingGameImageId", -2));
		Assert.Equal("PaintingGameMenu", Scene);
	}

	[Fact]
	public void OnImageButtonClickedChoosesThePictureForThePaintingScreen()
	{
		Load("PaintingGameMenu");

		// The handler is called directly, with no press before it, and still opens the picture.
		// Index 2 is the third button (apple) and index 52 is the last one.
		Get<PaintingGameMenuScript>("PaintingGameMenu").OnImageButtonClicked(All(Picture)[2]);
		Run("wait 0.6");

		Assert.Equal("PaintingGame", Scene);
		Assert.Equal("apple", Get<Image>("ImgMain").sprite.name);

		Load("PaintingGameMenu");
		Get<PaintingGameMenuScript>("PaintingGameMenu").OnImageButtonClicked(All(Picture)[52]);
		Run("wait 0.6");
		Assert.Equal(PaintingGameMenuScript.GetImageNameForImageID(PaintingGameImageID.PGID_52), Get<Image>("ImgMain").sprite.name);
	}

	[Fact]
	public void AStrokeInsideTheAreaIsDrawnInTheBrushColourThroughThePointerKeptInsideTheMargins()
	{
		Paint(PaintingGameImageID.PGID_1);

		// Points outside the margins are pulled in: (310,95) becomes (320,130) and (1750,995)
		// becomes (1680,970), while (1000,600) is kept. The colour is the first brush's.
		Stroke(310, 95, 1000, 600, 1750, 995);

		LineRenderer line = Lines().Single();
		Assert.Equal(new[] { new Vector3(320, 130, 0), new Vector3(1000, 600, 0), new Vector3(1680, 970, 0) }, Points(line));
		Assert.Equal(new Color(1f, 0.302f, 0.302f), line.startColor);
	}

	[Fact]
	public void APressOutsideTheAreaDrawsNothing()
	{
		Paint(PaintingGameImageID.PGID_1);

		// The press at (200,500) is outside the area, so neither a line nor the airplane stroke
		// file appears, even though the move ends inside.
		Stroke(200, 500, 1000, 600);

		Assert.Empty(Lines());
		Assert.False(File.Exists(Path.Combine(DataPath, "LineDataXairplane")));
	}

	[Fact]
	public void AReleaseInsideLeavesASparkleWithTheBrushMaterialThatThinsOutAndGoesAfterTwoSeconds()
	{
		Paint(PaintingGameImageID.PGID_1);

		Stroke(900, 500, 950, 520);

		GameObject sparkle = Find("StarParticles(Clone)");
		// The sparkle appears at the release point, with z set to -9.
		Assert.Equal(new Vector3(950, 520, -9), sparkle.transform.position);
		Assert.Equal("StarMaterial1", sparkle.GetComponent<Renderer>().material.name);
		Run("wait 1");
		// After one second the emission should have dropped to between 25 and 35; after about two
		// seconds the sparkle should be gone.
		Assert.InRange(sparkle.GetComponent<ParticleSystem>().emissionRate, 25, 35);
		Run("wait 1.1");
		Assert.Null(Find("StarParticles(Clone)"));
	}

	[Fact]
	public void StrokesAreSavedUnderThePicturesNameAndComeBackWhenItIsOpenedAgain()
	{
		Paint(PaintingGameImageID.PGID_2);
		// Brush3's colour must come back with the reloaded line, so a colour file is written
		// alongside the points.
		Run("click Brush3", "wait 0.5");
		Stroke(900, 500, 950, 520, 1000, 560);
		Vector3[] drawn = Points(Lines().Single());
		Assert.True(File.Exists(Path.Combine(DataPath, "LineColorapple")));

		Paint(PaintingGameImageID.PGID_2);

		LineRenderer line = Lines().Single();
		Assert.Equal(drawn, Points(line));
		Assert.Equal(new Color(1f, 0.902f, 0.2f), line.startColor);
		// Strokes are kept per picture, so a different picture opens with no lines.
		Paint(PaintingGameImageID.PGID_3);
		Assert.Empty(Lines());
	}

	[Fact]
	public void EachBrushSetsTheColourStarAndSparkleAndGrowsWhileTheOneBeforeShrinksBack()
	{
		Paint(PaintingGameImageID.PGID_1);
		for (int brush = 2; brush <= 14; brush++)
		{
			// Records the next brush's y before the click, which must lower it by 0.3 as the
			// chosen brush grows. Brush15 does not exist, so for brush 14 the value falls back to
			// 0 and the check is skipped.
			float before = Find("Brush" + (brush + 1))?.transform.position.y ?? 0;
			Run("click Brush" + brush, "wait 0.4");
			// Each stroke goes at its own height, from 340 up to 580, so every one starts inside
			// the area.
			Stroke(900, 300 + brush * 20, 950, 300 + brush * 20);

			Assert.Equal(Get<BrushButtonScript>("Brush" + brush).BrushColor, Lines().Last().startColor);
			Assert.Equal("Star" + brush, Get<Image>("Star").sprite.name);
			Assert.Equal("StarMaterial" + brush, Get<Renderer>("StarParticles(Clone)").material.name);
			Assert.Equal(1.5f, Find("Brush" + brush).transform.localScale.x);
			Assert.Equal(1.2f, Find("Brush" + (brush - 1)).transform.localScale.x, 3);
			if (brush < 14)
				Assert.Equal(before - 0.3f, Find("Brush" + (brush + 1)).transform.position.y, 3);
		}
	}

	[Fact]
	public void ResetRemovesThePicturesLinesAndDeletesItsFiles()
	{
		Paint(PaintingGameImageID.PGID_1);
		Stroke(900, 500, 950, 520);
		Stroke(900, 600, 950, 620);

		Run("click ResetButton");

		Assert.Empty(Lines());
		Assert.False(File.Exists(Path.Combine(DataPath, "LineDataXairplane")));
		Assert.False(File.Exists(Path.Combine(DataPath, "LineColorairplane")));
	}

	[Fact]
	public void PrevSavesThePictureAndGoesBackToTheMenuWhereItsButtonShowsIt()
	{
		Paint(PaintingGameImageID.PGID_1);
		Stroke(900, 500, 950, 520);

		Run("click PrevButton");
		// Prev logs that the banner was destroyed and writes the picture's png before the scene
		// changes. Two frames later, the menu button shows it at 1400 by 900.
		Assert.Contains("Banner destroyed", Output);
		Assert.True(File.Exists(Path.Combine(DataPath, "airplane.png")));
		Run("frames 2");

		Assert.Equal("PaintingGameMenu", Scene);
		Assert.Equal(1400, Shown(2).width);
		Assert.Equal(900, Shown(2).height);
	}

	[Fact]
	public void EscapeSavesThePictureAndBackReturnsWithoutSaving()
	{
		// Escape writes the picture's png; Back leaves without writing one.
		Paint(PaintingGameImageID.PGID_4);
		Run("key escape", "frames 1");
		Assert.Equal("PaintingGameMenu", Scene);
		Assert.True(File.Exists(Path.Combine(DataPath, "clock.png")));

		Paint(PaintingGameImageID.PGID_5);
		Run("click BackButton", "frames 1");
		Assert.Equal("PaintingGameMenu", Scene);
		Assert.False(File.Exists(Path.Combine(DataPath, "crown.png")));
	}

	[Fact]
	public void NextDrawsTheSavedStrokesOfThePictureNamedBeforeIt()
	{
		Paint(PaintingGameImageID.PGID_1);
		Stroke(900, 500, 950, 520);
		LineRenderer drawn = Lines().Single();

		// Next builds a new renderer from the saved strokes of the picture named in CurrentImage,
		// with the same points. With apple named, which has no strokes, nothing is drawn.
		Run("click NextButton");

		LineRenderer again = Lines().Single();
		Assert.NotSame(drawn, again);
		Assert.Equal(Points(drawn), Points(again));

		Get<PaintingGameDrawManager>("PaintingGameCanvas").CurrentImage = "apple";
		Run("click NextButton");
		Assert.Empty(Lines());
	}

	[Fact]
	public void TestDrawDrawsFourRedPointsAndEachPressAddsOne()
	{
		Load("PaintingGame");
		// TestDraw is added by hand to a new object. After one frame its renderer holds four red
		// points, and the press, release and second press bring it to six, the fifth at (200,700).
		GameObject go = new GameObject("TestDraw");
		go.AddComponent<TestDraw>();
		Run("frames 1");
		LineRenderer line = go.GetComponent<LineRenderer>();
		Assert.Equal(new[] { new Vector3(100, 100, 0), new Vector3(50, 150, 0), new Vector3(150, 50, 0), new Vector3(1000, 1050, 0) }, Points(line));
		Assert.Equal(Color.red, line.startColor);

		Run("down 10 10", "up 10 10", "down 20 20");

		Assert.Equal(6, line.positionCount);
		Assert.Equal(new Vector3(200, 700, 0), line.GetPosition(4));
	}
}
