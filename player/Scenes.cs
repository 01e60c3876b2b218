/*
 * Builds the Launch and GameScene scenes in code. Start registers a builder for each scene name
 * with Host, then loads Launch. Each builder creates GameObjects, adds the game's components and
 * fills their fields: public fields are assigned directly, and private serialized ones go through
 * Set, which finds them by reflection and throws when a name is wrong. The UI builders hang hidden
 * panels under one Canvas and join each Button's onClick to a method of the panel's controller.
 * Sprites are blank 64x64 textures and clips are one-second mono clips with no samples written.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: builds the Launch and GameScene scenes in code, as the editor's
/// scene files would, with every serialized field the scripts read set and every button joined to
/// its controller.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The things on the board: "type" or "type-colour", one placeholder sprite each.
	/// </summary>
	static readonly string[] m_thingSprites =
	{
		"apple-red", "apple-green", "ball-blue", "ball-red", "bell", "car-blue", "car-yellow",
		"duck", "fish", "hat", "key", "leaf", "moon", "star",
	};

	#region [啟動]
	/// <summary>
	/// Registers both scenes and loads Launch, as the player does on start.
	/// </summary>
	public static void Start()
	{
		// Both builders are registered before any load, because Launch's own Start later loads
		// GameScene by name.
		Host.RegisterScene("Launch", BuildLaunch);
		Host.RegisterScene("GameScene", BuildGameScene);
		SceneManager.LoadScene("Launch");
		// Unity applies LoadScene on the next frame, so one frame is run here for Launch to be
		// built and its scripts to start.
		Host.Frame();
	}
	#endregion

	#region [Launch]
	/// <summary>
	/// Launch.Awake keeps its GameObject with DontDestroyOnLoad, so every manager added to that
	/// object here survives the switch to GameScene.
	/// </summary>
	static void BuildLaunch()
	{
		GameObject launch = new GameObject("Launch");
		launch.AddComponent<Launch>();
		launch.AddComponent<Yodo1SDKManager>();
		launch.AddComponent<Yodo1GameDataManager>();
		launch.AddComponent<Yodo1OnlineManager>();
		launch.AddComponent<GameConfigManager>();
		// SoundManager's m_audioSource is private, so Set fills it with an AudioSource on the same
		// object; renaming that field makes Set throw here.
		Set(launch.AddComponent<SoundManager>(), "m_audioSource", launch.AddComponent<AudioSource>());
		launch.AddComponent<ScreenMonitorManager>();
	}
	#endregion

	#region [GameScene]
	/// <summary>
	/// Builds the scene objects, the prefabs and the UI first, and then assigns GameSingleton's
	/// fields, so that each reference it receives already exists.
	/// </summary>
	static void BuildGameScene()
	{
		GameObject singleton = new GameObject("GameSingleton");
		GameSingleton game = singleton.AddComponent<GameSingleton>();

		GameObject cameraObject = new GameObject("Main Camera");
		// An orthographic camera at z = -10 looks along +z, so it sees the board objects, which
		// stay at z = 0.
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;

		new GameObject("InputManager").AddComponent<InputManager>();
		GameObject things = new GameObject("Things");

		// The target: a fixed, heavy thing in the middle of the board that the others avoid.
		Thing target = NewThing(new GameObject("ThingToFind"));
		target.radius = 7f;
		target.weight = 1000000f;

		GameObject circle = new GameObject("ThingCircle");
		ThingCircle thingCircle = circle.AddComponent<ThingCircle>();
		thingCircle.spriteRendererBigCircle = Child("BigCircle", circle.transform).AddComponent<SpriteRenderer>();
		thingCircle.spriteRendererBigCircle.sprite = Blank("circle");
		// CircleLogo gets a renderer but no sprite here, unlike BigCircle.
		thingCircle.m_spriteRender = Child("CircleLogo", circle.transform).AddComponent<SpriteRenderer>();

		// The prefabs come from Host.Prefab and get their components from the same helpers as the
		// scene objects.
		Thing thingPrefab = NewThing(Host.Prefab("Thing"));
		Multiplier multiplierPrefab = NewMultiplier(Host.Prefab("Multiplier"));
		// The ExtraTime prefab uses the Multiplier component as well, with its own label and image
		// children.
		Multiplier extraTimePrefab = NewMultiplier(Host.Prefab("ExtraTime"));
		GameObject popScore = Host.Prefab("PopScore");
		PopScore popScorePrefab = popScore.AddComponent<PopScore>();
		popScorePrefab.textMesh = popScore.AddComponent<TextMesh>();

		// The canvas carries a RectTransform from the start, like every UI object made by Ui
		// below.
		GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<UISystem.UIManager>();
		BuildGameView(canvas.transform);
		BuildBeginView(canvas.transform);
		BuildGachaView(canvas.transform);
		BuildReviveView(canvas.transform);
		BuildPopup(canvas.transform);

		game.cameraGame = camera;
		game.thingPrefab = thingPrefab;
		game.multiplierPrefab = multiplierPrefab;
		game.extraTimePrefab = extraTimePrefab;
		game.popScorePrefab = popScorePrefab;
		game.canvasUI = canvas.GetComponent<Canvas>();
		game.thingToFindObject = target;
		game.thingToFindCircle = thingCircle;
		game.textThingCount = new GameObject("ThingCount").AddComponent<TextMesh>();
		game.thingsParent = things;
		game.textFinalScore = new GameObject("FinalScore").AddComponent<TextMesh>();
		game.textHighScore = new GameObject("HighScore").AddComponent<TextMesh>();
		game.audioSource = singleton.AddComponent<AudioSource>();
		game.audioGameStart = Clip("game-start");
		game.audioGameMiddle = new AudioClip[] { Clip("game-middle") };
		game.audioGameEnd = Clip("game-end");
		game.audioTimeStart = Clip("time-start");
		game.headerFlashColor = Color.red;
		// Each pair sets gameTime and thingsToSpawn, for example gameTime 90 with 37 things.
		game.listSpawnEvents = new List<GameSingleton.SpawnEvent>
		{
			SpawnEvent(90, 37), SpawnEvent(60, 20), SpawnEvent(30, 18),
		};
		game.listSprites = new List<Sprite>();
		// Gives one blank sprite per entry of m_thingSprites, in order: 14 names make 14 sprites,
		// each named after its entry.
		foreach (string name in m_thingSprites)
		{
			game.listSprites.Add(Blank(name));
		}
		game.listSpritesPower = new List<Sprite> { Blank("extratime") };
	}

	static GameSingleton.SpawnEvent SpawnEvent(int gameTime, int thingsToSpawn)
	{
		return new GameSingleton.SpawnEvent { gameTime = gameTime, thingsToSpawn = thingsToSpawn };
	}

	/// <summary>
	/// Used for both the target and the Thing prefab, so both carry the same renderer, audio source
	/// and clips.
	/// </summary>
	static Thing NewThing(GameObject gameObject)
	{
		Thing thing = gameObject.AddComponent<Thing>();
		thing.spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
		thing.audioSource = gameObject.AddComponent<AudioSource>();
		// The source's own clip becomes the error sound in Thing.Start.
		thing.audioSource.clip = Clip("error");
		thing.audioFound = Clip("found");
		thing.audioFoundChain = Clip("found-chain");
		thing.audioFoundExtraTime = Clip("found-extratime");
		thing.audioHint = Clip("hint");
		thing.audioAppear = new AudioClip[] { Clip("appear") };
		return thing;
	}

	static Multiplier NewMultiplier(GameObject gameObject)
	{
		// Resets localScale to one before the children are added. For an object named
		// "Multiplier", the children are "MultiplierLabel" and "MultiplierImage".
		gameObject.transform.localScale = Vector3.one;
		Multiplier multiplier = gameObject.AddComponent<Multiplier>();
		multiplier.textMultiplier = Label(gameObject.name + "Label", gameObject.transform);
		multiplier.imageMultiplier = Ui(gameObject.name + "Image", gameObject.transform).AddComponent<Image>();
		return multiplier;
	}
	#endregion

	#region [UI panels]
	static void BuildGameView(Transform canvas)
	{
		GameObject panel = Panel("GameView", canvas);
		GameView view = panel.AddComponent<GameView>();
		panel.AddComponent<GameViewController>();
		// Each name passed to Set must match a field of GameView exactly, private fields included.
		Set(view, "textThing", Label("ThingText", panel.transform, new Vector3(0f, 600f, 0f)));
		Set(view, "textScore", Label("ScoreText", panel.transform, new Vector3(-300f, 600f, 0f)));
		Set(view, "imageHeader", Ui("Header", panel.transform, new Vector3(0f, 600f, 0f)).AddComponent<Image>());
		Set(view, "imageFooter", Ui("Footer", panel.transform, new Vector3(0f, -600f, 0f)).AddComponent<Image>());
		Set(view, "textMultiplier", Label("MultiplierText", panel.transform, new Vector3(300f, 600f, 0f)));
		GameObject playBox = Ui("PlayBox", panel.transform);
		((RectTransform)playBox.transform).sizeDelta = new Vector2(700f, 1000f);
		Set(view, "rectTransformPlayBox", playBox.transform);
		Set(view, "transformMultiplierOrigin", Ui("MultiplierOrigin", panel.transform, new Vector3(0f, -500f, 0f)).transform);
		Set(view, "transformExtraTimeOrigin", Ui("ExtraTimeOrigin", panel.transform, new Vector3(0f, -500f, 0f)).transform);
		GameObject countdown = Ui("Countdown", panel.transform, new Vector3(0f, 560f, 0f));
		// Countdown.Set looks up a Text on its own GameObject the first time it is called, so this
		// Text has to be on the same object.
		countdown.AddComponent<Text>();
		Set(view, "countdown", countdown.AddComponent<Countdown>());
	}

	static void BuildBeginView(Transform canvas)
	{
		GameObject panel = Panel("BeginView", canvas);
		BeginView view = panel.AddComponent<BeginView>();
		BeginViewController controller = panel.AddComponent<BeginViewController>();
		// The method group becomes a UnityAction, so OnButtonDelegate must take no arguments and
		// return void.
		Button(Ui("BeginButton", panel.transform), controller.OnButtonDelegate);
		view._logo = Ui("Logo", panel.transform, new Vector3(0f, 200f, 0f)).AddComponent<Image>();
		view._tips = Label("StartTips", panel.transform, new Vector3(0f, -200f, 0f));
		// The CanvasGroup sits on the tips label's own object.
		view._effect = view._tips.gameObject.AddComponent<CanvasGroup>();
		view.m_buttonClip = Clip("click");
	}

	static void BuildGachaView(Transform canvas)
	{
		GameObject panel = Panel("GachaView", canvas);
		GachaView view = panel.AddComponent<GachaView>();
		GachaViewController controller = panel.AddComponent<GachaViewController>();
		Set(view, "m_tips", Label("GachaTips", panel.transform));
		Set(view, "m_freeCount", Label("FreeCount", panel.transform));
		Set(view, "m_turntableClip", Clip("turntable"));
		Set(view, "m_buttonClip", Clip("click"));
		Set(view, "m_goodClip", Clip("good"));
		Transform turntable = Ui("Turntable", panel.transform).transform;
		// The two rings differ only in name and tween duration: 4 seconds for the outer ring, 3
		// for the inner one.
		Set(view, "m_outerTurntable", Ring("Outer", turntable, 4f));
		Set(view, "m_innerTurntable", Ring("Inner", turntable, 3f));
		// No text name is given, so the play button's m_text is never set.
		Set(view, "m_playBtnCtrl", ButtonCtrl<PlayBtnCtrl>("PlayButton", panel.transform, null, controller.PlayButtonDelegate));
		Set(view, "m_closeBtnCtrl", ButtonCtrl<CloseBtnCtrl>("SkipButton", panel.transform, "SkipText", controller.CloseButtonDelegate));
		// The again button calls the same controller method as the play button.
		AgainBtnCtrl again = ButtonCtrl<AgainBtnCtrl>("AgainButton", panel.transform, "AgainText", controller.PlayButtonDelegate);
		// m_image receives a GameObject. If the field's type did not accept one, SetValue would
		// throw.
		Set(again, "m_image", Ui("AgainVideoIcon", again.transform));
		Set(view, "m_againBtnCtrl", again);
		Set(view, "m_startBtnCtrl", ButtonCtrl<StartBtnCtrl>("StartButton", panel.transform, "StartText", controller.StartButtonDelegate));
	}

	/// <summary>
	/// One ring: six slots of 60 degrees, each with a prop and a value text, the finish marker and
	/// its fill, the selection frame and effect, and the tween that spins it.
	/// </summary>
	static TurntableCtrl Ring(string name, Transform parent, float duration)
	{
		// Slot objects are named from the ring name, for example "OuterProp0" to "OuterProp5" and
		// "OuterValue0" to "OuterValue5".
		GameObject ring = Ui(name + "Ring", parent);
		TurntableCtrl ctrl = ring.AddComponent<TurntableCtrl>();
		Text[] props = new Text[6];
		Text[] values = new Text[6];
		for (int i = 0; i < 6; i++)
		{
			props[i] = Label(name + "Prop" + i, ring.transform);
			values[i] = Label(name + "Value" + i, ring.transform);
		}
		Set(ctrl, "m_propText", props);
		Set(ctrl, "m_valueText", values);
		GameObject finish = Ui(name + "Finish", ring.transform);
		Set(ctrl, "m_onFinishObj", finish);
		Set(ctrl, "m_onFinishImage", finish.AddComponent<Image>());
		Set(ctrl, "m_selectFrame", Ui(name + "Frame", ring.transform).AddComponent<Image>());
		Set(ctrl, "m_selectEffect", Ui(name + "Effect", ring.transform));
		TweenRotation tween = ring.AddComponent<TweenRotation>();
		tween.duration = duration;
		// A disabled behaviour gets no Update, so the ring does not spin until something enables
		// the tween.
		tween.enabled = false;
		return ctrl;
	}

	static T ButtonCtrl<T>(string name, Transform parent, string textName, UnityEngine.Events.UnityAction onClick) where T : UIButtonCtrlBase
	{
		GameObject gameObject = Ui(name, parent);
		T ctrl = gameObject.AddComponent<T>();
		// m_button and m_text may be declared on a base class of T; Set walks base types to find
		// them.
		Set(ctrl, "m_button", Button(gameObject, onClick));
		if (textName != null)
		{
			Set(ctrl, "m_text", Label(textName, gameObject.transform));
		}
		return ctrl;
	}

	static void BuildReviveView(Transform canvas)
	{
		GameObject panel = Panel("ReviveView", canvas);
		ReviveView view = panel.AddComponent<ReviveView>();
		ReviveViewController controller = panel.AddComponent<ReviveViewController>();
		// The blank area is the panel's own full-screen button, under the other buttons.
		Button(Ui("BlankArea", panel.transform), controller.OnMarkButtonDelegate);
		GameObject restore = Ui("RestoreButton", panel.transform, new Vector3(0f, -560f, 0f));
		Button(restore, controller.OnRestorePurchaseDelegate);
		Set(view, "m_restoreBtnText", Label("RestoreText", restore.transform));

		GameObject video = Ui("VideoContent", panel.transform);
		Set(view, "m_videoContent", video);
		Set(view, "m_showText", Label("VideoTips", video.transform));
		Set(view, "m_highSorceText", Label("DistanceText", video.transform));
		Set(view, "m_countDownText", Label("ReviveCountdown", video.transform));
		// Only the revive button's Button is kept in the view. The other buttons are wired to the
		// controller without being stored.
		Set(view, "m_playButton", Button(Ui("ReviveButton", video.transform), controller.OnReviveButtonDelegate));

		GameObject reset = Ui("ResetContent", panel.transform);
		Set(view, "m_resetContent", reset);
		Set(view, "m_thisSorce", Label("ThisScore", reset.transform));
		Set(view, "m_highSorce", Label("BestScore", reset.transform));
		Button(Ui("GiveUpButton", reset.transform), controller.OnResetButtonDelegate);

		Set(view, "m_countDownClip", Clip("countdown"));
		Set(view, "m_buttonClip", Clip("click"));
	}

	static void BuildPopup(Transform canvas)
	{
		GameObject panel = Panel("Popup", canvas);
		Popup view = panel.AddComponent<Popup>();
		panel.AddComponent<PopupController>();
		GameObject textTips = Ui("TextTips", panel.transform);
		Set(view, "m_textTipsObj", textTips);
		Set(view, "m_textTipsContent", Label("TipsText", textTips.transform));
		GameObject buttonTips = Ui("ButtonTips", panel.transform);
		Set(view, "m_buttonTipsObj", buttonTips);
		Set(view, "m_buttonTipsContent", Label("ButtonTipsText", buttonTips.transform));
		GameObject left = Ui("LeftButton", buttonTips.transform, new Vector3(-80f, -60f, 0f));
		GameObject right = Ui("RightButton", buttonTips.transform, new Vector3(80f, -60f, 0f));
		// The left and right buttons get no listener here; they are only stored in the view.
		Set(view, "m_leftBtn", left.AddComponent<Button>());
		Set(view, "m_rightBtn", right.AddComponent<Button>());
		Set(view, "m_leftButtonText", Label("LeftButtonText", left.transform));
		Set(view, "m_rightButtonText", Label("RightButtonText", right.transform));
		Set(view, "m_buttonClip", Clip("click"));
	}
	#endregion

	#region [Helpers]
	/// <summary>
	/// A panel starts hidden; the scripts show it.
	/// </summary>
	static GameObject Panel(string name, Transform canvas)
	{
		GameObject panel = Ui(name, canvas);
		// The panel is made inactive before any component is added to it or its children. Unity
		// then holds back their Awake until a script activates the panel.
		panel.SetActive(false);
		return panel;
	}

	static GameObject Ui(string name, Transform parent, Vector3 localPosition = default(Vector3))
	{
		// Passing typeof(RectTransform) gives the object a RectTransform in place of a plain
		// Transform.
		GameObject gameObject = new GameObject(name, typeof(RectTransform));
		gameObject.transform.SetParent(parent);
		// localPosition is set after SetParent, so the position is relative to the parent whatever
		// the world position was before.
		gameObject.transform.localPosition = localPosition;
		return gameObject;
	}

	static GameObject Child(string name, Transform parent)
	{
		// Child makes a plain Transform for sprite objects that are not UI.
		GameObject gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent);
		gameObject.transform.localPosition = Vector3.zero;
		return gameObject;
	}

	static Text Label(string name, Transform parent, Vector3 localPosition = default(Vector3))
	{
		return Ui(name, parent, localPosition).AddComponent<Text>();
	}

	static Button Button(GameObject gameObject, UnityEngine.Events.UnityAction onClick)
	{
		Button button = gameObject.AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	static Sprite Blank(string name)
	{
		// The texture is 64x64 ARGB32 without mipmaps. The sprite covers all of it, with its pivot
		// at the centre.
		Sprite sprite = Sprite.Create(new Texture2D(64, 64, TextureFormat.ARGB32, false), new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	static AudioClip Clip(string name)
	{
		// 44100 samples, one channel at 44100 Hz, make a one-second clip; false means it is not
		// streamed.
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	/// <summary>
	/// Sets a serialized field, private ones too, as the scene file does.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		// GetField does not return private fields declared on a base type, so each type up the
		// chain is searched in turn. The first match wins, so a field on a derived class hides a
		// base field of the same name.
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
			{
				info.SetValue(target, value);
				return;
			}
		}
		// Reached when no type in the chain has the field, so a wrong name fails while the scene
		// is built.
		throw new MissingFieldException(target.GetType().Name, field);
	}
	#endregion
}
