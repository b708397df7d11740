/*
 * An actor component that registers itself on its actor through ComponentBase.
 */
using UnityEngine;

/// <summary>
/// 键盘控制
/// </summary>
public class Cmp_Input : ComponentBase<Cmp_Input>
{
    private void Update()
    {
    }
}
