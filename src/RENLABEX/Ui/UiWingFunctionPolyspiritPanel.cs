/*
 * Shows one polyspirit entry of the wing function list and lets the player strengthen it, driven
 * by a UiWingLogic.WingFunctionPolyspiritModel. Each model setup or update runs Setup. Setup picks
 * labels by whether the current level is zero, rebuilds the property, cost and condition child
 * lists through ToolsForUI.AddPanelList, and chooses the full, not-open or unfinished layout. A
 * strengthen click goes to UiWingLogic.QianghuaPolyspirite, but is refused while m_bIsPlayEffect
 * or the logic's animation flag is set; a PlayEffect notification sets that flag and a timer
 * clears it. Init raises the scroll view panel's depth by the window depth and Release restores
 * it.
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
    /// 主界面_装备_羽翼界面_功能列表 精灵
    /// </summary>
    public class UiWingFunctionPolyspiritPanel : UiDataModelBasePanel<UiWingLogic.WingFunctionPolyspiritModel>
    {
        /// <summary>
        /// 名字和强化等级
        /// </summary>
        [HeaderAttribute("公用")]
        [SerializeField, TooltipAttribute("名字和强化等级")]
        private UILabel m_tableQianghuaLevel;

        /// <summary>
        /// 属性列表
        /// </summary>
        [SerializeField, TooltipAttribute("属性列表")]
        private UITable m_tablePropertys;
        
        /// <summary>
        /// 激活属性/强化属性 Label
        /// </summary>
        [SerializeField, TooltipAttribute("激活属性/强化属性Label")]
        private UILabel m_propType;

        /// <summary>
        /// ScrollView
        /// </summary>
        [SerializeField, TooltipAttribute("ScrollView")]
        private UIScrollView m_ScrollView;

        /// <summary>
        /// 整体table
        /// </summary>
        [SerializeField, TooltipAttribute("整体table")]
        private UITable m_tableAll;

        /// <summary>
        /// 激活条件的根节点
        /// </summary>
        [HeaderAttribute("强化未满")]
        [SerializeField, TooltipAttribute("激活条件的根节点")]
        private GameObject m_objConditionsRoot;
        
        /// <summary>
        /// 强化未满的根节点
        /// </summary>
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
        /// 强化按钮文字
        /// </summary>
        [SerializeField, TooltipAttribute("强化按钮文字")]
        private UILabel m_btnLabel;
        
        /// <summary>
        /// 激活条件/强化条件 Label
        /// </summary>
        [SerializeField, TooltipAttribute("激活条件/强化条件Label")]
        private UILabel m_conditionsType;
        
        /// <summary>
        /// 激活条件/强化条件 Label
        /// </summary>
        [SerializeField, TooltipAttribute("激活条件/强化条件Label2")]
        private UILabel m_conditionsType2;
        
        /// <summary>
        /// 升级条件列表
        /// </summary>
        [SerializeField, TooltipAttribute("升级条件列表")]
        private UITable m_tablePreConditions;

        /// <summary>
        /// 强化按钮红点，默认隐藏
        /// </summary>
        [SerializeField, TooltipAttribute("强化按钮红点，默认隐藏")]
        private GameObject m_objRedPoint;
        
        /// <summary>
        /// 强化满的根节点
        /// </summary>
        [HeaderAttribute("强化已满")]
        [SerializeField, TooltipAttribute("强化满的根节点")]
        private GameObject m_objFullRoot;

        /// <summary>
        /// 等级未达到的根节点
        /// </summary>
        [HeaderAttribute("等级未达到")]
        [SerializeField, TooltipAttribute("等级未达到的根节点")]
        private GameObject m_objNotOpenRoot;

        /// <summary>
        ///  等级未达到文字
        /// </summary>
        [SerializeField, TooltipAttribute("等级未达到文字")]
        private UILabel m_UnOpenLabel;
        #region 强化特效
        /// <summary>
        /// 特效
        /// </summary>
        [HeaderAttribute("强化特效")]
        [SerializeField]
        private UiEffectLoadPanel m_QianghuaEffectLoad;
        /// <summary>
        /// 强化特效时间
        /// </summary>
        [HeaderAttribute("强化特效时间")]
        [SerializeField]
        private float m_fEffectTime = 1f;
        #endregion

        /// <summary>
        /// 所有属性的list
        /// </summary>
        private List<UiWingQianghuaPropPanel> m_ltPropertys;

        /// <summary>
        /// 强化消耗的list
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltCosts;
        
        /// <summary>
        /// Condition rows built from Model.CurPrecondition by OnSetupOne; Setup refills them only
        /// while the entry is open and not yet full.
        /// </summary>
        private List<UiWingPolyConditionPanel> m_ltConditions;

        /// <summary>
        /// ScrollView panel depth captured in Init before the window depth is added, so Release can
        /// put it back; with depth 3 and WindowDepth 100 the panel runs at 103 and returns to 3.
        /// </summary>
        private int m_nOldPanelDepth;
        /// <summary>
        /// True from a PlayEffect notification until m_fEffectTime seconds pass or Setup runs
        /// again; while it is true, a click on the strengthen button only shows a notice.
        /// </summary>
        private bool m_bIsPlayEffect;
        
        /// <summary>
        /// Re-lays out the three inner tables before m_tableAll and then resets the scroll view, so
        /// the outer layout and scroll bounds are measured from rows already in place when the
        /// panel becomes visible again.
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
            if (m_tablePreConditions)
            {
                m_tablePreConditions.Reposition();
            }
            if (m_tableAll)
            {
                m_tableAll.Reposition();
            }
            
            if (m_ScrollView)
            {
                m_ScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Hides the strengthen effect so a half-played effect is not left visible the next time
        /// the panel is enabled.
        /// </summary>
        private void OnDisable()
        {
            if (m_QianghuaEffectLoad)
            {
                m_QianghuaEffectLoad.SetActive(false);
            }
        }
        public override void Init()
        {
            base.Init();

            // 添加点击事件
            ToolsForUI.AddClickEvent(m_objQianghua, OnClickQianghua);
         
            
            //调整深度
            if(m_ScrollView != null)
            {
                // Adds the owning window's depth to the scroll view panel's depth so it sorts
                // relative to that window; the original value is kept for Release.
                UIPanel uiPanel = m_ScrollView.GetComponent<UIPanel>();
                if(uiPanel != null)
                {                
                    m_nOldPanelDepth = uiPanel.depth;
                    uiPanel.depth = m_nOldPanelDepth + this.UiLogic.WindowDepth;
                }
            }
        }
        private void OnClickQianghua(GameObject go)
        {
            // Either guard blocks a new strengthen request while an effect or a wing animation is
            // still playing, and the notice is shown instead of sending the request.
            if (m_bIsPlayEffect || (UiLogic as UiWingLogic).bIsPlayAni)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90161835);
                return;
            }
            (UiLogic as UiWingLogic).QianghuaPolyspirite();
        }

        #region 重写模块

        /// <summary>
        /// 数据变化，界面刷新
        /// </summary>
        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            // Any new model data redraws the whole entry through Setup.
            Setup();
        }

        public override void Release()
        {
            if(m_ScrollView != null)
            {
                UIPanel uiPanel = m_ScrollView.GetComponent<UIPanel>();
                if (uiPanel != null)
                {
                    // Puts back the depth saved by Init, undoing the window offset.
                    uiPanel.depth = m_nOldPanelDepth;                  
                }
            }
            m_nOldPanelDepth = 0;
            
            // Clears the effect lock and cancels its pending timer, so a reused panel starts
            // unlocked and no late callback runs after release.
            m_bIsPlayEffect = false;
            TimeCallBack.StopAllSelf(this);
            
            // Returns the pooled child panels of all three lists to UiLogic before the base
            // release.
            ToolsForUI.ClearPanelList(ref m_ltCosts, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltPropertys, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltConditions, UiLogic);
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

            // The notify id is cast to the model's own notification enum; ids matching neither
            // case fall through and are ignored.
            switch ((UiWingLogic.WingFunctionPolyspiritModel.E_CustumNotifyType)notifyId)
            {
                case UiWingLogic.WingFunctionPolyspiritModel.E_CustumNotifyType.PlayEffect:
                    // 播放强化特效
                    if (m_QianghuaEffectLoad != null)
                    {
                        m_QianghuaEffectLoad.SetActive(true);
                        m_bIsPlayEffect = true;
                        // Cancels any earlier timer first, so a repeated PlayEffect keeps the lock
                        // for a full m_fEffectTime from now instead of being cleared by the older
                        // callback.
                        TimeCallBack.StopAllSelf(this);
                        TimeCallBack.BeginForNormalCallBack(this, m_fEffectTime, p =>
                        {
                            m_bIsPlayEffect = false;
                        });
                    }
                    break;
                case UiWingLogic.WingFunctionPolyspiritModel.E_CustumNotifyType.ResetRedPoint:
                    // 刷新红点
                    OnResetRedPoint();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 刷新
        /// </summary>
        private void Setup()
        {
            if (m_propType != null)
            {
                // CurLevel 0 selects the first text id of each pair and any higher level selects
                // the second; both condition labels receive the same text.
                m_propType.text = CTools.GetTextByStrID(Model.CurLevel == 0 ? 90173066 : 90173067);
            }

            if (m_btnLabel != null)
            {
                m_btnLabel.text = CTools.GetTextByStrID(Model.CurLevel == 0 ? 90173068 : 90173069);
            }

            if (m_conditionsType != null)
            {
                m_conditionsType.text = CTools.GetTextByStrID(Model.CurLevel == 0 ? 90173070 : 90173071);
            }
            
            if (m_conditionsType2 != null)
            {
                m_conditionsType2.text = CTools.GetTextByStrID(Model.CurLevel == 0 ? 90173070 : 90173071);
            }
            
            if (m_tableQianghuaLevel != null)
            {
                int circle_quality = Model.PolyInfo != null && Model.PolyInfo.GetPolyspiritData() != null ? Model.PolyInfo.GetPolyspiritData().circle_quality : 0;
                // The name has its bracket markup stripped by GetTextStrWithoutRichText, then is
                // combined with a current/max level text, e.g. from CurLevel 2 and MaxLeve 5.
                m_tableQianghuaLevel.text = CTools.GetTextByStrID(90173072, GetTextStrWithoutRichText(Model.Name), CTools.GetTextByStrID(90098343, Model.CurLevel, Model.MaxLeve));
            }

            // 添加列表
            if (m_tablePropertys != null && Model.CurProps != null)
            {
                // One property row is built per entry of CurProps, and each row is filled by
                // OnSetupProp.
                ToolsForUI.AddPanelList(ref m_ltPropertys, UiLogic, Model.CurProps.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightQH_PrepertyModel.prefab", m_tablePropertys.transform,
                    OnSetupProp);
                m_tablePropertys.Reposition();
            }

            // isOpen compares the role's level against OpenLevel; isFull holds once CurLevel
            // reaches MaxLeve, e.g. level 5 of 5.
            bool isOpen = CGameMaster.Instance.MoudlePlay.RoleInfo.ComparisonLevel(Model.OpenLevel);
            bool isFull = Model.MaxLeve <= Model.CurLevel;
            
            // The full and not-open roots are set independently of each other; the unfinished and
            // condition roots show only when the entry is open and not yet full.
            CTools.SetActive(m_objFullRoot, isFull);
            CTools.SetActive(m_objNotOpenRoot, !isOpen);
            CTools.SetActive(m_objUnFullRoot, isOpen && !isFull);
            CTools.SetActive(m_objConditionsRoot, isOpen && !isFull);

            // Cost and condition lists are rebuilt only in the open, unfinished state; in any
            // other state this method leaves them as they were, hidden along with their roots.
            if (isOpen && !isFull)
            {
                // 添加消耗的物品列表
                if (m_tableCosts != null && Model.Need != null)
                {
                    ToolsForUI.AddPanelList(ref m_ltCosts, UiLogic, Model.Need.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab",
                        m_tableCosts.transform, OnSetupOneItem);
                    m_tableCosts.Reposition();
                }

                if (m_tablePreConditions != null && Model.CurPrecondition != null)
                {
                    ToolsForUI.AddPanelList(ref m_ltConditions, UiLogic, Model.CurPrecondition.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightGather_ConditionModel.prefab",
                        m_tablePreConditions.transform, OnSetupOne);
                    m_tablePreConditions.Reposition();
                }
            }

            if (m_UnOpenLabel != null)
            {
                // The not-open text is rewritten on every Setup, even when its root is hidden.
                m_UnOpenLabel.text = CTools.GetTextByStrID(90173073, CTools.GetPlayerLevelText(Model.OpenLevel));
            }

            if (m_tableAll != null)
            {
                // The outer table and the scroll position are refreshed after the inner lists
                // change, so the layout matches the new row counts.
                m_tableAll.Reposition();
            }

            if (m_ScrollView)
            {
                m_ScrollView.ResetPosition();
            }
            // The red point and the effect lock are reset last, so any full data refresh unlocks
            // the strengthen button even before the effect timer fires.
            OnResetRedPoint();
            
            //重置强化动画状态
            m_bIsPlayEffect = false;
        }

        /// <summary>
        /// 刷新红点
        /// </summary>
        private void OnResetRedPoint()
        {
            // Visibility comes from LogicWing.GetPolyRedPointState for this entry's PolyInfo; it
            // is also called on its own for a ResetRedPoint notification, without redrawing the
            // rest.
            CTools.SetActive(m_objRedPoint, CGameMaster.Instance.MoudlePlay.LogicWing.GetPolyRedPointState(Model.PolyInfo));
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
            // A row past the end of CurProps, or with null data, keeps only its Init state. An
            // increase is shown only when OldProps has entries and the value changed, and a
            // missing old entry counts as 0. With old values [10,20] and current values
            // [10,25,30], row 0 shows no increase, row 1 shows 20 to 25 and row 2 shows 0 to 30.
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
        /// 刷新某一个物品
        /// </summary>
        /// <param name="aPanel">Panel</param>
        /// <param name="nIndex">索引</param>
        private void OnSetupOneItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            aPanel.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
            // The index is not range checked here and relies on the list being built with
            // Need.Length rows; an item id missing from ItemBaseData.Dict leaves the row without
            // item data.
            if (ItemBaseData.Dict.TryGetValue(Model.Need[nIndex].nItemDataID, out var itemData))
            {
                aPanel.SetItemData(itemData, Model.Need[nIndex].nNumber, true);
            }
        }
        /// <summary>
        /// 刷新某一个条件
        /// </summary>
        /// <param name="aPanel">Panel</param>
        /// <param name="nIndex">索引</param>
        private void OnSetupOne(UiWingPolyConditionPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            if (nIndex < Model.CurPrecondition.Count)
            {
                var info = Model.CurPrecondition[nIndex];
                if (info != null)
                {
                    int currentValue = 0;
                    string strCondition = String.Empty;
                    string strCurrentValue = String.Empty;
                    
                    WingsData wing; 
                    // Skill wings count as 1 when open and 0 otherwise, while other wings use
                    // their level; the condition text also picks its format id by that type. An
                    // unknown wing id, or a wing the player does not have, leaves currentValue at
                    // 0.
                    if (WingsData.Dict.TryGetValue(info.nID, out wing))
                    {
                        bool bisSkill = wing.Type == RENLABEX.Data.WingsData.E_WingType.SKILL;
                        strCondition = CTools.GetTextByStrID(bisSkill ?   90173075 : 90173074, GetTextStrWithoutRichText(wing.Name), info.nValue);
                        var wingData = CGameMaster.Instance.MoudlePlay.LogicWing.GetWing(info.nID);
                        if (wingData != null)
                        {
                            currentValue = bisSkill ? (wingData.IsOpen ? 1 : 0) : wingData.Level ;
                        }
                        strCurrentValue = CTools.GetTextByStrID(90098343, currentValue, info.nValue);
                    }

                    // Rows below the required value and rows that reach it are wrapped in
                    // different format texts; for example, a level 2 wing against a requirement of
                    // 3 takes the first branch.
                    if (currentValue < info.nValue)
                    {
                        aPanel.Setup(CTools.GetTextByStrID(90173076, strCondition), CTools.GetTextByStrID(90173076, strCurrentValue));
                    }
                    else
                    {
                        aPanel.Setup(CTools.GetTextByStrID(90173077, strCondition), CTools.GetTextByStrID(90173077, strCurrentValue));
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the text between the first ']' and the last '[' of a marked-up string, so
        /// "[ff0000]Name[-]" gives "Name". Without any ']', or with ']' as the last character, the
        /// input is returned unchanged.
        /// </summary>
        private string GetTextStrWithoutRichText( string strRichText)
        {
            string strResult = strRichText;
            int nStartIndex = strRichText.IndexOf(']') + 1;
            int nEndIndex = strRichText.LastIndexOf('[');
            if (nStartIndex > 0 && nStartIndex < strRichText.Length)
            {
                if (nEndIndex > nStartIndex)
                {
                    strResult = strRichText.Substring(nStartIndex, nEndIndex - nStartIndex);
                }
                else
                {
                    strResult = strRichText.Substring(nStartIndex, strRichText.Length - 1 - nStartIndex);
                }
            }
            return strResult;
        }
    }
}
