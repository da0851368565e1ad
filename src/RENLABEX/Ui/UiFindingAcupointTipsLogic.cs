/*
 * Bridges the acupoint-finding gameplay logic to its tips window by loading three prefabs,
 * subscribing to FindAcupointLogic, TeamLogic, controller, network and full-screen-window events,
 * and re-raising them as simple delegates the view listens to. It also tracks the target's
 * position and world id and computes a signed horizontal angle from the camera's view direction to
 * the target. A repeating timer recomputes that angle every 2 units while a search runs. Public
 * methods let the view resume path-finding, trigger the current organ, continue or cancel. Open
 * and Close must pair up, because Close removes every handler that Open adds.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiFindingAcupointTipsLogic : BomberUiLogicBase
    {
        public delegate void DelegateRefreshAngle();
        /// <summary>
        /// Every raise in this class checks the delegate for null first, so an event the view has
        /// not assigned is skipped.
        /// </summary>
        public DelegateRefreshAngle EventRefreshAngle;

        public delegate void DelegatePlayGateAni(int nGateID, int nDurationTime);
        public DelegatePlayGateAni EventPlayGateAni;

        public delegate void DelegateRefreshRenderQueue(bool bDown);
        public DelegateRefreshRenderQueue EventRefreshRenderQueue;

        public delegate void DelegateTeamInfoUpdate(CTeamInfo teamInfo);
        public DelegateTeamInfoUpdate EventTeamInfoUpdate;

        public delegate void DelegateRefreshUi();
        public DelegateRefreshUi EventRefreshUi;

        public delegate void DelegatePlaySuccessAni();
        public delegate void DelegatePlayPairSuccessAni();
        public DelegatePlaySuccessAni EventPlaySuccessAni;
        public DelegatePlaySuccessAni EventPlayPairSuccessAni;

        public delegate void DelegateFindGrade(int nGrage);
        public DelegateFindGrade EventFindGrade;

        private const string const_StrWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianXueWindow/ui_DianXueWindow.prefab";
        public const string const_StrBuffItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianXueWindow/DianXueBuff_Tips_Model.prefab";
        public const string const_StrFindResultPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_AutomaticRouting/ui_AutomaticRouting.prefab";

        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Signed horizontal angle in degrees between the camera-to-player direction and the
        /// player-to-target direction; positive when the target lies to the right, negative to the
        /// left.
        /// </summary>
        private float m_fAngle;
        /// <summary>
        /// Written by Caculate (flattened to the player's height) and by RefreshUi (raw sprite
        /// position); read by CalculateAngle and by ResumeFindingAcupoint as the path-finding
        /// destination.
        /// </summary>
        private Vector3 m_v3AcupointPosition = Vector3.zero;
        /// <summary>
        /// Set only in RefreshUi when FindAcupointInfo is present, so it stays 0 until that info
        /// first exists.
        /// </summary>
        private int m_nAcupointWorldId;
        /// <summary>
        /// Cached in Caculate; while it is null, CalculateAngle leaves m_fAngle unchanged.
        /// </summary>
        private Transform m_transCamera;
        public float Angle
        {
            get { return m_fAngle; }
        }

        public CMoudlePlay iMoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public bool FindAcupointContinueBtnShow
        {
            get
            {
                // The continue button is hidden while the acupoint map window is open and shown
                // otherwise.
                if (m_iMoudlePlay.FindAcupointLogic.UIFindAcupointMapLogic.IsShowing == true)
                {
                    return false;
                }

                return true;
               
            }
        }

        private GameObject m_aAimPosObj = null;
        public bool isShowTheTxtNotice = false;

        /// <summary>
        /// One request object is reused for every cross-world resume; its fields are overwritten
        /// before each ApplyControl call.
        /// </summary>
        private CCPFindPath aCCPFindPath = new CCPFindPath();

        private CTeamTargetFindAcupoint m_aFindAcupoint = null;

        public UiFindingAcupointTipsLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void Open()
        {
            // RefreshUi runs before any handler is attached, so the cached world id and position
            // come from whatever FindAcupointInfo holds at open time.
            RefreshUi();

            AddNeedResources(const_StrWndPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrBuffItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrFindResultPath, TUiResourceType.EPanel, false);
            // Each += below has a matching -= in Close; adding a subscription here without
            // removing it there would keep this logic receiving events after the window closes.
            m_iMoudlePlay.FindAcupointLogic.EventTeamStartFindingAcupoint += OnStartFindingAcupoint;
            m_iMoudlePlay.FindAcupointLogic.EventFindAcupointAimChange += Caculate;
            m_iMoudlePlay.FindAcupointLogic.EventFindAcupointResult += OnFindAcupointResult;
            m_iMoudlePlay.FindAcupointLogic.EventFindPathStateChanged += RefreshUi;
            m_iMoudlePlay.TeamLogic.EventTeamInfoUpdate += OnTeamInfoUpdate;
            m_iMoudlePlay.FindAcupointLogic.EventFindAcupointGrade += OnFindAcupointGrade;
            // The response handler is registered under message id 97, and Close unregisters the
            // same id.
            ATPackage.Instance.RegistResponseCallback<message.BInvadeMatchResult97>(97, OnStartMatchInvade);
            m_iMoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
            UILogicManager.Instance.EventFullScreenWindowChange += OnFullSceenWindowChange;
            base.Open();
        }

        /// <summary>
        /// Only the grade is forwarded; nEventId is not passed to the view.
        /// </summary>
        void OnFindAcupointGrade(int nGrade, int nEventId)
        {
            if (EventFindGrade != null)
            {
                EventFindGrade(nGrade);
            }
        }

        void OnStartMatchInvade(message.BInvadeMatchResult97 _GameData)
        {
            // The pair-success animation plays only when the match result reports success; a
            // failed result raises nothing.
            if (_GameData.succ)
            {
                if (EventPlayPairSuccessAni != null)
                {
                    EventPlayPairSuccessAni();
                }
            }
        }

        public override void Close()
        {
            m_aFindAcupoint = null;
            m_iMoudlePlay.FindAcupointLogic.EventTeamStartFindingAcupoint -= OnStartFindingAcupoint;
            m_iMoudlePlay.FindAcupointLogic.EventFindAcupointAimChange -= Caculate;
            m_iMoudlePlay.FindAcupointLogic.EventFindAcupointResult -= OnFindAcupointResult;
            m_iMoudlePlay.FindAcupointLogic.EventFindPathStateChanged -= RefreshUi;
            m_iMoudlePlay.TeamLogic.EventTeamInfoUpdate -= OnTeamInfoUpdate;
            m_iMoudlePlay.FindAcupointLogic.EventFindAcupointGrade -= OnFindAcupointGrade;
            ATPackage.Instance.UnregistResponseCallBack<message.BInvadeMatchResult97>(97, OnStartMatchInvade);
            m_iMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
            UILogicManager.Instance.EventFullScreenWindowChange -= OnFullSceenWindowChange;
            // Releases the aim marker object, if one exists, so it does not outlive the window.
            if (m_aAimPosObj != null)
            {
                Object.Destroy(m_aAimPosObj);
                m_aAimPosObj = null;
            }
            // Stops this object's timers, including the repeating angle refresh started in
            // OnStartFindingAcupoint.
            TimeCallBack.StopAllSelf(this);

            base.Close();
        }

        private void OnStartFindingAcupoint(Vector3 vAcupointPosition)
        {
            // Caculate must run first, because it caches the camera transform that CalculateAngle
            // requires.
            Caculate(vAcupointPosition);
            CalculateAngle();
            // Existing timers are stopped before the repeating refresh starts, so starting a
            // search again does not stack a second repeating angle update.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, 2, RefreshAngle, TimeCallBack.E_Style.E_Style_Repeat);
            if (EventRefreshAngle != null)
            {
                EventRefreshAngle();
            }
            if (EventRefreshUi != null)
            {
                EventRefreshUi();
            }
        }

        /// <summary>
        /// Stores the target and flattens its height to the player's y, so only the horizontal
        /// offset matters; it also caches the world camera transform for the angle math.
        /// </summary>
        void Caculate(Vector3 vAcupointPosition)
        {
            m_v3AcupointPosition = vAcupointPosition;
            m_transCamera = m_iMoudlePlay.World.WorldCamera.transform;
            m_v3AcupointPosition.y = m_iMoudlePlay.World.Self.Position.y;
        }

        private void OnFindAcupointResult(bool bSuccess, int[] arrDoorId)
        {
            float fTime = 0;
            for (int i = 0; i < arrDoorId.Length; i++)
            {
                // Door animations are staggered 0.5 apart by index: with three ids the callbacks
                // fire at 0, 0.5 and 1.0. An empty array schedules nothing.
                TimeCallBack.BeginForParamCallBack(this, fTime + i * 0.5f, arrDoorId[i], PlayBuffAni, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        void PlaySuccessAni(object iTarget)
        {
            if (EventPlaySuccessAni != null)
            {
                EventPlaySuccessAni();
            }
        }

        void OnFullSceenWindowChange(bool bOpen)
        {
            if (EventRefreshRenderQueue != null)
            {
                EventRefreshRenderQueue(bOpen);
            }
        }

        void OnTeamInfoUpdate(CTeamInfo teamInfo)
        {
            if (EventTeamInfoUpdate != null)
            {
                EventTeamInfoUpdate(teamInfo);
            }
        }

        void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            // Only a path that ended without arriving triggers a UI refresh.
            if (!bArrive)
            {
                if (EventRefreshUi != null)
                {
                    EventRefreshUi();
                }
            }
      
        }

        private void PlayBuffAni(object iTarget, object objParam)
        {
            // The timer parameter is the door id boxed by OnFindAcupointResult, unboxed here and
            // passed on with a fixed duration of 500.
            int nShowMonsterID = (int)objParam;
            if (EventPlayGateAni != null)
            {
                EventPlayGateAni(nShowMonsterID, 500);
            }
        }

        private void RefreshAngle(object iTarget)
        {
            CalculateAngle();
            if (EventRefreshAngle != null)
            {
                EventRefreshAngle();
            }
        }

        /// <summary>
        /// Builds a reference direction along camera-to-player, removes the vertical parts of it
        /// and of player-to-target, and measures the unsigned angle between them. The sign then
        /// comes from the cross product's up component.
        /// </summary>
        private void CalculateAngle()
        {
            if (m_transCamera != null)
            {
                Vector3 v3PlayerPosition = m_iMoudlePlay.World.Self.Position;
                // v3FarPosition minus the player is the camera-to-player vector scaled by its own
                // length; only its direction matters to the angle below.
                Vector3 v3FarPosition = (v3PlayerPosition - m_transCamera.position) * Vector3.Distance(v3PlayerPosition, m_transCamera.position) + v3PlayerPosition;
                Vector3 v3TargetDirection = (m_v3AcupointPosition - v3PlayerPosition);
                Vector3 v3ReferDirection = (v3FarPosition - v3PlayerPosition);

                // Projecting out Vector3.up keeps both directions in the horizontal plane, so
                // camera pitch and height differences do not change the result.
                v3TargetDirection -= Vector3.Project(v3TargetDirection, Vector3.up);
                v3ReferDirection -= Vector3.Project(v3ReferDirection, Vector3.up);

                m_fAngle = Vector3.Angle(v3ReferDirection, v3TargetDirection);
                // Example: with the reference along +z and the target along +x, Cross gives +y,
                // the dot is positive and the angle stays +90; a target along -x gives -90. A
                // target straight behind gives a zero cross product, so the sign is +1 and the
                // result is 180.
                float fSign = Vector3.Dot(Vector3.up, Vector3.Cross(v3ReferDirection, v3TargetDirection)) < 0 ? -1 : 1;
                m_fAngle *= fSign;
            }
        }

        public void ResumeFindingAcupoint()
        {
            if (iMoudlePlay == null || iMoudlePlay.FindAcupointLogic == null)
            {
                return;
            }
            // If the target is in the current world, FindAcupointLogic plans the route itself.
            // Otherwise a user-level FindPath control is applied toward the cached world id and
            // position.
            if (m_nAcupointWorldId == m_iMoudlePlay.CurWorldId)
            {
               
                iMoudlePlay.FindAcupointLogic.FindRoalPath();
                RefreshUi();
                return;
            }
            aCCPFindPath.DstWorldId = m_nAcupointWorldId;
            aCCPFindPath.V3CP = m_v3AcupointPosition;
            aCCPFindPath.Level = E_FindPathLevel.User;
            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aCCPFindPath);
            RefreshUi();
        }

        /// <summary>
        /// Reads the current FindAcupointInfo and updates the cached world id and target position
        /// from it, then tells the view to redraw. When the info is null, the previous world id and
        /// position are kept.
        /// </summary>
        public void RefreshUi()
        {
            CTeamTargetFindAcupoint aFindAcupoint = m_iMoudlePlay.FindAcupointLogic.FindAcupointInfo;
            if (aFindAcupoint != null)
            {
                m_nAcupointWorldId = aFindAcupoint.FindAcupointWorldId;
                CSprite aSprite = m_iMoudlePlay.World.GetSprite(aFindAcupoint.CurSelectAimSpriteId);
                // A missing aim sprite leaves the previous position in place.
                if (aSprite != null)
                {
                    m_v3AcupointPosition = aSprite.Position;
                }
            }
            m_aFindAcupoint = aFindAcupoint;
            if (EventRefreshUi != null)
            {
                EventRefreshUi();
            }
        }

        /// <summary>
        /// Returns false when there is no current organ sprite or it has no template data;
        /// otherwise it returns the sprite's own collision state.
        /// </summary>
        public bool IsCollisionTarget()
        {
            bool bCollision = false;
            COrganSpriteBase aCOrganSpriteBase = iMoudlePlay.FindAcupointLogic.GetFindAcupointCurrOrganSprite();
            if (aCOrganSpriteBase != null)
            {
                if (aCOrganSpriteBase.TemplateData == null)
                {
                    return false;
                }

                bCollision = aCOrganSpriteBase.IsCollisioned();
            }
            return bCollision;
        }

        public bool IsShowResumeFindAcupoint()
        {
            return iMoudlePlay.FindAcupointLogic.IsShowResumeFindAcupoint();
        }

        /// <summary>
        /// If the player is currently path-finding, it is stopped first so that movement does not
        /// continue while the organ is triggered.
        /// </summary>
        public void ExploreFindAcupoint()
        {
            if (m_iMoudlePlay == null)
            {
                return;
            }
            COrganSpriteBase aCOrganSpriteBase = m_iMoudlePlay.FindAcupointLogic.GetFindAcupointCurrOrganSprite();
            if (aCOrganSpriteBase != null)
            {
                if (m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath))
                {
                    m_iMoudlePlay.World.Self.Stop();
                }
                 aCOrganSpriteBase.TriggerOrgan();
            }
        }

        /// <summary>
        /// ContinueFindAcupoint and CancelFindAcupoint only forward to FindAcupointLogic, after a
        /// null check on the module.
        /// </summary>
        public void ContinueFindAcupoint()
        {
            if (m_iMoudlePlay == null)
            {
                return;
            }
            m_iMoudlePlay.FindAcupointLogic.FindeAcupointContinue();
            
        }

        public void CancelFindAcupoint()
        {
            if (m_iMoudlePlay == null)
            {
                return;
            }
            m_iMoudlePlay.FindAcupointLogic.FindAcupointCancel();
        }
    }
}
