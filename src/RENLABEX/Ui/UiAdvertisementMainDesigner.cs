/*
 * Advertisement main window. When shown, it sets the toggle from the advertisement logic,
 * downloads the Background_2 image, fills a text from the current preheat info and builds one
 * small item panel per award. Init subscribes UpdateUi to the logic's update event, and Release
 * unsubscribes it and clears the award panels, so the two calls must be paired. The search button
 * opens the task window and closes this one.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiAdvertisementMainDesigner : NGUIDesignerBase 
    {
        #region 字段
        [SerializeField, Header("关闭按钮")]
        private GameObject m_uiCloseBtn;
        [SerializeField, Header("搜索按钮")]
        private GameObject m_uiSearchBtn;
        [SerializeField, Header("Toggle")]
        private UIToggle m_uiToggle;
        [SerializeField, Header("奖励table")]
        private UITable m_uiAwardTable;
        [SerializeField, Header("大图")]
        private UITexture m_uiEnterBtn;
        [SerializeField, Header("文本")]
        private UILabel m_uiContentLabel;

        private UiAdvertisementMainLogic m_iLogic;

        /// <summary>
        /// Award item panels created by ShowAward. They are cleared before each rebuild and on
        /// release.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_SmallItemPanel;
        #endregion

        #region 方法
        public override void Init()
        {
            // The logic must be a UiAdvertisementMainLogic, because the next line uses it without
            // a check.
            m_iLogic = this.UiLogic as UiAdvertisementMainLogic;
            m_iLogic.EventUpdateCurFuncPreheatInfo += UpdateUi;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            ToolsForUI.AddClickEvent(m_uiSearchBtn, OnClickSearch);
            ToolsForUI.AddClickEvent(m_uiToggle.gameObject, OnClickToggle);
            base.Init();
        }

        public override void Release()
        {
            m_iLogic.EventUpdateCurFuncPreheatInfo -= UpdateUi;

            ToolsForUI.ClearPanelList(ref m_SmallItemPanel, this.UiLogic);
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            ShowUi();
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        private void ShowUi()
        {
            // The toggle state is read from the logic, which keeps it between openings of this
            // window.
            m_uiToggle.value = m_iLogic.MoudlePlay.LogicAdverisement.ToggleSelect;
            DownLoadTheTexture(m_uiEnterBtn, m_iLogic.CurFuncPreheatInfo.Background_2);
            if(m_uiContentLabel != null)
            {
                // Explain_txt2 holds a numeric text id; int.Parse throws if it is not a number.
                m_uiContentLabel.text = CTools.GetTextByStrID(int.Parse(m_iLogic.CurFuncPreheatInfo.Explain_txt2));
            }
            ShowAward();
        }

        /// <summary>
        /// 显示奖励
        /// </summary>
        private void ShowAward()
        {
            List<IdAndIntValue> ltAward = m_iLogic.GetShowAwardList();
            // With no table or no awards, the panel list is left untouched.
            if (m_uiAwardTable != null && ltAward != null && ltAward.Count > 0)
            {
                // Creates one small item per award under the table and gives each its award id by
                // index.
                ToolsForUI.AddPanelList(ref m_SmallItemPanel, m_iLogic, ltAward.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwardTable.transform, (item, nIndex) =>
                {
                    item.UiLogic = this.UiLogic;
                    item.Init();
                    item.SetupData(ltAward[nIndex].nID);
                });
                // Lays out the new children after all of them have been added.
                m_uiAwardTable.Reposition();
            }
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        private void UpdateUi()
        {
            // Clears the previous award items so that ShowUi builds a fresh set.
            ToolsForUI.ClearPanelList(ref m_SmallItemPanel, this.UiLogic);
            ShowUi();
        }
        #endregion

        #region 回调&事件
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="go"></param>
        private void OnClickClose(GameObject go)
        {
            this.m_iLogic.Close();
        }
       
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="go"></param>
        private void OnClickSearch(GameObject go)
        {
            m_iLogic.OpenTaskUi();
            this.m_iLogic.Close();
        }

        /// <summary>
        /// 切换toggle
        /// </summary>
        /// <param name="go"></param>
        private void OnClickToggle(GameObject go)
        {
            // Flips the value stored in the logic and mirrors it to the toggle, so the two stay
            // equal instead of following the toggle's own click state.
            var isOpen = m_iLogic.MoudlePlay.LogicAdverisement.ToggleSelect;
            m_uiToggle.value = !isOpen;
            m_iLogic.MoudlePlay.LogicAdverisement.SetToggle(!isOpen);
        }
        #endregion
    }
}
