/*
 * Drives the dragon-team registration window. Init casts the UI logic, wires the button clicks and
 * result events, then builds the view from the team info held by the dragon logic. In the Register
 * state it shows empty name and manifesto inputs. In the Create state it shows the prepared team,
 * its responders and the buttons that fit the player's role, and it switches to the join view once
 * creation has succeeded. Server results arrive as events that re-run InitUI, close the window,
 * fill in the created team or start the urge countdown, and Release unhooks these events and stops
 * this object's timers.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
	public class UIDragonTeamRegisterDesigner : NGUIDesignerBase
	{
        [SerializeField]
        [Header("关闭Btn")]
        private GameObject m_CloseBtn;

        [SerializeField]
        [Header("团名称Input")]
        private UIInput m_NameInput;

        [SerializeField]
        [Header("宣言Input")]
        private UIInput m_ManifestoInput;

        [SerializeField]
        [Header("注册按钮")]
        private GameObject m_RegisterBtn;

        [SerializeField]
        [Header("注册Obj")]
        private GameObject m_RegisterObj;

        [SerializeField]
        [Header("创建Obj")]
        private GameObject m_CreateObj;

        [SerializeField]
        [Header("团名称Label")]
        private UILabel m_NameLabel;

        [SerializeField]
        [Header("宣言Label")]
        private UILabel m_ManifestoLabel;

        [SerializeField]
        [Header("团长Label")]
        private UILabel m_TeamLadderLabel;

        [SerializeField]
        [Header("取消创建")]
        private GameObject m_CancleCreateBtn;

        [SerializeField]
        [Header("取消响应")]
        private GameObject m_CancleResponseBtn;

        [SerializeField]
        [Header("确定创建")]
        private GameObject m_ConfirmCreateBtn;

        [SerializeField]
        [Header("邀请响应")]
        private GameObject m_InviteResponseBtn;

        [SerializeField]
        [Header("催促团长创建")]
        private GameObject m_UrgeLeaderCreateBtn;

        [SerializeField]
        [Header("催促团长CD")]
        private UILabel m_UrgeCDLabel;

        [SerializeField]
        [Header("加入寻龙团Obj")]
        private GameObject m_JoinDragonTeamObj;

        [SerializeField]
        [Header("创建寻龙团Obj")]
        private GameObject m_CreateDragonTeamObj;

        [SerializeField]
        [Header("加入团名称Label")]
        private UILabel m_JoinNameLabel;

        [SerializeField]
        [Header("进入寻龙团")]
        private GameObject m_JoinDragonTeamBtn;

        [SerializeField]
        [Header("响应人数")]
        private UILabel m_ResponseNum;

        /// <summary>
        /// Responder slots, filled in index order by InitResponseList; any slot past the current
        /// response count shows its empty-place object instead of a name.
        /// </summary>
        [SerializeField]
        [Header("响应人员列表")]
        private List<PersonalInfo> m_ResponseList = new List<PersonalInfo>();

        [SerializeField]
        [Header("宣言Table")]
        private UITable m_ManifestoTable;

        [SerializeField]
        [Header("职业图标")]
        private UITexture m_uiJobIcon;

        /// <summary>
        /// Member panels shown after creation; CreateSuccessful fills them by index and skips
        /// indexes past the end of this list or entries that are null.
        /// </summary>
        [SerializeField]
        [Header("创建成功时寻龙团队员的信息")]
        private List<UiDragonTeamCreateFinshPlayerPanel> m_ltCreateFinshPlayer;

        /// <summary>
        /// Typed view of UiLogic set in Init; every handler and refresh here reads state through
        /// it, so it must be assigned before any of them run.
        /// </summary>
        private UIDragonTeamCreateLogic DragonCreateLogic;

		public override void Init()
		{
            // The cast has to come first because InitEvents and InitUI both dereference
            // DragonCreateLogic straight away.
            DragonCreateLogic = UiLogic as UIDragonTeamCreateLogic;
            InitEvents();
            InitUI();

			base.Init ();
		}

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

		public override void Release()
		{
            // Events are unhooked before the base release so that results raised by the logic
            // afterwards no longer reach this designer.
            ClearEvents();
			base.Release ();
		}
        #region 方法
        private void InitUI()
        {
            // Every rebuild starts from the create view with the join view hidden; when
            // DragonTeamInfo is null it returns here, leaving the register and create sub-views as
            // they were and the job icon unset.
            CommonDesigner.SetObjectVisable(m_JoinDragonTeamObj, false);
            CommonDesigner.SetObjectVisable(m_CreateDragonTeamObj, true);
            if (DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo == null)
            {
                return;
            }

            if (DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.eDragonGroupStateType == E_DragonGroupStateType.Register)
            {
                //注册界面                
                CommonDesigner.SetObjectVisable(m_RegisterObj, true);
                CommonDesigner.SetObjectVisable(m_CreateObj, false);

                CommonDesigner.SetObjectVisable(m_RegisterBtn, true);
                m_NameInput.value = string.Empty;
                // The input limit is one below the limit OnRegister checks; e.g. if the helper
                // returned 24, the field would accept at most 23 characters while OnRegister
                // rejects only lengths above 24.
                m_NameInput.characterLimit = ToolsForUI.CharacterLimitByWordNumber(12) - 1;
                m_ManifestoInput.value = string.Empty;
                m_ManifestoInput.characterLimit = ToolsForUI.CharacterLimitByWordNumber(15) - 1;
            }
            else if (DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.eDragonGroupStateType == E_DragonGroupStateType.Create)
            {
                //创建界面
                CommonDesigner.SetObjectVisable(m_RegisterObj, false);
                CommonDesigner.SetObjectVisable(m_CreateObj, true);
                m_NameLabel.text = DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.groupName;
                m_ManifestoLabel.text = DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.recruitmentContent;
                if (m_ManifestoTable != null)
                {
                    // Repositioning after the manifesto text changes lets the table lay out again
                    // around the new label size.
                    m_ManifestoTable.Reposition();
                }
                m_JoinNameLabel.text = CTools.GetTextByStrID(90190173,
                    DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.groupName);
                m_TeamLadderLabel.text = DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.leaderName;

                // BLeadder picks the action buttons, and InitResponseList fills the responder
                // slots and then calls BLeadder again, so the final buttons match the current
                // response count.
                BLeadder();
                InitResponseList();

                //判断是否创建成功
                CreateSuccessful(null);

                // Any earlier subscription is removed first, so repeated InitUI calls in the Create
                // state keep a single handler, which ClearEvents removes.
                DragonCreateLogic.MoudlePlay.DragonLogic.RefreshResponsePersonal -=
                    InitResponseList;
                DragonCreateLogic.MoudlePlay.DragonLogic.RefreshResponsePersonal +=
                    InitResponseList;
            }

            //职业
            if (m_uiJobIcon != null)
            {
                RoleBase roleInfo = null;
                // The icon comes from the role table entry for the player's job; a job ID with no
                // entry leaves the texture as it was.
                if (RoleBase.Dict.TryGetValue(DragonCreateLogic.MoudlePlay.RoleInfo.JobID, out roleInfo))
                {
                    SetTexture(m_uiJobIcon, roleInfo.pic_id);
                }
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="vObj"></param>
        private void OnRegister(GameObject vObj)
        {
            // Checks run in order: empty name, then name length, then manifesto length. Each
            // failure shows a prompt and sends nothing.
            if (string.IsNullOrEmpty(m_NameInput.value))
            {
                DragonCreateLogic.MoudlePlay.ShowNotice(CommonLogicDesigner.ShowPromptMessage(90095588));
                return;
            }

            // Length counts C# string characters and is compared with the same helper result used
            // for the input limit.
            if (m_NameInput.value.Length> ToolsForUI.CharacterLimitByWordNumber(12))
            {
                DragonCreateLogic.MoudlePlay.ShowNotice(CommonLogicDesigner.ShowPromptMessage(90095088));
                return;
            }

            string sManifestoContent = m_ManifestoInput.value;
            if (string.IsNullOrEmpty(sManifestoContent))
            {
                // An empty manifesto is replaced by the default before the length check, so the
                // default text is also held to the limit.
                sManifestoContent = CommonLogicDesigner.GetDragonManifesto();
            }

            if (sManifestoContent.Length>ToolsForUI.CharacterLimitByWordNumber(15))
            {
                DragonCreateLogic.MoudlePlay.ShowNotice(CommonLogicDesigner.ShowPromptMessage(90095577));
                return;
            }

            // The request is sent without changing the view; RefreshRegisterResult later re-runs
            // InitUI so the new state can pick its sub-view.
            DragonCreateLogic.RegisterDragonTeamUpMsg(m_NameInput.value, sManifestoContent);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void OnClickClose(GameObject vObj)
        {
            CloseWindow();
        }

        private void CloseWindow()
        {
            DragonCreateLogic.Close();
        }

        private void OnCancleCreate(GameObject vObj)
        {
            // The leader's cancel-create and a responder's cancel-response send the same request;
            // the cancel result event then closes the window through CloseWindow.
            DragonCreateLogic.CancleResponseUpMsg();
        }

        private void OnCancleInvite(GameObject vObj)
        {
            DragonCreateLogic.CancleResponseUpMsg();
        }

        private void OnConfirmCreate(GameObject vObj)
        {
            DragonCreateLogic.ConfirmCreateUpMsg();
        }

        private void OnInviteResponse(GameObject vObj)
        {
            DragonCreateLogic.OpenInviteListWindow();
        }

        private void OnUrgeLeaderCreate(GameObject vObj)
        {
            DragonCreateLogic.UrgeLeaderCreateUpMsg();
        }

        private void OnJoinDragonTeam(GameObject vObj)
        {
            DragonCreateLogic.JoinDragonMainWindow();
        }

        private void RegisterSuccessful()
        {
            InitUI();
        }

        /// <summary>
        /// Acts only when BCreateSuccess is set. It swaps to the join view and, when a result
        /// message is given, writes that message's group name and sets up one member panel per
        /// member info, giving each panel this designer's UiLogic before Init and SetUp. Called
        /// from InitUI with null, it only swaps the views, so a team that is already created opens
        /// straight on the join view.
        /// </summary>
        private void CreateSuccessful(SConfirmCreateDragonGroupResult763 msg)
        {
            if (DragonCreateLogic.MoudlePlay.DragonLogic.BCreateSuccess)
            {
                CommonDesigner.SetObjectVisable(m_JoinDragonTeamObj, true);
                CommonDesigner.SetObjectVisable(m_CreateDragonTeamObj, false);
                if (msg != null)
                {
                    if (m_JoinNameLabel != null)
                    {
                        m_JoinNameLabel.text = msg.groupName;
                    }
                    // Members beyond the panel count are not shown; e.g. three members with two
                    // panels fill panels 0 and 1 only.
                    for (int i = 0; i < msg.memberSimpleInfo.Count; i++)
                    {
                        if (i < m_ltCreateFinshPlayer.Count && m_ltCreateFinshPlayer[i] != null)
                        {
                            m_ltCreateFinshPlayer[i].UiLogic = UiLogic;
                            m_ltCreateFinshPlayer[i].Init();
                            m_ltCreateFinshPlayer[i].SetUp(msg.memberSimpleInfo[i]);
                        }
                    }
                }
            }
        }

        private void UrgeResult()
        {
            // Each urge result starts a repeating timer callback that counts down the shared
            // cooldown.
            TimeCallBack.BeginForNormalCallBack(this, 1, RefreshUrgeCd, TimeCallBack.E_Style.E_Style_Repeat);
        }

        private void RefreshUrgeCd(object vObj)
        {
            // UrgeCD lives on the dragon logic, so the decremented value outlives this window.
            DragonCreateLogic.MoudlePlay.DragonLogic.UrgeCD--;
            SetUrgeCD();
        }

        private void SetUrgeCD()
        {
            // At zero or below all of this object's timers stop and the ready text is shown;
            // otherwise the remaining value is formatted into the label. E.g. from 3 the ticks
            // show 2 and then 1, and the tick that reaches 0 stops the timer.
            if (DragonCreateLogic.MoudlePlay.DragonLogic.UrgeCD <= 0)
            {
                TimeCallBack.StopAllSelf(this);
                m_UrgeCDLabel.text = CTools.GetTextByStrID(90190174);
            }
            else
            {
                m_UrgeCDLabel.text = CTools.GetTextByStrID(90190128, 
                    DragonCreateLogic.MoudlePlay.DragonLogic.UrgeCD);
            }
        }

        private void InitEvents()
        {
            // Each event hooked here has a matching unhook in ClearEvents; adding one without the
            // other would keep a released designer subscribed.
            ToolsForUI.AddClickEvent(m_CloseBtn, OnClickClose);
            ToolsForUI.AddClickEvent(m_RegisterBtn, OnRegister);
            ToolsForUI.AddClickEvent(m_CancleCreateBtn, OnCancleCreate);
            ToolsForUI.AddClickEvent(m_CancleResponseBtn, OnCancleInvite);
            ToolsForUI.AddClickEvent(m_ConfirmCreateBtn, OnConfirmCreate);
            ToolsForUI.AddClickEvent(m_InviteResponseBtn, OnInviteResponse);
            ToolsForUI.AddClickEvent(m_UrgeLeaderCreateBtn, OnUrgeLeaderCreate);
            ToolsForUI.AddClickEvent(m_JoinDragonTeamBtn, OnJoinDragonTeam);
            
            // Register and urge results come from the window logic, while cancel and
            // confirm-create results come from the shared dragon logic.
            DragonCreateLogic.RefreshRegisterResult += RegisterSuccessful;
            DragonCreateLogic.MoudlePlay.DragonLogic.RefreshCancleResult += CloseWindow;
            DragonCreateLogic.MoudlePlay.DragonLogic.RefreshConfirmCreateResult += CreateSuccessful;
            DragonCreateLogic.RefreshUrgeResult += UrgeResult;
        }

        private void ClearEvents()
        {
            DragonCreateLogic.RefreshRegisterResult -= RegisterSuccessful;
            DragonCreateLogic.MoudlePlay.DragonLogic.RefreshCancleResult -= CloseWindow;
            DragonCreateLogic.MoudlePlay.DragonLogic.RefreshConfirmCreateResult -= CreateSuccessful;
            DragonCreateLogic.RefreshUrgeResult -= UrgeResult;
            DragonCreateLogic.MoudlePlay.DragonLogic.RefreshResponsePersonal -=
                InitResponseList;
            // This ends any urge countdown still running when the window is released.
            TimeCallBack.StopAllSelf(this);
        }

        /// <summary>
        /// 设置显示布局
        /// </summary>
        private void BLeadder()
        {
            // All action buttons are hidden first, then two are shown. The leader gets
            // confirm-create when exactly two have responded (otherwise invite) plus
            // cancel-create. Others get urge-leader with its countdown when exactly two have
            // responded (otherwise invite) plus cancel-response. E.g. a leader with one responder
            // sees invite and cancel-create.
            HideBtns();
            if (DragonCreateLogic.MoudlePlay.DragonLogic.BTeamLeader)
            {
                if (DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo != null
                    && DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.responselist.Count == 2)
                {
                    CommonDesigner.SetObjectVisable(m_ConfirmCreateBtn, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_InviteResponseBtn, true);
                }
                CommonDesigner.SetObjectVisable(m_CancleCreateBtn, true);
            }
            else
            {
                if (DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.responselist.Count == 2)
                {
                    CommonDesigner.SetObjectVisable(m_UrgeLeaderCreateBtn, true);
                    SetUrgeCD();
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_InviteResponseBtn, true);
                }
                CommonDesigner.SetObjectVisable(m_CancleResponseBtn, true);
            }
        }

        private void InitResponseList()
        {
            // Slot i shows responder i only when the response list has more than i entries; e.g.
            // with one responder and two slots, slot 0 shows the name and slot 1 the empty place.
            for (int i = 0; i < m_ResponseList.Count; i++)
            {
                if (DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.responselist.Count > i)
                {
                    CommonDesigner.SetObjectVisable(m_ResponseList[i].m_EmptyPlaceObj, false);
                    CommonDesigner.SetObjectVisable(m_ResponseList[i].m_SomeOneObj, true);
                    m_ResponseList[i].m_PlayName.text = DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.responselist[i].roleName;
                    // Repositioning after the name changes lets the slot's table fit the new label
                    // width.
                    if (m_ResponseList[i].m_NameTable!=null)
                    {
                        m_ResponseList[i].m_NameTable.Reposition();
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_ResponseList[i].m_EmptyPlaceObj, true);
                    CommonDesigner.SetObjectVisable(m_ResponseList[i].m_SomeOneObj, false);
                }
            }

            // The count is shown against a fixed total of 2, the same count BLeadder tests.
            // BLeadder runs last so the buttons follow the new count, which lets this method serve
            // as the RefreshResponsePersonal handler.
            m_ResponseNum.text = DragonCreateLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.responselist.Count + "/2";
            BLeadder();
        }

        private void HideBtns()
        {
            CommonDesigner.SetObjectVisable(m_CancleCreateBtn, false);
            CommonDesigner.SetObjectVisable(m_CancleResponseBtn, false);
            CommonDesigner.SetObjectVisable(m_ConfirmCreateBtn, false);
            CommonDesigner.SetObjectVisable(m_InviteResponseBtn, false);
            CommonDesigner.SetObjectVisable(m_UrgeLeaderCreateBtn, false);
        }
        #endregion
	}

    /// <summary>
    /// Serializable so each slot's objects can be set in the inspector list; InitResponseList
    /// toggles the empty and someone objects as a pair and sets the name label.
    /// </summary>
    [Serializable]
    public class PersonalInfo
    {
        [SerializeField]
        [Header("空位置")]
        public GameObject m_EmptyPlaceObj;
        [SerializeField]
        [Header("有人响应")]
        public GameObject m_SomeOneObj;
        [SerializeField]
        [Header("昵称")]
        public UILabel m_PlayName;
        [SerializeField]
        [Header("名称Table")]
        public UITable m_NameTable;
    }
}
