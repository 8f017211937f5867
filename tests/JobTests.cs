/*
 * Drives the game end to end: each test starts a level, plays it through command strings handed to
 * Do, such as click, press, release, type, key, load and wait, and then checks scene objects,
 * GameDate and PlayerPrefs values, and the records the SDK stubs keep in ADS.Api.Shown and
 * GSA.Api.Sent. A short wait after an SDK call lets PhoneSide's answer, which comes a frame later,
 * reach its callbacks. Statics such as GameManager.instance and the stubs' lists outlive a single
 * command, so counts are taken against a starting value or read from the end of a list.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test a job of shared/JOBS.md, run through play's scenes and commands.
/// </summary>
public class JobTests : World
{
    [Fact]
    public void Job01_LoadingOpensTheStartPanelOverTheLevel()
    {
        Host.Start();
        Assert.False(Shows("StartPanel"));
        Do("wait 0.5");
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        Assert.True(Shows("StartPanel"));
        Assert.True(Shows("UI"));
    }

    [Fact]
    public void Job02_StartPanelShowsGoldLevelHintsAndBanner()
    {
        Start();
        Assert.Equal("0", Find<Text>("GoldText").text);
        Assert.True(Shows("LevelGuideState") && Shows("NotPassMode"));
        Assert.Equal("2", Find<Text>("NextLevel").text);
        Assert.True(Shows("RedPoint"));
        Assert.True(Shows("StartGuide"));
        Assert.False(Shows("HandGuide"));
        Assert.True(VELMENEX.ADS.Api.BannerShown);
        // Place values are bit flags: BOTTOM | CENTER is 80 | 17 = 81, so only a banner placed
        // with both bits matches.
        Assert.Equal(VELMENEX.ADS.Place.BOTTOM | VELMENEX.ADS.Place.CENTER, VELMENEX.ADS.Api.BannerPlace);
        // No Do runs between the set and the check, so GoldText must change in the same call,
        // without a frame passing.
        GameDate.CurrentGold = 40;
        Assert.Equal("40", Find<Text>("GoldText").text);
    }

    [Fact]
    public void Job03_MusicSwitchIsSavedAndAppliedOnTheNextLevel()
    {
        Start();
        Do("click BtnMusic");
        Assert.False(GameDate.GameMusic);
        Assert.Equal("MusicOff", Find<Image>("BtnMusic").sprite.name);
        SoundManager.instance.mainMixer.GetFloat("Music Volume", out float music);
        SoundManager.instance.mainMixer.GetFloat("SFX Volume", out float sfx);
        // -80 is the floor of a Unity audio mixer's decibel range, so both groups are silenced,
        // not just the music.
        Assert.Equal(-80f, music);
        Assert.Equal(-80f, sfx);

        // The second Start must still read the saved switch and begin the level muted; one more
        // click brings SFX back to 0 dB.
        Start();
        SoundManager.instance.mainMixer.GetFloat("Music Volume", out music);
        Assert.Equal(-80f, music);
        Do("click BtnMusic");
        SoundManager.instance.mainMixer.GetFloat("SFX Volume", out sfx);
        Assert.Equal(0f, sfx);
    }

    [Fact]
    public void Job04_StartOfferMatchingCountdownPlay()
    {
        Start();
        Do("click BtnStartGame");
        Assert.True(Shows("TrySkinUI") ^ Shows("GetInvincibleUI"));
        Do("click BtnSkip");
        Assert.True(Shows("MatchPanel"));
        Assert.True(GameDate.HasShowStartPanelGuide);
        // Timeline after the skip: game panel by 2.1 s, Pause by 6.1 s, and Gameplay again by 6.4
        // s.
        Do("wait 2.1");
        Assert.True(Shows("GamePanel"));
        Do("wait 4");
        Assert.Equal(GameManager.GameState.Pause, GameManager.instance.gameState);
        Do("wait 0.3");
        Assert.Equal(GameManager.GameState.Gameplay, GameManager.instance.gameState);
    }

    [Fact]
    public void Job05_RaceHoldToRunOnePathEachMarkersMove()
    {
        Start();
        Assert.Equal(new[] { -2f, 0f, 2f }, GameManager.instance.players.Select(p => p.transform.position.x).OrderBy(x => x));
        Assert.Equal(-2f, Player.transform.position.x);
        StartRace();
        Do("press BtnRun", "wait 1.5");
        float held = Player.CharaterProgress;
        Assert.True(held > 0.05f);
        Transform marker = Find<Transform>("ProgressBar").GetChild(0);
        // The marker's x is progress times 500, checked to one decimal place: progress 0.1234 must
        // put it at 61.7.
        Assert.Equal(Player.CharaterProgress * 500f, marker.localPosition.x, 1);
        Do("release BtnRun", "wait 3");
        float released = Player.CharaterProgress;
        // Three seconds after release the player must have stopped: one more second may not change
        // progress once both values are rounded to 3 decimals.
        Do("wait 1");
        Assert.Equal(released, Player.CharaterProgress, 3);
        Assert.All(Rivals, r => Assert.True(r.CharaterProgress > 0));
    }

    [Fact]
    public void Job06_ObstaclesMoveAndStopAtGameOver()
    {
        Start();
        string[] moving = { "ObsMove", "MyRotateSelf", "Rotate", "Rotating", "Pendulum", "TweenRotate", "TweenPosition", "TweenRewindLoop" };
        var before = moving.Select(n => Pose(n)).ToArray();
        Animator spikes = Find<Animator>("Spikes");
        bool active = spikes.GetBool("Active");
        // A fresh MyRotateSelf spinning on X with Multiple 120 must, after 1.5 s, face backwards:
        // forward.z below -0.9 means more than about 154 degrees from its starting +z.
        MyRotateSelf flip = new GameObject("Flip").AddComponent<MyRotateSelf>();
        flip.Direction_X = true;
        flip.Multiple = 120;
        flip.MoveForward = true;
        Do("wait 1.5");
        Assert.NotEqual(active, spikes.GetBool("Active"));
        Assert.True(flip.transform.forward.z < -0.9f, "X spin stopped at " + flip.transform.forward);
        Do("wait 2");
        Assert.Equal("state 0", Find<Animator>("HammerTriger").playing);
        var after = moving.Select(n => Pose(n)).ToArray();
        for (int i = 0; i < moving.Length; i++) Assert.True(before[i] != after[i], moving[i] + " did not move");
        Assert.Equal("Action@0.5", Find<Transform>("AnimationTime").GetComponentInChildren<Animator>().playing);
        Assert.Equal(0.2f, Find<Renderer>("testalpha").material.color.a);

        StartRace();
        // After ResetGameDate the five obstacles listed must hold still for a second; the three
        // tween names are left out of this check.
        GameManager.instance.ResetGameDate();
        string[] stopping = { "ObsMove", "MyRotateSelf", "Rotate", "Rotating", "Pendulum" };
        before = stopping.Select(n => Pose(n)).ToArray();
        Do("wait 1");
        Assert.Equal(before, stopping.Select(n => Pose(n)).ToArray());
    }

    /// <summary>
    /// Joins position and Euler angles into one string, so poses compare by plain string equality
    /// at the precision Vector3's text shows.
    /// </summary>
    static string Pose(string name)
    {
        Transform t = Find<Transform>(name);
        return t.position + " " + t.eulerAngles;
    }

    [Fact]
    public void Job07_WinRematchWinAndNextLevel()
    {
        Start();
        StartRace();
        RunToGameOver();
        Assert.True(GameManager.instance.playerWon);
        Assert.True(GameDate.PlayerPKMode);
        Assert.True(Shows("Firework1"));
        Assert.Contains("win", SoundManager.instance.SFX.played);
        Assert.Contains("LevelFinish level1", VELMENEX.GSA.Api.Sent);
        string rival = GameDate.CurrentPKEmenyName;
        Assert.Contains(rival, GameManager.instance.EnemyList.Select(e => e.name));
        Assert.Equal("100", Find<Text>("GoldText").text);
        Do("click BtnDouble", "wait 0.1");
        Assert.Equal(100 * GameManager.CoinMultiple, GameDate.CurrentGold);
        Do("click BtnContinue", "wait 1");

        // The beaten rival is kept for the rematch: the next race has two runners, the player and
        // that same rival.
        Assert.Equal(2, GameManager.instance.PlayerAndEmenyList.Count);
        Assert.Equal(rival, GameManager.instance.EnemyList[0].name);
        Assert.True(Shows("PassMode"));
        StartRace();
        RunToGameOver();
        Assert.True(GameManager.instance.playerWon);
        Assert.Equal(2, GameDate.CurrentLevel);
        Assert.False(GameDate.PlayerPKMode);
        Do("click BtnContinue", "wait 1");
        Assert.Equal("2", SceneManager.GetActiveScene().name);
        Assert.Equal(200 + 100, GameDate.CurrentGold);
    }

    [Fact]
    public void Job08_BonusCrowdRunsAndLosesMembers()
    {
        Start();
        Do("load Bonus", "click BtnStartGame", "click BtnSkip", "wait 6.5");
        var crowd = BonusCharacterController.instance;
        Assert.Equal(20, crowd.bonusCharacters.Count);
        Assert.Equal(20, crowd.targetGroup.m_Targets.Count);
        Assert.Equal(20, crowd.bonusCharacters.Select(b => b.GetComponent<CharacterController>().offset).Distinct().Count());
        Do("press BtnRun", "wait 12");
        // After 12 s of running some but not all members must be lost, and each loss must also
        // drop the member from targetGroup so the two counts stay equal.
        Assert.InRange(crowd.bonusCharacters.Count, 1, 19);
        Assert.Equal(crowd.bonusCharacters.Count, crowd.targetGroup.m_Targets.Count);
        Assert.All(crowd.bonusCharacters, b => Assert.True(b.GetComponent<CharacterController>().CharaterProgress > 0.5f));
    }

    [Fact]
    public void Job09_SkinShopBuyUnlockChooseAndBack()
    {
        Start();
        Do("click BtnSkin");
        Assert.True(Shows("SkinPanel"));
        Assert.Equal(new[] { "Blue", "Green", "Purple", "Red", "Yellow" }, Object.FindObjectsOfType<SkinItem>().Select(i => i.UnlockSkinImage.sprite.name));
        // Ordinal order puts the digit prices before the two Chinese labels, since digits have
        // lower code points than CJK characters.
        Assert.Equal(new[] { "200", "300", "免费解锁", "免费解锁" }, Object.FindObjectsOfType<Text>().Where(t => t.name == "Price").Select(t => t.text).OrderBy(t => t, System.StringComparer.Ordinal));
        Do("click BtnGetSkin 1");
        Assert.Contains("ShowToast = 金币不足", Log.ToString());
        Assert.True(GameDate.GetSkinLockState(1));

        GameDate.CurrentGold = 250;
        Assert.Equal("250", Find<Text>("GoldText").text);
        Do("click BtnGetSkin 1");
        Assert.False(GameDate.GetSkinLockState(1));
        // Skin 1 costs 200: 250 - 200 leaves 50, and buying also selects it and dresses the player
        // in its material.
        Assert.Equal(50, GameDate.CurrentGold);
        Assert.Equal(1, GameDate.CurrentChooseSkinID);
        Assert.Equal("GreenMaterial", Player.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);

        // The wait leaves room for any answer PhoneSide sends a frame later before skin 2 is
        // checked.
        Do("click BtnGetSkin 1", "wait 0.1");
        Assert.False(GameDate.GetSkinLockState(2));
        Do("click BtnChooseSkin 1");
        Assert.Equal(0, GameDate.CurrentChooseSkinID);
        Assert.Equal("BlueMaterial", Find<Transform>("SkinPlayerModel").GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);
        Do("click BtnBack");
        Assert.True(Shows("StartPanel"));
        Assert.False(Shows("SkinPanel"));
    }

    [Fact]
    public void Job10_NamesSaveRevertAndRandom()
    {
        Start();
        Do("type PlayerName 跑者");
        Assert.Equal("跑者", PlayerPrefs.GetString("PlayerName"));
        // The refused name leaves the field at the name saved one step earlier.
        Do("type NameInput 大笨蛋", "click BtnSubmit");
        Assert.Equal("跑者", Find<InputField>("NameInput").text);
        Do("type NameInput 新名字", "click BtnSubmit");
        Assert.Equal("新名字", NameCreater.GetPlayerName());
        string[] names = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Names.txt"));
        Do("click BtnRandom");
        Assert.Contains(NameCreater.GetPlayerName(), names);
        // The interstitial comes only on the second random-name click, matching the count of 2
        // that Job13 reads as the default.
        Assert.DoesNotContain("interstitial", VELMENEX.ADS.Api.Shown);
        Do("click BtnRandom");
        Assert.Contains("interstitial", VELMENEX.ADS.Api.Shown);
        Assert.All(Rivals, r => Assert.Contains(r.name, names));
    }

    [Fact]
    public void Job11_GiftAndRatingWindowsOpen()
    {
        Start();
        Do("click BtnGift");
        Assert.True(Shows("GiftWindow"));
        Do("click BtnClose");
        Assert.False(Shows("GiftWindow"));
        CommitUI.Instance.ShowCommitUI();
        Assert.True(Shows("CommitWindow"));
    }

    [Fact]
    public void Job12_AdsBannerEverMinuteAndRewardedResults()
    {
        Start();
        int banners = VELMENEX.ADS.Api.Shown.Count(s => s == "banner");
        // 120 s must add exactly two banners, one per minute.
        Do("wait 120");
        Assert.Equal(banners + 2, VELMENEX.ADS.Api.Shown.Count(s => s == "banner"));

        bool? result = null;
        // The default reward answer sends Reward then Close a frame later through PhoneSide, so
        // result is set only after the wait.
        TJADHelp.ShowIncent(ok => result = ok);
        Do("wait 0.1");
        Assert.True(result);
        Assert.Equal("rewarded video+interstitial", VELMENEX.ADS.Api.Shown.Last());
    }

    [Fact]
    public void Job13_OnlineConfigOverridesTheDefaults()
    {
        // The online value is itself JSON held as a string, so its quotes are escaped twice; only
        // the two keys it names change, and the random-name count keeps its default of 2.
        OnlineParams("[{\"key\":\"insertADParam\",\"value\":\"{\\\"waterpark\\\":[{\\\"FinishGameShowInsertAdFrequency\\\":\\\"5\\\",\\\"XiaoMiShowNormalCDTime\\\":\\\"10\\\"}]}\"}]");
        Start();
        Assert.Equal(5, ClodeMessageInit.Instance.GetFinishGameShowInsertAdFrequency());
        Assert.Equal(10, ClodeMessageInit.GetXiaoMiShowNormalCDTime());
        Assert.Equal(2, ClodeMessageInit.Instance.GetShowNormalAfterClickRandNameCount());
        Assert.False(ClodeMessageInit.Instance.UsesLocalConfig);
    }

    [Fact]
    public void Job14_PhoneMessagesReachTheRegisteredCallbacks()
    {
        Start();
        var cbi = new CallbackInfo();
        int rewards = 0;
        string param = null;
        cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () => rewards++);
        cbi.Add<string>(VELMENEX.DevKit.EventType.结束, p => param = p);
        string key = VELMENEX.CallbackManager.Set(cbi);
        GameObject manager = GameObject.Find("CallbackManager");
        // Messages read as key|event|parameter: Reward reaches 发放奖励, Complete reaches 结束 with
        // parameter 7, and the unknown key must be dropped without an exception.
        manager.SendMessage("ExternCallback", key + "|Reward|");
        manager.SendMessage("ExternCallback", key + "|Complete|7");
        manager.SendMessage("ExternCallback", "unknown|Reward|");
        Assert.Equal(1, rewards);
        Assert.Equal("7", param);
    }

    [Fact]
    public void Job15_WrappersForAnalyticsAppAndBilling()
    {
        Start();
        TGAnalyzeEventHelp.AnalyzeEventBegin("shop");
        TGAnalyzeEventHelp.AnalyzeEventEnd("shop");
        TJSDK.Instance.AnalyzeFinishLevel("level3");
        // Skip(Count - 3) keeps only the last three events, since Sent keeps growing across tests.
        Assert.Equal(new[] { "EventBegin shop", "EventEnd shop", "LevelFinish level3" }, VELMENEX.GSA.Api.Sent.Skip(VELMENEX.GSA.Api.Sent.Count - 3));

        // testPrice replaces the product's price before purchase, so 6 becomes 0.01; the IAP stub
        // answers Failure, which reaches the 失败 callback a frame later.
        TJCfg.testPrice = 0.01f;
        var pay = new TJIap.Param();
        pay.product.price = 6;
        bool failed = false;
        pay.cbi.Add(VELMENEX.DevKit.EventType.失败, () => failed = true);
        TJIap.Purchase(pay);
        Do("wait 0.1");
        Assert.Equal(0.01f, pay.product.price);
        Assert.True(failed);

        Assert.True(TJCfgHelp.TJCfgCanShowAD());
        // Pay is off with the default empty channel and turns on once the channel is set to the
        // value below.
        Assert.False(TJCfgHelp.TJCfgCanShowPay());
        VELMENEX.APP.Api.channel = "huawei";
        Assert.True(TJCfgHelp.TJCfgCanShowPay());
        TJSDK.Instance.ShowToast("hello");
        Assert.Contains("ShowToast = hello", Log.ToString());
        TJApp.Quit();
        Assert.True(Host.Finished);
    }

    [Fact]
    public void Job16_CrossPromotionShowsTheLeastShownEntryAndShakes()
    {
        // Two entries, a with promoValue 2 and b with 1: a shows first, each click moves to the
        // other, so a comes back after b.
        OnlineParams("[{\"key\":\"ChannelPromo\",\"value\":[{\"id\":\"a\",\"promoPackageName\":\"pkg.a\",\"promoValue\":\"2\"},{\"id\":\"b\",\"promoPackageName\":\"pkg.b\",\"promoValue\":\"1\"}]}]");
        Start();
        Text label = Find<Text>("PromoItem");
        Assert.Equal("pkg.a", label.text);
        Do("click PromoItem");
        Assert.Equal("pkg.b", label.text);
        Do("click PromoItem");
        Assert.Equal("pkg.a", label.text);
        float widest = 0;
        // 125 waits of 0.02 s, one Time.frameStep each, cover 2.5 s; the icon must tilt past 10
        // degrees at some frame.
        for (int i = 0; i < 125; i++)
        {
            Do("wait 0.02");
            widest = Mathf.Max(widest, Find<Transform>("ChannelPromo1").localEulerAngles.z);
        }
        Assert.True(widest > 10);
        Assert.False(Shows("ChannelPromo_oppo"));
    }

    [Fact]
    public void Job17_DownloadsAreCachedOnDisk()
    {
        Start();
        string png = Path.GetTempFileName();
        File.WriteAllBytes(png, new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 64, 0, 0, 0, 32, 8, 6, 0, 0, 0 });
        string url = new System.Uri(png).AbsoluteUri;
        string cached = null;
        FileCache.Get(url, (string path) => cached = path);
        // The first Get copies the file into SaveFolder's FileCache; deleting the source
        // afterwards proves the Sprite Get is served from that cache.
        UntilDownloaded(() => cached != null);
        Assert.StartsWith(Path.Combine(SaveFolder, "FileCache"), cached);
        File.Delete(png);
        Sprite sprite = null;
        FileCache.Get(url, (Sprite s) => sprite = s);
        Assert.Equal(64, sprite.texture.width);
        Assert.Equal(32, sprite.rect.height);
    }

    [Fact]
    public void Job18_ExternalCommandsCollectOutputAndErrors()
    {
        // Runs without Start, as CMD needs no scene; the sync run is still given 100 ms before its
        // output list is read, with stdout and stderr lines told apart by the error flag.
        var args = new CMD.Args { sync = true };
        CMD.Run(new ProcessStartInfo("sh", "-c \"echo out; echo err 1>&2\""), args);
        System.Threading.Thread.Sleep(100);
        Assert.Contains(args.outputs, o => o.data == "out" && !o.error);
        Assert.Contains(args.outputs, o => o.data == "err" && o.error);

        var done = new System.Threading.ManualResetEventSlim();
        var async = new CMD.Args { callback = done.Set };
        CMD cmd = CMD.Run(new ProcessStartInfo("sh", "-c \"echo later\""), async);
        Assert.True(done.Wait(5000));
        Assert.False(cmd.running);

        done.Reset();
        // A 30 s sleep is stopped after 200 ms; Stop must still fire the callback within 5 s.
        cmd = CMD.Run(new ProcessStartInfo("sleep", "30"), async);
        System.Threading.Thread.Sleep(200);
        CMD.Stop(cmd);
        Assert.True(done.Wait(5000));
    }

    [Fact]
    public void Job19_EscapeQuitsVibrationLogsReyunStays()
    {
        Start();
        Assert.True(Shows("reyun"));
        // The reyun object stays shown but nothing is logged under its package, and vibration is
        // logged as 震动:100 without anything logged under com.unity3d.player.
        Assert.DoesNotContain("tj.sdk.reyun", Log.ToString());
        VibratorManage.Instance.Vibrate(100);
        Assert.Contains("震动:100", Log.ToString());
        Assert.DoesNotContain("com.unity3d.player", Log.ToString());
        Do("key Escape");
        Assert.True(Host.Finished);
    }

    [Fact]
    public void Job20_LevelLoaderCyclesScenesAfterTheFade()
    {
        Start();
        // Setting playerLevel in PlayerPrefs changes GameDate.CurrentLevel at once, so GameDate
        // reads it from the prefs.
        PlayerPrefs.SetInt("playerLevel", 12);
        Assert.Equal(12, GameDate.CurrentLevel);
        LevelLoader.instance.LoadGame();
        Assert.True(Find<Animator>("LevelLoader").GetBool("Load"));
        // The fade delays the switch: still scene "1" at 0.4 s and build index 1 by 0.6 s, so the
        // load lands in between.
        Do("wait 0.4");
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        Do("wait 0.2");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        LevelLoader.instance.selectedLevelID = 7;
        LevelLoader.instance.PlaySelectedLevel();
        Do("wait 0.6");
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Job21_CameraAndEffectHelpers()
    {
        Start();
        StartRace();
        Do("press BtnRun", "wait 2");
        Vector3 p = Player.transform.position;
        CameraFollow follow = Object.FindObjectOfType<CameraFollow>();
        // The follow camera sits 6 above and 8 behind the player: a player at (-2, 0, 15) puts it
        // at (-2, 6, 7).
        Assert.Equal(new Vector3(p.x, 6, p.z - 8), follow.transform.position);
        // Compared as text so the helper's z matches at printed precision, with x and y held at 0.
        Assert.Equal(new Vector3(0, 0, p.z).ToString(), Object.FindObjectOfType<CamerFollowHelp>().transform.position.ToString());
        Transform label = Player.transform.Find("NameLabel");
        Vector3 toCamera = (Camera.main.transform.position - label.position).normalized;
        // A dot product above 0.99 means the label faces the camera within about 8 degrees.
        Assert.True(Vector3.Dot(label.forward, toCamera) > 0.99f);

        Player.anim.gameObject.SendMessage("PlaySoundFromArray", 1);
        Assert.Equal("step2", Player.anim.GetComponent<AudioSource>().played.Last());
    }
}
