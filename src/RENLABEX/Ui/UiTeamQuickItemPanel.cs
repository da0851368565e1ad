/*
 * Shows one team member's quick-info entry (head icon, name, level, HP bar, captain and speaker
 * marks), filled either from a CTeamMemberInfo through SetData or from a riding passenger through
 * ShowPassengerInfo. InitLogic must run first: it stores the main window logic, which SetData, the
 * depth code and Release all check, and it hooks the voice and ladder events. RefreshUiPanelDepth
 * lifts the head and captain icon parents above the window depth and records their original
 * depths, so each later call or Release can restore them first. Ladder enter and leave events
 * either hide the level UI or run SetData again with the stored member.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiTeamQuickItemPanel : NGUIPanelBase
    {

        #region 自动生成的勿动

        // <GenerateUiCodeBegin>
        public RenlabexUISprite m_aSpeakerSprite;
        public RenlabexUISprite m_aHeadIconSprite;
        public UILabel m_aMemberNameLabel;
        public RenlabexUISprite m_aMemberHpBar;
        public RenlabexUISprite m_aCaptainIcon;
        public RenlabexUISprite m_uiCarPassengerHpBar;

        // <GenerateUiCodeEnd>
        #endregion

        [HeaderAttribute("玩家等级")]
        [SerializeField]
        private UILabel m_PlayerLevel;
        [HeaderAttribute("巅峰等级需要显示的Ui")]
        [SerializeField]
        private GameObject m_uiObjPeakLevel;

        /// <summary>
        /// Set by SetData and read by the voice, HP and ladder handlers; it stays null until
        /// SetData receives a non-null member.
        /// </summary>
        CTeamMemberInfo m_aMemberInfo = null;//此成员对应的队伍数据
        UiMainWndLogic m_uiMainWndLogic = null;

        public CTeamMemberInfo aMemberInfo
        {
            get { return m_aMemberInfo; }
        }

        [TooltipAttribute("队伍信息头像信息")]
        [SerializeField]
		private List<Transform> m_ltTeamerHeadInfo = new List<Transform>();

        /// <summary>
        /// Holds the original depths of the panels in m_ltTeamerHeadInfo, one per non-null entry
        /// and in the same order, so ResetUiPanelDepth can undo the raised depths.
        /// </summary>
        List<int> m_ltInitPanelDepth = new List<int>();
        /// <summary>
        /// The window logic is stored before SetTeamerHeadInfoPanel runs, because that method
        /// returns early while it is null. Each event is removed before it is added, so calling
        /// InitLogic again still leaves one handler per event.
        /// </summary>
        public void InitLogic(UiMainWndLogic uiMainWndLogic,int nWindowDepth = 0)
        {
            m_uiMainWndLogic = uiMainWndLogic;
            SetTeamerHeadInfoPanel(nWindowDepth);
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnMemberVoice -= OnMemberVoice;
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnMemberVoice += OnMemberVoice;
            CGameMaster.Instance.MoudlePlay.LogicLadder.EventInLadder -= OnInLadder;
            CGameMaster.Instance.MoudlePlay.LogicLadder.EventInLadder += OnInLadder;
            CGameMaster.Instance.MoudlePlay.LogicLadder.EventLeaveLadder -= OnLeaveLadder;
            CGameMaster.Instance.MoudlePlay.LogicLadder.EventLeaveLadder += OnLeaveLadder;
            base.Init();
        }

        /// <summary>
        /// Reapplies the head panel depths against the new window depth; RefreshUiPanelDepth
        /// restores the old depths first so the offsets do not pile up.
        /// </summary>
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            SetTeamerHeadInfoPanel(nDepth);
        }

        /// <summary>
        /// The event carries a sprite id, and only the entry whose member has that id responds,
        /// showing the speaker sprite while bspeak is true.
        /// </summary>
        void OnMemberVoice(int nSpriteId)
        {
            if (null == m_aMemberInfo) return;
            if (null == m_aSpeakerSprite) return;
            if (nSpriteId == m_aMemberInfo.nSpriteID)
            {
                ToolsForUI.FastSetActive(m_aSpeakerSprite, m_aMemberInfo.bspeak);
            }
        }
        /// <summary>
        /// 设置头像部分的ui顺序
        /// </summary>
        /// <param name="nWindowDepth"></param>
        public void SetTeamerHeadInfoPanel(int nWindowDepth)
        {
            // Without the window logic no depths change, so a call made before InitLogic does
            // nothing.
            if (null == m_uiMainWndLogic) return;
            RefreshUiPanelDepth(nWindowDepth);
        }
        private void RefreshUiPanelDepth(int nWindowDepth)
        {
            // Depths from the previous call are restored before new ones are recorded; otherwise
            // the new originals would already include the old offset.
            if (null != m_ltInitPanelDepth)
            {
                ResetUiPanelDepth();
            }
            
            if (null != m_ltTeamerHeadInfo)
            {
                // The list is rebuilt from the parents of the head icon and captain icon,
                // replacing whatever was assigned in the inspector.
                m_ltTeamerHeadInfo.Clear();  
                if (null != m_aHeadIconSprite)
                {
                    m_ltTeamerHeadInfo.Add(m_aHeadIconSprite.gameObject.transform.parent);
                }
                if (null != m_aCaptainIcon)
                {
                    m_ltTeamerHeadInfo.Add(m_aCaptainIcon.gameObject.transform.parent);
                }

                UIPanel tempUiPanel = null;
                for (int idx = 0; idx < m_ltTeamerHeadInfo.Count; ++idx)
                {
                    if (null != m_ltTeamerHeadInfo[idx])
                    {
                        tempUiPanel = m_ltTeamerHeadInfo[idx].GetComponent<UIPanel>();
                        // Each panel gets one more than the previous one, and its own depth is
                        // added on top. For example, window depth 10 with head panel depth 2 and
                        // captain panel depth 3 gives 13 and 15, and 2 and 3 are recorded.
                        ++nWindowDepth;
                        // A zero is recorded for a transform without a UIPanel, so the recorded
                        // indexes keep matching the list.
                        m_ltInitPanelDepth.Add(null != tempUiPanel ? tempUiPanel.depth : 0);
                        if (null != tempUiPanel)
                        {
                            tempUiPanel.depth = nWindowDepth + tempUiPanel.depth;
                        }    
                    }
                }
            }
        }
        private void ResetUiPanelDepth()
        {
            if (null != m_ltInitPanelDepth)
            {
                if (null != m_ltTeamerHeadInfo)
                {
                    // Restoring needs one recorded depth per list entry. When the counts differ,
                    // for instance after a null entry was skipped, the depths are left as they are
                    // and only the record is cleared.
                    if (m_ltInitPanelDepth.Count == m_ltTeamerHeadInfo.Count)
                    {
                        UIPanel tempUiPanel = null;
                        for (int idx = 0; idx < m_ltTeamerHeadInfo.Count; ++idx)
                        {
                            tempUiPanel = m_ltTeamerHeadInfo[idx].GetComponent<UIPanel>();
                            if (null != tempUiPanel)
                            {
                                tempUiPanel.depth = m_ltInitPanelDepth[idx];
                            }
                        }
                    }
                    m_ltInitPanelDepth.Clear();
                }
            }
        }

        /// <summary>
        /// 设置队员的状态,是否显示高亮状态
        /// </summary>
        /// <param name="bIsTrue"></param>
        public void SetupTeamMemberState(bool bIsTrue)
        {
           // The speaker mark is always hidden here and comes back only through OnMemberVoice.
           if (null != m_aSpeakerSprite)
            {
                ToolsForUI.FastSetActive(m_aSpeakerSprite, false);
            }
            if (null != m_aHeadIconSprite)
            {
                // Passing false (offline) greys the icon, HP bar and captain icon and turns the
                // name grey. Passing true gives the name one of two fixed colours, chosen by the
                // member's eSex.
                m_aHeadIconSprite.gray = !bIsTrue;
            }
            if (null != m_aMemberHpBar)
            {
                m_aMemberHpBar.gray = !bIsTrue;
            }
            if (null != m_aCaptainIcon)
            {
                m_aCaptainIcon.gray = !bIsTrue;
            }
            if (null != m_aMemberNameLabel)
            {
                if (!bIsTrue)
                {
                    m_aMemberNameLabel.color = Color.gray;
                }
                else
                {
                    m_aMemberNameLabel.color = (m_aMemberInfo.eSex == E_Sex.E_Sex_Boy) ? new Color(0.19f, 0.69f, 1f) : new Color(0.98f, 0.63f, 0.85f);
                }
            }
            
        }
        public override void Release()
        {
            // The voice handler is removed unconditionally. The HP and ladder handlers are removed
            // only if InitLogic supplied a window logic, which is then dropped along with UiLogic.
            CGameMaster.Instance.MoudlePlay.SocialLogic.OnMemberVoice -= OnMemberVoice;
            if (null != m_aSpeakerSprite)
            {
                ToolsForUI.FastSetActive(m_aSpeakerSprite, false);
            }
            // Depths are restored while the head transforms are still referenced, before this
            // panel is removed from the window logic.
            ResetUiPanelDepth();
            if (null != m_ltInitPanelDepth)
            {
                m_ltInitPanelDepth.Clear();
            }
            if (m_uiMainWndLogic != null)
            {
                m_uiMainWndLogic.EventTeamMemberHpUpdate -= RefreshMemberHp;
                CGameMaster.Instance.MoudlePlay.LogicLadder.EventInLadder -= OnInLadder;
                CGameMaster.Instance.MoudlePlay.LogicLadder.EventLeaveLadder -= OnLeaveLadder;
                m_uiMainWndLogic.RemovePanel(gameObject);
                m_uiMainWndLogic = null;
                UiLogic = null;
            }
            base.Release();
        }

        /// <summary>
        /// 设置队员数据
        /// </summary>
        /// <param name="aTeamMemberInfo"></param>
        public void SetData(CTeamMemberInfo aTeamMemberInfo)
        {
            // With no window logic or no member nothing changes, and the previously stored member
            // stays in place.
            if (null == m_uiMainWndLogic || null == aTeamMemberInfo) return;
            // Rebinding the HP event here lets RefreshMemberHp follow later HP updates for this
            // member.
            m_uiMainWndLogic.EventTeamMemberHpUpdate -= RefreshMemberHp;
            m_uiMainWndLogic.EventTeamMemberHpUpdate += RefreshMemberHp;
            m_aMemberInfo = aTeamMemberInfo;

            RoleBase roleData = null;
            // The head icon comes from the RoleBase row keyed by nJobId and is picked by sex. A
            // missing row or an empty icon name keeps the current icon.
            if (AData<RoleBase>.Dict.ContainsKey(m_aMemberInfo.nJobId))
            {
                roleData = AData<RoleBase>.Dict[m_aMemberInfo.nJobId];
            }
            if (null != m_aHeadIconSprite && null != roleData)
            {
                string szIconName = roleData.GetHeadIconBySex(m_aMemberInfo.eSex);
                if (!string.IsNullOrEmpty(szIconName))
                {
                    SetIcon(m_aHeadIconSprite, szIconName);
                }
                
            }
            if (null != m_PlayerLevel)
            {
                int nMatchingLevel = 0;
                bool bIsPlayer = false;
                // Players and robots go through different helpers that fill nMatchingLevel. The
                // bool each helper returns drives both the peak-level object and the colour tag of
                // the level text.
                if (aTeamMemberInfo.bPlayer)
                {
                    bIsPlayer = CommonLogicDesigner.GetOtherPlayerLevel(aTeamMemberInfo.nLevel, aTeamMemberInfo.PeakLevel,ref nMatchingLevel);
                
                }
                else
                {
                    bIsPlayer = CommonLogicDesigner.MathchingRobotLevel(aTeamMemberInfo.nLevel,ref nMatchingLevel);
                }
                CommonDesigner.SetObjectVisable(m_uiObjPeakLevel, bIsPlayer && !CGameMaster.Instance.MoudlePlay.LogicLadder.IsChangeUIInLadder);
                // In the ladder UI mode the level label is hidden. Otherwise it shows a colour tag
                // followed by the level; for example, a true helper result with level 50 gives
                // "[EDEDED]50".
                if (CGameMaster.Instance.MoudlePlay.LogicLadder.IsChangeUIInLadder)
                {
                    ToolsForUI.FastSetActive(m_PlayerLevel, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(m_PlayerLevel, true);
                    m_PlayerLevel.text = (bIsPlayer ? "[EDEDED]" : "[CBAD88]") + nMatchingLevel;
                }                
            }
            if (null != m_aMemberNameLabel)
            {
                m_aMemberNameLabel.text = m_aMemberInfo.strRoleName;
            }

            SetupTeamMemberState(aTeamMemberInfo.bIsOnline);

            if (null != m_aMemberHpBar)
            {
                // The fill is current HP over max HP as floats; for example, 300 of 1200 gives
                // 0.25.
                m_aMemberHpBar.fillAmount = (float)m_aMemberInfo.nCurHp / (float)m_aMemberInfo.nMaxHp;
            }
            if (null != m_aCaptainIcon)
            {
                m_aCaptainIcon.gameObject.SetActive(aTeamMemberInfo.bIsLeader);
            }
        }

        /// <summary>
        /// Called through the window logic's HP event. It reads the stored member object, so it
        /// shows whatever HP that object holds at the time.
        /// </summary>
        private void RefreshMemberHp()
        {
            if (null != m_aMemberInfo && null != m_aMemberHpBar)
            {
                m_aMemberHpBar.fillAmount = (float)m_aMemberInfo.nCurHp / (float)m_aMemberInfo.nMaxHp;
            
            }

        }


        //设置搭乘者的头像信息
        public void ShowPassengerInfo(COtherPlayerSprite OtherSprite)
        {
            if (null == OtherSprite) { return; }
            RoleBase roleData = null;
            // The passenger's role row is looked up by its own role data id rather than by a job
            // id.
            if (AData<RoleBase>.Dict.ContainsKey(OtherSprite.DataRoleBase.iId))
            {
                roleData = AData<RoleBase>.Dict[OtherSprite.DataRoleBase.iId];
            }
            if (null != m_aHeadIconSprite && null != roleData)
            {
                SetIcon(m_aHeadIconSprite, roleData.GetHeadIconBySex(OtherSprite.Sex));
            }
            if (null != m_aMemberNameLabel)
            {
                m_aMemberNameLabel.text = OtherSprite.Name;
            }
            // Both passenger bars are filled once here from the sprite's fight properties.
            OnOtherHpChange(OtherSprite);
            OnOtherEnergyChange(OtherSprite);
        }

        private void OnOtherHpChange(COtherPlayerSprite OtherSprite)
        {
            // The main bar shows the WuJiaShouHuHpMax property over hpMax; when hpMax is zero or
            // less, the bar keeps its previous fill.
            float fWjHp = OtherSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.WuJiaShouHuHpMax];
            float fMaxHp = OtherSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.hpMax];
            if (null != m_aMemberHpBar && fMaxHp > 0.0f)
            {
                float fCalculateHp = fWjHp / fMaxHp;
                m_aMemberHpBar.fillAmount = fCalculateHp;
            }
        }
        private void OnOtherEnergyChange(COtherPlayerSprite OtherSprite)
        {
            // Energy goes to m_uiCarPassengerHpBar as currentEnergy over E_MaxEnergy, and the
            // update is skipped when the maximum is not positive.
            float fCurEnergy = OtherSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.currentEnergy];
            float fMaxEnergy = OtherSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_MaxEnergy];
            if (null != m_uiCarPassengerHpBar && fMaxEnergy > 0.0f)
            {
                float fCalculateHp = fCurEnergy / fMaxEnergy;
                m_uiCarPassengerHpBar.fillAmount = fCalculateHp;
            }
        }

        private void OnInLadder(ELadderType ladderType)
        {
            RefreshLadderHideUi();
        }
        private void OnLeaveLadder(ELadderType ladderType)
        {
            RefreshLadderHideUi();
        }
        /// <summary>
        /// Entering the ladder UI mode hides the level label and the peak object. Leaving it runs
        /// SetData again with the stored member, which redraws the level, or returns early if no
        /// member was ever set.
        /// </summary>
        private void RefreshLadderHideUi()
        {
            if (CGameMaster.Instance.MoudlePlay.LogicLadder.IsChangeUIInLadder)
            {
                ToolsForUI.FastSetActive(m_PlayerLevel, false);
                CTools.SetActive(m_uiObjPeakLevel, false);
            }
            else
            {
                SetData(m_aMemberInfo);
            }
        }

    }
}
