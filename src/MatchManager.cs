/*
 * Fakes matchmaking. StartMatch runs a short coroutine that raises a matching event each step. It
 * then builds a room holding the local player and 1 to 5 blank users, and raises the result event.
 * A new match is ignored while one is still running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 匹配管理器
/// </summary>
public class MatchManager
{
    /// <summary>
    /// 匹配对手任务
    /// </summary>
    private TaskManager.TaskState matchingTask;

    public void StartMatch()
    {
        if (matchingTask != null && matchingTask.IsRuning)
        {
            return;
        }
        matchingTask = TaskManager.CreateTask(Matching());
    }

    public void StopMatch()
    {
    }

    /// <summary>
    /// Random.Range(1, 3) yields 1 or 2. Events fire with time 0, then once after each wait up to
    /// matchTime + 1. With matchTime 1 that is 0, 1 and 2, over two waits.
    /// </summary>
    System.Collections.IEnumerator Matching()
    {
        int matchTime = UnityEngine.Random.Range(1, 3);
        int time = 0;
        EventManager.Trigger_ActionOnMatching(time);
        while (time <= matchTime)
        {
            yield return GameConfig.WaitForSeconds_One;
            ++time;
            EventManager.Trigger_ActionOnMatching(time);
        }
        MatchResult(MatchResultCode.Success);
    }

    public void MatchResult(MatchResultCode code)
    {
        Room room = null;
        if (code == MatchResultCode.Success)
        {
            // Room ids fall in 10000 to 99998, and the level id is always 1. The local player is
            // added first, so it sits at index 0.
            room = new Room(UnityEngine.Random.Range(10000, 99999), 1);
            int robotCount = UnityEngine.Random.Range(1, 6);
            room.AddUser(SingletonMono<GameManager>.Instance.PlayerInfo.UserInfo);
            for (int i = 0; i < robotCount; i++)
            {
                UserInfo userInfo = new UserInfo();
                room.AddUser(userInfo);
            }
        }
        EventManager.Trigger_ActionOnMatchResult(code, room);
    }
}

/// <summary>
/// 房间
/// </summary>
public class Room
{
    public int RoomId { get; private set; }
    public int LevelId { get; private set; }
    private List<User_BattleData> listUser = new List<User_BattleData>();
    public List<User_BattleData> ListUser
    {
        get { return listUser; }
    }

    public Room(int roomId, int levelId)
    {
        RoomId = roomId;
        LevelId = levelId;
    }

    public void AddUser(UserInfo user)
    {
        User_BattleData data = new User_BattleData(user);
        listUser.Add(data);
    }

    public void AddUserArray(params UserInfo[] userArray)
    {
        for (int i = 0; i < userArray.Length; i++)
        {
            AddUser(userArray[i]);
        }
    }

    /// <summary>
    /// FindIndex gives -1 when no user has that id.
    /// </summary>
    public int GetUserIndex(int actorId)
    {
        return listUser.FindIndex(data => data.UserInfo.Id == actorId);
    }
}
