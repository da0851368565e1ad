/*
 * One row of another union's member list. SetData stores the logic and member, then fills the
 * career head icon for the member's sex, the contributions, the level with its peak background,
 * the name, the position and the power. It also makes the click area raise the logic's
 * EventShowMenuList with this member. Release removes that click handler.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;

public class UiUnionOtherMemberListPanel : NGUIPanelBase
{
    #region Unity components

    [SerializeField] private GameObject m_objClickArea;

    [SerializeField] private UISprite m_uiSpriteIcon;

    [SerializeField, Tooltip("等级")] private UILabel m_uiLabelLevel;
    [SerializeField, Tooltip("等级对应背景")]
    public GameObject m_uiLevelBg;
    [SerializeField, Tooltip("巅峰等级背景")]
    public GameObject m_uiPeakLevelBg;

    [SerializeField] private UILabel m_uiLabelName;

    [SerializeField] private UILabel m_uiLabelPosition;

    [SerializeField] private UILabel m_uiLabelPower;

    [SerializeField, Tooltip("周贡献")] private UILabel m_uiLabelWeekContribution;

    [SerializeField, Tooltip("历史贡献")] private UILabel m_uiLabelHistoryContribution;

    #endregion Unity components

    /// <summary>
    /// The member this row shows, exposed through MemberInfo and sent with the click event.
    /// </summary>
    private CUnionMemberInfo m_cUnionMemberInfo;
    /// <summary>
    /// Assigned first in SetData because UpdateMemberPositionDisPlay and the click handler read it.
    /// </summary>
    private UiUnionOtherMemberLogic m_uiLogic;


    public void SetData(UiUnionOtherMemberLogic logic, CUnionMemberInfo cUnionMemberInfo)
    {
        m_uiLogic = logic;
        m_cUnionMemberInfo = cUnionMemberInfo;

        // The icon is set only when the career exists in the role table; otherwise the sprite
        // keeps its current image.
        if (null != m_uiSpriteIcon && AData<RoleBase>.Dict.ContainsKey(cUnionMemberInfo.RoleCareer))
        {
            RoleBase pRoleData;
            if (AData<RoleBase>.Dict.TryGetValue(cUnionMemberInfo.RoleCareer, out pRoleData))
            {
                SetIcon(m_uiSpriteIcon, pRoleData.GetHeadIconBySex((E_Sex)cUnionMemberInfo.RoleSex));
            }
        }

        if (null != m_uiLabelWeekContribution)
        {
            m_uiLabelWeekContribution.text = cUnionMemberInfo.RoleWeekContribution.ToString();
        }

        if (null != m_uiLabelHistoryContribution)
        {
            m_uiLabelHistoryContribution.text = cUnionMemberInfo.RoleTotalContribution.ToString();
        }

        SetLevelAndLvBg(cUnionMemberInfo.RolePeakLvl, cUnionMemberInfo.RoleLvl);

        if (null != m_uiLabelName)
        {
            m_uiLabelName.text = cUnionMemberInfo.RoleName;
        }

        UpdateMemberPositionDisPlay(m_cUnionMemberInfo);

        if (null != m_uiLabelPower)
        {
            m_uiLabelPower.text = cUnionMemberInfo.RolePower.ToString();
        }

        // Each SetData call adds this handler to the click area's listener.
        UIEventListener.Get(m_objClickArea).onClick += OnPopUpMenuList;
    }

    private void SetLevelAndLvBg(int peakLv, int NormalLv)
    {
        int aLv = 0;
        // The displayed level starts at 0 and is filled by ref. A true result shows the peak-level
        // background, false hides it.
        if (CommonLogicDesigner.GetOtherPlayerLevel(NormalLv, peakLv, ref aLv))
        {
            CommonDesigner.SetObjectVisable(m_uiPeakLevelBg.gameObject, true);
        }
        else
        {
            CommonDesigner.SetObjectVisable(m_uiPeakLevelBg.gameObject, false);
        }
        if (null != m_uiLabelLevel)
        {
            m_uiLabelLevel.text = aLv.ToString();
        }
    }

    private void OnPopUpMenuList(GameObject go)
    {
        // Nothing happens when SetData has not run or no handler is attached to EventShowMenuList.
        if (m_uiLogic != null && m_cUnionMemberInfo != null
            && m_uiLogic.EventShowMenuList != null)
        {
            m_uiLogic.EventShowMenuList(m_cUnionMemberInfo);
        }    
    }
    public void UpdateMemberPositionDisPlay(CUnionMemberInfo memberInfo)
    {
        if (m_uiLabelPosition != null && m_uiLogic != null && m_uiLogic.MoudlePlay != null)
        {
            // The numeric RolePosition is cast to E_UnionPositionType to get the position name
            // from LogicUnion.
            m_uiLabelPosition.text = m_uiLogic.MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType)memberInfo.RolePosition);
        }
    }

    public CUnionMemberInfo MemberInfo
    {
        get
        {
            return m_cUnionMemberInfo;
        }
    }


    public override void Release()
    {
        if (m_objClickArea != null)
        {
            UIEventListener.Get(m_objClickArea).onClick -= OnPopUpMenuList;              
        }
        base.Release();
    }
}
