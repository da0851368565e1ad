/*
 * Drives the daily recharge reward window. It refuses to open while the commercialize logic has no
 * entries for today, loads the window with its two item prefabs, and on close asks that logic to
 * recheck the daily charge red point. While the window is open, the view can ask which entries can
 * be claimed, request a reward from the server, or jump to the pay window.
 */
using System.Linq;
using RENLABEX.Engine;
using UnityEngine;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiCommercializeDailyCharge : BomberUiLogicBase
    {
        public const string const_strDesignerPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_DailyCharge/ui_DailyChargeWindow.prefab";
        public const string const_strAwardItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        public const string const_strRightAwardItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DailyCharge/DailyChargeItem.prefab";
        
        private CMoudlePlay m_aMoudlePlay;

        public CLogicCommercialize LogicCommercialize { get { return m_aMoudlePlay.LogicCommercialize; } }
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public UiCommercializeDailyCharge(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        public override void Open()
        {
            // Without any entry for today the window is not opened at all: a notice is shown
            // instead and no resources are requested.
            if (this.LogicCommercialize == null || this.LogicCommercialize.LtTodayRechargeInfo == null
                || this.LogicCommercialize.LtTodayRechargeInfo.Count <= 0)
            {
                m_aMoudlePlay.ShowNotice(90095337, 0);
                return;
            }
            // A window that is already showing is closed and then opened again, so the view is
            // rebuilt from the current data.
            if (IsShowing)
            {
                Close();
            }
            // The window prefab is added as the main UI resource and the two item prefabs are
            // added as panels.
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strAwardItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_strRightAwardItem, TUiResourceType.EPanel, false);

            base.Open();
        }
        public override void Close()
        {
            // The red point state is rechecked on every close, so claims made while the window was
            // open show up afterwards; the null check lets Close run even without commercialize
            // logic.
            if (this.LogicCommercialize != null)
            {
                this.LogicCommercialize.CheckDailyChargeRedPoint();
            }
            base.Close();
        }
        public bool CheckTodayDailyChargeRedPointState(int nIndex)
        {
            // Only an entry in the Get state counts; an index with no entry returns false.
            CLogicCommercialize.CTodayRechargeInfo info = this.LogicCommercialize.GetTodayRechargeInfo(nIndex);
            if (info != null && info.eState == CLogicCommercialize.CTodayRechargeInfo.E_RechargeState.Get)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取有红点的最小索引
        /// </summary>
        /// <returns></returns>
        public int GetTodayDailyChargeHasRedPointIndex()
        {
            // Stays -1 when the list is null or empty, or when no entry is in the Get state.
            int hasRedPointIndex = -1;
            if (this.LogicCommercialize.LtTodayRechargeInfo != null)
            {
                for (int i = 0; i < this.LogicCommercialize.LtTodayRechargeInfo.Count; i++)
                {
                    CLogicCommercialize.CTodayRechargeInfo todayRecharge = this.LogicCommercialize.LtTodayRechargeInfo[i];
                    if (todayRecharge.eState == CLogicCommercialize.CTodayRechargeInfo.E_RechargeState.Get)
                    {
                        // Compares each entry's own nIndex, not its list position, and keeps the
                        // smallest; e.g. Get entries with nIndex 3 and then 1 yield 1, even though
                        // 3 comes first.
                        if (hasRedPointIndex == -1 || hasRedPointIndex > todayRecharge.nIndex)
                        {
                            hasRedPointIndex = todayRecharge.nIndex;
                        }
                    }
                }
            }
            return hasRedPointIndex;
        }
        /// <summary>
        /// 请求领取物品
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="nIndex"></param>
        public void SendCAccumulativeRechageRewardMsg1651(CLogicCommercialize.E_DailyChargeFuncType eType, int nIndex)
        {
            // Only sends the claim request, with the enum sent as its integer value; nothing here
            // waits for or handles a reply.
            message.CAccumulativeRechageRewardMsg1651 protocalMsg = new message.CAccumulativeRechageRewardMsg1651();
            protocalMsg.type = (int)eType;
            protocalMsg.index = nIndex;
            ATPackage.Instance.SendToServer(protocalMsg, CGameMaster.Instance.NetGame, null);
        }
        public void GotoPayUi()
        {
            // Does nothing when no module is set.
            if (MoudlePlay != null)
            {
                MoudlePlay.OpenUiForType(E_UIForType.UI_Pay, 0, 0, "", new object[0]);
            }
        }
    }
}
