/*
 * Another player whose only difference from COtherPlayerSprite is reporting PlayerRobot, which
 * makes the inherited revive check skip it.
 */
using UnityEngine;

using RENLABEX;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Data;

using LiteExtra;
using LiteNet;


namespace RENLABEX.Game
{
	public class CRobotPlayerSprite : COtherPlayerSprite
	{
		public CRobotPlayerSprite(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
		{
		}

		public override CSprite.ESpriteType SpriteType
		{
			get { return CSprite.ESpriteType.PlayerRobot; }
		}
	}
}
