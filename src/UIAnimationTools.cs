/*
 * Drives an Animator's Open and Close triggers and relays the state callbacks. On enable it
 * subscribes to every UIStateBehaviorEvent on the animator's states. The play methods store enter
 * and exit callbacks and fire the trigger. When a state named Open or Close is entered or exited,
 * the stored callback for that case runs. UIView passes its close handling as the close exit
 * callback.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class UIAnimationTools : MonoBehaviour
{
    private Animator _animator;

    private const string OpenStateName = "Open";
    private const string CloseStateName = "Close";

    private const string OpenTriggerName = "Open";
    private const string CloseTriggerName = "Close";

    /// <summary>
    /// Each pair is kept until the next play call of the same kind replaces it, so re-entering a
    /// state runs the same callbacks again.
    /// </summary>
    private Action _openEnterEvent;
    private Action _openExitEvent;
    
    private Action _closeEnterEvent;
    private Action _closeExitEvent;
    
    protected void Awake()
    {
        // Awake runs before the first OnEnable, so the animator is set before subscribing.
        _animator = transform.GetComponent<Animator>();
    }

    protected void OnEnable()
    {
        // Handlers from an earlier enable are removed first, so each state calls them once.
        var states=_animator.GetBehaviours<UIStateBehaviorEvent>();
        for (int i=0;i < states.Length;i++)
        {
            states[i].EnterEvent -= OnStateEnterEvent;
            states[i].ExitEvent -= OnStateExitEvent;
            states[i].EnterEvent += OnStateEnterEvent;
            states[i].ExitEvent += OnStateExitEvent;
        }
    }

    public void OnPlayOpenAnimatin(Action openEnterEvent = null,Action openExitEvent=null)
    {
        // Omitted arguments are stored as null and clear callbacks left from an earlier open.
        this._openEnterEvent = openEnterEvent;
        this._openExitEvent = openExitEvent;
        OnPlayAnimation(OpenTriggerName);
    }

    public void OnPlayCloseAnimatin(Action closeEnterEvent = null, Action closeExitEvent = null)
    {
        this._closeEnterEvent = closeEnterEvent;
        this._closeExitEvent = closeExitEvent;
        OnPlayAnimation(CloseTriggerName);
    }

    private void OnPlayAnimation(string triggerName)
    {
        _animator.SetTrigger(triggerName);
    }

    private void OnStateEnterEvent(AnimatorStateInfo stateInfo)
    {
        // Only states named exactly Open or Close fire callbacks, and all other states are
        // ignored.
        if (stateInfo.IsName(OpenStateName))
        {
            _openEnterEvent?.Invoke();
        }
        else if (stateInfo.IsName(CloseStateName))
        {
            _closeEnterEvent?.Invoke();
        }
    }

    private void OnStateExitEvent(AnimatorStateInfo stateInfo)
    {
        if (stateInfo.IsName(OpenStateName))
        {
            _openExitEvent?.Invoke();
        }
        else if (stateInfo.IsName(CloseStateName))
        {
            _closeExitEvent?.Invoke();
        }
    }
}
