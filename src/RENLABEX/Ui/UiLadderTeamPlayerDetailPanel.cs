/*
 * Fills one player's row on a ladder team battle result screen. SetUp stores the logic and the
 * player's LanderBattlePointList model, then pushes the model into nested serializable helpers.
 * One writes kill, damage and damage-taken figures and turns per-stat bests green using a bit
 * mask. Another fills skill slots and rebuilds medal icons, and two button wrappers cover
 * add-friend and like. The friend and like flags set in SetUp are changed by the button clicks and
 * consulted by SetAddFirOrZan. SetPandectOrDetailn turns the damage view or the skill view on and
 * the other off.
 */
using System.Collections.Generic;
using System.Text;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLadderTeamPlayerDetailPanel : NGUIPanelBase
    {
        /// <summary>
        /// Unity creates and fills this group from the inspector, so its SetUp must run before
        /// SetUpNumColor reads m_nResiltMaxNum.
        /// </summary>
        [System.Serializable]
        public class LadderTeamPlayerHurtDetail
        {
            [SerializeField, Tooltip("伤害面板的显示开关")]
            private GameObject uiPlayerHurtSwitch;

            [SerializeField, Tooltip("击杀数")]
            private UILabel uiKillNum;

            [SerializeField, Tooltip("助攻数")]
            private UILabel uiAssistNum;

            [SerializeField, Tooltip("伤害值")]
            private UILabel uiDamageNum;

            [SerializeField, Tooltip("伤害百分比")]
            private UILabel uiDamagePercent;

            [SerializeField, Tooltip("伤害进度条")]
            private UIProgressBar uiDamageProgressBar;

            [SerializeField, Tooltip("承受伤害值")]
            private UILabel uiSustainNum;

            [SerializeField, Tooltip("承受伤害百分比")]
            private UILabel uiSustainPercent;

            [SerializeField, Tooltip("承受伤害进度条")]
            private UIProgressBar uiSustainProgressBar;

            /// <summary>
            /// Bit mask of stats this player leads; bit n set marks the ELadderResultMaxType whose
            /// value is n.
            /// </summary>
            private int m_nResiltMaxNum;


            public void SetUp(LanderBattlePointList model,int nResiltMaxNum)
            {
                m_nResiltMaxNum = nResiltMaxNum;

                if (uiKillNum != null)
                {
                    uiKillNum.text = " x " + SetUpNumColor(model.nKillNum, ELadderResultMaxType.Kill);
                }

                if (uiAssistNum != null)
                {
                    uiAssistNum.text = " x " + SetUpNumColor(model.nBeKillNum, ELadderResultMaxType.BeKill);
                }

                if (uiDamageNum != null)
                {
                    uiDamageNum.text = SetUpNumColor(model.nHurtValue, ELadderResultMaxType.Hurt);
                }

                if (uiDamagePercent != null)
                {
                    // Percent fields count 10000 as the full bar, so dividing gives a 0 to 1
                    // fraction that the "p" format prints as a percent, e.g. 2534 becomes 0.2534
                    // and prints as about 25.34 %.
                    uiDamagePercent.text = SetUpNumColor(model.nHurtPercent / 10000f, ELadderResultMaxType.Hurt, "p");
                }

                if (uiDamageProgressBar != null)
                {
                    uiDamageProgressBar.value = model.nHurtPercent / 10000f;
                }

                if (uiSustainNum != null)
                {
                    uiSustainNum.text = SetUpNumColor(model.nBeHurtValue, ELadderResultMaxType.BeHurt);
                }

                if (uiSustainPercent != null)
                {
                    uiSustainPercent.text = SetUpNumColor(model.nBeHurtPercent / 10000f, ELadderResultMaxType.BeHurt, "p");
                }

                if (uiSustainProgressBar != null)
                {
                    uiSustainProgressBar.value = model.nBeHurtPercent / 10000f;
                }
            }

            private string SetUpNumColor(float nNum, ELadderResultMaxType eType, string strDispose = null)
            {
                // A set bit for this stat wraps the number in the NGUI colour tags [00ff00] and
                // [-]; e.g. with mask 4 only the type whose value is 2 turns green.
                if ((m_nResiltMaxNum & (1 << (int)eType)) > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    switch (eType)
                    {
                        case ELadderResultMaxType.BeHurt:
                            sb.Append("[00ff00]");
                            break;
                        case ELadderResultMaxType.BeKill:
                            sb.Append("[00ff00]");
                            break;
                        case ELadderResultMaxType.Hurt:
                            sb.Append("[00ff00]");
                            break;
                        case ELadderResultMaxType.Kill:
                            sb.Append("[00ff00]");
                            break;
                    }
                    // strDispose is a numeric format string; null or empty falls back to the
                    // float's default ToString.
                    if (!string.IsNullOrEmpty(strDispose))
                    {
                        sb.Append(nNum.ToString(strDispose));
                    }
                    else
                    {
                        sb.Append(nNum);
                    }
                    sb.Append("[-]");
                    return sb.ToString();
                }
                else
                {
                    if (!string.IsNullOrEmpty(strDispose))
                    {
                        return nNum.ToString(strDispose);
                    }
                    else
                    {
                        return nNum.ToString();
                    }
                }

            }

            public void SetAction(bool bAction)
            {
                if (uiPlayerHurtSwitch != null)
                {
                    uiPlayerHurtSwitch.SetActive(bAction);
                }
            }
        }

        [System.Serializable]
        public class SkillIcon
        {
            [SerializeField, Tooltip("技能图标")]
            private UISprite uiSkillIcon;

            [SerializeField, Tooltip("技能开关")]
            private GameObject objSkillSwitch;

            /// <summary>
            /// Skill id 0 means an empty slot, and the slot is hidden. That only happens when the
            /// switch object is assigned. Otherwise the lookup still runs for id 0. An id missing
            /// from the table sets no icon.
            /// </summary>
            public void SetUp(int skillID, NGUIPanelBase aNGuiPanel)
            {
                if (objSkillSwitch != null)
                {
                    if (skillID == 0)
                    {
                        objSkillSwitch.SetActive(false);
                        return;
                    }
                    else
                    {
                        objSkillSwitch.SetActive(true);
                    }
                }

                SkillTemplate aSkill = null;
                AData<SkillTemplate>.Dict.TryGetValue(skillID, out aSkill);

                if (uiSkillIcon != null && aSkill != null)
                {
                    aNGuiPanel.SetIcon(uiSkillIcon, aSkill.icon);
                }
            }


        }

        [System.Serializable]
        public class LadderTeamPlayerSkill
        {
            [SerializeField, Tooltip("装备的技能")]
            private List<SkillIcon> ltSkillIcon;

            [SerializeField, Tooltip("勋章挂点")]
            private UITable uiExploitTable;

            [SerializeField, Tooltip("数据的开关")]
            private GameObject uiPlayerDataSwitch;

            private List<UiCommonMedalPanel> m_ltPanel; 

            public void Setup(LanderBattlePointList model, BomberUiLogicBase UiLogic, NGUIPanelBase aNGuiPanel, UIEventListener.VoidDelegate click = null)
            {
                // Slots beyond the model's skill list receive id 0, which SkillIcon treats as an
                // empty slot, so they don't keep an earlier player's icon when their switch is
                // assigned.
                if (ltSkillIcon != null)
                {
                    //生成显示
                    for (int i = 0; i < ltSkillIcon.Count; i++)
                    {
                        if (i < model.ltSkillid.Count)
                        {
                            ltSkillIcon[i].SetUp(model.ltSkillid[i], aNGuiPanel);
                        }
                        else
                        {
                            ltSkillIcon[i].SetUp(0, aNGuiPanel);
                        }
                    }
                }

                // Medals are rebuilt only when the model has a commend list; with a null list the
                // previous medal panels stay.
                if (uiExploitTable != null && model.ltCommendId != null)
                {
                    ToolsForUI.ClearPanelList<UiCommonMedalPanel>(ref m_ltPanel, UiLogic);
                    m_ltPanel = new List<UiCommonMedalPanel>();

                    GameObject objMedal = null;
                    UiCommonMedalPanel uiMedal = null;
                    //遍历服务器发过来的数据
                    for (int i = 0; i < model.ltCommendId.Count; i++)
                    {
                        objMedal =
                            UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_BattleSettlementWindow/BattleSettlement_multikilliconModel.prefab", uiExploitTable.transform);

                        if (objMedal != null)
                        {
                            uiMedal = objMedal.GetComponent<UiCommonMedalPanel>();

                            // A loaded object without the medal component is handed back to the
                            // logic instead of being kept, so m_ltPanel holds only usable panels.
                            if (uiMedal == null)
                            {
                                UiLogic.RemovePanel(objMedal);
                                continue;
                            }

                            uiMedal.SetUp(model.ltCommendId[i]);
                            // Every medal shares one click delegate; from the outer panel it opens
                            // the medal instructions window.
                            uiMedal.EventOnClick = click;
                            //3,记录
                            m_ltPanel.Add(uiMedal);
                        }
                    }
                    // Reposition runs immediately, laying the table out once after all medals are
                    // added.
                    uiExploitTable.Reposition();
                }
            }

            /// <summary>
            /// Resolves ids to medal data, dropping ids absent from the table, and sorts by weight;
            /// null input gives null and an empty list gives an empty list.
            /// </summary>
            private List<LadderMedalData> GetListMedal(List<int> ltDataId)
            {
                if (ltDataId == null)
                {
                    return null;
                }

                List<LadderMedalData> ltMedal = new List<LadderMedalData>();
                LadderMedalData aLDMedalData = null;
                for (int i = 0; i < ltDataId.Count; i++)
                {
                    if (AData<LadderMedalData>.Dict.TryGetValue(ltDataId[i], out aLDMedalData))
                    {
                        ltMedal.Add(aLDMedalData);
                    }
                }
                ltMedal.Sort(MedalDataSort);

                return ltMedal;
            }


            /// <summary>
            /// Ascending by nWeight; equal weights return 0, and List.Sort is not stable, so their
            /// relative order is unspecified.
            /// </summary>
            private int MedalDataSort(LadderMedalData x, LadderMedalData y)
            {
                if (x.nWeight > y.nWeight)
                {
                    return 1;
                }
                else if (y.nWeight > x.nWeight)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }


            public void Release(BomberUiLogicBase UiLogic)
            {
                ToolsForUI.ClearPanelList<UiCommonMedalPanel>(ref m_ltPanel, UiLogic);
            }


            public void SetAction(bool bAction)
            {
                if (uiPlayerDataSwitch != null)
                {
                    uiPlayerDataSwitch.SetActive(bAction);
                }
            }
        }

        /// <summary>
        /// Wraps one button object: hiding the object removes the button, and its click handler can
        /// be set.
        /// </summary>
        [System.Serializable]
        public class LadderTeamBtnChange
        {
            [SerializeField, Tooltip("按钮的碰撞")]
            private GameObject uiButten;

            public void SetAction(bool bAction)
            {
                if (uiButten != null)
                {
                    uiButten.SetActive(bAction);
                }
            }

            public void AddEventClick(UIEventListener.VoidDelegate click)
            {
                if (uiButten != null)
                {
                    // Assigning onClick replaces the previous handler, so SetUp can run repeatedly
                    // without stacking clicks.
                    UIEventListener.Get(uiButten).onClick = click;
                }
            }
        }


        [SerializeField, Header("需要切换的挂点"), Tooltip("伤害面板")]
        private LadderTeamPlayerHurtDetail m_uiHurtPanel;

        [SerializeField, Tooltip("技能面板")]
        private LadderTeamPlayerSkill m_uiSkillPanel;

        [SerializeField, Tooltip("好友")]
        private LadderTeamBtnChange m_uiBtnAddFir;

        [SerializeField, Tooltip("点赞")]
        private LadderTeamBtnChange m_uiBtnZan;

        [SerializeField, Header("常规UI"), Tooltip("玩家头像")]
        private UISprite m_uiPlayerIcon;

        [SerializeField, Tooltip("名字")]
        private UILabel m_uiPlayerName;

        [SerializeField, Tooltip("性别")]
        private UISprite m_uiPlayerSex;

        [SerializeField, Tooltip("等级")]
        private UILabel m_uiPlayerLv;

        [SerializeField, Tooltip("巅峰等级背景")]
        private GameObject m_uiPlayerPaekLvBgSwitch;

        [SerializeField, Tooltip("右上角段位图标")]
        private UISprite m_uiPlayerLvIcon;

        [SerializeField, Tooltip("头衔")]
        private UISprite m_uiCamp;

        [SerializeField, Tooltip("MVP开关")]
        private GameObject m_uiMVPSwitch;

        [SerializeField, Tooltip("MVP分数")]
        private UILabel m_uiMvpPoint;

        [SerializeField, Tooltip("分数")]
        private UILabel m_uiPoint;

        [SerializeField, Tooltip("玩家自己的开关")]
        private GameObject m_uiIsUse;

        /// <summary>
        /// m_bHaveFir true keeps the friend button hidden; m_bZen true keeps the like button
        /// hidden.
        /// </summary>
        private bool m_bHaveFir = false;
        private bool m_bZen = false;

        private UiLadderTeamDetailsResultLogic m_iUiLogic;

        private RENLABEX.Game.LanderBattlePointList m_aModel;

        public void SetUp(LanderBattlePointList model,UiLadderTeamDetailsResultLogic _uiLogic, int nResiltMaxNum,bool bIsMe, bool bAddFir)
        {
            m_iUiLogic = _uiLogic;
            m_aModel = model;

            // Logic and model are stored before this check, so a null model still replaces the
            // previous one while leaving the widgets as they were.
            if (m_iUiLogic == null || m_aModel == null)
            {
                return;
            }

            RoleBase aRoleBase = null;

            if (m_uiPlayerIcon != null)
            {
                // The head icon depends on both career and sex; an unknown career leaves the
                // previous sprite.
                if (AData<RoleBase>.Dict.TryGetValue(model.nCareer, out aRoleBase))
                {
                    SetIcon(m_uiPlayerIcon, aRoleBase.GetHeadIconBySex(model.eSex));
                }
            }

            if (m_uiHurtPanel != null)
            {
                m_uiHurtPanel.SetUp(model, nResiltMaxNum);
            }

            if (m_uiSkillPanel != null)
            {
                // Medal panels are created through the inherited UiLogic, while clicks on them go
                // through OnClickMedal to the stored _uiLogic.
                m_uiSkillPanel.Setup(model, UiLogic, this, OnClickMedal);
            }

            if (m_uiPlayerName != null)
            {
                m_uiPlayerName.text = model.GetPlayerName();
            }

            int nLevel = model.nLevel;
            bool bPlakLevelState = false;

            // Robots and real players convert level differently; either call writes the displayed
            // level into nLevel and returns whether the peak-level background shows.
            if (model.BIsPlayerRobot())
            {
                bPlakLevelState = CommonLogicDesigner.MathchingRobotLevel(model.nLevel, ref nLevel);
            }
            else
            {
                bPlakLevelState = CommonLogicDesigner.GetOtherPlayerLevel(model.nLevel, model.nPeakLevel, ref nLevel);
            }

            if (m_uiPlayerLv != null)
            {
                m_uiPlayerLv.text = nLevel.ToString();
            }

            if (m_uiPlayerPaekLvBgSwitch != null)
            {
                m_uiPlayerPaekLvBgSwitch.SetActive(bPlakLevelState);
            }

            if (m_uiPlayerLvIcon != null)
            {
                LadderBigLevelData aLData = null;
                // The rank icon follows nLadderBigGrade; a grade missing from the table leaves the
                // sprite unchanged.
                AData<LadderBigLevelData>.Dict.TryGetValue(model.nLadderBigGrade, out aLData);
                if (aLData != null)
                {
                    SetIcon(m_uiPlayerLvIcon, aLData.nSmallIcon);
                }
            }

            //没有数据 先隐藏
            if (m_uiCamp != null)
            {
                CommonDesigner.SetObjectVisable(m_uiCamp.gameObject, false);
            }

            if (m_uiMVPSwitch != null)
            {
                m_uiMVPSwitch.SetActive(model.bIsMvp);
            }

            if (m_uiMvpPoint != null)
            {
                m_uiMvpPoint.gameObject.SetActive(model.bIsMvp);
                // nPoint holds the score times 100, e.g. 1234 shows as 12.3 after F1 rounding; MVP
                // rows show this label and hide the plain one, other rows the reverse, with the
                // same text on both.
                m_uiMvpPoint.text = (model.nPoint / 100f).ToString("F1");
            }

            if (m_uiPoint != null)
            {
                m_uiPoint.gameObject.SetActive(!model.bIsMvp);
                m_uiPoint.text = (model.nPoint / 100f).ToString("F1");

            }
            // Equals bIsMe || !bAddFir, so the friend button is offered only on another player's
            // row with bAddFir true; e.g. bIsMe false and bAddFir true gives false, and the button
            // shows unless the row is a robot.
            m_bHaveFir = !(!bIsMe && bAddFir);
            // The like button is hidden on the player's own row.
            m_bZen = bIsMe;

            if (m_uiIsUse != null)
            {
                m_uiIsUse.SetActive(bIsMe);
            }

            //好友按钮
            if (m_uiBtnAddFir != null)
            {
                m_uiBtnAddFir.AddEventClick(OnClickBtnAddFir);
                // The handler is attached before visibility is set, so it is in place even while
                // the button starts hidden.
                m_uiBtnAddFir.SetAction(!m_bHaveFir && !m_aModel.BIsPlayerRobot());
            }

            //赞按钮
            if (m_uiBtnZan != null)
            {
                m_uiBtnZan.AddEventClick(OnClickBtnZan);
                m_uiBtnZan.SetAction(!m_bZen);
            }
        }

        private void OnClickMedal(GameObject go)
        {
            // Attached to every medal in SetUp; it opens the instructions window through the logic
            // stored there.
            m_iUiLogic.OpenMedalInstructionsWindow();
        }

        /// <summary>
        /// 点击按钮赞
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBtnZan(GameObject go)
        {
            // Liking only flips the local flag and hides the button; this method sends no request.
            m_bZen = true;

            if (m_uiBtnZan != null)
            {
                m_uiBtnZan.SetAction(!m_bZen);
            }
        }

        /// <summary>
        /// 点击按钮的好友
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBtnAddFir(GameObject go)
        {
            // The flag is set without checking any result of AddFriend, so the button hides
            // whatever the request's outcome.
            m_bHaveFir = true;

            if (m_iUiLogic != null)
            {
                m_iUiLogic.AddFriend(m_aModel.spriteId);
            }

            if (m_uiBtnAddFir != null)
            {
                m_uiBtnAddFir.SetAction(!m_bHaveFir);
            }
        }

        /// <summary>
        /// True shows the damage view and hides the skill view; false does the reverse.
        /// </summary>
        public void SetPandectOrDetailn(bool _bo)
        {
            //3,设置 hurt显示
            if (m_uiHurtPanel != null)
            {
                m_uiHurtPanel.SetAction(_bo);
            }

            //4,设置 skill显示
            if (m_uiSkillPanel != null)
            {
                m_uiSkillPanel.SetAction(!_bo);
            }
        }

        public void SetAddFirOrZan(bool _bo)
        {
            // Before SetUp has stored a model this does nothing.
            if (m_aModel == null)
            {
                return;
            }

            if (m_uiBtnAddFir != null)
            {
                // True offers the friend button and hides like, false the reverse, each still
                // gated by its flag; robots never get the friend button.
                m_uiBtnAddFir.SetAction(_bo && !m_bHaveFir && !m_aModel.BIsPlayerRobot());
            }
            if (m_uiBtnZan != null)
            {
                m_uiBtnZan.SetAction(!_bo && !m_bZen);
            }
        }
    }
}
