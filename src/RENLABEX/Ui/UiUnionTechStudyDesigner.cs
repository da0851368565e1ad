/*
 * Drives the union technology screen, where a row of type toggles filters a scrolling list of
 * technologies and a detail area shows the selected one's levels, its requirements and the items
 * needed to study it. UiUnionTechToggleItem pairs each toggle with the skill type that it sends.
 * In Init the designer takes its logic object and subscribes to its refresh events and to bag and
 * coin changes. User input goes only to the logic (type, item and study clicks), and the logic
 * calls back to redraw the whole screen, the detail area alone, or one upgraded row. Init must run
 * first, because every other method uses the logic object it stores.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Serializable so the list of toggles can be filled in the Inspector; nSkillType is passed to
    /// the logic when that toggle is clicked.
    /// </summary>
    [Serializable]
    public class UiUnionTechToggleItem//工会科技顶部的toggle
    {
        [SerializeField]
        [TooltipAttribute("技能toogle")]
        public UIToggle uiToggle;

        [SerializeField]
        [TooltipAttribute("技能type")]
        public int nSkillType;
    }

    [BomberUiPanelEditor]
    public class UiUnionTechStudyDesigner : NGUIDesignerBase 
    {
        #region UI数据
        #region 公共部分
        /// <summary>
        /// 技能List
        /// </summary>
        [SerializeField]
        [HeaderAttribute("技能List")]
        private RENLABEXListControl m_uiItemList;

        /// <summary>
        /// 技能类型toggles
        /// </summary>
        [SerializeField]
        [HeaderAttribute("技能类型toggles")]
        private List<UiUnionTechToggleItem> m_ltUiToggles;

        /// <summary>
        /// 科技Icon
        /// </summary>
        [SerializeField]
        [TooltipAttribute("科技Icon")]
        private UISprite m_uiTechIcon;

        /// <summary>
        /// 科技名称
        /// </summary>
        [SerializeField]
        [TooltipAttribute("科技名称")]
        private UILabel m_uiTec_name;

        /// <summary>
        /// 科技简介
        /// </summary>
        [SerializeField]
        [TooltipAttribute("科技简介")]
        private UILabel m_uiTechDesc;
        #endregion

        #region 科技面板中间部分

        /// <summary>
        /// 当前等级panel
        /// </summary>
        [SerializeField]
        [HeaderAttribute("当前等级obj")]
        private GameObject m_objCurrent;

        /// <summary>
        /// 当前等级
        /// </summary>
        [SerializeField]
        [TooltipAttribute("当前等级")]
        private UILabel tec_curLevel;

        /// <summary>
        /// 当前等级描述
        /// </summary>
        [SerializeField]
        [TooltipAttribute("当前等级描述")]
        private UILabel tec_curLevelDes;

        /// <summary>
        /// 当前等级值
        /// </summary>
        [SerializeField]
        [TooltipAttribute("当前等级值")]
        private UILabel tec_curLevelNum;

        /// <summary>
        /// 未开启未学习提示
        /// </summary>
        [SerializeField]
        [HeaderAttribute("未开启未学习提示")]
        private UILabel m_uiZeroTip;

        /// <summary>
        /// 后面等级panel
        /// </summary>
        [SerializeField]
        [HeaderAttribute("下个等级obj")]
        private GameObject m_objNext;

        /// <summary>
        /// 下个等级
        /// </summary>
        [SerializeField]
        [TooltipAttribute("下个等级")]
        private UILabel tec_nextLevel;

        /// <summary>
        /// 下个等级描述
        /// </summary>
        [SerializeField]
        [TooltipAttribute("下个等级描述")]
        private UILabel tec_nextLevelDes;

        /// <summary>
        /// 下个等级值
        /// </summary>
        [SerializeField]
        [TooltipAttribute("下个等级值")]
        private UILabel tec_nextLevelNum;

		/// <summary>
		/// 已满级提示
		/// </summary>
		[SerializeField]
		[HeaderAttribute("已满级提示")]
		private UILabel m_uiMaxTip;

		/// <summary>
		/// 图书馆等级限制obj
		/// </summary>
		[SerializeField]
		[HeaderAttribute("图书馆等级限制obj")]
		private GameObject m_objBuilding;

        /// <summary>
        /// 图书馆等级限制提示
        /// </summary>
        [SerializeField]
        [TooltipAttribute("图书馆等级限制提示")]
        private UILabel tec_des;

        /// <summary>
        /// 学习区域obj
        /// </summary>
        [SerializeField]
        [HeaderAttribute("学习区域obj")]
        private GameObject m_onjDown;

        /// <summary>
        /// 学习按钮
        /// </summary>
        [SerializeField]
        [TooltipAttribute("学习按钮")]
        private GameObject m_objUpgrade;

        /// <summary>
		/// 学习按钮背景BG
        /// </summary>
        [SerializeField]
		[TooltipAttribute("学习按钮背景BG")]
        private RenlabexUISprite m_objUpgradeBg;

        [SerializeField]
        [HeaderAttribute("学习成功特效")]
        private UiEffectLoadPanel m_uiSuccessEffect;
        /// <summary>
        /// 摆好数量和位置的消耗物品
        /// </summary>
        [SerializeField]
        [HeaderAttribute("摆好数量和位置的消耗物品")]
        private List<UiCommonSmallItemPanel> m_ltNeedItems;
        #endregion
        #endregion

        #region 逻辑部分
        /// <summary>
        /// The logic object, cast from UiLogic in Init; it is null before Init.
        /// </summary>
        private UiUnionTechStudyLogic mlogic;//model控制器
        
        /// <summary>
        /// The cast comes first because InitTheEvent and ItemsInitOrRelease both read mlogic.
        /// </summary>
        public override void Init()
        {
            mlogic = (UiUnionTechStudyLogic)UiLogic;
            InitTheEvent(true);
            ItemsInitOrRelease(true);
            base.Init();
        }

        /// <summary>
        /// Switches the first toggle on and then redraws the list and the detail area from the
        /// logic's current type and selection.
        /// </summary>
        public override void ShowFinished()
        {
            //处理toggle通过代码设置会触发OnValueChange事件
            if (m_ltUiToggles != null && m_ltUiToggles.Count > 0)
            {
                m_ltUiToggles[0].uiToggle.Set(true);
            }
            RefreshTheDesigenr();
            base.ShowFinished();
        }

        /// <summary>
        /// Releases in reverse order of setup: event subscriptions, the cost slots, the list
        /// control's cells and the success effect.
        /// </summary>
        public override void Release()
        {
            InitTheEvent(false);
            ItemsInitOrRelease(false);
            if (m_uiItemList != null)
            {
                m_uiItemList.Release(mlogic);
            }
            if (m_uiSuccessEffect != null)
            {
                m_uiSuccessEffect.Release();
            }
            base.Release();
        }

        /// <summary>
        /// The true path adds the logic, bag and coin subscriptions along with the click handlers.
        /// The false path removes only those subscriptions; the button and toggle click handlers
        /// are not touched.
        /// </summary>
        private void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                mlogic.RefreshTheDesigner += RefreshTheDesigenr;
                mlogic.RefreshSingleSkillUpgrade += RefreshSingleSkillUpgrade;
                mlogic.RefreshSingleSkillClick += RefreshSingleSkillClick;
                mlogic.MoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
                mlogic.MoudlePlay.EventCoinNumChanged += OnCoinNumChanged;
                //技能升级
                ToolsForUI.AddClickEvent(m_objUpgrade, OnClickTheStudy);

                //切换toggle
                if (m_ltUiToggles != null)
                {
                    for (int i = 0; i < m_ltUiToggles.Count; i++)
                    {
                        if(m_ltUiToggles[i] != null && m_ltUiToggles[i].uiToggle != null )
                        {
                            ToolsForUI.AddClickEvent(m_ltUiToggles[i].uiToggle.gameObject, OnClickToggleItem);
                        }
                    }
                }
            }
            else
            {
                mlogic.RefreshTheDesigner -= RefreshTheDesigenr;
                mlogic.RefreshSingleSkillUpgrade -= RefreshSingleSkillUpgrade;
                mlogic.RefreshSingleSkillClick -= RefreshSingleSkillClick;
                mlogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
                mlogic.MoudlePlay.EventCoinNumChanged -= OnCoinNumChanged;
            }
        }
        #region 界面刷新
        private void RefreshTheDesigenr()
        {
            InitTechSkillList();
            SetTheRightInfo();
        }
        /// <summary>
        /// The argument is not used; the detail area is redrawn from the logic's current selection.
        /// </summary>
        private void RefreshSingleSkillClick(SingleTechnologyInfo skillInfo)
        {
            SetTheRightInfo();
        }
        /// <summary>
        /// Plays the success effect and redraws the detail area only if the upgraded technology is
        /// the one shown. It then searches only the cells in LtUsed for a row whose Item_Info is
        /// the same object, refreshes that row and plays its level-up animation.
        /// </summary>
        private void RefreshSingleSkillUpgrade(SingleTechnologyInfo skillInfo)
        {
            if (m_uiSuccessEffect != null)
            {
                m_uiSuccessEffect.SetActive(true);
            }
            if (skillInfo == mlogic.CurSelectedInfo)
            {
                SetTheRightInfo();
            }
            if (m_uiItemList != null)
            {
                UiSingleTechnoloyItemPanel item = null;
                for (int T_Index = m_uiItemList.LtUsed.Count, i = 0; i < T_Index; i++)
                {
                    if (m_uiItemList.LtUsed[i] != null)
                    {
                        item = m_uiItemList.LtUsed[i].GetComponent<UiSingleTechnoloyItemPanel>();
                        if (item != null && item.Item_Info == skillInfo)
                        {
                            item.RefreshUi();
                            item.ShowLevelUp();
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 刷新某一个特定类型下的科技List
        /// </summary>
        private void InitTechSkillList()
        {
            // Sets SetUpObj as the cell factory and resizes the list to the number of technologies
            // the logic returns for the current type.
            if (m_uiItemList != null)
            {
                m_uiItemList.EventSetupObj = SetUpObj;
                m_uiItemList.RefreshCellCount(mlogic.GetTechnologyInfos().Count, true,true);
            }
        }

        /// <summary>
        /// listControl委托 SetupObj
        /// </summary>
        /// <param name="nIndex">listcontrol的index</param>
        /// <returns></returns>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject aSkillItem = null;
            if (m_uiItemList.CellQueue.Count > 0)
            {
                aSkillItem = m_uiItemList.CellQueue.Dequeue();
            }
            else
            {
                aSkillItem = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionExplain_LeftModel.prefab", m_uiItemList.transform);
            }
            if (aSkillItem == null)
            {
                return null;
            }
            UiSingleTechnoloyItemPanel skillItem = aSkillItem.GetComponent<UiSingleTechnoloyItemPanel>();
            if (skillItem == null)
            {
                UiLogic.RemovePanel(aSkillItem); return null;
            }
            skillItem.UiLogic = UiLogic;
            skillItem.Init();
            skillItem.SetData(mlogic.GetTechnologyInfos()[nIndex]);
            skillItem.OnItemClick = OnClickTheItem;

            // The position is reset to zero so the list control decides where the cell goes.
            skillItem.transform.localPosition = Vector3.zero;
            if (skillItem.Item_Info == mlogic.CurSelectedInfo)
            {
                skillItem.SetSelectState(true);
            }
            return aSkillItem;
        }

        /// <summary>
        /// 设置科技中间面板
        /// </summary>
        private void SetTheRightInfo()
        {
            SingleTechnologyInfo currenSelectInfo = mlogic.CurSelectedInfo;
            if (currenSelectInfo == null)
            {
                return;
            }

            SetIcon(m_uiTechIcon, currenSelectInfo.m_iconPath);
            SetLabelText(m_uiTec_name, currenSelectInfo.m_technology_name);
            SetLabelText(m_uiTechDesc, currenSelectInfo.m_technology_tip);

            // Level 0 means the technology is not yet opened: the current-level block is hidden
            // and the zero tip is shown, and its text depends on isCanStudy.
            bool T_00 = currenSelectInfo.m_level == 0;//是否没有开启
            CTools.SetActive(m_objCurrent,!T_00);
            if (m_uiZeroTip != null)
            {
                CTools.SetActive(m_uiZeroTip.gameObject, T_00);
            }
            if (T_00)
            {
                if (currenSelectInfo.isCanStudy)
                {
                    //提示界面123：科技暂未开启
                    SetLabelText(m_uiZeroTip, 90161081);
                }
                else
                {
                    //提示界面123：学习该科技需先升级图书馆
                    SetLabelText(m_uiZeroTip, 90161080);
                }
            }


            SetLabelText(tec_curLevel, currenSelectInfo.m_level.ToString());
            SetLabelText(tec_curLevelDes, currenSelectInfo.descTxt);
            SetLabelText(tec_curLevelNum, currenSelectInfo.m_curLevel_des);

            // At max level the next-level block is hidden and the max tip is shown.
            CTools.SetActive(m_objNext, !currenSelectInfo.isMax);
            if (m_uiMaxTip != null)
            {
                CTools.SetActive(m_uiMaxTip.gameObject, currenSelectInfo.isMax);
            }
            if (currenSelectInfo.isMax)
            {
                //提示界面123：科技已达到最高等级
                SetLabelText(m_uiMaxTip,90161082);
            }
            // Shows the level after the current one, so level 3 shows 4. It is written even at max
            // level, where the block is hidden.
            SetLabelText(tec_nextLevel, (currenSelectInfo.m_level + 1).ToString());
            SetLabelText(tec_nextLevelDes, currenSelectInfo.descTxt);
            SetLabelText(tec_nextLevelNum, currenSelectInfo.m_nextLevel_des);

            // Example: with isCanStudy false and isMax false, the building requirement is shown,
            // the study button background is greyed and its collider is disabled. At max level the
            // requirement and the study area are both hidden.
            CTools.SetActive(m_objBuilding, !currenSelectInfo.isCanStudy && !currenSelectInfo.isMax);
            SetLabelText(tec_des,currenSelectInfo._theTecConditionDes);
            CTools.SetActive(m_onjDown, !currenSelectInfo.isMax);
            if (m_objUpgradeBg != null) m_objUpgradeBg.gray = !currenSelectInfo.isCanStudy;
            // NGUI sends clicks through colliders, so disabling the BoxCollider blocks study
            // clicks while studying is not allowed.
            if (m_objUpgrade != null && m_objUpgrade.GetComponent<BoxCollider>() != null)
            {
                m_objUpgrade.GetComponent<BoxCollider>().enabled = currenSelectInfo.isCanStudy;
            }
            SetItems(currenSelectInfo);
        }
        #endregion
        #region 事件相应
        private void OnClickTheItem(SingleTechnologyInfo _info)
        {
            mlogic.OnClickTheOneTec(_info);
        }

        private void OnClickTheStudy(GameObject go)
        {
            mlogic.OnClickUpGrade();
        }

        private void OnClickToggleItem(GameObject go)
        {
            if (m_ltUiToggles != null)
            {
                // Finds the entry whose toggle object was clicked and passes its skill type to the
                // logic; a click from an object not in the list is ignored.
                UiUnionTechToggleItem T_Item = m_ltUiToggles.Find(p => { return p.uiToggle != null && p.uiToggle.gameObject == go; });
                if (T_Item != null)
                {
                    mlogic.OnClickSkillType(T_Item.nSkillType);
                }
            }
        }
        #endregion

        #region 物品需求
        /// <summary>
        /// Binds the fixed cost slots from the prefab on init and releases them on teardown,
        /// skipping empty slots.
        /// </summary>
        private void ItemsInitOrRelease(bool bIsInit)
        {
            if (m_ltNeedItems != null)
            {
                for (int i = 0; i < m_ltNeedItems.Count; i++)
                {
                    if (m_ltNeedItems[i] == null) { continue; }
                    if (bIsInit)
                    {
                        m_ltNeedItems[i].UiLogic = UiLogic;
                        m_ltNeedItems[i].Init();
                        m_ltNeedItems[i].AddClickEvent(mlogic.MoudlePlay, mlogic, null, true);
                    }
                    else
                    {
                        m_ltNeedItems[i].Release();
                    }
                }
            }
        }
        /// <summary>
        /// Slot i shows need i of the next level. For example, with four slots and two needs, slots
        /// 0 and 1 are filled and slots 2 and 3 are hidden. A null needs array hides every slot.
        /// </summary>
        private void SetItems(SingleTechnologyInfo currenSelectInfo)
        {
            ItemNeed[] arrItemNeeds = currenSelectInfo.arrNextLvItemNeeds;
            if (m_ltNeedItems != null)
            {
                for (int T_Index = m_ltNeedItems.Count, i = 0; i < T_Index; i++)
                {
                    if (m_ltNeedItems[i] == null) { continue; }
                    if (arrItemNeeds != null && arrItemNeeds.Length > i)
                    {
                        CTools.SetActive(m_ltNeedItems[i].gameObject, true);
                        UiItemConfig aUiItemConfig = new UiItemConfig();
                        aUiItemConfig.aItemData = arrItemNeeds[i].aItemData;
                        // A cost with no item data hides the slot.
                        if (aUiItemConfig.aItemData != null)
                        {
                            aUiItemConfig.eShowType = EItemShowType.E_ShowType_BothUseOwn;
                            aUiItemConfig.nUseNum = arrItemNeeds[i].nNumber;
                            aUiItemConfig.bCanSelect = true;
                            m_ltNeedItems[i].SetData(aUiItemConfig, mlogic.MoudlePlay, 0, E_WeightOrLevel.Weight,true);
                        }
                        else
                        {
                            CTools.SetActive(m_ltNeedItems[i].gameObject, false);
                        }
                    }
                    else
                    {
                        CTools.SetActive(m_ltNeedItems[i].gameObject, false);
                    }
                }
            }
        }

        /// <summary>
        /// Owned amounts can change from coins or from bag items, so both handlers ignore their
        /// arguments and refresh every slot.
        /// </summary>
        private void OnCoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            RefreshItemNum();
        }
        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            RefreshItemNum();
        }

        /// <summary>
        /// Re-reads only the owned counts in each slot; the item and amount shown in the slot stay
        /// as SetItems left them.
        /// </summary>
        private void RefreshItemNum()
        {
            if (m_ltNeedItems != null)
            {
                for (int T_Index = m_ltNeedItems.Count, i = 0; i < T_Index; i++)
                {
                    if (m_ltNeedItems[i] != null)
                    {
                        m_ltNeedItems[i].RefreshData(E_WeightOrLevel.Weight, mlogic.MoudlePlay,0,true);
                    }
                }
            }
        }
        #endregion
        #endregion
    };

} //end namespace
