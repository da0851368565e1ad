/*
 * Builds one row of the received team invitations list and reports the player's choice for that
 * row. SetData copies the invitation's team id, sender sprite id and instance id into fields and
 * fills the row's sprites and labels. The three click handlers later pass those stored ids to
 * whatever handlers the owning list attached to the public delegates. SetData must run before any
 * click, because until then every id is still 0. Release clears the delegates so a released row no
 * longer calls into the list's logic.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX;
    using RENLABEX.Game;
    using RENLABEX.Data;

    [BomberUiPanelEditor]
    class UiBeInviteTeamInfoItem : NGUIPanelBase
    {
        /// <summary>
        /// Stays 0 until SetData runs. The list designer uses this value, through TeamId, to find
        /// the row to remove.
        /// </summary>
        private int m_nTeamId = 0;
        /// <summary>
        /// Public so the list designer can match a row by sender sprite id when removing it.
        /// </summary>
        public int m_SpriteId;
        public int TeamId
        {
            get { return m_nTeamId; }
        }
        [SerializeField]
        [Header("目标icon")]
        public UISprite uiSpriteTeamTargetPic = null;
        [SerializeField]
        [Header("目标名字")]
        public UILabel uiLabelTargetName = null;

        [SerializeField]
        [Header("巅峰等级小旗子图标")]
        GameObject m_PeakLevelObj = null;
        [SerializeField]
        UILabel m_labelLv = null;
        [SerializeField]
        [Header("头像")]
        public UISprite sprite_headicon;
        [SerializeField]
        [Header("阵营Icon")]
        private UISprite m_CampIcon;
        [SerializeField]
        [Header("性别Icon")]
        private UISprite m_Sexcon;
        [SerializeField]
        [Header("队伍名字")]
        public UILabel uiLabelTeamName = null;
        [SerializeField]
        [Header("公会名字")]
        private UILabel m_UnionName = null;
        [SerializeField]
        [Header("队伍人数")]
        private UILabel m_MemCount = null;
        [SerializeField]
        [Header("信息Table")]
        UITable m_InfoTable = null;
        [SerializeField]
        [Header("头衔")]
        private UISprite m_uispriteHonorLevel;
        /// <summary>
        /// Passed to EventOpenInstance when the target area is clicked.
        /// </summary>
        private int m_nInstanceId = 0;

        public override void Release()
        {
            // Dropping the handlers here stops a pooled or destroyed row from still calling
            // AgreeInvite, RefuseInvite or OpenInstance.
            EventAgree = null;
            EventRefuse = null;
            EventOpenInstance = null;
            base.Release();
        }

        public void SetData(CLogicTeam.CBeInviteTeamInfo info)
        {
            if (info == null)
                return;

            m_nTeamId = info.nInviteTeamId;

            m_SpriteId = info.nSpriteId;

            m_nInstanceId = info.nInstanceId;

            // If no target matches the id, the target icon and name keep whatever they showed
            // before, such as the prefab defaults.
            TeamMatchingData Target = TeamMatchingData.GetTargetById(info.TeamTargetId);
            if (Target != null)
            {
                SetIcon(uiSpriteTeamTargetPic, Target.TargetIcon);
                if (uiLabelTargetName != null)
                    uiLabelTargetName.text = Target.GetTargetName(info.nInstanceId);
            }

            if (uiLabelTeamName != null)
                uiLabelTeamName.text = info.spriteName;

            if (m_UnionName != null)
                m_UnionName.text = info.strUnionName;

            int nLv = 0;
            // GetOtherPlayerLevel returns whether the peak level flag is shown and writes the
            // level to display into nLv. That value, not info.Lv directly, is what goes into the
            // label.
            CommonDesigner.SetObjectVisable(m_PeakLevelObj, CommonLogicDesigner.GetOtherPlayerLevel(info.Lv, info.nPeakLevel, ref nLv));
            if (m_labelLv != null)
                m_labelLv.text = nLv.ToString();

            SetHonorIconByID(m_uispriteHonorLevel, info.HonorLevel, info.Carrer);//显示头衔图标

            #region 加载性别
            SetIcon(m_Sexcon, CommonLogicDesigner.GetSexIconID((E_Sex)info.Sex));
            #endregion

            RoleBase Data;
            // The head icon is set only when the career id is found in RoleBase.Dict. Otherwise
            // the sprite keeps its previous image.
            if (RoleBase.Dict.TryGetValue(info.Carrer, out Data))
            {
                SetIcon(sprite_headicon, Data.GetHeadIconBySex((E_Sex)info.Sex));
            }

            if (m_MemCount != null)
                m_MemCount.text = info.MemCount + "/5";

            // Runs last, after every label has its new text, so the table lays out its children
            // with their final contents.
            if (m_InfoTable != null)
                m_InfoTable.Reposition();
        }

        public delegate void DelegateRefuse(int nTeamId, int nSpriteId);
        public delegate void DelegateAgree(int nTeamId, int nSpriteId);
        public delegate void DelegateOpenInstance(int nInstanceId);

        public DelegateRefuse EventRefuse;
        public DelegateAgree EventAgree;
        public DelegateOpenInstance EventOpenInstance;

        [BomberUiMethodEditor]
        public void OnClickInstance()
        {
            if (EventOpenInstance != null)
                EventOpenInstance(m_nInstanceId);
        }

        [BomberUiMethodEditor]
        public void OnClickRefuse()
        {
            if (EventRefuse != null)
                EventRefuse(m_nTeamId, m_SpriteId);
        }

        [BomberUiMethodEditor]
        public void OnClickAgree()
        {
            if (EventAgree != null)
                EventAgree(m_nTeamId, m_SpriteId);
        }
    }
}
