/*
 * Loads one level at a time and holds its state for other code to read. LoadLevel resets the input
 * counter, looks up the level's data row, builds the level prefab from that row under _LevelRoot,
 * and awaits its Init. The data must be read first because the prefab name comes from it.
 * SetInputWordCount keeps the shown counter in step with the play view, and Release tears the
 * level item down.
 */
using System;
using UnityEngine;
using UnityEngine.U2D;

public class LevelManager : SingletonMono<LevelManager>
{
    #region 字段

    [SerializeField]
    private Transform _LevelRoot;

    #endregion 字段

    #region 属性

    public LevelItem CurLevelItem { get; private set; }

    public int CurLevelId { get; private set; }

    public LevelDataItem CurLevelData { get; private set; }

    public int InputWordCount { get; private set; }

    #endregion 属性

    #region 方法

    /// <summary>
    /// The counter resets before anything else, so a level that fails to load still starts from
    /// zero.
    /// </summary>
    public async System.Threading.Tasks.Task LoadLevel(int levelId)
    {
        InputWordCount = 0;
        CurLevelId = levelId;
        CurLevelData = DataModuleManger.GetDataModule<LevelDataModule>().GetData(levelId);
        CurLevelItem = await ResourcesManager.Instantiate<LevelItem>(CurLevelData.DataTemp.LvlPrefab, "Prefab/Level/Lvl/", _LevelRoot);
        await CurLevelItem.Init();
    }

    /// <summary>
    /// With isRes the count is set outright. Otherwise count is subtracted, so a call with 1 lowers
    /// 5 to 4. The play view is refreshed only when it is open.
    /// </summary>
    public void SetInputWordCount(int count, bool isRes = false)
    {
        if (isRes)
        {
            InputWordCount = count;
        }
        else
        {
            InputWordCount -= count;
        }
        UIPlayView view = SingleBase<UIManager>.getInstance.GetView<UIPlayView>();

        if (view != null)
        {
            view.RefreshInputCount(InputWordCount);
        }
    }

    /// <summary>
    /// CurLevelItem is cleared even when it was already null, so calling this twice is harmless.
    /// </summary>
    public void Release()
    {
        if (CurLevelItem != null)
            CurLevelItem.Release();
        CurLevelItem = null;
    }

    #endregion 方法
}
