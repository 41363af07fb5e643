/*
 * Runs a delayed callback from the component's Update. Get returns the object's single timer,
 * adding one if needed. Each SetHigTime call replaces any pending callback and restarts the count.
 * ShowMonitoringTexture wraps its texture into the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 计时器的用途
/// </summary>
public enum FunctionType
{
    ShowModelInfo,          //巡检时模型信息的轮换
    ShowMonitoringTexture   //悬停模型时显示缩略图
}

/// <summary>
/// 计时器：挂在物体上，到时间后调用一次回调；Exit()或移除组件即取消
/// </summary>
public class TimerClass : MonoBehaviour
{
    private float delay;
    private float timer;
    private int repeat;
    private bool running;
    private Action action;

    /// <summary>
    /// 取得物体上的计时器，没有就添加
    /// </summary>
    public static TimerClass Get(GameObject go)
    {
        TimerClass timerClass = go.GetComponent<TimerClass>();
        if (timerClass == null)
        {
            timerClass = go.AddComponent<TimerClass>();
        }
        return timerClass;
    }

    /// <summary>
    /// time秒后调用callback，repeat为再重复的次数（0：只调用一次）
    /// </summary>
    public void SetHigTime(float time, int Repeat, Action callback)
    {
        delay = time;
        repeat = Repeat;
        action = callback;
        timer = 0;
        running = true;
    }

    public void ShowModelInfo(float time, int Repeat, Action callback, FunctionType type)
    {
        SetHigTime(time, Repeat, callback);
    }

    public void ShowMonitoringTexture(float time, int Repeat, Texture2D texture, Action<Texture2D> callback, FunctionType type)
    {
        SetHigTime(time, Repeat, () => callback(texture));
    }

    /// <summary>
    /// 取消计时
    /// </summary>
    public void Exit()
    {
        running = false;
        action = null;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        timer += Time.deltaTime;
        // repeat counts extra calls. With repeat 2 the callback runs three times, each delay
        // seconds after the previous one, because timer goes back to zero.
        if (timer >= delay)
        {
            // The callback is copied before Exit clears action, so the last call still runs. A
            // SetHigTime made inside that callback is kept, because Exit has already run.
            Action callback = action;
            timer = 0;
            if (repeat > 0)
            {
                repeat--;
            }
            else
            {
                Exit();
            }
            callback();
        }
    }
}
