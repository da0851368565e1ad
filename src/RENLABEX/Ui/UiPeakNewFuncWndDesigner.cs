/*
 * Builds the peak new-function window: a table of feature preview panels plus a header of level
 * and growth-speed figures. Init wires the close and help buttons, ShowFinished rebuilds
 * everything through SetUi, and Release clears the panels and hides the rocket section. SetUi
 * reads every PeakNewFuncData record, orders the records and spawns one UiPeakNewFuncPanel for
 * each. It then fills the header through SetLevelUI, which reads role and TopGradeLogic values
 * from the window logic.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using UnityEngine.Profiling;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiPeakNewFuncWndDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("关闭")] private GameObject m_aObjClose;
        [SerializeField, Header("列表table")] private UITable m_uiTable;
        [SerializeField, Header("世界等级")] private UILabel todayServerLevel;
        [SerializeField, Header("我的等级")] private UILabel myLevelLabel;
        [SerializeField, Header("成长速度")] private UILabel expSpeedLabel;
        [SerializeField, Header("成长问号")] private GameObject helpBtn;
        [SerializeField, Header("火箭加速根节点")] private GameObject m_rocketRoot;
        [SerializeField, Header("追级提供者")] private UILabel m_catchOfferLabel;
        [SerializeField, Header("提供者等级")] private UILabel m_offerLevel;
        [SerializeField, Header("等级成长加速")] private UILabel m_levelUpSpeed;

        /// <summary>
        /// Holds the panels spawned by SetUi. They are cleared through ToolsForUI.ClearPanelList
        /// before each rebuild and again on Release.
        /// </summary>
        private List<UiPeakNewFuncPanel> m_ltPanels;
        private UiPeakNewFuncWndLogic m_uiLogic;
        
        public override void Init()
        {
            m_uiLogic = (UiPeakNewFuncWndLogic)UiLogic;
            InitTheEvent(true);
            base.Init();
        }

        public override void ShowFinished()
        {
            SetUi();
            base.ShowFinished();
        }

        public override void Release()
        {
            InitTheEvent(false);
            ToolsForUI.ClearPanelList(ref m_ltPanels, m_uiLogic);
            CommonDesigner.SetObjectVisable(m_rocketRoot, false);
            base.Release();
        }

		/// <summary>
		/// 添加按钮点击事件
		/// </summary>
		/// <param name="isListening"></param>
		private void InitTheEvent(bool isListening)
		{
			// Click handlers are added only when isListening is true; a false argument adds or
			// removes nothing.
			if(isListening) 
			{
                ToolsForUI.AddClickEvent(m_aObjClose, OnClickClose);
                ToolsForUI.AddClickEvent(helpBtn, this.OnClickHelpBtn);
            }
			else
			{
				//do nothing
            }
            
            
        }

        private void SetUi()
        {
            // Clearing the previous panels first keeps a repeated ShowFinished from stacking a
            // second set of rows in the table.
            ToolsForUI.ClearPanelList(ref m_ltPanels, m_uiLogic);
            m_ltPanels = new List<UiPeakNewFuncPanel>();
            List<PeakNewFuncData> dataList = new List<PeakNewFuncData>();
            var enumerator = PeakNewFuncData.Dict.GetEnumerator();
            // Null records in the dictionary are skipped and get no row.
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Value != null)
                {
                    dataList.Add(enumerator.Current.Value);
                }
            }
            // Records are sorted ascending by sort, so a record with sort 1 appears above one with
            // sort 5, whatever the dictionary order.
            dataList.Sort((p, q) => p.sort.CompareTo(q.sort));//升序
            GameObject obj = null;
            UiPeakNewFuncPanel tempPanel = null; 
            for (int i = 0; i < dataList.Count; i++)
            {
                obj = m_uiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_NoticeWindow/NoticeWindow_ActivityModel.prefab", m_uiTable.transform);
                if (obj != null)
                {
                    tempPanel = obj.GetComponent<UiPeakNewFuncPanel>();
                    // A prefab without the panel component is removed and the loop stops, so no
                    // later record gets a row. A null obj only skips that one record.
                    if (tempPanel == null)
                    {
                        base.UiLogic.RemovePanel(obj);
                        break;
                    }
                    // The child must receive the window's logic before Init, because its Init
                    // casts UiLogic to UiPeakNewFuncWndLogic.
                    tempPanel.UiLogic = base.UiLogic;
                    tempPanel.Init();
                    tempPanel.SetData(dataList[i]);
                    m_ltPanels.Add(tempPanel);
                }
            }
            if (m_uiTable != null)
            {
                // The table is repositioned once, after all rows are added, so it lays them out in
                // sort order.
                m_uiTable.Reposition();
            }
            SetLevelUI();
        }

        private void SetLevelUI()
        {
            //世界等级
            if (todayServerLevel != null)
            {
                var weightData = m_uiLogic.MoudlePlay.GetWeightToLevelData(E_WeightOrLevel.Level, m_uiLogic.MoudlePlay.TopGradeLogic.serverLevel);
                if (weightData != null)
                {
                    // A DisplayPeakLevel of 0 shows the plain DisplayLevel number; otherwise the
                    // peak level is shown through formatted text 90098169.
                    if (weightData.DisplayPeakLevel == 0)
                    {
                        todayServerLevel.text = weightData.DisplayLevel.ToString();
                    }
                    else
                    {
                        todayServerLevel.text = CTools.GetTextByStrID(90098169, weightData.DisplayPeakLevel);
                    }
                }
            }
            //自身等级
            if (myLevelLabel != null)
            {
                // Below player_max_level the label shows the plain RoleLevel. At or above that
                // level it switches to RolePeakLevel, using the same formatted text as the world
                // level.
                if (m_uiLogic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
                {
                    myLevelLabel.text = "" + m_uiLogic.MoudlePlay.RoleInfo.RoleLevel;
                }
                else
                {
                    myLevelLabel.text = CTools.GetTextByStrID(90098169, m_uiLogic.MoudlePlay.RoleInfo.RolePeakLevel);
                }
            }
            //经验速度提升
            if (expSpeedLabel != null)
            {
                expSpeedLabel.text = CTools.GetTextByStrID(90098148, m_uiLogic.MoudlePlay.TopGradeLogic.expAddSpeed);
            }
            // The rocket section is switched on here and hidden again in Release.
            CommonDesigner.SetObjectVisable(m_rocketRoot, true);
            //追级提供者
            if (m_catchOfferLabel != null)
            {
                m_catchOfferLabel.text = CTools.GetTextByStrID(90171469, m_uiLogic.MoudlePlay.TopGradeLogic.levelOfferName);
            }
            //提供者等级
            if (m_offerLevel != null)
            {
                // An offerPeakLevel above 1 selects text 90171471 with the peak level; otherwise
                // text 90171470 is used with offerLevel. For example, offerPeakLevel 3 shows 3,
                // while offerPeakLevel 1 shows offerLevel.
                m_offerLevel.text = CTools.GetTextByStrID(m_uiLogic.MoudlePlay.TopGradeLogic.offerPeakLevel > 1 ? 90171471 : 90171470, m_uiLogic.MoudlePlay.TopGradeLogic.offerPeakLevel > 1 ? m_uiLogic.MoudlePlay.TopGradeLogic.offerPeakLevel : m_uiLogic.MoudlePlay.TopGradeLogic.offerLevel);
            }
            //等级成长加速
            if (m_levelUpSpeed != null)
            {
                m_levelUpSpeed.text = CTools.GetTextByStrID(90171472, m_uiLogic.MoudlePlay.TopGradeLogic.rocketExpAddSpeed);
            }
            
        }
		/// <summary>
		/// 点击事件的响应
		/// </summary>
		/// <param name="go">事件对象gameobject</param>
        private void OnClickClose(GameObject go)
		{
            m_uiLogic.Close();
		}

        private void OnClickHelpBtn(GameObject go)
        {
            m_uiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PeakNewFunc);
        }
    }
    
}
