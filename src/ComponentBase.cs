/*
 * Base class for actor components. The self-referencing type parameter T lets each component
 * register on the ActorComponent under its own concrete type during Awake, so GetActorComponent<T>
 * returns it typed. OnRelease runs the UnRegisterEvent hook, which subclasses override to drop
 * their event subscriptions. BehaviourInfo and BehaviorEvent describe a clip's length, loop flag
 * and a timed UnityEvent for Inspector setup.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

public abstract class ComponentBase<T> : SerializedMonoBehaviour, IComponentBase where T : ComponentBase<T>
{
    /// <summary>
    /// 所属角色
    /// </summary>
    public ActorComponent ActorComponent { get; protected set; }

    protected virtual void Awake()
    {
        // The ActorComponent must sit on the same GameObject. Subclasses that override Awake must
        // call base so the component gets registered.
        ActorComponent = GetComponent<ActorComponent>();
        RegisterComponent();
    }

    private void RegisterComponent()
    {
        ActorComponent.RegisterComponent<T>(this as T);
    }

    private void UnRegisterComponent()
    {
        ActorComponent.UnRegisterComponent<T>();
    }

    protected virtual void UnRegisterEvent()
    {
        
    }

    public virtual void OnRelease()
    {
        UnRegisterEvent();
    }
}

//时间轴事件
public class AnimationEvent : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}

/// <summary>
/// BUFF信息
/// </summary>
[Serializable]
public class BehaviourInfo
{
    /// <summary>
    /// BUFF剪辑
    /// </summary>
    public AnimationClip AnimationClip;

    /// <summary>
    /// Buff剪辑时长
    /// </summary>
    [SerializeField]
    private float _ClipLength = 0;

    /// <summary>
    /// 是否是循环动画
    /// </summary>
    [SerializeField]
    private bool _IsLoop = false;

    public float ClipLength
    {
        get { return _ClipLength; }
    }

    public bool IsLoop
    {
        get { return _IsLoop; }
    }

    /// <summary>
    /// 通过动画剪辑拿到长度和循环信息
    /// </summary>
    private void OnGetInfo()
    {
        // Without a clip, the stored length and loop flag are kept as they are.
        if (AnimationClip == null)
        {
            return;
        }

        _IsLoop = AnimationClip.isLooping;
        _ClipLength = AnimationClip.length;
    }

    //BUFF事件
    public BehaviorEvent Event;
}
