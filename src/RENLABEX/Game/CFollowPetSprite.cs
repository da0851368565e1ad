/*
 * A pet actor that trails a roaming sprite. The constructor looks the pet up in FollowPetData by
 * id and, only when it is found, builds the model, scale and avatar and creates a
 * FollowPetComponent that is added to the master sprite rather than to the pet. Movement is
 * tracked with a flag: UpdatePetMove polls the master's controller to notice that a move has
 * started, and the master's EventMoveEnd clears the flag when a move finishes. Destroy undoes this
 * by removing the move component from the master by type and unsubscribing both event handlers.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
    public class CFollowPetSprite : CActor
    {
        private FollowPetData m_aFollowPetData;
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// The sprite being followed; its SpriteId names the pet model, and it owns the pet's move
        /// component.
        /// </summary>
        private CRoamSprite m_aPetMaster;

        private CLogicFollowPet m_aFollowPetLogic = null;
        private FollowPetComponent m_aMove;
        private SpriteModelComponent m_aModelComponent;
        /// <summary>
        /// Set by UpdatePetMove when the master's controller reports Move, cleared only by a
        /// finished move end, so the start step runs once per move.
        /// </summary>
        private bool bMove = false;

        //------------------------------------------------
        public FollowPetData CFollowPetData
        {
            get { return m_aFollowPetData; }
        }

        //------------------------------------------------
        public CFollowPetSprite(int nDataId, CRoamSprite aSpriteMaster)
        {
            m_iMoudlePlay = CGameMaster.Instance.MoudlePlay;
            m_aFollowPetLogic = m_iMoudlePlay.LogicFollowPet;

            m_aPetMaster = aSpriteMaster;
            // An unknown id leaves m_aFollowPetData null, so no model or move component is built;
            // most members then guard on those being null.
            AData<FollowPetData>.Dict.TryGetValue(nDataId, out m_aFollowPetData);

            if (m_aFollowPetData != null)
            {
                // The model is named after the master, e.g. SpriteId 1005 gives "FollowPet-1005".
                m_aModelComponent = new SpriteModelComponent(this, "FollowPet-" + m_aPetMaster.SpriteId, true, 10, RENLABEX.Engine.ResourceManager.E_ResourceTag.Player);
                m_aModelComponent.Model.ResourcePersistType = RENLABEX.Engine.ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease;

                var avatar = new CAvatar(m_aFollowPetData.GetFollowPetScenePetPath());
                m_aModelComponent.Avatar = avatar;
                ApplyAvatar();

                this.AddComponent(m_aModelComponent);

                m_aMove = new FollowPetComponent(this);
                m_aMove.TickUpdate = true;
                m_aMove.Leans = false;
                m_aMove.Speed = 3.0f;

                // Subscribed before the body finishes loading so that OnModelFinish can place the
                // pet and start "stand" once it is loaded.
                m_aModelComponent.EventBodyLoaded += OnModelFinish;

                //放个大小系数
                if (m_aFollowPetData.arrMod_size != null && m_aFollowPetData.arrMod_size.Length >= 1)
                {
                    // Uniform scale from the first entry, e.g. 1.5 gives (1.5, 1.5, 1.5); a null
                    // or empty array keeps the default.
                    m_aModelComponent.TransScale = Vector3.one * m_aFollowPetData.arrMod_size[0];
                }

                if(m_aPetMaster!=null)
                { 
                    // The move component lives on the master, which is why Destroy removes it from
                    // the master by ComponentType.FollowPetMoveModel.
                    m_aPetMaster.AddComponent(m_aMove);
                }
            }

            // Runs even when the data lookup failed; OnPlayerMoveEnd copes with m_aMove being
            // null.
            if (aSpriteMaster != null && aSpriteMaster.Controller != null)
            {
                // Removing before adding keeps this handler subscribed at most once.
                aSpriteMaster.Controller.EventMoveEnd -= OnPlayerMoveEnd;
                aSpriteMaster.Controller.EventMoveEnd += OnPlayerMoveEnd;
            }
        }

        void OnPlayerMoveStart()
        {
            bMove = true;
        }

        //--------------------------------------------
        void OnPlayerMoveEnd(E_MoveControlType eType, bool bFinish)
        {
            // A move end with bFinish false leaves bMove set and does not notify the move
            // component.
            if (bFinish)
            {
                bMove = false;
                if (m_aMove != null)
                {
                    m_aMove.OnPlayerMoveEnd();
                }
            }
        }

        //--------------------------------------------
        void OnModelFinish()
        {
            // Skipped while the master has no model component, so the pet is neither placed nor
            // animated in that case.
            if (m_aPetMaster != null && m_aPetMaster.ModelComponent != null)
            {
                RefreshPetOffsetPos();
                m_aModelComponent.AnimatorPlay("stand");
            }
        }

        public void RefreshPetOffsetPos()
        {
            if (m_aMove != null)
            {
                m_aMove.SetOffsetPos();
            }
        }
        //--------------------------------------------

        public void UpdatePetMove(float fDeltaTime,int _UpdateType)
        {
            // The start of a move is found by polling, because only the end event is subscribed;
            // the !bMove check stops this from firing every frame.
            if (!bMove && m_aPetMaster != null && m_aPetMaster.Controller != null && m_aPetMaster.Controller.Move)
            {
                OnPlayerMoveStart();
            }

            Update(fDeltaTime, _UpdateType);

            //修正角色处于可移动状态  但是不会播放移动动作 而少一截移动距离的问题.
            if (m_aModelComponent != null && m_aModelComponent.Animator != null)
            {
                m_aModelComponent.Animator.Update(fDeltaTime);
            }
        }

        //---------------------------------------
        public void PlayEffect(int nEffectId,Vector3 v3Angle = default(Vector3))
        {
            if (m_aModelComponent == null)
            {
                return;
            }

            SourceData _Data = null;
            // Ids missing from SourceData are ignored and no effect is added.
            if (AData<SourceData>.Dict.TryGetValue(nEffectId, out _Data))
            {
                if (_Data != null)
                {
                    m_aModelComponent.AddArtEffect(_Data.SourcePath, 0,v3Angle, false);
                }
            }
        }

        public void ApplyAvatar()
        {
            m_aModelComponent.ApplyAvatar();
        }

        //-------------------------------------
        public override void Destroy()
        {
            // Teardown mirrors the constructor: take the move component off the master, detach and
            // destroy the model, then drop the move-end subscription.
            if(m_aPetMaster != null)
            {
                m_aPetMaster.RemoveComponet(ComponentType.FollowPetMoveModel);
            }

            if(null != m_aModelComponent)
            {
                m_aModelComponent.EventBodyLoaded -= OnModelFinish;
                m_aModelComponent.Destroy();
            }

            if (m_aPetMaster != null && m_aPetMaster.Controller != null)
            {
               m_aPetMaster.Controller.EventMoveEnd -= OnPlayerMoveEnd;
            }
        }

        //---------------------------------------
        private TAttachmentType GetAttachByPos(int nPos, CPlayerSpriteBase aPlayer)
        {
            return TAttachmentType.HUD;
        }

        public CRoamSprite MasterSprite
        {
            get { return m_aPetMaster; }
        }


        /// <summary>
        /// Falls back to Vector3.zero when there is no model, as with an unknown pet id.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                if (null != m_aModelComponent)
                {
                    return m_aModelComponent.Position;
                }
                return Vector3.zero;
            }
            private set
            {
                if (null != m_aModelComponent)
                {
                    m_aModelComponent.Position = value;
                }
            }
        }

        public Vector3 EularAngle
        {
            get
            {
                if (null != m_aModelComponent)
                {
                    return m_aModelComponent.EularAngle;
                }
                return Vector3.zero;
            }
            private set
            {
                if (null != m_aModelComponent)
                {
                    m_aModelComponent.EularAngle = value;
                }
            }
        }
    }
}
