/*
 * Runs coroutines on a host object that is created on first use and kept across scene loads. Each
 * TaskState steps its own IEnumerator so it can be paused, stopped and report when it ends.
 * CreateTask starts the task unless isAuto is false, in which case the caller calls Start later.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 协程任务管理器
/// </summary>
public class TaskManager : MonoBehaviour
{
    private static TaskManager singleton;

    /// <summary>
    /// 启动
    /// </summary>
    public static TaskState CreateTask(IEnumerator coroutine, bool isAuto = true)
    {
        // The host is created by the first CreateTask call, and DontDestroyOnLoad keeps it alive
        // across scene changes.
        if (singleton == null)
        {
            GameObject go = new GameObject("TaskManager");
            DontDestroyOnLoad(go);
            singleton = go.AddComponent<TaskManager>();
        }

        TaskState taskState = new TaskState(coroutine);

        if (isAuto) taskState.Start();

        return taskState;
    }

    /// <summary>
    /// 任务状态类
    /// </summary>
    public class TaskState
    {
        /// <summary>
        /// manual is true when Stop ended the task and false when the enumerator ran out.
        /// </summary>
        public delegate void FinishedHandler(bool manual);

        public event FinishedHandler Finished;

        private IEnumerator coroutine;

        private bool running;
        private bool paused;

        private bool stopped;

        public bool Running 
        {
            get { return running; }
        }
        public bool Paused 
        {
            get { return paused; }
        }

        public TaskState(IEnumerator c)
        {
            this.coroutine = c;
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public void Pause()
        {
            paused = true;
        }

        /// <summary>
        /// 取消暂停
        /// </summary>
        public void Unpause() 
        {
            paused = false;
        }

        /// <summary>
        /// 开始任务
        /// </summary>
        public void Start()
        {
            running = true;
            // The host exists only after CreateTask has run, so Start must not be called on a
            // TaskState built another way before that.
            TaskManager.singleton.StartCoroutine(CallWrapper());
        }

        /// <summary>
        /// 停止任务
        /// </summary>
        public void Stop()
        {
            // The stop is not immediate. The loop sees running false when it next resumes, leaves,
            // and raises Finished with true.
            stopped = true;
            running = false;
        }

        /// <summary>
        /// 是否正在执行
        /// </summary>
        public bool IsRuning { 
            get { return running && !stopped; }
        }

        /// <summary>
        /// 开始任务
        /// </summary>
        private IEnumerator CallWrapper() 
        {
            // The first step is held back one frame after Start.
            yield return null;
            IEnumerator e = coroutine;
            while (running)
            {
                // While paused, the loop yields a frame at a time without advancing the
                // enumerator, so the task resumes where it stopped.
                if (paused)
                    yield return null;
                else 
                {
                    // Yielding e.Current hands each inner yield value, such as a wait object, to
                    // Unity unchanged. A null enumerator ends the task at once.
                    if (e != null && e.MoveNext())
                        yield return e.Current;
                    else 
                        running = false;
                }
            }

            //任务是否结束
            FinishedHandler handler = Finished;
            if (handler != null)
                handler(stopped);
        }
    }
}
