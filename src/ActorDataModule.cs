/*
 * Wraps every Actor_Item row from the local model manager in an ActorDataItem through the shared
 * base constructor.
 */
using LocalModels.Bean;

public class ActorDataModule : DataModuleBase<Actor_Item, ActorDataItem>
{
    public ActorDataModule() : base(DataModuleManger.localModelManager.GetActor_ItemModelInstance().GetAllElements())
    {
    }
}

public class ActorDataItem : DataItemBase<Actor_Item>
{
    public ActorDataItem(Actor_Item t) : base(t)
    {
    }
}
