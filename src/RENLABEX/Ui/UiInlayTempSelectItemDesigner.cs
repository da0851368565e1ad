/*
    镶嵌界面的镶嵌材料列表设计器

*/

using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
/// <summary>
/// Drives the inlay material picker. It fills a recycled list from the logic's ItemPackList, keeps
/// at most one pack selected and passes the chosen model id to the logic on confirm.
/// </summary>
public class UiInlayTempSelectItemDesigner : NGUIDesignerBase
{
    [SerializeField] [Header("关闭按钮")]           GameObject m_objClose = null ;
    [SerializeField] [Tooltip("列表Scroll")]                 public UIScrollView m_uiScrollJewel = null;
    [SerializeField] [Tooltip("无限列表")]                public RENLABEXListControl m_iRENLABEXListControl = null;
    [SerializeField] [Tooltip("确定按钮")]           GameObject m_objInlayBtn = null ;
    [SerializeField] [Tooltip("描述")]               UILabel  m_labelDesc = null ;
    [SerializeField] [Tooltip("没有镶嵌材料时的提示根节点")] GameObject m_noneRoot = null;

    public UiFuncInlayListLogic m_uiLogic;
    public UiTempSelectItemPanel CurrentSelectItemPanel;
    /// <summary>
    /// -1 means no pack is selected; Release restores it.
    /// </summary>
    private int m_nSelectIndex = -1;
    /// <summary>
    /// This model id is sent to OnClickCommit on confirm.
    /// </summary>
    private int m_nSelectModelId = 0;

    public override void Init()
    {
        base.Init();
        m_uiLogic = UiLogic as UiFuncInlayListLogic;

        // If UiLogic is not a UiFuncInlayListLogic, Init stops here and neither button is wired.
        if (m_uiLogic == null)
        {
            LiteCommon.BLog.E("UiLogic is Null");
            return;
        }

        ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
        ToolsForUI.AddClickEvent(m_objInlayBtn, OnClickInlayClose);

        CommonDesigner.SetObjectVisable(m_noneRoot, false); //初始化时隐藏
    }

    public override void ShowFinished()
    {
        base.ShowFinished();
        // Runs after Init, so m_uiLogic is set by the time the list is built.
        LoadConsumeItemList();
        if (m_labelDesc != null)
        {
            m_labelDesc.text = m_uiLogic.GetNeedItemDesc();
        }
    }

    void LoadConsumeItemList()
    {
        if (m_iRENLABEXListControl != null)
        {
            m_iRENLABEXListControl.EventSetupObj = SetUpObj;
            // The list is sized to the pack count and calls SetUpObj for each cell it needs.
            m_iRENLABEXListControl.RefreshCellCount(m_uiLogic.ItemPackList.Count, true, true);
            
        }
        // The empty hint is shown only when there are zero packs.
        CommonDesigner.SetObjectVisable(m_noneRoot, m_uiLogic.ItemPackList.Count == 0);
    }

    GameObject SetUpObj(int nIndex)
    {
        if (m_uiLogic == null)
            return null;

        // Indices past the end of the pack list get no cell.
        if (nIndex >= m_uiLogic.ItemPackList.Count)
            return null;

        GameObject obj = null;
        // Pooled cells from CellQueue are reused before a new one is created from
        // strItemPanelPath.
        if (this.m_iRENLABEXListControl.CellQueue.Count > 0)
            obj = m_iRENLABEXListControl.CellQueue.Dequeue();
        else
            obj = m_uiLogic.AddPanelWithPathAndLoacalData(m_uiLogic.strItemPanelPath, m_iRENLABEXListControl.transform);

        if (obj != null)
        {
            UiTempSelectItemPanel panel = obj.GetComponent<UiTempSelectItemPanel>();
            if (panel != null)
            {
                panel.UiLogic = m_uiLogic;
                panel.SetItem(m_uiLogic.ItemPackList[nIndex], nIndex, true);
                // The highlight comes from the pack rather than the panel, so a recycled cell
                // shows the state of the item it now holds.
                panel.Selected = m_uiLogic.ItemPackList[nIndex].Selected;
                panel.OnClickEvt = OnClickConsumeItem;
            }
            return obj;
        }

        return obj;
    }

    void OnClickConsumeItem(UiTempSelectItemPanel iItemPanel)
    {
        if (iItemPanel == null)
            return;
        // If the unbound count is below the required count, a notice is shown and the current
        // selection stays as it is.
        if (iItemPanel.ItemNumIgnoreBind < m_uiLogic.GetNeedItemCount())
        {
            m_uiLogic.m_iMoudlePlay.ShowNotice(90172258, 0); //强化道具不足
            return;
        }
        // The previous pack is deselected by its stored index, and its panel is updated only if it
        // still shows that index, because a recycled cell may now hold another item.
        if (CurrentSelectItemPanel != null)
        {
            CSelectItemBasePack pack = m_uiLogic.DoSelectOrCancelByIndex(m_nSelectIndex, false);
            if (CurrentSelectItemPanel.Index == m_nSelectIndex)
                CurrentSelectItemPanel.Selected = pack.Selected;
        }
        CurrentSelectItemPanel = iItemPanel;
        m_nSelectIndex = iItemPanel.Index;
        m_nSelectModelId = iItemPanel.ItemInfo.nModelId;
        if (m_uiLogic != null)
        {
            // Selects the new pack and mirrors its state on the clicked panel.
            CSelectItemBasePack itemPack = m_uiLogic.DoSelectOrCancelByIndex(iItemPanel.Index, true);
            if (itemPack != null)
                iItemPanel.Selected = itemPack.Selected;
        }

    }

    public override void Release()
    {
        CurrentSelectItemPanel = null;
        // Release puts the picker back to the no-selection state for the next opening.
        m_nSelectIndex = -1;
        m_nSelectModelId = 0;
        CommonDesigner.SetObjectVisable(m_noneRoot, false);
        base.Release();
    }

    void OnClickClose(GameObject go)
    {
        if (m_uiLogic != null)
            m_uiLogic.Close();
    }

    void OnClickInlayClose(GameObject go)
    {
        // A commit happens only after a material has been picked; otherwise a notice is shown.
        if (CurrentSelectItemPanel != null)
        {
            m_uiLogic.OnClickCommit(m_nSelectModelId);

        }
        else
        {
            m_uiLogic.m_iMoudlePlay.ShowNotice(90172259, 0); //请选择镶嵌的宝石
        }
    }
}
}
