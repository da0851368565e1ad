/*
 * Runs an NPC talk window: it shows one line of a talk group at a time, with speaker name, text, a
 * prompt label, voice and a 3D model, and moves on when tapped or when a per-line timer runs out.
 * Init hooks the logic object's events and reads the first line's play time. ShowFinished moves
 * the dialogue root under the top 2D camera and, one frame later, shows the first line and turns
 * on the tap collider. OnTap walks dialogList and then storyContentList, using a 1000 offset in
 * m_nTalkPos to tell them apart, and acts on each line's function type: it can close, accept, open
 * option buttons or open a confirmation panel. Release puts the moved root back, destroys models
 * and panels and unhooks events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Screen-side half of the NPC talk UI; all data and actions (accept, cancel, close, panel
    /// creation) go through the UiNpcTalkLogic obtained in Init.
    /// </summary>
    public class UiNpcTalkTwoDesigner : NGUIDesignerBase
    {
        //UI 元素
        public CUI3dModelAttach m_info3dTo2dInfo;
        /// <summary>
        /// Parent of the name label; hidden whenever the resolved speaker name is empty.
        /// </summary>
        public GameObject m_objNameRoot;
        public UILabel m_uiLabelName;
        public UILabel m_uiLabelContent;
        /// <summary>
        /// Prompt under the text; SetupTalkData picks its string from the line's function type and
        /// the logic's talk type.
        /// </summary>
        public UILabel m_uiLabelNext;
        /// <summary>
        /// Tap target for advancing; OnTap is registered on it only one frame after ShowFinished,
        /// and it is hidden while the confirmation panel is open.
        /// </summary>
        public GameObject m_objCollider;
        /// <summary>
        /// Its activeSelf also acts as a "buttons already built" flag: both option openers rebuild
        /// the button list only while it is inactive.
        /// </summary>
        public GameObject m_objBtnDialogRoot;
        public UITable m_uiTbaleBtnDialog;
        public UIProgressBar m_uiProgressBarBtnGroup;
        /// <summary>
        /// Parent for the big-panel model; the small panel uses m_info3dTo2dInfo instead.
        /// </summary>
        public Transform m_trsPlayerHook;
        public GameObject m_objDialogueUI;  //对话UI
        public Transform m_traAnchor;
        public Transform m_traTalkScrollViewParent;
        public UIScrollView m_uiScrollView;
        [SerializeField]
        [Tooltip("bg")]
        private RenlabexUISprite m_uisSpriteBg;
        [SerializeField]
        [Tooltip("全屏背景")]
        private UITexture m_uiQuanBg;
        [SerializeField]
        [Tooltip("对话总挂点")]
        private GameObject m_uiDownGuaDian; 
        [SerializeField]
        [Header("确认界面挂点")]
        private GameObject m_uiConfirmInterface;
        //常量
        private int m_nTalkPos = 0;
        private UiNpcTalkLogic m_aUiLogic;
        /// <summary>
        /// Milliseconds before Update auto-taps; compared against TickCount minus m_nTickCount.
        /// </summary>
        private int m_nNextTime = 15000;
        /// <summary>
        /// Model id last loaded by SetupSpriteModel; equal ids skip reloading. Cleared in Release.
        /// </summary>
        private string m_strLastModel = string.Empty;
        /// <summary>
        /// Task id of the answer option last picked: -1 and 0 have their own handling, any other id
        /// means the next tap accepts. Init sets -2, which matches neither.
        /// </summary>
        private int m_nCurrentAnswerTaskId = -2;
        /// <summary>
        /// Index of the picked answer in the talk group; stays -1 until an answer is picked, which
        /// keeps OnTap's early accept from firing.
        /// </summary>
        private int m_nAnswerTaskIndex;
        private const int const_nDefaultAnswerTaskIndex = -1;
        private const int const_nAnswerFailTaskId = -1;
        private const int const_nAnswerReselectTaskId = 0;
        /// <summary>
        /// The one model on screen; every load path destroys the previous one first.
        /// </summary>
        private CSpriteModel m_aSpriteModel;
        /// <summary>
        /// Instance of the confirmation prefab; while non-null, a second Service tap does not
        /// create another one.
        /// </summary>
        private GameObject m_ConfirmInterface;
        private CAudioHelper m_aAudioHelper;
        //变量
        private CNpcSprite m_aCNpcSprite;                           //npc
        private List<UiNpcBtnDialogPanel> m_ltBtns;                //按钮数据
        /// <summary>
        /// Tick at which the current line started; reset on each tap and on a correct answer.
        /// </summary>
        private int m_nTickCount;
        private int nMaxHeight = 360;
        /// <summary>
        /// Set and cleared by the logic's suspend events; while true Update never auto-advances,
        /// but manual taps still work.
        /// </summary>
        public bool m_bSuspend = false;                       //是否暂停;
        /// <summary>
        /// Cleared by ShowDialog(false); OpenOprateDialog does nothing while it is false.
        /// </summary>
        private bool m_bDialogShow = true;                   //是否显示对话

        #region 重写基类

        public override void Init()
        {
            // Reset the answer state, because the early accept in OnTap depends on both fields.
            m_nAnswerTaskIndex = const_nDefaultAnswerTaskIndex;
            // -1 - 1 gives -2, a value different from both the fail id (-1) and the reselect id
            // (0).
            m_nCurrentAnswerTaskId = const_nAnswerFailTaskId - 1;
            // Start the auto-advance timer for the first line.
            m_nTickCount = CTools.TickCount();
            base.Init();
            // The three popup and suspend events are assigned with =, which replaces any earlier
            // handler; EventShowDialog is added with += and removed again in Release.
            m_aUiLogic = UiLogic as UiNpcTalkLogic;
            m_aUiLogic.EventStartPopup = StartPopup;                                                               //界面弹出通知
            m_aUiLogic.EventStartSuspend = StartSuspend;                                                     //暂停
            m_aUiLogic.EventEndSuspend = EndSuspend;                                                         //暂停解除

            if (m_objBtnDialogRoot != null)
            {
                m_objBtnDialogRoot.SetActive(false);
            }

            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventShowDialog += OnShowDialog;
            }

            if (m_aUiLogic.TalkGroupData != null
                && m_aUiLogic.TalkGroupData.dialogList != null
                && m_aUiLogic.TalkGroupData.dialogList.Length > 0)
            {
                // playTime is in seconds; for example 4 gives 4000 ms. Zero or negative falls back
                // to 15000.
                if (m_aUiLogic.TalkGroupData.dialogList[0].playTime > 0)
                {
                    m_nNextTime = m_aUiLogic.TalkGroupData.dialogList[0].playTime * 1000;
                }
                else
                {
                    m_nNextTime = 15000;
                }

                if (m_objDialogueUI != null)
                {
                    m_objDialogueUI.SetActive(true);
                }
            }
            // Drop a confirmation panel left over from an earlier use of this designer.
            if (m_ConfirmInterface != null)
            {
                m_aUiLogic.RemovePanel(m_ConfirmInterface);
                m_ConfirmInterface = null;
            }

            // 是否需要通过npc
            TaskTemplate aTaskTemplate = null;

            // An npc id of 0 in the task's success condition means no NPC; otherwise the world
            // sprite with that model id is kept for the Service checks.
            if (AData<TaskTemplate>.Dict.TryGetValue(m_aUiLogic.TaskId, out aTaskTemplate))
            {
                int nNpcModelId = aTaskTemplate.successCondData.successType.npcId;
                if (nNpcModelId != 0)
                {
                    m_aCNpcSprite = m_aUiLogic.MoudlePlay.World.GetNpcSpriteByModelId(nNpcModelId);
                }
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            if (m_uiQuanBg != null)
            {
                m_uiQuanBg.gameObject.SetActive(true);
                // Full-screen background picture taken from the task's prop data.
                SetTexture(m_uiQuanBg, m_aUiLogic.aTaskData.propData.backgroundPicId,false);
            }

            if (m_uiDownGuaDian != null)
            {
                // Moved under the top 2D camera and switched to that layer so it draws with that
                // camera; kept hidden until the next frame.
                m_uiDownGuaDian.transform.parent = BomberUiManager.Instance.Camera2DTop.transform;
                CEngineTools.ChangeLayer(m_uiDownGuaDian.transform, 21);
                m_uiDownGuaDian.gameObject.SetActive(false);
                // One frame later NpcRandomTrue shows the root, fills the first line and only then
                // registers the tap handler, so taps before that frame never reach OnTap.
                TimeCallBack.BeginForHowManyFramesAfterCallBack(this,1,NpcRandomTrue);
            }
        }
        /// <summary>
        /// Frame-delayed second half of ShowFinished; the callback target is ignored.
        /// </summary>
        private void NpcRandomTrue(System.Object iTarget)
        {
            if (m_uiDownGuaDian != null)
            {
                m_uiDownGuaDian.gameObject.SetActive(true);
            }
            Setup();
            if (m_objCollider != null)
            {
                AddClickEvent(m_objCollider, OnTap);
                m_objCollider.SetActive(true);
            }
        }
        /// <summary>
        /// Fills name, content, prompt, voice and model from one line. It is used for the first
        /// line, for each advance and for lines built from a picked answer.
        /// </summary>
        private void SetupTalkData(TalkData aTalkData)
        {
            if (aTalkData == null)
            {
                return;
            }

            if (m_uiLabelName != null)
            {
                // The speaker name is resolved through the logic object and then passed through
                // the text table lookup.
                var speakName = m_aUiLogic.GetSpeakerName(aTalkData.speakerTxt);
                // 如果没有名字
                if (string.IsNullOrEmpty(speakName))
                {
                    if (m_objNameRoot != null)
                    {
                        m_objNameRoot.SetActive(false);
                    }
                }
                else
                {
                    if (m_objNameRoot != null)
                    {
                        m_objNameRoot.SetActive(true);
                    }
                    m_uiLabelName.text = CTools.GetTextByTxtData(speakName);
                }
            }

            if (m_uiLabelContent != null)
            {
                m_uiLabelContent.text = aTalkData.contentTxt;
            }

            if (m_uiLabelNext != null)
            {
                // Normal, Service and Yes lines get one prompt, left blank after a fail-id answer;
                // NO and Answer lines get another; any other type depends on the talk type. For
                // SubmitValidTask the label changes only when the task submits items, otherwise it
                // keeps its previous text.
                if (aTalkData == null || aTalkData.eFuncType == E_TalkFunc.Normal || aTalkData.eFuncType == E_TalkFunc.Service || aTalkData.eFuncType == E_TalkFunc.Yes)
                {
                    if (m_nCurrentAnswerTaskId == const_nAnswerFailTaskId)
                    {
                        m_uiLabelNext.text = string.Empty;
                    }
                    else
                    {
                        m_uiLabelNext.text = CTools.GetTextByStrID(90090519);
                    }
                }
                else if (aTalkData.eFuncType == E_TalkFunc.NO || aTalkData.eFuncType == E_TalkFunc.Answer)
                {
                    m_uiLabelNext.text = CTools.GetTextByStrID(90000100);
                }
                else
                {
                    if (m_aUiLogic.TalkType == UiNpcTalkLogic.E_TalkType.ValidTask)
                    {
                        m_uiLabelNext.text = CTools.GetTextByStrID(90090520);
                    }
                    else if (m_aUiLogic.TalkType == UiNpcTalkLogic.E_TalkType.SubmitValidTask)
                    {
                        TaskTemplate aTaskTemplate = null;
                        AData<TaskTemplate>.Dict.TryGetValue(m_aUiLogic.TaskId, out aTaskTemplate);
                        if (aTaskTemplate == null)
                        {
                            // A missing task logs and returns here, so voice and model are not
                            // updated for this line.
                            BLog.E("任务ID" + m_aUiLogic.TaskId + " 有问题  " + this);
                            return;
                        }

                        if (aTaskTemplate!=null&&aTaskTemplate.successCondData.HaveItemSubmit())
                        {
                            m_uiLabelNext.text = CTools.GetTextByStrID(90000099);
                        }
                    }
                    else
                    {
                        m_uiLabelNext.text = CTools.GetTextByStrID(90090521);
                    }
                }
            }

            // The previous voice is stopped first, so only one plays. The voice field holds a
            // numeric sound id, and int.Parse throws if it is not numeric. The helper is kept in a
            // static on UiNpcTalkLogic, so it is shared across instances.
            if ((aTalkData != null) && (!string.IsNullOrEmpty(aTalkData.voice)))
            {
                StopVoice();
                UiNpcTalkLogic.m_aAudioHelper = m_aUiLogic.MoudlePlay.Master.AudioPlay.Play(int.Parse(aTalkData.voice), CLogicAudioPlay.AudioType.UI);
            }

            // Big panels load onto m_trsPlayerHook and small ones onto m_info3dTo2dInfo; a modelId
            // of -1 becomes the string "-1", which both loaders treat as the player's own avatar.
            switch (m_aUiLogic.BigSmallType)
            {
                case UiNpcTalkLogic.E_BigSmallPanel.BigPanel:
                    SetupSpriteModel(aTalkData.modelId.ToString()); 
                    break;
                case UiNpcTalkLogic.E_BigSmallPanel.SmallPanel:
                    SetSmallModel(aTalkData.modelId.ToString());
                    break;
                default:
                    break;
            }
        }
        // 添加Npc声音
        private void AddNpcVoice()
        {
            // Plays a random voice from the task NPC's voice list, using the same lookup as Init.
            if (m_aUiLogic == null)
            {
                return;
            }

            // 是否需要通过npc
            TaskTemplate aTaskTemplate = null;

            if (AData<TaskTemplate>.Dict.TryGetValue(m_aUiLogic.TaskId, out aTaskTemplate))
            {
                int nNpcModelId = aTaskTemplate.successCondData.successType.npcId;
                if (nNpcModelId != 0)
                {
                    NpcData aNpcData = null;
                    // 播放声音
                    if (AData<NpcData>.Dict.TryGetValue(nNpcModelId, out aNpcData))
                    {
                        int nSoundId = 0;
                        if (aNpcData.arr_voice.Length > 0)
                        {
                            // The int overload of Random.Range excludes its upper bound, so the
                            // index runs from 0 to Length - 1; an empty list leaves the id at 0
                            // and nothing plays.
                            nSoundId = aNpcData.arr_voice[UnityEngine.Random.Range(0, aNpcData.arr_voice.Length)];
                        }
                        if (nSoundId != 0)
                        {
                            StopVoice();
                            UiNpcTalkLogic.m_aAudioHelper = m_aUiLogic.MoudlePlay.Master.AudioPlay.Play(nSoundId, CLogicAudioPlay.AudioType.UI);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Destroys and clears the shared voice helper so the next Play starts from nothing.
        /// </summary>
        private void StopVoice()
        {
            if (UiNpcTalkLogic.m_aAudioHelper != null)
            {
                UiNpcTalkLogic.m_aAudioHelper.Destory();
                UiNpcTalkLogic.m_aAudioHelper = null;
            }
        }
        /// <summary>
        /// Small-panel loader; unlike SetupSpriteModel it has no same-id check, so it reloads on
        /// every line.
        /// </summary>
        private void SetSmallModel(string strModPath)
        {
            if (m_info3dTo2dInfo != null)
            {
                if (m_aSpriteModel != null)
                {
                    m_aSpriteModel.Destroy();
                }
                if (strModPath == "-1")
                {
                    CPlayerSelfSprite aSelfPlayer = this.m_aUiLogic.MoudlePlay.World.Self;
                    if (aSelfPlayer != null)
                    {
                        // The player avatar is loaded, moved to layer 12 and attached under the
                        // small-panel anchor.
                        m_aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, aSelfPlayer.ModelComponent.Avatar, null, -1, E_Sex.E_Sex_Boy);
                        m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Normal;
                        m_aSpriteModel.ChangeLayer(12);
                        BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_info3dTo2dInfo.transform,true);
                        if (aSelfPlayer.Sex == E_Sex.E_Sex_Boy)
                        {
                            // Boy avatars are scaled down, for example 1 becomes 0.95.
                            m_aSpriteModel.TransRoot.localScale *= 0.95f;
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(strModPath))
                {
                    NpcData aNpcData = null;
                    string strModelName = string.Empty;
                    int nModelId = 0;
                    // A failed parse leaves nModelId at 0. A matching NpcData supplies its
                    // mod_talk model name; otherwise the raw string is used as the model name.
                    int.TryParse(strModPath, out nModelId);
                    if (AData<NpcData>.Dict.TryGetValue(nModelId, out aNpcData))
                    {
                        strModelName = aNpcData.mod_talk;
                    }
                    else
                    {
                        strModelName = strModPath;
                    }

                    if (strModelName != null)
                    {
                        // 需要Setup
                        m_aSpriteModel = new CSpriteModel(null);
                        // Hooked before Create so the idle animation starts as soon as the model
                        // finishes.
                        m_aSpriteModel.EventOnModelFinish += OnModelFinish;
                        m_aSpriteModel.Create("6666", strModelName, true);
                        if (m_aSpriteModel != null)
                        {
                            m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Normal;
                            m_aSpriteModel.ChangeLayer(12);
                            BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_info3dTo2dInfo.transform,true);
                        }
                    }
                }
            }
            else
            {
                BLog.E("cant find m_info3dTo2dInfo!!!");
            }

            
        }
        #region 3D模式
        /// <summary>
        /// Big-panel loader; the same id twice in a row keeps the current model and its animation.
        /// </summary>
        private void SetupSpriteModel(string strModel)
        {
            if (m_trsPlayerHook != null)
            {
                if (strModel == m_strLastModel)
                {
                    return;
                }
                m_strLastModel = strModel;

                if (m_aSpriteModel != null)
                {
                    m_aSpriteModel.Destroy();
                }
                if (strModel == "-1")
                {
                    CPlayerSelfSprite aSelfPlayer = this.m_aUiLogic.MoudlePlay.World.Self;
                    if (aSelfPlayer != null)
                    {
                        m_aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, aSelfPlayer.ModelComponent.Avatar, null, -1, E_Sex.E_Sex_Boy);
                        if (m_aSpriteModel != null)
                        {
                            m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Normal;
                        }
                        BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_trsPlayerHook, true);
                        // Same boy-avatar scale as in SetSmallModel.
                        if (aSelfPlayer.Sex == E_Sex.E_Sex_Boy)
                        {
                            m_aSpriteModel.TransRoot.localScale *= 0.95f;
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(strModel))
                {
                    NpcData aNpcData = null;
                    string strModelName = null;
                    int nModelId = 0;
                    int.TryParse(strModel, out nModelId);
                    if (AData<NpcData>.Dict.TryGetValue(nModelId, out aNpcData))
                    {
                        strModelName = aNpcData.mod_talk;
                    }
                    else
                    {
                        strModelName = strModel;
                    }

                    // An empty model name, whether from NpcData or from the raw string, is logged
                    // and nothing is loaded.
                    if (!string.IsNullOrEmpty(strModelName))
                    {
                        // 需要Setup
                        m_aSpriteModel = new CSpriteModel(null);
                        m_aSpriteModel.EventOnModelFinish += OnModelFinish;
                        m_aSpriteModel.Create("Npc",strModelName, true);
                        if (m_aSpriteModel != null)
                        {
                            m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Normal;
                        }
                        if (m_aSpriteModel != null)
                        {
                            BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_trsPlayerHook,true);
                        }
                    }
                    else
                    {
                        BLog.E("加载模型失败  ID = " + strModel + this);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Runs when a model created by either loader finishes; it starts the "stand02" clip.
        /// </summary>
        private void OnModelFinish()
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.AnimatorPlay("stand02", 1);
            }
        }
        #endregion

        #region public Function
        /// <summary>
        /// 设置
        /// </summary>
        public void Setup()
        {
            // Shows the first dialogList line; it does nothing without the logic object or a talk
            // group.
            if (m_aUiLogic == null)
            {
                return;
            }

            if (m_aUiLogic.TalkGroupData == null)
            {
                return;
            }


            if ((m_aUiLogic.TalkGroupData.dialogList != null) &&
                (m_aUiLogic.TalkGroupData.dialogList.Length >= 1))
            {
                SetupTalkData(m_aUiLogic.TalkGroupData.dialogList[0]);
            }
            
        }

        public override void Release()
        {
            //立即赋值
            if (m_uiDownGuaDian != null)
            {
                // Undo the reparent and layer change from ShowFinished and reactivate the root, so
                // the prefab is back in its first state for the next use.
                m_uiDownGuaDian.transform.parent = this.transform;
                CEngineTools.ChangeLayer(m_uiDownGuaDian.transform, 5);
                m_uiDownGuaDian.gameObject.SetActive(true);
            }
            if (m_ConfirmInterface != null)
            {
                m_aUiLogic.RemovePanel(m_ConfirmInterface);
                m_ConfirmInterface = null;
            }
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }

            if (m_aCNpcSprite != null)
            {
                m_aCNpcSprite.EventStopService -= StopService;
            }
            m_strLastModel = string.Empty;
            m_bDialogShow = true;
            m_nTalkPos = 0;
                // Releases every option panel through OnReleaseOne.
                ToolsForUI.ClearPanelList<UiNpcBtnDialogPanel>(ref m_ltBtns, UiLogic, OnReleaseOne);
            if (m_aUiLogic != null)
            {
                // Unsubscribe before dropping the logic reference, matching the += in Init.
                m_aUiLogic.EventShowDialog -= OnShowDialog;
                m_aUiLogic = null;
            }

            if (OnVisibleChangedNotify != null)
            {
                OnVisibleChangedNotify = null;
            }

            // Base release runs last, after this class has cleaned up its own objects.
            base.Release();
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Shows one button per arrDialogGroup entry; it does nothing while m_bDialogShow is false
        /// or when the group has no entries.
        /// </summary>
        private void OpenOprateDialog()
        {
            if (!m_bDialogShow)
            {
                return;
            }

            if (m_aUiLogic.TalkGroupData.arrDialogGroup == null || m_aUiLogic.TalkGroupData.arrDialogGroup.Length <= 0)
            {
                return;
            }

            if (m_objBtnDialogRoot != null && m_uiScrollView != null)
            {
                // Built only when the root is inactive, so repeated calls keep the existing
                // buttons. The table is repositioned before the scroll view resets, so the view
                // measures the laid-out rows.
                if (!m_objBtnDialogRoot.activeSelf)
                {
                    m_objBtnDialogRoot.SetActive(true);
                    ToolsForUI.ClearPanelList<UiNpcBtnDialogPanel>(ref m_ltBtns, UiLogic, OnReleaseOne);
                    ToolsForUI.AddPanelList<UiNpcBtnDialogPanel>(ref m_ltBtns, UiLogic, m_aUiLogic.TalkGroupData.arrDialogGroup.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/TaskOptionWindow_OpListModel.prefab", m_uiTbaleBtnDialog.transform, OnSetupOne);
                    m_uiTbaleBtnDialog.Reposition();
                    m_uiScrollView.ResetPosition();
                }
                // Sizing runs on every call, including when the buttons already existed.
                SetScrollViewPanelSize();
            }
        }
        private void SetScrollViewPanelSize()
        {
            //判断m_ltBtns是否为空
            if (m_ltBtns != null && m_ltBtns.Count > 0)
            {
                if (m_uisSpriteBg != null)
                {
                    // For example three buttons give a height of 225; with no buttons the height
                    // is left as it was.
                    m_uisSpriteBg.height = 75 * m_ltBtns.Count;
                }
            }
            if (m_uiTbaleBtnDialog != null)
            {
                m_uiTbaleBtnDialog.transform.localPosition = Vector3.zero;
            }
        }
        /// <summary>
        /// nIndex matches the arrDialogGroup index; taps are routed to OnTapOprate.
        /// </summary>
        private void OnSetupOne(UiNpcBtnDialogPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = this.UiLogic;
                aPanel.Init();
                aPanel.Setup(m_aUiLogic.TalkGroupData.arrDialogGroup[nIndex]);
                aPanel.EventTap += OnTapOprate;
            }
        }
        //选项困境
        private void OpenAnswerOptionDialog()
        {
            // Same build-once pattern as OpenOprateDialog, but the buttons come from
            // anwerOptionList and it does not check m_bDialogShow.
            if (!m_objBtnDialogRoot.activeSelf)
            {
                m_objBtnDialogRoot.SetActive(true);
                ToolsForUI.ClearPanelList<UiNpcBtnDialogPanel>(ref m_ltBtns, UiLogic, OnReleaseOne);
                ToolsForUI.AddPanelList<UiNpcBtnDialogPanel>(ref m_ltBtns, UiLogic, m_aUiLogic.TalkGroupData.anwerOptionList.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/TaskOptionWindow_OpListModel.prefab", m_uiTbaleBtnDialog.transform, OnAnswerOptionSetupItem);
                m_uiTbaleBtnDialog.Reposition();
                m_uiScrollView.ResetPosition();
            }
            SetScrollViewPanelSize();

        }
        private void OnAnswerOptionSetupItem(UiNpcBtnDialogPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = this.UiLogic;
                aPanel.Init();
                aPanel.Setup(m_aUiLogic.TalkGroupData.anwerOptionList[nIndex]);
                // Assigned with =, so each panel has exactly one answer handler.
                aPanel.EventTapAnswerOption = OnTapAnswerOption;
            }
        }
        #endregion

        #region OnTap

        private void OnTapOprate(DialogBtnConfig aConfig)
        {
            if (aConfig != null)
            {
                if (aConfig.eType == E_DialogBtnType.Progress)
                {
                    m_nTalkPos = 1000;
                    if (m_aUiLogic.TalkGroupData.storyContentList != null && m_aUiLogic.TalkGroupData.storyContentList.Length > 0)
                    {
                        if (m_objBtnDialogRoot != null)
                        {
                            m_objBtnDialogRoot.SetActive(false);
                        }
                        SetupTalkData(m_aUiLogic.TalkGroupData.storyContentList[0]);
                    }
                }
                if (aConfig.eType == E_DialogBtnType.Accept)
                {
                    // -1 is the same argument a Yes line passes.
                    m_aUiLogic.Accept(-1);
                }
                if (aConfig.eType == E_DialogBtnType.Close)
                {
                    m_aUiLogic.Cancle();
                }
            }
        }
        /// <summary>
        /// 点击选项
        /// </summary>
        /// <param name="aAnswer"></param>
        private void OnTapAnswerOption(DialogAnswerOption aAnswer)
        {
            if (aAnswer != null)
            {
                // The stored id and index decide what the next tap does in OnTap.
                this.m_nCurrentAnswerTaskId = aAnswer.taskId;
                this.m_nAnswerTaskIndex = m_aUiLogic.TalkGroupData.AnswerIndex(aAnswer);
                //回答不对
                if (m_nCurrentAnswerTaskId == const_nAnswerReselectTaskId)
                {
                    if (m_objBtnDialogRoot != null)
                    {
                        m_objBtnDialogRoot.SetActive(false);
                    }
                    // This built line is shown but not stored, and m_nTalkPos does not change.
                    // OnTap therefore reads the array line at the current position again, and that
                    // line's Answer case reopens the options for id 0.
                    TalkData aTalkData = new TalkData { modelId = aAnswer.modelId, speakerTxt = aAnswer.speakerTxt, contentTxt = aAnswer.speakContentTxt, eFuncType = E_TalkFunc.Answer };
                    SetupTalkData(aTalkData);
                }
                //任务失败 这时候反而说明回答正确了
                else if (m_nCurrentAnswerTaskId == const_nAnswerFailTaskId)
                {
                    if (m_objBtnDialogRoot != null)
                    {
                        m_objBtnDialogRoot.SetActive(false);
                    }
                    // With id -1, the Answer case of the array line at the current position then
                    // calls Accept with the picked index.
                    TalkData aTalkData = new TalkData { modelId = aAnswer.modelId, speakerTxt = aAnswer.speakerTxt, contentTxt = aAnswer.speakContentTxt, eFuncType = E_TalkFunc.Answer };
                    SetupTalkData(aTalkData);
                }
                else
                {
                    //回答正确
                    m_nTickCount = CTools.TickCount();
                    if (m_objBtnDialogRoot != null)
                    {
                        m_objBtnDialogRoot.SetActive(false);
                    }
                    TalkData aTalkData = new TalkData { modelId = aAnswer.modelId, speakerTxt = aAnswer.speakerTxt, contentTxt = aAnswer.speakContentTxt, eFuncType = E_TalkFunc.Yes };
                    SetupTalkData(aTalkData);
                }

            }
        }

        private void OnReleaseOne(UiNpcBtnDialogPanel aPanel, int nIndex)
        {
            // Callback for ClearPanelList, run for each button panel.
            aPanel.Release();
        }


        #endregion

        private void Update()
        {
            if (UiLogic != null)
            {
                // The auto-advance only counts while the UI is showing.
                if (UiLogic.IsShowing == false)
                {
                    return;
                }
            }

            // For example, a line started at tick 10000 with a 15000 ms wait auto-taps from tick
            // 25000 onward, unless suspended.
            if (CTools.TickCount() - m_nTickCount >= this.m_nNextTime)
            {
                if (m_bSuspend == true)
                {
                    return;
                }
                OnTap(this);
            }
        }

        #region LevelFunction
        public void StartPopup()
        {
        }

        public void StartSuspend()
        {
            // Only blocks the timed advance in Update.
            m_bSuspend = true;
        }
        public void EndSuspend()
        {
            m_bSuspend = false;
        }

        /// <summary>
        /// Advances the conversation. It is called by the collider and by Update's timer, and acts
        /// on the array line at the current position.
        /// </summary>
        public void OnTap(System.Object iTarget)
        {
            // A correct answer has been picked: accept with its index and skip the line logic.
            if (m_nAnswerTaskIndex != const_nDefaultAnswerTaskIndex && m_nCurrentAnswerTaskId != const_nAnswerReselectTaskId && m_nCurrentAnswerTaskId != const_nAnswerFailTaskId)
            {
                m_aUiLogic.Accept(m_nAnswerTaskIndex);
                return;
            }
            m_nTickCount = CTools.TickCount();

            TalkData[] arrData = null;
            int nTrueIndex = 0;
            if (this.m_nTalkPos < 1000)
            {
                arrData = m_aUiLogic.TalkGroupData.dialogList;
                nTrueIndex = m_nTalkPos;
            }
            else
            {
                arrData = m_aUiLogic.TalkGroupData.storyContentList;
                nTrueIndex = m_nTalkPos - 1000;
            }
            // Past the end of the chosen list nothing happens, though the timer was already reset
            // above.
            if (arrData == null || nTrueIndex >= arrData.Length)
            {
                return;
            }

            TalkData aData = arrData[nTrueIndex];
            if (aData == null)
            {
                return;
            }

            if (aData.playTime > 0)
            {
                    m_nNextTime = aData.playTime * 1000;
            }
            else
            {
                if (m_aUiLogic.BigSmallType == UiNpcTalkLogic.E_BigSmallPanel.SmallPanel)
                {
                    m_nNextTime = 8000;
                }
                else
                {
                    m_nNextTime = 15000;
                }
            }

            switch (aData.eFuncType)
            {
                case E_TalkFunc.Normal:
                    // For example, with 3 dialog lines a tap at position 2 closes the window. At
                    // the end of the story list the operation buttons open instead.
                    if (nTrueIndex >= arrData.Length - 1)
                    {
                        if (this.m_nTalkPos >= 1000)
                        {
                            OpenOprateDialog();
                        }
                        else
                        {
                            m_aUiLogic.Close();
                        }
                    }
                    else
                    {
                        m_nTalkPos++;
                        SetupTalkData(arrData[nTrueIndex + 1]);
                    }
                    break;
                case E_TalkFunc.Yes:
                    m_aUiLogic.Accept(-1);
                    break;
                case E_TalkFunc.Service:

                    // Creates the confirmation panel once and hides the collider, model, dialogue
                    // root and background, so the panel replaces the talk view.
                    if (m_uiConfirmInterface != null&&m_ConfirmInterface==null)
                    {
                        m_ConfirmInterface = m_aUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/ui_TaskDetailWindow_copy.prefab", m_uiConfirmInterface.transform);
                        if (m_objCollider != null)
                        {
                            m_objCollider.SetActive(false);
                        }
                        if (m_aSpriteModel != null)
                        {
                                m_aSpriteModel.Destroy();
                                m_aSpriteModel = null;
                        }
                        if (m_uiDownGuaDian != null)
                        {
                            m_uiDownGuaDian.gameObject.SetActive(false);
                        }
                        if (m_uiQuanBg != null)
                        {
                            m_uiQuanBg.gameObject.SetActive(false);
                        }
                        if (m_ConfirmInterface != null)
                        {
                            m_ConfirmInterface.transform.localScale = Vector3.one;
                            m_ConfirmInterface.transform.localPosition = Vector3.zero;
                            UiTaskDetialTaskPanel aTaskPanel = m_ConfirmInterface.GetComponent<UiTaskDetialTaskPanel>();
                            if (aTaskPanel != null)
                            {
                                aTaskPanel.Init();
                                if (m_aCNpcSprite != null)
                                {
                                    // The panel stays only when the NPC exists and has SelfService
                                    // set; otherwise a notice is shown and the window closes.
                                    if (!m_aCNpcSprite.SelfService)
                                    {
                                        this.m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190108));
                                        m_aUiLogic.Close();
                                    }
                                    else
                                    {
                                        aTaskPanel.ClickBack = OnClickBack;
                                        m_aCNpcSprite.EventStopService -= StopService;
                                        // Removing before adding keeps at most one StopService
                                        // subscription however often this runs.
                                        m_aCNpcSprite.EventStopService += StopService;
                                    }
                                }
                                else
                                {
                                    this.m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190108));
                                    m_aUiLogic.Close();
                                }
                                UIPanel aUIPanel = gameObject.GetComponent<UIPanel>();
                                if (aUIPanel != null)
                                {
                                    // The panel level is taken from this window's UIPanel depth.
                                    aTaskPanel.SetPanelLv(aUIPanel.depth);
                                }
                            }
                        }
                    }
                    break;
                case E_TalkFunc.NO:
                    OpenOprateDialog();
                    break;
                case E_TalkFunc.Answer:
                    // After a fail-id answer the tap accepts with the picked index; with no answer
                    // yet, or after a reselect, the answer options open.
                    if (m_nCurrentAnswerTaskId == const_nAnswerFailTaskId)
                    {
                        m_aUiLogic.Accept(m_nAnswerTaskIndex);
                    }
                    else
                    {
                        OpenAnswerOptionDialog();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Leaving the confirmation panel stops the NPC's stop-service event from closing this
        /// window.
        /// </summary>
        private void OnClickBack()
        {
            if (m_aCNpcSprite != null)
            {
                m_aCNpcSprite.EventStopService -= StopService;
            }
        }
        #endregion


        #region Interface Function
        /// <summary>
        /// 展示对话
        /// </summary>
        /// <param name="bShow"></param>
        private void ShowDialog(bool bShow)
        {
            // Stored so that later OpenOprateDialog calls respect it.
            m_bDialogShow = bShow;

            if (m_objBtnDialogRoot != null)
            {
                m_objBtnDialogRoot.SetActive(bShow);
            }
        }
        /// <summary>
        /// False hides the buttons and records the flag; true asks OpenOprateDialog to show them,
        /// subject to its own checks.
        /// </summary>
        private void OnShowDialog(bool bShow)
        {
            if (bShow == false)
            {
                ShowDialog(bShow);
            }
            else
            {
                OpenOprateDialog();
            }
        }

        /// <summary>
        /// Raised by the NPC while the confirmation panel is open; it shows a notice and closes the
        /// window.
        /// </summary>
        private void StopService(CNpcSprite aNpcSprite)
        {

            m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190108));
            m_aUiLogic.Close();
        }
        /// <summary>
        /// Only small panels toggle the model's host object with visibility.
        /// </summary>
        private void OnVisibleChanged(bool _bVisible)
        {
            if (m_aUiLogic.BigSmallType == UiNpcTalkLogic.E_BigSmallPanel.SmallPanel && m_aSpriteModel != null)
            {
                m_aSpriteModel.HostModel.SetActive(_bVisible);
            }
        }
        #endregion
    }
}
