/*
 * Seven log severities, ordered from plain Log at zero up to LogException.
 */
using UnityEngine;

/// <summary>
/// 日志类型
/// </summary>
public enum LogSeverity
{
    Log, 
    LogDebug, 
    LogInfo,
    LogWarning,
    LogAssert,
    LogError,
    LogException,
}
