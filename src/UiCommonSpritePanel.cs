/*
 * Wraps one sprite whose icon can be set from a numeric id, a SourceData or a path, each forwarded
 * to the base SetIcon; a missing sprite, null source or empty path changes nothing.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Data;

/// <summary>
/// 通用图片
/// </summary>
public class UiCommonSpritePanel : NGUIDesignerBase 
{
    [SerializeField]
    private UISprite m_uiSprite;

    public void SetSprite(int spriteId)
    {
        if (null != m_uiSprite)
        {
            SetIcon(m_uiSprite, spriteId);
        }
    }

    public void SetSprite(SourceData spriteSource)
    {
        if (null != m_uiSprite && null != spriteSource)
        {
            SetIcon(m_uiSprite, spriteSource);
        }
    }

    public void SetSprite(string strPath)
    {
        if (null != m_uiSprite && !string.IsNullOrEmpty(strPath))
        {
            SetIcon(m_uiSprite, strPath);
        }
    }
}
