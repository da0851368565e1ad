/*
 * Drives one member slot of a sworn-group panel from a SwornPlayerModel. SetUp either turns the
 * slot into an empty invite slot when the model is null, or fills in icon, name, level, status and
 * title, wires the remove and select buttons, and starts effects chosen by the model's FirstLoad,
 * SetOrder and title. For a filled slot the steps run as InitBtn, InitPlayerInfo, UpdateParam,
 * then SetUpActive and SetSelectState, and later steps override earlier visibility choices. Clicks
 * go to UiMyDragonTeamDetailsLogic (invite, kick) or to the select callback, and Release unloads
 * the three effects through their load flags.
 */
namespace RENLABEX.Ui
{
	using System;
	using UnityEngine.UI;
	using UnityEngine;
	using RENLABEX;
	using RENLABEX.Engine;
	using RENLABEX.Game;
	using LiteCommon;
	using LiteExtra;

	/// <summary>
	/// 界面UiSwornCreatePlayerModelPanel的代码模版。
	/// </summary>
	public class UiSwornCreatePlayerModelPanel : NGUIPanelBase
	{
		#region MB Variables Methods
        [UnityEngine.Header("玩家基本信息设置")]
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("玩家自己的头像")]
        RenlabexUISprite m_uiPlayerIcon;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("玩家的名字")]
        UILabel m_uiPlayerName;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("玩家的等级")]
        UILabel m_uiPlayerLevel;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("玩家的状态（三个字）")]
        UILabel m_uiPlayerState;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("玩家的地位文字 （大哥）")]
        UILabel m_uiPlayerStatus;

        [UnityEngine.Header("开关")]
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("巅峰等级的开关")]
        GameObject m_uiPlayerPeakSwitch;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("玩家地位的开关")]
        GameObject m_uiPlayerStatusSwitch;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("显示玩家基本信息的开关")]
        GameObject m_uiPlayerInfoSwitch;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("显示邀请按钮的开关")]
        GameObject m_uiInviteBtnSwitch;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("显示自己称号的开关")]
        GameObject m_uiTitleSwitch;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("选中时高亮效果的开关")]
        GameObject m_uiSelectMeSwitch;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("老大..老二的背景板")]
        GameObject m_uiRankingBg;

        [UnityEngine.Header("按钮")]
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("删除按钮")]
        GameObject m_uiBtnRemove;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("邀请按钮")]
        GameObject m_uiBtnInvite;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("点击这个模板的按钮（点击这个按钮  选中高亮效果才打开）")]
        GameObject m_uiSelectMe;

        [UnityEngine.Header("特效")]
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("一出现的时候闪光特效")]
        GameObject m_uiAppearEffect;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("排名次的底板特效")]
        GameObject m_uiRankingEffect;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("持续底板特效")]
        GameObject m_uiLastingEffect;

        /// <summary>
        /// Per-effect load flags passed by ref to LoadUiEffect and RemoveUiEffect; each is set once
        /// its effect is requested and cleared by Release.
        /// </summary>
        bool AppearEffectKey;
        bool RankingEffectKey;
        bool LastingEffectKey;
		#endregion

        #region 公共的
        /// <summary>
        /// Null means the slot is empty; BHavePlayer, RoleID and BIsPlayer all read it.
        /// </summary>
        SwornPlayerModel m_aPlayerModel;
        UiMyDragonTeamDetailsLogic m_iUiLogic;
        Action<UiSwornCreatePlayerModelPanel> EventSelectMe;
        /// <summary>
        /// Marks the local player's slot: it hides the remove button and tints the name.
        /// </summary>
        bool bSelf;
        public bool BSelf { get { return bSelf; } }

        public bool BHavePlayer
        {
            get { return m_aPlayerModel != null; }
        }

        public int RoleID
        {
            get
            {
                // An empty slot reports role ID 0.
                if (m_aPlayerModel == null)
                    return 0;
                else
                    return m_aPlayerModel.nRoleId;
            }
        }

        /// <summary>
        /// 初始化UI面板。
        /// </summary>
        public void SetUp(SwornPlayerModel aModel, UiMyDragonTeamDetailsLogic aLogic, Action<UiSwornCreatePlayerModelPanel> _eventSelect, bool _bSelf = false)
        {
            // These fields are stored before the null check, so an empty slot still keeps the
            // logic reference that OnClickInvite uses.
            bSelf = _bSelf;
            m_iUiLogic = aLogic;
            m_aPlayerModel = aModel;
            if (m_aPlayerModel == null)
            {
                // The invite listener is hooked only for an empty slot; a filled slot shows the
                // info group, which hides the invite switch.
                if (m_uiBtnInvite != null)
                {
                    UIEventListener.Get(m_uiBtnInvite).onClick = OnClickInvite;
                }

                SetUpPlayerInfoActive(false);
                // Clearing the callback keeps OnClickSelectMe inert for empty slots.
                EventSelectMe = null;
                return;
            }

            EventSelectMe = _eventSelect;

            SetUpPlayerInfoActive(true);
            //按钮初始化
            InitBtn();

            //信息设置
            InitPlayerInfo();
            //设置特效
            if (aModel.FirstLoad)
            {
                // The appear effect is shown only on the model's FirstLoad; otherwise its holder
                // is hidden but any loaded instance is kept.
                if (m_uiAppearEffect != null)
                {
                    LoadUiEffect(91101123, m_uiAppearEffect.transform, ref AppearEffectKey);
                }
                CommonDesigner.SetObjectVisable(m_uiAppearEffect, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiAppearEffect, false);
            }
            // With SetOrder the ranking effect is shown and the ranking background is left
            // unchanged; without it the background follows BHasSwornRanking.
            if (aModel.SetOrder)
            {
                if (m_uiRankingEffect != null)
                {
                    LoadUiEffect(91101121, m_uiRankingEffect.transform, ref RankingEffectKey);
                }
                CommonDesigner.SetObjectVisable(m_uiRankingEffect, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiRankingEffect, false);
                CommonDesigner.SetObjectVisable(m_uiRankingBg, aModel.BHasSwornRanking);
            }
        }

        /// <summary>
        /// 初始化按钮
        /// </summary>
        void InitBtn()
        {
            #region 删除
            if (m_iUiLogic != null)
            {
                // Remove is offered only to the dragon team leader and never on their own slot;
                // SetUpActive, reached later through UpdateParam, may hide it again. Without a
                // logic object the button keeps its current visibility.
                CommonDesigner.SetObjectVisable(m_uiBtnRemove, m_iUiLogic.BDragonTeamLeader && !bSelf);
            }
            if (m_uiBtnRemove != null)
            {
                UIEventListener.Get(m_uiBtnRemove).onClick = OnClickRemove;
            }
            #endregion
            //设置高亮
            if (m_uiSelectMe != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSelectMe, true);
                UIEventListener.Get(m_uiSelectMe).onClick = OnClickSelectMe;
            }
        }

        /// <summary>
        /// 初始化玩家信息
        /// </summary>
        void InitPlayerInfo()
        {
            #region 图片
            // The icon comes from the template for the role's sex and is skipped when the model
            // has no template.
            if (m_uiPlayerIcon != null && m_aPlayerModel.Template != null)
            {
                SetIcon(m_uiPlayerIcon, m_aPlayerModel.Template.GetHeadIconBySex(m_aPlayerModel.eRoleSex));
            }
            #endregion

            #region 名字
            if (m_uiPlayerName != null)
            {
                // The local player's name gets an NGUI colour-tag prefix.
                m_uiPlayerName.text = (bSelf ? "[65B2D6]" : string.Empty) + m_aPlayerModel.strRoleName;
            }
            #endregion

            #region 等级
            int nShowLevel = 0;
            // Fills nShowLevel through ref; the returned bool switches the peak-level marker.
            var bOpenLevel = CommonLogicDesigner.GetOtherPlayerLevel(m_aPlayerModel.nLevel, m_aPlayerModel.nPeakLevel, ref nShowLevel);
            CommonDesigner.SetObjectVisable(m_uiPlayerPeakSwitch, bOpenLevel);
            if (m_uiPlayerLevel != null)
            {
                m_uiPlayerLevel.text = nShowLevel.ToString();
            }
            #endregion

            UpdateParam();
        }

        /// <summary>
        /// Reads the model directly, so it needs a filled slot (BHavePlayer true).
        /// </summary>
        public bool IsSetUpTitle()
        {
            return !string.IsNullOrEmpty(m_aPlayerModel.strTitle);
        }

        /// <summary>
        /// Refreshes status, title and effects; since InitPlayerInfo calls it, every SetUp of a
        /// filled slot also clears the selection highlight.
        /// </summary>
        public void UpdateParam()
        {
            if (m_uiPlayerStatus != null)
            {
                m_uiPlayerStatus.text = m_aPlayerModel.GetSwornStatus();
            }

            // True when there is no title: the label then shows fallback text
            // and the title parts stay hidden.
            bool bNoTitle = string.IsNullOrEmpty(m_aPlayerModel.strTitle);

            if (m_uiPlayerState != null)
            {
                m_uiPlayerState.text = bNoTitle ? CTools.GetTextByStrID(90095788) : m_aPlayerModel.strTitle;
            }

            // A nonzero ranking or a title shows the status group, and that also hides the remove
            // button.
            SetUpActive(m_aPlayerModel.nSwornRanking != 0, !bNoTitle);

            // Deselecting hides the lasting effect first; the block below shows it again when the
            // player has a title.
            SetSelectState(false);

            #region 持续特效
            if (!bNoTitle)
            {
                if (m_uiLastingEffect != null)
                {
                    LoadUiEffect(91101122, m_uiLastingEffect.transform, ref LastingEffectKey);
                }
            }
            CommonDesigner.SetObjectVisable(m_uiLastingEffect, !bNoTitle);
            #endregion
        }

        /// <summary>
        /// 是否是该玩家
        /// </summary>
        /// <param name="nRoleId"></param>
        /// <returns></returns>
        public bool BIsPlayer(int nRoleId)
        {
            if (m_aPlayerModel == null)
                return false;
            return m_aPlayerModel.nRoleId == nRoleId;
        }

        /// <summary>
        /// 设置状态的
        /// </summary>
        public void SetUpActive(bool bStatusActive, bool bPlayerTitleActive)
        {
            // Example: ranking 2 with no title shows the status switch and hides the title switch;
            // either flag being true hides the remove button.
            CommonDesigner.SetObjectVisable(m_uiPlayerStatusSwitch, bStatusActive || bPlayerTitleActive);
            CommonDesigner.SetObjectVisable(m_uiTitleSwitch, bPlayerTitleActive);
            if (bStatusActive || bPlayerTitleActive)
            {
                CommonDesigner.SetObjectVisable(m_uiBtnRemove, false);
            }
        }

        void OnClickInvite(GameObject go)
        {
            if (m_iUiLogic != null)
                m_iUiLogic.OnClickInviteList();
        }

        /// <summary>
        /// 设置模板最大的状态
        /// </summary>
        /// <param name="bSelect"></param>
        public void SetSelectState(bool bSelect)
        {
            // Selecting shows the highlight and loads or shows the lasting effect; deselecting
            // hides that effect whatever the title, until UpdateParam runs again.
            CommonDesigner.SetObjectVisable(m_uiSelectMeSwitch, bSelect);
            if (bSelect)
            {
                if (m_uiLastingEffect != null)
                {
                    LoadUiEffect(91101122, m_uiLastingEffect.transform, ref LastingEffectKey);
                }
            }
            CommonDesigner.SetObjectVisable(m_uiLastingEffect, bSelect);
        }

        public override void Release()
        {
            // Effect roots that are not assigned are skipped; RemoveUiEffect reads their transforms
            // directly.
            if (m_uiLastingEffect != null) RemoveUiEffect(91101122, m_uiLastingEffect.transform, ref LastingEffectKey);
            if (m_uiAppearEffect != null) RemoveUiEffect(91101123, m_uiAppearEffect.transform, ref AppearEffectKey);
            if (m_uiRankingEffect != null) RemoveUiEffect(91101121, m_uiRankingEffect.transform, ref RankingEffectKey);
            base.Release();
        }

        #region  按钮点击
        void OnClickSelectMe(GameObject go)
        {
            // Only players with ranking 0 or less can be selected, and only when SetUp stored a
            // callback.
            if (m_aPlayerModel != null && m_aPlayerModel.nSwornRanking <= 0 && EventSelectMe != null)
            {
                EventSelectMe(this);
            }
        }
        void OnClickRemove(GameObject go)
        {
            if (m_iUiLogic != null && m_aPlayerModel != null)
            {
                // Asks the logic to kick the role shown in this slot.
                m_iUiLogic.KickSomeInSworn(m_aPlayerModel.nRoleId);
            }
        }
        private void SetUpPlayerInfoActive(bool bActive)
        {
            // The info group and the invite switch are always shown opposite to each other.
            CommonDesigner.SetObjectVisable(m_uiPlayerInfoSwitch, bActive);
            CommonDesigner.SetObjectVisable(m_uiInviteBtnSwitch, !bActive);
        }
        #endregion
		#endregion
	}
}
