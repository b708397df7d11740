/*
 * Each test starts the game as a separate process through PlayerSession, types click, wait and
 * show commands as a player would, and parses the printed screens with PlayerSession's helpers. A
 * session reused across Play calls keeps its saved data, so a second start checks what persisted.
 * Lines tagged [sound] and [device] in the raw output are checked as side effects, and WinLevel1
 * serves as a ready-made winning script.
 */
using System.Linq;
using Xunit;
using static PlayerSession;

/// <summary>Each thing the game does, played through the Player as a player plays it.</summary>
public class PlayThroughTests
{
    [Fact]
    public void StartShowsTheMenuWithTheLevelBuiltBehindIt()
    {
        // A lone show prints one screen, which Single requires.
        var output = new PlayerSession().Play("show");
        var screen = Screens(output).Single();
        Assert.Contains("[sound] play BGM (loop)", output);
        Assert.Contains("== UIMainView", screen);
        Assert.Equal("Lv.1", Label(screen, "lblLevel"));
        Assert.Equal("0", Label(screen, "lblGold"));
        Assert.Equal(3, Obstacles(screen).Count);
        // Each obstacle's phrase hides its missing character behind a '#'.
        Assert.All(Obstacles(screen), o => Assert.Contains("#", o.phrase));
        // Before the start the runner stands idle at z 0.
        Assert.Equal((0f, "Idle"), (Runner(screen).z, Runner(screen).state));
    }

    [Fact]
    public void SettingsToggleAndAreKeptAcrossStarts()
    {
        var game = new PlayerSession();
        // screens[0] is the settings panel as opened, screens[1] after both toggles, and
        // screens[2] after closing it and waiting half a second.
        var first = game.Play("click btnSetting", "show", "click btnSound", "click btnVibrate", "show", "click btnSetting", "wait 0.5", "show");
        var screens = Screens(first);
        Assert.Contains("[btnSound] 音效:开", screens[0]);
        Assert.Contains("[btnVibrate] 震动:开", screens[0]);
        Assert.Contains("[btnSound] 音效:关", screens[1]);
        Assert.Contains("[btnVibrate] 震动:关", screens[1]);
        Assert.Contains("[sound] pause BGM", first);
        Assert.DoesNotContain("btnSound", screens[2]);

        // The same session starts again: sound stayed off, so no background music plays and both
        // toggles still read off.
        var second = game.Play("click btnSetting", "show");
        Assert.DoesNotContain("play BGM", second);
        Assert.Contains("[btnSound] 音效:关", Screens(second)[0]);
        Assert.Contains("[btnVibrate] 震动:关", Screens(second)[0]);
    }

    [Fact]
    public void StartingARunOpensThePlayViewAndTheRunnerRuns()
    {
        // Right after the start click the menu is gone but the state is still Ready; a second
        // later the play view is up.
        var screens = Screens(new PlayerSession().Play("click btnStartGame", "show", "wait 1", "show", "wait 0.5", "show"));
        Assert.DoesNotContain("UIMainView", screens[0]);
        Assert.Contains("state Ready", screens[0]);
        Assert.Contains("== UIPlayView", screens[1]);
        Assert.Contains("state Gameing", screens[1]);
        Assert.Equal("4", Label(screens[1], "lblInputCount"));
        var words = Words(screens[1]);
        Assert.Equal(8, words.Count);
        // Eight distinct characters are offered, and each obstacle's answer, found in the phrase
        // table by Answer, is among them.
        Assert.Equal(8, words.Distinct().Count());
        Assert.All(Obstacles(screens[1]), o => Assert.Contains(Answer(o.phrase), words));
        // Only the first obstacle is visible at first.
        Assert.Equal(new[] { "shown", "hidden", "hidden" }, Obstacles(screens[1]).Select(o => o.state));
        Assert.Equal("Move", Runner(screens[1]).state);
        // Half a second later the runner has moved forward.
        Assert.True(Runner(screens[2]).z > Runner(screens[1]).z);
    }

