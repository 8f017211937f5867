/*
 * Drives the start screen. On each show it resets the popups and guides, subscribes to gold
 * changes, may open the rating prompt, refreshes the gold, level, sound and red-dot views, and
 * shows the bottom banner. Its buttons open the gift UI or the skin panel, or start a match
 * directly, or show a skin-trial or invincibility popup when ads are allowed. Static counters and
 * flags outlive each panel instance for the whole app run, so the rating prompt and the one-time
 * hand guide depend on earlier use of the panel and the start button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开始界面
/// </summary>
public class StartPanel : SceneCtrl
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened panel.
    /// </summary>
    public static StartPanel Instance;
    /// <summary>
    /// 无敌状态获得ui
    /// </summary>
    [Header("无敌状态获得ui")]
    public GameObject GetInvincibleUI;
    /// <summary>
    /// 试用皮肤UI
    /// </summary>
    [Header("试用皮肤UI")]
    public GameObject TrySkinUI;

    /// <summary>
    /// 手下提示 游戏开始
    /// </summary>
    [Header("进入开始游戏手的提示")]
    public GameObject StartGuideGameObject;

    /// <summary>
    /// 手的提示
    /// </summary>
    [Header("手的提示")]
    public GameObject HandGuideGameObject;


    /// <summary>
    /// 礼包码按钮
    /// </summary>
    [Header("礼包码按钮")]
    public Button BtnGift;

    /// <summary>
    /// 红点
    /// </summary>
    [Header("红点")]
    public Image RedPoint;
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    [Header("开始游戏按钮")]
    public Button BtnStartGame;

    /// <summary>
    /// 皮肤按钮
    /// </summary>
    [Header("皮肤界面按钮")]
    public Button BtnSkin;
    /// <summary>
    /// 声音按钮
    /// </summary>
    [Header("声音开关")]
    public Button BtnMusic;

    /// <summary>
    /// 音乐开启图片
    /// </summary>
    [Header("声音打开图片")]
    public Sprite MusicOnImage;

    /// <summary>
    /// 音乐关闭图片
    /// </summary>
    [Header("声音关闭图片")]
    public Sprite MusicOffImage;
    /// <summary>
    /// 金币文本
    /// </summary>
    [Header("金币文本")]
    public Text GoldText;

    /// <summary>
    /// 遮罩面板
    /// </summary>
    [Header("黑色遮罩")]
    public GameObject MaskGameObjectPanel;

    /// <summary>
    /// 超过第三关状态
    /// </summary>
    [Header("超过等与第三关状态")]
    public GameObject LevelProgressState;

    /// <summary>
    /// 当前关卡数
    /// </summary>
    [Header("超过等与第三关当前关卡数")]
    public Text CurrentLevelProgressStateText;

    /// <summary>
    /// 下一关关卡
    /// </summary>
    [Header("超过等与第三关下一关关卡数")]
    public Text NextLevelProgressStateText;

    /// <summary>
    /// 普通通关过
    /// </summary>
    [Header("超过等与第三关状态下开始下一关状态")]
    public GameObject LevelProgressStateBeginMode;

    /// <summary>
    /// 超过等与第三关进入PK状态
    /// </summary>
    [Header("超过等与第三关状态下进入PK状态")]
    public GameObject LevelProgressStateLevelPKMode;

    /// <summary>
    /// 小于第三关状态
    /// </summary>
    [Header("第一第二关状态")]
    public GameObject LevelGuideState;

    /// <summary>
    /// 当前关卡数
    /// </summary>
    [Header("第一第二关状态当前关卡数")]
    public Text CurrentLevelGuideStateText;

    /// <summary>
    /// 下一关关卡
    /// </summary>
    [Header("第一第二关状态下一关关卡数")]
    public Text NextLevelGuideState;

    /// <summary>
    /// 小于第三关，没有通关
    /// </summary>
    [Header("第一第二关状态没有通关状态")]
    public GameObject LevelGuideStateLevelNotPassMode;
    /// <summary>
    /// 小于第三关通关
    /// </summary>
    [Header("第一第二关状态通关状态")]
    public GameObject LevelGuideStateLevelPassMode;

    /// <summary>
    /// 游戏开始进入游戏次数计数
    /// </summary>
    private static int EnterGameCount = 0;
    /// <summary>
    /// 是否第一次进入游戏
    /// </summary>
    private static bool IsFirstEnterGame = false;

    /// <summary>
    /// 是否是第一次进入开始界面
    /// </summary>
    private static bool IsFirstEnterStartPanel = false;
    void Awake()
    {
        Instance = this;

    }
    /// <summary>
    /// Listeners are added in Start, which runs once per object, so enabling the panel again does
    /// not stack duplicate handlers.
    /// </summary>
    void Start()
    {
        Debug.Log("StartPanel Start");
        BtnGift.onClick.AddListener(() =>
        {
            GiftManage.Instance.ShowGiftUI();
        });

        BtnStartGame.onClick.AddListener(() =>
        {
            Debug.Log("游戏开始");
            // Counted before the branch, so the hand-guide check in OnEnable sees the click
            // whichever path is taken.
            EnterGameCount++; //开始游戏点击次数加1

            //显示获得皮肤还是视频看广告跳过
            //显示礼品
            if (TJCfgHelp.TJCfgCanShowAD() )
            {
                // With ads allowed, the match panel is not opened here; one of the two popups is
                // shown instead, and the click sound and game_start event are skipped.
                if (SkinsDate.Instance.GetUnLockSkinList().Count > 0)
                {   //显示领取皮肤
                    // Random.Range with int bounds excludes the upper bound, so it yields 0 to 9,
                    // and 0 to 4 pick the skin trial: an even split.
                    if (Random.Range(0, 10) < 5)
                    {
                        TrySkinUI.SetActive(true);
                        GetInvincibleUI.SetActive(false);
                    }
                    else
                    {
                        GetInvincibleUI.SetActive(true);
                        TrySkinUI.SetActive(false);
                    }
              
                }
                else
                {
                    //显示视频教程跳过
                    GetInvincibleUI.SetActive(true);
                    TrySkinUI.SetActive(false);
                }
            }
            else
            {
                PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.MatchPanel, null);
                SoundManager.instance.PlaySound(SoundManager.instance.click);
                TGAnalyzeEventHelp.AnalyzeEvent("game_start", null);
            }
            //开始游戏界面手下引导隐藏
            StartGuideGameObject.SetActive(false);
        });
        BtnMusic.onClick.AddListener(() =>
        {
            // The flag is flipped first so the mixer levels, the sprite and later RefreshMusicUI
            // calls all follow the new value; 0 dB is full level and -80 dB is the mixer minimum.
            GameDate.GameMusic = !GameDate.GameMusic;
            Debug.Log("点击了声音");
            if (GameDate.GameMusic)
            {
                SoundManager.instance.mainMixer.SetFloat("Music Volume", 0);
                SoundManager.instance.mainMixer.SetFloat("SFX Volume", 0);
            }
            else
            {
                SoundManager.instance.mainMixer.SetFloat("Music Volume", -80);
                SoundManager.instance.mainMixer.SetFloat("SFX Volume", -80);
            }
            RefreshMusicUI();
            SoundManager.instance.PlaySound(SoundManager.instance.click);
        });
        BtnSkin.onClick.AddListener(() =>
        {
            PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.SkinPanel, null);
            SoundManager.instance.PlaySound(SoundManager.instance.click);
            // Opening the skin panel dismisses the hand guide.
            HideHandGuide();
            TGAnalyzeEventHelp.AnalyzeEvent("skinshop", null);
        });
    }

    /// <summary>
    /// 协程延时隐藏
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayHideMask()
    {
        // Real time is used so the two-second wait runs even when Time.timeScale is 0; disabling
        // the panel stops the coroutine, and the next OnEnable starts a fresh one.
        yield return new WaitForSecondsRealtime(2);

        MaskGameObjectPanel.SetActive(false);
    }
    void OnEnable()
    {
       
        // Both popups start hidden on every show, so one left open when the panel was hidden does
        // not reappear.
        TrySkinUI.SetActive(false);
        GetInvincibleUI.SetActive(false);
        //只有第一次进去才显示点击下面进入游戏界面
       

        if (!GameDate.HasShowStartPanelGuide)
        {
            StartGuideGameObject.SetActive(true);
        }
        else
        {
            StartGuideGameObject.SetActive(false);
        }
        StartCoroutine(DelayHideMask());
        // Paired with the removal in OnDisable, so gold handlers do not pile up across shows.
        GameDate.CheckCurrentGold += RefreshGoldUI;
        //判断是否显示打分
        if (GameDate.CurrentLevel % 3 == 0 && IsFirstEnterStartPanel)
        {
            // IsFirstEnterStartPanel is still false on the first show of the run, so the prompt
            // can appear only from the second show on. For example, CurrentLevel 6 on a later show
            // opens it, level 7 does not, and level 0 also matches.
            CommitUI.Instance.ShowCommitUI();
        }


        RefreshUI();

        //标记是否第一次进入游戏界面
        IsFirstEnterStartPanel = true;
        TJADHelp.ShowDownBanner();
        // The guide is hidden first and then shown only once per app run, on the first show after
        // the start button has been clicked at least once. Example: a show with count 0 keeps it
        // hidden; click start (count 1), return, and it shows and sets IsFirstEnterGame; later
        // returns keep it hidden.
        HideHandGuide();

      //开始游戏第二次才进去才显示皮肤指引 到任务进入皮肤界面
        if (EnterGameCount >= 1 && (!IsFirstEnterGame))
        {
            IsFirstEnterGame = true;
            ShowHandGuide();
        }
       
    }

    void OnDisable()
    {
        GameDate.CheckCurrentGold -= RefreshGoldUI;
    }
    /// <summary>
    /// 刷新UI
    /// </summary>
    void RefreshUI()
    {
        // Runs on every show so all four views match GameDate; gold also updates live through the
        // CheckCurrentGold event.
        RefreshGoldUI();
        RefreshLevelUI();
        RefreshMusicUI();
        RefreshRedPoint();
    }

    void RefreshRedPoint()
    {
        //是否有皮肤可以解锁
        bool IsSkinUnLock = false;
        // The loop does not stop at the first hit. The red point shows when GetSkinLockState is
        // true for any skin index, and stays hidden when there are no skins.
        var skins = SkinsDate.Instance.SkinsDateObjects;
        for (int i = 0; i < skins.Length; i++)
        {
            if (GameDate.GetSkinLockState(i))
            {
                IsSkinUnLock = true;
            }
        }
        RedPoint.gameObject.SetActive(IsSkinUnLock);
    }
    /// <summary>
    /// 刷新金币UI
    /// </summary>
    void RefreshGoldUI()
    {
        GoldText.text = GameDate.CurrentGold.ToString();
    }
    void RefreshMusicUI()
    {
        // Applies the mixer levels as well as the sprite, so each show restores the saved sound
        // setting to the mixer, not only to the button.
        if (GameDate.GameMusic)
        {
            BtnMusic.GetComponent<Image>().sprite = MusicOnImage;

            SoundManager.instance.mainMixer.SetFloat("Music Volume", 0);
            SoundManager.instance.mainMixer.SetFloat("SFX Volume", 0);
        }
        else
        {
            BtnMusic.GetComponent<Image>().sprite = MusicOffImage;
            SoundManager.instance.mainMixer.SetFloat("SFX Volume", -80);
            SoundManager.instance.mainMixer.SetFloat("Music Volume", -80);
        }
    }
    /// <summary>
    /// 刷新关卡和赛制
    /// </summary>
    void RefreshLevelUI()
    {
        // All six objects are switched off first so that exactly one layout object and one mode
        // object end up active.
        LevelProgressState.SetActive(false);
        LevelGuideState.SetActive(false);
        LevelProgressStateBeginMode.SetActive(false);
        LevelProgressStateLevelPKMode.SetActive(false);
        LevelGuideStateLevelNotPassMode.SetActive(false);
        LevelGuideStateLevelPassMode.SetActive(false);
        // Levels 3 and up use the progress layout, and the PK or normal object depends on
        // PlayerPKMode alone; lower levels use the guide layout, picked by PlayerWinGame.
        if (GameDate.CurrentLevel >= 3)
        {
            LevelProgressState.SetActive(true);
            CurrentLevelProgressStateText.text = GameDate.CurrentLevel.ToString();
            NextLevelProgressStateText.text = (GameDate.CurrentLevel + 1).ToString();
            if (GameDate.PlayerWinGame)
            {
                if (GameDate.PlayerPKMode)
                {
                    //进入了PK  擂台赛状态
                    LevelProgressStateLevelPKMode.SetActive(true);
                }
                else
                {
                    //进入了普通状态
                    LevelProgressStateBeginMode.SetActive(true);
                 
                }
            }
            else
            {
                if (GameDate.PlayerPKMode)
                {
                    //进入了PK  擂台赛状态
                    LevelProgressStateLevelPKMode.SetActive(true);
                }
                else
                {
                    //进入了普通状态
                    LevelProgressStateBeginMode.SetActive(true);
                }
            }
        }
        else
        {
            // Example: CurrentLevel 2 with PlayerWinGame false shows the guide layout reading 2
            // and 3, with the not-passed object.
            LevelGuideState.SetActive(true);
            CurrentLevelGuideStateText.text = GameDate.CurrentLevel.ToString();
            NextLevelGuideState.text = (GameDate.CurrentLevel + 1).ToString();

            if (GameDate.PlayerWinGame)
            {
                LevelGuideStateLevelPassMode.SetActive(true);
            }
            else
            {
                LevelGuideStateLevelNotPassMode.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
       
    }

    //显示手指的指引到皮肤界面
    void ShowHandGuide()
    {
        HandGuideGameObject.SetActive(true);
    }

    //隐藏指引
    void HideHandGuide()
    {
        HandGuideGameObject.SetActive(false);
    }
}
