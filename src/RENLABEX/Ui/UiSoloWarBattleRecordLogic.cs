/*
 * Fetches and holds the 1v1 battle history. Open subscribes HandleRecordInfo to the solo war
 * record event and then sends the history request. Each reply appends one SoloWarBatttleRecordInfo
 * per battle, stores the total battle count and score, and raises EventRefreshRecord. Close
 * unsubscribes and drops the list. SoloWarBatttleRecordInfo holds both sides of one battle, its
 * formatted time and its win flag, and SoloWarBatttleRecordRoleInfo copies one side's fields from
 * the message.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiSoloWarBattleRecordLogic : BomberUiLogicBase
    {
        const string str_MainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_1v1Window/ui_1V1_HistoryWindow.prefab";
        public const string str_Panel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_1v1Window/1V1HistoryWindow_Model.prefab";
        CMoudlePlay m_iMoudlePlay;
        List<SoloWarBatttleRecordInfo> m_ltRecordInfos;
        int n_BattleCount;
        public int n_BattleGrade;

        public UiSoloWarBattleRecordLogic(CMoudlePlay _MoudlePlay):base()
        {
            m_iMoudlePlay = _MoudlePlay;
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public List<SoloWarBatttleRecordInfo> LtRecordInfos
        {
            get { return m_ltRecordInfos; }
        }

        public int BattleCount
        {
            get { return n_BattleCount; }
        }

        public int BattleGrade
        {
            get { return n_BattleGrade; }
        }

        /// <summary>
        /// Reads the solo war logic's own info rather than the history reply, and gives "0" when
        /// that info is null.
        /// </summary>
        public string BattleWinPer
        {
            get 
            {
                CSoloWarBattleRoleInfo nInfo=MoudlePlay.LogicSoloWar.SelfSoloWarInfo;
                if (nInfo != null)
                {
                    return nInfo.m_nAttackWinPer;
                }
                return 0.ToString();
            }
        }

        public System.Action EventRefreshRecord;

        public override void Open()
        {
            // Closing first also removes the handler, so reopening never subscribes it twice.
            if (IsShowing) { Close(); }
            AddNeedResources(str_MainUi, TUiResourceType.EUi);
            AddNeedResources(str_Panel, TUiResourceType.EPanel);
            // The handler is subscribed before the request is sent, so the reply cannot arrive
            // with no handler attached.
            m_iMoudlePlay.LogicSoloWar.EventSoloWarBattleRecordRefresh += HandleRecordInfo;
            m_iMoudlePlay.LogicSoloWar.SendCRequestPVPHistoryBattleMsg2545();
            base.Open();
        }

        public override void Close()
        {
            m_ltRecordInfos = null;
            m_iMoudlePlay.LogicSoloWar.EventSoloWarBattleRecordRefresh -= HandleRecordInfo;
            base.Close();
        }

        private void HandleRecordInfo(SRequestPVPHistoryBattleMsg2546 msg)
        {
            // The list is created on the first reply after Open and after that is only appended
            // to, so entries from several replies during one open add up. Close resets it to null.
            if (m_ltRecordInfos == null)
            {
                m_ltRecordInfos = new List<SoloWarBatttleRecordInfo>();
            }
            if (msg.pvpHistoryBattleInfo != null)
            {
                for (int i = 0; i < msg.pvpHistoryBattleInfo.Count; i++)
                {
                    SoloWarBatttleRecordInfo nInfo = new SoloWarBatttleRecordInfo();
                    nInfo.SetUp(msg.pvpHistoryBattleInfo[i]);
                    m_ltRecordInfos.Add(nInfo);
                }
            }
            // Each reply overwrites the totals, even when it carries no battle list.
            n_BattleCount = msg.totalJointNum;
            n_BattleGrade = msg.totalJointIntegral;

            if (EventRefreshRecord != null)
            {
                EventRefreshRecord();
            }
        }
    }

    public class SoloWarBatttleRecordInfo
    {
        public SoloWarBatttleRecordRoleInfo leftRole;
        public SoloWarBatttleRecordRoleInfo rightRole;
        public string nBattleTime = string.Empty;
        public bool bIswin;

        public void SetUp(PVPHistoryBattleInfo msg)
        {
            // Role objects are made once and refilled on later calls.
            if (leftRole == null)
            {
                leftRole = new SoloWarBatttleRecordRoleInfo();
            }
            leftRole.SetUp(msg.roleInfo);
            if (rightRole == null)
            {
                rightRole = new SoloWarBatttleRecordRoleInfo();
            }
            rightRole.SetUp(msg.targetInfo);
            // The message time goes through ConvertIntMsDateTime and is stored as text in
            // year-month-day hours:minutes:seconds form with a 24-hour clock.
            nBattleTime = CTools.ConvertIntMsDateTime(msg.battleTime).ToString("yyyy-MM-dd HH:mm:ss");
            bIswin = msg.iswin;
        }
    }

    public class SoloWarBatttleRecordRoleInfo
    {
        public int nRoleId = 0;
        public string strRoleName = string.Empty;
        public int nCarrer = 0;
        public int nRoleLv = 0;
        public int nSex = 0;
        public string strServerName = string.Empty;

        public void SetUp(PVPRoleInfo msg)
        {
            // A null side leaves every field at its current value, which on a fresh object are the
            // defaults.
            if (msg == null)
            {
                return;
            }
            nRoleId = msg.roleId;
            nCarrer = msg.carrer;
            strRoleName = msg.name;
            nRoleLv = msg.roleId;
            strRoleName = msg.name;
            nSex = msg.sex;
        }
    }
}
