/*
 * Drives the Lianhua screen for one equipment piece: it lists its rebuilt properties, lets the
 * player lock some, shows the base and lock costs, and sends the rebuild request. Setup builds
 * m_ltProp from the equipment's ltPropReBuild, padded to the slot count in its BaGuaPaiData row.
 * It restores locks from a list of property ids, creates one row panel per entry and shows either
 * the unlock hint or the cost area. Row lock clicks return to OnClickLock, which toggles the
 * shared prop objects and recomputes the lock cost. SetupLockCost also runs on coin-change events
 * and keeps bLockCostIsEnough current for OnClickXilian. Init subscribes to the coin event and
 * Release unsubscribes, so the two must be paired.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiEightDiagramLianhuaPanel : NGUIPanelBase
    {
        [SerializeField]
        [HeaderAttribute("炼化消耗Table")]
        public UITable m_CostsTable;

        [SerializeField]
        [TooltipAttribute("属性列表")]
        public UITable m_PropTable;

        [SerializeField]
        [TooltipAttribute("锁定消耗Icon")]
        public UISprite m_LockCostIcon;

        [SerializeField]
        [TooltipAttribute("锁定消耗")]
        public UILabel m_LockCostsLabel;

        [SerializeField]
        [TooltipAttribute("炼化按钮")]
        public GameObject m_LianhuaBtn;

        [SerializeField]
        [Header("炼化消耗根节点（包含锁定消耗）")]
        public GameObject m_CostRoot;

        [SerializeField]
        [Header("未解锁根节点")]
        public GameObject m_NoUnlockRoot;

        [SerializeField]
        [TooltipAttribute("解锁等级提示")]
        public UILabel m_UnlockLevelDesc;

        /// <summary>
        /// Row panels created from m_ltProp.Count in Setup, so index i here shows m_ltProp[i].
        /// </summary>
        private List<UiEightDiagramLianhuaPropertyPanel> m_ltPropertys;
        private List<UiCommonSmallItemPanel> m_ltCosts;
        private UiEightDiagramMainLogic m_iLogic;
        private CEightDiagramEquipInfo m_aCurXilianEquipInfo;
        /// <summary>
        /// Config row looked up through aModelData.para4; if the lookup fails it is null, and then
        /// the base-cost check passes and the lock cost counts as zero.
        /// </summary>
        private BaGuaPaiData m_aBaGuaPaiData;
        /// <summary>
        /// Written only by SetupLockCost and read by OnClickXilian; it is false until SetupLockCost
        /// first runs.
        /// </summary>
        bool bLockCostIsEnough = false;
        /// <summary>
        /// One entry per slot in nLianhuaActiveConfig; row panels hold these same objects, so lock
        /// changes made through a row show up here.
        /// </summary>
        List<CEightDiagramLianhuaProp> m_ltProp;

        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiEightDiagramMainLogic;
            }
            ToolsForUI.AddClickEvent(m_LianhuaBtn, OnClickXilian);
            // Subscribed on every Init and removed in Release; a second Init without a Release
            // would subscribe twice.
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += OnCoinChange;
        }

        private void OnClickXilian(GameObject go)
        {
            // Both the base consume items and the lock cost must be covered; otherwise only a
            // notice is shown and nothing is sent.
            if (!JudgeXilianNeedGoodsIsEnough() || !bLockCostIsEnough)
            {
                m_iLogic.MoudlePlay.ShowNotice(90200761);
                return;
            }
            bool bConfirm = false;
            List<int> lockPropId = new List<int>();
            if (m_ltProp != null)
            {
                for (int i = 0; i < m_ltProp.Count; ++i)
                {
                    // One pass does two things: it flags any unlocked property of quality 6 or
                    // higher for a confirmation prompt, and it collects the ids of locked
                    // properties for the request.
                    if (m_ltProp[i].LianhuaPropQuality >= 6 && !m_ltProp[i].Lock)
                    {
                        bConfirm = true;
                    }
                    if (m_ltProp[i].Lock)
                    {
                        lockPropId.Add(m_ltProp[i].LianhuaPropId);
                    }
                }
            }
            if (bConfirm)
            {
                // The lambda captures the lock list built at click time, so that list is what gets
                // sent if the player confirms.
                CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90200762), () => { CheckXiLianAlreadyEquip(lockPropId); }, string.Empty);
            }
            else
            {
                CheckXiLianAlreadyEquip(lockPropId);
            }
        }

        /// <summary>
        /// Sends nothing without both a current equipment and its config. The last argument is
        /// nBaGuaPanId only when the equipment's strUid matches the one in the currently selected
        /// position; otherwise it is 0.
        /// </summary>
        private void CheckXiLianAlreadyEquip(List<int> lockPropId)
        {
            if (m_aCurXilianEquipInfo != null && m_aBaGuaPaiData != null)
            {
                if (m_iLogic.CurSelectEightDiagramPosInfo.EDEquipInfo != null &&
                    m_iLogic.CurSelectEightDiagramPosInfo.EDEquipInfo.strUid == m_aCurXilianEquipInfo.strUid)
                {
                    m_iLogic.MoudlePlay.LogicEightDiagram
                        .SendCRebuildEightDiagramEquipMsg2494(m_aCurXilianEquipInfo.strUid, lockPropId, m_aBaGuaPaiData.nBaGuaPanId);
                }
                else
                {
                    m_iLogic.MoudlePlay.LogicEightDiagram
                        .SendCRebuildEightDiagramEquipMsg2494(m_aCurXilianEquipInfo.strUid, lockPropId, 0);
                }
            }
        }

        /// <summary>
        /// Rebuilds all state for aInfo; lockPropId re-marks locks by property id. For example,
        /// with 4 config slots and 2 rebuilt properties, entries 0 and 1 copy the equipment's
        /// properties with OpenLevel 0, and entries 2 and 3 are empty with OpenLevel taken from
        /// config slots 2 and 3.
        /// </summary>
        public void Setup(CEightDiagramEquipInfo aInfo, bool isXilianSucceed,List<int> lockPropId)
        {
            m_aCurXilianEquipInfo = aInfo;
            if (AData<BaGuaPaiData>.Dict.TryGetValue(aInfo.aModelData.para4, out m_aBaGuaPaiData) && aInfo != null)
            {
                if (m_ltProp == null)
                {
                    m_ltProp = new List<CEightDiagramLianhuaProp>();
                }
                m_ltProp.Clear();
                for (int i = 0; i < m_aBaGuaPaiData.nLianhuaActiveConfig.Length; i++)
                {
                    CEightDiagramLianhuaProp lianhuaProp = new CEightDiagramLianhuaProp();
                    if (i < aInfo.ltPropReBuild.Count)
                    {
                        lianhuaProp.LianhuaPropId = aInfo.ltPropReBuild[i].nPropId;
                        // The float value is truncated by the cast, for example 12.9 becomes 12.
                        lianhuaProp.PropValue = (int)aInfo.ltPropReBuild[i].fPropValue;
                        lianhuaProp.Lock = false;
                        lianhuaProp.OpenLevel = 0;
                        lianhuaProp.LianhuaPropQuality = aInfo.ltPropReBuild[i].nPropQuility;
                    }
                    else
                    {
                        lianhuaProp.LianhuaPropId = 0;
                        lianhuaProp.PropValue = 0;
                        lianhuaProp.Lock = false;
                        // A positive OpenLevel makes the row show its unlock level instead of a
                        // property, and makes it unclickable.
                        lianhuaProp.OpenLevel = m_aBaGuaPaiData.nLianhuaActiveConfig[i];
                        lianhuaProp.LianhuaPropQuality = 0;
                    }
                    m_ltProp.Add(lianhuaProp);
                }
                // Each lock id marks only the first entry with that id, because of the break, and
                // ids found in no entry are ignored.
                for (int i = 0; i < lockPropId.Count; i++)
                {
                    for (int j = 0; j < m_ltProp.Count; j++)
                    {
                        if (lockPropId[i] == m_ltProp[j].LianhuaPropId)
                        {
                            m_ltProp[j].Lock = true;
                            break;
                        }
                    }
                }

                if (m_PropTable != null)
                {
                    // Old rows are cleared before new ones are added, so calling Setup again does
                    // not pile up rows.
                    ToolsForUI.ClearPanelList(ref m_ltPropertys, m_iLogic);
                    ToolsForUI.AddPanelList(ref m_ltPropertys, m_iLogic, m_ltProp.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiMainWindow_XiLianModel.prefab", m_PropTable.transform,
                        (UiEightDiagramLianhuaPropertyPanel item, int idx) =>
                        {
                            item.UiLogic = m_iLogic;
                            item.Init();
                            // A row accepts lock clicks only if its slot is open and the
                            // equipment's StrengthenLevel has reached nOpenSuccinctGrade. For
                            // example, with a grade of 10 and a level of 8, no row is clickable.
                            bool bCanClick = m_ltProp[idx].OpenLevel <= 0 && !(m_aBaGuaPaiData.nOpenSuccinctGrade > aInfo.StrengthenLevel);
                            item.SetData(m_ltProp[idx], OnClickLock, bCanClick);
                        });
                    m_PropTable.Reposition();
                }
                // The same grade check chooses between the unlock hint and the cost area, so costs
                // are shown only when rebuilding is available.
                if (m_aBaGuaPaiData.nOpenSuccinctGrade > aInfo.StrengthenLevel)
                {
                    CommonDesigner.SetObjectVisable(m_NoUnlockRoot, true);
                    CommonDesigner.SetObjectVisable(m_CostRoot, false);
                    if (m_UnlockLevelDesc)
                    {
                        m_UnlockLevelDesc.text = CTools.GetTextByStrID(90200763, m_aBaGuaPaiData.nOpenSuccinctGrade);
                    }
                    
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_NoUnlockRoot, false);
                    CommonDesigner.SetObjectVisable(m_CostRoot, true);
                    // The cost items are cleared and rebuilt only when the config lists at least
                    // one consume item.
                    if (m_CostsTable != null && m_aBaGuaPaiData.LianhuaComsume != null && m_aBaGuaPaiData.LianhuaComsume.Length > 0)
                    {
                        ToolsForUI.ClearPanelList(ref m_ltCosts, m_iLogic);
                        ToolsForUI.AddPanelList(ref m_ltCosts, m_iLogic, m_aBaGuaPaiData.LianhuaComsume.Length,
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", m_CostsTable.transform,
                            (UiCommonSmallItemPanel item, int idx) =>
                            {
                                item.UiLogic = UiLogic;
                                item.Init();
                                // Cost items are made clickable, and the click opens at the WinTop
                                // window level.
                                item.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.WinTop);
                                ItemBaseData dataTmp;
                                // If the item id is not in ItemBaseData, that cost slot gets no
                                // data.
                                if (AData<ItemBaseData>.Dict.TryGetValue(m_aBaGuaPaiData.LianhuaComsume[idx].nItemDataID, out dataTmp))
                                {
                                    item.SetItemData(dataTmp, m_aBaGuaPaiData.LianhuaComsume[idx].nNumber);
                                }
                            });
                        m_CostsTable.Reposition();
                    }
                }
   
                // Plays the rebuild effect on every unlocked row after a successful rebuild;
                // quality 6 or higher gets the stronger effect, and locked rows are skipped.
                if (isXilianSucceed)
                {
                    if (m_ltPropertys != null)
                    {
                        for (int j = 0; j < m_ltPropertys.Count; j++)
                        {
                            bool bMaxEffect = false;
                            if (m_ltPropertys[j].m_aLianhuaProp.Lock)
                            {
                                continue;
                            }
                            E_Quality eq = (E_Quality)m_ltPropertys[j].m_aLianhuaProp.LianhuaPropQuality;
                            if ((int)eq >= 6)
                            {
                                bMaxEffect = true;
                            }
                            m_ltPropertys[j].XiLianEffect(bMaxEffect);
                        }
                    }
                 
                }
            }
            // Runs even when the config lookup failed, so the lock cost label and flag are always
            // refreshed.
            SetupLockCost();
        }

        /// <summary>
        /// Unlocking is always allowed. Locking is allowed only if at least one open slot stays
        /// unlocked: with 4 open slots and 2 locked, 2+1&lt;4 allows it, but with 3 locked, 4&lt;4
        /// fails and a notice is shown.
        /// </summary>
        private void OnClickLock(CEightDiagramLianhuaProp lianhuaProp)
        {
            if (lianhuaProp.Lock)
            {
                SetPropLockStatus(lianhuaProp);
            }
            else
            {
                int num = 0;
                int lockNum = 0;
                if (m_ltProp != null)
                {
                    for (int i = 0; i < m_ltProp.Count; i++)
                    {
                        if (m_ltProp[i].OpenLevel <= 0)
                        {
                            num++;
                        }
                        if (m_ltProp[i].Lock)
                        {
                            lockNum++;
                        }
                    }
                }
                if (lockNum + 1 < num)
                {
                    SetPropLockStatus(lianhuaProp);
                }
                else
                {
                    m_iLogic.MoudlePlay.ShowNotice(90200764);
                    return;
                }
            }
        }

        /// <summary>
        /// Rows are matched by reference, so toggling Lock here changes the same object in m_ltProp
        /// that SetupLockCost and OnClickXilian read.
        /// </summary>
        private void SetPropLockStatus(CEightDiagramLianhuaProp lianhuaProp)
        {
            for (int i = 0; i < m_ltPropertys.Count; i++)
            {
                if (m_ltPropertys[i].m_aLianhuaProp == lianhuaProp)
                {
                    m_ltPropertys[i].m_aLianhuaProp.Lock = !m_ltPropertys[i].m_aLianhuaProp.Lock;
                    m_ltPropertys[i].Setlock();
                    break;
                }
            }
            SetupLockCost();
        }

        /// <summary>
        /// Any coin change recomputes the lock cost, whatever the coin type or values.
        /// </summary>
        void OnCoinChange(E_CoinType coinType, int lastValue, int newValue)
        {
            SetupLockCost();
        }

        /// <summary>
        /// Counts the locked entries and uses the first ItemNeed of LianhuaLockComsumeN for N
        /// locks, from 1 to 5. It compares the held count, ignoring bind, with the needed number,
        /// then sets bLockCostIsEnough and colors the label. Zero locks, no config, or counts above
        /// 5 give no cost item; that counts as enough and the label shows 0.
        /// </summary>
        void SetupLockCost()
        {
            int lockCount = 0;
            if (m_ltProp != null)
            {               
                for (int i = 0; i < m_ltProp.Count; i++)
                {
                    if (m_ltProp[i].Lock)
                    {
                        lockCount++;
                    }
                }
            }
            ItemNeed costItem = null;
            switch (m_aBaGuaPaiData != null ? lockCount : 0)
            {
                case 0:
                    costItem = null;
                    break;
                case 1:
                    costItem = m_aBaGuaPaiData.LianhuaLockComsume1[0];
                    break;
                case 2:
                    costItem = m_aBaGuaPaiData.LianhuaLockComsume2[0];
                    break;
                case 3:
                    costItem = m_aBaGuaPaiData.LianhuaLockComsume3[0];
                    break;
                case 4:
                    costItem = m_aBaGuaPaiData.LianhuaLockComsume4[0];
                    break;
                case 5:
                    costItem = m_aBaGuaPaiData.LianhuaLockComsume5[0];
                    break;
                default:
                    break;
            }
            if (m_LockCostsLabel != null && costItem != null && CGameMaster.Instance.MoudlePlay.ItemLogic != null)
            {
                int nCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(costItem.nItemDataID, true);
                if (nCount >= costItem.nNumber)
                {
                    bLockCostIsEnough = true;
                    // The label shows the required number, not the held number; only the NGUI
                    // color tag differs between enough and short.
                    m_LockCostsLabel.text = string.Format("[4ace69]{0}[-]", costItem.nNumber);
                }
                else
                {
                    bLockCostIsEnough = false;
                    m_LockCostsLabel.text = string.Format("[fe4366]{0}[-]", costItem.nNumber);
                }
            }
            else
            {
                bLockCostIsEnough = true;
                if (m_LockCostsLabel != null)
                {
                    m_LockCostsLabel.text = string.Format("[4ace69]{0}[-]", 0);
                }
            }
        }

        /// <summary>
        /// True only when every base consume item is held in at least the required number, ignoring
        /// bind; it stops at the first shortfall. With no config or no consume list it returns
        /// true.
        /// </summary>
        public bool JudgeXilianNeedGoodsIsEnough()
        {
            if (m_aBaGuaPaiData != null)
            {
                ItemNeed[] xilianNeed = m_aBaGuaPaiData.LianhuaComsume;
                if (xilianNeed != null)
                {
                    for (int j = 0; j < xilianNeed.Length; j++)
                    {
                        int nHasCnt = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(xilianNeed[j].nItemDataID, true);
                        if (nHasCnt < xilianNeed[j].nNumber)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltPropertys, m_iLogic);
            // Row and cost panels are handed back through the same logic that created them before
            // the coin subscription is removed.
            ToolsForUI.ClearPanelList(ref m_ltCosts, m_iLogic);
            m_aCurXilianEquipInfo = null;
            bLockCostIsEnough = false;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= OnCoinChange;
            base.Release();
        }
    }
}
