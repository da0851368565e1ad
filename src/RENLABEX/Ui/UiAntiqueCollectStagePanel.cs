/*
 * Builds the column of theme entries for one collection stage. SetUp writes the stage name and,
 * when the stage is not open, a condition text carrying its open level. It then either reuses the
 * existing item panels, when their count equals the theme count, or clears them and instantiates
 * one prefab per theme under the table before repositioning it. Every item gets the logic, Init,
 * its theme data, a red-point flag from CLogicAntique and the click callback. An item whose theme
 * id matches the selection is marked and the callback is invoked for it. Later calls find items by
 * theme id to play an effect or refresh the red point and count.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    public class UiAntiqueCollectStagePanel : NGUIPanelBase
    {
        [SerializeField,Tooltip("收藏的刷新")]
        UITable m_uiCollectStageTable;

        [SerializeField,Tooltip("中下显示的阶级（多少阶古董）")]
        UILabel m_uiCollectSuitLevel;
        [SerializeField, Tooltip("套装开启条件说明文本")]
        UILabel m_uiOpenCollectCondition;

        [SerializeField, Tooltip("锚点刷新")]
        List<UIWidget> m_uiAnchors;
        /// <summary>
        /// Built by SetUp, reused while its count matches the theme list, and cleared by Release.
        /// </summary>
        List<UiAntiqueDynastyItemPanel> m_ltAntiqueDynastyItem;

        public override void Init()
        {
            base.Init();
        }

        private void RefreshAnchors()
        {
            if (null != m_uiAnchors)
            {
                for (int i = 0; i < m_uiAnchors.Count; ++i)
                {
                    if (null != m_uiAnchors[i])
                    {
                        m_uiAnchors[i].UpdateAnchors();
                    }
                }
            }
        }

        /// <summary>
        /// Returns without changes when the stage, its theme list or the table is null.
        /// </summary>
        public void SetUp(UiAntiqueCollectThemeStage aAntiqueCollectStage, CAntiqueCollectThemeInfo aSelectInfo, UiAntiqueDynastyItemPanel.DelegateOnClickAntiqueDynasty OnClickAntiqueTheme)
        {
            if (aAntiqueCollectStage == null || aAntiqueCollectStage.m_ltThemeStage == null
                || m_uiCollectStageTable == null)
            {
                return;
            }

            if (m_uiCollectSuitLevel != null)
            {
                m_uiCollectSuitLevel.text = CTools.GetTextByStrID(aAntiqueCollectStage.Template.nAntiqueSuitName);
            }

            if (m_uiOpenCollectCondition != null)
            {
                // Empty once the stage is open; otherwise the template's open level is formatted
                // into the condition text.
                m_uiOpenCollectCondition.text = aAntiqueCollectStage.IsOpenCollect()? string.Empty : CTools.GetTextByStrID(90094151, aAntiqueCollectStage.Template.nOpenLevel);
            }

            RefreshAnchors();

            UiAntiqueDynastyItemPanel aItem = null;

            CLogicAntique aLogic = CGameMaster.Instance.MoudlePlay.LogicAntique;

            // Reuse path: each existing item is re-initialised and re-filled in place by index.
            // The table is not repositioned, since the item count is unchanged.
            if (m_ltAntiqueDynastyItem != null && m_ltAntiqueDynastyItem.Count == aAntiqueCollectStage.m_ltThemeStage.Count)
            {
                for (int i = 0; i < m_ltAntiqueDynastyItem.Count; i++ )
                {
                    aItem = m_ltAntiqueDynastyItem[i];
                    
                    aItem.UiLogic = UiLogic;
                    aItem.Init();
                    aItem.Setup(aAntiqueCollectStage.m_ltThemeStage[i]);
                    aItem.ChangeRedPointState(aLogic.CheckAntiqueThemeRedPoint(aAntiqueCollectStage.m_ltThemeStage[i].nThemeId));
                    aItem.EventOnClickAntiqueTheme = OnClickAntiqueTheme;

                    bool aIsSelect = aSelectInfo != null && aSelectInfo.nThemeId == aAntiqueCollectStage.m_ltThemeStage[i].nThemeId;
                    aItem.SetSelect(aIsSelect);
                    if (aIsSelect && OnClickAntiqueTheme != null)
                    {
                        // The click callback is invoked during setup with the selected item and 0;
                        // every item whose theme id matches triggers it.
                        OnClickAntiqueTheme(aItem, 0);
                    }
                }
            }
            else
            {

                // Any count mismatch, including the first call when the list is null, clears the
                // old panels and rebuilds from scratch.
                ToolsForUI.ClearPanelList<UiAntiqueDynastyItemPanel>(ref m_ltAntiqueDynastyItem, this.UiLogic);
                m_ltAntiqueDynastyItem = new List<UiAntiqueDynastyItemPanel>();

                GameObject aItemObj = null;
                for (int i = 0; i < aAntiqueCollectStage.m_ltThemeStage.Count; i++)
                {
                    aItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/AntiqueCollect_LeftModel.prefab", m_uiCollectStageTable.transform);
                    if (aItemObj == null)
                    {
                        // If loading fails, the method returns at once. Items built so far stay in
                        // the list and the table is not repositioned.
                        return;
                    }

                    aItem = aItemObj.GetComponent<UiAntiqueDynastyItemPanel>();

                    if (aItem == null)
                    {
                        // The loaded object lacking the panel component is removed before
                        // returning.
                        UiLogic.RemovePanel(aItemObj);
                        return;
                    }

                    aItem.UiLogic = UiLogic;
                    aItem.Init();
                    aItem.Setup(aAntiqueCollectStage.m_ltThemeStage[i]);
                    aItem.ChangeRedPointState(aLogic.CheckAntiqueThemeRedPoint(aAntiqueCollectStage.m_ltThemeStage[i].nThemeId));
                    aItem.EventOnClickAntiqueTheme = OnClickAntiqueTheme;

                    bool aIsSelect = aSelectInfo != null && aSelectInfo.nThemeId == aAntiqueCollectStage.m_ltThemeStage[i].nThemeId;
                    aItem.SetSelect(aIsSelect);
                    if (aIsSelect && OnClickAntiqueTheme != null)
                    {
                        OnClickAntiqueTheme(aItem, 0);
                    }
                    m_ltAntiqueDynastyItem.Add(aItem);
                }     
                m_uiCollectStageTable.Reposition();
            }
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiAntiqueDynastyItemPanel>(ref  m_ltAntiqueDynastyItem, this.UiLogic);
            base.Release();
        }

        /// <summary>
        /// Plays the finish effect on the first item whose theme id matches; other matches are
        /// ignored.
        /// </summary>
        public void PlayAntiqueDynastyCollectFinsh(int nAntiquThemeId)
        {
            if(null == m_ltAntiqueDynastyItem)
            {
                return;
            }

            UiAntiqueDynastyItemPanel aAntiqueDynastyItem = null;
            for(int i = 0; i < m_ltAntiqueDynastyItem.Count; i++)
            {
                aAntiqueDynastyItem = m_ltAntiqueDynastyItem[i];
                if(aAntiqueDynastyItem != null && aAntiqueDynastyItem != null && aAntiqueDynastyItem.AntiqueCollection != null && aAntiqueDynastyItem.AntiqueCollection.nThemeId == nAntiquThemeId)
                {
                    aAntiqueDynastyItem.PlayAntiqueDynastyCollectFinsh();
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the red point and then refreshes the collected count on the first matching item
        /// only.
        /// </summary>
        public void ChangeDynastyRedPointState(int nThemeid, bool IsExistThemeId)
        {
            if(null == m_ltAntiqueDynastyItem)
            {
                return;
            }

            UiAntiqueDynastyItemPanel aAntiqueDynastyItem = null;
            for (int i = 0; i < m_ltAntiqueDynastyItem.Count; i++)
            {
                aAntiqueDynastyItem = m_ltAntiqueDynastyItem[i];
                if (aAntiqueDynastyItem != null && aAntiqueDynastyItem.AntiqueCollection != null && aAntiqueDynastyItem.AntiqueCollection.nThemeId == nThemeid)
                {
                    aAntiqueDynastyItem.ChangeRedPointState(IsExistThemeId);
                    aAntiqueDynastyItem.RefreshAntiqueCollecNum();
                    break;
                }
            }
        }
    }
}
