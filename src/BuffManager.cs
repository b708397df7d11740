/*
 * Singleton that owns the inspector-set buff templates and a pool of BuffData objects. DoBuff
 * takes an instance from the pool or builds a new one, records it in listQueue and hands it to the
 * actor's AddBuff. ReleaseBuff has the actor release the buff and then returns it to the pool.
 * Static helpers give increasing instance ids and look up templates by id or by type and
 * release-type pair. A lookup with no match returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuffManager : SingletonMono<BuffManager>
{
    [SerializeField] private List<BuffTemp> listBuff = new List<BuffTemp>();

    private Queue<BuffData> listPool = new Queue<BuffData>();
    private List<BuffData> listQueue = new List<BuffData>();

    private BuffData Spawn(BuffType buffType, BuffReleaseType buffReleaseType, ActorBuff actorBuff)
    {
        BuffData buff = null;
        if (listPool.Count > 0)
        {
            buff = listPool.Dequeue();
            // A pooled instance is reinitialized here with a new owner, id and template.
            buff.GetBuffTemp(buffType, buffReleaseType, actorBuff);
        }
        else
        {
            buff = new BuffData(buffType, buffReleaseType, actorBuff);
        }

        listQueue.Add(buff);
        return buff;
    }

    private BuffData Spawn(int buffId, ActorBuff actorBuff)
    {
        BuffData buff = null;
        if (listPool.Count > 0)
        {
            buff = listPool.Dequeue();
            buff.GetBuffTemp(buffId, actorBuff);
        }
        else
        {
            buff = new BuffData(buffId, actorBuff);
        }

        listQueue.Add(buff);
        return buff;
    }
    private void Despawn(BuffData buff)
    {
        listQueue.Remove(buff);
        listPool.Enqueue(buff);
    }
    public void DoBuff(ActorBuff actorBuff, BuffType buffType, BuffReleaseType buffReleaseType)
    {
        actorBuff.AddBuff(Spawn(buffType, buffReleaseType, actorBuff));
    }

    public void DoBuff(ActorBuff actorBuff, int buffId)
    {
        actorBuff.AddBuff(Spawn(buffId, actorBuff));
    }

    public void ReleaseBuff(ActorBuff actorBuff, BuffData buff)
    {
        if (buff.BuffTemp.BuffType == BuffType.AddIncome)
        {
            // An AddIncome buff also switches off the gold effect shown in the play view.
            SingleBase<UIManager>.getInstance.GetView<UIPlayView>().ShowPropGoldEffect(false);
        }
        actorBuff.ReleaseBuff(buff);
        // Pooled only after the actor has released it, so the task is stopped and the template
        // cleared before reuse.
        Despawn(buff);
    }

    /// <summary>
    /// The counter starts at 10000, so the first id handed out is 10001; += returns the new value.
    /// </summary>
    private static int BuffInstanceIndex = 10000;

    public static int GetBuffInstanceIndex()
    {
        return BuffInstanceIndex += 1;
    }
    public static BuffTemp GetBuffTemp(BuffType buffType, BuffReleaseType buffReleaseType)
    {
        // When several templates share the pair, the first in the list is used.
        return Instance.listBuff.Find(x => x.BuffType == buffType && x.BuffReleaseType == buffReleaseType);
    }

    public static BuffTemp GetBuffTemp(int buffId)
    {
        return Instance.listBuff.Find(x => x.BuffId == buffId);
    }
}
