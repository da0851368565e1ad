using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of render textures: a released texture is handed out again to the next request of the
/// same size, depth and format.
/// </summary>
public class RenderTextureManager
{
    private static RenderTextureManager ms_Instance = null;

    public static RenderTextureManager Instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = new RenderTextureManager();
            }
            return ms_Instance;
        }
    }

    private List<RenderTexture> m_ltFree = new List<RenderTexture>();

    public RenderTexture RequestRenderTexture(int nWidth, int nHeight, int nDepth, RenderTextureFormat eFormat)
    {
        for (int i = 0; i < m_ltFree.Count; i++)
        {
            RenderTexture aRT = m_ltFree[i];
            if (aRT.width == nWidth && aRT.height == nHeight && aRT.depth == nDepth && aRT.format == eFormat)
            {
                m_ltFree.RemoveAt(i);
                return aRT;
            }
        }
        RenderTexture aNew = new RenderTexture(nWidth, nHeight, nDepth, eFormat);
        aNew.Create();
        return aNew;
    }

    public void ReleaseRenderTexture(RenderTexture aRT)
    {
        if (aRT == null || m_ltFree.Contains(aRT))
        {
            return;
        }
        m_ltFree.Add(aRT);
    }
}
