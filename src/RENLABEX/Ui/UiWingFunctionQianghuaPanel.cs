/*
 * Shows the strengthen section of the wing function list for a
 * UiWingLogic.WingFunctionQianghuaModel and sends strengthen requests through
 * UiWingLogic.QianghuaWing. Model setup and updates both run Setup. Setup writes the current/max
 * level, an optional expiry line, the property rows and, until the level is full, the cost rows. A
 * PlayEffect notification restarts the effect, and Release returns both child lists, releasing
 * each row through its remove callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 主界面_装备_羽翼界面_功能列表 强化
    /// </summary>
    public class UiWingFunctionQianghuaPanel : UiDataModelBasePanel<UiWingLogic.WingFunctionQianghuaModel>
    {
        #region 组件

        /// <summary>
        /// 强化等级
        /// </summary>
        [HeaderAttribute("公用")]
        [SerializeField, TooltipAttribute("强化等级")]
        private UILabel m_tableQianghuaLevel;

        /// <summary>
        /// 属性列表
        /// </summary>
        [SerializeField, TooltipAttribute("属性列表")]
        private UITable m_tablePropertys;

        /// <summary>
        /// 强化未满的根节点
        /// </summary>
        [HeaderAttribute("强化未满")]
        [SerializeField, TooltipAttribute("强化未满的根节点")]
        private GameObject m_objUnFullRoot;

        /// <summary>
        /// 强化消耗
        /// </summary>
        [SerializeField, TooltipAttribute("强化消耗")]
        private UITable m_tableCosts;

        /// <summary>
        /// 强化按钮
        /// </summary>
        [SerializeField, TooltipAttribute("强化按钮")]
        private GameObject m_objQianghua;

        /// <summary>
        /// 强化满的根节点
        /// </summary>
        [HeaderAttribute("强化已满")]
        [SerializeField, TooltipAttribute("强化满的根节点")]
        private GameObject m_objFullRoot;

        #region 强化特效

        /// <summary>
        /// 特效
        /// </summary>
        [HeaderAttribute("强化特效")]
        [SerializeField]
        private UiEffectLoadPanel m_QianghuaEffectLoad;

        #endregion

        /// <summary>
        /// 限时时间提示
        /// </summary>
        [HeaderAttribute("限时时间提示")]
        [SerializeField]
        private UILabel m_uiLimitTimeTip;

        #endregion

        /// <summary>
        /// 最后一次属性
        /// </summary>
        private int m_nLastWingId;

        /// <summary>
        /// 所有属性的list
        /// </summary>
        private List<UiWingQianghuaPropPanel> m_ltPropertys;

        /// <summary>
        /// 强化消耗的list
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltCosts;

        /// <summary>
        /// Re-lays out both tables when the panel becomes visible again, so rows built while it was
        /// hidden are positioned.
        /// </summary>
        private void OnEnable()
        {
            if (m_tablePropertys)
            {
                m_tablePropertys.Reposition();
            }

            if (m_tableCosts)
            {
                m_tableCosts.Reposition();
            }
        }

        /// <summary>
        /// Hides the effect so it does not reappear mid-play on the next enable.
        /// </summary>
        private void OnDisable()
        {
            if (m_QianghuaEffectLoad)
            {
                m_QianghuaEffectLoad.SetActive(false);
            }
        }

        #region 重写模块

        public override void Init()
        {
            base.Init();

            // 添加点击事件
            ToolsForUI.AddClickEvent(m_objQianghua, OnClickQianghua);
        }

        /// <summary>
        /// Every click is forwarded; this panel keeps no effect lock of its own.
        /// </summary>
        private void OnClickQianghua(GameObject go)
        {
            (UiLogic as UiWingLogic).QianghuaWing();
        }

        /// <summary>
        /// 数据变化，界面刷新
        /// </summary>
        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            Setup();
        }

        public override void Release()
        {
            // Clears the id recorded by Setup, then releases each cost and property row through
            // OnRemoveOneItem and OnRemoveOneProp before the base release.
            m_nLastWingId = 0;
            ToolsForUI.ClearPanelList(ref m_ltCosts, UiLogic, OnRemoveOneItem);
            ToolsForUI.ClearPanelList(ref m_ltPropertys, UiLogic, OnRemoveOneProp);
            base.Release();
        }

        /// <summary>
        /// 本界面update
        /// </summary>
        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);

            // 每次打开界面Update
            Setup();
        }

        /// <summary>
        /// 自定义通知
        /// </summary>
        /// <param name="notifyId"></param>
        /// <param name="pars"></param>
        protected override void OnCustomNotify(int notifyId, params object[] pars)
        {
            base.OnCustomNotify(notifyId, pars);

            // Ids other than PlayEffect are ignored.
            switch ((UiWingLogic.WingFunctionQianghuaModel.E_CustumNotifyType) notifyId)
            {
                case UiWingLogic.WingFunctionQianghuaModel.E_CustumNotifyType.PlayEffect:
                    // 播放强化特效
                    if (m_QianghuaEffectLoad != null)
                    {
                        // Turning the effect off and then on again restarts it, even when a
                        // previous play is still active.
                        m_QianghuaEffectLoad.SetActive(false);
                        m_QianghuaEffectLoad.SetActive(true);
                    }

                    break;
            }
        }

        #endregion

        /// <summary>
        /// 刷新
        /// </summary>
        private void Setup()
        {
            if (m_tableQianghuaLevel != null)
            {
                // Plain current/max text, e.g. "3/10" for CurLevel 3 and MaxLeve 10.
                m_tableQianghuaLevel.text = Model.CurLevel + "/" + Model.MaxLeve;
            }

            //限时
            if (m_uiLimitTimeTip != null)
            {
                string str = string.Empty;
                // The expiry line appears only for limited-time use; otherwise the label is
                // emptied so text from an earlier model does not remain.
                if (Model.IsLimitTimeUse)
                {
                    // LimitTime is divided by 1000 and cast to int before conversion; the
                    // invariant format keeps the same date layout in every culture.
                    str = CTools.ConvertIntDateTime((int) (Model.LimitTime / 1000)).ToString("yyyy-MM-dd HH:mm:ss",
                        System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    str = ToolsForUI.AddColorCode(Color.yellow, CTools.GetTextByStrID(90097133) + str);
                }

                m_uiLimitTimeTip.text = str;
            }

            // 添加列表
            if (m_tablePropertys != null && Model.CurProps != null)
            {
                ToolsForUI.AddPanelList(ref m_ltPropertys, UiLogic, Model.CurProps.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightQH_PrepertyModel.prefab",
                    m_tablePropertys.transform,
                    OnSetupProp);
                m_tablePropertys.Reposition();
            }

            // The full state hides the cost area and skips rebuilding the cost rows; otherwise the
            // cost rows are rebuilt from Need.
            if (Model.MaxLeve <= Model.CurLevel)
            {
                if (m_objFullRoot != null)
                {
                    m_objFullRoot.SetActive(true);
                }

                if (m_objUnFullRoot != null)
                {
                    m_objUnFullRoot.SetActive(false);
                }
            }
            else
            {
                if (m_objFullRoot != null)
                {
                    m_objFullRoot.SetActive(false);
                }

                if (m_objUnFullRoot != null)
                {
                    m_objUnFullRoot.SetActive(true);
                }

                // 添加消耗的物品列表
                if (m_tableCosts != null && Model.Need != null)
                {
                    ToolsForUI.AddPanelList(ref m_ltCosts, UiLogic, Model.Need.Length,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab",
                        m_tableCosts.transform, OnSetupOneItem);
                    m_tableCosts.Reposition();
                }
            }
            // Records the wing id shown by this Setup; Release resets it to 0.
            m_nLastWingId = Model.WingId;
        }

        /// <summary>
        /// 刷新属性
        /// </summary>
        /// <param name="aPanel">Panel</param>
        /// <param name="nIndex">索引</param>
        private void OnSetupProp(UiWingQianghuaPropPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            // An increase shows only when OldProps has entries and the value differs, and 0 is the
            // old value for a row past the end of OldProps. Old 40 with current 55 shows an
            // increase; 40 with 40 does not.
            if (nIndex < Model.CurProps.Count && Model.CurProps[nIndex] != null)
            {
                bool showIncrease = Model.OldProps != null && Model.OldProps.Count > 0;
                int oldValue = 0;
                if (Model.OldProps != null && nIndex < Model.OldProps.Count)
                {
                    oldValue = Model.OldProps[nIndex].nValue;
                }

                var info = Model.CurProps[nIndex];
                if (showIncrease)
                {
                    showIncrease = info.nValue != oldValue;
                }

                aPanel.Setup(info.nID, info.nValue, showIncrease, oldValue);
            }
        }

        /// <summary>
        /// Remove callback used by Release, so each property row runs its own Release.
        /// </summary>
        private void OnRemoveOneProp(UiWingQianghuaPropPanel aPanel, int nIndex)
        {
            aPanel.Release();
        }

        /// <summary>
        /// 刷新某一个物品
        /// </summary>
        /// <param name="aPanel">Panel</param>
        /// <param name="nIndex">索引</param>
        private void OnSetupOneItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            aPanel.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
            // Relies on the row count being Need.Length; an unknown item id leaves the row without
            // item data.
            if (ItemBaseData.Dict.TryGetValue(Model.Need[nIndex].nItemDataID, out var itemData))
            {
                aPanel.SetItemData(itemData, Model.Need[nIndex].nNumber, true);
            }
        }

        private void OnRemoveOneItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            // Remove callback used by Release, so each cost row runs its own Release.
            aPanel.Release();
        }
    }
}