    [Fact]
    public void TappedCharactersFillTheNearestPhraseOrShakeAndCostAnInputEither()
    {
        // A wrong tap comes first, then the right one half a second later, then an immediate tap.
        var screens = Screens(new PlayerSession().Play("click btnStartGame", "wait 1", "show",
            "click 足", "show", "wait 0.5", "click 心", "show", "click 足", "show"));
        Assert.Equal("一#一意", Obstacles(screens[0])[0].phrase);
        Assert.Equal("心", Answer("一#一意"));

        // The wrong tap spent an input but left both the phrase and the tapped character
        // unchanged.
        Assert.Equal("3", Label(screens[1], "lblInputCount"));
        Assert.Equal("一#一意", Obstacles(screens[1])[0].phrase);
        Assert.Contains("足", Words(screens[1]));

        // The right tap fills the phrase, removes its character from the choices, lifts the
        // runner's speed to 15 and reveals the next obstacle.
        Assert.Equal("2", Label(screens[2], "lblInputCount"));
        Assert.Equal("一心一意", Obstacles(screens[2])[0].phrase);
        Assert.DoesNotContain("心", Words(screens[2]));
        Assert.Equal(15f, Runner(screens[2]).speed);
        Assert.Equal("shown", Obstacles(screens[2])[1].state);

        // A tap within half a second of the last one is refused.
        Assert.Equal("2", Label(screens[3], "lblInputCount"));
        Assert.Equal("画蛇添#", Obstacles(screens[3])[1].phrase);
    }

    [Fact]
    public void FilledObstaclesAreSmashedAndUnfilledOnesBounceTheRunnerUntilTheRunIsLost()
    {
        // Filling the first phrase and waiting lets the runner smash it for that obstacle's 10
        // gold, with a vibration.
        var smash = new PlayerSession().Play("click btnStartGame", "wait 1", "click 心", "wait 2", "show");
        var screen = Screens(smash).Single();
        Assert.Equal("smashed", Obstacles(screen)[0].state);
        Assert.Equal(10, Runner(screen).gold);
        Assert.Equal("10", Label(screen, "lblAddGold"));
        Assert.Contains("[device] vibrate 100 ms", smash);

        // With no taps the runner bounces off the first obstacle, and a second touch four seconds
        // later loses the run.
        var bounce = new PlayerSession().Play("wait 9", "click btnStartGame", "wait 3.1", "show", "wait 4", "show");
        var screens = Screens(bounce);
        Assert.Equal("HitBack", Runner(screens[0]).state);
        Assert.True(Runner(screens[0]).z < 19);
        Assert.Contains("state Result", screens[1]);
        Assert.Equal("Die", Runner(screens[1]).state);
        Assert.Contains("Fail: 闯关失败", screens[1]);
        // Splitting on the tag gives one more piece than there are matches, so two Hit sounds were
        // played.
        Assert.Equal(2, bounce.Split("[sound] Hit").Length - 1);
    }

    [Fact]
    public void ReachingTheEndWinsAndTheResultFollowsAboutTwoSecondsLater()
    {
        // The first seven commands leave out WinLevel1's final wait: after 1.7 s the state is
        // Result but its view has not opened, and two seconds later the win view shows.
        var screens = Screens(new PlayerSession().Play(WinLevel1.Take(7).Concat(new[] { "wait 1.7", "show", "wait 2", "show" }).ToArray()));
        Assert.Contains("state Result", screens[0]);
        Assert.DoesNotContain("UIResultVIew", screens[0]);
        Assert.Contains("Win: 闯关成功", screens[1]);
        Assert.All(Obstacles(screens[1]), o => Assert.Equal("smashed", o.state));
    }

    [Fact]
    public void ResultContinueBanksTheGoldTheVideoGrantsTheOfferAndReviveResumes()
    {
        // A win pays 40 gold, offers no revive, and continuing moves to level 2 with the gold
        // kept.
        var won = Screens(new PlayerSession().Play(WinLevel1.Concat(new[] { "show", "click 继续", "show" }).ToArray()));
        Assert.Equal("40", Label(won[0], "lblGold"));
        Assert.DoesNotContain("[btnResurrection]", won[0]);
        Assert.Equal("Lv.2", Label(won[1], "lblLevel"));
        Assert.Equal("40", Label(won[1], "lblGold"));

        var video = Screens(new PlayerSession().Play(WinLevel1.Concat(new[] { "show", "click 看视频领取", "click btnStartGame", "wait 1", "show" }).ToArray()));
        // The offered prop's icon name is mapped by index to its button caption in the play view.
        var offer = System.Text.RegularExpressions.Regex.Match(video[0], @"\[btnVideo\] 看视频领取 icon_(\w+) X(\d)");
        var prop = new[] { "tip", "speed", "coin" }.ToList().IndexOf(offer.Groups[1].Value);
        var name = new[] { "提示", "加速", "金币翻倍" }[prop];
        // The prop button shows one more than the offered count.
        Assert.Contains($"[btnClick] {name} {1 + int.Parse(offer.Groups[2].Value)}", video[1]);

        // Four wrong taps use up all four inputs; the run is lost, the result offers a revive, and
        // the revived runner is back in play.
        var lost = Screens(new PlayerSession().Play("wait 9", "click btnStartGame", "wait 1",
            "click 足", "wait 0.25", "click 足", "wait 0.25", "click 足", "wait 0.25", "click 足", "show",
            "wait 5", "show", "click 看视频复活", "show", "click 心", "wait 1", "show"));
        Assert.Equal("0", Label(lost[0], "lblInputCount"));
        Assert.Contains("[btnResurrection]", lost[1]);
        Assert.DoesNotContain("[btnVideo]", lost[1]);
        Assert.Contains("state Gameing", lost[2]);
        // The revive restores three inputs and places the runner between z 13 and 19, short of the
        // first obstacle, which is then smashed once filled.
        Assert.Equal("3", Label(lost[2], "lblInputCount"));
        Assert.InRange(Runner(lost[2]).z, 13f, 19f);
        Assert.Equal("smashed", Obstacles(lost[3])[0].state);
    }

