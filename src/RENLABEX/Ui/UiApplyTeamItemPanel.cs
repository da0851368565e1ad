/*
 * Shows one player's join request as a row and turns clicks on its agree and refuse buttons into
 * EventAgree and EventRefuse calls carrying that player's sprite id. SetData copies name, combat
 * value, guild name, job and head icon, level with its peak-level marker, and sex and honor icons
 * from the request, then repositions the info table and binds the buttons. The stored sprite id is
 * exposed through SpriteId, which the list owner matches to find the row to remove. Release clears
 * both events, so a released row no longer reaches its subscribers.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiApplyTeamItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// Both delegates receive the applicant's sprite id as stored by SetData.
        /// </summary>
        public delegate void DelegateRefuse(int nSpringId);
        public delegate void DelegateAgree(int nSpringId);

        [SerializeField]
        [Header("名字")]
        public UILabel m_UILabelNameStr;
        [SerializeField]
        [Header("玩家图标")]
        public UISprite m_UISpriteHead;
        [SerializeField]
        [Header("战力值")]
        public UILabel m_UILabelGsVale;
        [SerializeField]
        [Header("职业")]
        public UILabel m_UILabelJob;
        [SerializeField]
        [Header("等级")]
        public UILabel m_UILabelLevel;
        [SerializeField]
        [Header("阵营Icon")]
        private UISprite m_CampIcon;
        [SerializeField]
        [Header("性别Icon")]
        private UISprite m_SexIcon;
        [SerializeField]
        [Header("巅峰等级Icon")]
        private UISprite m_PeakLevelIcon;
        [SerializeField]
        [Header("信息Table")]
        UITable m_InfoTable;
        [SerializeField]
        [Header("公会名称")]
        public UILabel m_UnionName;
        [SerializeField]
        [Header("同意按钮")]
        public GameObject m_uiAgreeBtn;
        [SerializeField]
        [Header("拒绝按钮")]
        public GameObject m_uiRefuseBtn;
        [SerializeField]
        [Header("已同意")]
        public GameObject m_uiAlreadyAgree;

        /// <summary>
        /// 玩家SpriteId
        /// </summary>
        private int m_nSpriteId;
        /// <summary>
        /// 主Logic
        /// </summary>
        public UiApplyTeamLogic m_ApplyTeamLogic;
        /// <summary>
        /// 拒绝事件
        /// </summary>
        public DelegateRefuse EventRefuse;
        /// <summary>
        /// 同意事件
        /// </summary>
        public DelegateAgree EventAgree;

        /// <summary>
        /// Zero until SetData receives a non-null request.
        /// </summary>
        public int SpriteId
        {
            get { return m_nSpriteId; }
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            // Setting the events to null drops every subscriber at once, so the owner need not
            // remove its handlers one by one.
            EventAgree = null;
            EventRefuse = null;
            base.Release();
        }

        public void SetData(RENLABEX.Game.CLogicTeam.CBeApplyJoinTeamPlayerInfo applyJoinTeamInfo)
        {
            // The already-agreed marker is hidden even for a null request, which otherwise leaves
            // earlier values in place.
            CommonDesigner.SetObjectVisable(m_uiAlreadyAgree, false);
            if (applyJoinTeamInfo != null)
            {
                m_nSpriteId = applyJoinTeamInfo.nSpriteID;
                if (m_UILabelNameStr != null)
                {
                    m_UILabelNameStr.text = applyJoinTeamInfo.strName;
                }
                if (m_UILabelGsVale != null)
                {
                    m_UILabelGsVale.text = applyJoinTeamInfo.nGsValue + "";
                }
                if (m_UnionName != null)
                {
                    m_UnionName.text = applyJoinTeamInfo.UnionName;
                }
                // Job name and head icon are set only when the job id exists in RoleBase;
                // otherwise they keep their previous content.
                if (RENLABEX.Data.RoleBase.Dict.ContainsKey(applyJoinTeamInfo.nJobID))
                {
                    RENLABEX.Data.RoleBase rData = null;
                    if (RENLABEX.Data.RoleBase.Dict.TryGetValue(applyJoinTeamInfo.nJobID, out rData))
                    {
                        if (m_UILabelJob != null && rData.oName != null)
                            m_UILabelJob.text = rData.oName;
                        if (m_UISpriteHead != null)
                        {
                            SetIcon(m_UISpriteHead, rData.GetHeadIconBySex(applyJoinTeamInfo.eSex));
                        }
                    }
                }
                int _PeakLevel = 0;
                // GetOtherPlayerLevel writes the level to display into _PeakLevel, and its result
                // decides whether the peak-level icon is visible.
                CommonDesigner.SetObjectVisable(this.m_PeakLevelIcon.gameObject, CommonLogicDesigner.GetOtherPlayerLevel(applyJoinTeamInfo.nLevel, applyJoinTeamInfo.PeakLevel, ref _PeakLevel));
                if(m_UILabelLevel!=null)
                {
                    m_UILabelLevel.text = _PeakLevel + "";
                }

                SetIcon(m_SexIcon, CommonLogicDesigner.GetSexIconID(applyJoinTeamInfo.eSex));
                SetHonorIconByID(m_CampIcon, applyJoinTeamInfo.nHonorLevel, applyJoinTeamInfo.nJobID);

                if (m_InfoTable != null)
                {
                    // Relaid after the texts and icons change, so the info entries are arranged
                    // for their new content.
                    this.m_InfoTable.Reposition();
                }

                if(m_uiAgreeBtn!=null)
                {
                    // Assigning onClick with = replaces any earlier handler, so calling SetData
                    // again does not stack clicks.
                    UIEventListener.Get(m_uiAgreeBtn).onClick = OnClickAgreeOne;
                }
                if(m_uiRefuseBtn!=null)
                {
                    UIEventListener.Get(m_uiRefuseBtn).onClick = OnClickRefuseOne;
                }
            }
        }
        /// <summary>
        /// The GameObject overloads adapt button clicks to the public parameterless handlers, which
        /// can also be called directly.
        /// </summary>
        private void OnClickRefuseOne(GameObject go)
        {
            OnClickRefuseOne();
        }

        private void OnClickAgreeOne(GameObject go)
        {
            OnClickAgreeOne();
        }

        [BomberUiMethodEditor]
        public void OnClickRefuseOne()
        {
            // Without a subscriber the click does nothing.
            if (EventRefuse != null)
            {
                EventRefuse(m_nSpriteId);
            }
        }
        [BomberUiMethodEditor]
        public void OnClickAgreeOne()
        {
            if (EventAgree != null)
            {
                EventAgree(m_nSpriteId);
            }
        }

    }
}
