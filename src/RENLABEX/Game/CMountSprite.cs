/*
 * A world mount actor built from MountBaseData config. The constructor looks up the config by data
 * id, sizes the seat array and attaches model, movement and appear components. AddPassenger and
 * RemovePassenger keep a seat count in step with the seat array, and once no rider remains they
 * ask the mount logic to remove the mount by its id. Each Update feeds the driver's animator from
 * the move component. For multi-seat mounts, Update also raises the static enter and leave events
 * as the local player crosses the boarding range.
 */
using RENLABEX.Engine;
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
	/// <summary>
	/// A rideable mount in the world, with a passenger seat array in which index 0 is the driver.
	/// </summary>
	public class CMountSprite : CActor
	{
		/// <summary>
		/// Stays null when the data id is not in config; then the constructor builds no seats or
		/// components, and the getters below fall back to -1, null or zero.
		/// </summary>
		private MountBaseData m_aHourseData;
		private CMoudlePlay m_iMoudlePlay;
		private CLogicMount m_aMountLogic;
		/// <summary>
		/// Passed back to the mount logic's RemoveHourse when the last rider leaves.
		/// </summary>
		private int m_nHourseId;

		private MountMoveComponent m_aMove;
		private SpriteModelComponent m_aModelComponent;

		public float Speed
		{
			set { m_aMove.Speed = value; }
		}

		//角色IDS
		private int[] m_arrPassengers;
		/// <summary>
		/// Cached driver sprite; AddPassenger and RemovePassenger reset it so the next DriverSprite
		/// read looks it up again.
		/// </summary>
		private CRoamSprite m_aDirver;
		public int HourseType
		{
			get
			{
				if (m_aHourseData != null)
				{
					return m_aHourseData.mountType;
				}

				return -1;
			}
		}

		public string HorseAniPerfix
		{
			get
			{
				if (m_aHourseData != null)
				{
					return m_aHourseData.strAniPerfix;
				}

				return null;
			}
		}

		public MountBaseData MountData
		{
			get { return m_aHourseData; }
		}

		public CMountSprite(CLogicMount aMount, CMoudlePlay aMoudlePlay, int nDataId, int nHourseId)
		{
			m_iMoudlePlay = aMoudlePlay;
			m_aMountLogic = aMount;
			m_nHourseId = nHourseId;

			// TryGetValue leaves the field null on a missing id, which skips the whole setup block
			// below.
			AData<MountBaseData>.Dict.TryGetValue(nDataId, out m_aHourseData);

			if (m_aHourseData != null)
			{
				int nCarryAmount = m_aHourseData.carry_amount;
				// At least one seat is always allocated, even when config gives zero or a negative
				// count.
				if (nCarryAmount <= 0)
					nCarryAmount = 1;

				m_arrPassengers = new int[nCarryAmount];

				//创建模型数据
				m_aModelComponent = new SpriteModelComponent(this, "hourse-" + nDataId, true, 10, ResourceManager.E_ResourceTag.Player, ResourceManager.E_LoadPRI.Default, true);
				m_aModelComponent.Model.ResourcePersistType = ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease;
				CAvatar aAvatar = null;
				// Only the Best graphics tier loads the high-detail model; every other tier uses
				// the normal one.
				if(PerformanceDeviceManager.GetInstance().GetGraphicType()== E_GraphicsType.Best)
				{
					aAvatar = new CAvatar(m_aHourseData.modHigh);
				}
				else
				{
					aAvatar = new CAvatar(m_aHourseData.mod);
				}
				m_aModelComponent.Avatar = aAvatar;
				AddComponent(m_aModelComponent);

				//创建移动组件
				MountMoveComponent aMove = new MountMoveComponent(this);
				m_aMove = aMove;
				aMove.Leans = true;
				// Config speeds are stored times 100, so 650 becomes 6.5.
				aMove.StandardSpeed = m_aHourseData.standard_speed / 100.0f;
				// Fixed turn rate: 80/10 gives 8.
				aMove.RotSpeed = 80 / 10.0f;
				AddComponent(aMove);

				//创建坐骑出现组件
				MountAppearComponent aAppear = new MountAppearComponent(this);
				aAppear.TickUpdate = false;
				AddComponent(aAppear);
			}
		}
		/// <summary>
		/// 更改模型
		/// </summary>
		public void ApplyAvatar()
		{
			m_aModelComponent.ApplyAvatar();
		}

		public override void Destroy()
		{
			if (m_aModelComponent != null)
				m_aModelComponent.Destroy();

			// Leaving range is raised on destroy so any boarding prompt shown for this mount is
			// closed.
			if (m_bInCollision)
			{
				m_bInCollision = false;
				LeaveCollision();
			}
		}

		/// <summary>
		/// 根据位置获取Attach类型
		/// </summary>
		public TAttachmentType GetAttachByPos(int nPos, CPlayerSpriteBase aPlayer)
		{
			if (m_aHourseData != null)
			{
				// A position beyond the seat count is only logged; the mapping below still returns
				// a type.
				if (CarryAmount < nPos)
				{
					LiteCommon.BLog.E("This Mount Does Not Have Enough Seats!!! Mount ID: " + m_aHourseData.iId + "  Pos: " + nPos);
				}
			}

			// Positions are 1-based: 1 is the driver and 2 to 5 are passengers one to four. Any
			// other value, including 0, falls back to the driver attachment.
			switch (nPos)
			{
				case 1:
					return TAttachmentType.Driver_Man;

				case 2:
					return TAttachmentType.Passenger_One;

				case 3:
					return TAttachmentType.Passenger_Two;

				case 4:
					return TAttachmentType.Passenger_Three;

				case 5:
					return TAttachmentType.Passenger_Four;

				default:
					return TAttachmentType.Driver_Man;

			}
		}

		/// <summary>
		/// 乘客ID
		/// </summary>
		public int[] ArrPassengers
		{
			get { return m_arrPassengers; }
		}

		/// <summary>
		/// 司机ID
		/// </summary>
		public int DirverId
		{
			get
			{
				// Seat 0 holds the driver, and 0 means the seat is empty or there are no seats.
				if (m_arrPassengers != null && m_arrPassengers.Length > 0)
					return m_arrPassengers[0];

				return 0;
			}
		}

		/// <summary>
		/// 司机角色
		/// </summary>
		public CRoamSprite DriverSprite
		{
			get
			{
				// Cached on first lookup and cleared whenever the seats change.
				if (m_aDirver == null)
				{
					m_aDirver = m_iMoudlePlay.World.GetSprite(DirverId) as CRoamSprite;
				}

				return m_aDirver;
			}
		}

		/// <summary>
		/// 设置位置和角度
		/// </summary>
		public void SetPosAndAngle(Vector3 v3Pos, Vector3 v3Angle)
		{
			Position = v3Pos;
			EularAngle = v3Angle;
		}
		static public bool bIsPassengerChange = false;
		/// <summary>
		/// 加入乘客
		/// </summary>
		public bool AddPassenger(int nPassenger, int nPos)
		{
			// Checked before the seat changes, so the flag marks changes to a mount the local role
			// is driving. This class only ever sets it to true.
			if (DirverId == m_aMountLogic.MoudlePlay.RoleInfo.RoleId)
			{
				bIsPassengerChange = true;
			}

			// Converts the 1-based position to an array index. The count grows only when the seat
			// was empty, so replacing an occupant keeps it unchanged. Example: position 3 on a
			// two-seat mount becomes index 2, which is out of range, so the call returns false.
			-- nPos;
			if (nPos >= 0 && nPos < m_arrPassengers.Length)
			{
				if (m_arrPassengers[nPos] == 0)
					++m_nPassengerCount;

				m_arrPassengers[nPos] = nPassenger;
				m_aDirver = null;

				return true;
			}

			return false;
		}

		/// <summary>
		/// 去除乘客
		/// </summary>
		public void RemovePassenger(int nPassenger)
		{
			if (nPassenger == 0)
				return;

			if (DirverId == m_aMountLogic.MoudlePlay.RoleInfo.RoleId)
			{
				bIsPassengerChange = true;
			}

			// Clears every seat holding this id and decrements the count once per match.
			for (int i = 0; i < m_arrPassengers.Length; ++i)
			{
				if (m_arrPassengers[i] == nPassenger)
				{
					m_arrPassengers[i] = 0;
					--m_nPassengerCount;
					m_aDirver = null;
				}
			}

			// A count of zero removes the mount. Otherwise the scan below still removes it when no
			// seat holds a positive id, so removal follows the array even if the count disagrees.
			if (m_nPassengerCount == 0)
			{
				//移除坐骑
				m_aMountLogic.RemoveHourse(m_nHourseId);
				return;
			}
			else
			{
				for (int i = 0; i < m_arrPassengers.Length; ++i)
				{
					if (m_arrPassengers[i] > 0)
						return;
				}
			}

			m_aMountLogic.RemoveHourse(m_nHourseId);
		}

		private int m_nPassengerCount;
		private bool m_bInCollision;

		private bool PassengerFull
		{
			get
			{
				if (m_aHourseData == null)
					return true;

				// A mount without config counts as full.
				return m_nPassengerCount >= m_aHourseData.carry_amount;
			}
		}

		public override void Update(float fDeltaTime, int _UpdateType = 0)
		{
			base.Update(fDeltaTime, _UpdateType);

			// DriverSprite uses its cache, so these repeated reads cost one world lookup at most
			// until the seats change.
			if (DriverSprite != null && m_aMove != null && DriverSprite.ModelComponent != null)
			{
				DriverSprite.ModelComponent.AnimatorSetFloat("CarSpeed", m_aMove.SpeedUse);
				DriverSprite.ModelComponent.AnimatorSetBool("RotLeft", m_aMove.RotLeft);
				DriverSprite.ModelComponent.AnimatorSetBool("RotRight", m_aMove.RotRight);

				float fSpeed = 1.0f;
				if (m_aMove.SpeedUse > 0.0f)
				{
					// Animation speed follows movement speed against the standard, so moving at
					// twice the standard plays at 2; standing still keeps 1.
					fSpeed = m_aMove.SpeedUse / m_aMove.StandardSpeed;
				}
				if (DriverSprite.ModelComponent.CurAnimationSpeed != null)
				{
					DriverSprite.ModelComponent.CurAnimationSpeed.Speed = fSpeed;
				}
			}

			if (!IsMultiMount) return;

			// Only multi-seat mounts offer boarding. The prompt is suppressed while the player
			// rides this mount or another multi-seat mount, and enter and leave fire only on state
			// changes.
			CPlayerSelfSprite Self = m_iMoudlePlay.World.Self as CPlayerSelfSprite;
			if (Self != null)
			{
				// True means the boarding prompt may show. It is cleared when the player already
				// sits on this mount or rides a multi-seat mount.
				bool bOtherMountSprite = true;
				if (!SelfIn)
				{
					if (Self.Controller != null)
					{
						CPlayerController aPlayerController = Self.Controller as CPlayerController;
						if (aPlayerController != null && aPlayerController.VehicleActor != null)
						{
							// A vehicle that is not a mount sprite also blocks the prompt. Riding
							// a single-seat mount does not.
							CMountSprite aMountSprite = aPlayerController.VehicleActor as CMountSprite;
							if (aMountSprite != null)
							{
								if (aMountSprite.IsMultiMount)
								{
									bOtherMountSprite = false;
								}
							}
							else
							{
								bOtherMountSprite = false;
							}
						}
					}
				}
				else
				{
					bOtherMountSprite = false;
				}
				// IsMultiMount above already ensures config is present, since CarryAmount is -1
				// without it.
				if (Vector3.Distance(Position, Self.Position) <= m_aHourseData.multiplayer_driving_range && bOtherMountSprite)
				{
					if (!m_bInCollision)
					{
						m_bInCollision = true;
						EnterCollision();
					}
				}
				else
				{
					if (m_bInCollision)
					{
						m_bInCollision = false;
						LeaveCollision();
					}
				}
			}
		}

		public bool SelfIn
		{
			get
			{
				if (m_arrPassengers != null)
				{
					for (int i = 0; i < m_arrPassengers.Length; i++)
					{
						// Empty seats hold 0, so only a real sprite id matches the local player.
						if (m_arrPassengers[i] == m_iMoudlePlay.World.Self.SpriteId)
						{
							return true;
						}
					}
				}

				return false;
			}


		}
		public Vector3 Position
		{
			get
			{
				if (m_aModelComponent != null)
				{
					return m_aModelComponent.Position;
				}
				return Vector3.zero;
			}

			set
			{
				if (m_aModelComponent != null)
				{
					m_aModelComponent.Position = value;
				}
			}
		}

		public Vector3 EularAngle
		{
			get
			{
				if (m_aModelComponent != null)
				{
					return m_aModelComponent.EularAngle;
				}
				return Vector3.zero;
			}

			set
			{
				if (m_aModelComponent != null)
				{
					m_aModelComponent.EularAngle = value;
				}
			}
		}

		public int CarryAmount
		{
			get
			{
				if (m_aHourseData != null)
				{
					return m_aHourseData.carry_amount;
				}

				// -1 marks missing config, which keeps IsMultiMount false.
				return -1;
			}
		}

		public bool IsMultiMount
		{
			get
			{
				return CarryAmount > 1 ;
			}
		}

		public delegate void DelegateEnterCollision(CMountSprite mountSprite);
		public delegate void DelegateLeaveCollision(CMountSprite mountSprite);

		/// <summary>
		/// Static and shared by all mounts; subscribers receive the mount that raised the event.
		/// </summary>
		public static DelegateEnterCollision EventEnterCollison = null;
		public static DelegateLeaveCollision EventLeaveCollison = null;

		/// <summary>
		/// Boarding is offered only while free seats remain.
		/// </summary>
		private bool IsHaveUsePower()
		{
			// Compares against the raw config count, not the seat array length, which the
			// constructor raises to at least 1.
			if (m_nPassengerCount >= CarryAmount)
			{
				return false;
			}

			return true;
		}

		private void EnterCollision()
		{
			if (IsHaveUsePower())
			{
				if (EventEnterCollison != null)
				{
					EventEnterCollison(this);
				}
			}
		}

		private void LeaveCollision()
		{
			if (EventLeaveCollison != null)
			{
				EventLeaveCollison(this);
			}
		}

		public void SendCGetOnMountSpriteMsg()
		{
			// Sends the driver's id to the mount logic, which issues the ride request.
			m_aMountLogic.SendRideOrNoMountMsg(DirverId);
		}
	}
}
