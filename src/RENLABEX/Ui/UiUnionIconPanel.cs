/*
 * Draws a union emblem from a CUnionIconInfo: the mark name label, large background and foreground
 * textures, and small sprite versions for the sandbox map. If either the icon data or the color
 * data is missing, it returns at once and leaves every widget unchanged. Each widget is optional
 * and is skipped when unassigned.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionIconPanel:NGUIPanelBase
    {
        #region OUT EXPORT VAR
        [SerializeField] [Tooltip("公会图标文字")] public UILabel m_uiPreviewLabel;
        [SerializeField] [Tooltip("背景图")] public UITexture m_uiPreviewBackgroundTex;
        [SerializeField] [Tooltip("前景图")] public UITexture m_uiPreviewForegroundTex;
        [SerializeField] [Tooltip("小背景图-沙盘上地图用")] public UISprite m_uiSmallBackground;
        [SerializeField] [Tooltip("小前景图-沙盘上地图用")] public UISprite m_uiSmallForeground;
        #endregion
        public override void Init()
        {
            base.Init();
        }


        public override void Release()
        {
            base.Release();
        }
        public void SetUp(CUnionIconInfo IconInfo)
        {
            // IconInfo itself must be non-null, since its fields are read before any check.
            if (IconInfo.m_aIconData == null || IconInfo.m_aColorData == null)
            {
                return;
            }

            if (m_uiPreviewLabel != null)
            {
                m_uiPreviewLabel.text = IconInfo.m_strIconMarkName;
            }
            if (m_uiPreviewBackgroundTex != null)
            {
                SetTexture(m_uiPreviewBackgroundTex, IconInfo.m_aIconData.BigIconId_Background);
                // Only the background layers get the color tint; the foregrounds keep their own
                // color.
                m_uiPreviewBackgroundTex.color = IconInfo.m_aColorData.color;
            }
            if (m_uiPreviewForegroundTex != null)
            {
                SetTexture(m_uiPreviewForegroundTex, IconInfo.m_aIconData.BigIconId_Foreground);
            }
            if (m_uiSmallBackground != null)
            {
                SetIcon(m_uiSmallBackground, IconInfo.m_aIconData.SmallIconId_Background);
                m_uiSmallBackground.color = IconInfo.m_aColorData.color;
            }
            if (m_uiSmallForeground != null)
            {
                SetIcon(m_uiSmallForeground, IconInfo.m_aIconData.SmallIconId_Foreground);
            }
            
        }
    }
}
