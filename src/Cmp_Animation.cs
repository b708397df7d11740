/*
 * Sets parameters on the actor's Animator by AnimationVariable. While the game waits to start, it
 * plays a random idle variant every 5.5 to 7 seconds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class Cmp_Animation : ComponentBase<Cmp_Animation>
{
    Dictionary<AnimationVariable, string> dicAnimationVariableName = new Dictionary<AnimationVariable, string>();

    public Animator Animator
    {
        get { return ActorComponent.Animator; }
    }

    public void PlayAnimation(string stateName)
    {
        ActorComponent.Animator.Play(stateName);
    }

    public void SetAnimationVariable(AnimationVariable variable, float value)
    {
        ActorComponent.Animator.SetFloat(GetAnimationVariableName(variable), value);
    }

    public void SetAnimationVariable(AnimationVariable variable, bool value)
    {
        ActorComponent.Animator.SetBool(GetAnimationVariableName(variable), value);
    }

    public void SetAnimationVariable(AnimationVariable variable, int value)
    {
        ActorComponent.Animator.SetInteger(GetAnimationVariableName(variable), value);
    }

    public void SetAnimationVariable(AnimationVariable variable)
    {
        ActorComponent.Animator.SetTrigger(GetAnimationVariableName(variable));
    }

    /// <summary>
    /// Parameter names are the enum member names, cached after first use, so the Animator's
    /// parameters must be named exactly like the AnimationVariable members.
    /// </summary>
    private string GetAnimationVariableName(AnimationVariable variable)
    {
        if (!dicAnimationVariableName.ContainsKey(variable))
        {
            dicAnimationVariableName[variable] = variable.ToString();
        }

        return dicAnimationVariableName[variable];
    }

    float time = 0;
    float randomTime = 0;
    int idleIndex = -1;

    private void Update()
    {
        if (SingletonMono<GameManager>.Instance.GameState == GameState.Ready)
        {
            // time and randomTime both start at 0, so the first waiting frame plays an idle at
            // once. The timer only advances during Ready.
            if (time >= randomTime)
            {
                OnRandomIdle();
                DoIdle();
            }

            time += Time.deltaTime;
        }
    }

    private void OnRandomIdle()
    {
        randomTime = Random.Range(5.5f, 7f);
        time = 0;
        // Integer range, so idleIndex is 0 to 7.
        idleIndex = Random.Range(0, 8);
    }
    
    private void DoIdle()
    {
        SetAnimationVariable(AnimationVariable.IdleIndex, idleIndex);
        Wait();
    }

    /// <summary>
    /// IdleIndex returns to -1 after 300 ms, so the chosen idle is requested once rather than held.
    /// </summary>
    private async void Wait()
    {
        await System.Threading.Tasks.Task.Delay(300);
        SetAnimationVariable(AnimationVariable.IdleIndex, -1);
    }
}
