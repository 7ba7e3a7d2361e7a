using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器: named countdowns on game time (Time.time). A timer's callback runs once when it ends,
/// and the timer is then gone, so GetTimerLeft gives 0.
/// </summary>
public class TimerManager : MonoBehaviour
{
    public delegate void TimerManagerHandler();
    public delegate void TimerManagerHandlerArgs(object[] args);

    private class Timer
    {
        public float endTime;
        public TimerManagerHandler handler;
        public TimerManagerHandlerArgs handlerArgs;
        public object[] args;
    }

    private static TimerManager instance;
    private readonly Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

    /// <summary>
    /// Made on first use, on its own object that stays through scene loads.
    /// </summary>
    public static TimerManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("TimerManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TimerManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Starts (or restarts) the timer named key, running time seconds.
    /// </summary>
    public void AddTimer(string key, float time)
    {
        timers[key] = new Timer { endTime = Time.time + time };
    }

    public void AddTimer(string key, float time, TimerManagerHandler handler)
    {
        timers[key] = new Timer { endTime = Time.time + time, handler = handler };
    }

    public void AddTimer(string key, float time, TimerManagerHandlerArgs handler, params object[] args)
    {
        timers[key] = new Timer { endTime = Time.time + time, handlerArgs = handler, args = args };
    }

    /// <summary>
    /// Seconds left on the timer named key; 0 when there is none.
    /// </summary>
    public float GetTimerLeft(string key)
    {
        if (timers.TryGetValue(key, out Timer timer))
        {
            return System.Math.Max(0f, timer.endTime - Time.time);
        }
        return 0f;
    }

    /// <summary>
    /// Stops the timer named key without running its callback.
    /// </summary>
    public void Destroy(string key)
    {
        timers.Remove(key);
    }

    private void Update()
    {
        List<string> ended = new List<string>();
        foreach (var kv in timers)
        {
            if (kv.Value.endTime <= Time.time)
            {
                ended.Add(kv.Key);
            }
        }
        foreach (string key in ended)
        {
            // An earlier callback may have removed or restarted this timer.
            if (!timers.TryGetValue(key, out Timer timer) || timer.endTime > Time.time)
            {
                continue;
            }
            timers.Remove(key);
            timer.handler?.Invoke();
            timer.handlerArgs?.Invoke(timer.args);
        }
    }
}
