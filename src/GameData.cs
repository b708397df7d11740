/*
 * Player save data kept as JSON in PlayerPrefs under "GameDataJson". Init loads it and falls back
 * to a new object when nothing is stored or deserialization throws. OnSerializable writes it back.
 * Only members marked JsonProperty are saved, so the cached LevelDataItem is not saved and is
 * fetched lazily from LevelDataModule.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class GameData
{
    public static GameData Init()
    {
        GameData gameData = null;
        var dataString = PlayerPrefsTools.GetData("GameDataJson", "");

        if (string.IsNullOrEmpty(dataString))
        {
            gameData = new GameData();
        }
        else
        {
            try
            {
                gameData = JsonConvert.DeserializeObject<GameData>(dataString);
            }
            catch
            {
                gameData = new GameData();
            }
        }

        // 初始化一下数据
        gameData.InitData();
        return gameData;
    }

    private void InitData()
    {
    }

    [JsonProperty] public List<int> ListCompleteChapterId = new List<int>();
    [JsonProperty] public List<int> ListCompleteChapterGameId = new List<int>();
    /// <summary>
    /// Private but marked for JSON, so it is saved; a new save starts at level 1.
    /// </summary>
    [JsonProperty] private int _LevelId = 1;
    public int LevelId => _LevelId;
    [JsonProperty] public Dictionary<int, List<int>> DicThesaurus = new Dictionary<int, List<int>>();
    private LevelDataItem _levelDataItem;
    public LevelDataItem LevelDataItem
    {
        get
        {
            // Fetched on first use and cached until LevelComplete refreshes it.
            if (_levelDataItem == null)
            {
                _levelDataItem = DataModuleManger.GetDataModule<LevelDataModule>().GetData(LevelId);
            }

            return _levelDataItem;
        }
    }
    /// <summary>
    /// For example, level 3 becomes 4 and the cache is reloaded for level 4.
    /// </summary>
    public void LevelComplete()
    {
        _LevelId++;
        _levelDataItem = DataModuleManger.GetDataModule<LevelDataModule>().GetData(LevelId);
    }

    public void AddLevelThesaurus(int level, int thesaurusId)
    {
        // Covers both a missing key and a null list, such as one read from JSON; duplicate ids are
        // ignored.
        if (!DicThesaurus.ContainsKey(level))
        {
            DicThesaurus[level] = new List<int>();
        }
        if (DicThesaurus[level] == null)
        {
            DicThesaurus[level] = new List<int>();
        }

        if (!DicThesaurus[level].Contains(thesaurusId))
        {
            DicThesaurus[level].Add(thesaurusId);
        }
    }

    /// <summary>
    /// Changes are persisted only when this is called.
    /// </summary>
    public void OnSerializable()
    {
        string dataStr = JsonConvert.SerializeObject(this);
        PlayerPrefsTools.SetData("GameDataJson", dataStr);
    }
}
