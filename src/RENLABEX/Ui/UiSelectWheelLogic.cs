/*
 * Backs the customizable wheel window and passes its actions on to LogicOperateExtend. Open
 * registers the window and three item prefabs, sends the wheel info and reward requests, and then
 * opens the base window. The roll, position-change and shop actions each hand off to
 * LogicOperateExtend or the shop opener. After a reconnect, the window is closed if it is showing.
 */
using UnityEngine;
using message;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 转盘系统
    /// </summary>
    public class UiSelectWheelLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CustomizeWheelWindow/ui_CustomizeWheelWindow.prefab";

        public const string strSelectItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CustomizeWheelWindow/CustomizeWheelWindow_RewardItemModel.prefab";
        public const string strSelectTypeItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CustomizeWheelWindow/CustomizeWheelWindow_RewardToggleModel.prefab";
        public const string strRecordPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CustomizeWheelWindow/CustomizeWheelWindow_DateListModel.prefab";

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        public UiSelectWheelLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // A repeated Open closes the current window first, and the two requests below are sent
            // again on every open.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(strSelectItemPath, TUiResourceType.EPanel);
            AddNeedResources(strSelectTypeItemPath, TUiResourceType.EPanel);
            AddNeedResources(strRecordPath, TUiResourceType.EPanel);
            // Both requests go out on each open; their replies are handled by LogicOperateExtend,
            // not by this class.
            MoudlePlay.LogicOperateExtend.SendCRequestTreasureHuntInfoMsg2579();
            MoudlePlay.LogicOperateExtend.SendCOpenTreasureHuntRewardMsg2583();
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
            // After the base reconnect handling, a showing wheel window is closed rather than
            // refreshed; opening it again resends both requests.
            if (IsShowing)
            {
                Close();
            }
        }
        /// <summary>
        /// 点击了Roll
        /// </summary>
        /// <param name="eRollType"></param>
        public void OnClickRoll(E_RollType eRollType)
        {
            // The checks and the send both happen in LogicOperateExtend; this method adds no
            // checks of its own.
            MoudlePlay.LogicOperateExtend.CheckAndSendRollMsg2581(eRollType);
        }

        /// <summary>
        /// 发送转换转盘位置
        /// </summary>
        public void OnClickChangeRollItem()
        {
            // The first-open flag is cleared on the first position change. When SelectWheelInfo is
            // null the flag step is skipped and the message is still sent.
            if (MoudlePlay.LogicOperateExtend.SelectWheelInfo !=null && MoudlePlay.LogicOperateExtend.SelectWheelInfo.bIsFirstOpen)
            {
                MoudlePlay.LogicOperateExtend.SelectWheelInfo.bIsFirstOpen = false;
            }
            MoudlePlay.LogicOperateExtend.SendCUpdateTreasureHuntPosItemMsg2585();
        }

        /// <summary>
        /// 打开商店
        /// </summary>
        public void OpenShopWindow()
        {
            // The hide flag is set before ResetSelectWheelRedPoint runs, so that call already sees
            // it as true.
            MoudlePlay.LogicOperateExtend.bIsHideShopRedPoint = true;
            MoudlePlay.LogicOperateExtend.ResetSelectWheelRedPoint();
            MoudlePlay.OpenUiForType(E_UIForType.Ui_BattleShopWnd, 4, 0);
        }

    }
}
