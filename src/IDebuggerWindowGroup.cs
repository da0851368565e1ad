using UnityEngine;

/// <summary>
/// 调试器窗口组接口。
/// </summary>
public interface IDebuggerWindowGroup : IDebuggerWindow
{
    /// <summary>
    /// 获取当前调试器窗口数量。
    /// </summary>
    int DebuggerWindowCount
    {
        // Count of windows registered directly in this group.
        get;
    }

    /// <summary>
    /// 获取或设置当前选中的调试器窗口索引。
    /// </summary>
    int SelectedIndex
    {
        // Index into this group's windows; SelectedWindow returns the window at it.
        get;
        set;
    }

    /// <summary>
    /// 获取当前选中的调试器窗口。
    /// </summary>
    IDebuggerWindow SelectedWindow
    {
        get;
    }

    /// <summary>
    /// 获取所有调试器窗口名称。
    /// </summary>
    /// <returns>所有调试器窗口名称。</returns>
    string[] GetDebuggerWindowNames();

    /// <summary>
    /// 获取调试器窗口。
    /// </summary>
    /// <param name="path">调试器窗口路径。</param>
    /// <returns>要获取的调试器窗口。</returns>
    IDebuggerWindow GetDebuggerWindow(string path);

    /// <summary>
    /// 注册调试器窗口。
    /// </summary>
    /// <param name="path">调试器窗口路径。</param>
    /// <param name="debuggerWindow">要注册的调试器窗口。</param>
    void RegisterDebuggerWindow(string path, IDebuggerWindow debuggerWindow);
}
