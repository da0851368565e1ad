/*
 * Shows another union's info and members during union war. OpenOtherUnionInfoById subscribes to
 * LogicUnionWar's other-union event and sends the request. The window opens only when the response
 * arrives in RefreshOtherUnionInfo, which reopens the window, stores the OtherUnionInfo and
 * forwards it to the view. OtherUnionInfo holds the copied union fields and a member list sorted
 * online first, then by power. OnShowMenuList turns a chosen member into a MenuListInfo and opens
 * the general player menu for it.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionWarVisitOtherUnionLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_Union_BattlefieldCheckOtherWindow.prefab";
        public const string strModelItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/CheckOtherWindow_Model.prefab"; 

        private CMoudlePlay m_iMoudlePlay;
        public DelegateRefreshOtherUnionInfo EventRefreshOtherUnionInfo;

        /// <summary>
        /// Set only when a response arrives and cleared in Close, so it is null until the first
        /// response after opening.
        /// </summary>
        private OtherUnionInfo m_aOtherUnionInfo;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionWarVisitOtherUnionLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strModelItem, TUiResourceType.EPanel, false);
            // Removing before adding keeps at most one subscription, however often Open or
            // OpenOtherUnionInfoById runs.
            m_iMoudlePlay.LogicUnionWar.EventRefreshOtherUnionInfo -= RefreshOtherUnionInfo;
            m_iMoudlePlay.LogicUnionWar.EventRefreshOtherUnionInfo += RefreshOtherUnionInfo;
            base.Open();
        }
        
        public void OpenOtherUnionInfoById(int unionId)
        {
            m_iMoudlePlay.LogicUnionWar.EventRefreshOtherUnionInfo -= RefreshOtherUnionInfo;
            m_iMoudlePlay.LogicUnionWar.EventRefreshOtherUnionInfo += RefreshOtherUnionInfo;
            // The window stays closed until the reply reaches RefreshOtherUnionInfo.
            m_iMoudlePlay.LogicUnionWar.SendRequestOtherUnionInfoMsg(unionId);            
        }

        public OtherUnionInfo VisitOtherUnionInfo {
            get {
                return m_aOtherUnionInfo;
            }
        }

        private void RefreshOtherUnionInfo(OtherUnionInfo infos)
        {
            // Open runs before the info is stored because Open closes a window that is already
            // showing, and Close sets m_aOtherUnionInfo to null.
            Open();
            m_aOtherUnionInfo = infos;
            if(EventRefreshOtherUnionInfo != null)
                EventRefreshOtherUnionInfo(infos);
        }

        public void OnShowMenuList(CUnionMemberInfo m_otherCUnionMemberInfo)
        {
            // A null member shows no menu.
            if (m_otherCUnionMemberInfo != null)
            {
                var dictData = new MenuListInfo(m_otherCUnionMemberInfo.RoleId, m_otherCUnionMemberInfo.RoleName,
                    m_otherCUnionMemberInfo.RolePower, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);
                dictData.nTeamId = m_otherCUnionMemberInfo.RoleTeamId;
                dictData.bIsOnLine = m_otherCUnionMemberInfo.RoleIsOnLine;
                dictData.nCarrer = m_otherCUnionMemberInfo.RoleCareer;
                dictData.eSex = (E_Sex)m_otherCUnionMemberInfo.RoleSex;
                dictData.LevelNum = m_otherCUnionMemberInfo.RoleLvl;
                dictData.PeakLevel = m_otherCUnionMemberInfo.RolePeakLvl;
                dictData.HonorLevel = m_otherCUnionMemberInfo.HonorLevel;

                // The menu buttons are filled into dictData by reference before the menu opens
                // with ExecuteAction as its handler.
                m_iMoudlePlay.UiMenuListLogic.GetGeneralButtonMenuList(ref dictData, true);
                m_iMoudlePlay.UiMenuListLogic.OpenMenuList(dictData, m_iMoudlePlay.UiMenuListLogic.ExecuteAction);
            }
        }

        public override void Close()
        {
            m_aOtherUnionInfo = null;
            // After this, a reply no longer reopens the window until a new request subscribes
            // again.
            m_iMoudlePlay.LogicUnionWar.EventRefreshOtherUnionInfo -= RefreshOtherUnionInfo;
            base.Close();
        }

        public delegate void DelegateRefreshOtherUnionInfo(OtherUnionInfo infos);

    }

    public class OtherUnionInfo
    {
        private int m_nUnionId;
        private string m_strUnionName = "";
        private string m_strUnionLeaderName = "";
        private int m_nUnionLevel;

        /// <summary>
        /// Null until the first SetUnionInfo; later calls clear and refill the same list.
        /// </summary>
        private List<CUnionMemberInfo> m_ltMemberInfos;

        public void SetUnionInfo(message.SResponseOtherUnionResultInfoMsg1367 msg)
        {
            m_nUnionId = msg.unionId;
            m_strUnionName = msg.unionName;
            m_nUnionLevel = msg.unionLevel;
            m_strUnionLeaderName = msg.unionLeaderName;
            if (m_ltMemberInfos == null)
            {
                m_ltMemberInfos = new List<CUnionMemberInfo>();
            }
            m_ltMemberInfos.Clear();
            for (int i = 0, n = msg.memberInfo.Count; i < n; i++)
            {
                CUnionMemberInfo memberInfo = new CUnionMemberInfo(msg.memberInfo[i]);
                m_ltMemberInfos.Add(memberInfo);
            }
            m_ltMemberInfos.Sort(SortByRolePower);
        }

        private int SortByRolePower(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            // Null entries compare equal to everything.
            if (a == null || b == null) { return 0; }
            // Comparing b to a sorts descending, and true is greater than false, so online members
            // come first, then higher power: online 100, offline 500, online 300 becomes online
            // 300, online 100, offline 500.
            var sort = b.RoleIsOnLine.CompareTo(a.RoleIsOnLine);
            if (sort == 0)
                sort = b.RolePower.CompareTo(a.RolePower);
            return sort;
        }

        public int UnionId
        {
            get { return m_nUnionId; }
        }

        public string UnionName
        {
            get { return m_strUnionName; }
        }

        public int UnionLevel
        {
            get { return m_nUnionLevel; }
        }

        public string UnionLeaderName
        {
            get { return m_strUnionLeaderName; }
        }

        public List<CUnionMemberInfo> MemberListInfos
        {
            get { return m_ltMemberInfos; }
        }

    }

}
