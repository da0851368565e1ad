/*
 * Drives the mount spirit beast window. Open records the current spirit mount id, queues the
 * window and its panel prefabs, and subscribes handlers to the mount logic, item logic and
 * coin-change events; Close removes the same handlers. Each handler forwards its event to one of
 * this class's public delegates, which outside code assigns, so results flow from LogicMount
 * through this class to the window. Requests go the other way through SendUpGradeSpiritMsg and the
 * mount logic.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 坐骑进阶
    /// </summary>
    public class UiMountSpiritAnimalLogic : UiFrameViewLogic
    {
        //------------------------------------------------------
        // 构造成员
        //------------------------------------------------------
        public const string str_constMountSpiritUpgrateWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AnimalWindow/ui_Mounts_AnimalWindow.prefab";
        public const string str_constMountUpgratePropertyListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_SpecsModel1.prefab";
        public const string str_constMountSpiritModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AnimalWindow/AnimalWindow_Model.prefab";
        public const string str_constMountUpgrateCostsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_itemModel.prefab";
        public const string str_constMountUpgrateStarPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_StarModel.prefab";
        public const string str_constMountRefitUpgrateSuccessPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/zuojiashengji_FX.prefab";
        public const string str_constMountPropertyAddListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_SpecsModel2.prefab";
        public const string str_constMountRefitSuccessPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/MountsCrit_tips.prefab";

        /// <summary>
        /// OnRefreshMountSpiritUpgrateLevel has this same signature and passes all four values on
        /// unchanged; nStarLevel defaults to 0.
        /// </summary>
        public delegate void NotifyRefershMountSpiritUpgrateLevel(bool bIslevel, bool bIsRefit, bool bIsSuccess,int nStarLevel = 0);
        /// <summary>
        /// A public field, not an event, so a plain assignment replaces any earlier listener. It
        /// stays null until something assigns it, and each handler checks for that.
        /// </summary>
        public NotifyRefershMountSpiritUpgrateLevel OnNotifyEventRefershMountUpgrateLevel;

        public delegate void NotifyRefreshMountSpiritProperty();//灵兽属性相关改变
        public NotifyRefreshMountSpiritProperty OnNotifyRefreshMountSpiritProperty;

        public delegate void NotifyAutoSelectedSell(bool bIsSelected);//是否开启自动售卖品质不足的灵兽
        /// <summary>
        /// Called with true by one button and with false by the other button of the confirm box
        /// opened in OpenSureSell.
        /// </summary>
        public NotifyAutoSelectedSell OnNotifyAutoSelectedSell;

        public delegate void NotifyCloseSpiritOrderPanel();//关闭炼妖心法面板
        public NotifyCloseSpiritOrderPanel OnNotifyCloseSpiritOrderPanel;

        //------------------------------------------------------
        // 成员变量
        //------------------------------------------------------
        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        /// <summary>
        /// Also refreshed after an Orders upgrade result, and it stays 0 if grade data has never
        /// been found.
        /// </summary>
        private int m_nSpiritMountId;
        /// <summary>
        /// Read fresh from the mount logic when grade data exists, unlike m_nSpiritMountId, which is
        /// saved at open time and is returned when there is no grade data.
        /// </summary>
        public int MountSpiritId //当前坐骑灵兽ID
        {
            get
            {
                MountBaseSpiritGradeData spiritGradeData = m_iMoudlePlay.LogicMount.GetMountSpiritGradeData();
                if (spiritGradeData == null)
                {
                    return m_nSpiritMountId;
                }
                return spiritGradeData.gradeup_mountbase;
            }
        }

        /// <summary>
        /// Counts the entries in the MountBaseSpiritLevelData table, or returns 0 when the table is
        /// null or empty; it does not depend on the current mount.
        /// </summary>
        public int nStarCount
        {
            get
            {
                if (LiteExtra.AData<MountBaseSpiritLevelData>.Dict != null && LiteExtra.AData<MountBaseSpiritLevelData>.Dict.Count > 0)
                {
                    return LiteExtra.AData<MountBaseSpiritLevelData>.Dict.Count;
                }
                return 0;
            }
        }

        //------------------------------------------------------
        // 构造函数
        //------------------------------------------------------
        public UiMountSpiritAnimalLogic(RENLABEX.Game.CMoudlePlay cMoudlePlay)
        {
            m_iMoudlePlay = cMoudlePlay;
        }

        public override void Open()
        {
            // Returns instead of closing when already shown, unlike the marriage and medal
            // windows, so the handlers below are not subscribed a second time.
            if (IsShowing)
            {
                return;
            }

            // Grade data may be null; the id stored by an earlier open is then kept, and
            // MountSpiritId returns it.
            MountBaseSpiritGradeData spiritGradeData = m_iMoudlePlay.LogicMount.GetMountSpiritGradeData();
            if (spiritGradeData != null)
            {
                m_nSpiritMountId = spiritGradeData.gradeup_mountbase;
            }
            
            AddNeedResources(str_constMountSpiritUpgrateWindowPath, TUiResourceType.EUi, false);
            AddNeedResources(str_constMountUpgratePropertyListPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountSpiritModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountUpgrateCostsPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountUpgrateStarPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountRefitUpgrateSuccessPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountPropertyAddListPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountRefitSuccessPath, TUiResourceType.EPanel, false);
            // Each += here has a matching -= in Close. Keep them paired, or a closed window keeps
            // receiving events and gets each one twice after it reopens.
            m_iMoudlePlay.LogicMount.EventUpgrateMountSpiritLevelUpgrateResult += OnRefreshMountSpiritUpgrateLevel;//坐骑灵兽升阶结果或改造结果
            m_iMoudlePlay.LogicMount.EventRefreshMountSpiritProperty += OnRefreshMountSpiritProperty;//属性洗练结果
            m_iMoudlePlay.LogicMount.EventSpiritSucess += SpiritSucessCallBack;//炼妖成功后通过服务器传回角色信息关闭UI
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial += UpdateCombineMaterial; //道具数量
            m_iMoudlePlay.EventCoinNumChanged += UpdateRoleMoney;//货币数量
            base.Open();
        }

        /// <summary>
        /// 打开二次确认提示框
        /// </summary>
        public void OpenSureSell()
        {
            // A new box is made on every call. Each callback closes this box before notifying, so
            // the box is already gone when listeners react.
            UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
            if (m_aMessageBoxLogic != null)
            {
                // Closes the box and reports true; the other callback reports false.
                UiMessageBoxLogic.DelegateBtnCallBack BtnCancelLeftCallBack = () =>
                {
                    m_aMessageBoxLogic.Close();
                    if (OnNotifyAutoSelectedSell != null)
                    {
                        OnNotifyAutoSelectedSell(true);
                    }
                };
                UiMessageBoxLogic.DelegateBtnCallBack BtnCancelRightCallBack = () =>
                {
                    m_aMessageBoxLogic.Close();
                    if (OnNotifyAutoSelectedSell != null)
                    {
                        OnNotifyAutoSelectedSell(false);
                    }
                };
                m_aMessageBoxLogic.HoldTop = true;
                // The texts come from string ids through CTools.GetTextByStrID, and the last two
                // arguments are the two button callbacks.
                m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90096489), CTools.GetTextByStrID(90095244),
                CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), BtnCancelRightCallBack, BtnCancelLeftCallBack);
            }
           
        }

        public delegate void DelegateUpdateCombineMaterial(int nItemId);
        /// <summary>
        /// One delegate covers both material and money changes: it carries an item id for item
        /// updates and 0 for silver changes.
        /// </summary>
        public DelegateUpdateCombineMaterial EventUpdateCombineMaterial;
        void UpdateCombineMaterial(int nItemId)
        {
            if (EventUpdateCombineMaterial != null)
            {
                EventUpdateCombineMaterial(nItemId);
            }
        }

        /// <summary>
        /// Only silver changes are forwarded, as item id 0, and lastValue and newValue are not
        /// used. For example, silver going from 100 to 80 calls EventUpdateCombineMaterial(0),
        /// while a change to another coin type sends nothing.
        /// </summary>
        void UpdateRoleMoney(E_CoinType coinType, int lastValue, int newValue)
        {
            if (coinType == E_CoinType.Silver)
            {
                if (EventUpdateCombineMaterial != null)
                {
                    EventUpdateCombineMaterial(0);
                }
            }
        }

        /// <summary>
        /// 打开炫灵兽属性框
        /// </summary>
        public void OpenMountProp()
        {
            // A new tips logic is built on the same play module on each call.
            UiMountPropTipsLogic uiMountPropTipsLogic = new UiMountPropTipsLogic(m_iMoudlePlay);
            uiMountPropTipsLogic.OpenMountTips();
        }


        /// <summary>
        /// 刷新灵兽升阶
        /// </summary>
        /// <param name="bIslevel">true 进阶 false 增星</param>
        private void OnRefreshMountSpiritUpgrateLevel(bool bIslevel, bool bIsRefit, bool bIsSuccess, int nStarLevel = 0)
        {
            // Runs before curUpSpiritType is read below, so the check sees any change that
            // SetMountSpiritType makes to the mount info.
            SetMountSpiritCurState();
            EMountSpiritUpgrateType _type = m_iMoudlePlay.LogicMount.aMountInfo.curUpSpiritType;
            // Only an Orders result refreshes the cached m_nSpiritMountId; other result types keep
            // the old id, while MountSpiritId still reads grade data directly when it exists.
            if (_type == EMountSpiritUpgrateType.Orders)
            {
                // GetMountSpiritGradeData is called twice here; a null result leaves the cached id
                // unchanged.
                if (m_iMoudlePlay.LogicMount.GetMountSpiritGradeData() != null)
                {
                    m_nSpiritMountId = m_iMoudlePlay.LogicMount.GetMountSpiritGradeData().gradeup_mountbase;
                }
            }
            // Listeners are notified after the cached id is updated, so MountSpiritId already
            // returns the new value inside the callback.
            if (OnNotifyEventRefershMountUpgrateLevel != null)
            {
                OnNotifyEventRefershMountUpgrateLevel(bIslevel, bIsRefit, bIsSuccess, nStarLevel);
            }
        }


        private void OnRefreshMountSpiritProperty()
        {
            if (OnNotifyRefreshMountSpiritProperty != null)
            {
                OnNotifyRefreshMountSpiritProperty();
            }
        }

        private void SpiritSucessCallBack()
        {
            // Only forwards the mount logic's success event; closing the panel is left to whoever
            // assigned OnNotifyCloseSpiritOrderPanel.
            if (OnNotifyCloseSpiritOrderPanel != null)
            {
                OnNotifyCloseSpiritOrderPanel();
            }
        }

        //设置灵兽类型
        private void SetMountSpiritCurState()
        {
            // When aMountInfo is null, the spirit type is not set.
            CMountSystemInfo aMountInfo = m_iMoudlePlay.LogicMount.aMountInfo;
            if (aMountInfo != null)
            {
                aMountInfo.SetMountSpiritType();
            }
        }

        /// <summary>
        /// 发送灵兽升阶消息
        /// </summary>
        public void SendUpGradeSpiritMsg()
        {
            // Sends nothing itself; the mount logic builds the request, and this class learns of
            // outcomes only through the events subscribed in Open.
            m_iMoudlePlay.LogicMount.SendUpgradeMountSpiritLevelMsg();
        }


        public override void Close()
        {
            
            // Removes exactly the handlers added in Open, before base.Close. Close has no
            // IsShowing check, so on a window that never opened it only removes handlers that were
            // not added, which C# treats as a no-op.
            m_iMoudlePlay.LogicMount.EventUpgrateMountSpiritLevelUpgrateResult -= OnRefreshMountSpiritUpgrateLevel;
            m_iMoudlePlay.LogicMount.EventRefreshMountSpiritProperty -= OnRefreshMountSpiritProperty;//属性洗练结果
            m_iMoudlePlay.LogicMount.EventSpiritSucess -= SpiritSucessCallBack;
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateCombineMaterial;
            m_iMoudlePlay.EventCoinNumChanged -= UpdateRoleMoney;//货币数量


            base.Close();
        }

    }
}
