/*
 * Shows one player entry in an invite list and drives its state area. Show fills name, combat
 * value, level and union from a ShowMemberStructure, looks up the role record by ProfessionId for
 * job name and head icon, then calls SetHeadInfo for the level flag, sex and camp icons.
 * SetInviteTime starts a countdown in seconds that Update decrements every frame, calling
 * RefreshMemberState only when the rounded-up whole second changes. RefreshMemberState reads the
 * member data stored by Show to choose between state text, countdown text and the invite button.
 * Release puts the countdown fields back to their starting values.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    // 玩家左下角邀请的面板。
    [BomberUiPanelEditor]
    public class UiInviteTeamItemPanel : NGUIPanelBase
    {
        #region prefab上面的组件
        [SerializeField]
        UISprite m_spriteIcon;
        [SerializeField]
        UILabel m_labelName;
        [SerializeField]
        UILabel m_labelFightValue;
        [SerializeField]
        UILabel m_labelJobName;
        [SerializeField]
        UILabel m_labelLv;
        [SerializeField]
        [Tooltip("邀请按钮")]
        GameObject m_inviteBtn;
        
        [SerializeField]
        [Tooltip("状态文本")]
        UILabel m_labelState;

        [SerializeField]
        [Tooltip("状态文本根节点")]
        GameObject m_labelStateRoot;

        [SerializeField]
        [Header("信息Table")]
        UITable m_InfoTable;

        [SerializeField]
        [Header("巅峰等级小旗子图标")]
        GameObject m_PeakLevelObj;

        [SerializeField]
        [Header("阵营Icon")]
        UISprite m_CampIcon;

        [SerializeField]
        [Header("性别Icon")]
        UISprite m_Sexcon;

        #endregion

        /// <summary>
        /// Copied from MemberSpriteId in Show and exposed read-only through SpriteId; stays 0 until
        /// the first Show.
        /// </summary>
        [BomberUiFieldEditor]
        private int m_nSpriteId = 0;
        public int SpriteId { get { return m_nSpriteId; } }

        /// <summary>
        /// Member from the most recent Show call; RefreshMemberState reads its TeamState.
        /// </summary>
        private ShowMemberStructure vMemberData { get; set; }

        [SerializeField]
        UILabel m_UnionName;

        #region 等级、性别、阵营等
        /// <summary>
        /// GetOtherPlayerLevel fills nShowLevel through ref and returns whether the peak flag is
        /// shown; that level overwrites the plain MemberLevel that Show wrote to the level label.
        /// Each icon is set only when its sprite is assigned, and the info table is repositioned
        /// last so the row reflows around the icons that changed.
        /// </summary>
        private void SetHeadInfo(int nLevel, int nPeakLevel, int nSex, E_Camp eCampType)
        {
            bool bLevelflag = false;
            int nShowLevel = 0;
            
            //设置旗子
            bLevelflag = CommonLogicDesigner.GetOtherPlayerLevel(nLevel, nPeakLevel, ref nShowLevel);
            CommonDesigner.SetObjectVisable(m_PeakLevelObj, bLevelflag);
            
            //设置等级
            if (m_labelLv != null)
            {
                m_labelLv.text = nShowLevel.ToString();
            }

            //设置性别
            if (m_Sexcon != null)
            {
                SetIcon(m_Sexcon, CommonLogicDesigner.GetSexIconID((E_Sex)nSex), null, false);
                m_Sexcon.ResetAnchors();
            }
            
            //设置阵营
            if ( m_CampIcon != null)
            {
                SetIcon(m_CampIcon, CommonLogicDesigner.GetCampIconID(eCampType), null, false);
            }

            if (m_InfoTable != null)
                m_InfoTable.Reposition();
        }

        #endregion

        #region 倒数时间
        //等待时间
        public float InviteWaitTime = 0;
        /// <summary>
        /// InviteWaitTime above is the remaining wait in seconds; this holds its ceiling as last
        /// shown, with -1 meaning nothing shown yet, and Update compares against it so the state
        /// area refreshes at most once per whole second.
        /// </summary>
        private int showWaitTime = -1;

        #endregion

        #region 时间控制

        /// <summary>
        /// Timer handle whose scheduled callbacks BeginShowIcon cancels.
        /// </summary>
        TimeCallBack.Timer m_TeamItem = new TimeCallBack.Timer();

        /// <summary>
        /// Timer callback shape (object target): cancels whatever is still scheduled on m_TeamItem,
        /// then shows the head icon.
        /// </summary>
        void BeginShowIcon(object iTarget)
        {
            TimeCallBack.StopAllSelf(m_TeamItem);

            if (m_spriteIcon != null)
            {
                m_spriteIcon.gameObject.SetActive(true);
            }
            
        }

        /// <summary>
        /// inviteTime is in milliseconds: 5500 becomes 5.5 s and showWaitTime 6, and the state area
        /// is refreshed at once instead of waiting for Update to see a change.
        /// </summary>
        public void SetInviteTime(float inviteTime)
        {
            InviteWaitTime = inviteTime / 1000;
            showWaitTime = Mathf.CeilToInt(InviteWaitTime);
            RefreshMemberState();
        }

        #endregion

        #region display

        /// <summary>
        /// The head icon is hidden first and only shown again once the role record is found. If
        /// ProfessionId has no RoleBase entry the method returns early, leaving job name, icons,
        /// union name and the state and invite controls as an earlier Show left them. Otherwise it
        /// ends with the state root and invite button both hidden until RefreshMemberState picks
        /// one.
        /// </summary>
        public void Show(ShowMemberStructure vMemberData)
        {
            this.vMemberData = vMemberData;

            if (m_labelName != null)
            {
                m_labelName.text = vMemberData.MemberName;
            }

            if (m_labelFightValue != null)
            {
                m_labelFightValue.text = vMemberData.FightingCapacity.ToString();
            }

            if (m_labelLv != null)
            {
                m_labelLv.text = vMemberData.MemberLevel.ToString();
            }

            if (m_spriteIcon != null)
            {
                m_spriteIcon.gameObject.SetActive(false);
            }

            m_nSpriteId = vMemberData.MemberSpriteId;

            RENLABEX.Data.RoleBase oRoleBaseData;
            LiteExtra.AData<RENLABEX.Data.RoleBase>.Dict.TryGetValue(vMemberData.ProfessionId, out oRoleBaseData);
            if (oRoleBaseData == null)
            {
                return;
            }

            if( null != m_labelJobName && null != oRoleBaseData.oName )
            {
                m_labelJobName.text = oRoleBaseData.oName;
                
            }

            // The head icon is chosen by the member's sex, and only when the role has a job icon.
            if( null != oRoleBaseData.oJobIcon && m_spriteIcon != null )
            {
                SetIcon(m_spriteIcon, oRoleBaseData.GetHeadIconBySex((E_Sex)vMemberData.MemberSex), null, false);
            }      
            
            if (m_spriteIcon != null)
            {
                m_spriteIcon.gameObject.SetActive(true);
            }

            SetHeadInfo(vMemberData.MemberLevel, vMemberData.PeakLevel, vMemberData.MemberSex, vMemberData.CampType );
            
            if (m_UnionName != null)
            {
                m_UnionName.text = vMemberData.UnionName;
            }
            CommonDesigner.SetObjectVisable(m_labelStateRoot, false);
            CommonDesigner.SetObjectVisable(m_inviteBtn, false);
        }
        #endregion

        /// <summary>
        /// Counts down only while InviteWaitTime is non-negative, so it stops after the first frame
        /// that takes it below zero. From 5.5 s it refreshes as the ceiling drops to 5, 4, 3, 2, 1
        /// and finally 0 once the time goes negative, which brings up the invite button.
        /// </summary>
        void Update()
        {
            if (InviteWaitTime >= 0)
            {
                InviteWaitTime -= Time.deltaTime;
                if (showWaitTime != Mathf.CeilToInt(InviteWaitTime))
                {
                    showWaitTime = Mathf.CeilToInt(InviteWaitTime);
                    RefreshMemberState();
                }
            }

        }

        /// <summary>
        /// Any non-idle state shows its text, looked up by string ID, in place of the invite
        /// button; a non-idle state not matched below leaves the text empty but still shows the
        /// root. When idle, a positive showWaitTime shows the countdown text with the remaining
        /// whole seconds, and the invite button appears only at 0 or below.
        /// </summary>
        void RefreshMemberState()
        {
            if (vMemberData.TeamState != ShowMemberStructure.InviteTeamState.idle)
            {
                string lContent = string.Empty;

                if (vMemberData.TeamState == ShowMemberStructure.InviteTeamState.HasTeam)
                {
                    lContent = CTools.GetTextByStrID(90160865);
                }
                else if (vMemberData.TeamState == ShowMemberStructure.InviteTeamState.InTeam)
                {
                    lContent =CTools.GetTextByStrID(90160866);
                }
                else if (vMemberData.TeamState == ShowMemberStructure.InviteTeamState.Invited)
                {
                    lContent = CTools.GetTextByStrID(90160867);
                }

                if (m_labelState != null)
                {
                    m_labelState.text = lContent;
                }

                CommonDesigner.SetObjectVisable(m_labelStateRoot, true);
                CommonDesigner.SetObjectVisable(m_inviteBtn, false);
            }
            else
            {
                if (showWaitTime > 0)
                {
                    m_labelState.text = CTools.GetTextByStrID(90160868,Mathf.CeilToInt(InviteWaitTime));
                    CommonDesigner.SetObjectVisable(m_labelStateRoot, true);
                    CommonDesigner.SetObjectVisable(m_inviteBtn, false);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_inviteBtn, true);
                    CommonDesigner.SetObjectVisable(m_labelStateRoot, false);
                }
            }
        }

        /// <summary>
        /// Resets the countdown so a reused panel starts with no countdown shown.
        /// </summary>
        public override void Release()
        {
            InviteWaitTime = 0;
            showWaitTime = -1;
            base.Release();
        }
    }
}
