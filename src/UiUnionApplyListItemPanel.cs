/*
 * Shows one join request as a list row. SetData takes the row's UiLogic as the apply list logic,
 * stores the request, fills the head and camp icons, VIP, level, name and power, and wires the
 * reject, accept and row click handlers. Accept sends SendDealUnionApplyMsg with 1 and the
 * applicant's role id, and reject sends it with 2. A click on the row asks the logic to open the
 * menu list for this applicant. Each handler acts only when both the logic and a request are
 * bound, and shows a notice otherwise.
 */
using UnityEngine;

using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX;

public class UiUnionApplyListItemPanel : NGUIPanelBase
{
    public UISprite m_uiSpriteIcon;

    public UILabel m_uiLabelVip;

    [SerializeField]
    [Tooltip("等级")]
    public UILabel m_uiLabelLevel;

    [SerializeField]
    [Tooltip("等级对应背景")]
    public GameObject m_uiLevelBg;

    [SerializeField]
    [Tooltip("巅峰等级背景")]
    public GameObject m_uiPeakLevelBg;

    public UILabel m_uiLabelName;

    public UILabel m_uiLabelPower;

    public UIButton m_uiButtonCancel;

    public UIButton m_uiButtonOK;

    public UISprite m_uiSpriteUnionCampIcon;

    public GameObject m_objClickArea = null;

    private CUnionApplyInfo m_aApplyInfo = null;
    public CUnionApplyInfo ApplyInfo
    {
        get
        {
            return m_aApplyInfo;
        }
    }

    private UiUnionApplyListLogic m_uiLogic;

    public void SetData(CUnionApplyInfo aCApplyInfo)
    {
        // UiLogic has to be set before this call, as the list designer does just before calling
        // SetData.
        m_uiLogic = (UiUnionApplyListLogic)UiLogic;
        m_aApplyInfo = aCApplyInfo;
        // Rows are reused, so a null request leaves the previous applicant's text and icons in
        // place while the handlers stop acting.
        if (m_aApplyInfo == null)
        {
            return;
        }

        // The head icon is looked up by the applicant's career in the RoleBase table and picked by
        // sex.
        if (m_uiSpriteIcon != null && AData<RoleBase>.Dict.ContainsKey(m_aApplyInfo.RoleCareer))
        {
            RoleBase tempInfo = null;
            if (AData<RoleBase>.Dict.TryGetValue(m_aApplyInfo.RoleCareer, out tempInfo))
            {
                SetIcon(m_uiSpriteIcon, tempInfo.GetHeadIconBySex((E_Sex)m_aApplyInfo.RoleSex), null);
            }
        }
        if (m_uiSpriteUnionCampIcon != null)
        {
            // Only the order and evil camps set an icon. For any other camp value a reused row
            // keeps whatever sprite it showed before.
            if (m_aApplyInfo.RoleCamp == (int)E_UnionCampType.CampOrder)
            {
                SetIcon(m_uiSpriteUnionCampIcon, AData<SourceData>.Dict[(int)E_SourceID.ID_Array_UnionCampIcon_Up].SourcePath, null);
            }
            if (m_aApplyInfo.RoleCamp == (int)E_UnionCampType.CampEvil)
            {
                SetIcon(m_uiSpriteUnionCampIcon, AData<SourceData>.Dict[(int)E_SourceID.ID_Array_UnionCampIcon_Down].SourcePath, null);
            }
        }
        if (m_uiLabelVip != null)
        {
            m_uiLabelVip.text = m_aApplyInfo.RoleVip + string.Empty;
        }
        // The peak background is hidden first, so a reused row does not carry it over. It is shown
        // again only when GetOtherPlayerLevel returns true.
        if (m_uiPeakLevelBg != null)
        {
            m_uiPeakLevelBg.SetActive(false);
        }
        if (m_uiLabelLevel != null)
        {
            // nLv is filled through the ref argument and stays 0 if the call does not assign it.
            int nLv = 0;
            if(CommonLogicDesigner.GetOtherPlayerLevel(m_aApplyInfo.RoleLvl, m_aApplyInfo.RolePeakLvl, ref nLv)
                && m_uiPeakLevelBg != null)
            {
                m_uiPeakLevelBg.SetActive(true);
            }
            m_uiLabelLevel.text = nLv.ToString();
        }
        if (m_uiLabelName != null)
        {
            m_uiLabelName.text = m_aApplyInfo.RoleName.ToString();
        }
        if (m_uiLabelPower != null)
        {
            m_uiLabelPower.text = m_aApplyInfo.RolePower.ToString();
        }
        if (m_uiButtonCancel != null)
        {
            ToolsForUI.AddClickEvent(m_uiButtonCancel.gameObject, OnCancelClick);
        }
        if (m_uiButtonOK != null)
        {
            ToolsForUI.AddClickEvent(m_uiButtonOK.gameObject, OnOKClick);
        }
        if(m_objClickArea != null)
        {
            ToolsForUI.AddClickEvent(m_objClickArea.gameObject, OnOpenMenuList);
        }
    }

    public override void Release()
    {
        // The logic reference is dropped before the base release.
        m_uiLogic = null;
        base.Release();
    }

    private void OnOpenMenuList(GameObject go)
    {
        if (m_uiLogic != null && m_aApplyInfo != null)
        {
            m_uiLogic.OnOpenApplyListMenuList(m_aApplyInfo);
        }
        else
        {
            m_uiLogic.MoudlePlay.ShowNotice(90095716);
        }
    }

    private void OnCancelClick(GameObject go)
    {
        if(m_uiLogic != null && m_aApplyInfo != null)
        {
            m_uiLogic.MoudlePlay.LogicUnion.SendDealUnionApplyMsg(2, m_aApplyInfo.RoleId);
        }
        else
        {
            m_uiLogic.MoudlePlay.ShowNotice(90095716);
        }
    }

    private void OnOKClick(GameObject go)
    {
        if (m_uiLogic != null && m_aApplyInfo != null)
        {
            m_uiLogic.MoudlePlay.LogicUnion.SendDealUnionApplyMsg(1, m_aApplyInfo.RoleId);
        }
        else
        {
            m_uiLogic.MoudlePlay.ShowNotice(90095716);
        }
    }
}
