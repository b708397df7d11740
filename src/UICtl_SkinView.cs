/*
 * Controller for the skin screen. It spawns the showcase actor in its idle pose, forwards skin
 * choices to it, and returns it to the pool when the view closes.
 */
using UnityEngine;

public class UICtl_SkinView : UIControllerBase<UISkinView>
{
    private ActorShow _actorShow;

    public async void ShowActor(bool isComplete)
    {
        _actorShow = await PoolManager.Spawn<ActorShow>("ActorShow","Prefab/Actor/",new Vector3(0,10000f,0));
        _actorShow.ShowAnimation("Idle");
    }

    public void SelectSKin(int skinId)
    {
        // Selections made before the async spawn finishes are dropped.
        if (_actorShow != null)
        {
            _actorShow.EventManagerOnActionOnSkinChange(skinId);
        }
    }
	
	protected override void OnViewCloseEvent()
    {
        base.OnViewCloseEvent();
        if (_actorShow != null)
        {
            PoolManager.Despawn(_actorShow.gameObject); 
        }
    }
}
