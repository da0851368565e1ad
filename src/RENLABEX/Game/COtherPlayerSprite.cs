/*
 * Represents another player in the world and tracks whether the local player can revive them with
 * an item. Each Update runs CheckUseResurgenceItem. While this player is dead and the local player
 * is alive and standing still, it compares the horizontal distance to the local controller and
 * adds or removes this sprite in the local player's revive list through AddNeedResurgencePlayer
 * and DelNeedResurgencePlayer. m_bIsCollisonSelf records membership so each entry and exit is
 * reported once, and Destroy removes a listed sprite before base cleanup.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Ui;
using LiteExtra;
using LiteNet;
using UnityEngine;

namespace RENLABEX.Game
{
	public class COtherPlayerSprite : CPlayerSpriteBase
	{
		public int mGSValue;
		private SpriteCommonConfig m_aCommonConfig;
		/// <summary>
		/// True while this sprite is in the local player's revive list. AddNeedResurgencePlayer
		/// does not check for duplicates, so this flag is what keeps the sprite in the list at most
		/// once.
		/// </summary>
		private bool m_bIsCollisonSelf = false;

		public override CSprite.ESpriteType SpriteType
		{
			get	{return CSprite.ESpriteType.PlayerOther;}
		}

		public COtherPlayerSprite(CMoudlePlay iMoudlePlay)
			: base(iMoudlePlay)
		{
		}

		public override void SetRoleBase(RENLABEX.Data.RoleBase aRoleBase)
		{
			m_datRoleBase = aRoleBase;
		}
		
		public override void Create(int nSpriteId)
		{
			base.Create(nSpriteId);

			// The config exists only after Create, so GetCommonConfig returns null before it.
			m_aCommonConfig = new SpriteCommonConfig();
			m_aCommonConfig.bAimShow = true;
			m_aCommonConfig.aAimConfig = new UIAimConfig();
			m_aCommonConfig.aAimConfig.eType = UIAimConfig.AimType.Player;
		}

		public override SpriteCommonConfig GetCommonConfig()
		{
			return m_aCommonConfig;
		}
		
		public override void Destroy()
		{
			// Leaving the list here keeps the local player from holding a destroyed sprite.
			if(m_bIsCollisonSelf)
			{
				LeaveCollision();
				m_bIsCollisonSelf = false;
			}
			base.Destroy();
		}
		
		public override bool CanSelect()
		{
			return true;
		}

		public override PublicConst.E_Layer SpriteLayer
		{
			get
			{
				return PublicConst.E_Layer.Layer_Player;
			}
		}

		protected override ShadowManager.E_ShdowType ShadowType()
		{
			if (PerformanceDeviceManager.GetInstance().AccuracyData.ShadowAnother == E_ShadowType.Slice)
			{
				return ShadowManager.E_ShdowType.Low;
			}
			else if (PerformanceDeviceManager.GetInstance().AccuracyData.ShadowAnother == E_ShadowType.RealTime)
			{
				return ShadowManager.E_ShdowType.Height;
			}
			else
			{
				return ShadowManager.E_ShdowType.None;
			}
		}

		public override void Update(float fDeltaTime, int _UpdateType)
		{
			base.Update(fDeltaTime, _UpdateType);
			CheckUseResurgenceItem();
		}

		private bool CheckUseResurgenceItem()
		{
			if (m_iMoudlePlay == null || m_iMoudlePlay.World == null || m_iMoudlePlay.World.Self == null)
				return false;

			// CRobotPlayerSprite overrides SpriteType to PlayerRobot, so robots are never added.
			// Players hostile to the local player are excluded the same way, and nothing is
			// tracked while the module's ladder logic reports IsInLadder.
			if (CSprite.ESpriteType.PlayerRobot == SpriteType)
				return false;

			if (IsAntagonismByOwn(CGameMaster.Instance.MoudlePlay.World.Self))
				return false;

			if (m_iMoudlePlay.LogicLadder != null && m_iMoudlePlay.LogicLadder.IsInLadder)
				return false;

			// Tracking runs only while this player is dead, the local player is alive and its
			// controller reports no movement. If any of these fails while listed, the else branch
			// below removes the sprite.
			if (MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Dead
				&& m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead
				&& m_iMoudlePlay.World.SelfController != null && !m_iMoudlePlay.World.SelfController.Move)
			{
				// Changes are edge-triggered: the list is touched only when the in-range state
				// flips.
				if (m_bIsCollisonSelf)
				{
					if (!IsCollisioned())
					{
						LeaveCollision();
						m_bIsCollisonSelf = false;
					}
				}
				else
				{
					if (IsCollisioned())
					{
						m_bIsCollisonSelf = true;
						EnterCollision();
					}
				}
			}
			else if (m_bIsCollisonSelf)
			{
				LeaveCollision();
				m_bIsCollisonSelf = false;
			}
			// Every path returns false, so callers get the list update only as a side effect.
			return false;
		}

		public virtual float GetCollisionSize()
		{
			return 4f;
		}

		public bool IsCollisioned()
		{
			if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.SelfController != null)
			{
				Vector3 v3Self = m_iMoudlePlay.World.SelfController.Position;
				Vector3 v3 = Position;
				// Heights are zeroed so only ground distance counts. Self at (0,10,0) and this
				// sprite at (3,0,0) give 3, which is within the default 4 despite the height gap.
				v3Self.y = 0f;
				v3.y = 0f;
				if (Mathf.Abs(Vector3.Distance(v3Self, v3)) <= GetCollisionSize())
				{
					return true;
				}
			}

			return false;
		}

		private void LeaveCollision()
		{
			if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
			{
				m_iMoudlePlay.World.Self.DelNeedResurgencePlayer(this);
			}
		}

		private void EnterCollision()
		{
			if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
			{
				m_iMoudlePlay.World.Self.AddNeedResurgencePlayer(this);
			}
		}
	}
}
