/*
 * Despawns its GameObject back into PoolManager a set number of seconds after each enable.
 * Disabling stops the pending timer, so a reused object starts a fresh countdown.
 */
using System.Collections;
using UnityEngine;

public class AutoDeSpawn : MonoBehaviour
{
    //回收时间
    public float time;
    TaskManager.TaskState task;

    private void OnEnable()
    {
        task = TaskManager.CreateTask(YieldDeSpawn());
    }

    private void OnDisable()
    {
        task.Stop();
        task = null;
    }
    private IEnumerator YieldDeSpawn()
    {
        yield return new WaitForSeconds(time);
        PoolManager.Despawn(this.gameObject);
        //回收清空协程
        task = null;

    }
}
