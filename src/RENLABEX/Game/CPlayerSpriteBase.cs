/*
 * Player sprite layered on a roaming sprite, adding secondary-state handling, attached pets, a
 * death fall and hostility rules. Create registers the callbacks for organ operating, jump and
 * avatar change, and Destroy removes the same ones, stops pending timers and the running action. A
 * jump runs as a chain of calls: OnJumpStatus picks a phase from CJumpInfo.fStageTime, timers and
 * a parabola action move it through preparation, flight and landing, and JumpOver leaves both the
 * jump and organ-operating states. Organ operating plays an animation, stops control and, for a
 * positive duration, arms a timer on m_objOpratingOrgan that leaves the state.
 */
namespace RENLABEX.Game
{
	public abstract class CPlayerSpriteBase : CRoamSprite
	{
		/// <summary>
		/// Jump phases are measured from the jump's start: preparation up to fPrepareTime, flight
		/// until fPrepareTime + fJumpTime, then the end animation held for fEndTime; fStageTime
		/// says how far into this timeline the jump already is, so a jump can be resumed mid-way.
		/// </summary>
		public class CJumpInfo
		{
			public UnityEngine.Vector3 vecStart = UnityEngine.Vector3.zero;

			public UnityEngine.Vector3 vecAim = UnityEngine.Vector3.zero;

			public float fStageTime;

			public float fPrepareTime;

			public float fJumpTime;

			public float fEndTime;

			public string strPreAniName = "";

			public string strJumpAniName = "";

			public string strEndAniName = "";

			public float fJumpHeight;
		}

		public delegate void DelegateLevelChange(CPlayerSpriteBase aPlayerSprite);

		public delegate void DelegateOprateOrganEnd();

		public delegate void DelegateOprateOrganStart();

		public delegate void PlayerHonorChange();

		public enum T_PK_STATUS
		{
			E_Peace,
			E_Blood
		}

		public CPlayerController PlayerController;

		/// <summary>
		/// Raised by OnLeaveOpratingStatus after the animation has been reset.
		/// </summary>
		public CPlayerSpriteBase.DelegateOprateOrganEnd EventOprateOrganEnd;

		/// <summary>
		/// Raised at the end of OnOpratingStatus even when its parameters were missing or rejected.
		/// </summary>
		public CPlayerSpriteBase.DelegateOprateOrganStart EventOprateOrganStart;

		/// <summary>
		/// Set by OnJumpStatus and cleared by JumpOver; the chain methods after StartJump read it
		/// without a null check, so it must stay set until JumpOver runs.
		/// </summary>
		private CPlayerSpriteBase.CJumpInfo m_aJumpInfo;

		protected RENLABEX.Data.RoleBase m_datRoleBase;

		private E_Sex m_eSex;

		private int m_nHonorLevel;

		public CPlayerSpriteBase.PlayerHonorChange EventHonorChange;

		public int nPetModelId;

		public int nFollowPetModelId;

		private CPetSprite m_aPetModel;

		private CFollowPetSprite m_aFollowPetModel;

		private int m_nVipLv;

		private int m_nFootMarkId;

		private CPlayerSpriteBase.T_PK_STATUS m_ePkStatus;

		private int m_nLevel = -1;

		public CPlayerSpriteBase.DelegateLevelChange EventLevelChange;

		/// <summary>
		/// Set when organ operating plays its own animation, so that leaving the state returns the
		/// model to "stand" when no other animation is given.
		/// </summary>
		private bool m_bResetAni;

		private int m_nPeakLevel = -1;

		private int m_nTurnJobCount = -1;

		private int m_nCurTurnJobId = -1;

		/// <summary>
		/// False while the change-avatar secondary state is active, true otherwise.
		/// </summary>
		private bool m_bShowModelByGraphicConfig = true;

		public int TurnJobCount
		{
			get
			{
				return this.m_nTurnJobCount;
			}
			set
			{
				this.m_nTurnJobCount = value;
			}
		}

		public int CurTurnJobId
		{
			get
			{
				return this.m_nCurTurnJobId;
			}
			set
			{
				this.m_nCurTurnJobId = value;
			}
		}

		public bool BeShowModelByGraphicConfig
		{
			get
			{
				return this.m_bShowModelByGraphicConfig;
			}
		}

