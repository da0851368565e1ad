/*
 * Shows the member list of another union and opens a player menu for a chosen member. When the
 * panel finishes showing, it requests the member list for the logic's UnionId. The reply arrives
 * through EventReceiveUnionMemberInfoList, and refreshMemberList rebuilds the row panels through a
 * ListControl, creating rows only while the control reports that more are needed. Clicking a row
 * raises the logic's EventShowMenuList, which this designer turns into a MenuListInfo for the
 * shared menu list; the chosen item is passed on to ExecuteAction. Init sets the logic and both
 * subscriptions before ShowFinished sends its request, and Release clears the rows and
 * unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX;
using LiteCommon;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionOtherMemberListDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private global::UITable m_aListTabel; //列表工作台
        [SerializeField]
        private UIScrollView m_aListScroll;
        [SerializeField]
        private Transform m_aTransContainer; //成员Item 的容器
        [SerializeField]
        private GameObject m_aAnchor; //锚点,列表中所有item 显示至此结束
        /// <summary>
        /// Cast from UiLogic in Init and null until then, which is why ShowFinished checks it
        /// before sending the request.
        /// </summary>
        private UiUnionOtherMemberLogic m_iUiLogic;
        /// <summary>
        /// Recreated on every refresh, and the previous control is released before ListControl.Get
        /// is called again.
        /// </summary>
        private ListControl m_aControl;

        /// <summary>
        /// Rows built by the latest refresh; ToolsForUI.ClearPanelList empties them before each
        /// rebuild and on Release.
        /// </summary>
        private List<global::UiUnionOtherMemberListPanel> m_lUnionOtherMemberListPanelList;

        /// <summary>
        /// Doubled when applied, so TempBufferCount is 2 * 2 = 4.
        /// </summary>
        private const int const_MaxBufferCount = 2;

        private CUnionMemberInfo m_otherCUnionMemberInfo;
         
        public override void Init()
        {
            base.Init();
            // A direct cast, so it throws if UiLogic is not a UiUnionOtherMemberLogic.
            m_iUiLogic = (UiUnionOtherMemberLogic)UiLogic;        
            m_iUiLogic.EventShowMenuList += OnShowMenuList;
            // The same event carries replies for any union, so refreshMemberList filters them by
            // id.
            m_iUiLogic.MoudlePlay.LogicUnion.EventReceiveUnionMemberInfoList +=refreshMemberList;
        }
        public override void Release()
        {
            ToolsForUI.ClearPanelList<global::UiUnionOtherMemberListPanel>(ref m_lUnionOtherMemberListPanelList, m_iUiLogic);
			m_iUiLogic.EventShowMenuList -= OnShowMenuList;
            m_iUiLogic.MoudlePlay.LogicUnion.EventReceiveUnionMemberInfoList -=refreshMemberList;
			
            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();

            if (m_iUiLogic != null)
            {
                // Sent every time the panel finishes showing, so reopening the panel refreshes the
                // list.
                m_iUiLogic.MoudlePlay.LogicUnion.SendRequestUnionMemberListMsg(m_iUiLogic.UnionId);
            }
        }
        private void refreshMemberList(int nUnionId, List<CUnionMemberInfo> unionMemberList)
        {
            // Replies for other unions are ignored so they cannot overwrite this list.
            if (nUnionId!=m_iUiLogic.UnionId)
                return;
            ToolsForUI.ClearPanelList<global::UiUnionOtherMemberListPanel>(ref m_lUnionOtherMemberListPanelList, m_iUiLogic);
            m_lUnionOtherMemberListPanelList = new List<global::UiUnionOtherMemberListPanel>();
            if (null != m_aControl)
            {
                m_aControl.Release();
            }
            m_aControl = ListControl.Get(m_aListTabel.gameObject);
            if (m_aControl != null)
            {
                m_aControl.TempBufferCount = const_MaxBufferCount * 2;
                m_aControl.EventRefreshCellInfo = null;
                m_aControl.HorizontalCount = 1;
                m_aControl.Anchor = m_aAnchor;
                // ItemCount is the full list length, null entries included.
                m_aControl.ItemCount = unionMemberList.Count;

                //如果第一个都创建不了就直接退出
                if (false == m_aControl.NeedAddNew())
                    return;
            }
            // Null members are skipped without a row. The loop stops as soon as NeedAddNew returns
            // false, so only as many rows as the control asks for are instantiated.
            for (int i = 0; i < unionMemberList.Count; i++)
            {
                if (null == unionMemberList[i])
                    continue;
                //必须放在前面
                if (false == m_aControl.NeedAddNew())
                    break;

                // If loading fails, the refresh stops and the rows created so far are kept without
                // Reposition.
                GameObject aPanelObject = (m_iUiLogic as BomberUiLogicBase).AddPanelWithPathAndLoacalData(m_iUiLogic.strPanelPath, m_aTransContainer);
                if (null == aPanelObject)
                    return;

                global::UiUnionOtherMemberListPanel aPanel = aPanelObject.GetComponent<global::UiUnionOtherMemberListPanel>();
                if (aPanel != null)
                {
                    aPanel.Init();
                    aPanel.SetData(m_iUiLogic, unionMemberList[i]);

                    m_lUnionOtherMemberListPanelList.Add(aPanel);
                }
                else
                {
                    // A prefab without the row script is logged, destroyed through RemovePanel,
                    // and ends the refresh.
                    BLog.E(m_iUiLogic.strPanelPath + "Can't Find <UiUnionOtherMemberListPanel> Script");
                    (m_iUiLogic as BomberUiLogicBase).RemovePanel(aPanelObject);
                    return;
                }

                UIPanel aUIPanel = m_aListScroll.GetComponent<UIPanel>();
                if (null == aUIPanel)
                {
                    BLog.E(m_iUiLogic.strPanelPath + "Can't Find <UIPanel> Script");
                    (m_iUiLogic as BomberUiLogicBase).RemovePanel(aPanelObject);
                    return;
                }

                //Position Bounds 相对于parent
                Bounds aBounds = NGUIMath.CalculateRelativeWidgetBounds(aPanelObject.transform);

                // Cell height is measured from each new row, so the last row measured sets the
                // value.
                m_aControl.CellHeight = aBounds.size.y;
                // Truncated division: a 500-unit clip height with 80-unit rows gives 6 visible
                // cells.
                m_aControl.MaxShowCount = (int)(aUIPanel.finalClipRegion.w / m_aControl.CellHeight);

                m_aControl.AddCell(aPanelObject);
            }

            // The table is laid out first so the scroll view resets against the final positions.
            if (null != m_aListTabel)
                m_aListTabel.Reposition();
            if (null != m_aListScroll)
                m_aListScroll.ResetPosition();
        }

        private void OnShowMenuList(CUnionMemberInfo cUnionMemberInfo)
        {
            // Stored before the null check, so a null member also clears the previous selection.
            m_otherCUnionMemberInfo = cUnionMemberInfo;
            if (m_iUiLogic != null && m_otherCUnionMemberInfo != null)
            {
                // Arguments the member info does not supply are zero here; the fields below
                // overwrite them from the member info.
                MenuListInfo aInfo = new MenuListInfo(m_otherCUnionMemberInfo.RoleId,
                    m_otherCUnionMemberInfo.RoleName, m_otherCUnionMemberInfo.RolePower, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);

                aInfo.bIsOnLine = m_otherCUnionMemberInfo.RoleIsOnLine;
                aInfo.nCarrer = m_otherCUnionMemberInfo.RoleCareer;
                aInfo.eSex = (E_Sex)m_otherCUnionMemberInfo.RoleSex;
                aInfo.LevelNum = m_otherCUnionMemberInfo.RoleLvl;
                aInfo.PeakLevel = m_otherCUnionMemberInfo.RolePeakLvl;
                aInfo.nVipLv = m_otherCUnionMemberInfo.RoleVip;
                // Fills the menu buttons into aInfo by ref before the menu is opened with it.
                m_iUiLogic.MoudlePlay.UiMenuListLogic.GetGeneralButtonMenuList(ref aInfo);

                m_iUiLogic.MoudlePlay.UiMenuListLogic.OpenMenuList(aInfo, OnClickMenuListItem);
            }
        }

        /// <summary>
        /// Receives the menu item the player picked and runs its action.
        /// </summary>
        private void OnClickMenuListItem(E_MenuButtonListItemType obj)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.UiMenuListLogic.ExecuteAction(obj);
            }
        }

    }
}
