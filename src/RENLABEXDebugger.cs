/*
 * Writes timestamped log lines to the Unity console and, when a log file could be opened, appends
 * each line to it as well. The constructor picks the file: the application data folder on the
 * Windows player and editor and the macOS editor, or the root of mounted external storage on
 * Android when PublicConst.PACKAGE_TYPE is TEST; everywhere else only the console is used. All
 * three log methods share one StringBuilder that is cleared and rebuilt per call, and the
 * finalizer closes the writer and stream.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;

public class RENLABEXDebugger
{
    private FileStream m_aFile = null;
    private StreamWriter m_aFileWriter = null;
    private StringBuilder m_sbLog = new StringBuilder();
    private string strSdCardPath = "";

    // Constructor
    public RENLABEXDebugger()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            // FileMode.Append creates the file if it is missing and keeps lines from earlier runs,
            // adding new ones at the end.
            m_aFile = new System.IO.FileStream(Application.dataPath + "/WiUnityApplicationLog.log", System.IO.FileMode.Append);
            m_aFileWriter = new System.IO.StreamWriter(m_aFile);
        }
        else if (PublicConst.PACKAGE_TYPE == PublicConst.E_PACKAGE_TYPE.TEST)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (strSdCardPath == "")
                {
                    AndroidJavaClass jc = new AndroidJavaClass("android.os.Environment");
                    string status = jc.CallStatic<string>("getExternalStorageState");
                    string MEDIA_MOUNTED = jc.GetStatic<string>("MEDIA_MOUNTED");
                    if (status.Equals(MEDIA_MOUNTED))
                    {
                        AndroidJavaObject rootDir= jc.CallStatic<AndroidJavaObject>("getExternalStorageDirectory");
                        // 根目录路径
                        strSdCardPath= rootDir.Call<string>("toString");
                    }
                }

                // When external storage isn't mounted the path stays empty, no file is opened and
                // logging goes to the console only.
                if (strSdCardPath != "")
                {
                    m_aFile = new System.IO.FileStream(strSdCardPath+"/WiUnityApplicationLog.log", System.IO.FileMode.Append);
                    m_aFileWriter = new System.IO.StreamWriter(m_aFile);
                }
            }
        }
    }

    ~RENLABEXDebugger()
    {
        // The writer is closed before the stream it wraps so any buffered text reaches the stream
        // first.
        if (m_aFileWriter != null)
        {
            m_aFileWriter.Close();
            m_aFileWriter = null;
        }
        if (m_aFile != null)
        {
            m_aFile.Close();
            m_aFile = null;
        }
    }

	/// <summary>
	/// Log the given parameters.
	/// </summary>
    public void Log(params object[] args)
    {
        if (args == null || args.Length == 0)
            return;

        // Resets the shared builder so each call starts from an empty line.
        m_sbLog.Length = 0;
        m_sbLog.Append("[");
        m_sbLog.Append(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));
        m_sbLog.Append("]");

        for (int i = 0; i < args.Length; ++i)
        {
            // Arguments are appended with no separator, and a null argument adds nothing;
            // Log("hp=", 5) gives the bracketed timestamp followed directly by hp=5.
            m_sbLog.Append(args[i]);
        }
        Debug.Log(m_sbLog);

        if (m_aFileWriter != null)
        {
            m_aFileWriter.WriteLine(m_sbLog.ToString());
            // Flushing after every line keeps the file complete even if the process ends before
            // the finalizer runs.
            m_aFileWriter.Flush();
        }
    }

	/// <summary>
	/// Log the given parameters, with the standard unity red error color.
	/// </summary>
    public void LogError(params object[] args)
    {
        // Same line format and file handling as Log; only the console call differs.
        if (args == null || args.Length == 0)
            return;

        m_sbLog.Length = 0;
        m_sbLog.Append("[");
        m_sbLog.Append(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));
        m_sbLog.Append("]");

        for (int i = 0; i < args.Length; ++i)
        {
            m_sbLog.Append(args[i]);
        }
        Debug.LogError(m_sbLog);

        if (m_aFileWriter != null)
        {
            m_aFileWriter.WriteLine(m_sbLog.ToString());
            m_aFileWriter.Flush();
        }
    }

	/// <summary>
	/// Log the given parameters, with the standard unity orange warning color.
	/// </summary>
    public void LogWarning(params object[] args)
    {
        if (args == null || args.Length == 0)
            return;

        m_sbLog.Length = 0;
        m_sbLog.Append("[");
        m_sbLog.Append(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));
        m_sbLog.Append("]");

        for (int i = 0; i < args.Length; ++i)
        {
            m_sbLog.Append(args[i]);
        }
        Debug.LogWarning(m_sbLog);

        if (m_aFileWriter != null)
        {
            m_aFileWriter.WriteLine(m_sbLog.ToString());
            m_aFileWriter.Flush();
        }
    }
}
