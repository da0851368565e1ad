/*
 * Logic for a GM gift-exchange window: Open(GMGiftInfo) stores the gift data and then runs the
 * parameterless Open, which queues the window prefab as the main UI and the item-model prefab as a
 * panel before the base class opens. The view reads the stored gift through CurGMGiftInfo and the
 * module through MoudlePlay. Close drops both references before the base close.
 */
using UnityEngine;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiGMGiftExchangeLogic : BomberUiLogicBase
    {
        #region 字段

        public const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_VipgiftbagWindow/ui_VipgiftbagWindow.prefab";
        public const string const_itemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_VipgiftbagWindow/VipgiftbagWindow_Model.prefab";
        /// <summary>
        /// GM礼包兑换所使用的CMoudlePlay
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;

        private GMGiftInfo  m_GMGiftInfo;

        /// <summary>
        /// 获取GM礼包兑换所使用的CMoudlePlay
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public GMGiftInfo CurGMGiftInfo
        {
            get { return m_GMGiftInfo; }
        }
        #endregion

        #region 方法

        /// <summary>
        /// GMGiftExchange Logic构造函数
        /// </summary>
        public UiGMGiftExchangeLogic(CMoudlePlay moudlePlay)
        {
            m_aMoudlePlay = moudlePlay;
        }

        public void Open(GMGiftInfo _GMGiftInfo)
        {
            // Set before Open so the gift is already available while the window's resources load.
            m_GMGiftInfo = _GMGiftInfo;
            Open();
        }
        public override void Open()
        {
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            AddNeedResources(const_itemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        public override void Close()
        {
            m_aMoudlePlay = null;
            m_GMGiftInfo = null;
            base.Close();
        }
        #endregion
    }
}
