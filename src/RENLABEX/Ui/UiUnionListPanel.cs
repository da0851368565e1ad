/*
 * A single row in a union list that shows one union's details and reports clicks. Init keeps the
 * logic object, clears the toggle and hooks a click on the toggle's game object to OnClickMe,
 * which raises EventOnClickUnionItem with the stored union info. SetUnionInfo copies a list entry
 * into the labels and checks the toggle when the entry is the selected one; the invitation
 * overload converts its input to a list entry first. m_unionInfo and m_iUiLogic are the state that
 * the click handlers read, so Init and SetUnionInfo must run before a click gives them useful
 * values.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 联盟列表 ，行listItem控件
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionListPanel : NGUIPanelBase
    {
        /// <summary>
        /// This toggle shows whether the row is selected, and its game object is also the click
        /// target registered in Init.
        /// </summary>
        [SerializeField, Tooltip("当前ListModelToggle")]
        UIToggle m_UnionListToggle;
        [SerializeField, Tooltip("公会名字")]
        UILabel m_unionName;
        [SerializeField, Tooltip("等级")]
        UILabel m_UnionLvl;

        [SerializeField, Tooltip("人数")]
        UILabel m_UnionMemberNum;
        [SerializeField, Tooltip("周活跃度")]
        UILabel m_ActiveOfWeek;
        [SerializeField, Tooltip("总活跃度")]
        UILabel m_ActiveOfTotal;

        [SerializeField, Tooltip("加入限制")]
        UILabel m_JoinLimit;

        //联盟信息
        RENLABEX.Game.CUnionListInfo m_unionInfo = null;

        /// <summary>
        /// Stays 0 until SetUnionInfo receives a non-null entry.
        /// </summary>
        private int m_nUnionId = 0;
        private UiUnionListLogic m_iUiLogic = null;
        public RENLABEX.Game.CUnionListInfo UnionInfo
        {
            get { return m_unionInfo; }
        }
        public int UnionId
        {
            get { return m_nUnionId; }
        }

        //点击unionitem事件
        public delegate void DelegateOnClickUnionItem(RENLABEX.Game.CUnionListInfo listInfo);
        /// <summary>
        /// Raised only from OnClickMe; it carries UnionInfo, which is null if SetUnionInfo has not
        /// yet stored an entry.
        /// </summary>
        public event DelegateOnClickUnionItem EventOnClickUnionItem;

        /// <summary>
        /// The base is initialised first, then the toggle is cleared, and only then is the click
        /// handler attached.
        /// </summary>
        public void Init(UiUnionListLogic _iLogic)
        {
            base.Init();
            m_iUiLogic = _iLogic;
            SetToggleState(false);
            if (m_UnionListToggle != null)
            {
                ToolsForUI.AddClickEvent(m_UnionListToggle.gameObject, OnClickMe);
            }
        }

        public void SetToggleState(bool state)
        {
            if (m_UnionListToggle != null)
            {
                m_UnionListToggle.Set(state);
            }
        }

        public override void Release()
        {
            // Dropping every subscriber here means a released row raises nothing if it is clicked
            // later.
            EventOnClickUnionItem = null;
            SetToggleState(false);
            base.Release();
        }
        /// <summary>
        ///  设置联盟数据
        /// </summary>
        /// <param name="listInfo"></param>
        /// <param name="listtype"></param>
        /// <param name="SelectUnionId"></param>
        public void SetUnionInfo(RENLABEX.Game.CUnionListInfo listInfo,RENLABEX.Game.E_UnionListType listtype,int SelectUnionId)
        {
            // A null entry leaves the labels, toggle and stored info showing whatever was set
            // before.
            if(listInfo == null)
            {
                return;
            }
            
            m_unionInfo = listInfo;
            m_nUnionId = listInfo.UnionId;
            //名字
            SetLabel(m_unionName, listInfo.UnionName);
            //lavel
            SetLabel(m_UnionLvl, listInfo.UnionLvl.ToString());
            //人数
            SetLabel(m_UnionMemberNum, listInfo.UnionMemberNum + "/" + listInfo.UnionMemberMax);
            //周活跃度
            SetLabel(m_ActiveOfWeek, listInfo.UnionWeekActiveNum.ToString());
            //总活跃度
            SetLabel(m_ActiveOfTotal, listInfo.UnionActiveNum.ToString());

            // A positive level limit passes the level into text 90095432; zero or a negative value
            // uses text 90095433 with no argument.
            if (listInfo.UnionLimitLevelJoin > 0)
            {
                SetLabel(m_JoinLimit, CTools.GetTextByStrID(90095432, listInfo.UnionLimitLevelJoin));
            }
            else
            {
                SetLabel(m_JoinLimit, CTools.GetTextByStrID(90095433));
            }
            // The toggle is checked only on an exact id match: with SelectUnionId 5, the row for
            // union 5 is checked and the row for union 7 is unchecked.
            if (SelectUnionId == listInfo.UnionId)
            {
                SetToggleState(true);
            }else
            {
                SetToggleState(false);
            }
            
        }
        /// <summary>
        /// 邀请进入的特殊处理
        /// </summary>
        /// <param name="listInfo"></param>
        /// <param name="SelectUnionId"></param>
        public void SetUnionInfo(RENLABEX.Game.CUnionInvitationInfo listInfo,int SelectUnionId)
        {
            if (listInfo == null)
            {
                return;
            }
            // The invitation is turned into a list entry and always shown with the
            // ShowAllUnionList type.
            RENLABEX.Game.CUnionListInfo ListInfo = new RENLABEX.Game.CUnionListInfo(listInfo);
            this.SetUnionInfo(ListInfo,RENLABEX.Game.E_UnionListType.ShowAllUnionList, SelectUnionId);
        }
        /// <summary>
        /// Only the stored info object is changed; no label is redrawn, and nothing happens before
        /// an entry is stored.
        /// </summary>
        public void SetApplyState(int nApplyType)
        {
            if (m_unionInfo != null)
            {
                m_unionInfo.UnionApplyState = nApplyType;
            }
        }


        /// <summary>
        /// Serialized labels may be left unassigned, so each write is skipped when its target is
        /// null.
        /// </summary>
        void SetLabel(UILabel lblTarget, string strTarget)
        {
            if (lblTarget != null)
            {
                lblTarget.text = strTarget;
            }
        }

        void SetGameObjectState(GameObject go, bool state)
        {
            if (go != null)
            {
                go.SetActive(state);
            }
        }


        //one btn click
        public void OnClickApplyUnion(GameObject go)
        {
        }
        //浏览联盟
        void OnClickVisitUnion(GameObject go)
        {
            // Compares this row's union with the player's own union: a match sends the visit
            // request with the row's ticket, any other union opens the ticket payment view
            // instead.
            if (m_unionInfo.UnionId == m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionId)
            {
                m_iUiLogic.MoudlePlay.LogicUnion.SendRequestVisitUnionBaseMsg(m_unionInfo.UnionId, m_unionInfo.UnionTicket);
            }
            else {
                //弹出门票界面
                m_iUiLogic.EnterPayTicket(m_unionInfo);
            }
        }

        /// <summary>
        /// Forwards the click only when a subscriber exists, so rows with no listener ignore
        /// clicks.
        /// </summary>
        void OnClickMe(GameObject go)
        {
            if (EventOnClickUnionItem != null)
            {
                EventOnClickUnionItem(this.UnionInfo);
            }
        }
    }
}
