/*
 * Binds an array of data to pooled item views under a content transform. Items are reused by
 * position, more are spawned when the array grows, and extras are despawned when it shrinks. Each
 * item is bound with its data, this list and its index, and ListData is rebuilt to match.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class UIMultiplexList<Item, Data> : UIMultiplexListBase where Item : UIMultiplexItemBase<Data>
{
    public List<Item> ListItem { get; private set; } = new List<Item>();
    public List<Data> ListData { get; private set; } = new List<Data>();

    public UIMultiplexList(Transform content)
    {
        _content = content;
        // The item type's full name is both the prefab name and the folder in the spawn path.
        _itemPrefabName = typeof(Item).ToString();
    }

    public virtual async System.Threading.Tasks.Task OnRefreshList(Data[] dataArray)
    {
        // A null or empty array returns early and leaves the current items and data as they were.
        if (dataArray == null || dataArray.Length == 0)
        {
            return;
        }

        ListData.Clear();
        for (int i = 0; i < dataArray.Length; i++)
        {
            Data data = dataArray[i];
            Item item = null;
            // A slot that already exists is rebound instead of respawned.
            if (i < ListItem.Count)
            {
                item = ListItem[i];
            }

            if (item == null)
            {
                Transform itemParent = _content;
                // A missing slot is spawned and awaited in order, so items and data stay aligned
                // by index.
                item = await PoolManager.Spawn<Item>(_itemPrefabName, $"Prefab/UIItem/{_itemPrefabName}/", Vector3.zero, itemParent);
                item.BaseTransform.localPosition = Vector3.zero;
                item.RectTransform.anchoredPosition = Vector3.zero;
                item.BaseTransform.localRotation = Quaternion.identity;
                item.BaseTransform.localScale = Vector3.one;

                ListItem.Add(item);
            }

            item.OnBindingData(data, this, i);
            ListData.Add(data);
        }

        // Example: with 5 items and 3 data, items 3 and 4 are despawned, and RemoveRange(3, 2)
        // drops them from the list.
        for (int j = ListData.Count; j < ListItem.Count; j++)
        {
            Item item = ListItem[j];
            PoolManager.Despawn(item.gameObject);
        }
        ListItem.RemoveRange(ListData.Count, ListItem.Count - ListData.Count);

    }

    public Item GetItem(int index)
    {
        if (index < ListItem.Count)
        {
            return ListItem[index];
        }
        // An index at or past the end returns null.
        return default(Item);
    }
}