    [Fact]
    public void PropsTipSprintAndDoubleGoldAndAnAdGrantsOneWhenNoneAreLeft()
    {
        // The tip, the double-gold item and the sprint are each used once, with waits between them
        // so one does not block the next.
        var output = new PlayerSession().Play("click btnStartGame", "wait 1", "click 提示", "wait 0.5", "show",
            "click 提示", "show", "click 金币翻倍", "click 心", "show", "wait 0.5", "click 加速", "show", "wait 1.5", "show");
        var screens = Screens(output);
        // The tip marks its character with a suffix that Words still parses; the tip button then
        // shows its video form, and the second tap plays the AddProp ad.
        Assert.Contains("[btnClick] 心 (提示)", screens[0]);
        Assert.Contains("[btnClick] 提示 视频", screens[0]);
        Assert.Contains("[device] ad shown: AddProp", output);
        Assert.Equal(2, output.Split("[sound] TipProp").Length - 1);
        Assert.Contains("[btnClick] 提示 视频", screens[1]);

        Assert.Contains("lblPropGold: 金币翻倍中", screens[2]);
        Assert.Contains("[btnClick] 金币翻倍 视频", screens[2]);

        Assert.Contains("lblSprint: 冲刺中", screens[3]);
        // During the sprint the runner moves at 20 or more and passes the unfilled second phrase
        // without a Hit; afterwards the speed is back to 10.
        Assert.True(Runner(screens[3]).speed >= 20);
        Assert.Equal("画蛇添#", Obstacles(screens[3])[1].phrase);
        Assert.DoesNotContain("lblSprint", screens[4]);
        Assert.Equal(10f, Runner(screens[4]).speed);
        Assert.Equal("smashed", Obstacles(screens[4])[1].state);
        Assert.DoesNotContain("[sound] Hit", output);
        // Level 1's obstacles give 10, 20 and 10 gold; each smashed one paid double.
        var paid = Obstacles(screens[4]).Select((o, i) => o.state == "smashed" ? (i % 2 == 0 ? 10 : 20) : 0).Sum();
        Assert.Equal(2 * paid, Runner(screens[4]).gold);
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndHomeReturnsToTheMenu()
    {
        // Pausing sets the time scale to 0, so two seconds pass without movement; resuming moves
        // the runner again, and going home leaves the scale at 1.
        var screens = Screens(new PlayerSession().Play("click btnStartGame", "wait 1", "click 暂停", "show", "wait 2", "show",
            "click 继续游戏", "wait 0.5", "show", "click 暂停", "click 回到主页", "show"));
        Assert.Contains("== UIStopView", screens[0]);
        Assert.Contains("time scale 0", screens[0]);
        Assert.Equal(Runner(screens[0]).z, Runner(screens[1]).z);
        Assert.DoesNotContain("UIStopView", screens[2]);
        Assert.True(Runner(screens[2]).z > Runner(screens[1]).z);
        Assert.Contains("== UIMainView", screens[3]);
        Assert.Contains("state Ready", screens[3]);
        Assert.Contains("time scale 1", screens[3]);
    }

    [Fact]
    public void SkinsUnlockWithGoldEquipAndStayEquipped()
    {
        var game = new PlayerSession();
        // Unlocking with no gold shows the tip; the video reward of 500 is confirmed, the unlock
        // spends 300 leaving 200, and the skin is then equipped.
        var output = game.Play("click 皮肤", "show", "click skin_2", "click 解锁", "show", "click 看视频得500金币", "show",
            "click 确定", "click 解锁", "show", "click 装备", "show");
        var screens = Screens(output);
        Assert.Contains("[btnSelect] skin_1 选中", screens[0]);
        Assert.Contains("[btnSelect] skin_2 锁", screens[0]);
        Assert.Contains("[btnSelect] skin_3 锁", screens[0]);
        Assert.Contains("lblText: 金币不足", screens[1]);
        Assert.Contains("[btnSelect] skin_2 锁 选中", screens[1]);
        Assert.Contains("[btnUnlock] 解锁 300", screens[1]);
        Assert.Contains("lblTitle: 获得奖励", screens[2]);
        Assert.Contains("lblNum: X500", screens[2]);
        Assert.Equal("200", Label(screens[3], "lblGold"));
        Assert.Contains("[btnSelect] skin_2 选中", screens[3]);
        Assert.DoesNotContain("获得奖励", screens[3]);
        Assert.Contains("lblEquiped: 已装备", screens[4]);
        Assert.Equal("Skin_2", Runner(screens[4]).look);

        // On the next start the equipped look persists, and selecting the skin shows it as
        // equipped.
        var again = Screens(game.Play("click 皮肤", "show", "click skin_2", "show")).ToList();
        Assert.Equal("Skin_2", Runner(again[0]).look);
        Assert.Contains("[btnEquip] 装备", again[0]);
        Assert.Contains("lblEquiped: 已装备", again[1]);
    }

    [Fact]
    public void PhrasesWonAreCollectedByLevelAndOpenTheirCard()
    {
        // The collection is empty before the win and holds level 1's three phrases after it;
        // opening one shows its card with one label per character, in order.
        var screens = Screens(new PlayerSession().Play(new[] { "click 集词", "show", "click 关闭" }.Concat(WinLevel1)
            .Concat(new[] { "click 继续", "click 集词", "show", "click 画蛇添足", "show", "click 关闭", "click 关闭", "show" }).ToArray()));
        Assert.Equal("0", Label(screens[0], "lblTotal"));
        Assert.Equal("3", Label(screens[1], "lblTotal"));
        Assert.Contains("lblLevel: 第1关", screens[1]);
        Assert.Contains("[btnClick] 一心一意", screens[1]);
        Assert.Contains("lblPhrase: 画蛇添足", screens[2]);
        Assert.Contains("lblMeaning: 画蛇时给蛇添上脚", screens[2]);
        Assert.Equal("画蛇添足".Select(c => "lblWord: " + c), screens[2].Split('\n').Where(l => l.StartsWith("  lblWord:")).Select(l => l.Trim()));
        Assert.DoesNotContain("UILevelWordView", screens[3]);
        Assert.DoesNotContain("UIWordInfoView", screens[3]);
    }

    [Fact]
    public void TheTipClosesByItself()
    {
        // sleep lets two real seconds pass before the next line, and the 0.1 s wait then gives the
        // game a tick to close the tip.
        var screens = Screens(new PlayerSession().Play("click 皮肤", "click skin_3", "click 解锁", "show", "sleep 2", "wait 0.1", "show"));
        Assert.Contains("lblText: 金币不足", screens[0]);
        Assert.DoesNotContain("金币不足", screens[1]);
    }

    [Fact]
    public void QuittingSavesAndTheNextStartRestores()
    {
        var game = new PlayerSession();
        // Quitting after the win saves it, and the next start restores the level, the gold and the
        // collection.
        game.Play(WinLevel1.Concat(new[] { "click 继续" }).ToArray());
        var screens = Screens(game.Play("show", "click 集词", "show"));
        Assert.Equal("Lv.2", Label(screens[0], "lblLevel"));
        Assert.Equal("40", Label(screens[0], "lblGold"));
        Assert.Equal("3", Label(screens[1], "lblTotal"));
    }

    [Fact]
    public void AdsEventsAndVibrationReachTheDeviceOnlyWhileVibrationIsOn()
    {
        // Vibration is turned off before the run, so the ad and its events still reach the device,
        // but no vibration does.
        var output = new PlayerSession().Play("click 皮肤", "click btnSetting", "click btnVibrate", "click btnStartGame", "wait 1", "click 心", "wait 2");
        Assert.Contains("[device] event AD_Btn_Skin_Click_click", output);
        Assert.Contains("[device] ad shown: Btn_Skin_Click", output);
        Assert.Contains("[device] event AD_Btn_Skin_Click_success", output);
        Assert.Contains("[sound] FillWord", output);
        Assert.DoesNotContain("[device] vibrate", output);
    }

    [Fact]
    public void TheRewardLevelIsNamedAndRunsAtDoubleSpeed()
    {
        var game = new PlayerSession();
        // Level 3 is the reward level in the level table; it is named instead of numbered and runs
        // at 20, against a normal 10.
        game.Save("{\"_LevelId\":3}");
        var screens = Screens(game.Play("show", "click btnStartGame", "wait 1", "show"));
        Assert.Equal("奖励关", Label(screens[0], "lblLevel"));
        Assert.Equal(20f, Runner(screens[1]).speed);
    }
}
