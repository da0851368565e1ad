/*
 * Organ that plays the find-acupoint performance and turns about the vertical axis to face the
 * world camera each frame. Init makes it non-triggerable and caches the camera. When it belongs to
 * the local player's team, Init also plays one random end-of-explore voice effect on the team
 * leader's model, chosen by the leader's sex. OnUpdate looks up the camera again if Init ran
 * before the camera existed.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using System;
using LiteExtra;

namespace RENLABEX.Game
{
	////表演寻穴的物件
	public class COrganSpriteFindAcupoint : COrganSpriteSendMsgFunctionBase
	{
        /// <summary>
        /// Stays null until a world camera is found, in Init or in a later OnUpdate.
        /// </summary>
        private Transform m_transCamera = null;
        public COrganSpriteFindAcupoint(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
        {
			
        }
        protected override void Init()
        {
            base.Init();
            // Set after base.Init so that this value overrides whatever the base sets.
            IsNeedTrigger = false;
            if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.WorldCamera !=null)
            {
                m_transCamera = m_iMoudlePlay.World.WorldCamera.transform;
            }
            // The voice plays only when the organ's owner is the local team, compared by team ID.
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && belong_type == E_Sprite_BelongOrUseType.Team 
                && m_iMoudlePlay.TeamLogic.MyTeamInfo!=null && BelongValue ==m_iMoudlePlay.TeamLogic.MyTeamInfo.nTeamID )
            {
                CPlayerSpriteBase player = m_iMoudlePlay.World.GetSprite(m_iMoudlePlay.TeamLogic.MyTeamInfo.leaderMember.nSpriteID) as CPlayerSpriteBase;
                if (player != null)
                {
                    RENLABEX.Data.RoleBase playerRoleBase = player.DataRoleBase; 
                    if (playerRoleBase != null)
                    {
                        int[] arrayVoice = null;
                        // Any sex other than boy uses the women's voice list.
                        if (player.Sex == E_Sex.E_Sex_Boy)
                        {
                            arrayVoice = playerRoleBase.arryEndExploreVoiceMenSourceID;
                        }
                        else
                        {
                            arrayVoice = playerRoleBase.arryEndExploreVoiceWomenSourceID;
                        }
                        if (arrayVoice != null && arrayVoice.Length >0)
                        {
                            // UnityEngine.Random.Range with ints excludes the maximum, so the
                            // index is in 0..Length-1; a three-entry list gives 0, 1 or 2.
                            int nRandomIndex = UnityEngine.Random.Range(0, arrayVoice.Length);
                            // An ID missing from the SourceData table plays nothing.
                            if (AData<SourceData>.Dict.ContainsKey(arrayVoice[nRandomIndex]))
                            {
                                player.ModelComponent.AddArtEffect(AData<SourceData>.Dict[arrayVoice[nRandomIndex]].SourcePath,0,new Vector3(),false);
                            }
                        }
                    }
                }
            }
        }
        public override void OnUpdate(float fDeltaTime)
        {
            // The angles before LookAt are saved so that only the yaw from LookAt is kept.
            Vector3 tempEldur = EularAngle;
            if (m_transCamera == null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.WorldCamera != null)
            {
                m_transCamera = m_iMoudlePlay.World.WorldCamera.transform;
            }
            if (m_transCamera != null)
            {
                LookAt(m_transCamera.position);
                // Pitch and roll go back to their earlier values, so the organ turns only around y
                // and does not tilt toward a camera above it.
                EularAngle = new Vector3(tempEldur.x, EularAngle.y, tempEldur.z);
            }
        }
	}
}
