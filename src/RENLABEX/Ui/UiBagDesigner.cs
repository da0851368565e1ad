/*
 * Drives the bag screen: Init wires button clicks, subscribes to bag, item-cooldown, equip and
 * antique events on the bag logic, labels the tab buttons and opens the stored tab, defaulting to
 * normal items. Every tab switch goes through ChangeTab, which sets button visibility and labels,
 * stores the tab in the logic's LastType, picks the first occupied cell, requests a resort and
 * sizes the list control; the list then calls OnSetupCell for each index it needs. m_nLastIdx is
 * the shared selection index read by cell setup, by selection and by the button handlers that act
 * on the selected item. Release must remove every subscription Init added.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using System;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public partial class UiBagDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// ShowFinished indexes this list with the bag type's integer value minus one, clamped at
        /// zero, so entry i belongs to the type whose value is i + 1, and type values below 1 fall
        /// to entry 0.
        /// </summary>
        [HeaderAttribute("背包的Toggle列表")]
        [SerializeField]
        private List<UIToggle> m_uiBagToggle = null;
        /// <summary>
        /// Clicks go to OnClickAllAppraisalBtn, wired in Init; ChangeTab hides the button on the
        /// Currency and NormalItems tabs, enables it on Weapons and disables it on the other tabs.
        /// </summary>
        [Tooltip("鉴定全部按钮")]
        public UIButton m_uiAllAppraisalBtn = null;
        [Tooltip("快捷鉴定label")]
        public UILabel m_uiLabelAllAppraisal = null;
        /// <summary>
        /// Hidden by Init and shown again only by ShowEffect after an appraisal click.
        /// </summary>
        [Tooltip("特效")]
        public GameObject m_uiEffect = null;
        /// <summary>
        /// Init deactivates this label's parent object, while SetWeightCountLabelActive toggles the
        /// label's own object, and only OnClickWeapons passes true.
        /// </summary>
        [Tooltip("负重字")]
        public UILabel m_uiWeightCountLabel = null;

        /// <summary>
        /// If left unassigned, Init looks it up among the children; Init sets its EventSetupObj to
        /// OnSetupCell, so the list pulls each visible cell from this class.
        /// </summary>
        [Tooltip("物品挂点")]
        public RENLABEXListControl m_aListControl = null;
        /// <summary>
        /// Its parent object is what SetBagPanelActive shows or hides, and ChangeTab resets its
        /// scroll position whenever the tab actually changes.
        /// </summary>
        public UIScrollView m_uiScrollViewItems = null;

        /// <summary>
        /// Written by GetBagCountAndSetCountTxt as either "[real]" or "[used/real]".
        /// </summary>
        [Tooltip("背包数量的文本")]
        public UILabel m_uiLabelNumberAndCount = null;

        /// <summary>
        /// Init takes each button's label text from BagData by the button's m_nBagId, except the
        /// last button, which always gets one fixed localized text.
        /// </summary>
        [Tooltip("背包切换按钮")]
        public UiBagButton[] m_arrBagButtons = null;

        [Tooltip("成功特效")]
        public GameObject m_uiBagSuccessEffect = null;
        public RenlabexUISprite m_uiSpriteNoIdentify = null;

        /// <summary>
        /// InitRoleParam instantiates the role panel under this transform; when it is unassigned no
        /// role panel is built.
        /// </summary>
        [HeaderAttribute("人物信息的挂点")]
        [SerializeField]
        private Transform m_traRoleParamPoint;
        /// <summary>
        /// Built once and kept: ReleaseRoleParam only calls its Release, so the next Init reuses
        /// the same instance instead of instantiating again.
        /// </summary>
        private UiRoleParamModelPanel m_aRoleParamPanel;
        [Tooltip("货币挂点")]
        public UiRoleInfoRightCurrencyPanel m_uiBagCurrency = null;
        [Tooltip("toggle装备按钮")]
        public UIToggle m_uiToggleEquip;
        /// <summary>
        /// Cache for EquipToggleRedPoint; stays null until that property finds the component.
        /// </summary>
        private UiCommonRedPointPanel m_uiRedPointPanel = null;
        /// <summary>
        ///  点击了哪次确认按钮 0：不点击 1：点击
        /// </summary>
        private int nClickIndex = 0;
        /// <summary>
        /// Looks up the red-point component on the equip toggle's object on first use and caches
        /// it; while the toggle is unassigned or has no such component the property returns null
        /// and tries again on the next access.
        /// </summary>
        public UiCommonRedPointPanel EquipToggleRedPoint
        {
            get
            {
                if (m_uiRedPointPanel == null)
                {
                    if (m_uiToggleEquip != null)
                        m_uiRedPointPanel = m_uiToggleEquip.gameObject.GetComponent<UiCommonRedPointPanel>();
                }

                return m_uiRedPointPanel;
            }
        }
        /// <summary>
        /// While this is null, OnUpdateEquipAuthenticate skips the question-mark refresh and
        /// RefreshAppraisalResult does nothing.
        /// </summary>
        private UiItemCommonPanel m_uiItemCommomPanel;
        private UiBagLogic m_bagLogic;
        private UiItemTipsLogic m_TipsLogic;
        /// <summary>
        /// Chooses between the two all-appraisal calls in OnClickAllAppraisalBtn.
        /// </summary>
        private bool m_IsShowAppWindow;
        /// <summary>
        /// Read by OnClickGet, which does nothing while it is null, and by OnClickCombine; it is
        /// separate from the cell selected through m_nLastIdx.
        /// </summary>
        private ItemBaseData m_aItemData;
        private CItemBaseInfo m_aItemInfo;
        /// <summary>
        /// Index into the current bag's Cells, -1 meaning nothing selected; cells compare it with
        /// their own index to decide whether they draw as selected.
        /// </summary>
        private int m_nLastIdx = 0;
        /// <summary>
        /// Stopped through TimeCallBack.StopAllSelf in Release.
        /// </summary>
        private TimeCallBack.Timer m_aLimitedTimer = new TimeCallBack.Timer();

        [Tooltip("跳转快捷使用的按钮")]
        public UIButton m_uiQuickToUseBtn = null;
        [Tooltip("快捷出售的按钮")]
        public UIButton m_uiQuickSellBtn = null;
        [Tooltip("快捷出售的按钮的文字")]
        public UILabel m_uiQuickSellLabel = null;

        [Tooltip("整理的按钮")]
        public UIButton m_uiTidyBtn = null;

        /// <summary>
        /// 点击鉴定后的动画
        /// </summary>
        public void ShowEffect()
        {
            // nClickIndex is 1 only after OnClickCheckup ran on an equipment item; OnClickDetial
            // and the start of OnClickCheckup reset it to 0, and this method leaves it unchanged.
            if (nClickIndex == 0)
            {
                return;
            }
            if (m_uiEffect != null)
            {
                m_uiEffect.gameObject.SetActive(true);
            }
            if (m_uiBagSuccessEffect != null)
            { 
                m_uiBagSuccessEffect.gameObject.SetActive(true);
            }
            // The logic is told the appraisal finished before RefreshAppraisalResult redraws the
            // cells, and that redraw is skipped while m_uiItemCommomPanel is null.
            m_bagLogic.AppraisalEnd();
            RefreshAppraisalResult();
        }
        #region public and private init、release

        /// <summary>
        /// 初始化背包界面
        /// </summary>
        public override void Init()
        {
            if (m_aListControl == null)
            {
                m_aListControl = GetComponentInChildren<RENLABEXListControl>();
            }
            // Shows the item list and hides the currency panel; see SetBagPanelActive.
            SetBagPanelActive(true);
            base.Init();
            if (m_uiWeightCountLabel != null)
            {
                m_uiWeightCountLabel.transform.parent.gameObject.SetActive(false);
            }
            if (m_uiEffect != null)
            {
                m_uiEffect.gameObject.SetActive(false);
            }
            if (m_uiBagSuccessEffect != null)
            {
                m_uiBagSuccessEffect.gameObject.SetActive(false);
            }

            if (m_uiAllAppraisalBtn != null)
            {
                // The onClick fields are assigned rather than added to, so running Init again
                // replaces the handlers instead of stacking them.
                UIEventListener.Get(m_uiAllAppraisalBtn.gameObject).onClick = OnClickAllAppraisalBtn;
            }
            if (m_uiQuickToUseBtn != null)
            {
                UIEventListener.Get(m_uiQuickToUseBtn.gameObject).onClick = OnClickQuickToUseBtn;
            }
            if (m_uiQuickSellBtn != null)
            {
               UIEventListener.Get(m_uiQuickSellBtn.gameObject).onClick = OnClickSell;
            }
            if (m_uiTidyBtn != null)
            {
                UIEventListener.Get(m_uiTidyBtn.gameObject).onClick =OnClickResort;
            }
           
            if (UiLogic != null)
            {
                // Everything after this line dereferences m_bagLogic, so Init expects UiLogic to
                // be set to a UiBagLogic before it runs.
                m_bagLogic = (UiBagLogic)UiLogic;
            }
            if (m_aListControl != null)
            {
                m_aListControl.EventSetupObj = OnSetupCell;
            }
            // Each subscription here has a matching removal in Release; add or remove them in
            // pairs, or a released panel keeps receiving bag and equip events.
            m_bagLogic.EventBagInfoUpdate += OnBagInfoUpdate;
            m_bagLogic.EventNormalItemCDTimeUpdate += OnNormalItemCDTimeUpdate;
            m_bagLogic.MoudlePlay.ItemLogic.EventEquipedChange += OnEquipedChange;
            m_bagLogic.MoudlePlay.ItemLogic.EventAntiqueComplate += RefreshAntiqueComplate;
            m_bagLogic.MoudlePlay.ItemLogic.EventUpdateEquip += OnUpdateEquipAuthenticate;
            // Quality identification reuses UpdateBag, so the selection and cell count are
            // rechecked exactly as for any other bag change.
            m_bagLogic.EventIdentifyEquipQuality += UpdateBag;//鉴定装备品质

            // 设置背包名称
            BagData aBagData = null;
            if (m_arrBagButtons != null)
            {
                for (int i = 0; i < m_arrBagButtons.Length; i++)
                {
                    // The last button never reads its m_nBagId and gets the fixed text, and the
                    // null-label check below applies only to the other buttons.
                    if (i == m_arrBagButtons.Length - 1)
                    {
                        m_arrBagButtons[i].m_uiLabelBagNameSelected.text = CTools.GetTextByStrID(90090379);
                        m_arrBagButtons[i].m_uiLabelBagNameNormal.text = CTools.GetTextByStrID(90090379);
                    }
                    else
                    {
                        // TryGetValue sets aBagData to null when the id is missing, so the value
                        // from the previous iteration cannot leak in and that button keeps its
                        // existing labels.
                        AData<BagData>.Dict.TryGetValue(m_arrBagButtons[i].m_nBagId, out aBagData);
                        if (aBagData != null)
                        {
                            // A button missing either label is skipped entirely, so neither label
                            // is written.
                            if (m_arrBagButtons[i].m_uiLabelBagNameSelected == null || m_arrBagButtons[i].m_uiLabelBagNameNormal == null)
                            {
                                continue;
                            }
                            m_arrBagButtons[i].m_uiLabelBagNameSelected.text = aBagData.name;
                            m_arrBagButtons[i].m_uiLabelBagNameNormal.text = aBagData.name;
                        }
                    }
                }
            }

            if (EquipToggleRedPoint != null)
            {
               EquipToggleRedPoint.Init(m_bagLogic.MoudlePlay, RedPointFunctionType.Equip); 
            }
            // Reopens the tab stored in LastType, using NormalItems when none was stored.
            E_BagType Type = m_bagLogic.LastType;
            if (Type == E_BagType.None)
            {
                Type = E_BagType.NormalItems;
            }

            // Clearing LastType first defeats the same-tab guard in ChangeTab: with a stored
            // Weapons tab, Type is Weapons, LastType becomes None, and ChangeTab(Weapons) sees
            // None != Weapons and rebuilds the list.
            m_bagLogic.LastType = E_BagType.None;
            ChangeTab(Type);
            // Runs after the tab is built; the role panel gets the current UiLogic on every Init.
            InitRoleParam();
        }       
        /// <summary>
        /// 释放背包界面
        /// </summary>
        public override void Release()
        {
            if (m_aListControl != null)
            {
                // The list control hands each of its cell objects to OnReleasePanel.
                m_aListControl.Release(OnReleasePanel);
            }
            if (m_uiBagCurrency != null)
            {
                m_uiBagCurrency.Release();
            }
            // The currency tip belongs to the module rather than this panel, so it is closed here
            // only when it is showing.
            if (m_bagLogic.MoudlePlay.UiCurrencyTipLogic.IsShowing)
            {
                m_bagLogic.MoudlePlay.UiCurrencyTipLogic.Close();
            }

            m_bagLogic.EventBagInfoUpdate -= OnBagInfoUpdate;
            m_bagLogic.EventNormalItemCDTimeUpdate -= OnNormalItemCDTimeUpdate;
            m_bagLogic.MoudlePlay.ItemLogic.EventEquipedChange -= OnEquipedChange;
            m_bagLogic.MoudlePlay.ItemLogic.EventUpdateEquip -= OnUpdateEquipAuthenticate;
            m_bagLogic.MoudlePlay.ItemLogic.EventAntiqueComplate -= RefreshAntiqueComplate;
            m_bagLogic.EventIdentifyEquipQuality -= UpdateBag;
            // Cancels anything still scheduled on m_aLimitedTimer so no callback reaches this
            // panel after release.
            TimeCallBack.StopAllSelf(m_aLimitedTimer);

            ReleaseRoleParam();
            base.Release();
        }

        private void InitRoleParam()
        {
            // Instantiation happens only while no panel is cached; on failure the method returns
            // with the field still null, so the next Init tries again.
            if (m_aRoleParamPanel == null)
            {
                if (m_traRoleParamPoint == null)
                {
                    return;
                }
                GameObject aGo = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleInfo_RoleInfoModel.prefab", m_traRoleParamPoint);
                if (aGo == null)
                {
                    return;
                }
                m_aRoleParamPanel = aGo.GetComponent<UiRoleParamModelPanel>();
                if (m_aRoleParamPanel == null)
                {
                    // An instantiated prefab without the panel component is removed at once rather
                    // than left under the anchor.
                    UiLogic.RemovePanel(aGo);
                    return;
                }
                // Puts the panel on the anchor point itself.
                m_aRoleParamPanel.transform.localPosition = Vector3.zero;
            }
            m_aRoleParamPanel.UiLogic = UiLogic;
            m_aRoleParamPanel.Init();
        }

        private void ReleaseRoleParam()
        {
            // Releases the panel's contents only; the instance stays cached for the next
            // InitRoleParam.
            if (m_aRoleParamPanel != null)
            {
                m_aRoleParamPanel.Release();
            }
        }
        /// <summary>
        /// 释放物品
        /// </summary>
        /// <param name="aObj">释放的物品</param>
        private void OnReleasePanel(GameObject aObj)
        {
            // The cell's own Release runs before its object is removed, so the cell can clean up
            // while still attached.
            UiItemCommonPanel aItemCommonPanel = aObj.GetComponent<UiItemCommonPanel>();
            if(aItemCommonPanel != null)
            {
                aItemCommonPanel.Release();
            }
            UiLogic.RemovePanel(aObj);
        }
        #endregion
        #region show、items refres and setup
        /// <summary>
        /// 显示第一个非空物品
        /// </summary>
        private void ShowFirstNoBlackItem()
        {
            // Scans the bag of the current tab and selects the first cell that is non-null, has
            // Count above 0 and has Meta; for cells [empty, null, item] the index becomes 2, and
            // with no such cell or no bag it becomes -1.
            var aBag = m_bagLogic.ItemLogic.GetBagByType((int)m_bagLogic.LastType);
            if (aBag != null && aBag.Cells != null && aBag.Cells.Count > 0)
            {
                for (int i = 0; i < aBag.Cells.Count; i++)
                {
                    if (aBag.Cells[i] != null && aBag.Cells[i].Count > 0 && aBag.Cells[i].Meta != null)
                    {
                        m_nLastIdx = i;
                        return;
                    }
                }
            }
            m_nLastIdx = -1;
        }

        /// <summary>
        /// 当打开面板
        /// </summary>
        public override void ShowFinished()
        {
            // By this point Init has already run ChangeTab for the stored tab.
            base.ShowFinished();

            // Replays the current tab's click handler; for bag tabs ChangeTab finds the type
            // unchanged and returns early, so this mainly sets panel and weight-label visibility,
            // plus the GetBagType call for Weapons, Armors and Ornaments.
            switch (m_bagLogic.LastType)
            {
                case E_BagType.None:
                case E_BagType.NormalItems:
                    OnClickNormalItems();
                    break;
                case E_BagType.Weapons:
                    {
                        OnClickWeapons();
                    }
                    break;
                case E_BagType.Armors:
                    {
                        OnClickArmors();
                    }
                    break;
                case E_BagType.Ornaments:
                    {
                        OnClickOrnaments();
                    }                   
                    break;
                case E_BagType.Currency:
                    {
                        OnClickCurrency();
                    }
                    break;
            }

            if (m_uiBagToggle != null)
            {
                for (int i = 0; i < m_uiBagToggle.Count; i++)
                {
                    if (m_uiBagToggle[i] != null)
                    {
                        // With startsActive cleared on every toggle, only the Set(true) below
                        // decides which tab appears selected.
                        m_uiBagToggle[i].startsActive = false;
                    }
                }
                // A bag type value of 3 selects entry 2; None and any other value below 1 clamp to
                // entry 0.
                int iSetIdx = (int)m_bagLogic.LastType - 1;
                iSetIdx = iSetIdx < 0 ? 0 : iSetIdx;


                // A type beyond the toggle list selects nothing.
                if (iSetIdx < m_uiBagToggle.Count && m_uiBagToggle[iSetIdx] != null)
                {
                    m_uiBagToggle[iSetIdx].Set(true);
                }
            }


            // The weight text is filled on every show, including tabs where the label is hidden.
            SetWeightCount();

            if (m_uiBagCurrency != null)
            {
                m_uiBagCurrency.Setup(m_bagLogic);
            }
        }
         
        /// <summary>
        /// Equipping or unequipping changes the summed weight, so only the weight text is rebuilt.
        /// </summary>
        private void OnEquipedChange(int nEquipPosition, CEquipItemCell aItemCell)
        {
            SetWeightCount();
        }

        private void RefreshAntiqueComplate(CAntiqueItemInfo aAntiqueItemInfo, int nType)
        {
            // Only authenticated antiques redraw the list, and only while the Ornaments tab is
            // showing.
            if (aAntiqueItemInfo == null)
            {
                return;
            }
            if (!aAntiqueItemInfo.bAuthenticate)
            {
                return;
            }
            if (m_bagLogic != null)
            {
                if (m_bagLogic.LastType == E_BagType.Ornaments)
                {
                    if (m_aListControl != null)
                    {
                        m_aListControl.Refresh(false);
                    }                   
                }
            }
        }

        private void OnUpdateEquipAuthenticate(E_EquipPropUpdateType eUpdateType)
        {
            // The question mark is refreshed only for Authenticate updates and only when the item
            // panel holds an equipment item.
            if (eUpdateType == E_EquipPropUpdateType.Authenticate)
            {
                if (m_uiItemCommomPanel == null)
                {
                    return;
                }
                CEquipItemInfo aItemInfo = m_uiItemCommomPanel.ModelData as CEquipItemInfo;
                if(aItemInfo!= null)
                {
                    m_uiItemCommomPanel.SetupQusetionMark(aItemInfo);
                }
            }
            // Runs for every update type, but the list is redrawn only while the Weapons tab is
            // showing.
            if (m_aListControl != null)
            {
                if(m_bagLogic.LastType == E_BagType.Weapons)
                {
                    m_aListControl.Refresh(false);
                }                
            }
        }

        /// <summary>
        /// 设置装备负重提示
        /// </summary>
        private void SetWeightCount()
        {
            // When Equipeds is null the label keeps its previous text.
            if (m_bagLogic.MoudlePlay.ItemLogic.Equipeds != null)
            {
                int iWeight = 0;
                for (int i = 0; i < m_bagLogic.MoudlePlay.ItemLogic.Equipeds.Length; i++)
                {
                    CItemBaseCell aCell = m_bagLogic.MoudlePlay.ItemLogic.Equipeds[i];
                    // Slots without an item, model data or equip data add nothing to the sum.
                    if (aCell == null || aCell.Meta == null || aCell.Meta.aModelData == null || aCell.Meta.aModelData.equip == null)
                    {
                        continue;
                    }
                    iWeight += aCell.Meta.aModelData.equip.weight;
                }
                if (null != m_uiWeightCountLabel)
                {
                    // The limit is cast to int, which truncates: weights 12 and 8 with a limit of
                    // 50.7 show "20/50".
                    m_uiWeightCountLabel.text = iWeight + "/" + (int)m_bagLogic.MoudlePlay.UIMainWnd.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.TERMINAL_EXPOSURE_VALUE];
                }
            }
        }

        /// <summary>
        /// 获得背包的数量并赋值文本
        /// </summary>
        /// <param name="aBagInfo">背包信息</param>
        /// <returns>数量</returns>
        private int GetBagCountAndSetCountTxt(CBagInfo aBagInfo)
        {
            if (m_uiLabelNumberAndCount != null)
            {
                // Turning off encoding makes NGUI show the square brackets as text instead of
                // reading them as markup.
                m_uiLabelNumberAndCount.supportEncoding = false;
            }
            int count = aBagInfo.BagSize;
            int realCount = aBagInfo.RealBagSize;
            // A negative BagSize means the list length follows the occupied cells: the label shows
            // only the real size, and the count is rounded up to a multiple of 5 with a floor of
            // 20, so 23 cells give 25, 12 give 15 and then 20, and 30 stay 30.
            if (count < 0)
            {
                count = aBagInfo.GetNoEmptyCellCount();
                if (m_uiLabelNumberAndCount != null)
                {
                    m_uiLabelNumberAndCount.text = string.Format("[{0}]", realCount);
                }

                int modValue = count % 5;
                if (modValue > 0)
                {
                    int dChangeValue = 5 - modValue;
                    count += dChangeValue;
                }

                if (count < 20)
                {
                    count = 20;
                }
            }
            else
            {
                if (m_uiLabelNumberAndCount != null)
                {
                    // With a fixed size the list length is BagSize and the label shows occupied
                    // cells over the real size, for example "[7/20]".
                    m_uiLabelNumberAndCount.text = string.Format("[{0}/{1}]", aBagInfo.GetNoEmptyCellCount(), realCount);
                }
            }
            return count;
        }

        /// <summary>
        /// 设置物品
        /// </summary>
        private void SetupItems()
        {
            // Used after a tab change: resizes the list, fully refreshes it and clears the bag's
            // BRefreshCount flag because the count is now current.
            if (m_bagLogic.ItemLogic == null)
            {
                return;
            }

            if (m_aListControl == null)
            {
                return;
            }

            // The bag is looked up by LastType, so ChangeTab must store the new tab before calling
            // this.
            var aBag = m_bagLogic.ItemLogic.GetBagByType((int)m_bagLogic.LastType);
            if (aBag != null && aBag.Cells != null)
            {
                int count = GetBagCountAndSetCountTxt(aBag); 
                if (m_aListControl != null)
                {
                    m_aListControl.RefreshCellCount(count, true, true);
                    m_aListControl.Refresh(true);
                    aBag.BRefreshCount = false;
                }
            }
        }

        /// <summary>
        /// 设置背包格子
        /// </summary>
        /// <param name="nIndex">格子Id</param>
        /// <returns>背包GameObject</returns>
        private GameObject OnSetupCell(int nIndex)
        {
            // Reuses a pooled object from the list's CellQueue before instantiating a new one
            // under the list transform.
            GameObject go = null;
            if (m_aListControl != null && m_aListControl.CellQueue.Count > 0)
            {
                go = m_aListControl.CellQueue.Dequeue();
            }

            if (go == null)
            {
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/BackpackWindow_itemModel.prefab", m_aListControl.transform);
            }


            if (go != null)
            {
                UiItemCommonPanel aBody = go.GetComponent<UiItemCommonPanel>();
                // An object without the cell component is removed and null is returned to the
                // list.
                if (aBody == null)
                {
                    UiLogic.RemovePanel(go);
                    return null;
                }
                var aBag = m_bagLogic.ItemLogic.GetBagByType((int)m_bagLogic.LastType);
                aBody.UiLogic = UiLogic;
                aBody.Init();

                // Indexes past Cells, such as the padding added by the rounded count, get a null
                // cell; the fourth flag is true when nIndex + ExtraGradeCount >= BagSize, so with
                // BagSize 20 and ExtraGradeCount 5 indexes 15 to 19 get true.
                aBody.Setup(aBag.Cells.Count > nIndex ? aBag.Cells[nIndex] : null, m_nLastIdx == nIndex, true, false, (nIndex + aBag.ExtraGradeCount >= aBag.BagSize));
                aBody.nIndex = nIndex;
                // Set on every setup because pooled objects may come from a previous use.
                aBody.EventOnSelected = OnSelectedlItem;               
            }
            return go;
        }

        //选中一格物品: 记下选中位置, 刷新格子的选中状态, 打开道具详情
        private void OnSelectedlItem(UiItemCommonPanel panel)
        {
            m_nLastIdx = panel.nIndex;
            if (m_aListControl != null)
            {
                // The redraw is needed because each cell's selected look is m_nLastIdx == nIndex,
                // so the old cell loses the highlight and the new one gains it.
                m_aListControl.Refresh(false);
            }
            // An empty or padding cell gives null here, so it is selected without opening details.
            CItemBaseInfo aInfo = GetLastSelectItem();
            if (aInfo != null)
            {
                OpenItemDetial(aInfo);
            }
        }

        //设置每格物品
        private void OnUpdateOneCell(UiItemCommonPanel panel)
        {
            var aBag = m_bagLogic.ItemLogic.GetBagByType((int)m_bagLogic.LastType);
            // Same arguments as OnSetupCell except that the last flag is always false.
            panel.Setup(aBag.Cells.Count > panel.nIndex ? aBag.Cells[panel.nIndex] : null, m_nLastIdx == panel.nIndex, true, false, false);
        }
        /// <summary>
        /// 装备属性详情
        /// </summary>
        /// <param name="bShow"></param>
        /// <param name="aInfo"></param>
        private void OnLongPressProp(bool bShow, CEquipItemPropInfo aInfo)
        {
            // Properties missing from PropertyData are ignored both for show and for hide.
            if (AData<PropertyData>.Dict.ContainsKey(aInfo.nPropId))
            {
                if (bShow)
                {
                    // The description is placed at UICamera.lastWorldPosition, the position of the
                    // last UI input.
                    m_bagLogic.MoudlePlay.LogicUi.ShowRoleInfoAttrDesc(AData<PropertyData>.Dict[aInfo.nPropId], UICamera.lastWorldPosition);
                }
                else
                {
                    m_bagLogic.MoudlePlay.LogicUi.HideRoleInfoAttrDesc();
                }
            }
        }
        #endregion     

        /// <summary>
        /// 获取当前选中的index
        /// </summary>
        public int LastIdx { get { return m_nLastIdx; } }

        /// <summary>
        /// 获取当前选中的item，如果没有则返回null
        /// </summary>
        /// <returns>当前选中的item</returns>
        private CItemBaseInfo GetLastSelectItem()
        {
            var aBag = m_bagLogic.ItemLogic.GetBagByType((int)m_bagLogic.LastType);
            // Returns null for -1 or an index past Cells, and the cell's Meta, which may itself be
            // null, for an empty cell.
            if (m_nLastIdx >= 0 && aBag.Cells != null && aBag.Cells.Count > m_nLastIdx && aBag.Cells[m_nLastIdx] != null)
            {
                return aBag.Cells[m_nLastIdx].Meta;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 打开道具详情界面
        /// </summary>
        /// <param name="aItemInfo">道具对象</param>
        private void OpenItemDetial(CItemBaseInfo aItemInfo)
        {
            if (m_bagLogic != null)
            {
                // Does nothing while m_bagLogic is null.
                m_bagLogic.OpenDetialDialog(aItemInfo);
            }
        }
        //刷新背包物品
        private void UpdateBag()
        {
            bool m_bFlag = false;
            CItemBaseInfo aInfo = GetLastSelectItem();
            // A selection that vanished or whose count dropped to 0 moves to the first occupied
            // cell, or to -1 when the bag is empty.
            if (aInfo == null || aInfo.nCount == 0)
            {
                m_bFlag = true;
            }  
            if(m_bFlag)
            {
                ShowFirstNoBlackItem();  
            }     
            var aBag = m_bagLogic.ItemLogic.GetBagByType((int)m_bagLogic.LastType);
            // The cell count is recomputed only when the bag has flagged a count change.
            // A null bag or a bag without cells skips the count refresh.
            if (aBag != null && aBag.BRefreshCount && aBag.Cells != null)
            {
                int count = GetBagCountAndSetCountTxt(aBag);
                if (m_aListControl != null)
                {
                    m_aListControl.RefreshCellCount(count, true, true);
                    aBag.BRefreshCount = false; 
                }
            }
            // The redraw happens on every call, whether or not the count changed.
            m_aListControl.Refresh(false);  
        }
        /// <summary>
        /// 背包发生变动刷新界限
        /// </summary>
        /// <param name="aBag">背包信息</param>
        /// <param name="eUpdateType">背包变动类型</param>
        private void OnBagInfoUpdate(CBagInfo aBag, E_BagUpdateType eUpdateType)
        {
            // Config updates and updates arriving without logic are ignored, except that a Delete
            // with a null bag still refreshes the current tab.
            if (m_bagLogic == null || aBag == null || eUpdateType == E_BagUpdateType.Config)
            {
                if(aBag == null && eUpdateType == E_BagUpdateType.Delete)
                {
                    UpdateBag();
                }
                return;
            }
            // Updates for any bag other than the shown tab's are dropped.
            if (aBag.BagType != (int)m_bagLogic.LastType)
            {
                return;
            }
            UpdateBag();
            // Called again so the count label is rewritten even when UpdateBag did not resize the
            // list; the returned count is discarded.
            GetBagCountAndSetCountTxt(aBag);
        }

        private void OnNormalItemCDTimeUpdate()
        {
            // Cooldowns are shown only on the normal items tab, so other tabs skip the redraw.
            if (m_bagLogic.LastType == E_BagType.NormalItems)
            {
                m_aListControl.Refresh(false);
            }
        }
        #region BtnDesc
        /// <summary>
        /// 获取按钮描述列表
        /// </summary>
        /// <param name="ltType">按钮类型列表</param>
        /// <returns>按钮描述列表</returns>
        public BtnDesc[] GetLtBtnDesc(params E_BtnType[] ltType)
        {
            // Produces one entry per requested type in the same order; unsupported types leave
            // null entries, and no types give an empty array.
            BtnDesc[] ltBtnDesc = new BtnDesc[ltType.Length];

            BtnDesc aBtnDesc = null;

            for (int i = 0; i < ltType.Length; i++)
            {
                aBtnDesc = CreateBtnDesc(ltType[i]);
                ltBtnDesc[i] = aBtnDesc;
            }
            return ltBtnDesc;
        }

        /// <summary>
        /// 根据按钮类型获取btn描述
        /// </summary>
        /// <param name="type">按钮类型</param>
        /// <returns>btn描述</returns>
        private BtnDesc CreateBtnDesc(E_BtnType type)
        {
            // Handlers for the created descriptions act on the currently selected cell through
            // GetLastSelectItem, except Buy, which has no handler.
            switch (type)
            {
                case E_BtnType.Appraisal:
                    {
                        return new BtnDesc(CTools.GetTextByStrID(90094687), OnClickCheckup, type, false);
                    }
                case E_BtnType.Acquire:
                    {
                        return new BtnDesc(CTools.GetTextByStrID(90094688), OnClickGet, type, false);
                    }
                case E_BtnType.Equip:
                    {
                        return new BtnDesc(CTools.GetTextByStrID(90094689), OnClickEquip, type, false);
                    }
                case E_BtnType.Strengthen:
                    {
                        return new BtnDesc(CTools.GetTextByStrID(90094691), OnClickStrengthen, type, false);
                    }
                case E_BtnType.Buy:
                    {
                        return new BtnDesc(CTools.GetTextByStrID(90094692), null, type, false);
                    }
                case E_BtnType.Use:
                    {
                        return new BtnDesc(CTools.GetTextByStrID(90094693), OnClickUse, type, false);
                    }
                case E_BtnType.GiftSend:
                    {
                        return new BtnDesc(CTools.GetTextByStrID(90161589), OnClickGiftSend, type, false);
                    }

                default:
                    return null;
            }
        }
        #endregion
        /// <summary>
        /// 设置背包物品列表
        /// </summary>
        /// <param name="eType">类型</param>
        public void ChangeTab(E_BagType eType)
        {
            // The whole body is skipped when the tab is unchanged, so clicking the open tab again
            // does nothing; Init clears LastType so its first call always passes.
            if (m_bagLogic.LastType != eType)
            {
                if (m_uiScrollViewItems != null)
                {
                    m_uiScrollViewItems.ResetPosition();
                }
                // Button visibility is managed only when the all-appraisal button is assigned; the
                // quick-use button is hidden first and shown again only for NormalItems.
                if (m_uiAllAppraisalBtn != null)
                {
                    if(m_uiQuickToUseBtn != null)
                    {
                        m_uiQuickToUseBtn.gameObject.SetActive(false);
                    }
                    
                    // The currency tab hides the appraisal, tidy and quick-sell buttons together.
                    if(eType == E_BagType.Currency)
                    {
                        ToolsForUI.FastSetActive(m_uiAllAppraisalBtn, false);

                        if (m_uiTidyBtn != null)
                        {
                            m_uiTidyBtn.gameObject.SetActive(false);
                        }
                        if (m_uiQuickSellBtn != null)
                        {
                            m_uiQuickSellBtn.gameObject.SetActive(false);
                        }                     
                    }
                    else
                    {
                        // Shown for every bag tab here, then hidden again just below for
                        // NormalItems.
                        m_uiAllAppraisalBtn.gameObject.SetActive(true);
                        if (m_uiTidyBtn != null)
                        {
                            m_uiTidyBtn.gameObject.SetActive(true);
                        }
                        if (m_uiQuickSellBtn != null)
                        {
                            m_uiQuickSellBtn.gameObject.SetActive(true);
                        }                 
                        if (eType == E_BagType.Weapons)
                        {
                            m_uiAllAppraisalBtn.isEnabled = true;
                            if (m_uiLabelAllAppraisal != null)
                            {
                                m_uiLabelAllAppraisal.text = CTools.GetTextByStrID(90094723);
                            }
                            if (m_uiQuickSellBtn != null)
                            {
                                m_uiQuickSellBtn.isEnabled = true;
                            }
                            if (m_uiQuickSellLabel != null)
                            {
                                m_uiQuickSellLabel.text = CTools.GetTextByStrID(90094725);
                            }
                        }
                        else if(eType == E_BagType.NormalItems)
                        {
                            m_uiAllAppraisalBtn.gameObject.SetActive(false);
                            if (m_uiQuickToUseBtn != null)
                            {
                                m_uiQuickToUseBtn.gameObject.SetActive(true);
                            }
                            if (m_uiQuickSellBtn != null)
                            {
                                m_uiQuickSellBtn.isEnabled = true;
                            }
                            if (m_uiQuickSellLabel != null)
                            {
                                m_uiQuickSellLabel.text = CTools.GetTextByStrID(90094725);
                            }
                        }
                        else
                        {
                            // Armors, Ornaments and any other type keep the buttons visible but
                            // disabled, with different labels.
                            m_uiAllAppraisalBtn.isEnabled = false;
                            if (m_uiLabelAllAppraisal != null)
                            {
                                m_uiLabelAllAppraisal.text = CTools.GetTextByStrID(90094724);
                            }
                            if (m_uiQuickSellBtn != null)
                            {
                                m_uiQuickSellBtn.isEnabled = false;
                            }
                            if (m_uiQuickSellLabel != null)
                            {
                                m_uiQuickSellLabel.text = CTools.GetTextByStrID(90094726);
                            }
                        }
                    }
                }
        
                // LastType must be stored before ShowFirstNoBlackItem and SetupItems, because both
                // look up the bag by LastType; the resort request is issued before the list is
                // built.
                m_bagLogic.LastType = eType;
                ShowFirstNoBlackItem();
                m_bagLogic.ResortItems(eType, false);
                SetupItems();
            }
        }

        /// <summary>
        /// 设置负重文本是否显示
        /// </summary>
        private void SetWeightCountLabelActive(bool bActive)
        {
            if (m_uiWeightCountLabel != null)
            {
                // Toggles the label's own object, not the parent object that Init hides.
                m_uiWeightCountLabel.gameObject.SetActive(bActive);
            }
        }

        /// <summary>
        /// 设置背包界面是否显示
        /// </summary>
        /// <param name="bActive">是否显示</param>
        private void SetBagPanelActive(bool bActive)
        {
            if (m_uiScrollViewItems != null)
            {
                // The item list and the currency panel are mutually exclusive: whichever is shown,
                // the other is hidden.
                m_uiScrollViewItems.transform.parent.gameObject.SetActive(bActive);
                // The count label is switched back on whenever it was left off, whichever way the
                // panel is toggled.
                if (m_uiLabelNumberAndCount != null && !m_uiLabelNumberAndCount.gameObject.activeSelf)
                {
                    m_uiLabelNumberAndCount.gameObject.SetActive(true);
                }
            }
            if (m_uiBagCurrency != null)
            {
                m_uiBagCurrency.gameObject.SetActive(!bActive);
            }
        }

        #region 主面板按钮事件
        /// <summary>
        /// 点击普通道具Tab后的相应事件
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickNormalItems()
        {
            // Normal items hide the weight label and skip the GetBagType call the other bag tabs
            // make.
            SetBagPanelActive(true);
            SetWeightCountLabelActive(false);
            ChangeTab(E_BagType.NormalItems);
        }

        /// <summary>
        /// 点击护具Tab后的相应事件
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickArmors()
        {
            SetBagPanelActive(true);
            SetWeightCountLabelActive(false);
            ChangeTab(E_BagType.Armors);
            // GetBagType runs after ChangeTab has already stored the new type.
            m_bagLogic.GetBagType(E_BagType.Armors);
        }

        /// <summary>
        /// 点击饰品Tab后的相应事件
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickOrnaments()
        {
            SetBagPanelActive(true);
            SetWeightCountLabelActive(false);
            ChangeTab(E_BagType.Ornaments);
            m_bagLogic.GetBagType(E_BagType.Ornaments);
        }

        /// <summary>
        /// 点击武器Tab后的相应事件
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickWeapons()
        {
            SetBagPanelActive(true);
            // Weapons is the only tab that shows the weight label.
            SetWeightCountLabelActive(true);
            ChangeTab(E_BagType.Weapons);
            m_bagLogic.GetBagType(E_BagType.Weapons);
        }

        /// <summary>
        /// 点击货币Tab后相应的事件
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickCurrency()
        {
            // ChangeTab is not called, so LastType keeps the previous bag tab and bag events keep
            // refreshing that hidden list.
            SetBagPanelActive(false);
            SetWeightCountLabelActive(false);
            if (m_uiBagCurrency != null)
            {
                m_uiBagCurrency.Refresh();
            }
        }
        #endregion
        /// <summary>
        /// 点击使用道具箱子的相应事件
        /// </summary>
        /// <param name="obj">point</param>
        [BomberUiMethodEditor]
        public void OnClickUse(object obj)
        {
            // 再判断物品类型
            var aItem = GetLastSelectItem();

            // Only normal items can be used from here, one at a time.
            if (m_bagLogic != null && aItem != null && aItem is CNormalItemInfo)
            {
                m_bagLogic.UseItem((CNormalItemInfo)aItem,1);
            }
        }

        /// <summary>
        /// 点击出售道具的相应事件，需要跳转批量出售界面
        /// </summary>
        /// <param name="obj">point</param>
        [BomberUiMethodEditor]
        public void OnClickSell(object obj)
        {
            if (m_bagLogic != null)
            {
                // Selling is blocked with a notice while on the battle server; otherwise the bulk
                // sale screen opens.
                if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
                {
                   CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                    return;
                }
                OnClickBulkSale();
            }
        }
        /// <summary>
        /// 批量出售按钮
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickBulkSale()
        {
            if (m_bagLogic != null)
            {
                // Opens the bulk sale screen directly, without the battle server check done by
                // OnClickSell.
                m_bagLogic.MoudlePlay.OpenUiForType(E_UIForType.E_UIForTypeBagBulkSale);
            }
        }


        /// <summary>
        /// 快捷整理到背包
        /// </summary>
        /// <param name="obj"></param>
        [BomberUiMethodEditor]
        public void OnClickResort(object obj)
        {
            if (m_bagLogic != null)
            {
                // Resorts the current tab, passing true where ChangeTab passes false.
                m_bagLogic.ResortItems(m_bagLogic.LastType, true);
            }
        }

        /// <summary>
        /// 点击显示道具详情
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickDetial()
        {
            // Clearing nClickIndex keeps a later ShowEffect from playing the appraisal effect.
            nClickIndex = 0;
            CItemBaseInfo aInfo = GetLastSelectItem();
            if (m_bagLogic != null && aInfo != null)
            {
                m_bagLogic.OpenDetialDialog(aInfo);
            }
        }

        /// <summary>
        ///  点击鉴定的按钮
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickCheckup(object obj)
        {
            // nClickIndex becomes 1 only for equipment; antiques and other items leave it at 0.
            nClickIndex = 0;

            if (m_bagLogic != null)
            {
                var aItemInfo = GetLastSelectItem();

                if (aItemInfo != null && aItemInfo is CEquipItemInfo)
                {
                    nClickIndex = 1;
                    CEquipItemInfo aEquipInfo = (CEquipItemInfo)aItemInfo;
                    // After Create, a non-zero m_itemId in the first m_ltAppraisalData entry opens
                    // the appraisal window; a zero one appraises the item directly.
                    m_bagLogic.Create(aEquipInfo);                   
                    if (m_bagLogic.m_ltAppraisalData[0].m_itemId != 0)
                    {
                        m_bagLogic.OpenWindow();
                    }
                    else
                    {
                        m_bagLogic.CheckupItem(aEquipInfo);
                    }
                }
                else if(aItemInfo != null && aItemInfo is CAntiqueItemInfo)
                {
                    // Antiques open the collection stone screen instead of being appraised here.
                    m_bagLogic.MoudlePlay.OpenUiForType(E_UIForType.E_UIForTypeCollectionStone);
                }
            }
        }

        /// <summary>
        /// 点击装备按钮后，将背包中的item与主角装备部位的item交换，暂不做装备的确认界面
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickEquip(object obj)
        {
            if (m_bagLogic != null)
            {
                CItemBaseInfo aItemInfo = GetLastSelectItem();
                if (aItemInfo != null && aItemInfo is CEquipItemInfo)
                {
                    CEquipItemInfo aInfo = (CEquipItemInfo)aItemInfo;
                    if(aInfo != null)
                    {
                        // Equipment is equipped only when the role's level meets level_limited and
                        // the item is authenticated; each failed check shows its own notice and
                        // stops.
                        if (aInfo.aModelData.level_limited > m_bagLogic.MoudlePlay.RoleInfo.RoleLevel)
                        {
                            m_bagLogic.MoudlePlay.ShowNotice(90091162);
                            return;
                        }
                        if(aInfo.eAuthenticateType != AuthenticateType.EAuthenticateType_Authenticated)
                        {
                            m_bagLogic.MoudlePlay.ShowNotice(90091239);
                            return;
                        }
                        m_bagLogic.EquipItem(aInfo);
                    }
                }
                else if (aItemInfo != null && aItemInfo is CMountPartItemInfo)
                {
                    // Mount parts are equipped without the level and authentication checks.
                    m_bagLogic.EquipItem(aItemInfo as CMountPartItemInfo);
                }
            }
        }

        /// <summary>
        /// 鉴定全部
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickCheckupAll()
        {
            if (m_bagLogic != null)
            {
                // Appraises everything in the current tab's bag.
                m_bagLogic.CheckupAll(m_bagLogic.LastType);
            }
        }
        [BomberUiMethodEditor]
        public void OnClickClose()
        {
            if (m_bagLogic != null)
            {
                // Closing goes through the logic rather than this panel.
                m_bagLogic.Close();
            }
        }

        /// <summary>
        /// 点击获取的响应
        /// </summary>
        /// <param name="obj">obj</param>
        [BomberUiMethodEditor]
        public void OnClickGet(object obj)
        {
            // Uses m_aItemData, not the selected cell, and opens the source window at this panel's
            // local position with a count of 1.
            if (m_bagLogic != null && m_aItemData != null)
            {
                m_bagLogic.MoudlePlay.UiQuickItemOriginLogic.OpenByItemId(this.transform.localPosition, m_aItemData.iId,1);
            }
        }
        /// <summary>
        /// 点击强化或者研磨，判断条件服务端做了，不用担心跳转到错误界面
        /// </summary>
        /// <param name="obj">传进来的obj为CEquipItemInfo</param>
        public void OnClickStrengthen(object obj)
        {
            if (m_bagLogic != null)
            {
                CItemBaseInfo aItemInfo = GetLastSelectItem();
                // Non-equipment selections and empty selections are ignored.
                if (aItemInfo is CEquipItemInfo)
                {
                    m_bagLogic.StrengthenEquipItem((CEquipItemInfo)aItemInfo);
                }
            }
        }
        /// <summary>
        /// 点击赠送
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickGiftSend(object obj)
        {
            if (m_bagLogic != null)
            {
                CItemBaseInfo aItemInfo = GetLastSelectItem();
                // Sends the model id of the selected cell's item.
                m_bagLogic.MoudlePlay.GiftLogic.OpenGiftSendLogic(aItemInfo.nModelId);
            }
        }
        /// <summary>
        /// 点击合成
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickCombine()
        {
            if (m_bagLogic != null)
            {
                // Passes m_aItemData rather than the selected cell's item.
                m_bagLogic.OpenCombine(m_aItemData);
            }
        }

        private void OnClickAllAppraisalBtn(GameObject go)
        {
            if (m_bagLogic != null)
            {
                // Blocked with the same notice as selling while on the battle server.
                if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                    return;
                }
                if(m_IsShowAppWindow)
                {
                    m_bagLogic.AllAppraisaTisp();
                }
                else
                {
                    m_bagLogic.AllAppraisaWindow();
                }
            }
        }

        private void OnClickQuickToUseBtn(GameObject go)
        {
            // Opens the add-currency window with 0 as its argument.
            m_bagLogic.OpenAddCurrencyWindow(0);
        }

        //鉴定完商品刷新物品品质
        private void RefreshAppraisalResult()
        {
            // Redraws only while an item panel is held; otherwise the appraisal result leaves the
            // list as it is.
            if(m_uiItemCommomPanel == null)
            {
                return;
            }

            UpdateBag();
        }
    }
}
