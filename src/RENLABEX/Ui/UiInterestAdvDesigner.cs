/*
 * Fills an interest advance screen from the logic's CInterestInfo and its template data. It shows
 * the current and next level text, the current and next advance text, the material cost rows and
 * the success percentage, then wires the advance button to the logic's Advanced call. All display
 * work happens in Init. Material rows are pooled panels built through ToolsForUI.AddPanelList with
 * a per-row fill callback, and Release frees them through ClearItemPanelList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiInterestAdvDesigner : NGUIDesignerBase
    {
        public UISprite m_uiSpriteName;
        public UILabel m_uiLabelCurLevel;
        public UILabel m_uiLabelCurAdvLevel;
        public UILabel m_uiLabelNextLevel;
        public UILabel m_uiLabelNextAdvLevel;
        public UITable m_uiTableCost;
        public UILabel m_uiLabelSuccPercent;
        public UIButton m_uiButtonAdv;

        UiInterestAdvLogic m_aUiLogic = null;

        List<UiCommonSmallItemPanel> m_ltItemPanelList = null;

        /// <summary>
        /// Current-stage entries into the upgrade arrays use index nUpgrade - 1, so nUpgrade 1 reads
        /// the first entry; the next advance text uses index nUpgrade.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // UiLogic must be a UiInterestAdvLogic. For any other type the cast yields null, and
            // Init leaves every label blank and the advance button unwired.
            m_aUiLogic = UiLogic as UiInterestAdvLogic;
            if (m_aUiLogic != null)
            {
                CInterestInfo info = m_aUiLogic.InterestInfo;
                if (info != null)
                {
                    InterestData td = info.TemplateData;
                    if (td != null)
                    {
                        if (m_uiSpriteName != null)
                        {
                            SetIcon(m_uiSpriteName, td.name_icon);
                        }
                        if (m_uiLabelCurLevel != null)
                        {
                            m_uiLabelCurLevel.text = CTools.GetTextByStrID(90161069, info.nLevel);
                        }
                        // The current advance text needs an entry at index nUpgrade - 1. Example:
                        // with nUpgrade 2 and three texts, 3 > 1 passes and the label shows the
                        // text for arrUpgradeTxt[1].
                        if (m_uiLabelCurAdvLevel != null && td.arrUpgradeTxt.Length > info.nUpgrade - 1)
                        {
                            TxtData tmpTxt = null;
                            LiteExtra.AData<TxtData>.Dict.TryGetValue(td.arrUpgradeTxt[info.nUpgrade - 1], out tmpTxt);
                            m_uiLabelCurAdvLevel.text = tmpTxt.Txt;
                        }
                        // Both next-level labels are set only when upgrade_level has an entry for
                        // the current stage.
                        if (td.upgrade_level != null && td.upgrade_level.Length > info.nUpgrade - 1)
                        {
                            // The entry at the current stage's index is what the screen presents
                            // as the next level.
                            int nNextLevel = td.upgrade_level[info.nUpgrade - 1];
                            // The next advance text needs one more entry than the current one. At
                            // the last stage this check fails and the label is left untouched.
                            if (m_uiLabelNextAdvLevel != null && td.arrUpgradeTxt.Length > info.nUpgrade)
                            {
                                TxtData tmpTxt = null;
                                LiteExtra.AData<TxtData>.Dict.TryGetValue(td.arrUpgradeTxt[info.nUpgrade], out tmpTxt);
                                m_uiLabelNextAdvLevel.text = tmpTxt.Txt;
                            }
                            if (m_uiLabelNextLevel != null)
                            {
                                m_uiLabelNextLevel.text = CTools.GetTextByStrID(90161069, nNextLevel);
                            }
                        }
                        if (m_uiTableCost != null && td.ltUpgrade_materials != null && td.ltUpgrade_materials.Count > (info.nUpgrade - 1))
                        {
                            // Each stage has its own material list. The lambda captures this list
                            // and indexes it with the row index that AddPanelList passes, so the
                            // row count given to AddPanelList is ltMaterials.Count to keep indices
                            // in range.
                            List<IdAndIntValue> ltMaterials = td.ltUpgrade_materials[info.nUpgrade - 1];
                            if (ltMaterials != null && ltMaterials.Count > 0)
                            {
                                DelegateNGUIDesignerUpdatePanel<UiCommonSmallItemPanel> EventUpdataPanel = (UiCommonSmallItemPanel aPanel, int nIndex) =>
                                {
                                    if (aPanel != null)
                                    {
                                        IdAndIntValue aMaterial = ltMaterials[nIndex];
                                        if (aMaterial != null && m_aUiLogic.MoudlePlay != null && m_aUiLogic.MoudlePlay.ItemLogic != null)
                                        {
                                            UiMessageBoxWithItemLogic.ItemDisplayInfo aDisplayItem = new UiMessageBoxWithItemLogic.ItemDisplayInfo();
                                            // A material id missing from the item table leaves
                                            // aItem null, and the row still receives its need and
                                            // owned counts.
                                            LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(aMaterial.nID, out aDisplayItem.aItem);
                                            aDisplayItem.eShowType = UiMessageBoxWithItemLogic.EItemShowType.eHave;
                                            aDisplayItem.nNeed = aMaterial.nValue;
                                            // The owned count is queried when each row is filled,
                                            // not stored with the template.
                                            aDisplayItem.nOwn = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aMaterial.nID,true);
                                            aPanel.SetData(aDisplayItem, m_aUiLogic.MoudlePlay);
                                        }
                                    }
                                    return;
                                };
                                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltItemPanelList, UiLogic, ltMaterials.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiTableCost.transform, EventUpdataPanel);
                                // Reposition lays out the rows just added to the cost table.
                                m_uiTableCost.Reposition();
                            }
                        }
                        if (m_uiLabelSuccPercent != null)
                        {
                            // The value stays 0 when upgrade_prob has no entry for the current
                            // stage, so the label shows 0 rather than staying blank.
                            int nPercent = 0;
                            if (td.upgrade_prob.Length > info.nUpgrade - 1)
                            {
                                nPercent = td.upgrade_prob[info.nUpgrade - 1];
                            }
                            m_uiLabelSuccPercent.text = nPercent.ToString();
                        }
                    }
                    if (m_uiButtonAdv != null)
                    {
                        // The button is wired only when the interest info exists, even if its
                        // template data is missing.
                        ToolsForUI.AddClickEvent(m_uiButtonAdv.gameObject, OnClickAdv);
                    }
                }
            }
        }

        void OnClickAdv(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.Advanced();
            }
        }

        void ClearItemPanelList()
        {
            // Each row is passed to OnReleaseOne before the pooled list is emptied.
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltItemPanelList, UiLogic, OnReleaseOne);
        }

        void OnReleaseOne(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }

        public override void Release()
        {
            // Material rows are cleared before the base teardown runs.
            ClearItemPanelList();
            base.Release();
        }
    }
}
