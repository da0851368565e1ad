/*
 * One cell of a reward list: a title naming the rank range, and a table of small item icons.
 * SetData rebuilds the item icons from the model while the table is hidden. The owning list later
 * calls Reposition, which shows the table and lays it out. Release clears the created item panels
 * through ToolsForUI before the base release.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 公会战的单个奖励panel
    /// </summary>
    public class UiNewUnionWarRewardItemPanel : NGUIPanelBase
    {
        #region 显示控件
        [SerializeField]
        [Tooltip("标题")]
        public UILabel m_uilevelname;

        [SerializeField]
        [Tooltip("Table挂点")]
        public UITable m_uiAward;    
        #endregion

        // item列表
        private List<UiCommonSmallItemPanel> m_ltPanels;
        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltPanels, UiLogic);
            base.Release();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="aModel"></param>
        /// <param name="eType"></param>
        public void SetData(UnionWardSeasonRewardModle aModel, E_NewUnionWarRewardType eType)
        {
            // With no model or no table, the cell is left as it was, title included.
            if (aModel == null ||  m_uiAward == null)
            {
                return;
            }
            // The table stays hidden while items are added, until Reposition shows it.
            CommonDesigner.SetObjectVisable(m_uiAward, false);
            // Clearing first lets a reused cell drop the previous row's item panels before the new
            // ones are built.
            ToolsForUI.ClearPanelList(ref m_ltPanels, UiLogic);
            // 初始化奖励
            int nCount = aModel.ltItem != null ? aModel.ltItem.Count : 0;
            // Receives each created panel and its index, which selects the entry of aModel.ltItem
            // whose item data and number the panel shows. nCount is 0 when ltItem is null.
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiCommonSmallItemPanel> delegateInit = delegate(UiCommonSmallItemPanel aPanel, int nIndex)
            {
                if (aPanel != null)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    aPanel.SetData(aModel.ltItem[nIndex].aItemData, aModel.ltItem[nIndex].nNumber, false);
                }
            };
            ToolsForUI.AddPanelList(ref m_ltPanels, UiLogic, nCount, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", m_uiAward.transform, delegateInit);
            if(m_uilevelname!=null)
            {
                string str_rankName = string.Empty;
                // For UnionUpgrade and UnionWar, a single rank uses fixed texts for ranks 1 and 2
                // and a formatted text otherwise. A negative end rank means the range has no upper
                // end. The rank text is then wrapped in an outer text chosen by reward type.
                // Example: start 4 and end 10 give the range text with 4 and 10, while start 11
                // and end -1 give the open-ended text with 11.
                if(eType==E_NewUnionWarRewardType.UnionUpgrade || eType==E_NewUnionWarRewardType.UnionWar)
                {
                    if (aModel.nStartRank == aModel.nEndRank)
                    {
                        if (aModel.nStartRank == 1)
                        {
                            str_rankName = CTools.GetTextByStrID(90173537);
                        }
                        else if (aModel.nStartRank == 2)
                        {
                            str_rankName = CTools.GetTextByStrID(90173538);
                        }
                        else
                        {
                            str_rankName = CTools.GetTextByStrID(90173541, aModel.nStartRank);
                        }
                    }
                    else if(aModel.nEndRank<0)
                    {
                        str_rankName = CTools.GetTextByStrID(90173543, aModel.nStartRank);
                    }
                    else
                    {
                        str_rankName = CTools.GetTextByStrID(90173542, aModel.nStartRank, aModel.nEndRank);
                    }
                    str_rankName = CTools.GetTextByStrID(eType== E_NewUnionWarRewardType.UnionUpgrade?90173539:90173540 ,str_rankName);
                }
                else if(eType== E_NewUnionWarRewardType.UnionWeek)
                {
                    if(aModel.nStartRank==aModel.nEndRank)
                    {
                        str_rankName = CTools.GetTextByStrID(90173541, aModel.nStartRank);
                    }
                    else if (aModel.nEndRank < 0)
                    {
                        str_rankName = CTools.GetTextByStrID(90173543, aModel.nStartRank);
                    }
                    else
                    {
                        str_rankName = CTools.GetTextByStrID(90173542, aModel.nStartRank, aModel.nEndRank);
                    }
                }
                m_uilevelname.text = str_rankName;
            }
        }

        /// <summary>
        /// 重新排列
        /// </summary>
        public void Reposition()
        {
            // Shows the table that SetData left hidden, then lays out its children.
            if (m_uiAward!=null)
            {
                CommonDesigner.SetObjectVisable(m_uiAward, true);
                m_uiAward.Reposition();
            }
        }
    }
}
