/*
 * Loads Thesaurus_Item rows indexed by ID. Each ThesaurusDataItem splits its word into single
 * characters and, on request, blanks one out to form a fill-in question. GetFillWord must run
 * before ListAllWord or ListFill are read, and each call rebuilds both lists.
 */
using System.Collections.Generic;
using System.Linq;
using LocalModels.Bean;
using UnityEngine;

public class ThesaurusDataModule : DataModuleBase<Thesaurus_Item, ThesaurusDataItem>
{
    public ThesaurusDataModule() : base(DataModuleManger.localModelManager.GetThesaurus_ItemModelInstance()
        .GetAllElements())
    {
        for (int i = 0; i < listData.Count; ++i)
        {
            dicData[listData[i].DataTemp.ID] = listData[i];
        }
    }
}

public class ThesaurusDataItem : DataItemBase<Thesaurus_Item>
{
    private List<string> listWord = new List<string>();

    public List<string> ListWord
    {
        get { return listWord; }
    }

    public List<string> ListAllWord = new List<string>();
    public List<string> ListFill = new List<string>();

    public ThesaurusDataItem(Thesaurus_Item t) : base(t)
    {
        // Each char becomes its own string, so ListWord holds one entry per UTF-16 character of
        // Word.
        for (int i = 0; i < DataTemp.Word.Length; ++i)
        {
            string str = DataTemp.Word[i].ToString();
            listWord.Add(str);
        }
    }

    /// <summary>
    /// ListAllWord gets the word with "#" at the blanked spot, and ListFill gets the removed
    /// character. Example: Word ABCD with FillWord C gives A, B, #, D and C.
    /// </summary>
    public void GetFillWord()
    {
        ListAllWord.Clear();
        ListFill.Clear();
        // 挖掉词组中的一个字符，未指定时随机挑选
        if (string.IsNullOrEmpty(DataTemp.FillWord))
        {
            // Integer Random.Range excludes the max, so any position can be chosen. An empty word
            // leaves both lists empty.
            int fillIndex = Random.Range(0, ListWord.Count);
            for (int i = 0; i < ListWord.Count; ++i)
            {
                if (fillIndex == i)
                {
                    ListFill.Add(listWord[i]);
                    ListAllWord.Add("#");
                }
                else
                {
                    ListAllWord.Add(ListWord[i]);
                }
            }
        }
        else
        {
            // Matches the first equal character. If FillWord is not found, or is longer than one
            // character, the index is -1, no blank is made and ListFill stays empty.
            int fillIndex = ListWord.FindIndex(x => x == DataTemp.FillWord);
            for (int i = 0; i < ListWord.Count; ++i)
            {
                if (fillIndex == i)
                {
                    ListFill.Add(listWord[i]);
                    ListAllWord.Add("#");
                }
                else
                {
                    ListAllWord.Add(ListWord[i]);
                }
            }
        }
    }
}
