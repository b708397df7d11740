/*
 * Controller for the play screen. It builds and caches the shuffled list of words the view shows,
 * limits word taps with a cooldown, pauses the game, and plays a coin-fly animation on each gold
 * change. listData is a cache shared by GetWordList, RemoveWord and ClearListWord, so
 * ClearListWord has to run before a new list is generated. showGoldValue is seeded from the
 * level's user data when the view opens and grows as each coin lands.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UICtl_PlayView : UIControllerBase<UIPlayView>
{
    /// <summary>
    /// Time.time of the last accepted tap, which CheckClickCD compares against.
    /// </summary>
    private float lastFillWordTime;

    /// <summary>
    /// Cached shuffled words. Callers get this same instance back, so RemoveWord changes the list
    /// they hold.
    /// </summary>
    private List<string> listData = new List<string>();

    /// <summary>
    /// Scratch pool drained by the shuffle in GetWordList.
    /// </summary>
    private List<string> listTemp = new List<string>();

    private int showGoldValue;
    private UIGoldTweenView goldTweenView;
    protected override void OnViewInitEvent()
    {
        base.OnViewInitEvent();
        // Subscribed once at view init, so every gold change during play starts a coin-fly
        // animation, until the view is destroyed.
        EventManager.ActionOnGameGoldChange += this.EventManagerOnActionOnGameGoldChange;
    }

    protected override void OnViewDestroyEvent()
    {
        base.OnViewDestroyEvent();
        EventManager.ActionOnGameGoldChange -= this.EventManagerOnActionOnGameGoldChange;
    }

    protected override void OnViewOpenEvent()
    {
        base.OnViewOpenEvent();
        showGoldValue = SingletonMono<LevelManager>.Instance.CurLevelItem.UserData.Gold;
    }

    protected override void OnViewCloseEvent()
    {
        base.OnViewCloseEvent();
        if(goldTweenView !=null)
        {
            goldTweenView.StopTween();
        }
    }

    private void EventManagerOnActionOnGameGoldChange(ObsBase obs, int addGold)
    {
        OnShowAddGoldTween(obs, addGold);
    }

    /// <summary>
    /// 获取生成词语集合
    /// </summary>
    public List<string> GetWordList()
    {
        #region 返回数据，如果保存了则直接返回
        // A non-empty cache is returned as is. Only ClearListWord, or removing every word, lets a
        // new list be built.
        if (listData.Count > 0)
        {
            return listData;
        }
        #endregion

        #region 随机可以输入的词语
        List<ThesaurusDataItem> list = new List<ThesaurusDataItem>();
        var lists = SingletonMono<LevelManager>.Instance.CurLevelItem.LevelRunway.ListObs;
        
        for (int i = 0; i < lists.Count; i++)
        {
            list.Add(lists[i].ThesaurusDataItem);
        }

        //随机单词集合中词语获取
        listData.Clear();
        listTemp.Clear();
        // Gathers every fill word of each obstacle on the runway, keeping duplicates.
        for (int i = 0; i < list.Count; i++)
        {
            listTemp.AddRange(list[i].ListFill);
        }
        #endregion

        //总共需要填写的词语数量
        int total = SingletonMono<LevelManager>.Instance.CurLevelData.DataTemp.WordTotal;

        //如果可以输入的词语不能达到需要填空的词语数量,那就随机给.
        if (listTemp.Count < total)
        {
            // Example: WordTotal 8 with 5 pooled words requests 3 random words. The current pool
            // is passed to the module along with the count.
            int val = total - listTemp.Count;
            List<string> randomDatas = DataModuleManger.GetDataModule<RandomWordDataModule>().GetRandomData(listTemp, val);
            listTemp.AddRange(randomDatas);
        }

        //随机从集合中提取指定数量  
        int dataCount = listTemp.Count;
        // Draws without replacement. dataCount is fixed beforehand because listTemp shrinks on
        // each pass, so the result is a random ordering of the whole pool, whose size can exceed
        // total.
        for (int i = 0; i < dataCount; i++)
        {
            int index = UnityEngine.Random.Range(0, listTemp.Count);
            listData.Add(listTemp[index]);

            listTemp.RemoveAt(index);
        }

        return listData;
    }
    /// <summary>
    /// 移除词语
    /// </summary>
    public void RemoveWord(string text)
    {
        listData.Remove(text);
        mView.RefreshList();
    }

    public void ClearListWord()
    {
        listData.Clear();
    }
    /// <summary>
    /// 检查是否可以点击按钮
    /// </summary> 
    public bool CheckClickCD()
    {
        // Time.time is scaled time and stops while timeScale is 0. Example: interval 0.5 and last
        // tap at 3.0; a tap at 3.3 is refused with no time stamped, and a tap at 3.6 is accepted
        // and stamped.
        if (Time.time - lastFillWordTime >= GameConfig.FillWordIntervalTime)
        {
            lastFillWordTime = Time.time;
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 游戏暂停
    /// </summary>
    public void OnGameStop()
    {
        // Freezing scaled time also stops the tap cooldown clock. UICtl_StopView restores
        // timeScale to 1.
        Time.timeScale = 0f;
        SingleBase<UIManager>.getInstance.DoOpen<UIStopView>();
    }

    /// <summary>
    /// 飘金币
    /// </summary>
    /// <param name="addGold"></param>
    private async void OnShowAddGoldTween(ObsBase obs,int addGold)
    {
        // The obstacle position is converted before the await, so the coins start from where the
        // obstacle was when the gold changed.
        var obsUIPos = GameTool.WorldToUI(obs.transform.position);

        // Keeps the last opened tween view so OnViewCloseEvent can stop it.
        goldTweenView = await SingleBase<UIManager>.getInstance.DoOpen<UIGoldTweenView>(); 
        goldTweenView.ShowTween(addGold,obsUIPos, mView.PicAddGold.transform.position, GoldTweenCallBack);
    }
	
	/// <summary>
	/// 金币动画
	/// </summary>
    private void GoldTweenCallBack(int gold)
    {
        // Runs once per landed coin with that coin's share, so the label counts up step by step.
        showGoldValue += gold;
        mView.LblAddGold.text = showGoldValue.ToString();
        // Killing first makes quick landings restart the pulse instead of stacking scale tweens.
        // The pulse goes to 1.2 in 0.05 s and back to 1 in 0.05 s.
        DOTween.Kill(mView.GroupAddGold);
        mView.GroupAddGold.DOScale(1.2f, 0.05f).OnComplete(() =>
        {
            mView.GroupAddGold.DOScale(1f, 0.05f);
        });
    }
}
