/*
 * Shows the mesh groups that match the equipped skin. On enable it subscribes to skin changes and
 * applies the currently equipped id; on disable it unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 皮肤列表
/// </summary>
public class SkinMesh : MonoBehaviour
{
    [SerializeField] private List<SkinMeshItem> _ListMesh = new List<SkinMeshItem>();

    public void OnEnable()
    {
        EventManager.ActionOnSkinChange += EventManagerOnActionOnSkinChange;
        EventManagerOnActionOnSkinChange(GameManager.Instance.PlayerInfo.EquipSkinId);
    }

    public void EventManagerOnActionOnSkinChange(int id)
    {
        for (int i = 0; i < _ListMesh.Count; i++)
        {
            _ListMesh[i].Show(id);
        }
    }

    private void OnDisable()
    {
        EventManager.ActionOnSkinChange -= EventManagerOnActionOnSkinChange;
    }
}

[System.Serializable]
public class SkinMeshItem
{
    public int ID;

    public List<GameObject> listMesh;

    public void Show(int skinId)
    {
        for (int i = 0; i < listMesh.Count; i++)
        {
            // Objects are active only when their item's ID equals the id, so an id that matches no
            // item hides every mesh.
            listMesh[i].gameObject.SetActive(skinId == this.ID);
        }
    }
}
