/*
 * Backs the month-card unlock banner window. It reads the unlock goods id from game config. Its
 * click handlers do one of three things: reopen the welfare window and raise EventRefreshType with
 * MonthCard, open the quick-help window owned by the month-card logic, or show an item tip for a
 * given item id.
 */
using System;
using UnityEngine;
using message;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 新月卡解锁
    /// </summary>
    public class UiNewMouthCardUnLockLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;


        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/ui_MonthlyCard_BannerWindow.prefab";//月卡解锁界面
        public const int ModelID = 91101862;

        /// <summary>
        /// 重设触发类型回调
        /// </summary>
        public Action<E_WelfareEnmu> EventRefreshType;
        /// <summary>
        /// 月卡模块逻辑
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        public UiNewMouthCardUnLockLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// 解锁购买的月卡ID
        /// </summary>
        public int GoodsId
        {
            get
            {
                // Read from config on every access, so it follows whatever GameConfigData holds at
                // that moment.
                return GameConfigData.Get().m_NewMouthCardUnLockGoods;
            }
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // A repeated Open closes the current window first.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// 点击解锁
        /// </summary>
        public void OnClickUnLock()
        {

            // Same close-then-open steps as UiNewMouthCardSpecialLogic.OpenBuyPanel; the event is
            // raised only after Open, and only when it has subscribers.
            if (MoudlePlay.UiWelfareWndLogic.IsShowing)
            {
                MoudlePlay.UiWelfareWndLogic.Close();
            }

            MoudlePlay.UiWelfareWndLogic.Open();
            if (EventRefreshType != null)
            {
                EventRefreshType(E_WelfareEnmu.MonthCard);
            }
        }
        /// <summary>
        /// 打开助力
        /// </summary>
        public void OnClickOpenQuickHelp()
        { 
            //月卡快捷助力
            MoudlePlay.LogicNewMouthCard.UiNewMouthCardQuickHelpLogic.Open();

        }

        /// <summary>
        /// 显示物品tip
        /// </summary>
        /// <param name="itemID"></param>
        public void OnClickShowGoodsTip(int itemID)
        {
            ItemBaseData itemBaseData = null;
            // The lookup result is ignored: an unknown itemID leaves itemBaseData null, and that
            // null is passed on to the tip window.
            AData<ItemBaseData>.Dict.TryGetValue(itemID, out itemBaseData);

            this.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(itemBaseData);
        }
    }

}