		public int HonorLevel
		{
			get
			{
				return this.m_nHonorLevel;
			}
			// EventHonorChange fires on every assignment, including one that leaves the value
			// unchanged.
			set
			{
				this.m_nHonorLevel = value;
				if (this.EventHonorChange != null)
				{
					this.EventHonorChange();
				}
			}
		}

		public int CurServerId
		{
			get;
			set;
		}

		public E_Sex Sex
		{
			get
			{
				return this.m_eSex;
			}
			set
			{
				this.m_eSex = value;
			}
		}

		public CPlayerSpriteBase.T_PK_STATUS PkStatus
		{
			get
			{
				return this.m_ePkStatus;
			}
			set
			{
				this.m_ePkStatus = value;
			}
		}

		public int Level
		{
			get
			{
				return this.m_nLevel;
			}
			// EventLevelChange fires on every assignment with this sprite, even when the level is
			// unchanged; the level stays -1 until first set.
			set
			{
				this.m_nLevel = value;
				if (this.EventLevelChange != null)
				{
					this.EventLevelChange(this);
				}
			}
		}

		public int PeakLevel
		{
			get
			{
				return this.m_nPeakLevel;
			}
			set
			{
				this.m_nPeakLevel = value;
			}
		}

		public RENLABEX.Data.RoleBase DataRoleBase
		{
			get
			{
				return this.m_datRoleBase;
			}
			set
			{
				this.m_datRoleBase = value;
			}
		}

		public abstract void SetRoleBase(RENLABEX.Data.RoleBase aRoleBase);

		public CPetSprite PetModel
		{
			get
			{
				return this.m_aPetModel;
			}
		}

		public int VipLv
		{
			get
			{
				return this.m_nVipLv;
			}
			set
			{
				this.m_nVipLv = value;
			}
		}

		public int FootMarkId
		{
			get
			{
				return this.m_nFootMarkId;
			}
			set
			{
				this.m_nFootMarkId = value;
			}
		}

		public CFollowPetSprite FollowPetModel
		{
			get
			{
				return this.m_aFollowPetModel;
			}
		}

		/// <summary>
		/// Separate timer owner so that the organ auto-leave timer can be stopped on its own
		/// without cancelling jump timers registered under this.
		/// </summary>
		private object m_objOpratingOrgan = new object();

