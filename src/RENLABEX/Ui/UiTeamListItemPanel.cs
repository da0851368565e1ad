/*
 * A single row of a team list, showing one team and sending a request to join it. SetData fills
 * the labels and icons from a CTeamListItemInfo and the static lookup tables. A click on apply
 * goes through these checks in order: is the team full, is its target open, and for instance
 * targets, is the instance group switched on. The row then asks for difficulty info and applies
 * only once RefreshMatchDifficultyInfo gets the reply. Init keeps the apply label's text so
 * Release can restore it, and Release also clears the delegates, removes the panel and drops the
 * reply subscription.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// The row never sends an application itself; it only raises EventShowTeamInfo or
    /// EventApplyForOneTeam with the team id, and the owner of those delegates acts on it.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiTeamListItemPanel : NGUIPanelBase
    {
        public delegate void DelegateShowTeamInfo(int nTeamID);
        public delegate void DelegateApplyForOneTeam(int nTeamID);

        public DelegateShowTeamInfo EventShowTeamInfo;
        public DelegateApplyForOneTeam EventApplyForOneTeam;

        public UISprite m_aInstanceIconSprite;
        public UILabel m_aInstanceNameLabel;
        [HeaderAttribute("等级/巅峰等级")][SerializeField]
        public UILabel m_aInstanceDifficultyLevelLabel;

        public UILabel m_aTeamNameLabel;
        public UILabel m_aTeamCaptainNameLabel;
        public UILabel m_aTeamMemberCountLabel;
        public UILabel m_aLabelApply;
        
        [HeaderAttribute("申请按钮")][SerializeField] private GameObject m_ApplyBtn;
        [HeaderAttribute("已申请按钮")][SerializeField] private GameObject m_HasAppliedBtn;

        [HeaderAttribute("队长头像Icon")][SerializeField] UISprite m_CaptainHeadIcon;
        [HeaderAttribute("队长性别Icon")][SerializeField] UISprite m_CaptainSexIcon;
        [HeaderAttribute("队长巅峰等级Icon")][SerializeField] UISprite m_CaptainLimitIcon;

        [HeaderAttribute("名称Table")][SerializeField] UITable m_InfoTable;
        [HeaderAttribute("队员图标")][SerializeField] RenlabexUISprite[] m_MemIcon = null;
        [HeaderAttribute("头衔")][SerializeField] UISprite m_uispriteHonorLevel; //队伍等级
        [HeaderAttribute("玩家自己进队要求说明")][SerializeField] UILabel m_uiTeamLevel; //玩家自己进队的个人要求说明
        [HeaderAttribute("队伍有增益的提示")][SerializeField] GameObject m_objAddon;
        public UILabel m_UnionName;

        /// <summary>
        /// Only SetData assigns this, and only with a non-null item; both click handlers read it,
        /// so SetData is expected to run before the row can be clicked.
        /// </summary>
        private CTeamListItemInfo m_aTeamItem;
        /// <summary>
        /// Text of m_aLabelApply as it was at Init, written back in Release so the label leaves
        /// with its starting text.
        /// </summary>
        private string m_strApplyBack = string.Empty;

        private UiTeamListLogic m_uiTeamListLogic;

        public override void Release()
        {
            // Only a row attached to a UiLogic has its delegates cleared and its GameObject
            // removed through that logic.
            if (UiLogic != null)
            {
                if (m_aLabelApply != null)
                {
                    m_aLabelApply.text = m_strApplyBack;
                }

                this.EventShowTeamInfo = null;
                this.EventApplyForOneTeam = null;
                this.UiLogic.RemovePanel(this.gameObject);
            }

            // OnClickApplyForTeam may have left RefreshMatchDifficultyInfo subscribed while it
            // waits for a reply, so it is removed here; removing a handler that was never added
            // does nothing in C#.
            if (m_uiTeamListLogic != null)
                m_uiTeamListLogic.iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo -= RefreshMatchDifficultyInfo;

            base.Release();
        }

        public override void Init()
        {
            base.Init();

            if (m_aLabelApply != null)
            {
                // Captured before any other code can change the label, so Release has the original
                // text to restore.
                m_strApplyBack = m_aLabelApply.text;
            }
            // Every Init puts the row back in the not-yet-applied state, showing the apply button
            // and hiding the applied one.
            CommonDesigner.SetObjectVisable(m_ApplyBtn, true);
            CommonDesigner.SetObjectVisable(m_HasAppliedBtn, false);
        }

        public void InitLogic(UiTeamListLogic uiTeamListLogic)
        {
            // The logic must be stored for the apply click to do anything and for Release to
            // unsubscribe from the difficulty event.
            m_uiTeamListLogic = uiTeamListLogic;
            Init();
        }

        /// <summary>
        /// Swaps the buttons one way only; only Init brings the apply button back.
        /// </summary>
        public void SetApplied()
        {
            CommonDesigner.SetObjectVisable(m_ApplyBtn, false);
            CommonDesigner.SetObjectVisable(m_HasAppliedBtn, true);
        }

        public int TeamId
        {
            get
            {
                // Returns 0 until SetData has stored an item.
                if (m_aTeamItem != null)
                {
                    return m_aTeamItem.nTeamID;
                }
                else
                {
                    return 0;
                }
            }
        }

        public void SetData(CTeamListItemInfo aTeamItem)
        {
            // A null item leaves the previous data and every widget as it was.
            if (aTeamItem == null)
            {
                return;
            }

            m_aTeamItem = aTeamItem;

            TeamMatchingData aTargetData;
            // If the target is not in the table, the instance name and icon are left untouched and
            // keep whatever an earlier call showed.
            if (TeamMatchingData.Dict.TryGetValue((int)aTeamItem.eTarget, out aTargetData))
            {
                if (m_aInstanceNameLabel != null)
                {
                    var instances = aTargetData.GetInstancesOrderByDiffcult();
                    // A target without an instance list shows its static TargetName, skipped if
                    // null; otherwise the name is resolved for this team's nInstanceId.
                    if (instances == null)
                    {
                        { if (null != aTargetData.TargetName) m_aInstanceNameLabel.text = aTargetData.TargetName;}
                    }
                    else
                        m_aInstanceNameLabel.text = aTargetData.GetTargetName(aTeamItem.nInstanceId);
                        
                }

                if (aTargetData != null && m_aInstanceIconSprite != null)
                {
                    SetIcon(m_aInstanceIconSprite, aTargetData.TargetIcon, null);
                }
            }

            //玩家自己的进队要求
            if (m_uiTeamLevel != null)
            {
                m_uiTeamLevel.text = aTeamItem.TeamContent;
            }

            if (m_aTeamNameLabel != null)
            {
                m_aTeamNameLabel.text = m_aTeamItem.strTeamName;
            }

            if (m_aTeamCaptainNameLabel != null)
            {
                m_aTeamCaptainNameLabel.text = m_aTeamItem.strLeaderName;
            }

            if (m_aTeamMemberCountLabel != null)
            {
                // Shown as, for example, "3/5": the cap of 5 is fixed here and is the same limit
                // OnClickApplyForTeam enforces.
                m_aTeamMemberCountLabel.text = m_aTeamItem.nMemberCount.ToString() + "/" + 5;
            }

            SetHonorIconByID(m_uispriteHonorLevel, m_aTeamItem.nHonorLevel, m_aTeamItem.CaptainCareerId);              

            int nSexIconID = CommonLogicDesigner.GetSexIconID((E_Sex)m_aTeamItem.CaptainSex);
            SetIcon(m_CaptainSexIcon, nSexIconID, null);
            if (m_CaptainSexIcon != null)
            {
                 m_CaptainSexIcon.UpdateAnchors();
            }

            int nDisplayLevel = 0;
            // nDisplayLevel starts at 0 and is whatever GetOtherPlayerLevel writes into it; the
            // method's bool result alone decides whether the peak-level icon is shown.
            if (CommonLogicDesigner.GetOtherPlayerLevel(m_aTeamItem.CaptainLevel, m_aTeamItem.CaptainPeakLevel, ref nDisplayLevel))
            {
                CommonDesigner.SetObjectVisable(m_CaptainLimitIcon.gameObject, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_CaptainLimitIcon.gameObject, false);
            }
            if (m_aInstanceDifficultyLevelLabel != null)
            {
                m_aInstanceDifficultyLevelLabel.text = nDisplayLevel.ToString();
            }

            // 显示头像
            RoleBase aRoleBase;
            // The head icon depends on both career and sex; an unknown career leaves the previous
            // sprite in place.
            if (RoleBase.Dict.TryGetValue(m_aTeamItem.CaptainCareerId, out aRoleBase))
            {
                SetIcon(m_CaptainHeadIcon, aRoleBase.GetHeadIconBySex((E_Sex)m_aTeamItem.CaptainSex), null);
            }

            // 显示队员
            if (m_MemIcon != null)
            {
                int i = 0;
                // The first loop shows one slot per member, and the second loop continues from the
                // same i to hide the rest. For example, 3 members and 5 slots show slots 0–2 and
                // hide 3–4. If there are more members than slots, the extra indices are skipped
                // and the second loop does not run.
                for (; i < aTeamItem.nMemberCount; i++)
                {
                    if (i < m_MemIcon.Length && m_MemIcon[i] != null)
                    {
                        ToolsForUI.FastSetActive(m_MemIcon[i], true);
                        // An unknown member career still leaves the slot visible, with its old
                        // sprite.
                        if (RoleBase.Dict.TryGetValue(m_aTeamItem.MemCareerId[i], out aRoleBase))
                        {
                            SetIcon(m_MemIcon[i], aRoleBase.icon_id, null);
                        }
                    }
                }
                
                for (; i < m_MemIcon.Length; ++i)
                {
                    if (i < m_MemIcon.Length && m_MemIcon[i] != null)
                    {
                        ToolsForUI.FastSetActive(m_MemIcon[i], false);
                    }
                }
            }


            if (m_UnionName != null)
            {
                m_UnionName.text = aTeamItem.UnionName;
                // The union label is hidden when the team has no union name.
                ToolsForUI.FastSetActive(m_UnionName, !string.IsNullOrEmpty(aTeamItem.UnionName));
            }
            if (m_InfoTable != null)
            {
                // Repositioned after all texts and visibility are set, so the table lays out with
                // the current label sizes.
                m_InfoTable.Reposition();
            }

            if (m_objAddon != null)
            {
                m_objAddon.SetActive(aTeamItem.Addon);

            }
        }

        [BomberUiMethodEditor]
        void OnClickApplyForTeam()
        {
            if (m_uiTeamListLogic != null)
            {
                // A full team gets notice 90090027 and no further checks.
                if (m_aTeamItem.nMemberCount >= 5)
                {
                    m_uiTeamListLogic.iMoudlePlay.ShowNotice(90090027);
                    return;
                }
                if (m_aTeamItem != null)
                {
					// Targets that are not open stop here with a notice, before any table lookup.
					if (!CTools.IsOpenTeamTarget(m_aTeamItem))
					{
						m_uiTeamListLogic.iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90098992/*当前目标暂未开启*/, string.Empty));
						return;
					}

                    TeamMatchingData aTargetData;
                    // If the target is missing from the table, the click does nothing.
                    if (TeamMatchingData.Dict.TryGetValue((int)m_aTeamItem.eTarget, out aTargetData))
                    {
                        if (m_aInstanceNameLabel != null)
                        {
                            var instances = aTargetData.GetInstancesOrderByDiffcult();
                            // Targets with no instances apply at once; no difficulty request is
                            // needed.
                            if (instances == null || instances.Length == 0)
                            {
                                if (EventApplyForOneTeam != null)
                                    EventApplyForOneTeam(m_aTeamItem.nTeamID);
                            }
                            else
                            {
                                InstanceData insData;
                                // An instance id that is not in InstanceData ends the click with
                                // no notice.
                                if (InstanceData.Dict.TryGetValue(m_aTeamItem.nInstanceId, out insData))
                                {
                                    bool bOpen = false;
                                    List<CInvadeSwitchModel> InvadeSwitch = m_uiTeamListLogic.iMoudlePlay.InstanceLogic.OpenInstanceIdList;
                                    // The first switch entry matching the instance's group
                                    // decides: on allows the request, off shows a notice. No match
                                    // at all gives neither notice nor request.
                                    for (int i = 0; i < InvadeSwitch.Count; i++)
                                    {   
                                        if(InvadeSwitch[i].nID == insData.belong_group_id)
                                        {
                                            if(InvadeSwitch[i].bSwitch)
                                            {
                                                bOpen = true;
                                            }
                                            else
                                            {
                                                m_uiTeamListLogic.iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90098989/*当前目标暂未开启 - 这里未配副本ID错误文本提示，临时用90098989*/,string.Empty));
                                            }
                                            break;
                                        }
                                    }

                                    if(bOpen)
                                    {
                                        // The request is sent and the reply handler attached.
                                        // Removing it before adding keeps exactly one subscription
                                        // even after repeated clicks.
                                        m_uiTeamListLogic.iMoudlePlay.InstanceLogic.SendInstanceGroupMatchDifficultyMsg(insData.belong_group_id);      
                                        m_uiTeamListLogic.iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo -= RefreshMatchDifficultyInfo;
                                        m_uiTeamListLogic.iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo += RefreshMatchDifficultyInfo;
                                    }      
                                }                          
                            }
                        }
                    }
                }
            }
        }

        //副本难度、匹配时使用
        void RefreshMatchDifficultyInfo(int nInstanceGroupID)
        {
            // One-shot handler: replies for other groups are ignored, then it unsubscribes so that
            // later refreshes for other rows do not trigger an apply from this row.
            InstanceData aGroupData;
            if (!InstanceData.Dict.TryGetValue(m_aTeamItem.nInstanceId, out aGroupData) || aGroupData.belong_group_id != nInstanceGroupID)
                return;
            m_uiTeamListLogic.iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo -= RefreshMatchDifficultyInfo;
            // The application goes ahead only if the returned open-difficulty list holds this
            // row's instance; otherwise the player is told which prerequisite must be cleared
            // first.
            if (m_uiTeamListLogic.iMoudlePlay.InstanceLogic.OpenInstanceDifficultyList != null
                && m_uiTeamListLogic.iMoudlePlay.InstanceLogic.OpenInstanceDifficultyList.Find(p => p.nInstanceId == m_aTeamItem.nInstanceId) != null)
            {
                if (EventApplyForOneTeam != null)
                    EventApplyForOneTeam(m_aTeamItem.nTeamID);
            }
            else
            {
                InstanceData insData;
                // insData is reused: the second lookup overwrites it with the prerequisite
                // instance named by worldcopy_prepose, whose difficulty_name fills the notice. If
                // either lookup fails, no notice is shown.
                if (InstanceData.Dict.TryGetValue(m_aTeamItem.nInstanceId, out insData) && InstanceData.Dict.TryGetValue(insData.worldcopy_prepose, out insData))
                    m_uiTeamListLogic.iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90094595/*【{0}】尊敬的联盟会长您好！按照规则，联盟成员必须完成跨服前置副本之后才可以开启此跨服任务！*/, CTools.GetTextByStrID(insData.difficulty_name)));
            }
        }

        [BomberUiMethodEditor]
        void OnClickShowTeamInfo()
        {
            // Raised with the stored team's id; the row only forwards the click.
            if (EventShowTeamInfo != null)
            {
                EventShowTeamInfo(m_aTeamItem.nTeamID);
            }
        }
    }
}
