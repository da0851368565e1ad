/*
 * Drives a pet model that follows its master sprite. The constructor loads the pet's data, builds
 * the model and avatar, and attaches a PetComponent to the master, which handles following. It
 * also listens for the master's move-end event. While the master stands still, UpdatePetMove adds
 * up idle time and fires idle animation triggers chosen by the pet config, and a move by the
 * master resets that timer. Destroy detaches the component and the event handlers that the
 * constructor added.
 */
using UnityEngine;
using static RENLABEX.Engine.ResourceManager;

namespace RENLABEX.Game
{
    public class CPetSprite : CActor
    {
        RENLABEX.Data.PetInfoData m_aPetData;
        public RENLABEX.Data.PetInfoData PetData { get { return m_aPetData; } }

        CMoudlePlay m_iMoudlePlay;
        CLogicPet m_aPetLogic;

        CRoamSprite m_aPetMaster;

        PetComponent m_aMove;

        SpriteModelComponent m_aModelComponent;

        /// <summary>
        /// True while the master is moving; it is set in UpdatePetMove and cleared only by a
        /// finished move-end event.
        /// </summary>
        bool bMove = false;

        /// <summary>
        /// Idle time since the last move, effect or idle animation, fed to the pet config to pick
        /// an idle trigger.
        /// </summary>
        float fPlayIdleAnimatorTimer = 0f;

        /// <summary>
        /// If no pet data exists for the id, no model or movement component is created. The
        /// move-end handler is still hooked to the master's controller.
        /// </summary>
        public CPetSprite(int nDataId, CRoamSprite aSpriteMaster)
        {
            m_iMoudlePlay = CGameMaster.Instance.MoudlePlay;
            m_aPetLogic = m_iMoudlePlay.PetLogic;
            m_aPetMaster = aSpriteMaster;
			LiteExtra.AData<RENLABEX.Data.PetInfoData>.Dict.TryGetValue(nDataId, out m_aPetData);
            
            if (m_aPetData!=null)
            {
                m_aModelComponent = new SpriteModelComponent(this, "Pet-" + nDataId, true, 10, E_ResourceTag.Player);
				m_aModelComponent.Model.ResourcePersistType = RENLABEX.Engine.ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease;
                CAvatar petAvatar = new CAvatar(m_aPetData.GetPetScenePetPath());
                m_aModelComponent.Avatar= petAvatar;
                ApplyAvatar();

                AddComponent(m_aModelComponent);

                // The movement component is added to the master sprite rather than to the pet
                // itself, and Destroy removes it by its PetMoveModel type.
                PetComponent petc = new PetComponent(this);
                petc.TickUpdate = true;
                petc.Leans = false;
                petc.Speed = 3.0f;
                m_aMove = petc;

                m_aModelComponent.EventBodyLoaded += OnModelFinish;

                if (m_aPetMaster != null)
                {
                    m_aPetMaster.AddComponent(petc);
                }
            }

            if (aSpriteMaster != null && aSpriteMaster.Controller != null)
            {
                // Removing before adding keeps the handler from being registered twice.
                aSpriteMaster.Controller.EventMoveEnd -= OnPlayerMoveEnd;
                aSpriteMaster.Controller.EventMoveEnd += OnPlayerMoveEnd;
            }
        }

        void OnPlayerMoveStart()
        {
            fPlayIdleAnimatorTimer = 0f;
            bMove = true;
        }

        /// <summary>
        /// Only a finished move ends the moving state and lets the follow component react; an
        /// interrupted move leaves the pet in moving mode.
        /// </summary>
        void OnPlayerMoveEnd(E_MoveControlType eType, bool bFinish)
        {
            if (bFinish)
            {
                bMove = false;
                if (m_aMove != null)
                    m_aMove.OnPlayerMoveEnd();

                fPlayIdleAnimatorTimer = 0f;
            }
        }

        /// <summary>
        /// Runs once the body has loaded: it places the pet at its offset and starts the stand
        /// animation, but only when the master and its model exist.
        /// </summary>
        void OnModelFinish()
        {
            if (m_aPetMaster != null && m_aPetMaster.ModelComponent != null)
            {
                RefreshPetOffsetPos();
                // 播放站立动画
                m_aModelComponent.AnimatorPlay("stand", false);
                fPlayIdleAnimatorTimer = 0f;
            }
        }

        /// <summary>
        /// 刷新位置
        /// </summary>
        public void RefreshPetOffsetPos()
        {
            if (m_aMove != null)
                m_aMove.SetOffsetPos();
        }

