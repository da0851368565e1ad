/*
 * Static logging facade that forwards every call to one shared RENLABEXDebugger; each call is
 * silently dropped until WiDebugInit_NotForUnitTest or the Debugger setter supplies an instance.
 */
using UnityEngine;
using LiteCommon;

public class RENLABEXDebug
{
    /// <summary>
    /// Creates the debugger on the first call; later calls return the same instance, which keeps
    /// its log file open.
    /// </summary>
    public static RENLABEXDebugger WiDebugInit_NotForUnitTest()
    {
        if (Debugger == null)
            Debugger = new RENLABEXDebugger();

        return Debugger;
    }

    private static RENLABEXDebugger m_iDebugger;
    public static RENLABEXDebugger Debugger
    {
        set
        {
            // Assigning null switches all logging off, and assigning another instance replaces it
            // for every caller.
            m_iDebugger = value;
        }

        get
        {
            return m_iDebugger;
        }
    }

    public static void Log(params object[] args)
    {
        // Log also requires PublicConst.DEBUG_ENABLE, while LogAlways, LogError and LogWarning
        // ignore that switch.
        if (m_iDebugger != null && PublicConst.DEBUG_ENABLE)
            m_iDebugger.Log(args);
    }

    public static void LogAlways(params object[] args)
    {
        if (m_iDebugger != null)
            m_iDebugger.Log(args);
    }

    public static void LogError(params object[] args)
    {
        if (m_iDebugger != null)
            m_iDebugger.LogError(args);
    }

    public static void LogWarning(params object[] args)
    {
        if (m_iDebugger != null)
            m_iDebugger.LogWarning(args);
    }
}
