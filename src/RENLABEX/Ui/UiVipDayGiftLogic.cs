/*
 * Shows the VIP day-gift window for the VIP data looked up from the given info's VIP id. The
 * window opens only when that id is found in the VipData dictionary. RefreshState notifies the
 * open window, the pay-money refresh callback and the red-point state. SendMsg sends the
 * take-reward message only when the day-gift state is true and its VIP level matches the level of
 * the data being shown; otherwise it shows a notice.
 */
namespace RENLABEX.Ui {
    using UnityEngine;
    using RENLABEX.Game;
    using RENLABEX.Net;
    using message;

    public class UiVipDayGiftLogic : BomberUiLogicBase
    {

        public const string str_Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/ui_RechargeToolDaytipWindow.prefab";

        //子界面，天礼物物品格子的路径
        public const string str_SmallItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
 
        CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Set by Open(theInfo) and cleared by Close. SendMsg reads its viplevel, so it needs a
        /// window opened through Open(theInfo).
        /// </summary>
        public RENLABEX.Data.VipData m_VipData;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        public UiVipDayGiftLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Close()
        {
            m_VipData = null;
            base.Close();
        }

        public override void Open()
        {
            AddNeedResources(str_Path, TUiResourceType.EUi);
            AddNeedResources(str_SmallItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
        }

        /// <summary>
        /// A null info, or a VIP id that is not in the dictionary, leaves the window unopened with
        /// m_VipData null.
        /// </summary>
        public void Open(UiPayMoneyLogic.TheVipInfo theInfo)
        {
            if (null != theInfo)
            {
                m_VipData = null;
                if (LiteExtra.AData<RENLABEX.Data.VipData>.Dict.TryGetValue(theInfo.theVIPID, out m_VipData))
                {

                    Open();
                }
            }
        }

        /// <summary>
        /// Raised by RefreshState only while the window is showing. The pay-money refresh and the
        /// red-point update below run whether or not the window is showing.
        /// </summary>
        public System.Action EventRefreshBuyState;
        public void RefreshState()
        {
            if (IsShowing)
            {
                if (null != EventRefreshBuyState)
                {
                    EventRefreshBuyState();
                }
            }
            if (null != MoudlePlay.PayMoneyLogic.RefreshTheVIPinfo)
            {
                MoudlePlay.PayMoneyLogic.RefreshTheVIPinfo();
            }
            // The red point for the day gift is set to the current VipDayGiftState.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EVip_DayGift, MoudlePlay.VipDayGiftState, false);
        }

        public void SendMsg()
        {
            // Both conditions must hold. For example, when the day-gift state is true but its VIP
            // level differs from the level of the data shown, the notice appears and no message is
            // sent.
            if (MoudlePlay.VipDayGiftState == true && MoudlePlay.VipDayGiftViplevel == m_VipData.viplevel)
            {
                CTakeVIPReward1183 msg = new CTakeVIPReward1183();
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }
            else
            {
                MoudlePlay.ShowNotice(90301041, 0);
            }
        }

    }
}
