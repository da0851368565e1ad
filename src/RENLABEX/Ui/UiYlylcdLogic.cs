/*
 * Controls the Ylylcd window. Open is ignored while the window is showing; otherwise it subscribes
 * to the activity's refresh event and requests info, and the first refresh that arrives while the
 * window is hidden loads the prefabs and shows it. The other methods forward card use, reward
 * claiming, help and history to the activity logic, checking for empty input or an already-claimed
 * reward first.
 */
namespace RENLABEX.Ui {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiYlylcdLogic : BomberUiLogicBase {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GGLWindow/ui_GGLwindow.prefab";
        public const string const_strRewardItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GGLWindow/GGLWindow_Model.prefab";

        public const string CUR_SETTLE_EFFECT = "YlylcdSettle";

        public RENLABEX.Game.CMoudlePlay m_iMoudlePlay { get; private set; }
        /// <summary>
        /// This reads through to the activity logic on every access, so it always reflects that
        /// logic's current state.
        /// </summary>
        public RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo YlylcdInfo { 
            get {
                return m_iMoudlePlay.LogicOperateActivity.YlylcdInfo;
            }
        }

        public UiYlylcdLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay) {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override E_UIForType UIType() {
            return E_UIForType.UI_Ylylcd;
        }

        /// <summary>
        /// This calls base.Open directly, so showing the window does not subscribe again or send
        /// another info request.
        /// </summary>
        public void _RealOpen() {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strRewardItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// Unlike a close-and-reopen, this returns early while the window is showing, so a repeat
        /// call sends no new request.
        /// </summary>
        public override void Open() {
            if (IsShowing)
                return;
            m_iMoudlePlay.LogicOperateActivity.EventYlylcdInfoRefresh -= OnYlylcdInfoRefresh;
            m_iMoudlePlay.LogicOperateActivity.EventYlylcdInfoRefresh += OnYlylcdInfoRefresh;
            RequestYlylcdInfo();
        }

        public override void Close() {
            // Unsubscribing keeps a later refresh from reopening the closed window.
            m_iMoudlePlay.LogicOperateActivity.EventYlylcdInfoRefresh -= OnYlylcdInfoRefresh;
            base.Close();
        }

        void OnYlylcdInfoRefresh() {
            if (!IsShowing)
                _RealOpen();
        }

        public void RequestYlylcdInfo() {
            m_iMoudlePlay.LogicOperateActivity.RequestYlylcdInfo();
        }

        /// <summary>
        /// A count of 0 or less shows a notice instead of sending. For example, a count of 0 shows
        /// the notice, and a count of 2 sends the use message for 2 cards.
        /// </summary>
        public void UseDrawCard(int itemId,int count) {
            if (count > 0)
            {
                m_iMoudlePlay.LogicOperateActivity.SendUseYlylcdCardMsg(itemId, count);
            }
            else
            {
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90174170), 0, true);
            }
        }

        public void OpenYlylcdTips() {
            if (null != m_iMoudlePlay) {
                m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Ylylcd);
            }
        }

        /// <summary>
        /// The claim is sent only when reward info exists and has not been taken yet; otherwise the
        /// call does nothing.
        /// </summary>
        public void SendGetRewardMsg() {
            if (null != YlylcdInfo.OwnerRewardInfo && !YlylcdInfo.OwnerRewardInfo.BIsGet) {
                m_iMoudlePlay.LogicOperateActivity.SendGetYlylcdRewardMsg();
            }
        }

        /// <summary>
        /// The purchase state checks the past rewards and the settle state checks the current ones.
        /// Any other state leaves the list null, which falls through to opening the result window.
        /// The notice appears only for a list that exists but is empty; for example, in the settle
        /// state with 3 entries the result window opens.
        /// </summary>
        public void OpenYlylcdHistoryUI() {
            List<RENLABEX.Game.CLogicOperateActivity.CYlylcdRewardInfo> ltRewardInfos = null;
            switch (YlylcdInfo.YlylcdState) {
                case RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.PurchaseState:
                    ltRewardInfos = YlylcdInfo.LtPastRewardInfos;
                    break;
                case RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.SettleState:
                    ltRewardInfos = YlylcdInfo.LtRewardInfos;
                    break;
            }
            if (null != ltRewardInfos && ltRewardInfos.Count <= 0) {
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90174183), 0, true);
            }
            else {
                m_iMoudlePlay.LogicOperateActivity.YlylcdResultLogic.Open();
            }
        }
    }
}
