/*
 * Allows one live instance and, at Start, reads FontTxt.txt from the streaming assets folder in a
 * coroutine. It then asks each listed dynamic font to put every character of that text into its
 * texture at m_iCommonFontSize. A second instance logs an error and destroys its own GameObject in
 * Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class DynamicFontTextureRebuildTracker : MonoBehaviour
{
    static DynamicFontTextureRebuildTracker m_Instance = null;

    [SerializeField, Tooltip("需要更新的Font")]
    List<Font> m_ltFont;

    [SerializeField, Tooltip("Font 常用字号")]
    int m_iCommonFontSize = 20;

    string needStr = string.Empty;

	void Awake ()
    {
        if (null != m_Instance)
        {
            Debug.LogError("There is only one DynamicFontTextureRebuildTracker instance allowed!");
            Destroy(gameObject);
            return;
        }

        m_Instance = this;
	}

    void Start()

    {
        string path = GetFilePath();

        StartCoroutine(LoadFileText(path));
    }

    void Destroy()
    {

        StopCoroutine("LoadFileText");
    }

    //获取文件路径
    string GetFilePath()
    {
        return Application.streamingAssetsPath + "/FontTxt.txt";
    }


    IEnumerator LoadFileText(string _filePath)
    {
        // Paths with a URL scheme cannot be read through System.IO, so they go through WWW; plain
        // file paths are read synchronously instead.
        if (_filePath.Contains("://"))
        {
            WWW www = new WWW(_filePath);
            yield return www;

            if (www.error != null)
            {
                LiteCommon.BLog.E("LoadFile Error");
            }

            needStr = www.text;
        }
        else
        {
            needStr = System.IO.File.ReadAllText(_filePath);
        }

        // With no fonts assigned, the text is still read but no characters are requested.
        if(m_ltFont!=null)
        for (int i = 0; i < m_ltFont.Count; i++)
        {
            m_ltFont[i].RequestCharactersInTexture(needStr, m_iCommonFontSize);
        }
        
      
    }

}
