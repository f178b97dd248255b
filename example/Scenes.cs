/*
 * Registers a builder for each scene with Player, which calls it when that scene loads. Each
 * builder makes a camera and then creates GameObjects through Make, at world positions and sizes.
 * It adds the game's script components to them, fills the fields those scripts read, and wires
 * buttons, sliders and scroll drags to their handlers. Objects that scripts clone are marked with
 * Player.Prefab, so they stay out of the scene until Instantiate copies them. Some members are
 * reached by name instead: MenuBtns and the BrushNColor fields go through Set, and the brush
 * buttons find their OnClickedBrushN handlers through CreateDelegate. Renaming those members makes
 * the scene fail while it is being built.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's seven scenes in code, as the Unity editor's scene files would: the objects,
/// their components, the fields the scripts read and the handler of each button. The screen is
/// 1920x1080 and a world unit is a pixel.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Entry i is the colour of Brush(i+1); Brushes reads indices 0 to 13, so the array must keep
	/// at least 14 colours.
	/// </summary>
	static readonly Color[] BrushColors =
	{
		new Color(1f, 0.302f, 0.302f), new Color(1f, 0.6f, 0.2f), new Color(1f, 0.902f, 0.2f), new Color(0.6f, 0.902f, 0.302f),
		new Color(0.2f, 0.702f, 0.302f), new Color(0.2f, 0.8f, 0.8f), new Color(0.4f, 0.702f, 1f), new Color(0.2f, 0.302f, 0.902f),
		new Color(0.6f, 0.302f, 0.8f), new Color(1f, 0.502f, 0.8f), new Color(0.6f, 0.4f, 0.2f), new Color(0.502f, 0.502f, 0.502f),
		new Color(0f, 0f, 0f), new Color(1f, 1f, 1f)
	};

	/// <summary>
	/// These names must match the ones the scripts load. Frame looks the level up in a dictionary,
	/// so loading a name that is not registered here throws KeyNotFoundException.
	/// </summary>
	public static void Register()
	{
		Player.AddScene("SplashScreen", Splash);
		Player.AddScene("MenuScreen", Menu);
		Player.AddScene("MatchingGame", Matching);
		Player.AddScene("PaintingGameMenu", PaintingMenu);
		Player.AddScene("PaintingGame", Painting);
		Player.AddScene("TracingGameMenu", TracingMenu);
		Player.AddScene("TracingGame", Tracing);
	}

	static void Splash()
	{
		MakeCamera();
		Make("SplashScreen").AddComponent<SplashScreen>().delay = 3;
	}

	static void Menu()
	{
		MakeCamera();
		GameObject canvas = Make("MenuScreenCanvas", 960, 540, 1920, 1080);
		MenuScreenCanvasScript menu = canvas.AddComponent<MenuScreenCanvasScript>();
		menu.AudioSource = canvas.AddComponent<AudioSource>();
		menu.AudioSource.clip = Clip("ButtonClick");
		menu.BGMusic = Make("BackgroundMusic");
		menu.BGMusic.AddComponent<AudioSource>().clip = Clip("BackgroundMusic");
		menu.AdBanner = Ads();
		// Set assigns the field by reflection, whether it is public or not; the array order is the
		// order in which the buttons are created.
		Set(menu, "MenuBtns", new[]
		{
			MakeButton("TracingGameButton", menu.OnTracingGameButtonClicked, 480, 540),
			MakeButton("MatchingGameButton", menu.OnMatchingGameButtonClicked, 960, 540),
			MakeButton("PaintingGameButton", menu.OnPaintingGameButtonClicked, 1440, 540),
			MakeButton("SettingsButton", menu.OnSettingsButtonClicked, 1800, 980)
		});
		menu.GOSettingsCanvas = Make("SettingsCanvas", 960, 540, 1920, 1080);
		menu.GOSettingsCanvas.AddComponent<SettingsCanvasScript>();
		GameObject image = Make("SettingsImage", 960, 540, 1000, 600, menu.GOSettingsCanvas.transform);
		menu.SettingsImage = (RectTransform)image.transform;
		// The sliders are children of the settings image, but Make sets their world position
		// before parenting and SetParent keeps it, so they stay at y 640 and 440 on screen.
		menu.MusicSlider = MakeSlider("MusicSlider", menu.OnMusicVolumeChanged, 960, 640, image.transform);
		menu.SoundSlider = MakeSlider("SoundSlider", menu.OnSoundVolumeChanged, 960, 440, image.transform);
		// Loading is inactive from the start (see MakeLoading), so the menu's Image sits on an
		// object that is not updated or found until something activates it.
		menu.Loading = MakeLoading().AddComponent<Image>();
	}

	static void Matching()
	{
		MakeCamera();
		GameObject canvas = Make("MainGameCanvas");
		MainGameCanvas game = canvas.AddComponent<MainGameCanvas>();
		canvas.AddComponent<AudioSource>();
		// Every public AudioClip field of MainGameCanvas gets a clip named after the field, so a
		// clip field added to that script is filled here with no further change.
		foreach (FieldInfo field in typeof(MainGameCanvas).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(game, Clip(field.Name));
		// The card is a prefab. It is never started or found itself; each card in play is an
		// Instantiate copy, which Instantiate makes part of the scene.
		game.MatchingGameButtonPrefab = Player.Prefab(Make("MatchingGameButton", 0, 0, 424, 325));
		game.MatchingGameButtonPrefab.AddComponent<RawImage>().texture = Resources.Load("MatchingGameImages/Face") as Texture;
		MatchingGameButtonScript card = game.MatchingGameButtonPrefab.AddComponent<MatchingGameButtonScript>();
		game.MatchingGameButtonPrefab.AddComponent<Button>().onClick.AddListener(card.OnButtonClicked);
		// One Loading object is shared by the difficulty and back buttons.
		GameObject loading = MakeLoading();
		game.goDifficultyButton = Make("DifficultyButton", 1800, 980, 200, 100);
		game.goDifficultyButton.AddComponent<RawImage>().texture = Resources.Load("MatchingGameImages/DifficultyEasy") as Texture;
		MatchingGameDifficultyButton difficulty = game.goDifficultyButton.AddComponent<MatchingGameDifficultyButton>();
		difficulty.MainGameCanvas = game;
		difficulty.Loading = loading;
		game.goDifficultyButton.AddComponent<Button>().onClick.AddListener(difficulty.OnClicked);
		GameObject back = Make("BackButton", 120, 980, 200, 100);
		MatchingGameBackButton backScript = back.AddComponent<MatchingGameBackButton>();
		backScript.MainGameCanvas = game;
		backScript.Loading = loading;
		back.AddComponent<Button>().onClick.AddListener(backScript.OnClicked);
		game.GoMainGameSuccessCanvas = Make("SuccessCanvas", 960, 540, 1920, 1080);
		MatchingGameSuccessCanvasScript success = game.GoMainGameSuccessCanvas.AddComponent<MatchingGameSuccessCanvasScript>();
		success.MainGameCanvas = game;
		Transform parent = game.GoMainGameSuccessCanvas.transform;
		success.TextPairs = MakeText("TextPairs", 960, 800, parent);
		success.TextAttempts = MakeText("TextAttempts", 960, 700, parent);
		success.TextMisses = MakeText("TextMisses", 960, 600, parent);
		success.TextAccuracy = MakeText("TextAccuracy", 960, 500, parent);
		success.TextTotalTime = MakeText("TextTotalTime", 960, 400, parent);
		MakeButton("ResetButton", success.OnResetButtonClicked, 960, 250, parent);
		// The banner is not kept here, unlike on the menu screen, where it goes into AdBanner.
		Ads();
	}

	static void PaintingMenu()
	{
		MakeCamera();
		GameObject menuObject = Make("PaintingGameMenu");
		PaintingGameMenuScript menu = menuObject.AddComponent<PaintingGameMenuScript>();
		menuObject.AddComponent<AudioSource>();
		menu.Loading = MakeLoading();
		MakeButton("BackButton", menu.OnBackButtonClicked, 120, 980);
		GameObject view = Make("ScrollView", 0, 0, 1920, 1080);
		ScrollRect scroll = view.AddComponent<ScrollRect>();
		// The content starts at (0, 0) with zero size, as a child of the view.
		scroll.content = (RectTransform)Make("ScrollPanel", 0, 0, 0, 0, view.transform).transform;
		PaintingGameMenuPanelScript panel = Make("PaintingGameMenuPanel").AddComponent<PaintingGameMenuPanelScript>();
		// The panel script lives on its own object but is pointed at the scroll content, which is
		// where its buttons belong.
		panel.m_panel = scroll.content.gameObject;
		panel.PaintingGameMenuScript = menu;
		// The cast covers ids 0 to 53 by enum value; each clip is named by GetImageNameForImageID
		// for that id.
		panel.ImageAudios = Enumerable.Range(0, 54).Select(i => Clip(PaintingGameMenuScript.GetImageNameForImageID((PaintingGameImageID)i))).ToList();
		panel.PaintingGameMenuButtonPrefab = PictureButton("PaintingGameMenuButton");
		panel.PaintingGameMenuMoreToComePrefab = PictureButton("PaintingGameMenuMoreToCome");
		GameControllerPaint controller = Make("GameControllerPaint").AddComponent<GameControllerPaint>();
		controller.m_panel = view;
		controller.m_srcollPanel = scroll.content.gameObject;
		controller.ScrollPanelRect = scroll.content;
		// A zero-size reference point at the screen centre, used by the controller.
		controller.center = (RectTransform)Make("Center", 960, 540).transform;
		controller.leftOffset = 400;
		// The controller learns of drags only through these two events, which the host's drag
		// command fires through the ScrollRect.
		scroll.onBeginDrag.AddListener(controller.StartDrag);
		scroll.onEndDrag.AddListener(controller.EndDrag);
		Ads();
	}

	static GameObject PictureButton(string name)
	{
		// Each picture button is a 370 by 370 prefab whose child Image is 300 by 300; the RawImage
		// starts with no texture.
		GameObject button = Player.Prefab(Make(name, 0, 0, 370, 370));
		PaintingGameImageButtonScript script = button.AddComponent<PaintingGameImageButtonScript>();
		script.Image = Make("Image", 0, 0, 300, 300, button.transform);
		script.Image.AddComponent<RawImage>();
		button.AddComponent<Button>().onClick.AddListener(script.OnPaintingGameMenuButtonClicked);
		return button;
	}

	static void Painting()
	{
		MakeCamera();
		GameObject canvas = Make("PaintingGameCanvas");
		PaintingGameCanvasScript canvasScript = canvas.AddComponent<PaintingGameCanvasScript>();
		PaintingGameDrawManager draw = canvas.AddComponent<PaintingGameDrawManager>();
		canvas.AddComponent<PaintBrushAnimation>();
		PaintingGameUICanvasScript ui = canvas.AddComponent<PaintingGameUICanvasScript>();
		draw.DrawLinePrefab = DrawLinePrefab();
		draw.StarPartciles = StarParticlesPrefab();
		draw.paticleMaterial = Materials();
		// DrawArea and ImgMain share the same 1400 by 900 box centred at (1000, 540).
		draw.DrawArea = (RectTransform)Make("DrawArea", 1000, 540, 1400, 900).transform;
		GameObject picture = Make("ImgMain", 1000, 540, 1400, 900);
		draw.MainImage = (RectTransform)picture.transform;
		ui.ImgMain = picture.AddComponent<Image>();
		ui.Star = Make("Star", 1800, 980, 100, 100);
		ui.Star.AddComponent<Image>();
		// Fourteen sprites, Star1 to Star14, that carry only a name.
		ui.Stars = Enumerable.Range(1, 14).Select(i => new Sprite { name = "Star" + i }).ToArray();
		ui.PaintingGameDrawManager = draw;
		// Brushes also stores each colour in ui's BrushNColor fields, so ui must declare
		// Brush1Color to Brush14Color and OnClickedBrush1 to OnClickedBrush14.
		ui.PaintBrushes = Brushes(ui);
		MakeButton("ResetButton", ui.OnResetButtonClicked, 1800, 700);
		MakeButton("PrevButton", ui.OnPrevButtonClicked, 1800, 540);
		MakeButton("NextButton", ui.OnFwdButtonClicked, 1800, 380);
		MakeButton("BackButton", canvasScript.OnBackButtonClicked, 1800, 220);
		Ads();
	}

	static void TracingMenu()
	{
		MakeCamera();
		GameObject menuObject = Make("TracingGameMenu");
		TracingGameMenuScript menu = menuObject.AddComponent<TracingGameMenuScript>();
		menuObject.AddComponent<AudioSource>();
		menu.AlphabetsAudio = Clip("Alphabets");
		menu.DigitsAudio = Clip("Digits");
		menu.MenuPanelAlphabets = Make("MenuPanelAlphabets").AddComponent<TracingGameMenuPanelScript>();
		menu.MenuPanelDigits = Make("MenuPanelDigits").AddComponent<TracingGameMenuPanelScript>();
		menu.MenuPanelAlphabets.TracingGameMenuScript = menu;
		menu.MenuPanelDigits.TracingGameMenuScript = menu;
		// Item ids are counted up from the first one by enum arithmetic: 26 from TGID_A and 10
		// from TGID_1.
		menu.AlphabelsPanel = Carousel("AlphabetsPanel", TracingGameImageID.TGID_A, 26, menu.MenuPanelAlphabets);
		menu.DigitsPanel = Carousel("DigitsPanel", TracingGameImageID.TGID_1, 10, menu.MenuPanelDigits);
		RectTransform center = (RectTransform)Make("Center", 960, 540).transform;
		// Both carousel controllers share the one Center object.
		menu.GameControllerAlphabets = CarouselController("GameController", menu.AlphabelsPanel, center);
		menu.GameControllerDigits = CarouselController("GameControllerNumbers", menu.DigitsPanel, center);
		// Both switch buttons sit at the same spot, (1800, 980).
		menu.GOSwitchToAlphabets = MakeButton("SwitchToAlphabets", menu.SwitchToAlphabets, 1800, 980).gameObject;
		menu.GOSwitchToDigits = MakeButton("SwitchToDigits", menu.SwitchToDigits, 1800, 980).gameObject;
		MakeButton("BackButton", menu.OnBackButtonClicked, 120, 980);
		menu.Loading = MakeLoading();
		Ads();
	}

	// A ScrollRect view whose content holds the items, 400 px apart, the first at the centre.
	static GameObject Carousel(string name, TracingGameImageID first, int count, TracingGameMenuPanelScript panel)
	{
		// The view is centred on screen, 1920 wide and 600 high.
		GameObject view = Make(name, 960, 540, 1920, 600);
		ScrollRect scroll = view.AddComponent<ScrollRect>();
		scroll.content = (RectTransform)Make(name + "Content", 960, 540, 0, 0, view.transform).transform;
		for (int i = 0; i < count; i++)
		{
			TracingGameImageID id = first + i;
			// Item i is at x = 960 + 400i: the first at 960, the tenth digit at 4560 and the 26th
			// letter at 10960, all at y 540.
			TracingGameImageButtonScript item = Make(TracingGameMenuScript.GetImageNameForImageID(id), 960 + 400 * i, 540, 300, 300, scroll.content)
				.AddComponent<TracingGameImageButtonScript>();
			item.ImageId = id;
			item.TracingGameMenuPanelScript = panel;
			item.ImageAudio = Clip(id.ToString());
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnTracingGameMenuButtonClicked);
		}
		return view;
	}

	static GameObject CarouselController(string name, GameObject view, RectTransform center)
	{
		GameController controller = Make(name).AddComponent<GameController>();
		ScrollRect scroll = view.GetComponent<ScrollRect>();
		controller.m_panel = view;
		controller.m_srcollPanel = scroll.content.gameObject;
		controller.ScrollPanelRect = scroll.content;
		// Items were parented in loop order, so bttn lists the buttons in id order.
		controller.bttn = scroll.content.Cast<Transform>().Select(t => t.GetComponent<Button>()).ToArray();
		controller.center = center;
		// The left offset is 200; the right offset depends on the item count.
		controller.leftOffset = 200;
		// For 26 letters the right offset is -400*25 - 200 = -10200; for 10 digits it is -400*9 -
		// 200 = -3800.
		controller.rightOffset = -400 * (controller.bttn.Length - 1) - 200;
		scroll.onBeginDrag.AddListener(controller.StartDrag);
		scroll.onEndDrag.AddListener(controller.EndDrag);
		return controller.gameObject;
	}

	static void Tracing()
	{
		MakeCamera();
		GameObject canvas = Make("TracingGameCanvas");
		DrawManager draw = canvas.AddComponent<DrawManager>();
		// Tracing starts on the letter A.
		draw.CurrentCharacter = 'A';
		canvas.AddComponent<AudioSource>();
		canvas.AddComponent<PaintBrushAnimation>();
		TraceGameUICanvasScript ui = canvas.AddComponent<TraceGameUICanvasScript>();
		canvas.AddComponent<TracingGameCanvasScript>();
		draw.DrawLinePrefab = DrawLinePrefab();
		draw.StarPartciles = StarParticlesPrefab();
		draw.paticleMaterial = Materials();
		draw.DrawArea = (RectTransform)Make("DrawArea", 1000, 540, 1400, 900).transform;
		// The text covers the same box as DrawArea.
		draw.DisplayText = Make("DisplayText", 1000, 540, 1400, 900).AddComponent<Text>();
		draw.ChangeCaseButton = MakeButton("ChangeCaseButton", ui.OnChangeCaseButtonClicked, 1800, 860).gameObject;
		// The label is a child of the button at the same point, so it moves and hides with the
		// button.
		draw.ChangeCaseButtonText = MakeText("ChangeCaseButtonText", 1800, 860, draw.ChangeCaseButton.transform);
		// One clip per id from 0 to 35 by enum value, each named with the enum member's ToString.
		draw.AlphabetAudios = Enumerable.Range(0, 36).Select(i => Clip(((TracingGameImageID)i).ToString())).ToArray();
		ui.MainGameDrawManager = draw;
		ui.PaintBrushes = Brushes(ui);
		MakeButton("ResetButton", ui.OnResetButtonClicked, 1800, 700);
		MakeButton("PrevButton", ui.OnPrevButtonClicked, 1800, 540);
		MakeButton("NextButton", ui.OnFwdButtonClicked, 1800, 380);
		MakeButton("SoundButton", ui.OnSoundButtonClicked, 1800, 220);
		Ads();
	}

	// Brush1 ... Brush14 down the left side, at the resting scale 1.2 that the brush animation
	// returns to; each calls OnClickedBrushN and has its colour in BrushNColor too.
	static GameObject[] Brushes(MonoBehaviour ui)
	{
		GameObject[] brushes = new GameObject[14];
		for (int i = 0; i < 14; i++)
		{
			// Brushes run down x = 120, from y = 1010 for Brush1 to 1010 - 70*13 = 100 for
			// Brush14.
			brushes[i] = Make("Brush" + (i + 1), 120, 1010 - 70 * i, 60, 60);
			brushes[i].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			brushes[i].AddComponent<BrushButtonScript>().BrushColor = BrushColors[i];
			// The handler is bound to the ui instance by method name. If that class has no
			// OnClickedBrushN with no parameters, CreateDelegate throws ArgumentException while
			// the scene is being built.
			brushes[i].AddComponent<Button>().onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), ui, "OnClickedBrush" + (i + 1)));
			Set(ui, "Brush" + (i + 1) + "Color", BrushColors[i]);
		}
		return brushes;
	}

	static Transform DrawLinePrefab()
	{
		// A LineRenderer starts with two points; copies made from this prefab get their own point
		// array.
		GameObject line = Player.Prefab(Make("DrawLine"));
		line.AddComponent<LineRenderer>();
		line.AddComponent<DrawLine>();
		return line.transform;
	}

	static ParticleSystem StarParticlesPrefab()
	{
		GameObject stars = Player.Prefab(Make("StarParticles"));
		// Instantiate copies the tag and marks the copy as in the scene, so FindGameObjectsWithTag
		// finds the spawned copies but never this prefab.
		stars.tag = "ParticleSystem";
		ParticleSystem particles = stars.AddComponent<ParticleSystem>();
		// 60 is the rate that dump prints as emission.
		particles.emissionRate = 60;
		stars.AddComponent<Renderer>();
		return particles;
	}

	static Material[] Materials()
	{
		// Fourteen named materials, StarMaterial1 to StarMaterial14, one per brush colour.
		return Enumerable.Range(1, 14).Select(i => new Material { name = "StarMaterial" + i }).ToArray();
	}

	static GameObject Make(string name, float x = 0, float y = 0, float width = 0, float height = 0, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// Position is set before parenting, and SetParent keeps the world position, so x and y are
		// screen coordinates even for a child.
		go.transform.position = new Vector3(x, y, 0);
		((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
		if (parent != null)
			go.transform.SetParent(parent);
		return go;
	}

	static void MakeCamera()
	{
		// The camera sits at the screen centre.
		Make("Main Camera", 960, 540).AddComponent<Camera>();
	}

	static GameObject MakeLoading()
	{
		GameObject loading = Make("Loading", 960, 540, 1920, 1080);
		// Inactive objects are not started, updated, found or dumped, so Loading does nothing
		// until a script activates it.
		loading.SetActive(false);
		return loading;
	}

	static AdmobBanner Ads()
	{
		AdmobBanner banner = Make("Ads", 960, 50, 1920, 100).AddComponent<AdmobBanner>();
		// A fixed unit id.
		banner.AdUnitId = "example-banner";
		return banner;
	}

	static Button MakeButton(string name, UnityAction handler, float x, float y, Transform parent = null)
	{
		// Every button made here is 200 by 100.
		Button button = Make(name, x, y, 200, 100, parent).AddComponent<Button>();
		button.onClick.AddListener(handler);
		return button;
	}

	static Slider MakeSlider(string name, UnityAction<float> handler, float x, float y, Transform parent)
	{
		// Every slider made here is 600 by 60.
		Slider slider = Make(name, x, y, 600, 60, parent).AddComponent<Slider>();
		slider.onValueChanged.AddListener(handler);
		return slider;
	}

	static Text MakeText(string name, float x, float y, Transform parent)
	{
		return Make(name, x, y, 600, 80, parent).AddComponent<Text>();
	}

	static AudioClip Clip(string name)
	{
		// A clip here is only a name, which the dump prints when it is played.
		return new AudioClip { name = name };
	}

	static void Set(object target, string field, object value)
	{
		// The field is looked up on the target's runtime type, public or not. If the name does not
		// match, GetField returns null and the call throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
