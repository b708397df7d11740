/*
 * Wraps a TaskManager.TaskState so callers can start, stop, pause and resume a coroutine through
 * one object, with the state's Finished notification relayed as this object's Finished event.
 */
using System.Collections;

public class Task
{
    public delegate void FinishedHandler(bool manual);
    public event FinishedHandler Finished;

    private TaskManager.TaskState task;

    public bool Running
    {
        get { return task.Running; }
    }

    public bool Paused
    {
        get { return task.Paused; }
    }

    public Task(IEnumerator c, bool autoStart = true)
    {
        // The TaskState is created unstarted, so it runs once, from Start.
        task = TaskManager.CreateTask(c, false);
        // Subscribed before Start so the relay is in place before the coroutine begins running.
        task.Finished += TaskFinished;
        if (autoStart)
        {
            Start();
        }
    }

    public void Start()
    {
        task.Start();
    }

    public void Stop()
    {
        task.Stop();
    }

    public void Pause()
    {
        task.Pause();
    }

    public void Unpause()
    {
        task.Unpause();
    }

    private void TaskFinished(bool manual)
    {
        Finished?.Invoke(manual);
    }
}
