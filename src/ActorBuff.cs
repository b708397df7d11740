/*
 * Tracks the buffs active on one actor and the behavior objects that apply them. Adding a buff
 * first releases an existing one with the same BuffId, so the new buff replaces it. AddSpeed and
 * Sprint buffs get a BuffBase wrapper bound to the actor's Cmp_ActorController; other types are
 * only stored. Release goes through the wrapper when one matches, so its effect is undone before
 * the data is cleared.
 */
using System.Collections.Generic;

public class ActorBuff : ComponentBase<ActorBuff>
{
    private List<BuffData> listBuff = new List<BuffData>();
    private List<BuffBase> listBuffFunction = new List<BuffBase>();

    public void AddBuff(BuffData buffData)
    {
        if (listBuff.Count > 0)
        {
            var buffSame = listBuff.Find(x => x.BuffTemp.BuffId == buffData.BuffTemp.BuffId);
            if (buffSame != null)
            {
                // The old buff goes through BuffManager rather than this class's ReleaseBuff, so
                // its BuffData is also returned to the pool.
                BuffManager.Instance.ReleaseBuff(this, buffSame);
            }
        }

        listBuff.Add(buffData);
        switch (buffData.BuffTemp.BuffType)
        {
            case BuffType.AddSpeed:
                listBuffFunction.Add(new Buff_AddSpeed(buffData, ActorComponent.GetActorComponent<Cmp_ActorController>()));
                break;
            case BuffType.Sprint:
                listBuffFunction.Add(new Buff_Sprint(buffData, ActorComponent.GetActorComponent<Cmp_ActorController>()));
                break;
        }
        // Started only after the wrapper exists, so the wrapper's Do is already hooked to
        // ActionDoBuff when the delay ends.
        buffData.StartBuff();
    }

    public void ReleaseBuff(BuffData buff)
    {
        bool isRelease = false;
        // Wrappers are matched by instance id; DoRelease undoes the effect and then calls
        // buff.ReleaseBuff itself.
        for (var i = 0; i < listBuffFunction.Count; i++)
        {
            if (buff.BuffInstanceId == listBuffFunction[i].buffData.BuffInstanceId)
            {
                listBuffFunction[i].DoRelease();
                listBuffFunction.RemoveAt(i);
                isRelease = true;
                break;
            }
        }

        // A buff without a wrapper is released directly here.
        if (!isRelease)
        {
            buff.ReleaseBuff();
        }
        listBuff.Remove(buff);
    }

    public BuffData GetBuff(int buffId)
    {
        if (listBuff.Count <= 0)
        {
            return null;
        }

        return listBuff.Find(x => x.BuffTemp.BuffId == buffId);
    }

    public BuffData GetBuff(BuffType buffType)
    {
        if (listBuff.Count <= 0)
        {
            return null;
        }

        return listBuff.Find(x => x.BuffTemp.BuffType == buffType);
    }

    public BuffData GetBuff(BuffType buffType, BuffReleaseType releaseType)
    {
        if (listBuff.Count <= 0)
        {
            return null;
        }

        return listBuff.Find(x => x.BuffTemp.BuffType == buffType && x.BuffTemp.BuffReleaseType == releaseType);
    }

    public bool IsHasBuff(BuffType buffType)
    {
        if (listBuff.Count <= 0)
        {
            return false;
        }
        else
        {
            return listBuff.Find(x => x.BuffTemp.BuffType == buffType) != null;
        }

    }

    public override void OnRelease()
    {
        base.OnRelease();
        // Each pass ends in this class's ReleaseBuff, which removes listBuff[0]; that removal is
        // what lets the loop finish.
        while (listBuff.Count > 0)
        {
            BuffManager.Instance.ReleaseBuff(this, listBuff[0]);
        }
        listBuff.Clear();
    }
}
