/*
 * Acts as the root of a game character. Its ComponentBase children register themselves in
 * dicComponent during Awake, and other code reaches them through GetActorComponent. OnInit binds
 * battle data to Cmp_ActorData, registers with ActorManager, applies the equipped skin and
 * subscribes to skin changes. OnRelease undoes those steps, releases every component and destroys
 * the GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏角色控制
/// </summary>
public class ActorComponent : ObjectBase
{
    [SerializeField] private SkinnedMeshRenderer _skinnedMeshRenderer;
    private Animator _animator;
    private Rigidbody _rigidbody;

    private Dictionary<string, IComponentBase> dicComponent = new Dictionary<string, IComponentBase>();


    /// <summary>
    /// Found in children on first access, then cached.
    /// </summary>
    public Animator Animator
    {
        get
        {
            if (_animator == null)
            {
                _animator = GetComponentInChildren<Animator>();
            }

            return _animator;
        }
    }

    /// <summary>
    /// Fetched from this GameObject on first access, then cached.
    /// </summary>
    public Rigidbody Rigidbody
    {
        get
        {
            if (_rigidbody == null)
            {
                _rigidbody = transform.GetComponent<Rigidbody>();
            }

            return _rigidbody;
        }
    }

    public Transform ActorTransform
    {
        get { return transform; }
    }

    public ActorType ActorType { get; private set; }

    public void OnInit(User_BattleData userInfo)
    {
        // Relies on Cmp_ActorData having registered in its Awake, which Unity runs for active
        // objects during Instantiate in ActorManager.LoadActor, before this call. Otherwise
        // GetActorComponent returns null.
        GetActorComponent<Cmp_ActorData>().OnBinding(userInfo);


        RegisterActor();


        // Applies the current skin once here, since the event only reports later changes.
        OnSkinChange(SingletonMono<GameManager>.Instance.PlayerInfo.EquipSkinId);

        EventManager.ActionOnSkinChange += OnSkinChange;
    }

    public void OnRelease()
    {
        // Unsubscribing first keeps skin events from reaching an actor that is being destroyed.
        EventManager.ActionOnSkinChange -= OnSkinChange;
        UnRegisterActor();
        foreach (var item in dicComponent)
        {
            item.Value.OnRelease();
        }

        dicComponent.Clear();
        Object.Destroy(gameObject);
    }

    private async void OnSkinChange(int skinId)
    {
        var skinData = DataModuleManger.GetDataModule<SkinDataModule>().GetData(skinId);
        if (skinData != null)
        {
            var texture = await ResourcesManager.Load<Texture>(skinData.DataTemp.Texture, "Texture/Skin/", ".png");
            // Accessing material gives this renderer its own material instance, so the texture
            // change does not affect other actors.
            _skinnedMeshRenderer.material.mainTexture = texture;
        }
    }

    /// <summary>
    /// 角色注册
    /// </summary>
    private void RegisterActor()
    {
        ActorManager.getInstance.Register(this);
    }

    /// <summary>
    /// 角色注销
    /// </summary>
    private void UnRegisterActor()
    {
        ActorManager.getInstance.UnRegister(this);
    }


    /// <summary>
    /// 组件注册
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="component"></param>
    public void RegisterComponent<T>(T component) where T : ComponentBase<T>
    {
        // The key is the full type name of T, so each component type has one slot. A second
        // registration of the same type is ignored and the first stays.
        string name = typeof(T).ToString();

        if (!dicComponent.ContainsKey(name))
        {
            dicComponent[name] = component;
        }
    }

    /// <summary>
    /// 组件注销
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public void UnRegisterComponent<T>() where T : ComponentBase<T>
    {
        string name = typeof(T).ToString();
        if (dicComponent.ContainsKey(name))
        {
            dicComponent.Remove(name);
        }
    }

    /// <summary>
    /// 获取角色组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetActorComponent<T>() where T : ComponentBase<T>
    {
        string name = typeof(T).ToString();
        IComponentBase component = null;
        if (dicComponent.TryGetValue(name, out component))
        {
            // Returns null when T was never registered.
            return component as T;
        }

        return null;
    }
}
