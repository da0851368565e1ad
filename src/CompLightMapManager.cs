/*
 * Loads a lightmap resource by path and applies it by copying the color and direction textures of
 * a LightMapGroup component on the loaded GameObject into LightmapSettings.lightmaps. Only one
 * path and one completion callback are held at a time. A new request or a release frees the
 * previous resource and reports the pending callback as false.
 */
using UnityEngine;
using RENLABEX.Engine;
using LiteCommon;

public class CompLightMapManager : Singleton<CompLightMapManager>
{
    public delegate void DelegateLightMapChangeFinish(bool bSuccess);

    private DelegateLightMapChangeFinish _dl = null;

    private string m_strPath = null;

    /// <summary>
    /// Releases the held resource but leaves m_strPath, the callback and the scene lightmaps as
    /// they are.
    /// </summary>
    private void Destroy()
    {
        if (false == string.IsNullOrEmpty(m_strPath))
        {
            ResourceManager.Instance.ReleaseResource(m_strPath);
        }
    }

    public void SetLightMap(string strPath, DelegateLightMapChangeFinish dl = null)
    {
        if (true == string.IsNullOrEmpty(strPath))
        {
            return;
        }

        // A superseded request has its resource released and its callback reported as failed
        // before the new callback replaces it.
        if (false == string.IsNullOrEmpty(m_strPath))
        {
            ResourceManager.Instance.ReleaseResource(m_strPath);

            if (_dl != null)
            {
                _dl((false));
                _dl = null;
            }
        }

        _dl = dl;
        // The path is stored before loading so that the path check in OnLightMapLoaded accepts the
        // result of this request.
        m_strPath = strPath;

        ResourceManager.Instance.LoadResource(strPath, ResourceManager.E_ResourcePersistType.Temporary, OnLightMapLoaded);
    }

    public void ReleaseLightMap()
    {
        if (true == string.IsNullOrEmpty(m_strPath))
        {
            return;
        }
        ResourceManager.Instance.ReleaseResource(m_strPath);
        m_strPath = null;
        LightmapSettings.lightmaps = null;

        if (_dl != null)
        {
            _dl((false));
            _dl = null;
        }
    }

    /// <summary>
    /// Returns false and leaves LightmapSettings unchanged if obj is null, is not a GameObject, or
    /// has no LightMapGroup with at least one entry. For example, a group with 2 entries yields a
    /// 2-element LightmapData array.
    /// </summary>
    public static bool SetupLightMapUseConfig(UnityEngine.Object obj)
    {
        bool bResult = false;
        if (obj != null)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                RENLABEX.Game.LightMapGroup lightGroup = gameObject.GetComponent<RENLABEX.Game.LightMapGroup>();
                if ( (null != lightGroup) && (null != lightGroup.arrLightmap)
                     && (0 < lightGroup.arrLightmap.Length) )
                {
                    LightmapData[] arrLightMapData = new LightmapData[lightGroup.arrLightmap.Length];

                    for (int i = 0; i < arrLightMapData.Length; ++i)
                    {
                        arrLightMapData[i] = new LightmapData();
                        arrLightMapData[i].lightmapColor = lightGroup.arrLightmap[i].color;
                        arrLightMapData[i].lightmapDir = lightGroup.arrLightmap[i].dir;
                    }

                    LightmapSettings.lightmaps = arrLightMapData;
                    bResult = true;
                }
            }
        }

        return bResult;
    }

    private void OnLightMapLoaded(string strPath, UnityEngine.Object obj)
    {
        // Ignores late results for a path that was replaced or released after the request, since
        // that callback was already reported as false.
        if (m_strPath != strPath)
        {
            return;
        }

        bool bResult = false;
        bResult = SetupLightMapUseConfig(obj);

        if( false == bResult )
        {
            BLog.E( this, "CompLightMapManager加载错误，LightMapGroup脚本不存在 => " + strPath );
        }

        if (_dl != null)
        {
            _dl((bResult));
            _dl = null;
        }
    }
}