        /// <summary>
        /// 更新宠物移动
        /// </summary>
        public void UpdatePetMove(float fDeltaTime, int _UpdateType)
        {
            // Moving state starts by polling the master's controller here, because only the end of
            // a move arrives as an event.
            if (!bMove)
            {
                if (m_aPetMaster != null && m_aPetMaster.Controller != null && m_aPetMaster.Controller.Move)
                {
                    OnPlayerMoveStart();
                }
                else
                {
                    fPlayIdleAnimatorTimer += fDeltaTime;

                    // The config maps elapsed idle time to an effect index, where -1 means none
                    // yet. Index 0 and 1 fire the two stand triggers; any other index only resets
                    // the timer.
                    int EffectIndex = RENLABEX.Data.PetConfigData.Get().PlayEffectIndex(fPlayIdleAnimatorTimer);
                    if (EffectIndex != -1 && m_aModelComponent != null)
                    {
                        switch (EffectIndex)
                        {
                            case 0:
                                m_aModelComponent.AnimatorSetTrigger("Stand01");
                                break;
                            case 1:
                                m_aModelComponent.AnimatorSetTrigger("Stand02");
                                break;
                        }

                        fPlayIdleAnimatorTimer = 0f;
                    }
                }
            }

            // The base update runs every frame whether or not an idle animation was chosen.
            base.Update(fDeltaTime, _UpdateType);
        }



        /// <summary>
        /// 播放动作
        /// </summary>
        /// <param name="nEffectId">特效Id</param>
        /// <param name="v3Angle">特效角度</param>
        public void PlayEffect(int nEffectId, Vector3 v3Angle = new Vector3())
        {
            if (m_aModelComponent == null)
                return;

            RENLABEX.Data.SourceData aPetEffect = null;
            LiteExtra.AData<RENLABEX.Data.SourceData>.Dict.TryGetValue(nEffectId, out aPetEffect);

            if (aPetEffect != null)
            {
                m_aModelComponent.AddArtEffect(aPetEffect.SourcePath, 0, v3Angle);
                // Resetting the idle timer keeps an idle animation from firing right after the
                // effect.
                fPlayIdleAnimatorTimer = 0f;
            }
        }

        public void ApplyAvatar()
        {
            m_aModelComponent.ApplyAvatar();
        }

        public CRoamSprite MasterSprite { get { return m_aPetMaster; } }

        public override void Destroy()
        {
            if (m_aPetMaster != null)
            {
                // Removes the follow component that the constructor added to the master.
                m_aPetMaster.RemoveComponet(ComponentType.PetMoveModel);
            }

            if (m_aModelComponent != null)
            {
                m_aModelComponent.EventBodyLoaded -= OnModelFinish;
                m_aModelComponent.Destroy();
            }
            if (m_aPetMaster != null && m_aPetMaster.Controller != null)
            {
                m_aPetMaster.Controller.EventMoveEnd -= OnPlayerMoveEnd;
            }
        }

        TAttachmentType GetAttachByPos(int nPos, CPlayerSpriteBase aPlayer)
        {
            return TAttachmentType.HUD;
        }

        public void UseSkill(int nSkillID)
        {
            if (m_aModelComponent != null)
            {
                // Skill id 0 selects the pet's default scene effect.
                if (nSkillID == 0)
                    nSkillID = PetData.GetPetScenePetEffectID();

                m_aModelComponent.AnimatorPlay("attack", false);

                RENLABEX.Data.SourceData skillData = null;
                if (LiteExtra.AData<RENLABEX.Data.SourceData>.Dict.TryGetValue(nSkillID, out skillData))
                {
                    // The effect is added after the pet's configured delay, measured from the
                    // start of the attack animation; the callback checks again that the model
                    // still exists.
                    TimeCallBack.BeginForNormalCallBack(this, PetData.fPetUseSkillDelayTime, delegate (object obj)
                    {
                        if(m_aModelComponent != null)
                        if (skillData != null)
                                m_aModelComponent.AddArtEffect(skillData.SourcePath, 0, Vector3.zero);
                    }, TimeCallBack.E_Style.E_Style_Once);
                }
            }
        }

        /// <summary>
        /// Returns the zero vector when the pet has no model; the setter does nothing in that case.
        /// </summary>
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
            private set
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
            private set
            {
                if (m_aModelComponent != null)
                {
                    m_aModelComponent.EularAngle = value;
                }
            }
        }
    }
}
