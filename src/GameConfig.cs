/*
 * Shared read-only constants: folder prefixes and extensions that ResourcesManager joins into
 * asset addresses, atlas and image names, timing and reward values, a tiered price lookup and
 * cached coroutine yield instructions.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameConfig
{
    #region 文件路径
    /// <summary>
    /// GetView and GetItem append the class name and .prefab to these prefixes, so a UI prefab must
    /// be stored here under its class name.
    /// </summary>
    public const string UIViewPath = "Prefab/UI/View/";
    public const string UIItemPath = "Prefab/UI/Item/";
    public const string GameItem = "Prefab/GameItem/";
    public const string SoundPath = "Sound/";
    public const string PathAtlas = "Atlas/";
    public const string TexturePath = "Textures/";
    public const string ActorPrefabPath = "Prefab/Actor/";
    public const string LevelPath = "Prefab/Level/Lvl/";
    public const string LevelUserItemPath = "Prefab/Level/User/";
    public const string LevelRunwayPath = "Prefab/Level/LevelRunway/";
    public const string LevelWordPath = "Prefab/Level/Word/";
    public const string TipPath = "Prefab/Level/Tip/";
    public const string EffectPath = "Effect/";
    public const string SkinPath = "Texture/Skin/";
    public const string ObsTexturePath = "Texture/Obs/";
    #endregion

    #region 资源类型
    public const string fileExtPrefabe = ".prefab";
    public const string fileExtAsset = ".asset";
    public const string fileExtJpg = ".jpg";
    public const string fileExtAtlas = ".spriteatlas";
    public const string fileExtSound = ".mp3";
    public const string fileExtPng = ".png";
    #endregion

    #region 图集名称
    public const string Atlas_GameIcon = "Atlas_GameIcon";
    public const string Atlas_SkinIcon = "Atlas_SkinIcon";
    public const string Atlas_UI = "Atlas_UI";
    #endregion

    #region 图片表现
    /// <summary>
    /// 金币ICon
    /// </summary>
    public const string GoldImage = "U_Z_zhujiemian019";
    /// <summary>
    /// 钱币ICon
    /// </summary>
    public const string DiamondImage = "U_zhujiemian_019";
    #endregion

    #region 填词时间间隔
    /// <summary>
    /// 填词时间间隔值
    /// </summary>
    public const float FillWordIntervalTime = 0.5f;
    #endregion

    public const float NotToleranceFillWordFailDieDuration = 10f;
    public const int SkinVideoAddGoldValue = 500;

    /// <summary>
    /// Price tiers keyed by the largest count each one covers; the int.MaxValue key catches every
    /// count above 3.
    /// </summary>
    private static readonly Dictionary<int, int> DicInputCountPrice = new Dictionary<int, int>
    {
        { 1,250},
        {2 ,180},
        {3,80},
        {int.MaxValue,50 },
    };


    public static int GetInputCountPrice(int needCount)
    {
        foreach (var item in GameConfig.DicInputCountPrice)
        {
            // Returns the value of the first key, in enumeration order, that is at least
            // needCount: 2 gives 180, 3 gives 80 and 7 gives 50, while zero or less falls into the
            // first tier at 250.
            if (needCount <= item.Key) return item.Value;
        }
        return 0;
    }

    /// <summary>
    /// Shared instances that coroutines can yield again and again instead of allocating a new wait
    /// each time.
    /// </summary>
    public static readonly WaitForEndOfFrame WaitForEndOfFrame = new WaitForEndOfFrame();
    public static readonly WaitForSeconds WaitForSeconds_One = new WaitForSeconds(1);
}
