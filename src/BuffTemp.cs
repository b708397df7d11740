using System;
using UnityEngine;

[Serializable]
public class BuffTemp
{
    /// <summary>
    /// Used by ActorBuff to tell a refreshed buff from a new one.
    /// </summary>
    public int BuffId;

    /// <summary>
    /// Buff运用类型
    /// </summary>
    public BuffType BuffType;

    /// <summary>
    /// 持续
    /// </summary>
    public float Duration;

    /// <summary>
    /// 释放类型
    /// </summary>
    public BuffReleaseType BuffReleaseType;

    /// <summary>
    /// Buff值
    /// </summary>
    public int BuffValue;

    /// <summary>
    /// 开始时间
    /// </summary>
    public float Delay;
}
