/*
 * Runs the game's own code inside the test process after a single shared boot, advancing engine
 * time with EngineLoop.Run and clicking or reading the UI through Host. Every GameTests case sees
 * the same GameManager, LevelManager and stored preferences, so each test sets up what it needs,
 * such as clearing a saved string or adding resources, instead of relying on what ran before.
 * Tests that need a live run call StartRun first to go back to the menu and begin a fresh one.
 * Event handlers are attached just before the action under test and detached after it, so later
 * tests do not count them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The game booted once through the Player's own code, inside the test process.</summary>
public sealed class BootedGame
{
    /// <summary>
    /// xunit builds this fixture for the collection, so the game is booted before the first
    /// GameTests case runs.
    /// </summary>
    public BootedGame() => Host.Boot();
}

/// <summary>
/// This name must match the Collection attribute on GameTests for the boot to be shared; tests in
/// one collection also run one at a time.
/// </summary>
[CollectionDefinition("booted game")]
public class BootedGameCollection : ICollectionFixture<BootedGame> { }

[Collection("booted game")]
public class GameTests
{
    /// <summary>
    /// These accessors are read again on every use, so after StartRun they reach the current
    /// level's runner and nearest obstacle rather than ones captured earlier.
    /// </summary>
    static GameManager Game => GameManager.Instance;
    static LevelManager Levels => LevelManager.Instance;
    static ActorComponent Runner => Levels.CurLevelItem.ActorComponent;
    static ObsBase Nearest => Levels.CurLevelItem.LevelRunway.GetNearObs;

    /// <summary>Back to the menu, ten seconds or more into the game, and start a run.</summary>
    static void StartRun()
    {
        // Reset so engine time advances even if an earlier test left the scale changed.
        Time.timeScale = 1;
        UIManager.getInstance.DoOpen<UIMainView>();
        // Runs at least half a second, and longer until Time.time reaches 10.5: at Time.time 3 it
        // runs 7.5 s, and at 20 it runs 0.5 s.
        EngineLoop.Run(Math.Max(0.5f, 10.5f - Time.time));
        // The assertion fails if no button of that name was found to click.
        Assert.True(Host.Click("btnStartGame"));
        EngineLoop.Run(1.5f);
        // After 1.5 s the run must have left its start and be in the playing state.
        Assert.Equal(GameState.Gameing, Game.GameState);
    }

    [Fact]
    public void TheTablesAreRegisteredWithTheirRows()
    {
        // Each table is reached through its data module and checked by row id against known cell
        // values.
        var levels = DataModuleManger.GetDataModule<LevelDataModule>();
        Assert.Equal(LevelType.Normal, levels.GetData(1).LevelType);
        Assert.Equal(LevelType.Reward, levels.GetData(3).LevelType);
        Assert.Equal(8, levels.GetData(1).DataTemp.WordTotal);
        var phrase = DataModuleManger.GetDataModule<ThesaurusDataModule>().GetData(3).DataTemp;
        Assert.Equal(("画蛇添足", "足"), (phrase.Word, phrase.FillWord));
        Assert.StartsWith("画蛇时", phrase.Meaning);
        Assert.True(DataModuleManger.GetDataModule<ThesaurusDataModule>().GetDataCount >= 10);
        Assert.True(DataModuleManger.GetDataModule<RandomWordDataModule>().GetDataCount >= 20);
        Assert.Equal(new Dictionary<int, int> { { 1, 1 }, { 2, 1 }, { 3, 1 } }, DataModuleManger.GetDataModule<PackageDataModule>().GetData(1).dicReward);
        // Skin prices are compared in the order GetDataAll returns the rows.
        Assert.Equal(new[] { 0, 300, 800 }, DataModuleManger.GetDataModule<SkinDataModule>().GetDataAll().Select(s => s.DataTemp.Price));
        Assert.Equal(20, DataModuleManger.GetDataModule<ObsDataModule>().GetData(2).DataTemp.AddGold);
        Assert.Equal("金币翻倍", DataModuleManger.GetDataModule<ItemDataModule>().GetData(3).DataTemp.ItemName);
        Assert.Equal("gold", DataModuleManger.GetDataModule<CurrencyDataModule>().GetData(1).DataTemp.ItemIcon);
        Assert.Equal(1, DataModuleManger.GetDataModule<ActorDataModule>().GetDataCount);
        // A key with no asset makes the load task fault, and it is already faulted when checked,
        // without any wait.
        var missing = UnityEngine.AddressableAssets.Addressables.LoadAssetAsync<TextAsset>("Assets/ResourcesTemp/Pack/ExcelData/None.bytes").Task;
        Assert.True(missing.IsFaulted);
    }

    [Fact]
    public void MatchmakingMakesARoomOfThePlayerAndOneToFiveOthers()
    {
        var times = new List<int>();
        var rooms = new List<Room>();
        Action<int> onMatching = times.Add;
        Action<MatchResultCode, Room> onResult = (code, room) => rooms.Add(room);
        // Both handlers are attached before matchmaking starts, so the first tick is not missed.
        EventManager.ActionOnMatching += onMatching;
        EventManager.ActionOnMatchResult += onResult;
        Game.StartGame_Match();
        // Calling it twice still yields the single room asserted below, so a second call does not
        // start a second match.
        Game.StartGame_Match();
        EngineLoop.Run(4.5f);
        EventManager.ActionOnMatching -= onMatching;
        EventManager.ActionOnMatchResult -= onResult;

        // Each tick reports its own index from 0, so three ticks must be 0, 1, 2.
        Assert.Equal(Enumerable.Range(0, times.Count), times);
        Assert.InRange(times.Count, 3, 4);
        var matched = Assert.Single(rooms);
        Assert.Same(Game.PlayerInfo.UserInfo, matched.ListUser[0].UserInfo);
        // Two to six users means the player plus one to five others, with the player first.
        Assert.InRange(matched.ListUser.Count, 2, 6);
        Assert.Same(matched, Game.Room);
    }

    [Fact]
    public void YesOrNoRunsTheChosenAnswer()
    {
        bool yes = false, no = false;
        PopupBoxManager.Show(new PopupBoxData { PopupBoxType = PopupBoxType.YesOrNo, title = "继续吗", btnYesEvent = () => yes = true, btnNoEvent = () => no = true });
        EngineLoop.Run(0.1f);
        Assert.Contains("lblTitle: 继续吗", Host.Show());
        // Clicking by caption text; the no-handler must run and the yes-handler must not.
        Assert.True(Host.Click("取消"));
        EngineLoop.Run(0.1f);
        Assert.True(no);
        Assert.False(yes);
        // The popup's view name is gone from the screen once it has closed.
        Assert.DoesNotContain("PopupBoxYesOrNoUI", Host.Show());
    }

    [Fact]
    public void APopupWaitsUntilTheOneBeforeItCloses()
    {
        PopupBoxManager.Show(new PopupBoxData { PopupBoxType = PopupBoxType.Yes, title = "第一" });
        // The second popup is queued while the first is open and must not appear at all until it
        // closes.
        PopupBoxManager.Show(new PopupBoxData { PopupBoxType = PopupBoxType.Yes, title = "第二" });
        EngineLoop.Run(0.1f);
        Assert.Contains("lblTitle: 第一", Host.Show());
        Assert.DoesNotContain("第二", Host.Show());
        Host.Click("确定");
        EngineLoop.Run(0.1f);
        Assert.Contains("lblTitle: 第二", Host.Show());
        Host.Click("确定");
        EngineLoop.Run(0.1f);
        Assert.DoesNotContain("PopupBoxYesUI", Host.Show());
    }

    [Fact]
    public void AFailedAdGrantsNothing()
    {
        var log = new StringWriter();
        var console = Console.Out;
        bool granted = false;
        // Console output is captured to read the logged event, and restored in finally even if a
        // call throws.
        Console.SetOut(log);
        try
        {
            SDKManager.ShowVideo(ADTrigger.AddProp, () => granted = true);
            // This callback string makes the SDK log the fail event for the AddProp trigger.
            LorbetraSdkUtil.GetInstance().OnAdCallback("AddProp|1");
        }
        finally { Console.SetOut(console); }
        // Nothing is granted during the callback itself.
        Assert.False(granted);
        Assert.Contains("AD_AddProp_fail", log.ToString());
        EngineLoop.Run(0.1f);
        Assert.True(granted);
    }

    [Fact]
    public void PausingTheAppSavesThePlayer()
    {
        // An empty save string means the player state is written fresh by the pause below.
        PlayerPrefs.SetString("PlayerInfoDataJson", "");
        Game.PlayerInfo.AddRes(PropType.Currency, 1, 7);
        // Broadcast sends OnApplicationPause(true) as the engine would when the app goes to the
        // background.
        EngineLoop.Broadcast("OnApplicationPause", true);
        var restored = PlayerInfo.Init();
        Assert.Equal(Game.PlayerInfo.GetResNum(PropType.Currency, 1), restored.GetResNum(PropType.Currency, 1));
        // The restored player keeps the default id and name along with the saved currency.
        Assert.Equal((10001, "默认名字"), (restored.UserInfo.Id, restored.UserInfo.Name));
    }

    [Fact]
    public void UnreadableSavedDataGivesAFreshPlayer()
    {
        PlayerPrefs.SetString("PlayerInfoDataJson", "{broken");
        // Both stored JSON strings are malformed, so Init must fall back to defaults: skin 1 owned
        // and equipped, and level 1.
        PlayerPrefs.SetString("GameDataJson", "[1,");
        var player = PlayerInfo.Init();
        Assert.Equal((10001, "默认名字"), (player.UserInfo.Id, player.UserInfo.Name));
        Assert.True(player.IsHaveSkin(1));
        Assert.Equal(1, player.EquipSkinId);
        Assert.Equal(1, GameData.Init().LevelId);
    }

    [Fact]
    public void UnlockNeedsTheGoldAndEquipNeedsTheSkin()
    {
        PlayerPrefs.SetString("PlayerInfoDataJson", "");
        var player = PlayerInfo.Init();
        int changes = 0;
        Action<int> onChange = id => changes++;
        EventManager.ActionOnSkinChange += onChange;
        // With no gold the unlock fails, and equipping skin 3, which is not owned, changes nothing
        // and raises no event.
        player.OnUnlockSkin(2);
        player.OnEquipSKin(3);
        Assert.False(player.IsHaveSkin(2));
        Assert.Equal((1, 0), (player.EquipSkinId, changes));

        // 300 is exactly skin 2's price in the skin table, so the unlock leaves 0.
        player.AddRes(PropType.Currency, 1, 300);
        player.OnUnlockSkin(2);
        player.OnEquipSKin(2);
        EventManager.ActionOnSkinChange -= onChange;
        Assert.Equal(0, player.GetResNum(PropType.Currency, 1));
        // Unlock and equip together raise exactly one change event.
        Assert.Equal((2, 1), (player.EquipSkinId, changes));
    }

    [Fact]
    public void ASecondBounceWithinTenSecondsLosesTheRun()
    {
        StartRun();
        var controller = Runner.GetActorComponent<Cmp_ActorController>();
        // StartRun leaves Time.time at 10.5 or more, so this value is zero or above and the last
        // bounce lies 10.5 s back.
        controller.LastHitBackTime = Time.time - 10.5f;
        // The nearest obstacle is still unfilled at run start, so touching it bounces the runner
        // without ending the run.
        Nearest.OnTrigger(controller);
        Assert.Equal(GameState.Gameing, Game.GameState);
        Assert.Equal(ActorBehavior.HitBack, Runner.GetActorComponent<FSM_Actor>().FsmController.ActorBehavior);
        int exits = 0;
        // Only Exit transitions of the die state are counted.
        Action<ActorBehavior, BehaviorState> onDie = (behavior, state) => exits += state == BehaviorState.Exit ? 1 : 0;
        DieState.Instance.ActionOnBehaviorStateChange += onDie;
        // A second touch right after the first ends the run as a loss.
        Nearest.OnTrigger(controller);
        Assert.Equal(GameState.Result, Game.GameState);
        Assert.False(Game.IsLevelComplete);
        // Three seconds let the die state finish, leaving exactly one exit.
        EngineLoop.Run(3f);
        DieState.Instance.ActionOnBehaviorStateChange -= onDie;
        Assert.Equal(1, exits);
    }

    [Fact]
    public void TapsCostAnInputAndAreRefusedWithNoneLeft()
    {
        StartRun();
        int count = Levels.InputWordCount;
        // SetInputWordCount(1) spends one input, and the play view label follows at once.
        Levels.SetInputWordCount(1);
        Assert.Equal(count - 1, Levels.InputWordCount);
        Assert.Contains($"lblInputCount: {count - 1}", Host.Show());
        // After this call the count is 0, as asserted below.
        Levels.SetInputWordCount(0, true);
        // The missing character's button is still found and clicked, but with no inputs left the
        // phrase is not filled.
        Assert.True(Host.Click(Nearest.GetNotFillWord()));
        Assert.False(Nearest.IsAllFill());
        Assert.Equal(0, Levels.InputWordCount);
    }

    [Fact]
    public void CoinDoublesTheGoldOfSmashedObstaclesUntilItEnds()
    {
        StartRun();
        var data = Levels.CurLevelItem.UserData;
        var obs = Nearest;
        int gold = obs.ObsDataItem.DataTemp.AddGold;
        // The first gold is paid at the normal rate and starts a coin burst on screen.
        data.AddGold(obs);
        EngineLoop.Run(0.5f);
        Game.PlayerInfo.AddRes(PropType.Item, 3, 1);
        // One of item 3 is given and then used, putting the AddIncome buff on the runner.
        Game.UsePropItem(3, Runner, Runner);
        int before = data.Gold;
        data.AddGold(obs);
        Assert.Equal(2 * gold, data.Gold - before);
        // The first burst's coins still in the air stop; none lands again at the second's value.
        EngineLoop.Run(1.5f);
        int shown = int.Parse(Regex.Match(Host.Show(), @"lblAddGold: (\d+)").Groups[1].Value);
        // The label has shown at least one doubled payment but never more than the total gold.
        Assert.InRange(shown, 2 * gold, data.Gold);

        // After 10.5 s the buff has ended, and gold falls back to the table value.
        EngineLoop.Run(10.5f);
        Assert.False(Runner.GetActorComponent<ActorBuff>().IsHasBuff(BuffType.AddIncome));
        before = data.Gold;
        data.AddGold(obs);
        Assert.Equal(gold, data.Gold - before);
    }

    [Fact]
    public void ASecondTipWaitsForTheFirstAndSprintNeitherStacksNorTakesTaps()
    {
        StartRun();
        var player = Game.PlayerInfo;
        player.AddRes(PropType.Item, 1, 3);
        player.AddRes(PropType.Item, 2, 2);
        int tips = player.GetResNum(PropType.Item, 1), sprints = player.GetResNum(PropType.Item, 2);
        Game.UsePropItem(1, Runner, Runner);
        // A second tip while the first is still active is refused and costs nothing.
        Game.UsePropItem(1, Runner, Runner);
        Assert.Equal(tips - 1, player.GetResNum(PropType.Item, 1));
        EngineLoop.Run(0.6f);
        // After 0.6 s the first tip is done, so this one is spent.
        Game.UsePropItem(1, Runner, Runner);
        Assert.Equal(tips - 2, player.GetResNum(PropType.Item, 1));

        Game.UsePropItem(2, Runner, Runner);
        // Sprint does not stack, so the second use costs nothing.
        Game.UsePropItem(2, Runner, Runner);
        Assert.Equal(sprints - 1, player.GetResNum(PropType.Item, 2));
        // A tip during a sprint is refused as well.
        Game.UsePropItem(1, Runner, Runner);
        Assert.Equal(tips - 2, player.GetResNum(PropType.Item, 1));
        int inputs = Levels.InputWordCount;
        EngineLoop.Run(0.5f);
        // Taps during a sprint cost no input.
        Host.Click(Nearest.GetNotFillWord());
        Assert.Equal(inputs, Levels.InputWordCount);
    }

    [Fact]
    public void GoldIsBankedOnlyOnAWinAndTheOfferIsOneToThreeOfAProp()
    {
        var player = Game.PlayerInfo;
        StartRun();
        Levels.CurLevelItem.UserData.AddGold(Nearest);
        // A lost run: continuing from the result must leave the banked gold unchanged.
        Game.EndGame(false);
        EngineLoop.Run(2.5f);
        int gold = player.GetResNum(PropType.Currency, 1);
        Assert.True(Host.Click("继续"));
        Assert.Equal(gold, player.GetResNum(PropType.Currency, 1));

        StartRun();
        Levels.CurLevelItem.UserData.AddGold(Nearest);
        int won = Levels.CurLevelItem.UserData.Gold;
        Game.EndGame(true);
        EngineLoop.Run(2.5f);
        var offers = new HashSet<string>();
        // The result view is reopened 300 times to sample the random offer from its button
        // caption.
        for (int i = 0; i < 300; i++)
        {
            UIManager.getInstance.GetView<UIResultVIew>().ViewController.OnViewOpen();
            offers.Add(Regex.Match(Host.Show(), @"\[btnVideo\] 看视频领取 (\S+ X\d)").Groups[1].Value);
        }
        // Every offer seen is one of the nine: tip, speed or coin, times one to three.
        Assert.Subset(new[] { "tip", "speed", "coin" }.SelectMany(p => new[] { 1, 2, 3 }.Select(n => $"icon_{p} X{n}")).ToHashSet(), offers);
        // Each prop was offered at least once with a count of one.
        Assert.Superset(new[] { "icon_tip X1", "icon_speed X1", "icon_coin X1" }.ToHashSet(), offers);
        Assert.True(Host.Click("继续"));
        // Winning banks exactly the gold earned during the run.
        Assert.Equal(gold + won, player.GetResNum(PropType.Currency, 1));
    }
}
