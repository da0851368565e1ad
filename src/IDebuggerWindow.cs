using UnityEngine;

/// <summary>
/// 调试器窗口接口。
/// </summary>
public interface IDebuggerWindow
{
    /// <summary>
    /// 调试器窗口初始化。
    /// </summary>
    /// <param name="args">初始化参数。</param>
    void Initialize(params object[] args);

    /// <summary>
    /// 调试器窗口关闭。
    /// </summary>
    void Shutdown();

    /// <summary>
    /// 进入调试器窗口。
    /// </summary>
    void OnEnter();

    /// <summary>
    /// 离开调试器窗口。
    /// </summary>
    void OnLeave();

    /// <summary>
    /// 调试器窗口轮询。
    /// </summary>
    /// <param name="elapseSeconds">逻辑流逝时间，以秒为单位。</param>
    /// <param name="realElapseSeconds">真实流逝时间，以秒为单位。</param>
    void OnUpdate(float elapseSeconds, float realElapseSeconds);

    /// <summary>
    /// 调试器窗口绘制。
    /// </summary>
    void OnDraw();
}
