/*
 * Fills one player row of a ladder battle result from a LanderBattlePointList: rank badge or
 * number, name, kills, deaths, points, job name, level with a peak marker, and up to six medal
 * items. Medal items are created through UiLogic and kept in a list so that a later SetUp or
 * Release clears them.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiLadderCampPlayerDetailPanel : NGUIPanelBase
    {
        #region UI Editor

        [SerializeField, Tooltip("第几名")]
        UILabel    m_uiRankingNum;
        [SerializeField, Tooltip("第几名的图标")]
        UISprite   m_uiRankingIcon;
        [SerializeField, Tooltip("头衔")]
        UISprite   m_uiCampName;
        [SerializeField, Tooltip("玩家名字")]
        UILabel    m_uiRoleName;
        [SerializeField, Tooltip("性别图标")]
        UISprite   m_uiRoleSex;
        [SerializeField, Tooltip("职业名字")]
        UILabel    m_uiJobName;
        [SerializeField, Tooltip("等级")]
        UILabel    m_uiRoleLevel;
        [SerializeField, Tooltip("击杀数")]
        UILabel    m_uiKillNum;
        [SerializeField, Tooltip("死亡数")]
        UILabel    m_uiDeathNum;
        [SerializeField, Tooltip("勋章的点击事件")]
        GameObject m_objMedalCollider;
        [SerializeField, Tooltip("勋章的挂点")]
        UITable    m_uiMedalPoint;
        [SerializeField, Tooltip("分数")]
        UILabel    m_uiScoreNum;

        [SerializeField, Header("巅峰等级的开关")]
        private GameObject m_objPeakSwitch;

        #endregion

        List<UiCommonMedalPanel> m_ltPanel;

        public void SetUp(LanderBattlePointList model, UIEventListener.VoidDelegate _OnClick)
        {
            if (m_uiRankingIcon != null)
            {
                int nID = 0;
                // Ranks 1 to 3 map to fixed sprite IDs; any other rank leaves nID at 0, which
                // hides the icon.
                switch (model.nRank)
                {
                    case 1:
                        nID = 91202309;
                        break;
                    case 2:
                        nID = 91202310;
                        break;
                    case 3:
                        nID = 91202311;
                        break;
                }
                if (nID == 0)
                {
                    ToolsForUI.FastSetActive(m_uiRankingIcon, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(m_uiRankingIcon, true);
                    SetIcon(m_uiRankingIcon, nID);
                }
            }
            if (m_uiRankingNum != null)
            {
                // The numeric label is empty for ranks 3 and below (the badge replaces it), so a
                // rank of 0 or less shows neither a badge nor a number.
                m_uiRankingNum.text = model.nRank <= 3 ? string.Empty : model.nRank.ToString();
            }
            if (m_uiRoleName != null)
            {
                m_uiRoleName.text = model.GetPlayerName();
            }
            if (m_uiCampName != null)
            {
                CommonDesigner.SetObjectVisable(m_uiCampName.gameObject, false);
            }
            if (m_uiKillNum != null)
            {
                m_uiKillNum.text = model.nKillNum.ToString();
            }
            if (m_uiDeathNum != null)
            {
                m_uiDeathNum.text = model.nBeKillNum.ToString();
            }
            if (m_uiScoreNum != null)
            {
                m_uiScoreNum.text = model.nPoint.ToString();
            }
            // The job name is set only when the career ID is present in the RoleBase table;
            // otherwise the label keeps its previous text.
            if (m_uiJobName != null && AData<RoleBase>.Dict.ContainsKey(model.nCareer))
            {
                m_uiJobName.text = AData<RoleBase>.Dict[model.nCareer].oName;
            }

            // A level at or above the configured player maximum counts as peak and shows
            // nPeakLevel instead. For example, with a maximum of 60, a level of 60 and a peak
            // level of 12, the label shows 12 and the peak marker is turned on.
            var isPeak = GameConfigData.Get().player_max_level <= model.nLevel;
            var realLevel = isPeak ? model.nPeakLevel : model.nLevel;
            //如果等级是巅峰区间的 仿照匹配机制 机器人 需要随机
            if (model.BIsPlayerRobot())
            {
                // For robots, both the peak flag and the shown level come from
                // MathchingRobotLevel, which overwrites realLevel through ref.
                isPeak = CommonLogicDesigner.MathchingRobotLevel(model.nLevel, ref realLevel);
            }

            if (m_objPeakSwitch != null)
            {
                m_objPeakSwitch.SetActive(isPeak);
            }

            if (m_uiRoleLevel != null)
            {
                m_uiRoleLevel.text = realLevel.ToString();
            }

            Init(model, _OnClick);
        }

        private void Init(LanderBattlePointList model, UIEventListener.VoidDelegate _OnClick)
        {
            // Rebuilds the medal items only when both the mount table and the medal ID list exist;
            // otherwise any existing items are left in place.
            if (m_uiMedalPoint != null && model.ltCommendId != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltPanel, UiLogic);
                m_ltPanel = new List<UiCommonMedalPanel>();
                GameObject go = null;
                UiCommonMedalPanel panel = null;
                // At most six medals are shown; a created object without a UiCommonMedalPanel is
                // removed right away and not counted in the list.
                for (int i = 0, iMax = model.ltCommendId.Count > 6 ? 6 : model.ltCommendId.Count; i < iMax; i++)
                {
                    go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_BattleSettlementWindow/BattleSettlement_multikilliconModel.prefab", m_uiMedalPoint.transform);
                    if (go != null)
                    {
                        panel = go.GetComponent<UiCommonMedalPanel>();
                        if (panel == null)
                        {
                            UiLogic.RemovePanel(go);
                            continue;
                        }
                        panel.SetUp(model.ltCommendId[i]);
                        panel.EventOnClick = _OnClick;
                        m_ltPanel.Add(panel);
                    }
                }
                m_uiMedalPoint.Reposition();
            }
        }

        /// <summary>
        /// Clears the medal items through UiLogic before the base release, and only when UiLogic is
        /// still set.
        /// </summary>
        public override void Release()
        {
            if (UiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltPanel, UiLogic);
            }
            base.Release();
        }
    }
}
