/*
 * Runs one round of a timed find-the-matching-item game in Unity: it spawns items into a play box,
 * picks a target type, scores taps and moves through intro, play, waiting and outro states from
 * Update. Start builds the sprite and type tables and the spawn schedule, and StartGame spawns the
 * first wave. Update counts the round down, fires later spawn waves at listed remaining seconds,
 * shows hints and moves to WAITING when time runs out. Tap scores items, grants chain bonuses and
 * replaces every removed item, and FixedUpdate refreshes neighbour lists in slices and pushes
 * overlapping items apart. Without a revive, the end of a round runs through the interstitial ad
 * and remove-ad purchase callbacks, each branch ending in ForceGameEnd, and a tap once the outro
 * has finished reloads the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UISystem;
using UnityEngine.SceneManagement;


public class GameSingleton : InputReceiver
{
    /// <summary>
    /// Read by CreateNewRandomThing, which turns each value into a spawn angle: any angle, a
    /// multiple of 90, a multiple of 45, or zero.
    /// </summary>
    public enum ThingRotationType
    {
        FullRotation,
        NinetyDegreeRotation,
        FortyFiveDegreeRotation,
        NoRotation
    }

    #region 变量

    #region Unity相关

    /// <summary>
    /// Set by the first instance's Awake; any later instance destroys its own game object instead.
    /// </summary>
    public static GameSingleton inst;
    public Camera cameraGame;
    public Thing thingPrefab;
    public Multiplier multiplierPrefab;
    public Multiplier extraTimePrefab;
    public PopScore popScorePrefab;
    public Canvas canvasUI;
    /// <summary>
    /// Shows the current target. It is also the first entry of listThings, so scans that look for
    /// real board items exclude it by reference.
    /// </summary>
    public Thing thingToFindObject;
    public ThingCircle thingToFindCircle;
    /// <summary>
    /// Holds only the type name, never the colour, so every thing of that type counts as a match
    /// whatever its colour.
    /// </summary>
    [NonSerialized] public string thingToFindName;
    /// <summary>
    /// Things of the target type still on the board; Tap decrements it and picks a new target when
    /// it reaches zero.
    /// </summary>
    int thingToFindCount;
    public TextMesh textThingCount;
    public GameObject thingsParent;
    public TextMesh textFinalScore; // 最终得分
    public TextMesh textHighScore; // 最高得分
    public AudioSource audioSource;
    public AudioClip audioGameStart;
    public AudioClip[] audioGameMiddle;
    public AudioClip audioGameEnd;
    public AudioClip audioTimeStart;

    /// <summary>
    /// Every live board item plus the target display; Tap, HideThings, FixedUpdate and Avoidance
    /// all iterate it.
    /// </summary>
    [NonSerialized] public List<Thing> listThings;
    [NonSerialized] public Thing hintThing;

    /// <summary>
    /// Running total of all spawn waves so far; removals do not lower it, and
    /// GetRandomThingToCreate sizes its pool of usable types from it.
    /// </summary>
    int thingsOnTheBoard;
    /// <summary>
    /// Power items currently on the board; CreateNewRandomThing raises it and collecting an
    /// extra-time item in Tap lowers it.
    /// </summary>
    int currentPowerThingsOnScreen;
    int currentPowerThingsPerGame;
    /// <summary>
    /// Spawns counted since the power lottery last became eligible; it is reset to zero whenever a
    /// cap blocks the lottery or the state is not GAME.
    /// </summary>
    int currentPowerThingsGap;
    /// <summary>
    /// Chain rewards already paid out as extra time this round; once it reaches
    /// maximumExtraTimeMultipliers, long chains raise the multiplier instead.
    /// </summary>
    int currentExtraTimeMultipliers;

    [TooltipAttribute("How many stopwatches can be on the screen at once? Sam recommends: 1")]
    [NonSerialized] public int maximumPowerThingsOnScreen = 1;

    [TooltipAttribute("How many stopwatches can given out per game? Sam recommends: 5")]
    [NonSerialized] public int maximumPowerThingsPerGame = 5;

    [TooltipAttribute("How many things must be found before powers appear? Sam recommends: 8")]
    [NonSerialized] public int minimumPowerThingsGap = 8;

    [TooltipAttribute("How many stopwatches can be collected per game? Sam recommends: 6")]
    [NonSerialized] public int maximumExtraTimeMultipliers = 6;

    /// <summary>
    /// Maps a remaining whole second of the raw timer to how many things spawn then. Each entry is
    /// removed once used, so every wave fires only once per round.
    /// </summary>
    Dictionary<int, int> spawnEventDictionary;

    [HeaderAttribute("GAME DESIGN TWEAKS - all below here")]
    [TooltipAttribute("THE MAGIC NUMBER! This number increases the TYPES of objects that are on screen at a time. The lower the number the bigger chance of combos. Sam recommends: 1.0"),Range(0f, 2f)]
    public float thingComboChance = 1f;

    [TooltipAttribute("Setting the rotation to 'Full' makes the game harder. Sam's recommends: Ninety Degree Rotation")]
    public ThingRotationType thingRotationSetting = ThingRotationType.NinetyDegreeRotation;

    [TooltipAttribute("How many seconds before a hint is displayed? Sam recommends: 4 seconds")]
    float hintTime = 4f;

    [TooltipAttribute("What size should the things be? Sam recommends: 1.2"),Range(0.5f, 1.5f)]
    public float thingScale = 1.2f;

    [TooltipAttribute("Will the things vary in size from the default scale: 0=no variance 1=2xvariance. Sam recommends: 0.4"),Range(0f, 1f)]
    public float thingScaleVariance = 0.4f;

    [TooltipAttribute("How long does the game go for? How many objects are spawned? Sam recommeds: {90,37},{60,20},{30,18}")]
    public List<SpawnEvent> listSpawnEvents;

    int totalGameTime;

    /// <summary>
    /// Base pitch for the found sound; it grows by 1.5% after each completed target, and
    /// popPitchMulti adds a step for each find within a target.
    /// </summary>
    float popPitch;
    int popPitchMulti;
    /// <summary>
    /// Reused score popups; PopScore reactivates an inactive one before creating a new one.
    /// </summary>
    List<PopScore> popScorePool;

    /// <summary>
    /// Sprites keyed by asset name, so a name such as "type" or "type-colour" from
    /// GetNextThingToFind resolves directly.
    /// </summary>
    Dictionary<string, Sprite> dictionarySprite;
    [HeaderAttribute("Add sprites to appear in game")]
    public List<Sprite> listSprites;

    [HeaderAttribute("Add powers to appear in game (currently unused)")]
    public List<Sprite> listSpritesPower;

    /// <summary>
    /// One findable type: its name and its colour variants, with colours left null for a type that
    /// has no colour variants.
    /// </summary>
    [Serializable]
    public class ThingType
    {
        public string name;
        public List<string> colours;
    }

    [Serializable]
    public class SpawnEvent
    {
        public int gameTime;
        public int thingsToSpawn;
    }

    /// <summary>
    /// Built once in Start and reshuffled per round; its order decides which types
    /// GetRandomThingToCreate may use.
    /// </summary>
    List<ThingType> thingTypes;

    /// <summary>
    /// Round-robin cursor into listThings for FixedUpdate's neighbour refresh.
    /// </summary>
    int updateNearbyThingsProgress;
    [NonSerialized] public float boxWidth;
    [NonSerialized] public float boxHeight;
    /// <summary>
    /// Start at zero, so CalculateBoxSize computes the box on its first call and again only after a
    /// resolution change.
    /// </summary>
    private int lastResolutionWidth;
    private int lastResolutionHeight;
    /// <summary>
    /// The play box always has this area; only its aspect ratio follows the UI rectangle.
    /// </summary>
    private const float boxArea = 10f * 750f;

    public enum StateGame { AWAKE, INTRO, GAME, OUTRO, WAITING }
    /// <summary>
    /// Drives Update and Tap: INTRO counts in, GAME plays, WAITING pauses the round (revive offer
    /// or held start), OUTRO counts out before a restart tap is accepted.
    /// </summary>
    [NonSerialized] public StateGame stateGame;

    float hintTimer;
    float redFlashTimer;
    /// <summary>
    /// Header colour captured in Start, before any flash, so the flash can fade back to it.
    /// </summary>
    Color regularFlashColor;

    public Color headerFlashColor;

    private int score;          // 玩家当前得分
    private int highScore;      // 玩家最高得分
    private int multiplier;     // 当前“得分倍数”
    private int multiplierDisplay;
    /// <summary>
    /// Holds the 3 s intro, then the round time, then the 3 s outro. During play it may go below
    /// zero while intExtraTimeGranted still covers the shown countdown.
    /// </summary>
    private float timerGame;    // 时间

    private Plane objectPlane;

    /// <summary>
    /// Bonus seconds added to the shown countdown rather than to timerGame, so spawn waves keep
    /// firing on the raw timer.
    /// </summary>
    int intExtraTimeGranted;

    /// <summary>
    /// Time allowance removed from a chain's duration before its speed is judged.
    /// </summary>
    const float firstObjectReactTime = 0.8f;
    const float nextObjectReactTime = 0f;
    const float objectFindTime = 1f;
    float findTime;
    bool firstObjectInCombo;

    /// <summary>
    /// chainLength is the target count when the target was chosen, chainTime runs while it is
    /// hunted, and chainHints counts hints shown during it; a hint cancels the chain bonus.
    /// </summary>
    int chainLength;
    float chainTime;
    int chainHints;
    #endregion
    #endregion
    
    public int GetCurrentScore
    {
        get
        {
            return score;
        }
    }

    /// <summary>
    /// Without the SDK manager the launch scene is loaded first and this instance is left
    /// unregistered.
    /// </summary>
    private void Awake()
	{
		if (Yodo1SDKManager.Instance == null)
		{
			SceneManager.LoadScene("Launch");
			return;
		}

        // Keeps a single instance; the surviving one also caps the frame rate at 60.
        if (inst != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Application.targetFrameRate = 60;
            inst = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The game view is shown before the overlay, so the overlay sits on top of it.
        GameViewController gameViewController = UIManager.Instance.GetController<GameViewController>();
        UIManager.Instance.Show(gameViewController);
        // 开始界面
        // A restarted round opens the bonus roulette instead of the title.
        UIManager.Instance.Show(Yodo1GameDataManager.Instance.GetResetCount() > 0 ? (UIViewController)UIManager.Instance.GetController<GachaViewController>() : UIManager.Instance.GetController<BeginViewController>());

        // Plane z = 0 with a forward normal; GetWorldTouch casts taps onto it.
        objectPlane = new Plane(Vector3.forward, Vector3.zero);

        thingToFindObject.SetInitialScale(1.6f);
        // Registers this receiver so Tap is called; the priority value is passed to the input
        // manager as given.
        RegisterWithInputManager(int.MinValue);

        updateNearbyThingsProgress = 0;

        // push things to list
        listThings = new List<Thing>();
        // The target display goes in first, so index 0 is it until HideThings clears the list.
        listThings.Add(thingToFindObject);

        popScorePool = new List<PopScore>();

        dictionarySprite = new Dictionary<string, Sprite>();
        foreach (Sprite sprite in listSprites)
        {
            // Dictionary.Add throws on a repeated sprite name, so every sprite in listSprites
            // needs a unique name.
            dictionarySprite.Add(sprite.name, sprite);
        }

        ThingTypesFromSpriteList();
        stateGame = StateGame.AWAKE;
        hintThing = null;

        // Read before any flash runs, so it is the colour the red flash fades back to.
        regularFlashColor = gameViewController.ImageHeaderColor;

        score = 0;
        // Loaded once per scene; GameSettlement compares the round score against it.
        highScore = Yodo1GameDataManager.Instance.GetHighScore();
        multiplier = multiplierDisplay = 1;
        UpdateScore();

        popPitch = .6f;
        popPitchMulti = 0;

        spawnEventDictionary = new Dictionary<int, int>();
		// Debug mode replaces the schedule with one wave: a 10 s round that starts with 60 things.
		if (Yodo1OnlineManager.Instance.IsOpenDebugModel)
		{
			spawnEventDictionary.Add(10, 60);
		}
		else
		{
			foreach (SpawnEvent spawnEvent in listSpawnEvents)
			{
				// A repeated gameTime makes Add throw here, so spawn event times must be distinct.
				spawnEventDictionary.Add(spawnEvent.gameTime, spawnEvent.thingsToSpawn);
			}
		}
        // Runs after the spawn schedule exists, because StartGame reads and consumes its largest
        // entry.
        StartGame();

        // 加载全屏广告和Banner广告
		if (!Yodo1GameDataManager.Instance.GetBannerAdState() &&
			Yodo1OnlineManager.Instance.IsOpenBannerAd &&
			IsShowBannerAndInterstitialAD())
        {
            Yodo1SDKManager.Instance.ShowBanner();
        }
    }

    /// <summary>
    /// Applies a roulette reward. "multiplier" replaces both the real and shown multiplier with the
    /// reward value rather than adding to them; "time" adds bonus seconds and refreshes the
    /// countdown; any other Prop is ignored.
    /// </summary>
    public void AddBuff(TurntableData _turnData)
    {
        switch (_turnData.Prop)
        {
            case "multiplier":
                multiplier = _turnData.Value;
                multiplierDisplay = _turnData.Value;
                MessageCenter.SendMessage(MessageID.GameView_TextMultiplier, multiplierDisplay.ToString() + "x");
                break;
            case "time":
                intExtraTimeGranted += _turnData.Value;
                MessageCenter.SendMessage(MessageID.GameView_TextCountDown, Mathf.CeilToInt(timerGame) + intExtraTimeGranted);
                break;
        }
    }

    /// <summary>
    /// Only recomputes on a screen size change. The box keeps area boxArea and takes the aspect of
    /// the UI play rectangle: a rectangle of 1000 by 500 gives a = 2, so the width is about 86.6
    /// times 1.414, near 122.5, and the height about 86.6 divided by 1.414, near 61.2, and 122.5
    /// times 61.2 is about 7500.
    /// </summary>
    void CalculateBoxSize()
    {
        int width = Screen.width;
        int height = Screen.height;
        if (width != lastResolutionWidth || height != lastResolutionHeight)
        {
            lastResolutionWidth = width;
            lastResolutionHeight = height;

            Rect rect = UIManager.Instance.GetController<GameViewController>().PlayBoxRect;
            float a = rect.width / rect.height;
            float root = Mathf.Sqrt(a);
            float targetArea = Mathf.Sqrt(boxArea);
            boxWidth = targetArea * a / root;
            boxHeight = targetArea / root;

            // The orthographic size is half the visible height, so the view shows 1.24 times the
            // box height and leaves a margin around it.
            cameraGame.orthographicSize = boxHeight * 0.62f;
        }
    }

    #region 游戏流程

    /// <summary>
    /// Resets the per-round counters, finds the round length as the largest key in the spawn
    /// schedule and spawns that wave over 1.6 s. With waves {90: 37, 60: 20, 30: 18}, the round
    /// lasts 90 s and starts with 37 things, and Update adds 20 at 60 s and 18 at 30 s.
    /// </summary>
    void StartGame()
    {
        stateGame = StateGame.INTRO;
        timerGame = 3f;
        intExtraTimeGranted = 0;

        // Shuffling first lets GetRandomThingToCreate draw from a different leading set of types
        // each round.
        ShuffleThingTypes();

        thingsOnTheBoard = 0;
        currentPowerThingsOnScreen = 0;
        currentPowerThingsPerGame = 0;
        currentPowerThingsGap = 0;
        currentExtraTimeMultipliers = 0;

        textFinalScore.text = textHighScore.text = string.Empty;

        currentPowerThingsOnScreen = currentPowerThingsPerGame = 0;
        // get the total game time
        totalGameTime = 0;
        foreach (KeyValuePair<int, int> pair in spawnEventDictionary)
        {
            if (pair.Key > totalGameTime)
            {
                totalGameTime = pair.Key;
            }
        }

        // Counting the opening wave here sets the type pool size before the first spawn.
        thingsOnTheBoard = spawnEventDictionary[totalGameTime];

        // start spawning things!
        StartCoroutine(SpawnThings(1.6f, thingsOnTheBoard));
        // The opening wave is removed so Update cannot fire it again when the countdown passes
        // that second.
        spawnEventDictionary.Remove(totalGameTime);

        // reset the game timer
        MessageCenter.SendMessage(MessageID.GameView_TextCountDown, totalGameTime);
        
        // start the game audio
        audioSource.PlayOneShot(audioGameStart);
    }

    /// <summary>
    /// 刷新得分和得分倍数
    /// </summary>
    void UpdateScore()
    {
        // "n0" groups digits using the current culture, so 12345 shows as "12,345" under an
        // English culture.
        MessageCenter.SendMessage(MessageID.GameView_TextMultiplier, multiplierDisplay.ToString() + "x");
        MessageCenter.SendMessage(MessageID.GameView_TextScore, score.ToString("n0"));
    }

    /// <summary>
    /// The real multiplier is already raised in Tap when the chain bonus is granted; this only
    /// brings the shown value up by one, and only during play.
    /// </summary>
    public void MultiplierArrived()
    {
        if (stateGame == StateGame.GAME)
        {
            multiplierDisplay++;
            UpdateScore();
        }
    }

    /// <summary>
    /// 新的时间增加效果
    /// </summary>
    public void ExtraTimeArrived()
    {
        // Adds 5 bonus seconds only during play and shows ceil(timerGame) plus all bonus seconds
        // at once, instead of waiting for the next whole-second change in Update.
        if (stateGame == StateGame.GAME)
        {
            intExtraTimeGranted += 5;
            MessageCenter.SendMessage(MessageID.GameView_TextCountDown, Mathf.CeilToInt(timerGame) + intExtraTimeGranted);
        }
    }

    /// <summary>
    /// Picks where the reward label flies to from the reward's Prop; any other Prop leaves the
    /// target at the origin and is not treated as time.
    /// </summary>
    public void PlayBufferAnimation(TurntableData _data, Vector3 _fromVec3, float _delayTime = 0f)
    {
        Vector3 _desVec3 = Vector3.zero;
        bool _isTime = false;
        switch (_data.Prop)
        {
            case "multiplier":
                _desVec3 = UIManager.Instance.GetController<GameViewController>().TextMultiplierPosition;
                break;
            case "time":
                _isTime = true;
                _desVec3 = UIManager.Instance.GetController<GameViewController>().CountDownPosition;
                break;
        }

        StartCoroutine(DelayBufferAnimation(_data, _isTime, _fromVec3, _desVec3, _delayTime));
    }

    /// <summary>
    /// Waits the requested delay, then creates the label under the UI canvas; Init gets the start,
    /// the end, the reward value and whether it is a time reward.
    /// </summary>
    IEnumerator DelayBufferAnimation(TurntableData _data, bool _isTime, Vector3 _fromVec3, Vector3 _desVec3 ,float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);
        Multiplier newMultiplier = Instantiate<Multiplier>(multiplierPrefab, canvasUI.transform);
        newMultiplier.Init(_fromVec3, _desVec3, _data.Value, _isTime);
    }

    /// <summary>
    /// Clears the waiting flag read by Update's intro, then starts the resume coroutine by name.
    /// </summary>
    public void GameContinue()
    {
        Yodo1GameDataManager.Instance.IsWaiting = false;
        StartCoroutine("ChangeGameState");
    }

    /// <summary>
    /// The target bounces first, then after 1 s the round resumes only if the state is still
    /// WAITING. During the last 0.5 s the state is still WAITING, so taps are ignored and the timer
    /// does not run.
    /// </summary>
    IEnumerator ChangeGameState()
    {
        thingToFindObject.Bounce(1);
        yield return new WaitForSeconds(1f);
        if (stateGame == StateGame.WAITING)
        {
            thingToFindCircle.ScaleUp();

            GetNextThingToFind();

            yield return new WaitForSeconds(0.5f);

            stateGame = StateGame.GAME;
        }
    }
    #endregion 

    // ------------------------------------------------------------------
    // Update is called once per frame
    // ------------------------------------------------------------------
    void Update()
    {
        // Runs before the state logic, so spawns and clamps in this frame use the current box
        // size.
        CalculateBoxSize();

        // Game状态
        switch (stateGame)
        {
            // Intro
            case StateGame.INTRO:
                // At the end of the 3 s intro the round either starts or, if the waiting flag is
                // set, moves to WAITING until GameContinue resumes it; in both cases the round
                // timer, hint timer and combo flag are set.
                timerGame -= Time.deltaTime;
                if (timerGame <= 0f)
                {
                    audioSource.PlayOneShot(audioTimeStart);
                    if (!Yodo1GameDataManager.Instance.IsWaiting)
                    {
                        stateGame = StateGame.GAME;

                        thingToFindCircle.ScaleUp();
                        GetNextThingToFind();
                    }
                    else
                    {
                        stateGame = StateGame.WAITING;
                    }

                    // Set in both branches, so a delayed start still gets the full round length
                    // once GameContinue switches to GAME.
                    timerGame = totalGameTime;
                    hintTimer = hintTime;
                    firstObjectInCombo = true;
                }
                break;

            // 游戏中
            case StateGame.GAME:
                // State for game -------------------------------------------
                findTime += Time.deltaTime;
                chainTime += Time.deltaTime;

                // The countdown is shown in whole seconds rounded up: going from 10.02 to 9.99
                // changes the value from 11 to 10, so the text is sent once per second rather than
                // every frame.
                int prevCountDownSecond = Mathf.CeilToInt(timerGame);   // 上次游戏倒计时剩余时间

                timerGame -= Time.deltaTime;    // 在Update里面，frame之间相隔固定时间秒

                int currentCountDownSecond = Mathf.CeilToInt(timerGame);    // 经过一个时间后，游戏剩余时间

                // 只有整数秒数发生变化后，游戏剩余时间的表现才发生变化
                if (currentCountDownSecond != prevCountDownSecond)
                {
                    // The shown value includes bonus seconds, so timerGame may already be negative
                    // while the display still counts down; with timerGame at -3.5 and 5 bonus
                    // seconds, it shows -3 + 5 = 2.
                    MessageCenter.SendMessage(MessageID.GameView_TextCountDown, currentCountDownSecond + intExtraTimeGranted);

                    // 游戏剩余时间小于10秒，通过字体的颜色变化提示玩家还剩0-10秒
                    if ((currentCountDownSecond + intExtraTimeGranted) <= 10 && (currentCountDownSecond + intExtraTimeGranted) > 0)
                    {
                        // Restarts the one-second flash each time the shown countdown ticks within
                        // its last 10 seconds.
                        redFlashTimer = 1;
                    }

                    // 游戏倒计时结束
                    if (currentCountDownSecond + intExtraTimeGranted == 0)
                    {
                        stateGame = StateGame.WAITING;
                        // 播放剩余时间-0.5s，通知点击复活广告按钮
                        if (Yodo1GameDataManager.Instance.GetCanRevive() && Yodo1SDKManager.Instance.HasAdVideo() && Yodo1OnlineManager.Instance.IsOpenVideoAd)
                        {
                            UIManager.Instance.Show(UIManager.Instance.GetController<ReviveViewController>());
                        }
                        else
                        {
                            // 刷新游戏结束界面
                            GameSettlement();
                            // 游戏结束
                            GameOver();
                        }
                    }

                    // 达到众多秒数中的某个时，会触发代码来产生更多的道具在游戏中。
                    if (spawnEventDictionary.ContainsKey(currentCountDownSecond))
                    {
                        thingsOnTheBoard += spawnEventDictionary[currentCountDownSecond];

                        audioSource.PlayOneShot(audioGameMiddle[UnityEngine.Random.Range(0, audioGameMiddle.Length)]);
                        StartCoroutine(SpawnThings(0.5f, spawnEventDictionary[currentCountDownSecond]));

                        spawnEventDictionary.Remove(currentCountDownSecond);
                    }
                }

                // The hint fires once when hintTimer crosses below zero and is then pinned at
                // zero, so it does not fire again until a successful tap resets it to hintTime.
                if (hintTimer > 0f)
                {
                    hintTimer -= Time.deltaTime;
                    if (hintTimer < 0f)
                    {
                        hintTimer = 0f;
                        if (hintThing == null)
                        {
                            // Hints the first matching board item in list order, skipping the
                            // target display; counting the hint makes the chain ineligible for a
                            // bonus.
                            foreach (Thing thing in listThings)
                            {
                                if (thing.thingName == thingToFindName && thing != thingToFindObject)
                                {
                                    hintThing = thing;
                                    hintThing.Hint();
                                    chainHints++;
                                    break;
                                }
                            }
                        }
                    }
                }

                // redFlashTimer falls from 1 to 0 over a second, and Lerp fades header and footer
                // from the flash colour back to the regular one; clamping to zero ends the fade on
                // the regular colour.
                if (redFlashTimer > 0f)
                {
                    redFlashTimer -= Time.deltaTime;

                    if (redFlashTimer < 0f)
                    {
                        redFlashTimer = 0f;
                    }

                    Color color = Color.Lerp(regularFlashColor, headerFlashColor, redFlashTimer);
                    UIManager.Instance.GetController<GameViewController>().ImageHeaderColor = color;
                    UIManager.Instance.GetController<GameViewController>().ImageFooterColor = color;
                    
                }
                break;

            // 游戏结束
            case StateGame.OUTRO:
                // State for end 游戏倒计时结束，广告面板弹出，冒泡全部消失后执行
                if (timerGame > 0f)
                {
                    // The outro timer is clamped to exactly zero, because Tap only accepts the
                    // restart when timerGame == 0.
                    timerGame -= Time.deltaTime;
                    if (timerGame <= 0f)
                    {
                        timerGame = 0f;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 是否显示Banner广告和插屏广告
    /// </summary>
    /// <returns></returns>
    public bool IsShowBannerAndInterstitialAD()
    {
		// True only when both the game start count and the round count exceed their remote ad-free
		// thresholds and the remove-ad purchase has not been made.
		if (Yodo1GameDataManager.Instance.GetStartGameCount() > Yodo1OnlineManager.Instance.GetNoAdBeforeGameCount &&
			Yodo1GameDataManager.Instance.GetAllGameRound() > Yodo1OnlineManager.Instance.GetNoAdBeforeRoundCount &&
			!Yodo1GameDataManager.Instance.GetBoughtRemoveAdIapState())
        {
            return true;
        }

        return false;
    }

    private bool ExceedPlayAdvertInterval()
    {
        // The stored last video ad time is read as DateTime ticks. With a 60 s interval and the
        // last ad 45 s ago, 60 - 45 = 15 is positive, so this returns false and the interstitial
        // is skipped.
        TimeSpan tempTimeSpan = DateTime.Now - new DateTime(Yodo1GameDataManager.Instance.GetLastPlayVideoAdvertTime());
        if (Yodo1OnlineManager.Instance.GetInterstitialAdvertInterval - (int)tempTimeSpan.TotalSeconds > 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        // Reports the shown multiplier, counts the round, then hands off to the interstitial,
        // whose callback leads to ForceGameEnd.
        Yodo1SDKManager.Instance.AnalyticsData("game_multiple_rate", multiplierDisplay.ToString());
        Yodo1GameDataManager.Instance.AddGameRound();

        // 显示插屏广告
        ShowInterstitialAdvert();
    }

    /// <summary>
    /// 游戏当前界面显示最高得分
    /// </summary>
    public void GameSettlement()
    {
        // 游戏倒计时结束，隐藏游戏当前得分
        textFinalScore.gameObject.SetActive(false);
        // 隐藏最高得分
        textHighScore.gameObject.SetActive(false);
        // 显示游戏当前得分
        textFinalScore.text = score.ToString("n0");

        // Strictly greater only: a score equal to the best keeps the "Best" message and is not
        // saved again.
        if (highScore < score)
        {
            highScore = score;

            // 显示游戏最高分
            textHighScore.text = GameTools.GetTermTranslation("NewBest");
            Yodo1GameDataManager.Instance.SetHighScore(highScore);
        }
        else
        {
            // 显示游戏最高分，原始得分再格式化加“，”的字符串
            textHighScore.text = string.Format(GameTools.GetTermTranslation("Best"), highScore.ToString("n0"));
        }
    }

    /// <summary>
    /// 显示插屏广告
    /// </summary>
    void ShowInterstitialAdvert()
    {
		// Either way InterstitialAdCallback runs, directly with false when the ad is not shown, so
		// both branches end on the same path.
		if (Yodo1OnlineManager.Instance.IsOpenInterstitialAd && IsShowBannerAndInterstitialAD() && ExceedPlayAdvertInterval())
        {
            Yodo1SDKManager.Instance.ShowInterstitialAdvert(InterstitialAdCallback);
        }
        else
        {
            InterstitialAdCallback(false);
        }
    }

    /// <summary>
    /// 插屏广告回调 
    /// </summary>
    /// <param name="_isSuccessfully"></param>
    void InterstitialAdCallback(bool _isSuccessfully)
    {
        // The remove-ad offer appears only after an interstitial actually played, the offer switch
        // is on and the round count exceeds its threshold; Buy and Cancel both end in
        // ForceGameEnd.
        if (_isSuccessfully && Yodo1OnlineManager.Instance.IsOpenPurchaseIapView && Yodo1GameDataManager.Instance.GetAllGameRound() > Yodo1OnlineManager.Instance.GetShowPurchaseIapViewAfterRoundCount)
        {
            string productPriceStr = GetYodo1ProductPrice("product_removeAD");
            PopupController popupController = UIManager.Instance.GetController<PopupController>();
            UIManager.Instance.Show(popupController);
            popupController.SetTips(PopupStyle.ButtonTips, string.Format(GameTools.GetTermTranslation("BuyProductTips"), productPriceStr)
                                , false, "Buy", PurchaseItem, "Cancel", CloseIapTips);
        }
        else
        {
            ForceGameEnd();
        }
    }

    /// <summary>
    /// 获取产品价格
    /// </summary>
    /// <param name="_productId"></param>
    /// <returns></returns>
    string GetYodo1ProductPrice(string _productId)
    {
        // Fallback text used when the store has no data for the product.
        string priceStr = "$1.99";
        Yodo1U3dProductData yodo1ProductData = null;
        if (Yodo1SDKManager.Instance.Yodo1ProductDataInfo.ContainsKey(_productId))
        {
            yodo1ProductData = Yodo1SDKManager.Instance.Yodo1ProductDataInfo[_productId];
        }

        if (yodo1ProductData != null)
        {
            // Without a currency code the raw price gets a dollar prefix; otherwise the store's
            // own display string is used.
            if (string.IsNullOrEmpty(yodo1ProductData.Currency))
            {
                priceStr = "$ " + yodo1ProductData.Price;
            }
            else
            {
                priceStr = yodo1ProductData.PriceDisplay;
            }
        }

        return priceStr;
    }

    /// <summary>
    /// 购买
    /// </summary>
    void PurchaseItem()
    {
        // The purchase result reaches OnPurchaseDelegate, which ends the game whether or not the
        // purchase succeeded.
        Yodo1SDKManager.Instance.Pay("product_removeAD", OnPurchaseDelegate);
    }

    void CloseIapTips()
    {
        ForceGameEnd();
    }

    /// <summary>
    /// 购买回调
    /// </summary>
    /// <param name="_isSuccessfully"></param>
    void OnPurchaseDelegate(bool _isSuccessfully)
    {
        if (_isSuccessfully)
        {
            // Setting this flag makes IsShowBannerAndInterstitialAD return false from now on.
            Yodo1GameDataManager.Instance.SetBoughtRemoveAdIapState(true);
        }
        else
        {
            Debug.LogError("购买失败！");
        }

        ForceGameEnd();
    }

    /// <summary>
    /// 强制游戏结束
    /// </summary>
    public void ForceGameEnd()
    {
        stateGame = StateGame.OUTRO;
        timerGame = 3f;
        // 播放游戏结束音效
        audioSource.PlayOneShot(audioGameEnd);
        StartCoroutine(HideThings(1f));

        textFinalScore.gameObject.SetActive(true);
        textHighScore.gameObject.SetActive(true);
    }

    #region 奖励广告回调

    /// <summary>
    /// 激励视频广告增加游戏时间回调
    /// </summary>
    /// <param name="_addTime"></param>
    public void AddGameTime(int _addTime)
    {
        intExtraTimeGranted += _addTime;
        stateGame = StateGame.GAME;
        Yodo1GameDataManager.Instance.SetCanRevive(false);
    }

	#endregion

	// ----------------------------------------------------------------------
	// Choosing a "thing" to find
	// ----------------------------------------------------------------------
	// 从现有画布上随机物体中随机挑一种物品作为玩家需要去寻找
	// 这些物体都存储至listThings，所以需要随机获取listThings中的物体
	public string[] GetRandomThingToFind()
    {
        // values[0] is the type name, values[1] the colour or an empty string.
        string[] values = new string[2];
        ThingType thingType = null;
        string randomThingName;
        int listThingsIndex = 0;
        int iterations = 0;

        // 这里是随机TOFIND组件中某一个类型的物体
        // and break when successful
        do
        {
            // 随机获取listThings中的物体
            listThingsIndex = UnityEngine.Random.Range(0, listThings.Count);
            Thing listThing = listThings[listThingsIndex];
            randomThingName = listThing.thingName;

            // to prevent an eternal loop, just increment
            iterations++;
            if (listThing.thingState == Thing.ThingState.TOFIND &&
                randomThingName != thingToFindName)
            {
                break;
            }
        }
        while (iterations < 500);
        if (iterations >= 500)
        {
            Debug.LogError("Just broke out of an infinite loop!");
        }

        // we'll use this name to find one of these things in the list
        foreach (ThingType t in thingTypes)
        {
            if (t.name == randomThingName)
            {
                thingType = t;
                // Only the type name comes from the board; the colour below is drawn at random
                // from the type, so it only picks the sprite shown for the target.
                values[0] = thingType.name;
                break;
            }
        }

        // u better find the thing!
        if (thingType == null)
        {
            Debug.LogError("Major problem! thingType lookup failed. RandomThingName="+randomThingName+" listThings.Count="+listThings.Count+"iterations="+iterations+"listThingsIndex="+listThingsIndex);
        }

        // get the colour if there is one
        if (thingType.colours != null)
        {
            int colourIndex = UnityEngine.Random.Range(0, thingType.colours.Count);
            values[1] = thingType.colours[colourIndex];
        }
        else
        {
            values[1] = string.Empty;
        }

        return values;
    }

    // ----------------------------------------------------------------------
    // Get random "thing" characteristics
    // ----------------------------------------------------------------------
    // 从游戏预设物体中随机挑一种物品。type和colour随机生成
    public string[] GetRandomThingToCreate()
    {
        // 由于随机thing怎么可能和要找到的想同，所以需要这个方法
        string[] values = new string[2];
        ThingType thingType = null;

        // Only the first count shuffled types may appear. With 37 things and a chance of 1.0 that
        // allows 37 types, capped at the number of types; a chance of 0.5 allows 19, so each type
        // shows up more often.
        int count = Mathf.CeilToInt(thingsOnTheBoard * thingComboChance);
        if (count > thingTypes.Count) count = thingTypes.Count;

        // 这是一段防止死循环的代码
        // break when successful
        int iterations = 0;
        // Redraws while the pick matches the current target, up to 500 times, so a new spawn
        // normally never adds to the target's remaining count.
        do
        {
            // pick a thing type
            int randomThingTypeIndex = UnityEngine.Random.Range(0, count); // 这里随机初始化type的地方

            thingType = thingTypes[randomThingTypeIndex];
            values[0] = thingType.name;

            // to prevent an eternal loop, just increment
            iterations++;
        }
        while (values[0] == thingToFindName && iterations < 500);
        if (iterations >= 500)
        {
            Debug.LogError("Just broke out of an infinite loop!");
        }

        // u better find the thing!
        if (thingType == null)
        {
            Debug.LogError("Major problem! thingType lookup failed");
        }

        //get the colour if there is one
        if (thingType.colours != null)
        {
            // choose a colour
            int colourIndex = UnityEngine.Random.Range(0, thingType.colours.Count);
            values[1] = thingType.colours[colourIndex];
        }
        else
        {
            // no colour
            values[1] = string.Empty;
        }

        return values;
    }

    /// <summary>
    /// Things types from sprite list.
    /// 把游戏中怎么和物体种类相关联的方法
    /// </summary>
    void ThingTypesFromSpriteList()
    {
        // create a new list of things
        thingTypes = new List<ThingType>();

        foreach (Sprite sprite in listSprites)
        {
            // split the file name
            string[] values = sprite.name.Split('-');

            // A repeated uncoloured name logs an error and stops the whole build, so every later
            // sprite is left without a type.
            if (values.Length == 1) // just object
            {
                // check for duplicate
                foreach (ThingType listTT in thingTypes)
                {
                    if (listTT.name == values[0])
                    {
                        Debug.LogError("Duplicate ThingType...two objects of the same type need unique colours:" + values[0]);
                        return;
                    }
                }

                // add it
                ThingType tt = new ThingType();
                tt.name = values[0];
                tt.colours = null; // so that we can tell if it has colour
                thingTypes.Add(tt);
            }
            else // otherwise it has a colour
            {
                bool foundType = false;

                // A coloured sprite joins an existing type with the same name, or below creates a
                // new type with this single colour.
                foreach (ThingType listTT in thingTypes)
                {
                    if (listTT.name == values[0])
                    {
                        if (listTT.colours == null)
                        {
                            Debug.LogError("Adding a coloured thing, but one of the things in this category isn't coloured:" + listTT.name);
                        }
                        listTT.colours.Add(values[1]);
                        foundType = true;
                        break;
                    }
                }

                // add it yo
                if (foundType == false)
                {
                    ThingType tt = new ThingType();
                    tt.name = values[0];
                    tt.colours = new List<string>();
                    tt.colours.Add(values[1]);
                    thingTypes.Add(tt);
                }
            }
        }
    }

    /// <summary>
    /// 洗牌
    /// </summary>
    void ShuffleThingTypes()
    {
        // Fisher-Yates shuffle: each step swaps position n with a random position from 0 to n, so
        // every ordering is equally likely; with 3 types, index 2 swaps with one of 0 to 2, then
        // index 1 with 0 or 1.
        System.Random rand = new System.Random();
        int n = thingTypes.Count;
        while (n > 1)
        {
            n--;
            int k = rand.Next(n + 1);
            ThingType value = thingTypes[k];
            thingTypes[k] = thingTypes[n];
            thingTypes[n] = value;
        }
    }

    /// <summary>
    /// 产生物体的同时产生气泡
    /// </summary>
    /// <returns>The things.</returns>
    IEnumerator SpawnThings(float time, int count)
    {
        // Example: 1.6s and 20 things gives one spawn every 0.08s. The spawns are counted, since
        // summing the float steps can fall short of time and spawn one thing too many.
        float frequency = time / count;
        // A count of zero runs no iterations, so nothing spawns.
        for (int i = 0; i < count; i++)
        {
            // Spawns are silent here, unlike the single replacements created in Tap.
            CreateNewRandomThing(true);
            yield return new WaitForSeconds(frequency);
        }
    }

    /// <summary>
    /// 隐藏餐厅中的气泡
    /// </summary>
    /// <returns>The things.</returns>
    IEnumerator HideThings(float time)
    {
        // The step is fixed from the starting count: 40 items over 1 s removes one every 0.025 s.
        float frequency = time / listThings.Count;
        while (listThings.Count > 0)
        {
            Thing removeThing = listThings[0];

            // Things of the current target type and the target display leave the list without End,
            // so they stay visible for the outro.
            if (removeThing.thingName != thingToFindName && removeThing != thingToFindObject)
            {
                removeThing.End();
            }

            // Emptying the list also stops FixedUpdate and Avoidance from moving anything.
            listThings.Remove(removeThing);

            yield return new WaitForSeconds(frequency);
        }
    }

    /// <summary>
    /// Creates a random thing.
    /// 生成
    /// </summary>
    void CreateNewRandomThing(bool silent = false)
    {
        // randomize position
        Vector3 position = new Vector3(
            UnityEngine.Random.Range(-boxWidth * 0.45f, boxWidth * 0.45f),
            UnityEngine.Random.Range(-boxHeight * 0.45f, boxHeight * 0.45f),
            0);

        // randomize rotation
        float rotationAngle = 0;
        switch (thingRotationSetting)
        {
            case ThingRotationType.FullRotation:
                rotationAngle = UnityEngine.Random.Range(0f, 360f);
                break;
            case ThingRotationType.NinetyDegreeRotation:
                rotationAngle = UnityEngine.Random.Range(0, 4) * 90f;
                break;
            case ThingRotationType.FortyFiveDegreeRotation:
                rotationAngle = UnityEngine.Random.Range(0, 8) * 45f;
                break;
            case ThingRotationType.NoRotation:
            default:
                rotationAngle = 0;
                break;
        }

        // check lottery
        bool powerUpThing = false;
        // The power lottery runs only during play and below both caps. After more than
        // minimumPowerThingsGap eligible spawns, each further spawn has a 4% chance; with the
        // defaults that is from the 9th eligible spawn on.
        if (currentPowerThingsPerGame < maximumPowerThingsPerGame && currentPowerThingsOnScreen < maximumPowerThingsOnScreen && stateGame == StateGame.GAME)
        {
            currentPowerThingsGap++;
            if (currentPowerThingsGap > minimumPowerThingsGap)
            {
                powerUpThing = UnityEngine.Random.Range(0f, 1f) > 0.96f;
            }
        }
        else
        {
            // With the on-screen cap at 1, the spawn after a power item lands here and resets the
            // gap, so the count starts again once that item is collected.
            currentPowerThingsGap = 0;
        }

        Thing thing = Thing.New(thingPrefab, position, thingsParent.transform, rotationAngle, thingScale, thingScaleVariance, silent, powerUpThing);

        if (powerUpThing == true)
        {
            currentPowerThingsOnScreen++;
            currentPowerThingsPerGame++;
        }

        // 添加新产生的物体
        listThings.Add(thing);
        // The new thing builds its neighbour list at once, so Avoidance can separate it before the
        // round-robin in FixedUpdate reaches it.
        thing.UpdateNearbyThings(true);
    }

    /// <summary>
    /// Gets the next thing to find.
    /// </summary>
    void GetNextThingToFind()
    {
        string[] s = GetRandomThingToFind();

        // 提取sprites中中的name名称
        string name;
        // Rebuilds the sprite key used in dictionarySprite: "type" for uncoloured types,
        // "type-colour" otherwise.
        if (s[1] == string.Empty)
        {
            name = s[0];
        }
        else
        {
            name = s[0] + "-" + s[1];
        }

        // pass to ui and thing
        thingToFindName = s[0];
        thingToFindObject.SetSprite(name, false);
        thingToFindObject.thingName = thingToFindName;

        // count the things to find... 类型个数
        thingToFindCount = 0;
        // Counts by name only, skipping the target display, so every colour of the type counts.
        foreach (Thing t in listThings)
        {
            if (t != thingToFindObject && t.thingName == thingToFindName)
            {
                thingToFindCount++;
            }
        }

        // set the chain up
        chainLength = thingToFindCount;
        chainTime = 0f;
        chainHints = 0;

        // update the ui
        UpdateTextThing();
    }

    /// <summary>
    /// UI上告诉玩家需要找到的物体名称和类型
    /// </summary>

    void UpdateTextThing()
    {
        // Shows "count x NAME" in upper case; the separate number is shown only when more than one
        // remains.
        MessageCenter.SendMessage(MessageID.GameView_TextTing, thingToFindCount.ToString() + " x " + thingToFindName.ToUpper());

        if (thingToFindCount > 1)
        {
            textThingCount.text = thingToFindCount.ToString();
        }
        else
        {
            textThingCount.text = string.Empty;
        }
    }

    public Sprite GetSprite(string spriteName)
    {
        // A name missing from dictionarySprite throws KeyNotFoundException.
        return dictionarySprite[spriteName];
    }

    public Sprite GetPowerSprite()
    {
        return listSpritesPower[0];
    }

    // ------------------------------------------------------------------
    // Fixed update for things
    // ------------------------------------------------------------------
    void FixedUpdate()
    {
        // Refreshes count/60 neighbour lists per fixed step, at least one, cycling through the
        // list: with 130 items, 2 per step, so each item is refreshed about every 65 steps. The
        // cursor is advanced before use, so index 0 comes after a wrap.
        int countIndex = listThings.Count;
        if (countIndex > 0)
        {
            int processAmount = countIndex / 60;
            if (processAmount < 1)
            {
                processAmount = 1;
            }

            for (int i = 0; i < processAmount; i++)
            {
                updateNearbyThingsProgress++;
                if (updateNearbyThingsProgress >= countIndex)
                {
                    updateNearbyThingsProgress = 0;
                }

                Thing thing = listThings[updateNearbyThingsProgress];
                if (thing != null)
                {
                    thing.UpdateNearbyThings(false);
                }
            }
        }

        // update avoidance once a frame
        Avoidance();
    }

    public Vector3 GetWorldTouch(Camera camera, Vector2 screenPosition)
    {
        // Casts the tap onto the z = 0 plane so it can be compared with item positions.
        Ray r = camera.ScreenPointToRay(screenPosition);
        float distance;
        objectPlane.Raycast(r, out distance);
        return r.GetPoint(distance);
    }

    public override bool Tap(Vector2 position)
    {
        // Taps only count during play; in OUTRO a tap restarts the round once the outro timer is
        // zero, and in other states it does nothing.
        if (stateGame == StateGame.GAME)
        {
            Vector3 tapWorldPosition = GetWorldTouch(cameraGame, position); // camera是唯一的一个主摄像机

            // 把触控点范围内的点击到的物品记录到数组当中
            List<Thing> touchedThings = new List<Thing>();
            foreach (Thing thing in listThings)
            {
                if (thing.Touch(tapWorldPosition))
                {
                    touchedThings.Add(thing);
                }
            }

            // if there are more than 1 selected things, find the nearest to the centre of
            // touch for which the thing's radius becomes the detection radius.
            int touchedCount = touchedThings.Count;
            Thing touchedThing = null;
            if (touchedCount > 1)
            {
                int nearestIndex = 0;
                float nearestDistance = 9999f;
                for (int i = 0; i < touchedCount; i++)
                {
                    // 求点击触控点与物体中心的距离
                    float dist = Vector3.Distance(touchedThings[i].transform.position, tapWorldPosition);

                    if (dist < nearestDistance)
                    {
                        nearestIndex = i;
                        nearestDistance = dist;
                    }
                }

                // 循环遍历后，找到围绕触控点周围的最近的一个道具。
                touchedThing = touchedThings[nearestIndex];
            }
            else if (touchedThings.Count == 1) // 还剩下最后一个就直接选择点击的道具
            {
                touchedThing = touchedThings[0];
            }

            if (touchedThing != null)
            {
                // Any successful tap restarts the hint countdown, and clears the hint if the
                // hinted item was the one tapped.
                hintTimer = hintTime;
                if (hintThing == touchedThing)
                {
                    hintThing = null; // 让hintThing恢复为空
                }

                // 找到的道具不是临时增加游戏时间的道具时（Extra time）
                if (touchedThing.thingName != "extratime")
                {
                    if (firstObjectInCombo)
                    {
                        findTime -= firstObjectReactTime;
                    }

                    if (findTime < 0)
                    {
                        findTime = 0;
                    }

                    int findScore = (int)(findTime / objectFindTime);

                    // 得分倍数
                    if (findScore > 4)
                    {
                        findScore = 4; // 全是最高得分倍数
                    }

                    // Each find adds the current multiplier: at multiplier 3 the score rises by 3,
                    // and the popup shows that amount.
                    score += multiplier;        // 本次积分倍数
                    PopScore(multiplier, touchedThing.transform.position);

                    UpdateScore();
                    GameScoreStatistics();

                    // 结算时的连击相关效
                    int multiplierResult = 0;
                    // The chain bonus is judged on the last item of a target with at least 3
                    // things. With 4 things found in 7.5 s, (7.5 - 0.8) / 4 = 1.675 is under 2 and
                    // a bonus is granted; 3 things in 6.9 s gives 6.1 / 3 = 2.03 and none is
                    // given. A hint cancels it.
                    if (chainLength >= 3 && thingToFindCount == 1)
                    {
                        chainTime -= firstObjectReactTime;

                        if (chainTime / chainLength < 2 && chainHints == 0)
                        {
                            thingToFindCircle.Wobble();

                            GameViewController ui = UIManager.Instance.GetController<GameViewController>();
                            // Chains of 5 or more pay extra time until maximumExtraTimeMultipliers
                            // is reached; shorter chains, and long ones after that, raise the
                            // multiplier right away while its label flies to the display.
                            if (chainLength >= 5 && currentExtraTimeMultipliers < maximumExtraTimeMultipliers)
                            {
                                multiplierResult = 2;

                                Multiplier newMultiplier = Instantiate(extraTimePrefab, canvasUI.transform);
                                newMultiplier.Init(ui.ExtraTimeOrigin, UIManager.Instance.GetController<GameViewController>().CountDownPosition, 0, false);
                                currentExtraTimeMultipliers++;
                            }
                            else
                            {
                                multiplierResult = 1;

                                multiplier++;

                                // create a new multiplier
                                Multiplier newMultiplier = Instantiate(multiplierPrefab, canvasUI.transform);
                                newMultiplier.Init(ui.MultiplierOriginPosition, ui.TextMultiplierPosition, multiplier, false);
                            }
                        }
                    }

                    // Pitch rises with each find within a target: with a base of 0.6, the third
                    // find uses 0.6 + 0.035 x 2 = 0.67.
                    touchedThing.Found(multiplierResult, popPitch + .035f * popPitchMulti); // 删除道具，并且'气泡'破碎在点击位置，得分效果弹出。

                    listThings.Remove(touchedThing);
                    // Every find is replaced with a new spawn, so the board size only grows
                    // through the spawn waves.
                    CreateNewRandomThing(false);  // 产生新的道具

                    thingToFindCount--;
                    if (thingToFindCount == 0)
                    {
                        GetNextThingToFind();
                        firstObjectInCombo = true;
                        // The next target starts 1.5% higher: a base of 0.6 becomes 0.609.
                        popPitch *= 1.015f;
                        popPitchMulti = 0;
                    }
                    else
                    {
                        thingToFindObject.Bounce(popPitchMulti);
                        firstObjectInCombo = false;
                        popPitchMulti++;
                    }

                    UpdateTextThing();
                    findTime = 0;
                }
                else
                {
                    // 点击到的道具是“时间加5秒”
                    // The 5 seconds are added when its label arrives, in ExtraTimeArrived.
                    touchedThing.FoundExtraTime();
                    listThings.Remove(touchedThing);
                    // Lowering this lets the lottery in CreateNewRandomThing produce another power
                    // item.
                    currentPowerThingsOnScreen--;
                    Multiplier newMultiplier = Instantiate(extraTimePrefab, canvasUI.transform);
                    // The label starts from the tap's screen position as passed to Tap and flies
                    // to the countdown.
                    newMultiplier.Init(position, UIManager.Instance.GetController<GameViewController>().CountDownPosition, 0, false);

                    // create a new thing
                    CreateNewRandomThing(false);
                }
            }
            else
            {
                // A tap during play that hits nothing plays the error feedback on the target
                // display.
                thingToFindObject.Error();
            }
        }
        else if (stateGame == StateGame.OUTRO && timerGame == 0)
        {
            // 统计从主界面退出GameScene场景的次数
            Yodo1GameDataManager.Instance.AddResetCount();
            // 统计重新开始游戏按钮的点击量
            ResetCountStatistics();
            // 刷新游戏界面
            Yodo1GameDataManager.Instance.ResetSingleGameData();
            // Coroutines are stopped before the reload; the raised reset count makes the reloaded
            // Start open the roulette.
            StopAllCoroutines();

            // 重新开始这个单人游戏
            Debug.Log("Restarting scene");
            SceneManager.LoadScene("GameScene");
        }

        // Returns true whatever the state or result.
        return true;
    }

    /// <summary>
    /// 统计重新开始游戏按钮的点击量
    /// </summary>
    void ResetCountStatistics()
    {
		int resetCount = Yodo1GameDataManager.Instance.GetResetCount();
		// Only the first five resets are reported.
		if (resetCount <= 5)
		{
			Yodo1SDKManager.Instance.AnalyticsData("click_reset", resetCount.ToString());
		}
    }

    /// <summary>
    /// 切换设备显示模式
    /// </summary>
    /// <param name="_type"></param>
    public void ChangeOrientation(ScreenMonitorManager.OrientationType _type)
    {
        UIManager.Instance.GetController<GachaViewController>().ChangeOrientation(_type);
    }

    /// <summary>
    /// 游戏得分统计
    /// </summary>
    void GameScoreStatistics()
    {
        // Score在0-50范围
        if (!Yodo1GameDataManager.Instance.GetScoreStatistics_0_50())
        {
            if (score >= 0 && score <= 50)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_0_50", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_0_50();
            }
        }
        // Score在51-100范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_51_100())
        {
            if (score >= 51 && score <= 100)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_51_100", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_51_100();
            }
        }
        // Score在101-200范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_101_200())
        {
            if (score >= 101 && score <= 200)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_101_200", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_101_200();
            }
        }
        // Score在201-300范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_201_300())
        {
            if (score >= 201 && score <= 300)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_201_300", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_201_300();
            }
        }
        // Score在301-400范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_301_400())
        {
            if (score >= 301 && score <= 400)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_301_400", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_301_400();
            }
        }
        // Score在401-500范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_401_500())
        {
            if (score >= 401 && score <= 500)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_401_500", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_401_500();
            }
        }
        // Score在501-600范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_501_600())
        {
            if (score >= 501 && score <= 600)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_501_600", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_501_600();
            }
        }
        // Score在601-700范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_601_700())
        {
            if (score >= 601 && score <= 700)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_601_700", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_601_700();
            }
        }
        // Score在701-800范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_701_800())
        {
            if (score >= 701 && score <= 800)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_701_800", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_701_800();
            }
        }
        // Score在801-900范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_801_900())
        {
            if (score >= 801 && score <= 900)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_801_900", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_801_900();
            }
        }
        // Score在901-1000范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_901_1000())
        {
            if (score >= 901 && score <= 1000)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_901_1000", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_901_1000();
            }
        }
        // Score在1001及以上范围
        else if (!Yodo1GameDataManager.Instance.GetScoreStatistics_1001Plus())
        {
            if (score >= 1001)
            {
                Yodo1SDKManager.Instance.AnalyticsData("game_score_1001plus", "1");
                Yodo1GameDataManager.Instance.SignScoreStatistics_1001Plus();
            }
        }
    }

    void PopScore(int score, Vector3 position)
    {
        // Subtracting -5 raises the popup 5 units above the item; z = -3 sets its depth.
        position.y -= -5f;
        position.z = -3f;

        bool found = false;
        // Reuses the first inactive popup; a new one is created and pooled only when all are
        // active.
        foreach (PopScore p in popScorePool)
        {
            if (!p.gameObject.activeSelf)
            {
                found = true;
                p.gameObject.SetActive(true);
                p.transform.position = position;
                p.ShowScore(score);
                break;
            }
        }

        if (found == false)
        {
            PopScore popScore = Instantiate(popScorePrefab, position, Quaternion.identity);
            popScore.ShowScore(score);
            popScorePool.Add(popScore);
        }
    }

    // --------------------------------------------
    // Handle thing collisions
    // --------------------------------------------
    void Avoidance()
    {
        // Pushes overlapping neighbours apart in place; moves add up across neighbours and are
        // written at once, so later pairs see the new positions.
        foreach (Thing thingA in listThings)
        {
            // 类型有问题的直接跳出循环，进行下一轮循环
            if (thingA.radius == 0)
            {
                continue;
            }

            Vector3 vectorA = thingA.transform.position;
            vectorA.z = 0f;

            foreach (Thing thingB in thingA.nearbyThings)
            {
                if (thingB == null || thingB.radius == 0 || !thingB.Avoid())
                {
                    continue;
                }

                Vector3 vectorB = thingB.transform.position;

                // Two identical positions give no direction, so A's z is shifted by a tiny random
                // amount and the pair is skipped for this step.
                if (vectorA == vectorB)
                {
                    thingA.transform.position = thingA.transform.position + new Vector3(0, 0, UnityEngine.Random.Range(-0.0001f, 0.0001f));
                    continue;
                }

                // A's z is forced to 0 while B's is not, so the distance also includes B's depth.
                float dist = Vector3.Distance(vectorA, vectorB);

                float totalRadius = thingA.radius + thingB.radius;
                if (dist < totalRadius)
                {
                    // overlap is negative, so the steps below push each item away from the pair's
                    // midpoint.
                    float overlap = dist - totalRadius;

                    float weightA = thingA.weight;
                    float weightB = thingB.weight;

                    // finally, a normalised weight factor we can use between the two radii
                    float factor = weightA / (weightA + weightB);
                    Vector3 centerVector = vectorA * 0.5f + vectorB * 0.5f;

                    vectorA = vectorA - (Vector3.Normalize(vectorA - centerVector) * overlap * (1.0f - factor) * 0.5f);
                    vectorB = vectorB - (Vector3.Normalize(vectorB - centerVector) * overlap * factor * 0.5f);

                    vectorA.z = 0f;

                    // 边界设置
                    if (thingB.weight < 100000f)
                    {
                        // A light B is kept inside the box, inset by its radius.
                        vectorB.x = Mathf.Clamp(vectorB.x, -boxWidth * 0.5f + thingB.radius, boxWidth * 0.5f - thingB.radius);
                        vectorB.y = Mathf.Clamp(vectorB.y, -boxHeight * 0.5f + thingB.radius, boxHeight * 0.5f - thingB.radius);
                        thingB.transform.position = vectorB;
                    }

                    // 边界设置
                    if (thingA.weight > 100000f)
                    {
                        vectorA.z = -1f;
                    }

                    thingA.transform.position = vectorA;
                }
            }

            // 边界设置
            if (thingA.weight < 100000f)
            {
                vectorA.x = Mathf.Clamp(vectorA.x, -boxWidth * 0.5f + thingA.radius, boxWidth * 0.5f - thingA.radius);
                vectorA.y = Mathf.Clamp(vectorA.y, -boxHeight * 0.5f + thingA.radius, boxHeight * 0.5f - thingA.radius);
                thingA.transform.position = vectorA;
            }
        }
    }
}
