/*
 * Backs the mount strengthen window. Open runs only while the window is not showing; it queues the
 * window prefab and seven panel prefabs and caches the mount base id. It also subscribes to
 * upgrade results, property refreshes, material updates and coin changes. Each subscription is
 * re-raised through one of this class's own events, and silver changes are reported as a material
 * update for item id 0. Upgrade results first recompute the mount's current type and, in the
 * Orders state, refresh the cached id. Close removes the same four handlers and clears
 * EventRefreshSleectAutoState.
 */
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiMountUpgrateLogic : UiFrameViewLogic
    {
        const string str_constMountUpgrateWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/ui_Mounts_StrengthenWindow.prefab";
        public const string str_constMountUpgratePropertyListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_SpecsModel1.prefab";
        public const string str_constMountUpgrateCostsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_itemModel.prefab";
        public const string str_constMountUpgrateStarPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_StarModel.prefab";
        public const string str_constMountPropertyAddListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_SpecsModel2.prefab";
        public const string str_constMountRefitSuccessPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/MountsCrit_tips.prefab";
        public const string str_constMountRefitUpgrateSuccessPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/zuojiashengji_FX.prefab";
        public const string str_Mounts_Strengthen_ComponentModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/Mounts_Strengthen_ComponentModel.prefab";
        /// <summary>
        /// Stars in one row of the strengthen view; a level lights level % CONST_MAX_STAR of them.
        /// </summary>
        public const int CONST_MAX_STAR = 10;

        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Cached mount base id, set in Open and on Orders upgrade results; the nMountId property
        /// reads LogicMount directly instead.
        /// </summary>
        private int m_nMountId;
        /// <summary>
        /// nStarLevel defaults to 0 for callers that have no star value to report.
        /// </summary>
        public delegate void DelegateRefershMountUpgrateLevel(bool bIslevel, bool bIsRefit, bool bIsSuccess, int nStarLevel = 0);
        public DelegateRefershMountUpgrateLevel EventRefershMountUpgrateLevel;
        public delegate void DelegateRefreshMountProperty();
        public DelegateRefreshMountProperty EventRefreshMountProperty;
        public delegate void DelegateUpdateCombineMaterial(int nItemId);
        public DelegateUpdateCombineMaterial EventUpdateCombineMaterial;

        /// <summary>
        /// Raised with true when the confirm button of OpenSureSell is pressed and with false when
        /// cancel is pressed.
        /// </summary>
        public delegate void DelagteRefreshSleectAutoState(bool bIsSelect);
        public DelagteRefreshSleectAutoState EventRefreshSleectAutoState = null;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #region 外部接口
        public int nMountId
        {
            get
            {
                // Reads the live upgrade data on each access rather than the value cached by Open.
                return m_iMoudlePlay.LogicMount.GetMountGrateData().dis_mountbase;
            }
        }
        public int nStarCount
        {
            get
            {
                // Counts the rows of the MountBaseLevelData table, giving 0 for a missing or empty
                // table; for example, 30 rows yield 30.
                if (AData<MountBaseLevelData>.Dict != null && AData<MountBaseLevelData>.Dict.Count > 0)
                {
                    return AData<MountBaseLevelData>.Dict.Count;
                }
                return 0;
            }
        }
        public UiMountUpgrateLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        public override void Open()
        {
            // Without this guard, a repeat Open while showing would subscribe every handler a
            // second time.
            if (IsShowing) { return; }
            AddNeedResources(str_constMountUpgrateWindowPath, TUiResourceType.EUi);
            AddNeedResources(str_constMountUpgratePropertyListPath, TUiResourceType.EPanel);        // 提前加载预制体，使用时得到的是克隆体
            AddNeedResources(str_constMountUpgrateCostsPath, TUiResourceType.EPanel);
            AddNeedResources(str_constMountUpgrateStarPath, TUiResourceType.EPanel);
            AddNeedResources(str_constMountPropertyAddListPath, TUiResourceType.EPanel);
            AddNeedResources(str_constMountRefitSuccessPath, TUiResourceType.EPanel);
            AddNeedResources(str_constMountRefitUpgrateSuccessPath, TUiResourceType.EPanel);
            AddNeedResources(str_Mounts_Strengthen_ComponentModel, TUiResourceType.EPanel);
            // The cached id is refreshed only when upgrade data exists; otherwise the previous
            // value stays.
            if (m_iMoudlePlay.LogicMount.GetMountGrateData() != null)
            {
                m_nMountId = m_iMoudlePlay.LogicMount.GetMountGrateData().dis_mountbase;
            }
            m_iMoudlePlay.LogicMount.EventUpgrateMountLevelResult += OnRefreshMountUpgrateLevel;
            m_iMoudlePlay.LogicMount.EventRefreshMountProperty += OnRefreshMountProperty;
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial += UpdateCombineMaterial;
            m_iMoudlePlay.EventCoinNumChanged += UpdateRoleMoney;
            base.Open();
        }


        private void OnRefreshMountProperty()
        {
            if (EventRefreshMountProperty != null)
            {
                EventRefreshMountProperty();
            }
        }

        private void UpdateCombineMaterial(int nItemId)
        {
            if (EventUpdateCombineMaterial != null)
            {
                EventUpdateCombineMaterial(nItemId);
            }
        }

        /// <summary>
        /// Only silver changes matter here; the old and new amounts are ignored, and 0 is passed as
        /// the item id so listeners refresh cost displays without a specific item.
        /// </summary>
        private void UpdateRoleMoney(E_CoinType coinType, int lastValue, int newValue)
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
        /// 计算坐骑当前的状态
        /// </summary>
        private void SetMountCurState()
        {
            // SetMountType recomputes curType, which OnRefreshMountUpgrateLevel reads right after
            // this call.
            CMountSystemInfo m_aMountSystemInfo = m_iMoudlePlay.LogicMount.aMountInfo;
            if (m_aMountSystemInfo != null)
            {//计算坐骑
                m_aMountSystemInfo.SetMountType();
            }
        }
        private void OnRefreshMountUpgrateLevel(bool bIslevel, bool bIsRefit, bool bIsSuccess, int nStarLevel = 0)
        {
            SetMountCurState();
            EMountUpgrateType GrateType = m_iMoudlePlay.LogicMount.aMountInfo.curType;
            // The cached id changes only when the recomputed type is Orders and upgrade data
            // exists.
            if ((EMountUpgrateType.Orders == m_iMoudlePlay.LogicMount.aMountInfo.curType) && (m_iMoudlePlay.LogicMount.GetMountGrateData() != null))
            {
                m_nMountId = m_iMoudlePlay.LogicMount.GetMountGrateData().dis_mountbase;
            }
            if (EventRefershMountUpgrateLevel != null)
            {
                EventRefershMountUpgrateLevel(bIslevel, bIsRefit, bIsSuccess, nStarLevel);
            }
        }

        public void OpenSuccess()
        {
        }

        public void SendUpgrateMsg()
        {
            // The request is only forwarded; the outcome returns through
            // EventUpgrateMountLevelResult into OnRefreshMountUpgrateLevel.
            m_iMoudlePlay.LogicMount.SendUpgradeMountLevelMsg();
        }

        public override void Close()
        {
            // Detaches the same four handlers that Open attached, so a reopen does not stack
            // duplicates.
            m_iMoudlePlay.LogicMount.EventUpgrateMountLevelResult -= OnRefreshMountUpgrateLevel;
            m_iMoudlePlay.LogicMount.EventRefreshMountProperty -= OnRefreshMountProperty;
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateCombineMaterial;
            m_iMoudlePlay.EventCoinNumChanged -= UpdateRoleMoney;
            // Clearing the delegate drops every subscriber of the auto-select event, which the
            // other events do not do on close.
            EventRefreshSleectAutoState = null;
            base.Close();
        }
        #endregion

        #region  内部关系处理

        /// <summary>
        /// 打开二次确认是否进行手动升级
        /// </summary>
        public void OpenSureSell()
        {
            // A new message box is built on each call, and both callbacks capture this instance so
            // they can close it.
            UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
            if (m_aMessageBoxLogic != null)
            {
                // Closes the box before reporting the choice, so subscribers react after it is
                // gone.
                UiMessageBoxLogic.DelegateBtnCallBack mConfirmCallback = () =>
                {
                    m_aMessageBoxLogic.Close();
                    if (EventRefreshSleectAutoState != null)
                    {
                        EventRefreshSleectAutoState(true);
                    }
                };
                UiMessageBoxLogic.DelegateBtnCallBack mCancelCallback = () =>
                {
                    m_aMessageBoxLogic.Close();
                    if (EventRefreshSleectAutoState != null)
                    {
                        EventRefreshSleectAutoState(false);
                    }
                };
                m_aMessageBoxLogic.HoldTop = true;
                // The cancel callback is passed before the confirm callback in this call.
                m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90096489), CTools.GetTextByStrID(90095244), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), mCancelCallback, mConfirmCallback, false, false);
            }
        }

        /// <summary>
        /// 打开坐骑的属性说明
        /// </summary>
        public void OpenMountProp()
        {
            UiMountPropTipsLogic m_logic = new UiMountPropTipsLogic(m_iMoudlePlay);
            m_logic.OpenMountTips();
        }
        #endregion

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_MountStrength;
        }
    }
}
