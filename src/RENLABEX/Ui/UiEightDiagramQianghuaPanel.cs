/*
 * Strengthening page for one eight-diagram equipment item. Setup looks up the item's BaGuaPaiData
 * through its model data's para4 and shows level over max level. It rebuilds the main and
 * additional property rows as UiEightDiagramPropertyPanel items, then shows either the fully
 * strengthened root or the costs for the next level. After a successful strengthen, the rows
 * receive the old values from the logic's m_oldCurSelectEightDiagramEquipInfo, which lets them
 * animate the increase. The strengthen button first runs JudgeUpgradeNeedGoodsIsEnough and then
 * sends the strengthen message. Setup stores the item info and table data that the click handler
 * and the material check read, so Setup must run before a click can send anything.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 八卦盘强化页面
    /// </summary>
    public class UiEightDiagramQianghuaPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("强化等级")]
        UILabel m_QianghuaLevel;
        [SerializeField]
        [Tooltip("属性总ScrollView")]
        UIScrollView m_PropBigScrollView;
        [SerializeField]
        [Tooltip("属性总列表")]
        UITable m_PropBigTable;
        [SerializeField]
        [Tooltip("主属性列表")]
        UITable m_MainPropTable;
        [SerializeField]
        [Tooltip("附加属性列表")]
        UITable m_AddPropTable;

        [Header("强化未满")]
        [SerializeField]
        [Tooltip("强化未满的根节点")]
        GameObject m_UnFullRoot;
        [SerializeField]
        [Tooltip("强化消耗")]
        UITable m_CostsTable;
        [SerializeField]
        [Tooltip("强化按钮")]
        GameObject m_QianghuaBtn;

        [Header("强化已满")]
        [SerializeField]
        [Tooltip("强化满的根节点")]
        GameObject m_FullRoot;

        [Header("强化特效")]
        [SerializeField]
        UiEffectLoadPanel m_QianghuaEffect;

        List<UiEightDiagramPropertyPanel> m_ltBasePropertys;//主属性
        List<UiEightDiagramPropertyPanel> m_ltAddPropertys;//附加属性
        List<UiCommonSmallItemPanel> m_ltCosts;
        /// <summary>
        /// Set in Init by casting UiLogic; stays null if UiLogic was null at that time.
        /// </summary>
        UiEightDiagramMainLogic m_iLogic;
        /// <summary>
        /// Item last passed to Setup; the click handler and the material check read it, and Release
        /// clears it.
        /// </summary>
        CEightDiagramEquipInfo m_aNewQianghuaInfo;
        /// <summary>
        /// Filled by the TryGetValue in Setup, so a failed lookup overwrites the previous value
        /// with the dictionary's default.
        /// </summary>
        BaGuaPaiData m_aBaGuaPaiData; 
        public override void Init()
        {
            base.Init();
            
            if (UiLogic != null)
            {
                m_iLogic = (UiEightDiagramMainLogic)this.UiLogic;
            }

            ToolsForUI.AddClickEvent(m_QianghuaBtn, OnClickQianghua);
            CommonDesigner.SetObjectVisable(m_QianghuaEffect, false);
        }

        public void Setup(CEightDiagramEquipInfo aInfo,bool isQianghuaSucceed)
        {
            m_aNewQianghuaInfo = aInfo;
            // A failed lookup skips the whole display update, but the success effect below still
            // plays.
            if (BaGuaPaiData.Dict.TryGetValue(aInfo.aModelData.para4, out m_aBaGuaPaiData) && aInfo != null)
            {
                if(m_QianghuaLevel!=null)
                    m_QianghuaLevel.text = aInfo.StrengthenLevel +"/"+ m_aBaGuaPaiData.nMaxLevel;
                
                if (m_MainPropTable != null)
                {
                    // Rows are cleared and then recreated, one per base property, so the list
                    // length always matches ltPropBase.Count.
                    ToolsForUI.ClearPanelList(ref m_ltBasePropertys, m_iLogic);
                    ToolsForUI.AddPanelList(ref m_ltBasePropertys,
                        m_iLogic,
                        aInfo.ltPropBase.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiMainWindow_PropertyModel.prefab",
                        m_MainPropTable.transform,
                        (item, idx) =>
                        {
                            item.UiLogic = m_iLogic;
                            item.Init();

                            // The item count of 0 and the QianghuaAddProp type send every row down
                            // the old/new value path. The old value comes from the previous
                            // selection at the same index only after a successful strengthen, so
                            // the old list needs an entry at each index. Otherwise old equals new
                            // and no increase is shown. Values are truncated by the int cast, so
                            // 12.7 displays as 12.
                            item.SetData(0, aInfo.ltPropBase[idx].nPropId, (int)aInfo.ltPropBase[idx].fPropValue, EDProperty_Type.QianghuaAddProp, true, isQianghuaSucceed&&m_iLogic.m_oldCurSelectEightDiagramEquipInfo!=null? (int)m_iLogic.m_oldCurSelectEightDiagramEquipInfo.ltPropBase[idx].fPropValue: (int)aInfo.ltPropBase[idx].fPropValue);
                        }
                        );

                    m_MainPropTable.Reposition();
                }

                if (m_AddPropTable != null)
                {
                    ToolsForUI.ClearPanelList(ref m_ltAddPropertys, m_iLogic);
                    ToolsForUI.AddPanelList(ref m_ltAddPropertys,
                        m_iLogic,
                        aInfo.ltPropAdd.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaPaiWindow/BaGuaPaiMainWindow_PropertyModel.prefab",
                        m_AddPropTable.transform,
                        (item, idx) =>
                        {
                            item.UiLogic = m_iLogic;
                            item.Init();

                            // Same old/new pairing as the main rows, indexed into ltPropAdd of the
                            // previous selection.
                            item.SetData(0, aInfo.ltPropAdd[idx].nPropId, (int)aInfo.ltPropAdd[idx].fPropValue, EDProperty_Type.QianghuaAddProp, true, isQianghuaSucceed && m_iLogic.m_oldCurSelectEightDiagramEquipInfo != null ? (int)m_iLogic.m_oldCurSelectEightDiagramEquipInfo.ltPropAdd[idx].fPropValue : (int)aInfo.ltPropAdd[idx].fPropValue);
                        }
                        );

                    m_AddPropTable.Reposition();
                }

                // The outer table and scroll view are laid out again after both inner tables
                // change size, so the combined list fits and the scroll position is reset.
                m_PropBigTable.Reposition();
                m_PropBigScrollView.ResetPosition();

                // For example, level 5 with a max of 5 shows the full root, while level 4 shows
                // the costs for reaching level 5.
                if (aInfo.StrengthenLevel >= m_aBaGuaPaiData.nMaxLevel)   //强化已满
                {
                    CommonDesigner.SetObjectVisable(m_FullRoot, true);
                    CommonDesigner.SetObjectVisable(m_UnFullRoot, false);
                }
                else                               //强化未满
                {
                    CommonDesigner.SetObjectVisable(m_FullRoot, false);
                    CommonDesigner.SetObjectVisable(m_UnFullRoot, true);

                    // Costs are read for the next level, the same row that
                    // JudgeUpgradeNeedGoodsIsEnough checks.
                    BaGuaPaiQiangHuaData aQinghuaData = BaGuaPaiQiangHuaData.GetDataByIdAndLevel(m_aBaGuaPaiData.iId, aInfo.StrengthenLevel + 1);
                    // When the next level has no consume entries, the cost list is not rebuilt and
                    // earlier cost items stay in the table.
                    if (m_CostsTable != null && aQinghuaData != null && aQinghuaData.nQianghuaConsume != null && aQinghuaData.nQianghuaConsume.Length > 0)
                    {
                        ToolsForUI.ClearPanelList(ref m_ltCosts, m_iLogic);
                        ToolsForUI.AddPanelList(ref m_ltCosts, m_iLogic,
                            aQinghuaData.nQianghuaConsume.Length,
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab",
                            m_CostsTable.transform,
                            (item, idx) =>
                            {
                                item.UiLogic = this.UiLogic;
                                item.Init();
                                item.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
                                ItemBaseData data;
                                // A consume entry whose item id is missing from ItemBaseData still
                                // gets a cost item, but no item data is set on it.
                                if (ItemBaseData.Dict.TryGetValue(aQinghuaData.nQianghuaConsume[idx].nItemDataID, out data))
                                {
                                    item.SetItemData(data, aQinghuaData.nQianghuaConsume[idx].nNumber, true);
                                }
                            }
                            );

                        m_CostsTable.Reposition();
                    }
                }
            }
            // The effect runs only when the caller reports success, which is also when the rows
            // were given old values to animate.
            if (isQianghuaSucceed)
            {
                PlayQianghuaEffect();
            }
        }

        /// <summary>
        /// 请求强化
        /// </summary>
        private void OnClickQianghua(GameObject go)
        {           
            //材料不足
            if (!JudgeUpgradeNeedGoodsIsEnough())
            {
                m_iLogic.MoudlePlay.ShowNotice(90200770);
                return;
            }
            //已装备在身上
            if (m_aNewQianghuaInfo != null &&  m_aBaGuaPaiData!=null)
            {
                // The table's pan id is sent only when the item being strengthened has the same
                // uid as the one equipped at the currently selected position; otherwise 0 is sent.
                if (m_iLogic.CurSelectEightDiagramPosInfo.EDEquipInfo != null && m_iLogic.CurSelectEightDiagramPosInfo.EDEquipInfo.strUid == m_aNewQianghuaInfo.strUid)
                {
                    m_iLogic.MoudlePlay
                    .LogicEightDiagram.SendCStrengthenEightDiagramEquipMsg2492(m_aNewQianghuaInfo.strUid, m_aBaGuaPaiData.nBaGuaPanId);                    
                }
                else
                {
                    m_iLogic.MoudlePlay
                    .LogicEightDiagram.SendCStrengthenEightDiagramEquipMsg2492(m_aNewQianghuaInfo.strUid, 0);   
                }

            }           
        }

        /// <summary>
        /// 判断更新需要消耗的材料是否足够
        /// </summary>
        public bool JudgeUpgradeNeedGoodsIsEnough()
        {
            // With no item info, no table data or no strengthen row for the next level, the check
            // returns true. It fails only when a listed item falls short.
            if (m_aNewQianghuaInfo != null && m_aBaGuaPaiData!=null)
            {
                BaGuaPaiQiangHuaData aQinghuaData = BaGuaPaiQiangHuaData.GetDataByIdAndLevel(m_aBaGuaPaiData.iId, m_aNewQianghuaInfo.StrengthenLevel + 1);
                if (aQinghuaData != null)
                {
                    ItemNeed[] tmpltNeeds = aQinghuaData.nQianghuaConsume;
                    if (tmpltNeeds != null)
                    {
                        for (int i = 0; i < tmpltNeeds.Length; i++)
                        {
                            // Counts come from GetItemCountIgnoreBind; for example, needing 3
                            // while holding 2 returns false at once without checking later
                            // entries.
                            int count = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(tmpltNeeds[i].nItemDataID);
                            if (count < tmpltNeeds[i].nNumber)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 播放强化成功的特效
        /// </summary>
        private void PlayQianghuaEffect()
        {
            // The effect is made visible, then its panel is toggled off and on, so each success
            // restarts it even when it is already showing.
            CommonDesigner.SetObjectVisable(m_QianghuaEffect, true);
            if ( m_QianghuaEffect!=null && m_QianghuaEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                UiEffectLoadPanel eff = m_QianghuaEffect.GetComponent<UiEffectLoadPanel>();
                eff.SetActive(false);
                eff.SetActive(true);
            }
        }

        public override void Release()
        {     
            // All three created lists are cleared, and the stored item is dropped so the click
            // handler sends nothing until Setup runs again.
            ToolsForUI.ClearPanelList(ref m_ltBasePropertys, m_iLogic);
            ToolsForUI.ClearPanelList(ref m_ltAddPropertys, m_iLogic);
            ToolsForUI.ClearPanelList(ref m_ltCosts, m_iLogic);
            if (m_QianghuaEffect != null && m_QianghuaEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                m_QianghuaEffect.GetComponent<UiEffectLoadPanel>().Release();
            }
            m_aNewQianghuaInfo = null;

            base.Release();
        }
    }
}
