/*
 * A skill-spawned sprite that, while alive and in E_SameWithMaster mode, copies its target
 * sprite's position and rotation on every update. When AttachmentType is set, it copies those of
 * an attachment point on the target's model instead. Setting TargetID or CreaterId looks the
 * sprite up in the world at that moment, so each id should be set once that sprite exists. Battle
 * relation and self-relation come from the creator, and it uses no shadow.
 */
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Game
{
    //技能精灵基类
    public class CSkillSprite : CRoamSprite
    {
        int m_nTargetID = 0;
        public int TargetID
        {
            set
            {
                m_nTargetID = value;
                // Clearing the cached attachment makes Update look it up again on the new target.
                m_trsAttach = null;
                if ( m_iMoudlePlay != null )
                {
                    // The lookup happens only at set time. If it yields null, the skill sprite
                    // does not follow anything until TargetID is set again.
                    m_aTargetSprite = m_iMoudlePlay.World.GetSprite(m_nTargetID);
                }
            }

            get
            {
                return m_nTargetID;
            }
        }

        int m_nCreaterId = 0;
        public int CreaterId
        {
            set
            {
                m_nCreaterId = value;
                if ( m_iMoudlePlay != null )
                {
                    m_aCreater = m_iMoudlePlay.World.GetSprite(m_nCreaterId);
                }
            }

            get
            {
                return m_nCreaterId;
            }
        }

        CSprite m_aTargetSprite = null;
        CSprite m_aCreater = null;
        /// <summary>
        /// Attachment transform taken from the target's model. Update fills it lazily, and the
        /// TargetID setter resets it.
        /// </summary>
        Transform m_trsAttach;

        ESkillSpriteMoveType m_eMoveType = ESkillSpriteMoveType.E_SameWithMaster;
        public ESkillSpriteMoveType MoveType
        {
            set { m_eMoveType = value; }
            get { return m_eMoveType; }
        }

        public CSprite Creater
        {
            get { return m_aCreater; }
        }

        public override CSprite.ESpriteType SpriteType//精灵类型
        {
            get { return CSprite.ESpriteType.SkillSprite; }
        }

        public CSkillSprite(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {
            m_bIgnoreSkillForceStop = true;
        }

        public override void Update(float fDeltaTime, int _UpdateType)
        {
            base.Update(fDeltaTime, _UpdateType);
            if (MechStatus != null && MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
            {
                if (MoveType == ESkillSpriteMoveType.E_SameWithMaster)
                {
                    if (m_aTargetSprite != null)
                    {
                        Vector3 vPos = m_aTargetSprite.Position;
                        Quaternion quaRotate = m_aTargetSprite.TransRotation;

                        // With an attachment type, the attachment transform overrides the target's
                        // own position and rotation. If the attachment is not found, the target's
                        // transform is used and the lookup is retried on the next update.
                        if (AttachmentType != TAttachmentType.None)
                        {
                            if (m_trsAttach == null)
                            {
                                if (m_aTargetSprite.ModelComponent != null)
                                {
                                    m_trsAttach = m_aTargetSprite.ModelComponent.GetAttachment(AttachmentType);
                                }
                            }

                            if (m_trsAttach != null)
                            {
                                vPos = m_trsAttach.position;
                                quaRotate = m_trsAttach.rotation;
                            }
                        }

                        Position = vPos;
                        TransRotation = quaRotate;
                    }
                }
            }
        }

        public override void Destroy()
        {
            m_aTargetSprite = null;
            base.Destroy();
        }

        public TAttachmentType AttachmentType
        {
            get;
            set;
        }
        public override SkillRelatedType SelfRelated()
        {
            // Counts as self-related only when the local player created this sprite, compared by
            // sprite id with CreaterId.
            if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.SpriteId == CreaterId)
            {
                return SkillRelatedType.SelfRelated;
            }

            return SkillRelatedType.None;
        }

        public override E_BattleRelation GetBattleRelation()
        {
            // Without a creator, the sprite's own BattleRelation is used; otherwise it takes on
            // the creator's relation.
            if (Creater == null)
                return BattleRelation;
            
            return Creater.GetBattleRelation();
        }

        protected override ShadowManager.E_ShdowType ShadowType()
        {
            return ShadowManager.E_ShdowType.None;
        }
    }

    
}
