/*
 * Runs the system notice window: Init connects the close button to closing the window's logic, and
 * Release detaches that handler.
 */
using UnityEngine;
using RENLABEX.Ui;

/// <summary>
/// 系统公告
/// </summary>
public class UiSystemNoticeDesigner : NGUIDesignerBase {

    public override void Init()
    {
        if (UiLogic != null)
        {
            // The direct cast throws if the logic is not a UiSystemNoticeLogic.
            m_iUiLogic = (UiSystemNoticeLogic)UiLogic;
        }

        if (m_uiButtonClose != null)
        {
            // Assignment replaces any click handler already on the button.
            UIEventListener.Get(m_uiButtonClose.gameObject).onClick = OnClickClose;
        }

        base.Init();
    }

    public override void Release()
    {
        if (m_uiButtonClose != null)
        {
            UIEventListener.Get(m_uiButtonClose.gameObject).onClick = null;
        }

        base.Release();
    }

    void OnClickClose(GameObject go)
    {
        if (m_iUiLogic != null)
        {
            m_iUiLogic.Close();
        }
    }

    #region variable
    /// <summary>
    /// 关闭按钮
    /// </summary>
    [SerializeField, Tooltip("关闭按钮")]
    UIButton m_uiButtonClose;

    UiSystemNoticeLogic m_iUiLogic;
    #endregion
}
