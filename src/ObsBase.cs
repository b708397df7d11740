/*
 * Base for a runway obstacle that shows a phrase with gaps and reacts when the runner touches it.
 * Init reads the obstacle row and the phrase row, builds one dictionary entry per distinct missing
 * character, and spawns pooled text and gap items under _WordParent in phrase order. It also picks
 * a random skin. A correct DoFillWord marks its entry filled and updates the gap item and the play
 * view's word list. After 0.4 s it swaps the skin to its second texture. OnTrigger chooses between
 * crushing and hitting. Subclasses decide what a hit and a crush do.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public abstract class ObsBase : MonoBehaviour
{
    [SerializeField]
    protected int _ObsId;

    [SerializeField]
    public int _WordID;

    [SerializeField]
    protected Transform _Background;

    [SerializeField]
    protected Transform _WordParent;

    [SerializeField]
    protected MeshRenderer _meshRenderer;

    /// <summary>
    /// Found in Init from the children, so the obstacle needs a Collider somewhere below it.
    /// </summary>
    protected Collider _collider;


    private ThesaurusDataItem _thesaurusDataItem;

    private List<FillWordItem> listFillWordItem = new List<FillWordItem>();

    private List<Text> listWordItem = new List<Text>();

    /// <summary>
    /// Keyed by the missing character. A character that is missing twice shares one entry, so a
    /// single input fills both gaps.
    /// </summary>
    private Dictionary<string, FillWord> dicFillWord = new Dictionary<string, FillWord>();

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so Init picks a skin from 3 to 7.
    /// Textures are named Obs_{id}_1 before filling and Obs_{id}_2 after.
    /// </summary>
    private int obsSkinId = 3;
    public ThesaurusDataItem ThesaurusDataItem { get { return _thesaurusDataItem; } }

    public ObsDataItem ObsDataItem { get; private set; }

    class FillWord
    {
        public bool IsFill;
        public FillWordItem FillWordItem;
    }
    /// <summary>
    /// Throws when the obstacle id has no data row. The texture is loaded after the phrase is built
    /// and hidden, so the skin can appear later than the phrase.
    /// </summary>
    public async void Init()
    {
        _collider = transform.GetComponentInChildren<Collider>();
        _collider.enabled = true;
        ObsDataItem = DataModuleManger.GetDataModule<ObsDataModule>().GetData(_ObsId);
        if (ObsDataItem == null)
        {
            throw new Exception("Obs表中检索不到此ObsId" + "   ObsId = " + _ObsId);
        }
        LoadThesaurusData();
        RefreshWord();
        WordActive(false);

        //皮肤
        obsSkinId = UnityEngine.Random.Range(3, 8);
        Texture texture = await ResourcesManager.Load<Texture>($"Obs_{obsSkinId}_1", "Texture/Obs/", GameConfig.fileExtPng);
        _meshRenderer.material.mainTexture = texture;
    }

    private void LoadThesaurusData()
    {
        _thesaurusDataItem = DataModuleManger.GetDataModule<ThesaurusDataModule>().GetData(_WordID);
        if (_thesaurusDataItem == null)
        {
            throw new Exception("词库ID匹配不到数据，id = " + _WordID);
        }
        //填补的字数据
        dicFillWord.Clear();
        // Called before ListFill is read, which suggests it fills that list. Every entry then
        // starts unfilled, which also resets the entries on a second Init.
        _thesaurusDataItem.GetFillWord();
        for (int i = 0; i < _thesaurusDataItem.ListFill.Count; i++)
        {
            if (!dicFillWord.ContainsKey(_thesaurusDataItem.ListFill[i]))
            {
                dicFillWord[_thesaurusDataItem.ListFill[i]] = new FillWord();
            }
            dicFillWord[_thesaurusDataItem.ListFill[i]].IsFill = false;
        }

    }

    /// <summary>
    /// Each spawn is awaited in turn, so items are added to _WordParent in phrase order. A "#" in
    /// ListAllWord marks a gap and gets a fill item linked to its dictionary entry. Every other
    /// character gets a plain text item.
    /// </summary>
    private async void RefreshWord()
    {
        for (int i = 0; i < _thesaurusDataItem.ListAllWord.Count; i++)
        {
            //如果此字是填充的
            if(_thesaurusDataItem.ListAllWord[i].Equals("#"))
            {
                FillWordItem fillWordItem = await PoolManager.Spawn<FillWordItem>("picFillWord", "Prefab/Level/Word/", Vector3.zero,_WordParent);
                fillWordItem.transform.localPosition = Vector3.zero;
                fillWordItem.transform.localScale = Vector3.one;
                dicFillWord[_thesaurusDataItem.ListWord[i]].FillWordItem = fillWordItem;
                listFillWordItem.Add(fillWordItem);
            }
            //如果不是
            else
            {
                Text text = await PoolManager.Spawn<Text>("lblWord", "Prefab/Level/Word/", Vector3.zero,_WordParent);
                text.text = _thesaurusDataItem.ListAllWord[i];
                text.transform.localPosition = Vector3.zero;
                text.transform.localScale = Vector3.one;
                listWordItem.Add(text);
            }
        }
    }

    /// <summary>
    /// 填补文字
    /// </summary>
    /// <param name="word"></param>
    public async virtual void DoFillWord(string word)
    {
        // A character that is not missing, or is already filled, does nothing. This guards against
        // counting the same input twice.
        if (dicFillWord.TryGetValue(word, out FillWord fill))
        {
            if (fill.IsFill == false)
            {
                dicFillWord[word].IsFill = true;
                dicFillWord[word].FillWordItem.DoFillWord(word);
                SingleBase<UIManager>.getInstance.GetView<UIPlayView>().ViewController.RemoveWord(word);

                // The skin swap runs as a coroutine, so the filled character shows for 0.4 seconds
                // before the texture changes.
                TaskManager.CreateTask(YieldChangeObs());
            }
        }
    }

    private IEnumerator YieldChangeObs()
    {
        yield return new WaitForSeconds(0.4f);
        ChangeObs();
    }

    /// <summary>
    /// 更换障碍物皮肤
    /// </summary>
    private async void ChangeObs()
    {
        Texture texture = await ResourcesManager.Load<Texture>($"Obs_{obsSkinId}_2", "Texture/Obs/", GameConfig.fileExtPng);
        _meshRenderer.material.mainTexture = texture;
    }

    /// <summary>
    /// 检查填入文字是否正确
    /// </summary>
    /// <param name="word"></param>
    /// <returns></returns>
    public bool IsDoFillWord(string word)
    {
        if (dicFillWord.TryGetValue(word, out FillWord fill))
        {
            if (fill.IsFill == false)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取下一个需要填写的单词
    /// </summary>
    /// <returns></returns>
    public string GetNotFillWord()
    {
        // Returns the first unfilled character in dictionary order, or null once all are filled.
        foreach (var item in dicFillWord)
        {
            if (item.Value.IsFill == false)
            {
                return item.Key;
            }
        }
        return null;
    }

    /// <summary>
    /// Also returns true when the phrase has no gaps, so such an obstacle is always crushed.
    /// </summary>
    public bool IsAllFill()
    {
        foreach (var item in dicFillWord)
        {
            if (item.Value.IsFill == false)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 触发器
    /// </summary>
    /// <param name="actor"></param>
    public virtual void OnTrigger(Cmp_ActorController actor)
    {
        ActorBuff actorBuff = actor.ActorComponent.GetActorComponent<ActorBuff>();
        if (actorBuff.IsHasBuff(BuffType.Invincible) || actorBuff.IsHasBuff(BuffType.Sprint))
        {
            foreach (var item in dicFillWord)
            {
                if (item.Value.IsFill == false)
                {
                    SingletonMono<LevelManager>.Instance.CurLevelItem.LevelRunway.DoFillWord(item.Key);
                }
            }
            OnCrush(actor);
            return;
        }
        if (IsAllFill())
        {
            OnCrush(actor);
            return;
        }
        OnHit(actor);
    }

    /// <summary>
    /// 撞击时执行的内容
    /// </summary>
    protected abstract void OnHit(Cmp_ActorController actor);

    protected async virtual void OnCrush(Cmp_ActorController actor)
    {
    }

    /// <summary>
    /// Adds gold for this obstacle through the level's actor data component.
    /// </summary>
    protected async void ShowGoldTip()
    {
        SingletonMono<LevelManager>.Instance.CurLevelItem.ActorComponent.GetActorComponent<Cmp_ActorData>().AddGold(this);
    }

    public void ReleaseWord()
    {
        for (int i = 0; i < listWordItem.Count; i++)
        {
            PoolManager.Despawn(listWordItem[i].gameObject);
        }
        for (int i = 0; i < listFillWordItem.Count; i++)
        {
            PoolManager.Despawn(listFillWordItem[i].gameObject);
        }
        listWordItem.Clear();
        listFillWordItem.Clear();
    }

    /// <summary>
    /// Shows or hides the whole phrase by toggling _WordParent.
    /// </summary>
    public void WordActive(bool isActive)
    {
        _WordParent.gameObject.SetActive(isActive);
    }

}
