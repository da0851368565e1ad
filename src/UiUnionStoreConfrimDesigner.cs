/*
 * Confirmation dialog: the left button closes it, the right one confirms through the logic, and
 * the toggle passes its state to the logic's no-pop-up setting.
 */
using UnityEngine;
using RENLABEX.Ui;

public class UiUnionStoreConfrimDesigner : NGUIDesignerBase
{
    [SerializeField]
    [Header("内容")]
    private UILabel m_uiContent;
    [SerializeField]
    [Header("不在弹出的toggle")]
    private UIToggle m_uiTipBtn;
    [SerializeField]
    [Header("左边按钮")]
    private GameObject m_uiLeftBtn;
    [SerializeField]
    [Header("右边按钮")]
    private GameObject m_uiRightBtn;

    private UiUnionStoreConfirmLogic mLogic;
    
    public override void Init()
    {
        base.Init();
        // mLogic is used without a null check, so UiLogic must be a UiUnionStoreConfirmLogic.
        mLogic = this.UiLogic as UiUnionStoreConfirmLogic;
        ToolsForUI.AddClickEvent(m_uiLeftBtn, ClickLeftBtn);
        ToolsForUI.AddClickEvent(m_uiRightBtn, ClickRightBtn);
        ToolsForUI.AddClickEvent(m_uiTipBtn, ClickTipBtn);
        SetLabelText(m_uiContent, mLogic.Content);

        if (m_uiTipBtn != null)
        {
            // The toggle is reset to false both on Init and on Release.
            m_uiTipBtn.value = false;
        }
    }

    public override void Release()
    {
        if (m_uiTipBtn != null)
        {
            m_uiTipBtn.value = false;
        }
        base.Release();
    }

    void ClickLeftBtn(GameObject go)
    {
        mLogic.Close();
    }

    void ClickRightBtn(GameObject go)
    {
        mLogic.ClickOK();
    }

    void ClickTipBtn(GameObject go)
    {
        // This passes the toggle's current value, read at click time.
        mLogic.ChangeNoPopConfirmState(m_uiTipBtn.value);
    }
}
