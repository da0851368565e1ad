/*
 * Shows the panel for one selected soul-feather part. It lists the next level's properties against
 * the current ones and shows level dots. It also shows one of three blocks: the max-level mark,
 * the unmet condition with a goto button, or the upgrade cost with the upgrade button. Its
 * WingSoulFeatherPartModel arrives through the base class; AfterModelSetup and OnUpdate both
 * redraw everything via SetUp, while material and coin events only rerun RefreshCost. Buttons
 * forward to UiWingLogic: upgrade, hide the panel, and go to the wing named by the condition.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWingHunYuPartSelectPanel : UiDataModelBasePanel<WingSoulFeatherPartModel>
    {
        [Tooltip("属性列表"), SerializeField] UITable m_tableProp;

        [Tooltip("属性ScrollView"), SerializeField] UIScrollView m_ScrollView;

        [Tooltip("None"), SerializeField] GameObject m_objEmpty;

        /// <summary>
        /// One dot per level; SetUp grays the dots at or above the current level.
        /// </summary>
        [Tooltip("点图列表"), SerializeField] List<RenlabexUISprite> m_ltPoints = null;

        [Tooltip("满级显示"), SerializeField] GameObject m_objMax;

        [Tooltip("不满足条件显示"), SerializeField] GameObject m_objCondition;

        [Tooltip("不满足条件显示Label"), SerializeField] UILabel m_uiConditionLabel;

        [Tooltip("不满足条件跳转按键"), SerializeField] GameObject m_btnGoto;

        [Tooltip("消耗Root"), SerializeField] GameObject m_objCostRoot;

        [Tooltip("消耗Table"), SerializeField] UITable m_tableCosts;

        [Tooltip("消耗货币Sprite"), SerializeField] RenlabexUISprite m_uiCostSprite;

        [Tooltip("消耗货币Label"), SerializeField] UILabel m_uiCostLabel;

        [Tooltip("强化按键"), SerializeField] GameObject m_btnStrength;

        [Tooltip("收起按键"), SerializeField] GameObject m_objHide;

        /// <summary>
        /// Pooled property rows, rebuilt through ToolsForUI.AddPanelList and emptied in Release.
        /// </summary>
        List<UiWingSurfacePropPanel> m_ltPropertys = null;

        /// <summary>
        /// Pooled item panels for every cost entry except the last, which m_uiCostSprite and
        /// m_uiCostLabel show instead.
        /// </summary>
        List<UiCommonSmallItemPanel> m_ltCosts = null;

        UiWingLogic m_iLogic = null;

        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            if (m_ScrollView != null)
            {
                var iPanel = m_ScrollView.GetComponent<UIPanel>();
                if (iPanel != null)
                {
                    // The scroll view's own UIPanel is kept one depth above the window's depth.
                    iPanel.depth = UiLogic.WindowDepth + 1;
                }
            }
        }

        public override void Init()
        {
            base.Init();

            m_iLogic = UiLogic as UiWingLogic;

            CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += OnCoinNumChanged;

            ToolsForUI.AddClickEvent(m_btnStrength, OnClickShenZhu);
            ToolsForUI.AddClickEvent(m_objHide, OnClickHide);
            ToolsForUI.AddClickEvent(m_btnGoto, OnClickGoto);

            // Applies the depth once at Init from the logic's current window depth.
            SetWindowDepth(UiLogic.WindowDepth);
        }

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();

            // Model is set by the base class before this hook, so SetUp may read it.
            SetUp();
        }

        public override void Release()
        {
            CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= OnCoinNumChanged;

            // Returns the pooled panels through UiLogic before the base release.
            ToolsForUI.ClearPanelList(ref m_ltCosts, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltPropertys, UiLogic);

            base.Release();
        }

        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);

            SetUp();
        }

        protected override void OnCustomNotify(int notifyId, params object[] pars)
        {
            base.OnCustomNotify(notifyId, pars);
        }

        private void SetUp()
        {
            // With no next-level properties the rows are cleared and m_objEmpty is shown instead.
            if (m_tableProp != null && Model.ltNextLvProps != null && Model.ltNextLvProps.Count > 0)
            {
                ToolsForUI.AddPanelList(ref m_ltPropertys, 
                    UiLogic,
                    Model.ltNextLvProps.Count, 
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightGet_PrepertyModel_New.prefab", 
                    m_tableProp.transform, 
                    OnSetupProp);

                m_tableProp.Reposition();
                if (m_ScrollView != null)
                {
                    m_ScrollView.ResetPosition();
                }

                CommonDesigner.SetObjectVisable(m_objEmpty, false);
            }
            else
            {
                ToolsForUI.ClearPanelList(ref m_ltPropertys, UiLogic);

                CommonDesigner.SetObjectVisable(m_objEmpty, true);
            }

            if (m_ltPoints != null)
            {
                for (var i = 0; i < m_ltPoints.Count; i++)
                {
                    var obj = m_ltPoints[i];
                    if (obj != null )
                    {
                        // Dot i is gray when nLevel <= i; for example nLevel 2 with five dots
                        // lights dots 0 and 1 and grays dots 2 to 4.
                        obj.gray = Model.aPartInfo.nLevel <= i;
                    }
                }
            }

            CommonDesigner.SetObjectVisable(m_objMax, Model.aPartInfo.IsLevelMax);

            // At max level the condition block, cost block and goto button are all hidden.
            if (!Model.aPartInfo.IsLevelMax)
            {
                // bIsCondition true shows the cost block; false shows the condition text and goto
                // button instead.
                CommonDesigner.SetObjectVisable(m_objCondition, !Model.bIsCondition);
                CommonDesigner.SetObjectVisable(m_objCostRoot, Model.bIsCondition);
                CommonDesigner.SetObjectVisable(m_btnGoto, !Model.bIsCondition);

                if (Model.bIsCondition)
                {
                    if (m_tableCosts != null && Model.arrCost != null && Model.arrCost.Length > 0)
                    {
                        // Creates Length - 1 panels for indices 0 to Length - 2. Example: three
                        // cost entries give two item panels, and entry 2 is shown by RefreshCost;
                        // a single entry gives no item panels.
                        ToolsForUI.AddPanelList(ref m_ltCosts,
                            UiLogic, 
                            Model.arrCost.Length - 1, 
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", 
                            m_tableCosts.transform,
                            (aPanel, nIndex) =>
                            {
                                aPanel.UiLogic = UiLogic;
                                aPanel.Init();

                                aPanel.AddClickEvent(
                                    CGameMaster.Instance.MoudlePlay,
                                    UiLogic, 
                                    null, 
                                    false,
                                    BomberUiLogicBase.E_UIWindow_Level.Level4
                                    );

                                ItemBaseData itemData;
                                // A cost item missing from ItemBaseData keeps its panel but gets
                                // no data.
                                if (AData<ItemBaseData>.Dict.TryGetValue(Model.arrCost[nIndex].nItemDataID,out itemData))
                                {
                                    aPanel.SetItemData(itemData, Model.arrCost[nIndex].nNumber);
                                }
                            });

                        m_tableCosts.Reposition();

                        // Fills the last-entry display once the item panels are placed.
                        RefreshCost();
                    }
                }
                else
                {
                    if (m_uiConditionLabel != null && Model.aCondition != null)
                    {
                        WingsData iWingData = null;
                        if (AData<WingsData>.Dict.TryGetValue(Model.aCondition.nID, out iWingData))
                        {
                            if (iWingData != null)
                            {
                                // Localized text looked up by id, formatted with the required
                                // wing's name and Model.aCondition.nValue.
                                m_uiConditionLabel.text = CTools.GetTextByStrID(90176969, iWingData.Name, Model.aCondition.nValue);
                            }
                        }
                    }
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_objCondition, false);
                CommonDesigner.SetObjectVisable(m_objCostRoot, false);
                CommonDesigner.SetObjectVisable(m_btnGoto, false);
            }
        }

        private void RefreshCost()
        {
            // Repeats SetUp's branch conditions because this also runs from material and coin
            // events, whatever state the panel is in.
            if (Model != null && Model.aPartInfo != null && !Model.aPartInfo.IsLevelMax && 
                Model.bIsCondition && Model.arrCost != null && Model.arrCost.Length > 0)
            {
                var iItemNeed = Model.arrCost[Model.arrCost.Length - 1];
                if (iItemNeed.aItemData != null)
                {
                    SetIcon(m_uiCostSprite, iItemNeed.aItemData.icon);
                }

                if (m_uiCostLabel != null)
                {
                    // The owned count comes from GetItemCountIgnoreBind with its second argument
                    // true, and ToolsForUI.GetItemCount formats it against nNumber for the label.
                    var count = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(iItemNeed.nItemDataID, true);
                    m_uiCostLabel.text = ToolsForUI.GetItemCount(iItemNeed.nNumber, count);
                }
            }
        }

        private void OnSetupProp(UiWingSurfacePropPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();

            var showPropItem = Model.ltNextLvProps[nIndex];

            IdAndIntValue propItem = null;
            if (Model.ltCurProps != null)
            {
                // Pairs the next-level property with the current one by nID; a property new at the
                // next level gets current value 0. Example: next {nID 5, 120} and current {nID 5,
                // 100} give Setup(5, 120, 100).
                propItem = Model.ltCurProps.Find((p)=>
                {
                    return p.nID == showPropItem.nID;
                });
            }
           
            aPanel.Setup(showPropItem.nID, showPropItem.nValue, propItem != null ? propItem.nValue : 0);
        }

        private void OnUpdateMaterial(int nItemId)
        {
            RefreshCost();
        }

        private void OnCoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            RefreshCost();
        }

        private void OnClickShenZhu(GameObject go)
        {
            m_iLogic.OnClickPartShenZhu();
        }

        private void OnClickHide(GameObject go)
        {
            m_iLogic.OnClickHidePartPanel();
        }

        private void OnClickGoto(GameObject go)
        {
            // Without a condition the goto click does nothing.
            if (Model.aCondition != null)
            {
                m_iLogic.OnSelectGotoWingId(Model.aCondition.nID);
            }
        }
    }
}
