/*
 * Drives the first-recharge and second-recharge offer window. Open(type) checks that the role's
 * recharge info holds show data for the requested offer, stores the type and then runs the
 * parameterless Open. That Open subscribes to the recharge-success event and queues the window and
 * item prefabs. Claiming an award and asking for an offer list only send server messages and keep
 * no local result. Close drops the subscription and resets the type to None.
 */
using UnityEngine;
using LiteExtra;
using LitJson;
using RENLABEX.Game;
using message;
using RENLABEX.Net;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiFirstRechargeLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeFirstWindow/ui_RechargeFirstWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeFirstWindow/RechargeFirstWindow_ItemModel.prefab";

        /// <summary>
        /// Holds the offer the window was opened for. It is None after Close, and an Open() call
        /// without a type keeps whatever value is already here.
        /// </summary>
        private ERechargeState m_type;
        public ERechargeState ChargeType
        {
            get
            {
                return m_type;  
            }
        }

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }
        public UiFirstRechargeLogic(CMoudlePlay iMoudle)
        {
            this.m_iMoudlePlay = iMoudle;
        }

        /// <summary>
        /// Returns early, leaving m_type unchanged and the window closed, when the show info for
        /// the requested offer is missing. Any type other than first or second recharge is opened
        /// without a check.
        /// </summary>
        public void Open(ERechargeState type)
        {
            if (type == ERechargeState.FirstRecharge)
            {
                if (MoudlePlay.RoleInfo.mRechargeInfo == null || MoudlePlay.RoleInfo.mRechargeInfo.mCurShowInfo == null)
                    return;
            }
            if (type == ERechargeState.SecondRecharge)
            {
                if (MoudlePlay.RoleInfo.mRechargeInfo == null || MoudlePlay.RoleInfo.mRechargeInfo.mCurSecondShowInfo == null)
                    return;
            }
            m_type = type;
            
            this.Open();
        }

        //划界面调
        public override void Open()
        {
            // Removing the handler before adding it keeps exactly one subscription when Open runs
            // several times without a Close.
            MoudlePlay.EventRechargeSuccess -= OnRechargeSuccess;
            MoudlePlay.EventRechargeSuccess += OnRechargeSuccess;

            AddNeedResources(UiFirstRechargeLogic.strPath, TUiResourceType.EUi, false);
            AddNeedResources(UiFirstRechargeLogic.strItemPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        //划界面调
        public override void Close()
        {
            MoudlePlay.EventRechargeSuccess -= OnRechargeSuccess;
            m_type = ERechargeState.None;
            base.Close();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // Copies the role's stored red-point flags for both offers into the red-point logic.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FirstRecharge, m_iMoudlePlay.RoleInfo.mRechargeInfo.bHaveRedPoint, false);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SecondRecharge, m_iMoudlePlay.RoleInfo.mRechargeInfo.bSecondRechargeHaveRedPoint, false);
        }

        // 领取
        public void GetAward (int _id)
        {
            // The claim result is not handled here; any change to the reward state has to come
            // back from the server.
            CTakeFirstRechargeAwardMsg1204 tMsg = new CTakeFirstRechargeAwardMsg1204();
            tMsg.id = _id;
            ATPackage.Instance.SendToServer(tMsg, MoudlePlay.Master.NetGame, null);
        }

        //打开购买界面
        public void OpenRechargeWindow ()
        {
            MoudlePlay.OpenUiForType(E_UIForType.UI_Pay,0,0,"");
        }

        public void RequireChargeInfoByType(ERechargeState type)
        {
            CTakeFirstRechargeListMsg2204 tMsg = new CTakeFirstRechargeListMsg2204();
            // The server receives the enum's integer value, so the ERechargeState numbering must
            // match the protocol.
            tMsg.type = (int)type;
            ATPackage.Instance.SendToServer(tMsg, MoudlePlay.Master.NetGame, null);
        }

        public void OpenDetialDialog(CItemBaseInfo info)
        {
            UiItemCompareDiffBackgroundLogic iLogic = this.m_iMoudlePlay.ItemCompareDiffBackgroundLogic;
            // Does nothing while the compare dialog is already showing, or when there is no item
            // to show.
            if (iLogic.IsShowing == true)
                return;
            if (info == null)
                return;
            iLogic.OpenWithItemInfo(info, true, true, false, false, true, true, true);
        }

        private void OnRechargeSuccess(int rechargeId)
        {
            // Only a second-recharge window reacts. It closes itself and opens the dedicated
            // second-recharge UI. A first-recharge success leaves the window open.
            if (ChargeType == ERechargeState.SecondRecharge)
            {
                Close();
                MoudlePlay.OpenUiForType(E_UIForType.Ui_SecondRecharge, 0, 0, "");
            }
        }


    }
}
