/*
 * Backs the footmark upgrade (rank-up) window. Open loads six prefabs, reads the displayed
 * footmark ID from the current grade data, and subscribes to upgrade results, material changes and
 * coin changes. It removes each handler before adding it, so repeated Open calls leave one copy of
 * each. When an upgrade result arrives, the handler updates the footmark type state and the
 * displayed ID before it notifies the view. Material and silver changes are passed on as one
 * material-refresh event. The ask box for auto-sell reports the player's choice through
 * EventRefreshSelectAutoState.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using BomberUiLogicBase = RENLABEX.Ui.BomberUiLogicBase;
using E_UIWindow_Level = RENLABEX.Ui.BomberUiLogicBase.E_UIWindow_Level;
using TUiResourceType = RENLABEX.Ui.BomberUiLogicBase.TUiResourceType;

namespace RENLABEX.Ui
{
    public class UiFootMarkUpgradeLogic : UiFrameViewLogic
    {       
        //升阶界面资源路径
        const string str_constFootMarkUpgrateWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/ui_Foot_StrengthenWindow.prefab";

        //底部属性列表资源路径
        public const string str_constFootMarkUpgratePropertyListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_Strengthen_SpecsModel1.prefab";

        //消耗物品列表资源路径
        public const string str_constFootMarkUpgrateCostsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_Strengthen_ItemModel.prefab";

        //星级资源路径
        public const string str_constFootMarkUpgrateStarPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_Strengthen_StarModel.prefab";
  
        //飞起属性列表资源路径
        public const string str_constFootMarkPropertyAddListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_Strengthen_SpecsModel2.prefab";

        //飞起弹板资源路径
        public const string str_constFootMarkCritTipsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/MountsCrit_tips.prefab";

        //升级结果
        public delegate void DelegateRefershFootMarkUpgradeLevel(bool bIslevel, bool bIsRefit, bool bIsSuccess, int nStarLevel = 0);
        public DelegateRefershFootMarkUpgradeLevel EventRefreshFootMarkUpgradeLevel;

        public delegate void DelegateRefreshFootMarkProperty();
        public DelegateRefreshFootMarkProperty EventRefreshFootMarkProperty;

        public delegate void DelegateRefreshSelectAutoState(bool bIsSelect);
        public DelegateRefreshSelectAutoState EventRefreshSelectAutoState;

        //刷新升级材料数量
        public delegate void DelegateUpdateCombineMaterial(int nItemId);
        public DelegateUpdateCombineMaterial EventUpdateCombineMaterial;

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        int m_nFootMarkId;
        public int nFootMarkId
        {
            get { return m_nFootMarkId; }
        }

        /// <summary>
        /// Returns the number of FootMarkLevelData rows when the guard holds, and 0 otherwise.
        /// </summary>
        public int nStarCount
        {
            get
            {
                if (AData<FootMarkLevelData>.Dict != null && AData<FootMarkData>.Dict.Count > 0)
                {
                    return AData<FootMarkLevelData>.Dict.Count;
                }
                return 0;
            }
        }

        public UiFootMarkUpgradeLogic(CMoudlePlay moudlePlay)
        {
            this.m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(str_constFootMarkUpgrateWindowPath, TUiResourceType.EUi, false);
            AddNeedResources(str_constFootMarkUpgratePropertyListPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constFootMarkUpgrateCostsPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constFootMarkUpgrateStarPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constFootMarkPropertyAddListPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constFootMarkCritTipsPath, TUiResourceType.EPanel, false);

            // Guard avoids a second base open on repeat calls. The subscriptions below are removed
            // first, so a repeat Open without Close keeps a single copy of each handler.
            if (!IsShowing)
                base.Open();

            // The displayed footmark ID comes from dis_mountbase of the current grade data. When
            // there is no grade data, the ID from before is kept, which is 0 on a new instance.
            if (m_iMoudlePlay.LogicFootMark.GetFootMarkGradeData() != null)
                m_nFootMarkId = m_iMoudlePlay.LogicFootMark.GetFootMarkGradeData().dis_mountbase;
            //升阶信息
            m_iMoudlePlay.LogicFootMark.EventUpgradeFootMarkLevelResult -= OnRefreshFootMarkUpGradeLevel;
            m_iMoudlePlay.LogicFootMark.EventUpgradeFootMarkLevelResult += OnRefreshFootMarkUpGradeLevel;
            //消耗物品信息变化
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateCombineMaterial;
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial += UpdateCombineMaterial;
            //元宝信息变化
            m_iMoudlePlay.EventCoinNumChanged -= UpdateRoleMoney;
            m_iMoudlePlay.EventCoinNumChanged += UpdateRoleMoney;
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicFootMark.EventUpgradeFootMarkLevelResult -= OnRefreshFootMarkUpGradeLevel;
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateCombineMaterial;
            m_iMoudlePlay.EventCoinNumChanged -= UpdateRoleMoney;
            base.Close();
        }
        public override void InitLogic()
        {
            base.InitLogic();
        }

        /// <summary>
        /// 由逻辑分发特殊配置的参数到该Window面板上进行解析
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);           
        }

        private void OnRefreshFootMarkUpGradeLevel(bool bIsLevel, bool bIsCrit, bool bIsSuccess, int nLevel = 0)
        {
            // The footmark type state and the footmark ID are updated before listeners run, so
            // handlers of EventRefreshFootMarkUpgradeLevel read the new values.
            SetFootMarkCurState();
            var nType = m_iMoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGradeType; 

            if (m_iMoudlePlay.LogicFootMark.GetFootMarkGradeData() != null)
                m_nFootMarkId = m_iMoudlePlay.LogicFootMark.GetFootMarkGradeData().dis_mountbase;

            if (EventRefreshFootMarkUpgradeLevel != null)
                EventRefreshFootMarkUpgradeLevel(bIsLevel, bIsCrit, bIsSuccess, nLevel);
        }

        private void OnOk()
        {
            // The ask box is closed first, and then the view is told that auto mode was accepted
            // (true) or declined in OnCancle (false).
            MoudlePlay.UiMessageBoxLogic.Close();
            if (EventRefreshSelectAutoState != null)
            {
                EventRefreshSelectAutoState(true);
            }
        }

        private void OnCancle()
        {
            MoudlePlay.UiMessageBoxLogic.Close();
            if (EventRefreshSelectAutoState != null)
            {
                EventRefreshSelectAutoState(false);
            }
        }

        private void UpdateCombineMaterial(int nItemId)
        {
            if (EventUpdateCombineMaterial != null)
                EventUpdateCombineMaterial(nItemId);
        }

        private void UpdateRoleMoney(E_CoinType coinType, int lastValue, int newValue)
        {
            // Only silver changes trigger a refresh, and they pass 0 as the item ID to
            // EventUpdateCombineMaterial.
            if (coinType == E_CoinType.Silver)
            {
                if (EventUpdateCombineMaterial != null)
                    EventUpdateCombineMaterial(0);
            }
        }

        private void SetFootMarkCurState()
        {
            FootMarkSystemInfo footMarkInfo = m_iMoudlePlay.LogicFootMark.aFootMarkSystemInfo;
            if (footMarkInfo != null)
                footMarkInfo.SetFootMarkType();
        }

        public void SendUpgardeMsg()
        {
            m_iMoudlePlay.LogicFootMark.SendUpgradeFootMarlLevelMsg();
        }

        public void OpenAutoSell()
        {
            MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90095244), OnOk, OnCancle, "");
        }

        public void OpenFootMarkProp()
        {
            // Uses the tips logic held by the footmark logic, and does nothing while that instance
            // is null.
            if (m_iMoudlePlay.LogicFootMark.UiFootMarkPropTipsLogic != null)
            {
                m_iMoudlePlay.LogicFootMark.UiFootMarkPropTipsLogic.OpenFootMarkTips();
            }
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_FootMark;
        }

    }
}