		public CPlayerSpriteBase(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
		{
		}

		/// <summary>
		/// The delegates passed here are rebuilt from the same methods in Destroy; delegates over
		/// the same method and target compare equal, which is what lets the deletion match these
		/// registrations.
		/// </summary>
		public override void Create(int nSpriteId)
		{
			base.Create(nSpriteId);
			base.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Speel, new CSpriteStatusMechanism.SecondaryStateEvt(this.OnSpeelStatus), null);
			base.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling, new CSpriteStatusMechanism.SecondaryStateEvt(this.OnSlingStatus), null);
			base.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Jump, new CSpriteStatusMechanism.SecondaryStateEvt(this.OnJumpStatus), null);
			base.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating, new CSpriteStatusMechanism.SecondaryStateEvt(this.OnOpratingStatus), new CSpriteStatusMechanism.SecondaryStateEvt(this.OnLeaveOpratingStatus));
			base.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_ChangeAvata, new CSpriteStatusMechanism.SecondaryStateEvt(this.OnEnterChangeAvatarStatus), new CSpriteStatusMechanism.SecondaryStateEvt(this.OnLeaveChangeAvatarStatus));
		}

		/// <summary>
		/// Pets are only built once a body exists, since the load methods return early without one;
		/// on a later body load an existing pet just refreshes its offset.
		/// </summary>
		protected override void OnBodyLoaded()
		{
			base.OnBodyLoaded();
			if (this.PetModel == null)
			{
				this.LoadPetModel();
			}
			else
			{
				this.PetModel.RefreshPetOffsetPos();
			}
			if (this.FollowPetModel == null)
			{
				this.LoadFollowPetModel();
			}
			else
			{
				this.FollowPetModel.RefreshPetOffsetPos();
			}
		}

		/// <summary>
		/// Pets are moved after the base update, with the same delta time and update type.
		/// </summary>
		public override void Update(float fDeltaTime, int _UpdateType)
		{
			base.Update(fDeltaTime, _UpdateType);
			if (this.m_aPetModel != null)
			{
				this.m_aPetModel.UpdatePetMove(fDeltaTime, _UpdateType);
			}
			if (this.m_aFollowPetModel != null)
			{
				this.m_aFollowPetModel.UpdatePetMove(fDeltaTime, _UpdateType);
			}
		}

		public override void Destroy()
		{
			// Pets are removed and the status callbacks are unregistered before base.Destroy. All
			// three timer owners are stopped so that no pending callback runs on a destroyed sprite.
			this.DelPetModel();
			this.DelFollowPetModel();
			base.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Speel, new CSpriteStatusMechanism.SecondaryStateEvt(this.OnSpeelStatus), null);
			base.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling, new CSpriteStatusMechanism.SecondaryStateEvt(this.OnSlingStatus), null);
			base.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Jump, new CSpriteStatusMechanism.SecondaryStateEvt(this.OnJumpStatus), null);
			base.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating, new CSpriteStatusMechanism.SecondaryStateEvt(this.OnOpratingStatus), new CSpriteStatusMechanism.SecondaryStateEvt(this.OnLeaveOpratingStatus));
			base.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_ChangeAvata, new CSpriteStatusMechanism.SecondaryStateEvt(this.OnEnterChangeAvatarStatus), new CSpriteStatusMechanism.SecondaryStateEvt(this.OnLeaveChangeAvatarStatus));
			TimeCallBack.StopAllSelf(this);
			TimeCallBack.StopAllSelf(this.m_objOpratingOrgan);
			TimeCallBack.StopAllSelf(this.m_objSling);
			if (this.m_aAction != null)
			{
				if (this.m_aAction.Logic != null)
				{
					ActionBase.Stop(this.m_aAction.Logic.gameObject, typeof(ActionEngine));
				}
				this.m_aAction = null;
			}
			// The server id is reset to 0 before the base teardown.
			this.CurServerId = 0;
			base.Destroy();
		}

		public bool ResetAni
		{
			get
			{
				return this.m_bResetAni;
			}
			set
			{
				this.m_bResetAni = value;
			}
		}

		/// <summary>
		/// param[0] is the duration and must be a boxed float, since the unboxing cast throws for a
		/// boxed int or double; param[1] is the animation name. A duration above 0 arms an
		/// auto-leave timer, -1 keeps the state with no timer, and any other value skips the
		/// animation, the stop and the timer.
		/// </summary>
		private void OnOpratingStatus(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
		{
			if (eSecondState == CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating)
			{
				if (param.Length == 2)
				{
					float num = (float)param[0];
					string text = (string)param[1];
					if (num > 0f || num == -1f)
					{
						CPlayerController cPlayerController = this.Controller as CPlayerController;
						// The animation is only played for a player controller that is not in a
						// vehicle and only when a name is given.
						if (cPlayerController != null && cPlayerController.VehicleActor == null && !string.IsNullOrEmpty(text))
						{
							this.ModelComponent.AnimatorPlay(text, true);
							this.m_bResetAni = true;
						}
						// Movement is stopped for both the timed and the -1 case.
						this.Controller.ApplyControl(CControllerBase.E_ControlType.Stop, new object[0]);
						if (num > 0f)
						{
							// Other players leave after the given duration; the own player waits
							// 1.5 times as long, e.g. 2 becomes 3.
							if (!this.BeSelf())
							{
								TimeCallBack.DelegateNormalCallBack cb = delegate(object aObj)
								{
									base.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating, new object[0]);
								};
								TimeCallBack.BeginForNormalCallBack(this.m_objOpratingOrgan, num, cb, TimeCallBack.E_Style.E_Style_Once);
							}
							else
							{
								TimeCallBack.DelegateNormalCallBack cb2 = delegate(object aObj)
								{
									base.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating, new object[0]);
								};
								TimeCallBack.BeginForNormalCallBack(this.m_objOpratingOrgan, num * 1.5f, cb2, TimeCallBack.E_Style.E_Style_Once);
							}
						}
					}
				}
				if (this.EventOprateOrganStart != null)
				{
					this.EventOprateOrganStart();
				}
			}
		}

		/// <summary>
		/// Besides ending organ operating this also leaves E_CantControlOprateOrgan and cancels a
		/// pending auto-leave timer so it cannot fire a second leave.
		/// </summary>
		private void OnLeaveOpratingStatus(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
		{
			if (eSecondState == CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating)
			{
				if (this.BeSelf())
				{
					this.m_iMoudlePlay.World.ResetOrganOprateWait(true);
				}
				base.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CantControlOprateOrgan, new object[0]);
				TimeCallBack.StopAllSelf(this.m_objOpratingOrgan);
				string text = null;
				// An optional string in param[0] names the animation to play on leaving.
				if (param.Length >= 1 && param[0] is string)
				{
					text = (string)param[0];
				}
				// While a skill is in use no animation is played here, so the skill animation is
				// kept; m_bResetAni is still cleared below.
				if (!base.MechSkill.BeUsingSkill())
				{
					if (!string.IsNullOrEmpty(text))
					{
						this.ModelComponent.AnimatorPlay(text, true);
					}
					else if (this.m_bResetAni)
					{
						this.ModelComponent.AnimatorPlay("stand", true);
					}
				}
				this.m_bResetAni = false;
				if (this.EventOprateOrganEnd != null)
				{
					this.EventOprateOrganEnd();
				}
			}
		}

		/// <summary>
		/// The exact type check rejects subclasses of CJumpInfo, and a null param[0] makes GetType
		/// throw. With prepare 0.5, jump 1.0 and stage 0.2, StartJump waits the remaining 0.3;
		/// stage 0.8 resumes the flight at progress 0.3; stage 2.0 is past 1.5 and goes straight to
		/// JumpEnd.
		/// </summary>
		private void OnJumpStatus(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
		{
			if (eSecondState == CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Jump && param.Length >= 1 && param[0].GetType() == typeof(CPlayerSpriteBase.CJumpInfo))
			{
				this.m_aJumpInfo = (CPlayerSpriteBase.CJumpInfo)param[0];
				if (this.m_aJumpInfo != null)
				{
					this.LookAt(this.m_aJumpInfo.vecAim);
					if (this.m_aJumpInfo.fStageTime > this.m_aJumpInfo.fPrepareTime)
					{
						if (this.m_aJumpInfo.fStageTime > this.m_aJumpInfo.fPrepareTime + this.m_aJumpInfo.fJumpTime)
						{
							this.JumpEnd();
						}
						else
						{
							this.JumpingUp();
						}
					}
					else
					{
						this.StartJump();
					}
				}
			}
		}

		private void StartJump()
		{
			if (this.m_aJumpInfo == null)
			{
				return;
			}
			this.ModelComponent.AnimatorPlay(this.m_aJumpInfo.strPreAniName, false);
			// Waits only for the preparation time still left; at stage equal to fPrepareTime this
			// is 0.
			TimeCallBack.BeginForNormalCallBack(this, this.m_aJumpInfo.fPrepareTime - this.m_aJumpInfo.fStageTime, new TimeCallBack.DelegateNormalCallBack(this.StartJumpEnd), TimeCallBack.E_Style.E_Style_Once);
		}

		private void StartJumpEnd(object objTarget)
		{
			this.ModelComponent.AnimatorPlay(this.m_aJumpInfo.strJumpAniName, false);
			// Stage time is set to the end of preparation, so the arc below starts at progress 0.
			this.m_aJumpInfo.fStageTime = this.m_aJumpInfo.fPrepareTime;
			this.JumpingUp();
		}

		private void JumpingUp()
		{
			// Flight from vecStart to vecAim over fJumpTime with gravity 9.8, starting at the
			// fraction of flight already elapsed; a fJumpTime of 0 makes that fraction non-finite.
			ActionSpriteParabola.Begin(this, this.m_aJumpInfo.fJumpTime, this.m_aJumpInfo.vecStart, this.m_aJumpInfo.vecAim, 9.8f, new ActionBase.ActionFinishGameObjectCallBackDelegate(this.JumpingUpEnd), (this.m_aJumpInfo.fStageTime - this.m_aJumpInfo.fPrepareTime) / this.m_aJumpInfo.fJumpTime, ActionEngine.Style.Once);
		}

		private void JumpingUpEnd(UnityEngine.GameObject go)
		{
			// Marks the flight as complete before the landing phase.
			this.m_aJumpInfo.fStageTime = this.m_aJumpInfo.fPrepareTime + this.m_aJumpInfo.fJumpTime;
			this.JumpEnd();
		}

		private void JumpEnd()
		{
			this.ModelComponent.AnimatorPlay(this.m_aJumpInfo.strEndAniName, false);
			// The end animation is held for fEndTime before JumpOver runs.
			TimeCallBack.BeginForNormalCallBack(this, this.m_aJumpInfo.fEndTime, new TimeCallBack.DelegateNormalCallBack(this.JumpOver), TimeCallBack.E_Style.E_Style_Once);
		}

		/// <summary>
		/// Leaving the jump also leaves organ operating, so a jump started from organ operating
		/// ends both states; that leave runs OnLeaveOpratingStatus, which may play "stand" again.
		/// </summary>
		private void JumpOver(object iTarget)
		{
			base.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Jump, new object[0]);
			this.ModelComponent.AnimatorPlay("stand", true);
			this.m_aJumpInfo = null;
			base.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating, new object[0]);
		}

		/// <summary>
		/// Timers under m_objSling and this are stopped, which cancels any pending jump step, and a
		/// running movement action is stopped before the death motion starts; base.Dead runs last.
		/// </summary>
		public override void Dead(int nHurtId)
		{
			TimeCallBack.StopAllSelf(this.m_objSling);
			TimeCallBack.StopAllSelf(this);
			if (this.m_aAction != null)
			{
				ActionBase.Stop(this.m_aAction.Logic.gameObject, typeof(ActionEngine));
				this.m_aAction = null;
			}
			// A sprite dying in a jump or sling falls to the scene position below it at 18 units
			// per second, e.g. 9 units above ground takes 0.5 seconds.
			if (base.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Jump) || base.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling))
			{
				base.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Jump, new object[0]);
				base.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling, new object[0]);
				this.ModelComponent.Fit();
				this.ModelComponent.AnimatorPlay("death", true);
				UnityEngine.Vector3 scenePos = RENLABEX.Engine.CEngineTools.GetScenePos(this.Position, false);
				float duration = UnityEngine.Vector3.Distance(this.Position, scenePos) / 18f;
				this.m_aAction = ActionSpritePositionFromTo.Begin(this, duration, this.Position, scenePos, 0f, ActionEngine.Method.Linear, null, ActionEngine.Style.Once);
				// For the own player the camera stops following during the fall.
				if (this.SpriteType == CSprite.ESpriteType.PlayerSelf)
				{
					this.m_iMoudlePlay.World.CameraFollow = false;
				}
			}
			else if (base.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Speel))
			{
				base.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Speel, new object[0]);
				if (this.m_speelInfo != null)
				{
					UnityEngine.Vector3 vector = this.m_speelInfo.v3EnterCollison;
					// The sprite moves to whichever of the enter and exit collision points is
					// lower.
					if (this.m_speelInfo.v3ExitCollsion.y < this.m_speelInfo.v3EnterCollison.y)
					{
						vector = this.m_speelInfo.v3ExitCollsion;
					}
					this.ModelComponent.Fit();
					this.ModelComponent.AnimatorPlay("death", true);
					float duration2 = UnityEngine.Vector3.Distance(this.Position, vector) / 18f;
					this.m_aAction = ActionSpritePositionFromTo.Begin(this, duration2, this.Position, vector, 0f, ActionEngine.Method.Linear, null, ActionEngine.Style.Once);
					if (this.SpriteType == CSprite.ESpriteType.PlayerSelf)
					{
						this.m_iMoudlePlay.World.CameraFollow = false;
					}
				}
			}
			base.Dead(nHurtId);
		}

		/// <summary>
		/// Stops any death motion started by Dead and gives camera follow back to the own player.
		/// </summary>
		public override void Relive()
		{
			base.Relive();
			if (this.m_aAction != null)
			{
				ActionBase.Stop(this.m_aAction.Logic.gameObject, typeof(ActionEngine));
				this.m_aAction = null;
			}
			if (this.SpriteType == CSprite.ESpriteType.PlayerSelf)
			{
				this.m_iMoudlePlay.World.CameraFollow = true;
			}
		}

		public void PetUseSkill(int nSkillId)
		{
			if (this.m_aPetModel != null)
			{
				this.m_aPetModel.UseSkill(nSkillId);
			}
		}

		/// <summary>
		/// Any existing pet is destroyed first, so a call without a body leaves no pet; a model id
		/// of 0 also means no pet.
		/// </summary>
		public void LoadPetModel()
		{
			this.DelPetModel();
			if (this.ModelComponent == null || !this.ModelComponent.HaveBody)
			{
				return;
			}
			if (this.nPetModelId != 0)
			{
				this.m_aPetModel = new CPetSprite(this.nPetModelId, this);
			}
		}

		public void DelPetModel()
		{
			if (this.m_aPetModel != null)
			{
				this.m_aPetModel.Destroy();
				this.m_aPetModel = null;
			}
		}

		public void LoadFollowPetModel()
		{
			this.DelFollowPetModel();
			if (this.ModelComponent == null || !this.ModelComponent.HaveBody)
			{
				return;
			}
			if (this.nFollowPetModelId != 0)
			{
				this.m_aFollowPetModel = new CFollowPetSprite(this.nFollowPetModelId, this);
			}
		}

		public void DelFollowPetModel()
		{
			if (this.m_aFollowPetModel != null)
			{
				this.m_aFollowPetModel.Destroy();
				this.m_aFollowPetModel = null;
			}
		}

		/// <summary>
		/// The effect id is looked up in the SourceData table; an unknown id or a null entry is
		/// ignored without error.
		/// </summary>
		public void PlayEffect(int nEffectId, UnityEngine.Vector3 v3Angle = default(UnityEngine.Vector3))
		{
			if (this.ModelComponent == null)
			{
				return;
			}
			RENLABEX.Data.SourceData sourceData = null;
			if (LiteExtra.AData<RENLABEX.Data.SourceData>.Dict.TryGetValue(nEffectId, out sourceData) && sourceData != null)
			{
				this.ModelComponent.AddArtEffect(sourceData.SourcePath, 0, v3Angle, false);
			}
		}

		/// <summary>
		/// Removes by the same source path that PlayEffect adds, so the same id must be used.
		/// </summary>
		public void DelArtEffect(int nEffectId)
		{
			if (this.ModelComponent == null)
			{
				return;
			}
			RENLABEX.Data.SourceData sourceData = null;
			if (LiteExtra.AData<RENLABEX.Data.SourceData>.Dict.TryGetValue(nEffectId, out sourceData) && sourceData != null)
			{
				this.ModelComponent.DelArtEffect(sourceData.SourcePath);
			}
		}

		/// <summary>
		/// Two players that are both in PkState 3 are always hostile; otherwise hostility means the
		/// battle relations differ.
		/// </summary>
		public override bool IsAntagonismByOwn(CSprite aAimSprite)
		{
			if (aAimSprite is CPlayerSpriteBase)
			{
				if ((aAimSprite as CPlayerSpriteBase).IsOpenQieCuoState() && this.IsOpenQieCuoState())
				{
					return true;
				}
				// A neutral relation (the initial one) on this sprite means it counts as an enemy of nobody.
				if (aAimSprite == null || this.GetBattleRelation() == E_BattleRelation.Neutrality)
				{
					return false;
				}
				return this.BattleRelation != aAimSprite.GetBattleRelation();
			}
			else
			{
				if (aAimSprite == null || this.GetBattleRelation() == E_BattleRelation.Neutrality)
				{
					return false;
				}
				return this.BattleRelation != aAimSprite.GetBattleRelation();
			}
		}

		public override bool CanSelect()
		{
			return true;
		}

		public bool IsOpenPkState()
		{
			return this.PkState == 1;
		}

		public bool IsOpenQieCuoState()
		{
			return this.PkState == 3;
		}

		/// <summary>
		/// A player outside PK can still be hit when the temporary fighting state is nonzero or the
		/// MurderousLook property is above 0.
		/// </summary>
		public bool UnPkStateCanHit()
		{
			return this.TempFightingState != 0 || this.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_MurderousLook] > 0f;
		}

		/// <summary>
		/// Uses the size from the role data when set, else the base size.
		/// </summary>
		public override float Size()
		{
			if (this.DataRoleBase != null)
			{
				return this.DataRoleBase.size;
			}
			return base.Size();
		}

		/// <summary>
		/// Only the own player is excluded.
		/// </summary>
		public override bool CanBeAttackWhite()
		{
			return !this.BeSelf();
		}

		private void OnEnterChangeAvatarStatus(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
		{
			this.m_bShowModelByGraphicConfig = false;
		}

		private void OnLeaveChangeAvatarStatus(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
		{
			this.m_bShowModelByGraphicConfig = true;
		}
	}
}
