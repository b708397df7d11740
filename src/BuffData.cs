/*
 * Holds one applied buff: its template, a unique instance id and the coroutine task that times it.
 * StartBuff launches YieldTick, which waits Delay seconds of frame time and then raises
 * ActionDoBuff. For Time-release buffs it then waits Duration seconds and asks BuffManager to
 * release it. The GetBuffTemp methods also reinitialize instances taken back from the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuffData
{
    public int BuffInstanceId { get; private set; }
    public BuffTemp BuffTemp { get; private set; }
    public Action ActionDoBuff;
    public Action ActionReleaseBuff;
    public ActorBuff ActorBuff;
    private float time;
    private TaskManager.TaskState _taskState;

    public BuffData(int buffId, ActorBuff actorBuff)
    {
        GetBuffTemp(buffId, actorBuff);
    }

    public BuffData(BuffType buffType, BuffReleaseType buffReleaseType, ActorBuff actorBuff)
    {
        GetBuffTemp(buffType, buffReleaseType, actorBuff);

    }

    public void GetBuffTemp(BuffType buffType,BuffReleaseType buffReleaseType, ActorBuff actorBuff)
    {
        ActorBuff = actorBuff;
        // Every assignment takes a new id, so a pooled object reused for another buff cannot match
        // the wrapper of its earlier use.
        BuffInstanceId = BuffManager.GetBuffInstanceIndex();
        BuffTemp= BuffManager.GetBuffTemp(buffType, buffReleaseType);
    }

    public void GetBuffTemp(int buffId,ActorBuff actorBuff)
    {
        ActorBuff = actorBuff;
        BuffInstanceId = BuffManager.GetBuffInstanceIndex();
        BuffTemp = BuffManager.GetBuffTemp(buffId);
    }

    public void StartBuff()
    {
        // Reset because pooled instances keep their last elapsed time.
        time = 0;
        _taskState = TaskManager.CreateTask(YieldTick(), true);
    }

    private IEnumerator YieldTick()
    {
        while (time < BuffTemp.Delay)
        {
            yield return GameConfig.WaitForEndOfFrame;
            // Time advances once per end of frame, so a Delay of 0.5 at 60 fps takes about 30
            // frames.
            time += Time.deltaTime;
        }

        DoBuff();
        // Only Time buffs release themselves; others stay until released elsewhere.
        if (this.BuffTemp.BuffReleaseType == BuffReleaseType.Time)
        {
            time = 0;
            while (time < BuffTemp.Duration)
            {
                yield return GameConfig.WaitForEndOfFrame;
                time += Time.deltaTime;
            }
            BuffManager.Instance.ReleaseBuff(ActorBuff, this);
        }
    }

    private void DoBuff()
    {
        ActionDoBuff?.Invoke();
    }

    public void ReleaseBuff()
    {
        _taskState.Stop();
        _taskState = null;
        // The template is cleared here, so cleanup that reads BuffValue must run before this call,
        // as BuffBase.DoRelease does.
        ClearBuff();
        ActionReleaseBuff?.Invoke();
    }

    private void ClearBuff()
    {
        BuffTemp = null;
    }
}
