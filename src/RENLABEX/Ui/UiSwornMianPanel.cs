/*
 * Shows the sworn (结义) page inside the dragon team details: team name, sworn title, a description,
 * a property list built from config, a fixed set of member slots, and apply, invite and set-title
 * buttons. Init subscribes to DragonLogic's title and role-info events, and Release removes both
 * and destroys the property rows. SetUp(MySwornModel) must follow Init. It stores the model that
 * both event handlers redraw from and clears the Sworn red point. SwornRedPointBtn pairs a button
 * with its red point, UiSwornPropertyModelPanel draws one config property, and
 * UiSwornSmallPlayerModelPanel draws one member slot or an empty slot that opens the invite list.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    //结义界面////////////////////
    public class UiSwornMianPanel : NGUIPanelBase
    {
        [Header("基本参数")]
        [SerializeField]
        [Tooltip("寻龙团名字")]
        private UILabel m_uiDragonTeamName;
        [SerializeField]
        [Tooltip("结义称号")]
        private UILabel m_uiSwornTitle;
        [SerializeField]
        [Tooltip("结义的描述")]
        private UILabel m_uiSwornDetails;
        [SerializeField]
        [Tooltip("结义属性的Table")]
        private UITable m_uiSwornAttributeTable;
        [SerializeField]
        [Tooltip("结义属性的ScrollView")]
        private UIScrollView m_uiSwornAttributeScrollView;

        [Header("按钮")]
        [SerializeField]
        [Tooltip("申请的按钮")]
        private SwornRedPointBtn m_uiApplyBtn;
        /// <summary>
        /// Its red point is always forced off by UpdateRefreshRedPointPrompt.
        /// </summary>
        [SerializeField]
        [Tooltip("邀请的按钮")]
        private SwornRedPointBtn m_uiInviteBtn;
        [SerializeField]
        [Tooltip("修改称号的按钮")]
        private GameObject m_uiSetTitleBtn;

        [Header("人物的挂点")]
        [SerializeField]
        private List<UiSwornSmallPlayerModelPanel> m_ltSmallPlayerModels;

        private UiMyDragonTeamDetailsLogic m_iUiLogic;
        /// <summary>
        /// The model last given to SetUp; until it is set, both event handlers do nothing.
        /// </summary>
        private MySwornModel aMySwornModel;


        /// <summary>
        /// Property rows created by InitSwornProperty; this panel owns them and clears them on
        /// rebuild and on Release.
        /// </summary>
        private List<UiSwornPropertyModelPanel> m_ltSwornProperty;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;
            // Events are subscribed only when the cast succeeds, matching the null check in
            // Release.
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.DragonLogic.EventUpdateSwornTitleName += UpdateSwornTitlName;

                m_iUiLogic.MoudlePlay.DragonLogic.EventUpdateSwornRoleInfo += UpdateSwornRoleInfo;
            }
            base.Init();
        }

        /// <summary>
        /// Raises the property scroll view's UIPanel to 50 above the given depth, so a host at
        /// depth 10 gives 60 and the list draws above the host's widgets.
        /// </summary>
        public void SetUp(int nPanelDepth)
        {
            if (m_uiSwornAttributeScrollView != null)
            {
                UIPanel component = m_uiSwornAttributeScrollView.GetComponent<UIPanel>();
                if (component != null)
                {
                    component.depth = nPanelDepth + 50;
                }
            }
        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                // Property rows are removed through the logic before the event handlers are
                // detached.
                ToolsForUI.ClearPanelList<UiSwornPropertyModelPanel>(ref m_ltSwornProperty, m_iUiLogic);

                m_iUiLogic.MoudlePlay.DragonLogic.EventUpdateSwornTitleName -= UpdateSwornTitlName;

                m_iUiLogic.MoudlePlay.DragonLogic.EventUpdateSwornRoleInfo -= UpdateSwornRoleInfo;
            }

            base.Release();
        }

        /// <summary>
        /// Redraws the member slots from the stored model when the logic reports changed role info.
        /// </summary>
        private void UpdateSwornRoleInfo()
        {
            if (aMySwornModel != null)
            {
                InitSwornPlayer(aMySwornModel);
            }
        }

        /// <summary>
        /// 保存称号成功
        /// </summary>
        private void UpdateSwornTitlName()
        {
            // Shows whatever SwornName the stored model holds when the title event fires.
            if(m_uiSwornTitle != null && aMySwornModel != null)
            {
                m_uiSwornTitle.text = aMySwornModel.SwornName;
            }
        }

        /// <summary>
        /// 更新红点提示
        /// </summary>
        public void UpdateRefreshRedPointPrompt(bool bActive)
        {
            // Without a logic, neither red point is touched.
            if (m_iUiLogic == null) return;

            if(m_uiApplyBtn != null)
            {
                m_uiApplyBtn.RefreshRedPoint(bActive);
            }
            if(m_uiInviteBtn != null)
            {
                // The invite red point is hidden whatever bActive is.
                m_uiInviteBtn.RefreshRedPoint(false);
            }
        }

        public void SetUp(MySwornModel mySwornModel)
        {
            // Init must have set m_iUiLogic. Without group info, SetUp returns before storing the
            // model, so later events redraw nothing.
            if (m_iUiLogic.DragonGroupMajorInfo == null)
            {
                return;
            }

            aMySwornModel = mySwornModel;

            if (m_uiDragonTeamName != null)
            {
                m_uiDragonTeamName.text = m_iUiLogic.DragonGroupMajorInfo.groupName;
            }

            if (m_uiSwornTitle != null)
            {
                m_uiSwornTitle.text = mySwornModel.SwornName;
            }

            if (m_uiSwornDetails != null)
            {
                // The description is a string-table text formatted with the config's
                // SetTitleNameLevel.
                m_uiSwornDetails.text = CTools.GetTextByStrID(90096046, SwornConfigData.Get().SetTitleNameLevel);
            }

            InitSwornPlayer(mySwornModel);

            InitBtn();

            //结义的属性
            InitSwornProperty();

            if (m_iUiLogic != null)
            {
                // Opening this page clears the Sworn red point.
                m_iUiLogic.MoudlePlay.DragonLogic.RemoveRedPointType(EDragonTeamRedPointType.Sworn);
            }
        }

        private void InitSwornProperty()
        {
            List<SwornPropertyModel> ltPropertyModel = SwornConfigData.Get().ltSwornProperty;
            if (ltPropertyModel == null || m_uiSwornAttributeTable == null || m_iUiLogic == null)
            {
                return;
            }
            // Old rows are removed before the new list is built, so calling SetUp again does not
            // duplicate properties.
            ToolsForUI.ClearPanelList<UiSwornPropertyModelPanel>(ref m_ltSwornProperty, m_iUiLogic);
            m_ltSwornProperty = new List<UiSwornPropertyModelPanel>();
            GameObject _tmpObj = null;
            UiSwornPropertyModelPanel _tmp = null;
            // One row per config entry. A failed load is skipped and a row without the component
            // is removed, so there may be fewer rows than entries.
            for (int i = 0; i < ltPropertyModel.Count; i++)
            {
                _tmpObj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/SwornBrotherRoom_PropertyModel.prefab", m_uiSwornAttributeTable.transform);
                if (_tmpObj == null) continue;
                _tmp = _tmpObj.GetComponent<UiSwornPropertyModelPanel>();
                if (_tmp == null)
                {
                    m_iUiLogic.RemovePanel(_tmpObj);
                    continue;
                }
                // UiLogic is assigned before Init because the row's Init reads it.
                _tmp.UiLogic = m_iUiLogic;
                _tmp.Init();
                _tmp.SetUp(ltPropertyModel[i]);
                m_ltSwornProperty.Add(_tmp);
            }

            // Layout runs once after all rows exist, then the scroll view is reset to its start
            // position.
            m_uiSwornAttributeTable.Reposition();
            if (m_uiSwornAttributeScrollView != null)
            {
                m_uiSwornAttributeScrollView.ResetPosition();
            }
        }

        private void InitSwornPlayer(MySwornModel mySwornModel)
        {
            if (m_ltSmallPlayerModels != null)
            {
                // A null player list makes every slot an empty, invitable slot.
                bool bEmpey = mySwornModel.ArrSwornPlayers == null;
                int mRoleID = m_iUiLogic.MoudlePlay.RoleInfo.RoleId;
                for (int i = 0; i < m_ltSmallPlayerModels.Count; i++)
                {
                    if (m_ltSmallPlayerModels[i] == null)
                        continue;
                    // Each slot gets the logic and is re-initialised on every redraw.
                    m_ltSmallPlayerModels[i].UiLogic = m_iUiLogic;
                    m_ltSmallPlayerModels[i].Init();
                    if (!bEmpey)
                    {
                        if (i < mySwornModel.ArrSwornPlayers.Count)
                        {
                            // Slot i shows player i, marked as self when the role id equals the
                            // local role's. With three players and five slots, slots 0 to 2 are
                            // filled and 3 and 4 become empty invite slots.
                            m_ltSmallPlayerModels[i].SetUp(mySwornModel.ArrSwornPlayers[i], mRoleID == mySwornModel.ArrSwornPlayers[i].nRoleId);
                        }
                        else
                            m_ltSmallPlayerModels[i].SetUp(null, false);
                    }

                    else
                        m_ltSmallPlayerModels[i].SetUp(null, false);
                }
            }
        }

        /// <summary>
        /// 初始化按钮
        /// </summary>
        private void InitBtn()
        {
            if (m_uiApplyBtn != null)
            {
                m_uiApplyBtn.SetUp(OnClickApply);
            }
            if(m_uiInviteBtn != null)
            {
                m_uiInviteBtn.SetUp(OnClickInvite);
            }
            if (m_uiSetTitleBtn != null)
            {
                // onClick is assigned rather than added, so repeated SetUp calls do not stack
                // handlers.
                UIEventListener.Get(m_uiSetTitleBtn).onClick = SetTitleBtn;
            }

            // The apply red point follows whether DragonLogic has a NewApply red point.
            UpdateRefreshRedPointPrompt(m_iUiLogic.MoudlePlay.DragonLogic.BDragonTeamRedPoint(EDragonTeamRedPointType.NewApply));
        }

        /// <summary>
        /// 设置称号
        /// </summary>
        private void SetTitleBtn(GameObject go)
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.OpenSetTitleScene();
            }
        }
        /// <summary>
        /// 申请
        /// </summary>
        private void OnClickApply(GameObject go)
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.OnClickkApplyList();
            }
        }

        /// <summary>
        /// 邀请
        /// </summary>
        private void OnClickInvite(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickInviteList();
            }
        }

        [System.Serializable]
        public class SwornRedPointBtn
        {
            [SerializeField]
            [Tooltip("按钮")]
            private GameObject uiClickBtn;
            [SerializeField]
            [Tooltip("红点")]
            private GameObject uiRedPoint;

            /// <summary>
            /// Assigning onClick replaces any earlier handler. The red point starts hidden unless
            /// bActive is passed.
            /// </summary>
            public void SetUp(UIEventListener.VoidDelegate _event,bool bActive = false)
            {
                if (uiClickBtn != null)
                {
                    UIEventListener.Get(uiClickBtn).onClick = _event;
                }
                RefreshRedPoint(bActive);
            }

            public void RefreshRedPoint(bool bActive)
            {
                CommonDesigner.SetObjectVisable(uiRedPoint, bActive);
            }
        }
    }

    /// <summary>
    /// 结义界面的属性
    /// </summary>
    public class UiSwornPropertyModelPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("属性图标")]
        private UISprite m_uiIcon;
		[SerializeField]
		[Tooltip("属性图标")]
		private UITexture m_uiTexture;
        [SerializeField]
        [Tooltip("属性标题")]
        private UILabel m_uiPropertyTitle;
        [SerializeField]
        [Tooltip("属性内容")]
        private UILabel m_uiPropertyDetails;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// The same icon id feeds both the sprite and the texture, whichever is assigned. Title and
        /// details are string-table ids.
        /// </summary>
        public void SetUp(SwornPropertyModel swornPropertyModel)
        {
            if(m_uiIcon != null)
            {
                SetIcon(m_uiIcon, swornPropertyModel.nIcon);
            }
			if (m_uiTexture != null)
			{
				SetTexture(m_uiTexture, swornPropertyModel.nIcon);
			}
            if (m_uiPropertyTitle != null)
            {
                m_uiPropertyTitle.text = CTools.GetTextByStrID(swornPropertyModel.nTitle);
            }
            if (m_uiPropertyDetails != null)
            {
                m_uiPropertyDetails.text = CTools.GetTextByStrID(swornPropertyModel.nDetails);
            }
            
        }
    }

    /// <summary>
    /// 结义的成员小模型
    /// </summary>
    public class UiSwornSmallPlayerModelPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("玩家的Icon")]
        private RenlabexUISprite m_uiPlayerIcon;
        [SerializeField]
        [Tooltip("玩家的名字")]
        private UILabel m_uiPlayerName;
        [SerializeField]
        [Tooltip("玩家的头衔")]
        private UISprite m_uiSpriteHonor;
        [SerializeField]
        [Tooltip("玩家的地位")]
        private UILabel m_uiPlayerStatus;
        [SerializeField]
        [Tooltip("该位置有人物的时候 显示的开关")]
        private GameObject m_uiPlayerInfoSwitch;
        [SerializeField]
        [Tooltip("该位置没有人物的时候 需要显示的Ui的开关")]
        private GameObject m_uiNotHasPlayerSwitch;
        [SerializeField]
        [Tooltip("点击邀请的按钮")]
        private GameObject m_uiInviteBtn;


        private UiMyDragonTeamDetailsLogic m_iUiLogic;
        /// <summary>
        /// Only updated when a player is shown; an empty slot keeps the earlier value.
        /// </summary>
        private bool bSelf;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;
            base.Init();
        }

        public void SetUp(SwornPlayerModel aModel,bool _bSelf = false)
        { 
            // An empty slot hides the player info, shows the empty UI, and wires its invite button
            // to open the invite list.
            if (aModel == null)
            {
                SetPlayerModelActive(false);
                //空人物就可以邀请
                if(m_uiInviteBtn != null)
                {
                    UIEventListener.Get(m_uiInviteBtn).onClick = OnClickInviteBtn;
                }
               
                return;
            }

            SetPlayerModelActive(true);

            bSelf = _bSelf;

            if (m_uiPlayerIcon != null && aModel.Template != null)
            {
                SetIcon(m_uiPlayerIcon, aModel.Template.GetHeadIconBySex(aModel.eRoleSex));
            }
            if (m_uiPlayerName != null)
            {
                // The local player's name gets an NGUI color tag prefix; other names are shown
                // unchanged.
                m_uiPlayerName.text = (bSelf ? "[65B2D6]" : string.Empty) + aModel.strRoleName;
            }
            if (m_uiPlayerStatus != null)
            {
                m_uiPlayerStatus.text = aModel.GetSwornStatus();
            }
			if (m_uiSpriteHonor != null)
			{
				// The honor sprite is chosen from both the honor id and the career id.
				SetHonorIconByID(m_uiSpriteHonor, aModel.Honor, aModel.nCareerId);
			}
        }
        /// <summary>
        /// 有空的时候点击就可以寻找邀请
        /// </summary>
        private void OnClickInviteBtn(GameObject go)
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.OnClickInviteList();
            }
        }

        private void SetPlayerModelActive(bool bActive)
        {
            // The two switches are always set opposite to each other, so exactly one of the player
            // and empty UIs is visible.
            CommonDesigner.SetObjectVisable(m_uiPlayerInfoSwitch, bActive);
            CommonDesigner.SetObjectVisable(m_uiNotHasPlayerSwitch, !bActive);
        }

    }
}
