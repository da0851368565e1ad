using UnityEngine;

/// <summary>
/// 调试器管理器接口。
/// </summary>
public interface IDebuggerManager
{
    /// <summary>
    /// 获取或设置是否激活调试器窗口。
    /// </summary>
    bool ActiveWindow
    {
        // Switches the debugger window on or off.
        get;
        set;
    }

    /// <summary>
    /// 获取调试器窗口树的根节点。
    /// </summary>
    IDebuggerWindowGroup DebuggerWindowRoot
    {
        // Root of the window tree that RegisterDebuggerWindow adds to.
        get;
    }

    /// <summary>
    /// 注册调试器窗口。
    /// </summary>
    /// <param name="path">调试器窗口路径。</param>
    /// <param name="debuggerWindow">要注册的调试器窗口。</param>
    /// <param name="args">初始化参数。</param>
    void RegisterDebuggerWindow(string path, IDebuggerWindow debuggerWindow, params object[] args);

    /// <summary>
    /// 获取调试器窗口。
    /// </summary>
    /// <param name="path">调试器窗口路径。</param>
    /// <returns>要获取的调试器窗口。</returns>
    IDebuggerWindow GetDebuggerWindow(string path);
}
