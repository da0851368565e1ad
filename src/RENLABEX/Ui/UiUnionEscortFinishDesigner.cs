/*
 * Shows the outcome of a finished escort. ShowFinished picks a success or failure text from
 * EscortResult, prints the remaining escort count and builds one item icon per award returned by
 * GetAward. Both the close button and the confirm button close the window through the typed logic,
 * and Release clears the award icons created here.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LitJson;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionEscortFinishDesigner : NGUIDesignerBase
    {
        [Tooltip("成功失败Label提示")] public UILabel m_uiConsumeItemLabel;

        [Tooltip("奖励Table")] public UITable m_uiTable;
        [Tooltip("剩余押镖次数(整体文字)")] public UILabel m_uiResidueTimesLabel;

        [Tooltip("关闭按钮")] public GameObject m_uiCloseBtn;
        [Tooltip("确定按钮")] public GameObject m_uiEnterBtn;
        private List<UiCommonSmallItemPanel> m_ltSmallItemPanel;
        /// <summary>
        /// Null when UiLogic is not a UiUnionFinishEscortLogic; in that case ShowFinished returns
        /// early and the buttons do nothing.
        /// </summary>
        private UiUnionFinishEscortLogic m_iUiLogic;
        
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiUnionFinishEscortLogic;

            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            // The confirm button has no action of its own and closes the window just like the
            // close button.
            ToolsForUI.AddClickEvent(m_uiEnterBtn, OnClickClose);

            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            if (m_uiConsumeItemLabel != null)
            {
               // The choice is made once per show from EscortResult as it stands then: true gives
               // the success text and false the failure text.
               if(m_iUiLogic.EscortResult)
               {
                    m_uiConsumeItemLabel.text = CTools.GetTextByStrID(90097224);
               }
               else
                {
                    m_uiConsumeItemLabel.text = CTools.GetTextByStrID(90097225);
                }
            }

            if (m_uiResidueTimesLabel != null)
            {
                m_uiResidueTimesLabel.text = CTools.GetTextByStrID(90097325, m_iUiLogic.ResidueTimes);
            }
            
            SetupAwardItems();
            base.ShowFinished();
        }

        private void SetupAwardItems()
        {
            // Previous icons are released first, so showing the window again rebuilds the list
            // rather than adding to it.
            ReleaseAwardItemList();

            if (m_ltSmallItemPanel == null)
            {
                m_ltSmallItemPanel = new List<UiCommonSmallItemPanel>();
            }

            if (m_uiTable != null)
            {
                //创建每个卡牌
                
                List<ItemNeed> list = m_iUiLogic.GetAward();
                var itemLen = list.Count;
                for (var i = 0; i < itemLen; i++)
                {
                    // Icons come from the small item prefab and show each award's raw nNumber. A
                    // null object skips one award, while a prefab without UiCommonSmallItemPanel
                    // is logged, removed and stops the build before the table is repositioned.
                    var itemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiTable.transform);

                    if (null == itemObj)
                    {
                        continue;
                    }

                    var itemPanel = itemObj.GetComponent<UiCommonSmallItemPanel>();
                    if (null == itemPanel)
                    {
                        BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab" + "Can't Find <UiCommonSmallItemPanel> Script");
                        UiLogic.RemovePanel(itemObj);
                        return;
                    }

                    itemPanel.gameObject.SetActive(true);
                    itemPanel.Init();
                    itemPanel.UiLogic = UiLogic;
                    itemPanel.SetData(list[i].aItemData, list[i].nNumber);
                    itemPanel.AddClickEvent(m_iUiLogic.MoudlePlay, UiLogic);
                    m_ltSmallItemPanel.Add(itemPanel);
                }

                m_uiTable.Reposition();
            }
        }

        //释放UI中列表里的组件
        private void ReleaseAwardItemList()
        {
            ToolsForUI.ClearPanelList(ref m_ltSmallItemPanel, UiLogic);
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        public override void Release()
        {
            ReleaseAwardItemList();
            base.Release();
        }

    }
}
