using UnityEngine;
/// <summary>
/// 对象池物品
/// </summary>
public class PoolItem : MonoBehaviour
{
    //初始化的key
    public string key;
}
