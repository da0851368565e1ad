/*
 * Runs the union invade boss window and its request and reply exchange with the server. Open
 * registers handlers for replies 1431 and 1433 and sends request 1430. Reply 1431 replaces the
 * list of unions in the boss fight and tells any subscriber whether that list is non-empty; reply
 * 1433 closes the window when joining succeeded. Close clears the list, drops the subscriber and
 * unregisters both handlers, so replies are handled only between Open and Close.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using message;
using RENLABEX.Data;
using RENLABEX.Net;


namespace RENLABEX.Ui 
{
    public class UiUnionInvadeBossLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/ui_unionIntrusion_BossMainWindow.prefab";
        public const string const_strUnionInfoPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/unionIntrusionBossMain_ListModel.prefab";
        public const string const_strAwardItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        public CMoudlePlay m_aMoudlePlay;

        private List<CBossFightUnionInfo> m_ltBossFightUnionInfo = new List<CBossFightUnionInfo>();

        public List<CBossFightUnionInfo> LtBossFightUnionInfo
        {
            get { return m_ltBossFightUnionInfo; }
        }

        public delegate void DelegateSBossFightDownMsg143(bool bMatchingSuccess);

        /// <summary>
        /// Set to null on every Close, so a subscriber has to attach again after each opening.
        /// </summary>
        public DelegateSBossFightDownMsg143 EventSBossFightDownMsg143;

        public UiUnionInvadeBossLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // Closing first unregisters both handlers, so the registrations below do not stack
            // when the window is reopened.
            if (this.IsShowing)
                this.Close();
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strUnionInfoPath, TUiResourceType.EPanel);
            AddNeedResources(const_strAwardItem, TUiResourceType.EPanel);
            ATPackage.Instance.RegistResponseCallback<SBossFightDownMsg1431>(1431, this.OnSBossFightDownMsg1431);
            ATPackage.Instance.RegistResponseCallback<SGoBossFightResultMsg1433>(1433, this.OnSGoBossFightResultMsg1433);
            // The request is sent before base.Open(); its reply fills LtBossFightUnionInfo through
            // OnSBossFightDownMsg1431.
            SendCBossFightUpMsg1430();
            base.Open();
        }

        public override void Close()
        {
            if (m_ltBossFightUnionInfo != null)
                m_ltBossFightUnionInfo.Clear();
            EventSBossFightDownMsg143 = null;
            ATPackage.Instance.UnregistResponseCallBack<SBossFightDownMsg1431>(1431, OnSBossFightDownMsg1431);
            ATPackage.Instance.UnregistResponseCallBack<SGoBossFightResultMsg1433>(1433, this.OnSGoBossFightResultMsg1433);
            base.Close();
        }

        /// <summary>
        /// One union's row in the boss fight list, copied field by field from an entry of reply
        /// 1431.
        /// </summary>
        public class CBossFightUnionInfo
        {
            public int nUnionId = 0;
            public string strUnionName = "";
            public int nCurrNum = 0;
            public int nMaxNum = 0;
        }

        /// <summary>
        /// Both activity queries below use this ID.
        /// </summary>
        const int const_nActivityID = 94000045;

        public bool CheckActivityOpen()
        {
            // Only the Open state counts; any other returned state gives false.
            return m_aMoudlePlay.LogicActivity.CheckActivityOpenState(const_nActivityID) == E_UnionActivityState.Open;
        }

        public CActivityInfo GetActivityInfo()
        {
            return m_aMoudlePlay.LogicActivity.GetActivityInfo(const_nActivityID);
        }

        public void SendCBossFightUpMsg1430()
        {
            CBossFightUpMsg1430 sendMessage = new CBossFightUpMsg1430();
            ATPackage.Instance.SendToServer(sendMessage, CGameMaster.Instance.NetGame);
        }

        private void OnSBossFightDownMsg1431(SBossFightDownMsg1431 msg)
        {
            // The list is rebuilt from scratch, so it holds only the latest reply. Example: a
            // reply with three unions leaves three rows and passes true; an empty reply leaves
            // none and passes false.
            m_ltBossFightUnionInfo.Clear();
            for (int i = 0; i < msg.infos.Count; i++)
            {
                CBossFightUnionInfo aBossFightUnionInfo = new CBossFightUnionInfo();
                aBossFightUnionInfo.nUnionId = msg.infos[i].unionId;
                aBossFightUnionInfo.strUnionName = msg.infos[i].unionName;
                aBossFightUnionInfo.nCurrNum = msg.infos[i].currNum;
                aBossFightUnionInfo.nMaxNum = msg.infos[i].maxNum;
                m_ltBossFightUnionInfo.Add(aBossFightUnionInfo);
            }
            if (EventSBossFightDownMsg143 != null)
                EventSBossFightDownMsg143(m_ltBossFightUnionInfo.Count > 0 ? true : false);
        }

        public void SendCGoBossFightMsg1432()
        {
            // The outcome arrives as reply 1433, which is handled only while the window is open.
            CGoBossFightMsg1432 sendMessage = new CGoBossFightMsg1432();
            ATPackage.Instance.SendToServer(sendMessage, CGameMaster.Instance.NetGame);
        }

        private void OnSGoBossFightResultMsg1433(SGoBossFightResultMsg1433 msg)
        {
            // A false result leaves the window open and does nothing else.
            if(msg.result)
            {
                 Close();
            }
        }
    }
}
