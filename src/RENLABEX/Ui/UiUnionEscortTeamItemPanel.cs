/*
 * Shows one escort team entry in a list and reports when the player applies to join it. InitLogic
 * stores the list logic and runs Init, which saves the apply label's text, shows the apply button,
 * hides the applied button and hooks the click. SetData fills labels and icons from a
 * CTeamListItemInfo and keeps that item. A later click swaps the two buttons and passes that same
 * item to EventClickApply. Release restores the label text, clears the callbacks and detaches the
 * panel from its UI logic before the base release.
 */
using UnityEngine;
using System;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 这个类仅仅用于编辑器中设置按钮等其他信息。
    /// 
    /// 不能在这里写具体逻辑。
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionEscortTeamItemPanel : NGUIPanelBase
    {
        private UiUnionEscortTeamLogic m_uiTeamListLogic;
        /// <summary>
        /// Holds the text m_aLabelApply had when Init ran, and Release writes it back so the label
        /// returns to that text.
        /// </summary>
        private string m_strApplyBack = string.Empty;
       

        public delegate void DelegateApplyForOneTeam(int nTeamID);
        public delegate void DelegateShowTeamInfo(int nTeamID);

        public DelegateShowTeamInfo EventShowTeamInfo;
        public DelegateApplyForOneTeam EventApplyForOneTeam;

        public UISprite m_aInstanceIconSprite;
        public UILabel m_aInstanceNameLabel;

        [Header("等级/巅峰等级")]
        [SerializeField]
        public UILabel m_aInstanceDifficultyLevelLabel;

        public UILabel m_aTeamNameLabel;
        public UILabel m_aTeamCaptainNameLabel;
        public UILabel m_aTeamMemberCountLabel;
        public UILabel m_aLabelApply;

        [Header("申请按钮")]
        [SerializeField]
        private GameObject m_ApplyBtn;

        [Header("已申请按钮")]
        [SerializeField]
        private GameObject m_HasAppliedBtn;

        [Header("队长头像Icon")]
        [SerializeField]
        private UISprite m_CaptainHeadIcon;

        [Header("队长性别Icon")]
        [SerializeField]
        private UISprite m_CaptainSexIcon;

        [Header("队长巅峰等级Icon")]
        [SerializeField]
        private UISprite m_CaptainLimitIcon;

        [Header("名称Table")]
        [SerializeField]
        private UITable m_InfoTable;

        [Header("队员图标")]
        [SerializeField]
        private RenlabexUISprite[] m_MemIcon;

        [Header("头衔")]
        [SerializeField]
        private UISprite m_uispriteHonorLevel;

        [Header("玩家自己进队要求说明")]
        [SerializeField]
        private UILabel m_uiTeamLevel;

        [Header("队伍有增益的提示")]
        [SerializeField]
        private GameObject m_objAddon;

        public UILabel m_UnionName;

        /// <summary>
        /// Item from the last non-null SetData call; it stays null until then, and
        /// OnClickApplyForTeam passes whatever it holds at click time.
        /// </summary>
        private CTeamListItemInfo m_aTeamItem;
        public System.Action<CTeamListItemInfo> EventClickApply;

        public override void Release()
        {
            // EventClickApply is cleared whether or not a UI logic is attached, while the label
            // restore, the other two delegates and RemovePanel only run when one is.
            EventClickApply = null;
            if (this.UiLogic != null)
            {
                if (m_aLabelApply != null)
                {
                    m_aLabelApply.text = m_strApplyBack;
                }
                EventShowTeamInfo = null;
                EventApplyForOneTeam = null;


                this.UiLogic.RemovePanel(this.gameObject);
            }
            base.Release();
        }

        public override void Init()
        {
            base.Init();
            if (m_aLabelApply != null)
            {
                m_strApplyBack = m_aLabelApply.text;
            }
            // Each Init resets the buttons to the not-applied state, because in this class a click
            // is the only thing that swaps them.
            CommonDesigner.SetObjectVisable(this.m_ApplyBtn, true);
            CommonDesigner.SetObjectVisable(this.m_HasAppliedBtn, false);
            ToolsForUI.AddClickEvent(this.m_ApplyBtn, OnClickApplyForTeam);
        }

        /// <summary>
        /// 开始初始化，并绑定按钮之类的东西
        /// </summary>
        public void InitLogic(UiUnionEscortTeamLogic uiTeamListLogic)
        {
            this.m_uiTeamListLogic = uiTeamListLogic;
            this.Init();
        }
        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="aTeamItem"></param>
        public void SetData(CTeamListItemInfo aTeamItem)
        {
            // A null item leaves every widget and the stored item unchanged.
            if (null == aTeamItem)
            {
                return;
            }

            m_aTeamItem = aTeamItem;

            DartCarData instanceMapData = null;
            // When CarModelId has no DartCarData entry, the name is blanked and the icon is set
            // with id 0, so values from an earlier item are not kept.
            if (AData<DartCarData>.Dict.TryGetValue(aTeamItem.CarModelId, out instanceMapData))
            {
                if (m_aInstanceNameLabel != null)
                {
                    m_aInstanceNameLabel.text = instanceMapData.name;
                }
                SetIcon(m_aInstanceIconSprite, instanceMapData.escort_frame2);
            }
            else
            {
                if (m_aInstanceNameLabel != null)
                {
                    m_aInstanceNameLabel.text = string.Empty;
                }
                SetIcon(m_aInstanceIconSprite, 0);
            }

            if(null != m_uiTeamLevel)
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
                // The denominator is fixed at 5, so a team with 3 members shows "3/5".
                string _memberCount = m_aTeamItem.nMemberCount + "/" + 5;

                m_aTeamMemberCountLabel.text = _memberCount;
            }

            SetHonorIconByID(m_uispriteHonorLevel, m_aTeamItem.nHonorLevel, m_aTeamItem.CaptainCareerId);

            SetIcon(m_CaptainSexIcon, CommonLogicDesigner.GetSexIconID((E_Sex)m_aTeamItem.CaptainSex));

            if (null != m_CaptainSexIcon)
            {
                m_CaptainSexIcon.UpdateAnchors();
            }

            int outLevel = 0;
            // GetOtherPlayerLevel fills outLevel from the captain's normal and peak levels, and
            // its return value decides whether the peak icon shows. The level label shows outLevel
            // either way, which is 0 if the call leaves it unchanged.
            if (CommonLogicDesigner.GetOtherPlayerLevel(m_aTeamItem.CaptainLevel, m_aTeamItem.CaptainPeakLevel, ref outLevel))
            {
                CommonDesigner.SetObjectVisable(m_CaptainLimitIcon.gameObject, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_CaptainLimitIcon.gameObject, false);
            }

            if (m_aInstanceDifficultyLevelLabel != null)
            {
                m_aInstanceDifficultyLevelLabel.text = outLevel.ToString();
            }

            RoleBase tmpRole = null;
            // The head icon depends on both career and sex; if the career id has no RoleBase
            // entry, the previous icon stays.
            if (AData<RoleBase>.Dict.TryGetValue(m_aTeamItem.CaptainCareerId, out tmpRole))
            {
                SetIcon(m_CaptainHeadIcon, tmpRole.GetHeadIconBySex((E_Sex)m_aTeamItem.CaptainSex));
            }

            if (null != m_MemIcon)
            {
                // Both loops share i. The first shows one slot per member up to nMemberCount, and
                // the second starts where it stopped and hides the rest. With 3 members and 5
                // slots, slots 0–2 show and 3–4 hide. If the count exceeds the slot count, the
                // extra steps touch nothing and the second loop does not run.
                int i = 0;
                for (; i < aTeamItem.nMemberCount; i++)
                {
                    if(i < m_MemIcon.Length && null != m_MemIcon[i])
                    {
                        ToolsForUI.FastSetActive(m_MemIcon[i], true);
                        // A member whose career id is missing stays visible but keeps its previous
                        // icon.
                        if (AData<RoleBase>.Dict.TryGetValue(m_aTeamItem.MemCareerId[i],out tmpRole))
                        {
                            SetIcon(m_MemIcon[i], tmpRole.icon_id);
                        }
                    }
                }

                for (; i < m_MemIcon.Length;i++)
                {
                    if (i < m_MemIcon.Length && null != m_MemIcon[i])
                    {
                        ToolsForUI.FastSetActive(m_MemIcon[i],false);
                    }
                }

            }
            if (m_UnionName != null)
            {
                m_UnionName.text = aTeamItem.UnionName;
                // The union name is hidden when it is null or empty.
                ToolsForUI.FastSetActive(m_UnionName, !string.IsNullOrEmpty(aTeamItem.UnionName));
            }
            if (m_InfoTable != null)
            {
                // Reposition runs after all text changes so the table lays out the new label
                // sizes.
                m_InfoTable.Reposition();
            }

            if(null != m_objAddon)
            {
                m_objAddon.SetActive(aTeamItem.Addon);
            }
        }

        private void OnClickApplyForTeam(GameObject go)
        {
            // The buttons swap before the callback and are not swapped back here, so the entry
            // shows as applied even if no listener is set.
            CommonDesigner.SetObjectVisable(this.m_ApplyBtn, false);
            CommonDesigner.SetObjectVisable(this.m_HasAppliedBtn, true);
            if (EventClickApply != null)
            {
                EventClickApply(m_aTeamItem);
            }
        }
    }
}
