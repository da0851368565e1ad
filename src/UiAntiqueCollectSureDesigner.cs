/*
 * Confirmation dialog for one antique. ShowFinished fills its icon, quality frame and
 * quality-formatted name from the logic's aAntiqueItemInfo. Sure forwards to the logic's Sure and
 * Cancel closes the logic. The buttons are wired in Init before base.Init.
 */
using UnityEngine;

using RENLABEX.Ui;
using RENLABEX.Game;

/// <summary>
/// 解构二次确认界面
/// </summary>
public class UiAntiqueCollectSureDesigner : NGUIDesignerBase
{
    [SerializeField, Tooltip("古董icon")] RenlabexUISprite m_uiSpriteAntiqueIcon;
    [SerializeField, Tooltip("古董品质")] RenlabexUISprite m_uiSpriteAntiuqeQuality;
    [SerializeField, Tooltip("古董name")] UILabel m_uiLabelAntiqueName;
    [SerializeField, Tooltip("取消按钮")] UIButton m_uiBtnCancel;
    [SerializeField, Tooltip("确认按钮")] UIButton m_uiBtnSure;

    UiAntiqueCollectSureLogic m_iUiLogic = null;

    public override void Init()
    {
        // This is a direct cast, so a logic of another type throws here instead of leaving
        // m_iUiLogic null.
        m_iUiLogic = (UiAntiqueCollectSureLogic)UiLogic;

        if (m_uiBtnCancel != null)
        {
            UIEventListener.Get(m_uiBtnCancel.gameObject).onClick = OnClickCancel;
        }

        if (m_uiBtnSure != null)
        {
            UIEventListener.Get(m_uiBtnSure.gameObject).onClick = OnClickSure;
        }
        base.Init();
    }

    public override void ShowFinished()
    {
        if (m_iUiLogic != null)
        {
            Setup(m_iUiLogic.aAntiqueItemInfo);
        }
        base.ShowFinished();
    }

    void Setup(CAntiqueItemInfo antiqueItemInfo)
    {
        // A null item leaves the sprites and the name unchanged; a non-null item must carry
        // aModelData, which all three widgets read.
        if (antiqueItemInfo != null)
        {
            if (m_uiSpriteAntiqueIcon != null)
            {
                SetIcon(m_uiSpriteAntiqueIcon, antiqueItemInfo.aModelData.icon.SourcePath);
            }

            if (m_uiSpriteAntiuqeQuality != null)
            {
                SetQualityIcon(m_uiSpriteAntiuqeQuality, antiqueItemInfo.aModelData.quality);
            }

            if (m_uiLabelAntiqueName != null)
            {
                // The name text comes from TxtData.GetItemNameFormatedByQuality, using the same
                // model quality that picks the frame.
                m_uiLabelAntiqueName.text = RENLABEX.Data.TxtData.GetItemNameFormatedByQuality(antiqueItemInfo.aModelData.quality, antiqueItemInfo.GetName());
            }
        }
    }

    void OnClickSure(GameObject go)
    {
        if (m_iUiLogic != null)
        {
            m_iUiLogic.Sure();
        }
    }

    void OnClickCancel(GameObject go)
    {
        if (m_iUiLogic != null)
        {
            m_iUiLogic.Close();
        }
    }
}
