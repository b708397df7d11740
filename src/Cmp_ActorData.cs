/// <summary>
/// 角色数据组件
/// </summary>
public class Cmp_ActorData : ComponentBase<Cmp_ActorData>
{
    public ActorType ActorType
    {
        get;
        protected set;
    }

    public User_BattleData BattleUserData
    {
        get;
        private set;
    }

    /// <summary>
    /// Must run before AddGold, which forwards to the bound User_BattleData. ActorComponent.OnInit
    /// calls it first.
    /// </summary>
    public void OnBinding(User_BattleData user)
    {
        this.BattleUserData = user;
    }

    public void AddGold(ObsBase obs)
    {
        this.BattleUserData.AddGold(obs);
    }
}
