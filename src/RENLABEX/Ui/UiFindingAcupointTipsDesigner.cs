/*
 * Drives an NGUI panel for the acupoint-finding play: a compass pointer, explore and resume
 * buttons, a post-compass choice dialog, door objects, particle effects and a long-press buff
 * tooltip list. Init reads the current find-acupoint record from the panel's logic and subscribes
 * handlers to that record, to the logic, to a static organ-sprite event and to the game master's
 * play module. Release removes those same subscriptions. Most handlers end in SetupUI, which
 * recomputes compass and button visibility from the record's state each time it runs. Init also
 * hides the panel, and a timer re-enables it 0.01 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;
using System;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiFindingAcupointTipsDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Objects of the dialog shown in the Compass state; any of them may be unassigned, so
        /// every use checks the holder and the object for null.
        /// </summary>
        [System.Serializable]
        public class FindAcupointDoneSelect
        {
            [SerializeField]
            public GameObject m_objFindAcupointDoneSelect;
            [SerializeField]
            public GameObject m_objContinueFindAcupoint;
            [SerializeField]
            public GameObject m_objCancelFindAcupoint;
        }

        /// <summary>
        /// Pairs a door id with its door object and effect. The id is matched against the record's
        /// opened-door list in SetupUI and against gate ids in PlayGateAni.
        /// </summary>
        [System.Serializable]
        public class CDoorInfo
        {
            [SerializeField]
            public int nDoorId;
            [SerializeField]
            public GameObject objDoor;
            [SerializeField]
            public GameObject objDoorEffect;
        }

        /// <summary>
        /// Rotated about its local Z axis by ShowDirection to follow the logic's angle.
        /// </summary>
        public Transform m_transPointer;
        public UISprite m_uiSpriteFindAcupointState;

        /// <summary>
        /// Set visible at Init from the logic's isShowTheTxtNotice flag, the opposite of the
        /// compass.
        /// </summary>
        [SerializeField]
        [Header("点穴特效")]
        private GameObject theEffect_obj;


        public GameObject m_uiCompassObj;
        public Transform m_trsFindAcupointExploreRoot;
        public UILabel m_aFindAcupointExploreLabel;

        public GameObject m_objExploreFindAcupoint;
        public GameObject m_objRecoverFindAcupoint;

        public FindAcupointDoneSelect m_objFindAcupointDoneSelectObj;

        public GameObject m_objTouch;
        public GameObject m_objTipsWnd;
        public UITable m_aTableBuff;
        public UISprite m_aTableBuffBackground;

        public GameObject m_objParticleRoot;
        public Transform m_trsFindSuccessRoot;
        /// <summary>
        /// Created once in Init under m_trsFindSuccessRoot and removed in Release; the success and
        /// pair animations forward to it.
        /// </summary>
        private UiFindingAcupointResultPanel m_aFindResultObj = null;
        /// <summary>
        /// Tip panels built by ShowBuffList; ClearBuffTips releases and empties this list before
        /// each rebuild, on press release and in Release.
        /// </summary>
        private List<UiCompassBuffTipsPanel> m_ltCompassBuff = new List<UiCompassBuffTipsPanel>();
        /// <summary>
        /// Designed background size captured in Init. Release restores it, and OnReposFinish never
        /// shrinks the height below m_fBGHeight.
        /// </summary>
        private float m_fBGWidth;
        private float m_fBGHeight;

        public List<CDoorInfo> m_ltDoorList = new List<CDoorInfo>();
        /// <summary>
        /// Removed through the logic in Release if it has been set.
        /// </summary>
        private GameObject m_objEffect = null;
        private SourceData m_aEffectData = null;
        /// <summary>
        /// The record whose EventUpdate was subscribed in Init. It is kept so Release unsubscribes
        /// from that same instance even if the logic now returns a different one.
        /// </summary>
        private CTeamTargetFindAcupoint m_aFindAcupoint = null;
        /// <summary>
        /// Collected once in Init; RefreshRender pushes either 0 or each component's own
        /// RenderQueue to all of them.
        /// </summary>
        private LiteExtra.SetRenderQueue[] m_arrSetRenderQueue;
        private UiFindingAcupointTipsLogic m_iUiLogic;

        /// <summary>
        /// Recomputes visibility from the current record and changes nothing if there is none. It
        /// runs from Init, from the record, team, refresh-UI and compass events, and at the end of
        /// ShowExploreFindAcupointBtn.
        /// </summary>
        private void SetupUI()
        {
            CTeamTargetFindAcupoint detail = m_iUiLogic.iMoudlePlay.FindAcupointLogic.FindAcupointInfo;
            if (null == detail)
            {
                return;
            }
            // Each door whose id appears in OpendDoor is activated at once. Doors not listed are
            // left as they are, so a door opened earlier stays open until Release hides it.
            for (int i = 0; i < detail.OpendDoor.Length; i++)
            {
                for (int j = 0; j < this.m_ltDoorList.Count; j++)
                {
                    if (this.m_ltDoorList[j].nDoorId == detail.OpendDoor[i])
                    {
                        this.OpenGate(this, this.m_ltDoorList[j].objDoor);
                    }
                }
            }
            // The dialog is hidden first and shown again only in the Compass state, when the
            // logic's FindAcupointContinueBtnShow flag is true.
            if (m_objFindAcupointDoneSelectObj != null && null != this.m_objFindAcupointDoneSelectObj.m_objFindAcupointDoneSelect)
            {
                this.m_objFindAcupointDoneSelectObj.m_objFindAcupointDoneSelect.SetActive(false);
            }
            // In the Compass state the compass and both buttons are hidden, leaving only the
            // dialog.
            if (detail.State == E_FindAcupointState.Compass)
            {
                if (null != this.m_uiCompassObj)
                {
                    this.m_uiCompassObj.SetActive(false);
                }

                if (null != this.m_objExploreFindAcupoint)
                {
                    this.m_objExploreFindAcupoint.SetActive(false);
                }
                if (null != this.m_objRecoverFindAcupoint)
                {
                    this.m_objRecoverFindAcupoint.SetActive(false);
                }

                if (m_objFindAcupointDoneSelectObj != null && null != this.m_objFindAcupointDoneSelectObj.m_objFindAcupointDoneSelect)
                {
                    this.m_objFindAcupointDoneSelectObj.m_objFindAcupointDoneSelect.SetActive(m_iUiLogic.FindAcupointContinueBtnShow);
                }
            }
            else if (detail.State == E_FindAcupointState.FindOrgan)
            {
                // In the FindOrgan state the explore button follows the current organ sprite's
                // collision flag. With no sprite or no template data it stays hidden.
                bool bIsCollision = false;
                COrganSpriteBase aTarget = m_iUiLogic.iMoudlePlay.FindAcupointLogic.GetFindAcupointCurrOrganSprite();
                if (null != aTarget && null != aTarget.TemplateData)
                {
                    bIsCollision = aTarget.IsCollisioned();
                }
                if (this.m_objExploreFindAcupoint)
                {
                    this.m_objExploreFindAcupoint.SetActive(bIsCollision);
                }
                if (null != this.m_objRecoverFindAcupoint)
                {
                    this.m_objRecoverFindAcupoint.SetActive(false);
                }

                //如果已经点到穴位了，需要隐藏罗盘.
                bool bShowCompass = !bIsCollision && !m_iUiLogic.IsShowResumeFindAcupoint();
                // Example: no collision and no resume prompt gives true, so the compass shows;
                // either a collision or a pending resume hides it.
                if (this.m_uiCompassObj != null)
                {
                    this.m_uiCompassObj.SetActive(bShowCompass);
                }
            }
            else if (detail.State == E_FindAcupointState.Done)
            {
                //隐藏罗盘控件。
                if (null != this.m_uiCompassObj)
                {
                    this.m_uiCompassObj.SetActive(false);
                }

                if (null != this.m_objExploreFindAcupoint)
                {
                    this.m_objExploreFindAcupoint.SetActive(false);
                }
                if (null != this.m_objRecoverFindAcupoint)
                {
                    this.m_objRecoverFindAcupoint.SetActive(false);
                }
            }
        }
        //=================================================================
        // interface function of  BomberUiPanel
        //=================================================================
        public override void Init()
        {
            // If the logic or its record is missing, the panel closes itself and returns before
            // any subscription is made.
            base.Init();
            this.m_iUiLogic = (UiFindingAcupointTipsLogic)this.UiLogic;
            if (null == this.m_iUiLogic)
            {
                this.UiLogic.Close();
                return;
            }
            // When the record is missing, m_iUiLogic is already set, so Release still runs its
            // removals. Removing handlers that were never added has no effect on a C# event.
            CTeamTargetFindAcupoint detail = m_iUiLogic.iMoudlePlay.FindAcupointLogic.FindAcupointInfo;
            if (null == detail)
            {
                this.UiLogic.Close();
                return;
            }
            this.m_aFindAcupoint = detail;
            // Every subscription here has a matching removal in Release. A handler left attached
            // keeps this panel referenced by the record, the logic or the static event.
            detail.EventUpdate += this.OnTargetUpdate;

            m_iUiLogic.EventRefreshAngle += this.ShowDirection;
            m_iUiLogic.EventPlayGateAni += this.PlayGateAni;
            m_iUiLogic.EventPlaySuccessAni += this.PlaySuccessAni;
            m_iUiLogic.EventPlayPairSuccessAni += this.PlayPairAni;
            m_iUiLogic.EventRefreshRenderQueue += this.RefreshRender;
            m_iUiLogic.EventTeamInfoUpdate += this.TeamInfoUpdate;
            m_iUiLogic.EventRefreshUi += this.SetupUI;
            // Static event shared by every instance of the organ-sprite class, so it must be
            // removed when the panel is released.
            COrganSpriteFindAcupointArea.EventShowFindAcupointBtn += this.ShowExploreFindAcupointBtn;

            this.AddClickEvent(this.m_objExploreFindAcupoint, this.OnClickExploreFindAcupoint);
            this.AddClickEvent(this.m_objRecoverFindAcupoint, this.OnClickResumeFindAcupoint);
            if (m_objFindAcupointDoneSelectObj != null && null != this.m_objFindAcupointDoneSelectObj.m_objContinueFindAcupoint)
            {
                this.AddClickEvent(this.m_objFindAcupointDoneSelectObj.m_objContinueFindAcupoint, this.OnClickContinueFindAcupoint);
            }
            if (m_objFindAcupointDoneSelectObj != null && null != this.m_objFindAcupointDoneSelectObj.m_objCancelFindAcupoint)
            {
                this.AddClickEvent(this.m_objFindAcupointDoneSelectObj.m_objCancelFindAcupoint, this.OnClickCancelFindAcupoint);
            }
            // onPress starts the long-press timer for the buff list and cancels it on release.
            UIEventListener listener = AddEvent(m_objTouch);
            if (listener != null)
            { 
                listener.onPress = this.OnPressCompass;
            }

            if (null != this.m_objExploreFindAcupoint)
            {
                this.m_objExploreFindAcupoint.SetActive(false);
            }
            // Captures the designed background size before any tips resize it.
            if (m_aTableBuffBackground != null)
            {
                m_fBGWidth = m_aTableBuffBackground.width;
                m_fBGHeight = m_aTableBuffBackground.height;
            }
            // The compass and theEffect_obj take opposite visibility from the same flag.
            if (this.m_uiCompassObj != null)
            {
                //连接地图的时候标签隐藏:
                this.m_uiCompassObj.gameObject.SetActive(!m_iUiLogic.isShowTheTxtNotice);
            }
            if (theEffect_obj != null)
            {
                theEffect_obj.SetActive(m_iUiLogic.isShowTheTxtNotice);
            }


            // The null guard creates the result panel only once per instance.
            if (m_aFindResultObj == null)
            {
                GameObject objFindResult = this.m_iUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_AutomaticRouting/ui_AutomaticRouting.prefab", this.m_trsFindSuccessRoot);
                if (objFindResult != null)
                {
                    m_aFindResultObj = objFindResult.GetComponent<UiFindingAcupointResultPanel>();
                    if (m_aFindResultObj != null)
                    {
                        m_aFindResultObj.Init();
                    }
                }
            }
            // The render-queue components are collected after the result panel is attached, so its
            // components are included in RefreshRender.
            this.SetupUI();
            this.m_arrSetRenderQueue = this.gameObject.GetComponentsInChildren<LiteExtra.SetRenderQueue>();
            // Deactivated here and reactivated by callback after 0.01 seconds.
            this.gameObject.SetActive(false);

            TimeCallBack.BeginForNormalCallBack(this, 0.01f, this.callback);

            // Loading and talk changes hide the buttons, while a compass change rebuilds the whole
            // state through SetupUI.
            CGameMaster.Instance.MoudlePlay.OnValueChangeTo_Loading_show += HideTheBtn;
            CGameMaster.Instance.MoudlePlay.OnValueChangeTo_Talk_Handel_show += HideTheBtn;
            CGameMaster.Instance.MoudlePlay.OnValueChangeTo_The_Compass += SetupUI;
        }

        //离开谈话界面的时候隐藏穴位相关按钮:
        private void HideTheBtn()
        {
            // Only the compass and the two buttons are hidden. The dialog and doors are untouched,
            // and the next SetupUI call restores visibility from the record.
            if (null != this.m_uiCompassObj)
            {
                this.m_uiCompassObj.SetActive(false);
            }

            if (null != this.m_objExploreFindAcupoint)
            {
                this.m_objExploreFindAcupoint.SetActive(false);
            }

            if (null != this.m_objRecoverFindAcupoint)
            {
                this.m_objRecoverFindAcupoint.SetActive(false);
            }
        }

        /// <summary>
        /// Timer target for Init's 0.01-second delay; the argument is ignored.
        /// </summary>
        private void callback(System.Object iTarget)
        {
            this.gameObject.SetActive(true);
        }

        private void OnTargetUpdate(CTeamTargetFindAcupoint aDetial)
        {
            this.SetupUI();
        }

        /// <summary>
        /// Restarts the particles, then shows the result panel's success view; PlayPairAni does the
        /// same with the pair view.
        /// </summary>
        private void PlaySuccessAni()
        {
				this.PlayWatchEffect();
            if (this.m_aFindResultObj != null)
            {
                this.m_aFindResultObj.ShowFindSuccess();
            }
        }

        private void PlayPairAni()
        {
					this.PlayWatchEffect ();
            if (this.m_aFindResultObj != null)
            {
                this.m_aFindResultObj.ShowPairSuccess();
            }
        }

        /// <summary>
        /// Stop followed by Play restarts each child particle system from the beginning even if it
        /// is already playing. GetComponentsInChildren without arguments finds only active
        /// children.
        /// </summary>
        private void PlayWatchEffect()
        {
            if (this.m_objParticleRoot != null)
            {
                ParticleSystem[] arrParticle = this.m_objParticleRoot.GetComponentsInChildren<ParticleSystem>();
                if (null != arrParticle)
                {
                    for (int i = 0; i < arrParticle.Length; ++i)
                    {
                        arrParticle[i].Stop();
                        arrParticle[i].Play();
                    }
                }
            }
        }

        // 显示探穴提示按钮
        private void ShowExploreFindAcupointBtn(COrganSpriteFindAcupointArea sprite, bool isShow)
        {
            // The show branch needs isShow, a record and the FindOrgan state. Any other case takes
            // the leave branch, which raises the leave-collision event and shows the compass.
            if (isShow && this.m_aFindAcupoint != null && m_aFindAcupoint.State == E_FindAcupointState.FindOrgan)
            {
                if (COrganSpriteBase.EventEnterOperateCollison != null)
                {
                    COrganSpriteBase.EventEnterOperateCollison(sprite, true);
                }
                if (null != this.m_uiCompassObj)
                {
                    this.m_uiCompassObj.SetActive(false);
                }


                OrganData aOrgan = sprite.TemplateData;
                // Returning here skips the closing SetupUI, so for an organ without template data
                // the compass stays hidden.
                if (aOrgan == null)
                {
                    return;
                }

                //设置探穴提示文本.
                if (null != this.m_aFindAcupointExploreLabel && !string.IsNullOrEmpty(aOrgan.para1))
                {
                    this.m_aFindAcupointExploreLabel.text = aOrgan.para1;
                }
            }
            else
            {
                if (COrganSpriteBase.EventLeaveCollison != null)
                {
                    COrganSpriteBase.EventLeaveCollison(sprite);
                }
                if (null != this.m_uiCompassObj)
                {
                    this.m_uiCompassObj.SetActive(true);
                }
            }
            // SetupUI has the last word on compass visibility. For example, in the Compass state
            // the leave branch shows the compass and SetupUI hides it again.
            this.SetupUI();
        }

        public override void Release()
        {
            // The block runs only when Init got past the cast. It sets m_iUiLogic to null at the
            // end, so a second Release skips the block.
            if (null != this.m_iUiLogic)
            {
                CGameMaster.Instance.MoudlePlay.OnValueChangeTo_Loading_show -= HideTheBtn;
                CGameMaster.Instance.MoudlePlay.OnValueChangeTo_Talk_Handel_show -= HideTheBtn;
                CGameMaster.Instance.MoudlePlay.OnValueChangeTo_The_Compass -= SetupUI;

                // Uses the stored record rather than the logic's current one, so the removal
                // matches the instance subscribed in Init.
                CTeamTargetFindAcupoint detail = m_aFindAcupoint;
                if (detail != null)
                {
                    detail.EventUpdate -= this.OnTargetUpdate;
                }
                this.m_iUiLogic.EventRefreshAngle -= this.ShowDirection;
                this.m_iUiLogic.EventPlayGateAni -= this.PlayGateAni;
                this.m_iUiLogic.EventRefreshRenderQueue -= this.RefreshRender;
                this.m_iUiLogic.EventTeamInfoUpdate -= this.TeamInfoUpdate;
                this.m_iUiLogic.EventRefreshUi -= this.SetupUI;
                this.m_iUiLogic.EventPlaySuccessAni -= this.PlaySuccessAni;
                this.m_iUiLogic.EventPlayPairSuccessAni -= this.PlayPairAni;

                COrganSpriteFindAcupointArea.EventShowFindAcupointBtn -= this.ShowExploreFindAcupointBtn;

                m_aFindAcupoint = null;
                if (this.m_objEffect)
                {
                    this.m_iUiLogic.RemovePanel(this.m_objEffect);
                    this.m_objEffect = null;
                }
                if (m_aFindResultObj != null)
                {
                    this.m_iUiLogic.RemovePanel(this.m_aFindResultObj.gameObject);
                    m_aFindResultObj = null;
                }

                if (m_aTableBuffBackground != null)
                {
                    // Restores the size captured in Init after OnReposFinish may have stretched
                    // the height.
                    m_aTableBuffBackground.width = (int)m_fBGWidth;
                    m_aTableBuffBackground.height = (int)m_fBGHeight;
                }

                // Every door and door effect is hidden, so reopened panels start with all doors
                // closed until SetupUI reopens the listed ones.
                for (int i = 0; i < this.m_ltDoorList.Count; i++)
                {
                    if (this.m_ltDoorList[i].objDoor != null)
                    {
                        this.m_ltDoorList[i].objDoor.SetActive(false);
                    }
                    if (this.m_ltDoorList[i].objDoorEffect != null)
                    {
                        this.m_ltDoorList[i].objDoorEffect.SetActive(false);
                    }
                }

                ClearBuffTips();
                // Passing false gives each component back its own RenderQueue value.
                this.RefreshRender(false);
                this.m_iUiLogic = null;
            }
            base.Release();
        }

        /// <summary>
        /// Sets the pointer once after the panel is shown; later changes arrive through
        /// EventRefreshAngle.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            this.ShowDirection();
        }

        //=================================================================
        // extended function
        //=================================================================;
        private void ShowDirection()
        {
            if (null == this.m_iUiLogic ||
                null == this.m_transPointer)
            {
                return;
            }
            // The logic's angle is negated and written to the Z euler angle, keeping X and Y. For
            // example, an Angle of 90 gives a Z rotation of -90.
            float angle = -this.m_iUiLogic.Angle;
            Quaternion quaternion = this.m_transPointer.localRotation;
            quaternion.eulerAngles = new Vector3(quaternion.eulerAngles.x, quaternion.eulerAngles.y, angle);
            this.m_transPointer.localRotation = quaternion;
        }

        /// <summary>
        /// Only the first door with a matching id is used because of the break. Its effect shows
        /// immediately, and the door is activated after nDuration milliseconds, so 1500 gives 1.5
        /// seconds.
        /// </summary>
        private void PlayGateAni(int nGateID, int nDuration)
        {
            for (int i = 0; i < this.m_ltDoorList.Count; i++)
            {
                if (this.m_ltDoorList[i].nDoorId == nGateID)
                {
                    this.m_ltDoorList[i].objDoorEffect.SetActive(true);
                    TimeCallBack.BeginForParamCallBack(this, nDuration / 1000.0f, this.m_ltDoorList[i].objDoor, this.OpenGate);
                    break;
                }
            }
        }

        /// <summary>
        /// With bDown set, every component gets 0; otherwise each gets its own RenderQueue. It
        /// returns early if Init never collected the components.
        /// </summary>
        private void RefreshRender(bool bDown)
        {
            if (this.m_arrSetRenderQueue == null)
            {
                return;
            }
            for (int i = 0; i < this.m_arrSetRenderQueue.Length; i++)
            {
                int nRenderQueueValue = bDown ? 0 : this.m_arrSetRenderQueue[i].RenderQueue;
                this.m_arrSetRenderQueue[i].RefreshQueue(nRenderQueueValue);
            }
        }

        private void TeamInfoUpdate(CTeamInfo teamInfo)
        {
            this.SetupUI();
        }

        /// <summary>
        /// The signature fits TimeCallBack's parameter callback, so it serves both as PlayGateAni's
        /// delayed action and as a direct call from SetupUI. iTarget is ignored.
        /// </summary>
        private void OpenGate(System.Object iTarget, System.Object objParam)
        {
            if (objParam == null)
            {
                return;
            }
            GameObject aGateObj = objParam as GameObject;
            aGateObj.SetActive(true);
        }


        /// <summary>
        /// The click handlers forward to the logic and do nothing once Release has cleared it.
        /// </summary>
        private void OnClickContinueFindAcupoint(GameObject go)
        {
            if (null == this.m_iUiLogic)
            {
                return;
            }
            this.m_iUiLogic.ContinueFindAcupoint();
        }

        private void OnClickResumeFindAcupoint(GameObject go)
        {
            if (null == this.m_iUiLogic)
            {
                return;
            }
            this.m_iUiLogic.ResumeFindingAcupoint();
        }

        private void OnClickExploreFindAcupoint(GameObject go)
        {
            if (null != this.m_iUiLogic)
            {
                this.m_iUiLogic.ExploreFindAcupoint();
            }
        }

        private void OnClickCancelFindAcupoint(GameObject go)
        {
            if (null != this.m_iUiLogic)
            {
                this.m_iUiLogic.CancelFindAcupoint();
            }
        }
        /// <summary>
        /// A press schedules ShowBuffList after 0.3 seconds, keyed on m_objTouch. A release stops
        /// every timer for that object, so a tap released at 0.2 seconds never shows the list, then
        /// hides the window and clears the tips.
        /// </summary>
        private void OnPressCompass(GameObject aObj, bool bPress)
        {
            if (bPress)
            {
                TimeCallBack.BeginForNormalCallBack(this.m_objTouch, 0.3f, ShowBuffList);
            }
            else
            {
                TimeCallBack.StopAllSelf(this.m_objTouch);
                if (m_objTipsWnd != null)
                {
                    m_objTipsWnd.SetActive(false);
                }
                ClearBuffTips();
            }
        }

        /// <summary>
        /// Reads the record again at fire time, so the list reflects the buffs held when the long
        /// press completes.
        /// </summary>
        private void ShowBuffList(System.Object iTarget)
        {
            if (this.m_aTableBuff == null)
            {
                return;
            }
            CTeamTargetFindAcupoint detail = m_iUiLogic.iMoudlePlay.FindAcupointLogic.FindAcupointInfo;
            if (null != detail)
            {
                ClearBuffTips();
                if (m_objTipsWnd != null)
                {
                    // The window shows only when there is at least one buff. With zero buffs the
                    // loop adds nothing, but the table is still repositioned.
                    m_objTipsWnd.SetActive(detail.BaGuaTempBuff.Length > 0);
                }
                for (int i = 0; i < detail.BaGuaTempBuff.Length; ++i)
                {
                    GameObject objTips = this.m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DianXueWindow/DianXueBuff_Tips_Model.prefab", this.m_aTableBuff.transform);
                    // On a load failure the method returns early: tips already built stay in the
                    // list, and the table is not repositioned.
                    if (objTips == null)
                    {
                        BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_DianXueWindow/DianXueBuff_Tips_Model.prefab" + "Can't Load GameObject");
                        return;
                    }

                    UiCompassBuffTipsPanel pan = objTips.GetComponent<UiCompassBuffTipsPanel>();
                    if (pan == null)
                    {
                        BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_DianXueWindow/DianXueBuff_Tips_Model.prefab" + "Can't Find <UiCompassBuffTipsPanel> Script");
                        this.m_iUiLogic.RemovePanel(objTips);
                        return;
                    }

                    // The logic is assigned before SetData so the tip has it while it fills
                    // itself.
                    pan.UiLogic = m_iUiLogic;
                    pan.SetData(detail.BaGuaTempBuff[i]);

                    m_ltCompassBuff.Add(pan);
                }
                // OnReposFinish runs once the table finishes its layout and resizes the background
                // to fit.
                m_aTableBuff.onReposition = OnReposFinish;
                m_aTableBuff.Reposition();
            }
        }

        private void OnReposFinish()
        {
            // The height is reset to the minimum before measuring so an earlier, taller size does
            // not affect the bounds.
            if (this.m_aTableBuffBackground != null)
            {
                m_aTableBuffBackground.height = (int)m_fBGHeight;
            }
                // Both bounds are measured even when there is no background; this path is reached
                // only after ShowBuffList confirmed m_aTableBuff.
                Bounds boundsRelative = NGUIMath.CalculateRelativeWidgetBounds(m_aTableBuff.transform.parent);
                Bounds boundsSelf = NGUIMath.CalculateRelativeWidgetBounds(m_aTableBuff.transform);
            if (this.m_aTableBuffBackground != null)
            {
                // Example: parent bounds of 300, table bounds of 240 and a minimum of 200 give 300
                // + (300 - 240) = 360. Parent bounds of 180 keep the height at 200.
                if (System.Math.Abs(boundsRelative.size.y) > m_fBGHeight)
                {
                    m_aTableBuffBackground.height = (int)System.Math.Abs(boundsRelative.size.y) + ((int)System.Math.Abs(boundsRelative.size.y) - (int)System.Math.Abs(boundsSelf.size.y));
                }
                else
                {
                    m_aTableBuffBackground.height = (int)m_fBGHeight;
                }
            }
        }

        private void ClearBuffTips()
        {
            // Skips entries that compare equal to null, which in Unity includes destroyed objects,
            // then empties the list so the next build starts fresh.
            for (int i = 0; i < m_ltCompassBuff.Count; ++i)
            {
                if (m_ltCompassBuff[i] != null)
                {
                    m_ltCompassBuff[i].Release();
                }
            }

            m_ltCompassBuff.Clear();
        }
    }
}
