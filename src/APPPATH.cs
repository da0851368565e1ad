/*
 * Builds two application directory paths on first access and caches them in static fields, so
 * every later read returns the same string without rebuilding it.
 */
using UnityEngine;
using System.IO;

public class APPPATH
{
    private static string m_strAppPath = "";

    public static string AppBasePath
    {
        get
        {
            if (string.IsNullOrEmpty(m_strAppPath))
            {
                // The platform separator is appended here, so callers can add a file name directly
                // after this path.
                m_strAppPath = Application.persistentDataPath + Path.DirectorySeparatorChar;
            }
            return m_strAppPath;
        }
    }

    /// <summary>
    /// AppInternalPath : "/data/data/" + PackageName + "/files/";
    /// </summary>
    private static string m_strInternalPath = "";

    public static string AppInternalPath
	{
		get
		{
			if (string.IsNullOrEmpty(m_strInternalPath))
			{
				m_strInternalPath = "/data/data/" + Application.identifier + "/files/";
			}
			return m_strInternalPath;
		}
	}

}
