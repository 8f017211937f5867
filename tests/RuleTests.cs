/*
 * Checks the game's rules end to end, one scenario per test, grouped by area: loading, the start
 * panel, offers, the race, skins, names, ads, online config, callbacks, promotion, downloads and
 * the level loader. Each test calls Start with an optional level, then drives clicks, keys and
 * time through scripted steps. It then asserts on shared static state such as GameDate,
 * GameManager.instance and the VELMENEX Api records. Several tests set static state before Start,
 * so the order of setup and Start is part of each scenario. Drop and Hit stand in for real
 * collisions by placing trigger boxes on a runner.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths the jobs rest on, grouped by part.
/// </summary>
public class RuleTests : World
{
    /// <summary>
    /// Drops a trigger on a runner, as an obstacle or trigger sweeping into it would.
    /// </summary>
    static GameObject Drop(Component at, string tag = "Obstacle")
    {
        // The default tag makes the box count as an obstacle to the runner it lands on; callers
        // pass "Finish" or "Untagged" when they attach their own trigger component instead.
        var go = new GameObject("Dropped") { tag = tag, layer = Scenes.ObstacleLayer };
        // A unit box centred 0.75 above the runner's pivot spans 0.25 to 1.25 above it, so it
        // overlaps the body rather than the ground.
        go.transform.position = at.transform.position + new Vector3(0, 0.75f, 0);
        // As a trigger, the box raises enter events without pushing the runner.
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// Makes exactly one collision: the rock stays for one short step and is then destroyed, so it
    /// cannot hit again later. The second step lets Unity's deferred Destroy complete before the
    /// caller continues.
    /// </summary>
    static void Hit(Component runner)
    {
        GameObject rock = Drop(runner);
        Do("wait 0.02");
        Object.Destroy(rock);
        Do("wait 0.02");
    }

    // ---- loading and start panel ----

    [Fact]
    public void FromLevel39TheLoadingSceneOpensARandomLevel5To29()
    {
        // Level 40 lies past 39, and the loaded scene's name, read as a number, must fall between
        // 5 and 29 inclusive.
        Start(40);
        Assert.InRange(int.Parse(SceneManager.GetActiveScene().name), 5, 29);
    }

    [Fact]
    public void StartPanelUsesTheProgressLayoutFromLevel3()
    {
        Start(3);
        Assert.True(Shows("LevelProgressState") && Shows("BeginMode") && !Shows("LevelGuideState"));
        // The next-level label shows the current level plus one: 3 gives "4".
        Assert.Equal("4", Find<Text>("NextLevel").text);
        // PK mode is switched on after the panel is built, so it only appears once the skin panel
        // round trip rebuilds the start panel.
        GameDate.PlayerPKMode = true;
        Do("click BtnSkin", "click BtnBack");
        Assert.True(Shows("PKMode") && !Shows("BeginMode"));
    }

    [Fact]
    public void RatingWindowOnEveryThirdLevelOnlyAfterTheFirstVisit()
    {
        // Level 3 is a multiple of three, but the rating window stays hidden on first arrival and
        // only appears after returning from the skin panel.
        Start(3);
        Assert.False(Shows("CommitWindow"));
        Do("click BtnSkin", "click BtnBack");
        Assert.True(Shows("CommitWindow"));
        // Level 4 is not a multiple of three, so the same round trip must not reopen the window.
        GameDate.CurrentLevel = 4;
        Do("click BtnClose", "click BtnSkin", "click BtnBack");
        Assert.False(Shows("CommitWindow"));
    }

    [Fact]
    public void HandHintShowsOnceAfterTheFirstStartPress()
    {
        Start();
        // The first start press shows no start guide; the hand hint appears on the next return to
        // the start panel and is gone after the following one.
        Do("click BtnStartGame");
        Assert.False(Shows("StartGuide"));
        Do("click BtnSkin", "click BtnBack");
        Assert.True(Shows("HandGuide"));
        Do("click BtnSkin");
        Assert.True(Shows("SkinPanel"));
        Do("click BtnBack");
        Assert.False(Shows("HandGuide"));
    }

    // ---- offers, matching, game over ----

    static void OfferShown(string offer)
    {
        // Presses start up to 20 times until the named offer panel is visible; the bound stops the
        // loop, and the assert then fails if the offer never came.
        for (int i = 0; i < 20 && !Shows(offer); i++) Do("click BtnStartGame");
        Assert.True(Shows(offer));
    }

    [Fact]
    public void TrialSkinOfferTakenByAdDressesThePlayerForOneRace()
    {
        Start();
        OfferShown("TrySkinUI");
        // The offered skin is read from its icon sprite: a sprite named XIcon names skin X.
        string offered = Find<Image>("SkinImage").sprite.name.Replace("Icon", "");
        // Set in advance so the test can see the match clear it after 2.1 seconds.
        GameDate.PlayerWinGame = true;
        Do("click BtnAccept", "wait 0.1");
        Assert.True(GameDate.PlayerTrySkinState);
        // The trial skin ID indexes the skin table, and that entry must be the skin that was
        // offered.
        Assert.Equal(offered, ((CharacterInfo)SkinsDate.Instance.SkinsDateObjects[GameDate.PlayerTrySkinStateSkinID]).name);
        // The player's mesh must use the material named after the skin plus "Material".
        Assert.Equal(offered + "Material", Player.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);
        Assert.True(Shows("MatchPanel"));
        Do("wait 2.1");
        Assert.False(GameDate.PlayerWinGame);
        // Ending the game ends the trial skin.
        GameManager.instance.StartGameOver();
        Assert.False(GameDate.PlayerTrySkinState);
    }

    [Fact]
    public void OfferWithoutAnAdGrantsNothing()
    {
        // With the ad stub answering NoAds, accepting logs a toast, grants no invulnerability,
        // leaves the offer open and does not start the match.
        VELMENEX.ADS.Api.RewardAnswer = VELMENEX.EventType.NoAds;
        Start();
        OfferShown("GetInvincibleUI");
        Do("click BtnAccept", "wait 0.1");
        Assert.Contains("ShowToast = 暂无广告，请稍后再试", Log.ToString());
        Assert.False(GameManager.instance.MainPlayers.GetComponent<PlayerInput>().invulnerability);
        Assert.True(Shows("GetInvincibleUI"));
        Assert.False(Shows("MatchPanel"));
    }

    [Fact]
    public void InvincibilityBlinksAtTheFirstHitThenEnds()
    {
        Start();
        OfferShown("GetInvincibleUI");
        Do("click BtnAccept", "wait 0.1");
        PlayerInput input = GameManager.instance.MainPlayers.GetComponent<PlayerInput>();
        // The first wait covers the match panel, the second runs the race into its protected
        // phase.
        Assert.True(input.invulnerability && Shows("ProtectMask"));
        Do("wait 2.1", "wait 4.3");
        // A hit while protected must not knock the player down, since the animator stays enabled,
        // and the shield mask hides about 0.26 seconds later.
        Hit(Player);
        Assert.True(Player.anim.enabled);
        Do("wait 0.26");
        Assert.False(Shows("ProtectMask"));
        // After 4.1 more seconds protection has ended, so the next hit knocks the player down and
        // logs a vibration entry.
        Do("wait 4.1");
        Assert.False(input.invulnerability);
        Hit(Player);
        Assert.False(Player.anim.enabled);
        Assert.Contains("震动:100", Log.ToString());
    }

    [Fact]
    public void LostRacesKeepTheLevelCountLostRematchesAndShowAnInterstitialEverySecondGame()
    {
        // PK mode with a named rival at level 13; the first loss counts one lost rematch and shows
        // the lose screen without the double button, no gold and no interstitial.
        GameDate.PlayerPKMode = true;
        GameDate.CurrentPKEmenyName = "老对手";
        Start(13);
        Assert.Equal("老对手", Rivals.Single().name);
        StartRace();
        RivalFinishes();
        Assert.False(GameManager.instance.playerWon);
        Assert.Contains("lost", SoundManager.instance.SFX.played);
        Assert.Contains("LevelFail level13", VELMENEX.GSA.Api.Sent);
        Assert.Equal(1, GameDate.PlayerPKModeCount);
        Assert.True(Shows("Lose") && !Shows("BtnDouble"));
        Assert.Equal("0", Find<Text>("GoldText").text);
        Assert.DoesNotContain("interstitial", VELMENEX.ADS.Api.Shown);

        // Continuing reloads the same level 13 with a different rival; the second loss raises the
        // count to 2 and is the first to show an interstitial.
        Do("click BtnContinue", "wait 1");
        Assert.Equal("13", SceneManager.GetActiveScene().name);
        Assert.NotEqual("老对手", Rivals.Single().name);
        StartRace();
        RivalFinishes();
        Assert.Equal(2, GameDate.PlayerPKModeCount);
        Assert.Contains("interstitial", VELMENEX.ADS.Api.Shown);
        Assert.Equal(0, GameDate.CurrentGold);
    }

    /// <summary>
    /// The finish line reaches the rival where it runs, and the result follows.
    /// </summary>
    static void RivalFinishes()
    {
        // The finish trigger is placed on the first rival wherever it is running, and after 3.1
        // seconds the game-over panel must be up.
        Drop(Rivals[0], "Finish").AddComponent<Finish>();
        Do("wait 3.1");
        Assert.True(Shows("GameOverPanel"));
    }

    [Fact]
    public void FinishRankingDecidesTheWinner()
    {
        Start();
        GameObject[] rivals = GameManager.instance.EnemyList.ToArray();
        // In normal mode, arriving second behind one rival still counts as a win for the player.
        GameManager.instance.PlayerArrived(rivals[0]);
        GameManager.instance.PlayerArrived(GameManager.instance.MainPlayers);
        Assert.True(GameManager.instance.playerWon);

        Start();
        GameManager.instance.PlayerArrived(GameManager.instance.EnemyList[0]);
        // Two rivals arriving before the player is a loss.
        GameManager.instance.PlayerArrived(GameManager.instance.EnemyList[1]);
        Assert.False(GameManager.instance.playerWon);

        // In PK mode a single rival arriving first makes the player lose.
        GameDate.PlayerPKMode = true;
        Start();
        GameManager.instance.PlayerArrived(GameManager.instance.EnemyList[0]);
        GameManager.instance.PlayerArrived(GameManager.instance.MainPlayers);
        Assert.False(GameManager.instance.playerWon);
    }

    // ---- race ----

    [Fact]
    public void EditorKeysStartPlayAndRun()
    {
        Start();
        // S starts gameplay; holding A runs the player more than 0.03 of the track in one second.
        Do("key S");
        Assert.Equal(GameManager.GameState.Gameplay, GameManager.instance.gameState);
        Do("hold A", "wait 1");
        Assert.True(Player.CharaterProgress > 0.03f);
        // After A is released and 3 seconds pass, progress must hold still, compared to three
        // decimals over one more second.
        Do("up A", "wait 3");
        float stopped = Player.CharaterProgress;
        Do("wait 1");
        Assert.Equal(stopped, Player.CharaterProgress, 3);
    }

    [Fact]
    public void RivalSightAndSpeedFollowTheLevel()
    {
        Start(2);
        Assert.All(Rivals, r => Assert.Equal(2f, r.maxSpeed));
        // Level 2 rivals cap speed at 2 and see 0.01 ahead; level 9 rivals cap between 4 and 5 and
        // see 0.6. Field reads the private value.
        Assert.Equal(0.01f, Field(Rivals[0].GetComponent<AIInput>(), "sightDistance"));
        Start(9);
        Assert.All(Rivals, r => Assert.InRange(r.maxSpeed, 4f, 5f));
        Assert.Equal(0.6f, Field(Rivals[0].GetComponent<AIInput>(), "sightDistance"));
    }

    [Fact]
    public void RivalStopsBeforeAnObstacleOnlyWhenItCanSeeIt()
    {
        foreach (int level in new[] { 9, 8 })
        {
            Start(level);
            StartRace();
            Do("wait 2");
            CharacterController rival = Rivals[0];
            GameObject rock = Drop(rival);
            // The rock is moved 1.3 units ahead of the rival, along its facing.
            rock.transform.position += rival.transform.forward * 1.3f;
            Do("wait 0.02");
            // The rival must stand still (speed exactly 0) at level 9 and keep moving at level 8,
            // so the expected stop is level > 8.
            Assert.Equal(level > 8, (float)Field(rival, "speed") == 0f);
        }
    }

    [Fact]
    public void RivalWidensItsSightAfterEightFalls()
    {
        Start(9);
        StartRace();
        AIInput ai = Rivals[0].GetComponent<AIInput>();
        // Seven falls raise DeathCount to 7; the eighth resets it to 0 and changes the sight
        // distance from 0.6.
        for (int i = 0; i < 7; i++) Hit(ai);
        Assert.Equal(7, ai.DeathCount);
        Hit(ai);
        Assert.Equal(0, ai.DeathCount);
        Assert.NotEqual(0.6f, Field(ai, "sightDistance"));
    }

    [Fact]
    public void PlayerRevivesAtTheLastCheckpointBehindAndTheCameraFollowsBack()
    {
        Start();
        StartRace();
        // A 0.6 second press leaves the player between z 0.5 and 5, before any checkpoint.
        Do("press BtnRun", "wait 0.6", "release BtnRun", "wait 0.5");
        Assert.InRange(Player.transform.position.z, 0.5f, 5f);
        float fell = Player.transform.position.z;
        Hit(Player);
        // While down, the camera follows the death marker instead of the player.
        Assert.Equal("DeathGameObject", CameraController.instance.GetTarget().name);
        Do("wait 2.5");
        // With no checkpoint behind, the player revives where it fell, matched to one decimal.
        Assert.Equal(fell, Player.transform.position.z, 1);

        Do("press BtnRun");
        // Runs in 0.1 second steps, at most 100, until the player passes z 6.
        for (int i = 0; i < 100 && Player.transform.position.z < 6; i++) Do("wait 0.1");
        Do("release BtnRun", "wait 1");
        Assert.InRange(Player.transform.position.z, 6f, 9f);
        Hit(Player);
        Do("wait 2.1");
        // Falling between z 6 and 9 revives the player at the checkpoint at z 5, and 4 seconds
        // later the camera is back on the anchor with the "Back" virtual camera live.
        Assert.Equal(5f, Player.transform.position.z, 2);
        Do("wait 4");
        Assert.Equal("Anchor", CameraController.instance.GetTarget().name);
        Assert.Equal("Back", Cinemachine.CinemachineVirtualCamera.Live().name);

        // A second hit 0.5 seconds after the first must keep the runner down at 1.7 seconds, and
        // it is up again 0.5 seconds later.
        Hit(Player);
        Do("wait 0.5");
        Hit(Player);
        Do("wait 1.7");
        Assert.False(Player.anim.enabled);
        Do("wait 0.5");
        Assert.True(Player.anim.enabled);
    }

    [Fact]
    public void ObstaclesBehindThePlayerFade()
    {
        Start();
        StartRace();
        Do("press BtnRun", "wait 3");
        Assert.True(Player.transform.position.z > 11);
        // Once the player is past z 11, the passed moving obstacle is faded to alpha 0.2 while the
        // gate stays opaque.
        Assert.Equal(0.2f, Find<Renderer>("ObsMove").material.color.a);
        Assert.Equal(1f, Find<Renderer>("Gate").material.color.a);
    }

    [Fact]
    public void LadderSlowsJumpTakesControlAndEachRunnerIsHandledOnce()
    {
        Start();
        StartRace();
        CharacterController player = Player;
        GameObject ladder = Drop(player, "Untagged");
        ladder.AddComponent<ActionTrigger>().triggerType = ActionTrigger.TriggerType.Ladder;
        Do("wait 0.02");
        // A ladder caps speed at 0.4 and sets the ladder animation; its exit trigger restores the
        // cap to 1.
        Assert.Equal(0.4f, Field(player, "speedLimit"));
        Assert.True(player.anim.GetBool("On Ladder"));
        Object.Destroy(ladder);
        GameObject exit = Drop(player, "Untagged");
        var exitTrigger = exit.AddComponent<ActionTrigger>();
        exitTrigger.triggerType = ActionTrigger.TriggerType.Ladder;
        exitTrigger.isExit = true;
        Do("wait 0.02");
        Assert.Equal(1f, Field(player, "speedLimit"));

        GameObject jump = Drop(player, "Untagged");
        jump.AddComponent<ActionTrigger>().triggerType = ActionTrigger.TriggerType.Jump;
        Do("wait 0.02");
        // A jump trigger takes control away and picks a jump animation ID from 0 to 4.
        Assert.False((bool)Field(player, "canBeControlled"));
        Assert.InRange(player.anim.GetInteger("Jump ID"), 0, 4);
        Assert.True(player.anim.GetBool("Jump"));

        // The exit trigger is cycled and re-enabled next to a fresh ladder; the cap must stay 0.4,
        // so the exit does not handle the same runner a second time.
        exit.SetActive(false);
        exit.SetActive(true);
        ladder = Drop(player, "Untagged");
        ladder.AddComponent<ActionTrigger>().triggerType = ActionTrigger.TriggerType.Ladder;
        exitTrigger.enabled = true;
        Do("wait 0.02");
        Assert.Equal(0.4f, Field(player, "speedLimit"));
    }

    [Fact]
    public void EnemyStopTriggerStopsRivalsUntilItsCountRunsOut()
    {
        Start();
        StartRace();
        GameObject trigger = Drop(Rivals[0], "Untagged");
        // Widened to 10 units and centred at x 0 at the rival's depth, the trigger reaches every
        // rival across the track.
        trigger.transform.localScale = new Vector3(10, 1, 1);
        trigger.transform.position = new Vector3(0, 0.75f, Rivals[0].transform.position.z);
        trigger.AddComponent<EnemyStopTrigger>().EnemyStopTriggerCount = 2;
        Do("wait 0.02");
        Assert.All(Rivals, r => Assert.False(r.GetComponent<AIInput>().AICanMove));
        // Every rival stops, and the trigger turns itself off after firing.
        Assert.False(trigger.activeSelf);
        // After the first rival falls and 3.1 seconds pass, it may move again.
        Hit(Rivals[0]);
        Do("wait 3.1");
        Assert.True(Rivals[0].GetComponent<AIInput>().AICanMove);
    }

    [Fact]
    public void BonusGameEndsWhenNoRunnerIsLeft()
    {
        Start();
        Do("load Bonus", "wait 0.1");
        var crowd = BonusCharacterController.instance;
        // Each pass drops an obstacle on the first remaining runner; game over must not start
        // while any runner is left.
        while (crowd.bonusCharacters.Count > 0)
        {
            Assert.False((bool)Field(GameManager.instance, "IsStartGameOver"));
            Drop(crowd.bonusCharacters[0]);
            Do("wait 0.02");
        }
        // With the last runner gone, the camera target group is empty too and game over has
        // started.
        Assert.Empty(crowd.bonusCharacters);
        Assert.Empty(crowd.targetGroup.m_Targets);
        Assert.True((bool)Field(GameManager.instance, "IsStartGameOver"));
    }

    // ---- shop and skins ----

    [Fact]
    public void SkinLockStateAndRedDots()
    {
        Start();
        // Skin 0 starts unlocked and four skins are locked.
        Assert.False(GameDate.GetSkinLockState(0));
        Assert.Equal(4, SkinsDate.Instance.GetUnLockSkinList().Count);
        Do("click BtnSkin");
        Image[] dots = Object.FindObjectsOfType<SkinItem>().Select(i => i.RedPointImage).ToArray();
        // With starting gold, only skins 2 and 4 show a red dot; with 300 gold, skins 1 to 4 show
        // one. The same SkinItem images are reread after the panel reopens.
        Assert.Equal(new[] { false, false, true, false, true }, dots.Select(d => d.gameObject.activeSelf));
        GameDate.CurrentGold = 300;
        Do("click BtnBack", "click BtnSkin");
        Assert.Equal(new[] { false, true, true, true, true }, dots.Select(d => d.gameObject.activeSelf));

        // With every skin unlocked, no red dot shows and the first start press goes straight to
        // the invincibility offer.
        for (int i = 1; i < 5; i++) GameDate.SetSkinUnlockState(i);
        Start();
        Assert.Empty(SkinsDate.Instance.GetUnLockSkinList());
        Assert.False(Shows("RedPoint"));
        Do("click BtnStartGame");
        Assert.True(Shows("GetInvincibleUI"));
    }

    // ---- names ----

    [Fact]
    public void GeneratedNamesAvoidThePlayerAndRepeatNone()
    {
        Start();
        NameCreater.SetPlayerName("player12345");
        // Fourteen distinct names, four using the "player" prefix, none equal to the player's own
        // name.
        var names = NameCreater.GetName(14, 4);
        Assert.Equal(14, names.Distinct().Count());
        Assert.Equal(4, names.Count(n => n.StartsWith("player")));
        Assert.DoesNotContain("player12345", names);
        // The first string must match the sensitive list and the second must not.
        Assert.True(NameCreater.CheckInSensitiveList("笨 蛋"));
        Assert.False(NameCreater.CheckInSensitiveList("好人"));
    }

    // ---- ads ----

    [Fact]
    public void InterstitialsWaitForTheCooldown()
    {
        Start();
        // Two calls inside the cooldown show one interstitial; a cooldown of "0" lets the third
        // call through.
        TJADHelp.ShowNormal();
        TJADHelp.ShowNormal();
        Assert.Equal(1, VELMENEX.ADS.Api.Shown.Count(s => s == "interstitial"));
        ClodeMessageInit.Instance.waterParkMessage.XiaoMiShowNormalCDTime = "0";
        TJADHelp.ShowNormal();
        Assert.Equal(2, VELMENEX.ADS.Api.Shown.Count(s => s == "interstitial"));
    }

    [Fact]
    public void RewardedVideoAnswersByResultAndChannel()
    {
        Start();
        VELMENEX.APP.Api.channel = "vivo";
        bool? result = null;
        TJADHelp.ShowIncentWithoutShowNormal(ok => result = ok);
        // On the vivo channel the rewarded video pauses time at 0, then reports success and
        // restores the time scale to 1 a moment later.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("rewarded video", VELMENEX.ADS.Api.Shown.Last());
        Do("wait 0.02");
        Assert.True(result);
        Assert.Equal(1f, Time.timeScale);

        VELMENEX.APP.Api.channel = "oppo";
        // On oppo, a NoAds answer reports false.
        VELMENEX.ADS.Api.RewardAnswer = VELMENEX.EventType.NoAds;
        TJADHelp.ShowIncent(ok => result = ok, true);
        Assert.Equal("rewarded video", VELMENEX.ADS.Api.Shown.Last());
        Do("wait 0.02");
        Assert.False(result);

        // A Close answer never invokes the callback, so result stays null.
        VELMENEX.ADS.Api.RewardAnswer = VELMENEX.EventType.Close;
        result = null;
        TJADHelp.ShowIncent(ok => result = ok, false);
        Do("wait 0.02");
        Assert.Null(result);
    }

    // ---- online config and callbacks ----

    [Fact]
    public void ConfigGettersFallBackAndOnlineParamsParse()
    {
        Start();
        Assert.True(ClodeMessageInit.Instance.UsesLocalConfig);
        // The local config gives a finish-game interstitial frequency of 2.
        Assert.Equal(2, ClodeMessageInit.Instance.GetFinishGameShowInsertAdFrequency());
        ClodeController c = ClodeMessageInit.Instance.waterParkMessage;
        c.ShowNormalAfterClickRandNameCount = c.ShowNormalAfterClickTrySkinChange = c.ShowNormalAfterShowSkinPanel = "x";
        c.XiaoMiShowNormalCDTime = c.IsShowInsertAdAfterIncent = c.FinishGameShowInsertAdFrequency = c.GoldUnlockSkinShowInsertAd = null;
        ClodeMessageInit m = ClodeMessageInit.Instance;
        // Unparseable ("x") and null values fall back to the defaults 2, 1, 1, 60, true, 1 and
        // false, in the order listed.
        Assert.Equal(new object[] { 2, 1, 1, 60, true, 1, false }, new object[] { m.GetShowNormalAfterClickRandNameCount(), m.GetShowNormalAfterClickTrySkinChange(), m.GetShowNormalAfterShowSkinPanel(), ClodeMessageInit.GetXiaoMiShowNormalCDTime(), m.GetIsShowInsertAdAfterIncent(), m.GetFinishGameShowInsertAdFrequency(), m.GetGoldUnlockSkinShowInsertAd() });

        TJCfg.onlineParam = "[{\"key\":\"insertADParam\",\"value\":\"a\"},{\"key\":\"insertADParam\",\"value\":\"b\"}]";
        // When a key appears twice, the later value wins.
        Assert.Equal("b", TJCfg.GetOnlineParam<OnlineStringProbe>().insertADParam);
        TJCfg.onlineParam = "not json";
        // Invalid JSON yields an object whose fields keep their default null.
        Assert.Null(TJCfg.GetOnlineParam<OnlineStringProbe>().insertADParam);
        TJCfg.SetModuleState("cp1", "off");
        Assert.False(TJCfg.GetModuleState("cp1"));
        // Setting a module to "off" turns it off; a module never set reads as on.
        Assert.True(TJCfg.GetModuleState(TJCfg.ModuleType.gdt));
    }

    /// <summary>
    /// The field name matches the online key, so the parser fills it by name.
    /// </summary>
    public class OnlineStringProbe
    {
        public string insertADParam;
    }

    [Fact]
    public void CallbacksMapDevKitNamesAndSurviveAThrowingHandler()
    {
        var cbi = new CallbackInfo();
        int runs = 0;
        // A handler added under the DevKit event type is found under VELMENEX.EventType.Close.
        cbi.Add(VELMENEX.DevKit.EventType.关闭, () => { throw new System.Exception("boom"); });
        cbi.Add(VELMENEX.DevKit.EventType.关闭, () => runs++);
        Assert.NotNull(cbi.Get(VELMENEX.EventType.Close));
        VELMENEX.CallbackInfo copy = cbi.Clone();
        // Clearing the clone's handler must leave the original's handlers in place.
        copy.Set(VELMENEX.EventType.Close, null);
        ((VELMENEX.CallbackInfo)cbi).Run(VELMENEX.EventType.Close);
        // The throwing handler does not stop the second one, which runs exactly once.
        Assert.Equal(1, runs);
        // Running callbacks under an unknown name must not throw.
        VELMENEX.CallbackManager.Get("missing").Run(VELMENEX.EventType.Close);
    }

    // ---- cross-promotion ----

    [Fact]
    public void PromoIconGoesAwayWithoutEntriesOrWhenItsModuleIsOff()
    {
        Start();
        // With no promotion entries the icon is hidden; with an entry and shield set it stays
        // hidden; on the oppo channel its own icon shows.
        Assert.False(Shows("ChannelPromo1"));
        OnlineParams("[{\"key\":\"ChannelPromo\",\"value\":[{\"promoPackageName\":\"pkg.a\",\"promoValue\":\"1\"}]},{\"key\":\"shield\",\"value\":true}]");
        Start();
        Assert.False(Shows("ChannelPromo1"));
        VELMENEX.APP.Api.channel = "oppo";
        Start();
        Assert.True(Shows("ChannelPromo_oppo"));
    }

    // ---- downloads ----

    [Fact]
    public void EmptyDownloadsAreNotCachedAndEmptyUrlsAreDropped()
    {
        Start();
        string empty = System.IO.Path.GetTempFileName();
        // A file URL to an empty temporary file.
        string url = new System.Uri(empty).AbsoluteUri;
        byte[] got = null;
        FileCache.Get(url, (byte[] b) => got = b);
        UntilDownloaded(() => got != null);
        Assert.Empty(got);
        // Writing three bytes to the file and fetching again returns 3 bytes, so the empty result
        // was not cached.
        System.IO.File.WriteAllText(empty, "now");
        got = null;
        FileCache.Get(url, (byte[] b) => got = b);
        UntilDownloaded(() => got != null);
        Assert.Equal(3, got.Length);

        bool called = false;
        // An empty URL never reaches the callback.
        UnityWebRequestHelper.Get("", r => called = true);
        Do("wait 0.1");
        Assert.False(called);
    }

    // ---- level loader ----

    [Fact]
    public void LevelLoaderMapsEveryEleventhLevelToScene11()
    {
        Start();
        // Saved level 22 loads build index 11; loading level 5 directly loads index 5.
        PlayerPrefs.SetInt("playerLevel", 22);
        LevelLoader.instance.LoadGame();
        Do("wait 0.6");
        Assert.Equal(11, SceneManager.GetActiveScene().buildIndex);
        LevelLoader.instance.LoadLevel(5);
        Do("wait 0.6");
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
    }
}
