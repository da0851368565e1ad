/*
 * Window that shows the union war team level. It has a slider for level plus progress, one
 * light-up object and one toggle per reached level, and buff panels describing each level's bonus.
 * SetUI, run from ShowFinished, takes every value from the logic's CurTeamLevel and CurProcess and
 * from the team level data list in the union war info.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarTeamExDisplayDesigner : NGUIDesignerBase
    {
        #region 显示控件
        [SerializeField]
        [Header("关闭按钮")]
        public GameObject uiCloseBtn;
        [SerializeField]
        [Header("说明文字内容")]
        public UILabel uiExplainLable;
        [SerializeField]
        [Header("等级Slider")]
        public UISlider uiLevelSlider;
        [SerializeField]
        [Header("等级激活对应的点亮obj")]
        public List<GameObject> uiLightUpObjList;
        [SerializeField]
        [Header("等级对应的右侧增益panel")]
        public List<UiNewUnionWarTeamExItemPanel> panelList;
        [SerializeField]
        [Header("等级对应的左侧Toggle")]
        public List<UIToggle> toggleList;
        #endregion
        /// <summary>
        /// Cached in Init with an as-cast. SetUI, the close button handler and TeamDataList all
        /// read it.
        /// </summary>
        UiNewUnionWarTeamExDisplayLogic m_logic;
        //等级数据
        System.Collections.Generic.List<RENLABEX.Data.MobaTeamLevelData> TeamDataList { get { return m_logic.MoudlePlay.LogicNewUnionWar.NewUnionWarInfo.TeamDataList; } }
        public override void Init()
        {
            m_logic = UiLogic as UiNewUnionWarTeamExDisplayLogic;
            ToolsForUI.AddClickEvent(uiCloseBtn, OnClickCloseBtn);
            base.Init();
        }
        public override void ShowFinished()
        {
            SetUI();
            base.ShowFinished();
        }

        private void SetUI()
        {
            // Example: team level 2 with progress 0.5 gives a slider value of 0.2 × 2.5 = 0.5.
            if (uiLevelSlider != null)
            {
                //这个值代表等级的进度,每1级就是20%，以小数表示就是0.2 当前等级＋当前进度 × 0.2就是最终进度
                uiLevelSlider.value = 0.2f * (m_logic.CurProcess + m_logic.CurTeamLevel);
            }
            if (uiExplainLable != null)
            {
                uiExplainLable.text = CTools.GetTextByStrID(RENLABEX.Data.NewUnionWarConfigData.GetData().team_that);
            }
            if (uiLightUpObjList != null)
            {
                // Entry i stands for level i+1, so level 3 lights entries 0, 1 and 2 and turns the
                // rest off.
                for (int i = 0; i < uiLightUpObjList.Count; i++)
                {
                    if (i + 1 <= m_logic.CurTeamLevel)
                    {
                        CommonDesigner.SetObjectVisable(uiLightUpObjList[i], true);
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(uiLightUpObjList[i],false);
                    }
                }
            }
            if (toggleList != null)
            {
                // The toggles follow the same level i+1 rule as the light-up objects.
                for (int i = 0; i < toggleList.Count; i++)
                {
                    if (i + 1 <= m_logic.CurTeamLevel)
                    {
                        toggleList[i].Set(true);
                    }
                    else
                    {
                        toggleList[i].Set(false);
                    }
                }
            }
            if (panelList != null)
            {
                for (int i = 0; i < panelList.Count; i++)
                {
                    // Only the first five panels are filled. Panel i reads TeamDataList entry i+1,
                    // so entries 1 to 5 are shown and entry 0 is not.
                    if (i <= 4)
                    {
                        RENLABEX.Data.BuffTemplate aBuffTemplate;
                        // A panel is filled only when its level has at least one buff and the
                        // first buff id is found in BuffTemplate.Dict. Otherwise it keeps whatever
                        // it showed before.
                        if (TeamDataList[i + 1].buff.Length > 0 && RENLABEX.Data.BuffTemplate.Dict.TryGetValue(TeamDataList[i + 1].buff[0], out aBuffTemplate))
                        {
                            panelList[i].Init();
                            panelList[i].UiLogic = UiLogic;
                            // A level counts as active when its level value is at most
                            // CurTeamLevel. That picks activation_txt over inactive_txt and turns
                            // on the panel's active frame.
                            panelList[i].SetData(aBuffTemplate.icon, TeamDataList[i + 1].level <= m_logic.CurTeamLevel ? TeamDataList[i + 1].activation_txt : TeamDataList[i + 1].inactive_txt, TeamDataList[i + 1].level <= m_logic.CurTeamLevel);

                        }
                    }
                }
            }

        }

        /// <summary>
        /// 关闭按钮点击
        /// </summary>
        /// <param name="go"></param>
        public void OnClickCloseBtn(GameObject go)
        {
            m_logic.Close();
        }

        public override void Release()
        {
            if (panelList != null)
            {
                for (int i = 0; i < panelList.Count; i++)
                {
                    // Uses the same first-five limit as SetUI.
                    if (i <= 4)
                    {
                        panelList[i].Release();
                    }
                }
            }
            base.Release();
        }
    }
}
