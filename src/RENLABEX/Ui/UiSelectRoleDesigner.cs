/*
 * Runs the role-selection screen. When shown, it registers for the delete-role result message and
 * fills four slots from the login module's role list. A zero-delay timer callback then restores
 * the last selected role id from local settings and selects that role. Selecting a filled slot
 * loads that role's model through the login scene helper and switches between the normal and
 * pending-deletion widgets. Selecting an empty slot plays the close tweens, fades the scene out
 * and opens role creation. A once-per-second repeating invoke updates deletion countdowns, and
 * Release undoes the message registration, model, voice, timers and invoke.
 */
#region Using
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using RENLABEX.Engine;
#endregion
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiSelectRoleDesigner : NGUIDesignerBase
    {

        /// <summary>
        /// Widgets for one role slot. Each array holds every widget that shows the same element,
        /// and every loop over it skips null entries.
        /// </summary>
        [System.Serializable]
        public class SelectContent
        {
            /// <summary>
            /// Selection toggle of the slot, driven through SetActive. InitRoleToggle skips any
            /// slot whose toggle is null.
            /// </summary>
            [SerializeField]
            public UIToggle aRoleBtn;
            /// <summary>
            /// Active only when the slot has a role whose career is found in RoleBase.Dict.
            /// </summary>
            [Header("已有角色时，显示角色信息")]
            public GameObject[] objRoleSelect;
            /// <summary>
            /// Active when the slot has no role, or when the role's career is missing from
            /// RoleBase.Dict.
            /// </summary>
            [Header("没有角色时，显示创建角色")]
            public GameObject[] objRoleCreate;
            /// <summary>
            /// Receives oJobIconBig1 for a filled slot and a fixed sprite for an empty slot.
            /// </summary>
            [Header("职业图标")]
            public UISprite m_uiSpriteNormalIcon; //默认状态
            /// <summary>
            /// Receives oJobIconBig2, and only when both icon sprites are assigned.
            /// </summary>
            public UISprite m_uiSpriteSelectedIcon; //选中状态
            [Header("角色名字")]
            public UITable[] nameTable;
            public UILabel[] aName;
            public UILabel[] careerName;
            /// <summary>
            /// Exactly one of aLevel and m_uiLabelPeakLevel is shown, chosen by the result of
            /// GetOtherPlayerLevel in ShowList.
            /// </summary>
            [Header("等级和巅峰等级")]
            [Space(10)]
            public UILabel[] aLevel;
            public UILabel[] m_uiLabelPeakLevel;
            /// <summary>
            /// Camp value 1 shows aNorthCamp and 2 shows aSourthCamp; any other value hides both.
            /// Both arrays must be non-null for either to change.
            /// </summary>
            [Header("阵营")]
            //北贡族领土
            public RenlabexUISprite[] aNorthCamp;
            //南距离帝国
            public RenlabexUISprite[] aSourthCamp;
            /// <summary>
            /// Shown by InvokeDelTimeCount while the role's roleState is 1 and dateDue is above
            /// zero, and hidden for empty slots.
            /// </summary>
            [Header("删除倒计时")]
            public GameObject[] m_uiObjDelCountDown;
            public UILabel[] m_uiLabelDelCountDown;

            /// <summary>
            /// Set from the role list in ShowList for filled slots only; an empty slot keeps
            /// whatever value it had before.
            /// </summary>
            private int nRoleID;
            public int RoleID
            {
                get
                {
                    return nRoleID;
                }

                set
                {
                    nRoleID = value;
                }
            }
        }
       

        [SerializeField]
        [Tooltip("返回按键")]
        private GameObject m_backBtn;

        /// <summary>
        /// Slot i shows role i of the login module's role list. ShowList reads indices 0 to 3, so
        /// the array needs at least four entries.
        /// </summary>
        [SerializeField]
        [Header("已有职业显示标签内容")]
        public SelectContent[] m_arrSelectContents = new SelectContent[4];
        [SerializeField]
        private Transform m_transRoleAttach;
        /// <summary>
        /// Fetched from m_transRoleAttach in OnMoudleLoadFinish; its target is cleared and later
        /// set to the loaded model's root.
        /// </summary>
        private UITouchSpinNew m_aCompSpin;

        [SerializeField]
        [Tooltip("左侧TweenPosition")]
        private TweenPosition m_tweenPositionLeft;
        [SerializeField]
        [Tooltip("右侧TweenPosition")]
        private TweenPosition m_tweenPositionRight;
        /// <summary>
        /// ShowCurRoleStatusUI keeps exactly one of this group and m_arrDelingRoleObj active.
        /// </summary>
        [SerializeField]
        [Tooltip("正常角色显示")]
        private GameObject[] m_arrNormalRoleObj;
        [SerializeField]
        [Tooltip("预删除角色显示")]
        private GameObject[] m_arrDelingRoleObj;

        /// <summary>
        /// -1 means no role is selected; EnterGame and ClickDelRole return while it is negative.
        /// </summary>
        int m_nCurSelRoleId = -1;
        /// <summary>
        /// Indexes both the role list and m_arrSelectContents. It is reset to 0 after a role is
        /// removed and clamped in ShowList.
        /// </summary>
        int m_nCurSelRoleIndex;
        /// <summary>
        /// Owner key for the ShowList timer, so StopAllSelf on it cancels only pending
        /// InitRoleToggle calls and not the model-load timers keyed on this.
        /// </summary>
        private object m_TimerObj = new object();

        private CSpriteModel m_aSpriteModel;
        private UiSelectRoleLogic m_iUiLogic;
        private RENLABEX.Game.CAudioHelper m_aAudioHelper;

        int eCampId;
        /// <summary>
        /// Set when the empty-slot path starts its fade and cleared in OnSceneFadeOut; while true,
        /// EnterGame does nothing.
        /// </summary>
        bool FadingOut;
        /// <summary>
        /// Finish handler of the left close tween. While it is non-null, a close is in progress and
        /// further PlayCloseTweenPosition calls neither add a handler nor replay the tween.
        /// </summary>
        private EventDelegate m_aEventDel;

        public override void ShowFinished()
        {
            base.ShowFinished();
            ToolsForUI.AddClickEvent(m_backBtn, OnClickBackBtn);
            PlayOpenTweenPosition();
            // The same handler is unregistered in Release, so each show/release pair adds and
            // removes exactly one registration.
            ATPackage.Instance.RegistResponseCallback<message.SRespDeleteRoleResultMsg741>(741, HandleMsgDelRoleResult);
            FadingOut = false;
            // Must be assigned before ShowList and the repeating invoke, since both read the login
            // module through it.
            m_iUiLogic = (UiSelectRoleLogic)base.UiLogic;
            ShowList();
            // Zero start delay means the countdowns are refreshed at once, then every second until
            // Release cancels the invoke.
            InvokeRepeating("InvokeDelTimeCount", 0, 1f);

            CGameMaster.Instance.UICommonNotice.Open();
        }

        void ShowList()
        {
            if (m_arrSelectContents != null)
            {
                // Slots past the role count fall into the else branch and are shown as create-role
                // slots.
                for (int i = 0; i < 4; i++)
                {
                    SelectContent tCheck = m_arrSelectContents[i];
                    if (tCheck == null) { continue; }
                    if (i < m_iUiLogic.MoudleLogin.LtRoleInfo.Count)
                    {
                        tCheck.RoleID = m_iUiLogic.MoudleLogin.LtRoleInfo[i].roleId;
                        //玩家角色名字
                        for (int j = 0; j < tCheck.aName.Length; j++)
                        {
                            if (tCheck.aName[j] != null)
                            {
                                tCheck.aName[j].text = m_iUiLogic.MoudleLogin.LtRoleInfo[i].roleName;
                            }
                        }

                        //玩家巅峰等级
                        int nShowCurrentLevel = 0;
                        // The returned flag picks which level label group is visible; the label
                        // texts are filled either way.
                        bool bShowPeakLevel = CommonLogicDesigner.GetOtherPlayerLevel(m_iUiLogic.MoudleLogin.LtRoleInfo[i].level, m_iUiLogic.MoudleLogin.LtRoleInfo[i].peakLevel, ref nShowCurrentLevel);
                        //玩家巅峰等级
                        for (int j = 0; j < tCheck.m_uiLabelPeakLevel.Length; j++)
                        {
                            if (tCheck.m_uiLabelPeakLevel[j] != null)
                            {
                                tCheck.m_uiLabelPeakLevel[j].gameObject.SetActive(bShowPeakLevel);
                                // The text id is formatted with the peak level number.
                                tCheck.m_uiLabelPeakLevel[j].text = CTools.GetTextByStrID(90094665, m_iUiLogic.MoudleLogin.LtRoleInfo[i].peakLevel.ToString());
                            }
                        }
                        //玩家
                        for (int j = 0; j < tCheck.aLevel.Length; j++)
                        {
                            if (tCheck.aLevel[j] != null)
                            {
                                tCheck.aLevel[j].gameObject.SetActive(!bShowPeakLevel);
                                tCheck.aLevel[j].text = CTools.GetTextByStrID(90090627, m_iUiLogic.MoudleLogin.LtRoleInfo[i].level.ToString());
                            }
                        }

                        //阵营Icon
                        if (tCheck.aNorthCamp != null && tCheck.aSourthCamp != null)
                        {
                            for (int j = 0; j < tCheck.aSourthCamp.Length; j++)
                            {
                                if (tCheck.aSourthCamp[j] != null)
                                {
                                    // Camp 2 maps to the south group and camp 1 to the north
                                    // group.
                                    ToolsForUI.FastSetActive(tCheck.aSourthCamp[j], m_iUiLogic.MoudleLogin.LtRoleInfo[i].camp == 2);
                                }
                            }
                            for (int j = 0; j < tCheck.aNorthCamp.Length; j++)
                            {
                                if (tCheck.aNorthCamp[j] != null)
                                {
                                    ToolsForUI.FastSetActive(tCheck.aNorthCamp[j], m_iUiLogic.MoudleLogin.LtRoleInfo[i].camp == 1);
                                }
                            }
                        }

                        RENLABEX.Data.RoleBase roleBase = null;
                        // A career missing from the table leaves roleBase null, so the slot shows
                        // the create widgets even though it holds a role.
                        RENLABEX.Data.RoleBase.Dict.TryGetValue(m_iUiLogic.MoudleLogin.LtRoleInfo[i].careerId, out roleBase);
                        if (roleBase != null)
                        {
                            if (tCheck.m_uiSpriteNormalIcon != null && tCheck.m_uiSpriteSelectedIcon != null)
                            {
                                SetIcon(tCheck.m_uiSpriteNormalIcon, roleBase.oJobIconBig1);
                                SetIcon(tCheck.m_uiSpriteSelectedIcon, roleBase.oJobIconBig2);
                            }
                            //职业的名字
                            for (int j = 0; j < tCheck.careerName.Length; j++)
                            {
                                if (tCheck.careerName[j] != null)
                                {
                                    tCheck.careerName[j].text = roleBase.oName;
                                }
                            }
                        }

                        //是否为已有职业
                        for (int j = 0; j < tCheck.objRoleSelect.Length; j++)
                        {
                            if (tCheck.objRoleSelect[j] != null)
                            {
                                tCheck.objRoleSelect[j].SetActive(roleBase != null);
                            }
                        }
                        for (int j = 0; j < tCheck.objRoleCreate.Length; j++)
                        {
                            if (tCheck.objRoleCreate[j] != null)
                            {
                                tCheck.objRoleCreate[j].SetActive(roleBase == null);
                            }
                        }
                    }
                    else
                    {
                        //是否为没有职业,即创角
                        for (int j = 0; j < tCheck.objRoleSelect.Length; j++)
                        {
                            if (tCheck.objRoleSelect[j] != null)
                            {
                                tCheck.objRoleSelect[j].SetActive(false);
                            }
                        }
                        for (int j = 0; j < tCheck.objRoleCreate.Length; j++)
                        {
                            if (tCheck.objRoleCreate[j] != null)
                            {
                                tCheck.objRoleCreate[j].SetActive(true);
                            }
                        }

                        // Only empty slots hide the countdown here; filled slots have it managed
                        // by InvokeDelTimeCount.
                        for (int j = 0; j < tCheck.m_uiObjDelCountDown.Length; j++)
                        {
                            if (tCheck.m_uiObjDelCountDown[j] != null)
                            {
                                tCheck.m_uiObjDelCountDown[j].SetActive(false);
                            }
                        }
                        if (tCheck.m_uiSpriteNormalIcon != null)
                        {
                            SetIcon(tCheck.m_uiSpriteNormalIcon, 91202946, null);
                        }
                    }
                    // Re-lays out the name tables after the label texts above have changed their
                    // widths.
                    for (int j = 0; j < tCheck.nameTable.Length; j++)
                    {
                        if (tCheck.nameTable[j] != null)
                        {
                            tCheck.nameTable[j].Reposition();
                        }
                    }
                }
                // Keeps the index inside the list after it shrinks. For example, with 3 roles an
                // index of 3 becomes 0.
                if (m_nCurSelRoleIndex >= m_iUiLogic.MoudleLogin.LtRoleInfo.Count)
                {
                    m_nCurSelRoleIndex = 0;
                }
                // Cancels any InitRoleToggle still pending from an earlier ShowList, so repeated
                // rebuilds after deletions select only once.
                TimeCallBack.StopAllSelf(m_TimerObj);
                TimeCallBack.DelegateNormalCallBack tFunc = (object oObj) => 
                {
                    InitRoleToggle();
                };
                // Defers InitRoleToggle through the timer with zero delay, so it runs after
                // ShowList returns.
                TimeCallBack.BeginForNormalCallBack(m_TimerObj, 0f, tFunc);
            }
        }

        /// <summary>
        /// 初始化角色Toggle
        /// </summary>
        private void InitRoleToggle()
        {
            // Falls back to the first role when the saved id is not in the list. For example, a
            // saved id of 1005 with roles 1001 and 1002 selects 1001. If the list is empty, the
            // error is logged and no slot matches, so every toggle is turned off.
            m_nCurSelRoleId = LocalSettingHelper.GetInt("Laskt_Select_RoleID");
            if (m_iUiLogic.MoudleLogin.LtRoleInfo.Count > 0)
            {
                CLoginRoleInfo tRole = m_iUiLogic.MoudleLogin.LtRoleInfo.Find(P => P.roleId == m_nCurSelRoleId);
                if (tRole == null)
                {
                    m_nCurSelRoleId = m_iUiLogic.MoudleLogin.LtRoleInfo[0].roleId;
                }
            }
            else
            {
                LiteCommon.BLog.E("RoleInfo is empty!!!");
            }
            //选中当前角色，其余取消选中
            for (int j = 0; j < m_arrSelectContents.Length; j++)
            {
                if (m_arrSelectContents[j] == null || m_arrSelectContents[j].aRoleBtn == null) { continue; }
                // Only the slot holding the chosen id is selected, which also loads its model
                // through SelectRoleIndex; every other slot is switched off.
                if (j < m_iUiLogic.MoudleLogin.LtRoleInfo.Count && m_nCurSelRoleId == m_iUiLogic.MoudleLogin.LtRoleInfo[j].roleId)
                {
                    m_nCurSelRoleIndex = j;
                    SelectRoleIndex(m_nCurSelRoleIndex);
                    SetActive(m_arrSelectContents[m_nCurSelRoleIndex].aRoleBtn, true);
                }
                else
                {
                    SetActive(m_arrSelectContents[j].aRoleBtn, false);
                }
            }
        }

        /// <summary>
        /// Besides setting the toggle value, this flips the toggle's UIToggledObjects lists
        /// directly so their objects match at once. The toggle must not be null.
        /// </summary>
        void SetActive(UIToggle toggle, bool active)
        {
            toggle.value = active;
            UIToggledObjects tTempObj = toggle.gameObject.GetComponent<UIToggledObjects>();
            if (tTempObj != null)
            {
                for (int i = 0; i < tTempObj.activate.Count; i++)
                {
                    tTempObj.activate[i].SetActive(active);
                }
                for (int i = 0; i < tTempObj.deactivate.Count; i++)
                {
                    tTempObj.deactivate[i].SetActive(!active);
                }
            }
        }

        /// <summary>
        /// Reverses ShowFinished: the message handler, the loaded model, the voice, the timers
        /// keyed on this and the countdown invoke.
        /// </summary>
        public override void Release()
        {
            //移除关注
            ATPackage.Instance.UnregistResponseCallBack<message.SRespDeleteRoleResultMsg741>(741, HandleMsgDelRoleResult);

            if (m_aEventDel != null)
            {
                m_aEventDel = null;
            }

            if (m_iUiLogic.MoudleLogin.LoginSceneHelper != null)
            {
                m_iUiLogic.MoudleLogin.LoginSceneHelper.ReleaseSelectRoleModel();
            }
            StopRoleVoice();
            TimeCallBack.StopAllSelf(this);          
            CancelInvoke("InvokeDelTimeCount");
            base.Release();
        }

        private void SelectRoleIndex(int index)
        {
            // An index inside the list selects that role; any other index means an empty slot was
            // clicked and starts the create-role transition.
            if (index < m_iUiLogic.MoudleLogin.LtRoleInfo.Count)
            {
                m_nCurSelRoleIndex = index;
                m_nCurSelRoleId = m_iUiLogic.MoudleLogin.LtRoleInfo[index].roleId;
                // Records the selected role's camp for EnterGame.
                eCampId = m_iUiLogic.MoudleLogin.LtRoleInfo[index].camp;
                //进入场景选择角色相机后，加载角色模型
                CLoginRoleInfo tRoleInfo = m_iUiLogic.GetRoleInfo(m_nCurSelRoleId);
                if (tRoleInfo != null)
                {
                    RENLABEX.Data.RoleBase roleBase = null;
                    RENLABEX.Data.RoleBase.Dict.TryGetValue(tRoleInfo.careerId, out roleBase);
                    // An unknown career returns before the model load and status widgets, although
                    // the index and id are already updated.
                    if (roleBase == null)
                    {
                        return;
                    }

                    CAvatar ctmp = new CAvatar();
                    ctmp.GetAvatarListByMessage(tRoleInfo.avatar);
                    if (m_iUiLogic.MoudleLogin.LoginSceneHelper != null)
                    {
                        // OnMoudleLoadFinish runs when the model is ready and attaches the
                        // touch-spin to it.
                        m_aSpriteModel = m_iUiLogic.MoudleLogin.LoginSceneHelper.LoadSelectRoleModel(ctmp, OnMoudleLoadFinish, true, CTools.E_SpriteModelType.UI);
                    }

                    //是否为预删除中的角色
                    ShowCurRoleStatusUI(tRoleInfo.roleState == 1);
                }
            }
            else
            {
                // Re-checks the previously selected slot's toggle so clicking an empty slot does
                // not leave the selection on it.
                RefreshToggleState();

                // The chain runs in this order: the close tweens finish, the voice stops,
                // FadingOut is set, the scene fades out, and then OnSceneFadeOut opens role
                // creation.
                EventDelegate.Callback tEnd = () =>
                {
                    StopRoleVoice();
                    FadingOut = true;
                    SceneFadeInOut.Instance.FadeOut(() =>
                {
                    OnSceneFadeOut();
                }, 0);
                };
                PlayCloseTweenPosition(tEnd);
            }
        }

        /// <summary>
        /// Runs after a fade out completes, from either the empty-slot path or a deletion that
        /// leaves no roles.
        /// </summary>
        void OnSceneFadeOut()
        {
            FadingOut = false;
            m_iUiLogic.OpenCreateRole();

            if (m_iUiLogic.MoudleLogin.LoginSceneHelper != null)
            {
                m_iUiLogic.MoudleLogin.LoginSceneHelper.EnterScene(LoginSceneHelperBase.EnterSceneType.CreateRole);
            }
        }

        private void RefreshToggleState()
        {
            //确保选择的物体
            if (m_nCurSelRoleIndex < m_arrSelectContents.Length && m_arrSelectContents[m_nCurSelRoleIndex] != null && m_arrSelectContents[m_nCurSelRoleIndex].aRoleBtn != null)
            {
                m_arrSelectContents[m_nCurSelRoleIndex].aRoleBtn.value = true;
            }
        }

        private void PlayRoleVoice()
        {
            RENLABEX.Data.RoleBase roleBase = null;
            CLoginRoleInfo tCurRole = m_iUiLogic.MoudleLogin.LtRoleInfo.Find(P => P.roleId == m_nCurSelRoleId);
            if (tCurRole != null && RENLABEX.Data.RoleBase.Dict.TryGetValue(tCurRole.careerId, out roleBase))
            {
                // Stops any current voice first, so at most one voice played here is held in
                // m_aAudioHelper.
                StopRoleVoice();
                // The voice is chosen by the role's sex.
                RENLABEX.Data.SourceData sourceData = roleBase.GetAppearVoiceBySex((E_Sex)tCurRole.sex);
                m_aAudioHelper = m_iUiLogic.MoudleLogin.Master.AudioPlay.Play(sourceData.iId, CLogicAudioPlay.AudioType.AudioTypeSourceTable);
            }
        }

        private void StopRoleVoice()
        {
            if (m_aAudioHelper != null)
            {
                m_aAudioHelper.Destory();
                m_aAudioHelper = null;
            }
        }

        /// <summary>
        /// Clears the spin target at once. After one frame, if the model root exists, it waits one
        /// second and then points the spin at it.
        /// </summary>
        private void OnMoudleLoadFinish()
        {
            if (m_transRoleAttach != null)
            {
                m_aCompSpin = m_transRoleAttach.GetComponent<UITouchSpinNew>();
                if (m_aCompSpin != null)
                {
                    m_aCompSpin.target = null;
                }
            }

            // Cancels attach callbacks still pending from an earlier selection, so switching roles
            // quickly cannot attach a previous model.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.DelegateHowManyFramesAfterCallBack tFunc = (object oTarget) =>
            {
                //确保传值不为空
                if (m_aSpriteModel != null && m_aSpriteModel.TransRoot != null)
                {
                    TimeCallBack.StopAllSelf(this);
                    TimeCallBack.DelegateNormalCallBack tFunc2 = (object iTarget) =>
                    {
                        if (m_transRoleAttach != null && m_aSpriteModel != null && m_aCompSpin != null)
                        {
                            m_aCompSpin.target = m_aSpriteModel.TransRoot;
                        }
                    };
                    TimeCallBack.BeginForNormalCallBack(this, 1f, tFunc2);
                }
            };
            TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 1, tFunc);

        }

        void PlayOpenTweenPosition()
        {
            if (m_tweenPositionLeft != null)
            {
                // Resetting before playing makes every open slide from the tween's start, even
                // after a reverse.
                m_tweenPositionLeft.ResetToBeginning();
                m_tweenPositionLeft.PlayForward();
            }
            if (m_tweenPositionRight != null)
            {
                m_tweenPositionRight.ResetToBeginning();
                m_tweenPositionRight.PlayForward();
            }
        }

        /// <summary>
        /// The left tween alone drives cbEnd; the right one only plays in reverse. Without a left
        /// tween, cbEnd runs immediately.
        /// </summary>
        void PlayCloseTweenPosition(EventDelegate.Callback cbEnd)
        {
            if (m_tweenPositionLeft != null)
            {
                EventDelegate.Callback tEnd = () =>
                    {
                        // The handler removes itself after the first finish, so a later
                        // open-and-close does not fire it twice.
                        m_tweenPositionLeft.RemoveOnFinished(m_aEventDel);
                        m_aEventDel = null;

                        if (cbEnd != null)
                        {
                            cbEnd();
                        }
                    };
                // While a close is already pending, this call is ignored and its cbEnd is not run.
                if (m_aEventDel == null)
                {
                    m_aEventDel = new EventDelegate(tEnd);
                    EventDelegate.Add(m_tweenPositionLeft.onFinished, m_aEventDel);
                    m_tweenPositionLeft.PlayReverse();
                }
            }
            else
            {
                if (cbEnd != null)
                {
                    cbEnd();
                }
            }
            if (m_tweenPositionRight != null)
            {
                m_tweenPositionRight.PlayReverse();
            }
        }

        /// <summary>
        /// Editor-bound slot buttons mapping to slot indices 0 to 3.
        /// </summary>
        [BomberUiMethodEditor]
        void SelectRole1()
        {
            SelectRoleIndex(0);
        }

        [BomberUiMethodEditor]
        void SelectRole2()
        {
            SelectRoleIndex(1);
        }

        [BomberUiMethodEditor]
        void SelectRole3()
        {
            SelectRoleIndex(2);
        }

        [BomberUiMethodEditor]
        void SelectRole4()
        {
            SelectRoleIndex(3);
        }

        [BomberUiMethodEditor]
        void EnterGame()
        {
            // Blocks entry when no role is selected or while the create-role fade is running.
            if (m_nCurSelRoleId < 0 || FadingOut) { return; }
            if(eCampId == 0)
            {
                m_iUiLogic.MoudleLogin.SyncToServerEnterScene(m_nCurSelRoleId);
            }else
            {
                m_iUiLogic.MoudleLogin.SyncToServerEnterScene(m_nCurSelRoleId);
            }
        }

        #region 删除角色
        void HandleMsgDelRoleResult(message.SRespDeleteRoleResultMsg741 _msg)
        {
            // Result codes 1, 2 and 3 show notices; any other code is handled as a success
            // carrying the role's new state.
            if (_msg.resultCode == 1 || _msg.resultCode == 2)
            {
                //您没有该角色
                CGameMaster.Instance.UICommonNotice.ShowNotice(90097468);
            }
            else if (_msg.resultCode == 3)
            {
                //角色正在组队
                CGameMaster.Instance.UICommonNotice.ShowNotice(90162889);
            }
            else
            {
                CLoginRoleInfo tInfo = m_iUiLogic.GetRoleInfo(_msg.roleId);
                // State 2 removes the role from the list; any other state is stored on the role as
                // its delete status and due time.
                if (_msg.state == 2)
                {
                    m_iUiLogic.MoudleLogin.LtRoleInfo.Remove(tInfo);
                    m_nCurSelRoleIndex = 0;
                    // With no roles left, the scene fades straight to role creation; otherwise the
                    // slots are rebuilt.
                    if (m_iUiLogic.MoudleLogin.LtRoleInfo.Count == 0)
                    {
                        //一个角色都没有了，就弹出角色创建界面
                        StopRoleVoice();
                        SceneFadeInOut.Instance.FadeOut(() =>
                         {
                             OnSceneFadeOut();
                         }, 0);
                    }
                    else
                    {
                        ShowList();
                    }
                }
                else
                {
                    //设置删除状态
                    if (tInfo != null)
                    {
                        tInfo.roleState = _msg.state;
                        tInfo.dateDue = _msg.dateDue;
                    }
                    // The status widgets reflect only the selected role, so they change only when
                    // the affected role is the current one.
                    if (m_nCurSelRoleId == _msg.roleId)
                    {
                        ShowCurRoleStatusUI((_msg.state == 1));
                    }
                }
            }
        }

        private void ShowCurRoleStatusUI(bool _bInDel)
        {
            if (m_arrDelingRoleObj != null)
            {
                for (int i = 0; i < m_arrDelingRoleObj.Length; i++)
                {
                    if (m_arrDelingRoleObj[i] != null)
                    {
                        m_arrDelingRoleObj[i].SetActive(_bInDel);
                    }
                }
            }
            if (m_arrNormalRoleObj != null)
            {
                for (int i = 0; i < m_arrNormalRoleObj.Length; i++)
                {
                    if (m_arrNormalRoleObj[i] != null)
                    {
                        m_arrNormalRoleObj[i].SetActive(!_bInDel);
                    }
                }
            }
        }

        #region 按钮
        [BomberUiMethodEditor]
        void ClickDelRole()
        {
            if (m_nCurSelRoleId < 0)
            {
                return;
            }
            // Sends operation 1 for the currently selected role; ClickRecoverRole below sends 2.
            m_iUiLogic.DelRole(m_nCurSelRoleId, 1);
        }
        [BomberUiMethodEditor]
        void ClickRecoverRole()
        {
            m_iUiLogic.DelRole(m_nCurSelRoleId, 2);
        }
        [BomberUiMethodEditor]
        void ClickInDelingBtn()
        {
            //您的角色已预删除
            CGameMaster.Instance.UICommonNotice.ShowNotice(90095276);
        }
        #endregion

        private void InvokeDelTimeCount()
        {
            // Returns until the logic and its role list exist.
            if (m_iUiLogic == null || m_iUiLogic.MoudleLogin == null || m_iUiLogic.MoudleLogin.LtRoleInfo == null)
            {
                return;
            }
            for (int i = 0; i < m_iUiLogic.MoudleLogin.LtRoleInfo.Count; i++)
            {
                CLoginRoleInfo tRoleInfo = m_iUiLogic.MoudleLogin.LtRoleInfo[i];
                // Pairs role i with slot i.
                SelectContent tContent = m_arrSelectContents[i];
                if (tRoleInfo.roleState == 1)
                {
                    if (tRoleInfo.dateDue > 0)
                    {
                        for (int j = 0; j < tContent.m_uiObjDelCountDown.Length; j++)
                        {
                            if (tContent.m_uiObjDelCountDown[j] != null)
                            {
                                tContent.m_uiObjDelCountDown[j].SetActive(true);
                            }
                        }
                        for (int j = 0; j < tContent.m_uiLabelDelCountDown.Length; j++)
                        {
                            if (tContent.m_uiLabelDelCountDown[j] != null)
                            {
                                // dateDue is passed to the hour-minute-second formatter every
                                // second.
                                tContent.m_uiLabelDelCountDown[j].text = CTools.Get00_00_00TimeFormat(tRoleInfo.dateDue);
                            }
                        }
                    }
                    else
                    {
                        //时间到了之后，强制删除角色
                        m_iUiLogic.MoudleLogin.LtRoleInfo.RemoveAt(i);
                        // A role whose dateDue is zero or less is removed locally. Stepping i back
                        // keeps the next role from being skipped: with roles A, B and C, removing
                        // B at i=1 moves C to index 1, and the loop revisits index 1.
                        i--;
                        m_nCurSelRoleIndex = 0;
                        if (m_iUiLogic.MoudleLogin.LtRoleInfo.Count == 0)
                        {
                            //一个角色都没有了，就弹出角色创建界面
                            StopRoleVoice();
                            SceneFadeInOut.Instance.FadeOut(() =>
                             {
                                 OnSceneFadeOut();
                             }, 0);
                        }
                        else
                        {
                            ShowList();
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < tContent.m_uiObjDelCountDown.Length; j++)
                    {
                        if (tContent.m_uiObjDelCountDown[j] != null)
                        {
                            tContent.m_uiObjDelCountDown[j].SetActive(false);
                        }
                    }
                }
            }
        }
#endregion

        void OnClickBackBtn(GameObject go)
        {
            // Sets the change-account flag before logging out of the game.
            CGameMaster.Instance.bChangeAccount = true;
            CGameMaster.Instance.LoginOutInGame();
        }
    }
}
