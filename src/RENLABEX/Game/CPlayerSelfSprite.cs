/*
 * Drives the local player's sprite. Create hooks the skill mechanism's hit event and a
 * current-health callback, and Destroy undoes both and releases the aim projector texture, so the
 * two must be paired. Update steers the skill-range projector toward a stored target and, in the
 * editor only, turns keyboard input into joystick angles, skill use and debug toggles. Nearby dead
 * players add and remove themselves in a revive list, and every change raises
 * EvtResetResurgenceItemBtn with the list size. RespondResurgencePlayer spends the configured
 * revive item on the only candidate or opens a chooser for the rest.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Ui;
using LiteCommon;
using LiteExtra;
using LiteNet;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Game
{
	public class CPlayerSelfSprite : CPlayerSpriteBase
	{
		public delegate void DelegateHit(int nHitCount);
		/// <summary>
		/// Raised from OnHit whenever the skill mechanism reports hits, passing the same count.
		/// </summary>
		public DelegateHit EventOnHit;

		private const float FLOAT_SYNC_POS_DIS = 0.5f;

		private CSelfSkillMechanism m_mechSelfSkill;
		private bool m_bIsFighting = false;
		TimeCallBack.CNormalCallBackInfo aCNormalCallBackInfo = null;
		public static bool m_bUseKeyBoard = false;

        /// <summary>
        /// Setting this to false while the controller's current path search has level User calls
        /// the mount logic's ApplyEnterHourse(true).
        /// </summary>
        public bool IsFighting
        {
            get
            {
                return m_bIsFighting;
            }
            set
            {
                m_bIsFighting = value;
                if (!value && Controller.FindPathPara != null && Controller.FindPathPara.Level == E_FindPathLevel.User)
                {
                    m_iMoudlePlay.LogicMount.ApplyEnterHourse(true);
                }
            }
        }

		/// <summary>
		/// Set true at the end of Destroy, just before base cleanup.
		/// </summary>
		public bool IsDestroyed { get; private set; }
		public bool UseAngleMove { get; set; }
		public bool isInUnionTeachingState { get; set; }
		public override CSprite.ESpriteType SpriteType
		{
			get { return CSprite.ESpriteType.PlayerSelf; }
		}

		public override PublicConst.E_Layer SpriteLayer
		{
			get
			{
				return PublicConst.E_Layer.Layer_Player;
			}
		}

		/// <summary>
		/// Reused argument holders for UseRideTmp, so each call reassigns them instead of
		/// allocating new ones.
		/// </summary>
		private RefValueType<int> nDirverId = new RefValueType<int>();
		private RefValueType<int> nMountId = new RefValueType<int>();
		private RefValueType<int> nPosId = new RefValueType<int>();

		/// <summary>
		/// F11 tap-counting state: nLastTime is the tick of the first tap in a sequence, or 0 when
		/// idle, and nButtonCount counts taps within the 500 ms window.
		/// </summary>
		private int nLastTime = 0;
		private int nButtonCount = 0;
		private bool bDebug = false;
		/// <summary>
		/// True while the aim projector is active; Update rotates it toward m_v3Target and Destroy
		/// releases its texture.
		/// </summary>
		public bool bSetTarget = false;
		private Vector3 m_v3Target = new Vector3(0, 0, 0);

		/// <summary>
		/// Static so the shader lookup happens once and is shared by every instance.
		/// </summary>
		private static Shader static_shader;
		public bool WSADKey = true;

		#region 复活道具

		public delegate void DgtResetResurgenceItemBtn(int count);
		public DgtResetResurgenceItemBtn EvtResetResurgenceItemBtn;
		/// <summary>
		/// Null until the first add, and set back to null by ClearNeedResurgencePlayerList.
		/// </summary>
		private List<COtherPlayerSprite> m_ltNeedToResurgencePlayer = null;
		private UiItemTipsLogic m_aItemTipsLogic = null;

		#endregion

		public CPlayerSelfSprite(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
		{
			m_bSelf = true;
		}

		public override void SetRoleBase(RENLABEX.Data.RoleBase aRoleBase)
		{
			m_datRoleBase = aRoleBase;
		}

		public override void Create(int nSpriteId)
		{
			base.Create(nSpriteId);

			// base.Create must run first because it provides MechSkill.
			m_mechSelfSkill = (CSelfSkillMechanism)MechSkill;
			m_mechSelfSkill.IsHavePublicCD = true;
			if (m_mechSelfSkill != null)
			{
				m_mechSelfSkill.EventOnHit += OnHit;
			}

			// Removed again in Destroy.
			MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, OnHealthChange);
		}

		public override void Destroy()
		{
			Singleton<CTaskAutoSystem>.Instance.Relive();

			MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, OnHealthChange);
			
			SourceData _data = null;
			// Releases the texture that SetupAimProjector loaded from the same SourceData entry,
			// then removes the projector.
			if (bSetTarget == true)
			{
				AData<SourceData>.Dict.TryGetValue(91201963, out _data);
				if (null != _data)
				{
					ResourceManager.Instance.ReleaseResource(_data.SourcePath);
				}

				SetupAimProjector(false);
			}

			if (m_mechSelfSkill != null)
			{
				// Unsubscribes before Release so no hit arrives during or after teardown.
				m_mechSelfSkill.EventOnHit -= OnHit;
				m_mechSelfSkill.Release();
				m_mechSelfSkill = null;
			}

			IsDestroyed = true;
			base.Destroy();
		}

		// 管道更新坐标点，也需要为玩家做所有移动逻辑类更新
		public override void Update(float fDeltaTime, int _UpdateType)
		{
			base.Update(fDeltaTime, _UpdateType);
			if (bSetTarget == true)
			{
				// 寻路瞄准镜，用直接赋值会有细微延迟，这里看做是特殊表现而不是逻辑
				ModelComponent.TrsProjRoot.LookAt(m_v3Target);
				ModelComponent.SetupProjectRot(ModelComponent.TrsProjRoot.localEulerAngles);
			}
			// Keyboard emulation runs only in the editor.
			if (Application.isEditor == true)
			{
				DoPcEmulatorKeyBoard();
			}
		}

		/// <summary>
		/// Does nothing if the controller already rides. Otherwise it fills the reusable holders
		/// with this sprite as driver, a fixed mount id and seat 1, sets ride speed to 300 and
		/// applies the UseRide control.
		/// </summary>
		private void UseRideTmp()
		{
			if ((Controller as CPlayerController).RideActor == true)
			{
				return;
			}

			nDirverId.Assign(SpriteId);
			nMountId.Assign(15000011);
			nPosId.Assign(1);
			MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_RideSpeed] = 300;
			Controller.ApplyControl(CControllerBase.E_ControlType.UseRide, new object[]{nDirverId ,nMountId,nPosId});
		}

		private void DoPcEmulatorKeyBoard()
		{
			if (m_iMoudlePlay == null)
				return;
			if (m_iMoudlePlay.SocialLogic == null)
				return;
            if (m_iMoudlePlay.SocialLogic.ChatMain == null)
                return;

            // Skipped while chat is open so typing does not move or trigger actions.
            if (m_iMoudlePlay.SocialLogic.ChatMain.IsShowing)
            {
                return;
            }
			float jAngle = -1;
			Vector3 jDelta = Vector3.zero;
			// Later keys overwrite earlier ones on the same axis, so S wins over W and D wins over
			// A.
			if (WSADKey)
			{
				if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
				{
					jDelta.y = 90;
				}
				if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
				{
					jDelta.y = -90;
				}
				if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
				{
					jDelta.x = -90;
				}
				if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
				{
					jDelta.x = 90;
				}
				if (jDelta != Vector3.zero)
				{
					// Worked values: W gives 90 from right, minus 90 is 0, so 360. S gives 90,
					// flipped to 270, then 180 and 180. A gives 180, then 90 and 270. D gives 0,
					// then -90 and 450. W with D gives 45, then -45 and 405.
					jAngle = Vector3.Angle(Vector3.right, jDelta);
					if (jDelta.y < 0)
					{
						jAngle = 360 - jAngle;
					}
					jAngle = jAngle - 90;
					jAngle = 360 - jAngle;
					m_iMoudlePlay.UIJoyStick.OnJoyStick(jAngle);
				}
			}
			// Any release sends -1 even if another key is still held; the next frame's GetKey
			// branch sends the angle again.
			if (Input.GetKeyUp(KeyCode.W) ||
				Input.GetKeyUp(KeyCode.S) ||
				Input.GetKeyUp(KeyCode.A) ||
				Input.GetKeyUp(KeyCode.D) ||
				Input.GetKeyUp(KeyCode.UpArrow) ||
				Input.GetKeyUp(KeyCode.DownArrow) ||
				Input.GetKeyUp(KeyCode.LeftArrow) ||
				Input.GetKeyUp(KeyCode.RightArrow)
				)
			{
				m_iMoudlePlay.UIJoyStick.OnJoyStick(-1);
			}

			if (Input.GetKeyDown(KeyCode.F1))
			{
				if (m_iMoudlePlay != null)
				{
					m_iMoudlePlay.TeamLogic.CreateTeam(E_TeamTargetSmall.All);
				}
			}
			if (Input.GetKeyDown(KeyCode.BackQuote))//~ 键
			{
				// Backquote cycles the head position display through Client, Server, Hidden and
				// back to Client.
				if (CCtrl.eHeadPosShowType == E_HeadPositionShowType.Client)
				{
					CCtrl.eHeadPosShowType = E_HeadPositionShowType.Server;
				}
				else if (CCtrl.eHeadPosShowType == E_HeadPositionShowType.Server)
				{
					CCtrl.eHeadPosShowType = E_HeadPositionShowType.Hidden;
				}
				else if (CCtrl.eHeadPosShowType == E_HeadPositionShowType.Hidden)
				{
					CCtrl.eHeadPosShowType = E_HeadPositionShowType.Client;
				}
			}
			if (Input.GetKeyDown(KeyCode.Space)) //普攻
			{
				// Skill id 0 makes UseSkill run the combo skill.
				UseSkill(0, true);
			}

			if (Input.GetKeyDown(KeyCode.U)) //技能1
			{
				// U, I, O and P map to JobSkillList indices 0 to 3, so the list needs at least
				// four entries when pressed.
				UseSkill(m_mechSelfSkill.JobSkillList[0].DatSkill.id, true);
			}
			if (Input.GetKeyDown(KeyCode.I)) //技能2
			{
				UseSkill(m_mechSelfSkill.JobSkillList[1].DatSkill.id, true);
			}

			if (Input.GetKeyDown(KeyCode.O)) //技能3
			{
				UseSkill(m_mechSelfSkill.JobSkillList[2].DatSkill.id, true);
			}

			if (Input.GetKeyDown(KeyCode.P)) //技能4
			{
				UseSkill(m_mechSelfSkill.JobSkillList[3].DatSkill.id, true);
			}

			if (Input.GetKeyDown(KeyCode.Tab))
			{
				m_iMoudlePlay.InteractionAimLogic.TabChangeAim();
			}

			if (Input.GetKeyDown(KeyCode.F12))
			{
				(m_iMoudlePlay.Master.NetGame.GetLiteNet() as ALiteClient).ToDisconnect();
			}
			if (Input.GetKeyDown(KeyCode.G))
			{
				ResourceManager.Instance.IsLowMemory = !ResourceManager.Instance.IsLowMemory;

				BLog.E("低内存状态切换为：" + ResourceManager.Instance.IsLowMemory.ToString());
			}

			if (Input.GetKeyDown(KeyCode.F11))
			{
				// When debug is on, a single F11 turns it off and returns, skipping the rest of
				// this frame's keys.
				if (bDebug == true)
				{
					bDebug = false;
					BLog.E("BUG 模式关闭");
					CGameMaster.Instance.bOpenRecordNet = false;
					return;
				}

				if (nLastTime == 0)
				{
					nLastTime = CTools.TickCount();
				}
				// A tap at 1000 anchors nLastTime and counts 1, and a tap at 1200 counts 2 and
				// enables debug. A tap at 1600 instead resets both counters without counting, so
				// the next tap starts a new sequence.
				if (CTools.TickCount() - nLastTime > 500)
				{
					nLastTime = 0;
					nButtonCount = 0;
				}
				else
				{
					nButtonCount++;
					BLog.E("++++++");
				}
				if (nButtonCount == 2)
				{
					nLastTime = 0;
					nButtonCount = 0;
					bDebug = true;
					CGameMaster.Instance.bOpenRecordNet = true;
					BLog.E("BUG 模式开启");
				}
			}

			if (Input.GetKeyDown(KeyCode.Z))
			{
                LocalSettingHelper.DeleteKey("showBuildingState");
                LocalSettingHelper.DeleteKey("showColorState");
				m_iMoudlePlay.LogicUnionDragonVein.SendRequestDragonAllInfoMsg();
			}

			// These keys work only after the F11 double tap has enabled debug mode.
			if (bDebug)
			{
				if (Input.GetKeyDown(KeyCode.B))
				{
					new UiDungeonOpenTipsLogic().Open();
				}

				if (Input.GetKeyDown(KeyCode.F3))
				{
					UseAngleMove = !UseAngleMove;
				}

				if (Input.GetKeyDown(KeyCode.J))
				{
					LocalSettingHelper.DeleteAll();
					BLog.E("删除了所有本地保存数据");
				}
				if (Input.GetKeyDown(KeyCode.K))
				{
					UiUnionMemberListLogic _unionMemberList = new UiUnionMemberListLogic(m_iMoudlePlay);
					_unionMemberList.OpenWindow();
				}
				if (Input.GetKeyDown(KeyCode.L))
				{
					m_iMoudlePlay.UnionEscortingLogic.PaymentDartCar();
				}

			}
		}

		/// <summary>
		/// 技能范围
		/// </summary>
		public void SetupAimProjector(bool bSet, Vector3 v3Target = new Vector3())
		{
			if (ModelComponent == null)
			{
				BLog.E("ModelComponent is Null, By SpriteID:" + SpriteId.ToString() + " Name: " + Name);
				return;
			}
			bSetTarget = bSet;
			if (bSetTarget)
			{
				m_v3Target = v3Target;

				Material aMat = new Material("ProjectorMat");

				if (static_shader == null)
				{
					static_shader = Shader.Find("Projector/Target");
				}

				aMat.shader = static_shader;

				SourceData _data = null;
				AData<SourceData>.Dict.TryGetValue(91201963, out _data);
				if (null != _data)
				{
					ResourceManager.Instance.LoadResource(_data.SourcePath, ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease, delegate (string strPath, UnityEngine.Object objTexture)
					{
						if (objTexture != null && aMat != null)
						{
							aMat.SetTexture("_ShadowTex", objTexture as Texture);
						}
					});
				}


				if (ModelComponent != null)// 当角色已经加载了
				{
					ModelComponent.SetupProject(aMat);
				}
			}
			else
			{
				m_v3Target = Vector3.zero;

				if (ModelComponent != null)// 当角色已经加载了
				{
					ModelComponent.DestoryProject();
				}
			}
		}

		private void OnOpOrganEnd()
		{
		}

		private void OnHit(int nHitCount)
		{
			if (null != EventOnHit)
			{
				EventOnHit(nHitCount);
			}
		}

		/// <summary>
		/// A player click first cancels any pending interaction aim.
		/// </summary>
		public void UseSkill(int nSkillId, bool bPlayerClick = false)
		{
			if (bPlayerClick == true && m_iMoudlePlay != null && m_iMoudlePlay.InteractionAimLogic != null)
				m_iMoudlePlay.InteractionAimLogic.CancelAim();

			if (nSkillId == 0)
			{
				m_mechSelfSkill.UseComboSkill();
			}
			else
			{
				m_mechSelfSkill.UseSkill(nSkillId);
			}
		}

		// 玩家死亡
		public override void Dead(int nHurtId = 0)
		{
			// The low health warning and guide are closed before base.Dead, and the task system is
			// told afterwards.
			if (m_iMoudlePlay != null && m_iMoudlePlay.m_LowHPWarningLogic.IsShowing == true)
			{
				m_iMoudlePlay.m_LowHPWarningLogic.Close();
			}
			if (m_iMoudlePlay.UIGuideLogic != null && m_iMoudlePlay.UIGuideLogic.IsShowing == true)
			{
				m_iMoudlePlay.UIGuideLogic.Close();
			}
            
			base.Dead(nHurtId);
			Singleton<CTaskAutoSystem>.Instance.Dead();
		}

		public override void Relive()
		{
			// base.Relive runs first, then camera, area info, task system and world rule are
			// refreshed; nothing after base runs without a world.
			base.Relive();
			if (m_iMoudlePlay == null || m_iMoudlePlay.World == null)
			{
				return;
			}

			m_iMoudlePlay.World.ApplyCamera();
			m_iMoudlePlay.World.RefreshWorldAreaInfo();

			Singleton<CTaskAutoSystem>.Instance.Relive();
			if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.WorldRule != null)
			{
				m_iMoudlePlay.World.WorldRule.Relive();
			}
		}
		
		/// <summary>
		/// Builds a separate model and applies this sprite's current avatar to it.
		/// </summary>
		public CSpriteModel GetPlayerSelfCopy()
		{
			CSpriteModel c = new CSpriteModel(this);
			c.Create("PlayerSelf", false, 0, true, true);
			CAvatar.ChangeAvatar(c, ModelComponent.Avatar, CAvatar.E_AvatarApplyType.GameScene);
			return c;
		}

		public override SkillRelatedType SelfRelated()
		{
			return CSprite.SkillRelatedType.SelfCreate;
		}

		protected override ShadowManager.E_ShdowType ShadowType()
		{
			if (PerformanceDeviceManager.GetInstance().AccuracyData.ShaodwSelf == E_ShadowType.Slice)
			{
				return ShadowManager.E_ShdowType.Low;
			}
			else if (PerformanceDeviceManager.GetInstance().AccuracyData.ShaodwSelf == E_ShadowType.RealTime)
			{
				return ShadowManager.E_ShdowType.Height;
			}
			else
			{
				return ShadowManager.E_ShdowType.None;
			}
		}

		/// <summary>
		/// The local player judges no sprite hostile through this check.
		/// </summary>
		public override bool IsAntagonismByOwn(CSprite aAimSprite)
		{
			return false;
		}

		private void OnHealthChange(float fOld, float fNew)
		{
			if (m_iMoudlePlay == null)
				return;
			// The callback's arguments are ignored; the ratio is read from the properties. For
			// example, 150 of 1000 gives 0.15 and opens the warning, while 250 of 1000 gives 0.25
			// and closes it. A maximum of 0 gives infinity or NaN, which is outside the range and
			// closes it.
			float fValue = MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CurrHealth] / MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Health];
			if(fValue >= 0f && fValue <= 0.2f)
			{
				if (m_iMoudlePlay.m_LowHPWarningLogic.IsShowing == false)
				{
					m_iMoudlePlay.m_LowHPWarningLogic.Open();
				}
				return;				
			}
			if (m_iMoudlePlay.m_LowHPWarningLogic.IsShowing == true)
			{
				m_iMoudlePlay.m_LowHPWarningLogic.Close();
			}
		}

		/// <summary>
		/// true为防窥状态
		/// </summary>
		public bool IsDeathSneakState()
		{
			// Any positive E_DeathSneak value counts.
			if(MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_DeathSneak] > 0)
			{
				return true;
			}
			return false;
		}

		#region 复活道具功能
		// 增加需要复活的玩家
		public void AddNeedResurgencePlayer(COtherPlayerSprite _player)
		{
			if (null == m_ltNeedToResurgencePlayer)
			{
				m_ltNeedToResurgencePlayer = new List<COtherPlayerSprite>();
			}
			// No duplicate check here; callers such as COtherPlayerSprite keep entries unique.
			m_ltNeedToResurgencePlayer.Add(_player);
			ExecuteResurgeceItemEvt();
		}
		// 删除需要复活的玩家
		public void DelNeedResurgencePlayer(COtherPlayerSprite _player)
		{
			if (null == m_ltNeedToResurgencePlayer)
				return;
			if (m_ltNeedToResurgencePlayer.Contains(_player))
			{
				m_ltNeedToResurgencePlayer.Remove(_player);
			}
			// The event fires even when the player was not listed.
			ExecuteResurgeceItemEvt();
		}
		// 清空需要复活的玩家列表
		public void ClearNeedResurgencePlayerList()
		{
			if (null != m_ltNeedToResurgencePlayer)
			{
				m_ltNeedToResurgencePlayer.Clear();
				m_ltNeedToResurgencePlayer = null;
			}
			ExecuteResurgeceItemEvt();
		}
		public void ExecuteResurgeceItemEvt()
		{
			if (null != EvtResetResurgenceItemBtn)
			{
				// Reports 0 when the list is null, so clearing and never adding look the same to
				// listeners.
				int count = null == m_ltNeedToResurgencePlayer ? 0 : m_ltNeedToResurgencePlayer.Count;
				EvtResetResurgenceItemBtn(count);
			}
		}

		// 询问服务器对需要复活的玩家的处理
		public void RespondResurgencePlayer()
		{
			int lItemId = GameConfigData.Get().reborn_item;
			// With fewer than one item, ignoring bind state, a notice is shown. For item data of
			// type 27, an item tips window is also opened; it is created lazily and reused.
			if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(lItemId, true) < 1)
			{
				m_iMoudlePlay.ShowNotice(90091175, 0);

				ItemBaseData _ItemBaseData = null;

				if (AData<ItemBaseData>.Dict.TryGetValue(lItemId, out _ItemBaseData))
				{
					if (_ItemBaseData.type == 27)
					{
						if (m_aItemTipsLogic == null)
							m_aItemTipsLogic = new UiItemTipsLogic(MoudlePlay);

						m_aItemTipsLogic.OpenWithItemData(_ItemBaseData);
					}
				}

				return;
			}
			// The list is null until the first Add or after ClearNeedResurgencePlayerList, so an
			// empty one is made here.
			if (null == m_ltNeedToResurgencePlayer)
			{
				m_ltNeedToResurgencePlayer = new List<COtherPlayerSprite>();
			}
			// One candidate gets the item directly. Zero or several open the chooser with a copy
			// of the list as CSprite, filtered to PlayerOther.
			if (m_ltNeedToResurgencePlayer.Count == 1)
			{
				if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
				{
					if (m_ltNeedToResurgencePlayer[0] != null)
					{
						// Targets the candidate by its sprite id and its SpriteType cast to int. A
						// null entry gets the item used with no target.
						m_iMoudlePlay.ItemLogic.UseNormalItem(lItemId, 1, m_ltNeedToResurgencePlayer[0].SpriteId, (int)m_ltNeedToResurgencePlayer[0].SpriteType);
					}
					else
					{
						m_iMoudlePlay.ItemLogic.UseNormalItem(lItemId, 1);
					}
				}
			}
			else
			{
				//任务弹出或者打开全局玩家列表
				m_iMoudlePlay.NpcTaskListLogic.Open(new List<CSprite>(m_ltNeedToResurgencePlayer.ToArray()), CSprite.ESpriteType.PlayerOther);
			}
		}
		#endregion
	}
}
