/*
 * Calls game rules directly and checks their results: resource bookkeeping, tiered input-count
 * pricing, phrase blanking, reward-string parsing, weighted draws, per-level phrase records and
 * the tap cooldown.
 */
using System.Collections.Generic;
using System.Linq;
using LocalModels.Bean;
using UnityEngine;
using Xunit;

/// <summary>Rules the played runs rest on, called directly.</summary>
public class RuleTests
{
    [Fact]
    public void ResourcesAreGainedSpentOnlyWhenEnoughAndPropsUsedOneAtATime()
    {
        // Clearing the saved JSON makes Init start from defaults, which the next assertion expects
        // to hold one of each item 1 to 3.
        PlayerPrefs.SetString("PlayerInfoDataJson", "");
        var player = PlayerInfo.Init();
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 1, 2, 3 }.Select(id => player.GetResNum(PropType.Item, id)));
        player.AddRes(PropType.Currency, 1, 50);
        // A cost above the balance fails and leaves the 50 untouched, while an exact cost succeeds
        // and reaches zero.
        Assert.False(player.CostRes(PropType.Currency, 1, 51));
        Assert.Equal(50, player.GetResNum(PropType.Currency, 1));
        Assert.True(player.CostRes(PropType.Currency, 1, 50));
        Assert.Equal(0, player.GetResNum(PropType.Currency, 1));
        // Item 2 starts at one, so the first use consumes it and the second is refused.
        Assert.True(player.OnUseProp(2, null, null));
        Assert.False(player.OnUseProp(2, null, null));
        Assert.Equal(0, player.GetResNum(PropType.Item, 2));
    }

    [Fact]
    public void InputCountPriceFallsByTier()
    {
        // Counts 0 and 1 share the top price and 4 onward the bottom price, so even int.MaxValue
        // maps to 50.
        Assert.Equal(new[] { 250, 250, 180, 80, 50, 50 },
            new[] { 0, 1, 2, 3, 4, int.MaxValue }.Select(GameConfig.GetInputCountPrice));
    }

    static ThesaurusDataItem Phrase(string fillWord) =>
        new ThesaurusDataItem(new Thesaurus_Item { ID = 1, Word = "一心一意", Meaning = "", FillWord = fillWord });

    [Fact]
    public void APhraseMissesItsFillWordOrOneCharacterAtRandom()
    {
        var given = Phrase("心");
        given.GetFillWord();
        // A second call still leaves a single blank in place of the fill word.
        given.GetFillWord();
        Assert.Equal(new[] { "一", "#", "一", "意" }, given.ListAllWord);
        Assert.Equal(new[] { "心" }, given.ListFill);

        var random = Phrase("");
        random.GetFillWord();
        // With no fill word one random character becomes "#", and that character is what ListFill
        // records.
        int blank = random.ListAllWord.IndexOf("#");
        Assert.Single(random.ListAllWord, "#");
        Assert.Equal(new[] { random.ListWord[blank] }, random.ListFill);

        // A fill word absent from the phrase blanks nothing.
        var absent = Phrase("天");
        absent.GetFillWord();
        Assert.Equal(absent.ListWord, absent.ListAllWord);
        Assert.Empty(absent.ListFill);
    }

    [Fact]
    public void RewardListsSplitIntoIdsAndCounts()
    {
        GameTool.SplitDicInfo("1,2,3", "5,6,7", ',', ',', out var dic);
        Assert.Equal(new Dictionary<int, int> { { 1, 5 }, { 2, 6 }, { 3, 7 } }, dic);
        // Empty and non-numeric ids are dropped with their paired counts, so "x" takes 4 away with
        // it and id 4 keeps 5 by position.
        GameTool.SplitDicInfo("1,,x,4", "2,3,4,5", ',', ',', out dic);
        Assert.Equal(new Dictionary<int, int> { { 1, 2 }, { 4, 5 } }, dic);
        GameTool.SplitDicInfo("1|2", "5;6", '|', ';', out dic);
        Assert.Equal(new Dictionary<int, int> { { 1, 5 }, { 2, 6 } }, dic);
    }

    [Fact]
    public void WeightedDrawsSkipZeroWeightsAndDrawEachOnceWithoutReset()
    {
        var weights = new Dictionary<int, int> { { 1, 1 }, { 2, 0 }, { 3, 5 } };
        // Without reset each positive-weight id is drawn at most once, so asking for 5 yields only
        // ids 1 and 3, and the source dictionary keeps all 3 entries.
        var once = GameTool.GetListByWeight(weights, 5, false);
        Assert.Equal(new Dictionary<int, int> { { 1, 1 }, { 3, 1 } }, once);
        Assert.Equal(3, weights.Count);
        // With reset, draws repeat up to the requested 200 and the zero-weight id stays out.
        var many = GameTool.GetListByWeight(weights, 200, true);
        Assert.False(many.ContainsKey(2));
        Assert.Equal(200, many.Values.Sum());
    }

    [Fact]
    public void APhraseIsKeptOncePerLevel()
    {
        var data = new GameData();
        data.AddLevelThesaurus(1, 5);
        // A repeated add for the same level is ignored, while the same id may still appear under
        // another level.
        data.AddLevelThesaurus(1, 5);
        data.AddLevelThesaurus(2, 5);
        Assert.Equal(new[] { 5 }, data.DicThesaurus[1]);
        Assert.Equal(new[] { 5 }, data.DicThesaurus[2]);
    }

    [Fact]
    public void WordTapsAreRefusedWithinHalfASecond()
    {
        var controller = new UICtl_PlayView();
        // After the accepted tap at 0.6 s, a tap 0.4 s later is refused and one 0.6 s after it
        // passes, so a refused tap does not restart the cooldown.
        EngineLoop.Run(0.6f);
        Assert.True(controller.CheckClickCD());
        EngineLoop.Run(0.4f);
        Assert.False(controller.CheckClickCD());
        EngineLoop.Run(0.2f);
        Assert.True(controller.CheckClickCD());
    }
}
