using System;
using UnityEngine;

class RENLABEXUiDebuggerBehaviour : MonoBehaviour
{
    public RENLABEXUiDebugger aUiDebugger = null;

    /// <summary>
    /// Draws one label, grows its height to 20 pixels per line of text and moves the rect down past
    /// it so the next call starts below.
    /// </summary>
    void DoDebuggerWriteLine(ref Rect labelRect, string strText)
    {
        int nLine = 0;
        int nPos = -1;
        // Counts newline characters plus one, so "a\nb" gives 2 lines and a text with no newline
        // gives 1.
        do
        {
            ++nLine;
            nPos = strText.IndexOf('\n', nPos + 1);
        } while (nPos >= 0);

        if (nLine == 1)
        {
            GUI.Label(labelRect, strText);
        }
        else
        {
            GUI.Label(new Rect(labelRect.x, labelRect.y, labelRect.width, 20 * nLine), strText);
        }
        labelRect.y += 20 * nLine;
    }
}

/// <summary>
/// Collects log text in memory only; the three methods differ in name alone and store identical
/// entries.
/// </summary>
public class RENLABEXUiDebugger
{
    GameObject m_aDebugger;
    RENLABEXUiDebuggerBehaviour m_aUi;

    public System.Collections.Generic.List<string> ltLogs = new System.Collections.Generic.List<string>();      

    // Construct
    public RENLABEXUiDebugger()
    {
        m_aDebugger = new GameObject("WiUiDebugger");
        m_aUi = m_aDebugger.AddComponent<RENLABEXUiDebuggerBehaviour>();
        m_aUi.aUiDebugger = this;
    }

	/// <summary>
	/// Log the given parameters.
	/// </summary>
    public void Log(params object[] args)
    {
        // string.Concat skips null arguments, and a null args array adds an empty entry.
        ltLogs.Add(string.Concat(args));
    }

	/// <summary>
	/// Log the given parameters, with the standard unity red error color.
	/// </summary>
    public void LogError(params object[] args)
    {
        ltLogs.Add(string.Concat(args));
    }

	/// <summary>
	/// Log the given parameters, with the standard unity orange warning color.
	/// </summary>
    public void LogWarning(params object[] args)
    {
        ltLogs.Add(string.Concat(args));
    }

}
