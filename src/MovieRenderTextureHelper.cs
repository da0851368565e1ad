/*
 * While enabled, borrows a render texture of the configured size, depth and format from
 * RenderTextureManager and routes tarCamera's output through it onto targetUITex. On disable, the
 * texture is handed back and both references are cleared.
 */
using UnityEngine;
using BloomProNS;
public class MovieRenderTextureHelper : MonoBehaviour {

    [Header("本身激活时创建可用的RT，并赋值给目标Camera和UITexture，隐藏时撤会之前的操作")]
    [Space(10)]
    public Camera tarCamera;
    public UITexture targetUITex;

    public RenderTextureFormat texFormat = RenderTextureFormat.ARGB32;

    [Space(5)]
    public int texWidth = 1280;
    public int texHeight = 720;

    [Space(5)]
    public int texDepth = 16;

    RenderTexture m_RT;
    private void OnEnable()
    {
        m_RT = RenderTextureManager.Instance.RequestRenderTexture(texWidth, texHeight, texDepth, texFormat);
        // Both targets get the texture only when the request succeeds and both are set; otherwise
        // the texture is still held and returned on disable.
        if (m_RT != null && tarCamera != null && targetUITex != null)
        {
            tarCamera.targetTexture = m_RT;
            targetUITex.mainTexture = m_RT;
        }
    }
    private void OnDisable()
    {
        RenderTextureManager.Instance.ReleaseRenderTexture(m_RT);
        if (tarCamera != null)
        {
            tarCamera.targetTexture = null;
        }
        if(targetUITex != null)
        {
            targetUITex.mainTexture = null;
        }
    }




}
