/*
 * LoadActor instantiates the named prefab from Prefab/Actor/ through ResourcesManager, then runs
 * OnInit, which binds the battle data, registers the actor and applies the equipped skin.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LocalModels.Bean;
using UnityEngine;

public class ActorManager : SingleBase<ActorManager>
{
    private Dictionary<ActorType, List<ActorComponent>> dicActor = new Dictionary<ActorType, List<ActorComponent>>();

    public async Task<ActorComponent> LoadActor(User_BattleData userInfo, string prefabName = "Actor", Transform parent = null)
    {
        var actor = await ResourcesManager.Instantiate<ActorComponent>(prefabName,"Prefab/Actor/",parent);
        actor.OnInit(userInfo);
        return actor;
    }

    public void Register(ActorComponent actor)
    {
        if (!dicActor.ContainsKey(actor.ActorType))
        {
            dicActor[actor.ActorType] = new List<ActorComponent>();
        }
        dicActor[actor.ActorType].Add(actor);
    }

    public void UnRegister(ActorComponent actor)
    {
        if (dicActor.ContainsKey(actor.ActorType))
        {
            dicActor[actor.ActorType].Remove(actor);
        }
    }
}
