/*
 * Shows the detail area for one wing function entry: description, next-level attribute rows,
 * activation costs, stars, rank text and a limited-time expiry line. SetupUI rebuilds all of these
 * from the bound model on first model setup and again on every update. The get and upgrade buttons
 * forward to the wing logic's ActiveWing and QianghuaWing. A PlayStrongEffect notification
 * switches the strengthen effect on, and OnDisable switches it off. Cost and attribute rows are
 * pooled in two lists that AddPanelList resizes on each refresh and Release clears.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System.Globalization;

using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 主界面 功能面板(装备、背饰等)
    /// </summary>
    public class UiWingFunctionSurfacePanel : UiDataModelBasePanel<UiWingLogic.WingFunctionSurfaceModel>
    {
        #region 输入控件
        [SerializeField, Header("描述")]
        private UILabel m_labelDesc;
        [SerializeField, Header("属性Table")]
        private UITable m_tableProps;

        // 没有激活相关
        [SerializeField, Header("消耗根节点")]
        private GameObject m_objUnActiveRoot;
        [SerializeField, Header("激活消耗Table")]
        private UITable m_tableCosts;
        [SerializeField, Header("获得按钮")]
        private GameObject m_objGetBtn;

        // 已经激活相关
        [SerializeField, Header("已激活无升级根节点")]
        private GameObject m_objActiveRoot;
        [SerializeField, Header("星级升级按钮")]
        private GameObject m_objUpgradeBtn;

        // 已经满级相关
        [SerializeField, Header("已满级节点")]
        private GameObject m_objFullLvRoot;
        [SerializeField, Header("当前阶数")]
        private UILabel m_uiRankSprite;

        [SerializeField, Header("星星组")]
        private RenlabexUISprite[] starts;

        [SerializeField, Header("强化特效")]
        private UiEffectLoadPanel m_QianghuaEffectLoad;

        #endregion
        #region 引用控件
        /// <summary>
        /// Pooled child panels for cost items and attribute rows, passed by ref to AddPanelList on
        /// every refresh and emptied through ClearPanelList in Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltCosts;
        private List<UiWingSurfacePropPanel> m_ltPropertys;

        [SerializeField, Header("限时时间提示")]
        private UILabel m_uiLimitTimeTip;

        #endregion
        #region 覆盖方法
        public override void Init()
        {
            base.Init();
            // Both click handlers cast UiLogic to UiWingLogic, so this panel is meant to be driven
            // by that logic.
            ToolsForUI.AddClickEvent(m_objGetBtn, OnClickGet);
            ToolsForUI.AddClickEvent(m_objUpgradeBtn, OnClickUpgrade);
        }
        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltCosts, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltPropertys, UiLogic);

            base.Release();
        }
        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            // First setup and every update both redraw the whole panel, so SetupUI has to work
            // when called repeatedly on the same pooled lists.
            SetupUI();
        }
        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);
            SetupUI();
        }
        protected override void OnCustomNotify(int notifyId, params object[] pars)
        {
            base.OnCustomNotify(notifyId, pars);
            UiWingLogic.WingFunctionSurfaceModel.E_CustumNotifyType et =
                (UiWingLogic.WingFunctionSurfaceModel.E_CustumNotifyType)notifyId;
            switch (et)
            {
                case UiWingLogic.WingFunctionSurfaceModel.E_CustumNotifyType.PlayStrongEffect:
                    {
                        // The effect is switched on here and stays on until OnDisable hides it.
                        if (m_QianghuaEffectLoad!=null)
                        {
                            m_QianghuaEffectLoad.SetActive(true);
                        }
                        break;
                    }
            }
        }
        #endregion
        #region 挂件相关方法
        private void OnDisable()
        {
            // Hides the strengthen effect when the panel is disabled, so it is not already showing
            // when the panel comes back.
            if (m_QianghuaEffectLoad)
            {
                m_QianghuaEffectLoad.SetActive(false);
            }
        }
        #endregion
        #region 点击事件
        private void OnClickGet(GameObject go)
        {
            (UiLogic as UiWingLogic).ActiveWing();
        }
        private void OnClickUpgrade(GameObject go)
        {
            (UiLogic as UiWingLogic).QianghuaWing();
        }
        #endregion
        #region 私有方法
        private void SetupUI()
        {
            if (m_labelDesc)
            {
                m_labelDesc.text = Model.Desc;
            }
            if (m_tableProps != null)
            {
                // The row count comes from NextLvAttrss and OnSetupProp fills each row by index;
                // Reposition then lays the table out for the new rows.
                ToolsForUI.AddPanelList(ref m_ltPropertys, UiLogic, Model.NextLvAttrss.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightGet_PrepertyModel_New.prefab", m_tableProps.transform, OnSetupProp);
                m_tableProps.Reposition();
            }
            // Upgradeable means a positive max level not yet reached: MaxLevel 5 with CurLevel 3
            // gives true, MaxLevel 5 with CurLevel 5 gives false, and MaxLevel 0 always gives
            // false.
            bool bIsUpgrade = Model.MaxLevel > Model.CurLevel && Model.MaxLevel > 0;
            // True while costs still matter: the entry is not yet activated, it can still level
            // up, or it is only held for a limited time.
            bool bIsActive = Model.CurActiveState == UiWingLogic.WingFunctionSurfaceModel.E_WingActiveState.UnActived
                || bIsUpgrade || Model.IsLimitTimeUse;
            // 激活
            CommonDesigner.SetObjectVisable(m_objGetBtn, Model.CurActiveState == UiWingLogic.WingFunctionSurfaceModel.E_WingActiveState.UnActived || Model.IsLimitTimeUse);
            // The upgrade button shows only for an activated entry that can still level up and is
            // not limited-time, while the get button covers the unactivated and limited-time
            // cases.
            CommonDesigner.SetObjectVisable(m_objUpgradeBtn, Model.CurActiveState == UiWingLogic.WingFunctionSurfaceModel.E_WingActiveState.UpActived
                && bIsUpgrade && !Model.IsLimitTimeUse);

            // Exactly one root shows. It is the cost root when bIsActive is true; otherwise it is
            // the plain active root for entries without levels (MaxLevel 0 or less), or the
            // full-level root for leveled ones. A false bIsActive already rules out upgrading, so
            // MaxLevel > 0 here means CurLevel has reached MaxLevel.
            CommonDesigner.SetObjectVisable(m_objUnActiveRoot, bIsActive);
            CommonDesigner.SetObjectVisable(m_objActiveRoot, !bIsActive && !(Model.MaxLevel > 0));
            CommonDesigner.SetObjectVisable(m_objFullLvRoot, !bIsActive && Model.MaxLevel > 0
                && !(Model.MaxLevel > Model.CurLevel));

            // Costs are rebuilt only while the cost root is shown and the model has costs;
            // otherwise the cost list is left as it was.
            if (bIsActive && m_tableCosts != null && Model.Costs != null)
            {
                ToolsForUI.AddPanelList(ref m_ltCosts, UiLogic, Model.Costs.Length,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", m_tableCosts.transform, OnSetupOne);
                m_tableCosts.Reposition();
            }
            SetStars(Model.StarInfo);
            if (m_uiRankSprite != null)
            {
                // A rank of 0 or less clears the text instead of formatting it.
                m_uiRankSprite.text = Model.CurRank>0? CTools.GetTextByStrID(90095959,Model.CurRank):string.Empty;
            }

            if(m_uiLimitTimeTip != null)
            {
                string strTime = string.Empty;
                if(Model.IsLimitTimeUse)
                {
                    // LimitTime is divided by 1000 and cast to int before ConvertIntDateTime turns
                    // it into a date, then formatted with the invariant culture so the pattern
                    // does not change with the device locale.
                    strTime = CTools.ConvertIntDateTime((int)(Model.LimitTime / 1000)).ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                    strTime = ToolsForUI.AddColorCode(Color.yellow, CTools.GetTextByStrID(90097133) + strTime);
                }
                // Entries without a time limit write an empty string, so an earlier expiry line
                // does not linger after an update.
                m_uiLimitTimeTip.text = strTime;
            }
           
        }
        /// <summary>
        /// Fills one cost slot from Costs[nIndex]. If the item id has no ItemBaseData entry, the
        /// slot stays initialised but shows no item.
        /// </summary>
        private void OnSetupOne(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            // 点击交给面板自己处理
            aPanel.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
            ItemBaseData sItemData;
            if (AData<ItemBaseData>.Dict.TryGetValue(Model.Costs[nIndex].nItemDataID, out sItemData))
            {
                aPanel.SetItemData(sItemData, Model.Costs[nIndex].nNumber,true);
            }
        }
        private void OnSetupProp(UiWingSurfacePropPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            IdAndIntValue showPropItem = Model.NextLvAttrss[nIndex];
            IdAndIntValue curPropItem = Model.Attr.Find(p => { return p.nID == showPropItem.nID; });
            // Pairs the next-level value with the current one, matched by attribute id, and an
            // attribute not yet owned counts as 0: a new row shows 0 now beside its next-level
            // value.
            aPanel.Setup(showPropItem.nID, showPropItem.nValue, curPropItem != null ? curPropItem.nValue : 0);
        }
        /// <summary>
        /// Expands run-length star data into one value per star slot. Each entry's nID is how many
        /// slots to fill and its nValue is the value handed to SetIcon for them, and slots left at
        /// 0 are hidden.
        /// </summary>
        public void SetStars(List<IdAndIntValue> starData)
        {
            if (starts == null)
                return;

            // Null or empty data hides every star.
            if (starData == null || starData.Count == 0)
            {
                for (int i = 0; i < starts.Length; i++)
                {
                    CommonDesigner.SetObjectVisable(starts[i], false);
                }
                return;
            }

            int[] intColorArray = new int[starts.Length];
            int nCount = 0;
            // Example with 5 slots and the entries {nID 2, nValue 3} and {nID 1, nValue 1}: the
            // array becomes [3, 3, 1, 0, 0], so slots 0 and 1 get 3, slot 2 gets 1, and slots 3
            // and 4 are hidden.
            for (int j = 0; j < starData.Count; j++)
            {
                IdAndIntValue curData = starData[j];
                for (int i = 0; i < curData.nID; i++)
                {
                    intColorArray[nCount] = curData.nValue;
                    nCount++;
                }
            }


            for (int i = 0; i < starts.Length; i++)
            {
                int nIndex = intColorArray[i];
                if (nIndex == 0)
                {
                    CommonDesigner.SetObjectVisable(starts[i], false);
                    continue;
                }
                CommonDesigner.SetObjectVisable(starts[i], true);
                SetIcon(starts[i], nIndex);

            }
        }
        #endregion
    }
}
