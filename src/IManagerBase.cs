/*
 * Requires only that each implementer can return a name string.
 */
using UnityEngine;
// 游戏管理器基类接口
public interface IManagerBase
{
    string GetName();
}
