/*
 * Builds a monster sprite whose behaviour comes from its MonsterData, which must be assigned
 * before Create for these settings to take effect. Create sets the move speed, starts boss music,
 * and registers status callbacks for birth, stiffness and death. It also builds the aim-UI config
 * and applies the data's state-enter config. Once the body has loaded, the dynamic block collider
 * is switched on every entry to and exit from the Active status. Destroy removes the collider,
 * unregisters every callback added by Create and OnBodyLoaded, and stops boss music that is still
 * playing. Scale, size, shadow, selection and hostility queries are all answered from the same
 * monster data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CMonsterSprite : CRoamSprite
    {
        private MonsterData m_datMonster = null;
        public MonsterData DataMonster { get { return m_datMonster; } set { m_datMonster = value; } }

        public List<int> RandomBuffIdList { get; set; }
        public List<int> RandomSkillIdList { get; set; }

        private int m_nLevel;  //怪物等级
        /// <summary>
        /// Defaults to 0 when no group is passed to the constructor.
        /// </summary>
        private int m_nGroupId;//怪物组id，久塔争霸群怪时使用

        public CMonsterSprite(CMoudlePlay iMoudlePlay, int nGroupId = 0 )
            : base(iMoudlePlay)
        {
            this.RandomBuffIdList = null;
            this.RandomSkillIdList = null;
            m_nGroupId = nGroupId;
        }
        public override CSprite.ESpriteType SpriteType
        {
            get
            {
                return CSprite.ESpriteType.Monster;
            }
        }

        public override string GetHeadInfoName()
        {
            if (DataMonster != null)
            {
                return String.Format("{0}{1}", CTools.GetCarrerNameByType(DataMonster.career), this.Name);
            }
            return base.GetHeadInfoName();
        }
        public virtual string RoleHead 
        {
            get
            {
                if (m_datMonster != null && m_datMonster.icon != null)
                {
                    return m_datMonster.icon;
                }
                return null;
            }
            set { }
        }
        public virtual int Level
        {
            get
            {
                return m_nLevel;
            }
            set
            {
                this.m_nLevel = value;
            }
        }
        public int GroupId
        {
            get
            {
                return m_nGroupId;
            }
        }
        /// <summary>
        /// Set to -1 at construction and again on Destroy.
        /// </summary>
        public int TargetId = -1;//追击目标Id
        /// <summary>
        /// True from the moment Create starts boss music until BackBGM stops it. It lets Destroy
        /// stop the music only when death has not already done so.
        /// </summary>
        private bool m_bSoundPlaying = false;


        /**
        * @brief 创建精灵
        * @param nSpriteId 精灵id
        */
        public override void Create(int nSpriteId)
        {
            base.Create(nSpriteId);
            if(null != m_datMonster)
            {
                // The data stores speed in hundredths, so a standard_speed of 350 becomes 3.5.
                MoveComponent.StandardSpeed = m_datMonster.standard_speed / 100.0f;
            }
            MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Birth, EnterBirthState);
            MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Stiff, OnStartStiff);

            if (DataMonster != null)
            {
                if (!string.IsNullOrEmpty(DataMonster.music_id))
                {
                    // The music is keyed by the monster's iId; BackBGM stops it with that same
                    // key.
                    this.m_iMoudlePlay.World.AudioPlay.PlayBossBGM(DataMonster.iId, DataMonster.music_id);
                    MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnDeadthBackBGM);
                    m_bSoundPlaying = true;
                }
                if (!string.IsNullOrEmpty(DataMonster.voice_death))
                {
                    MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnDeadthVoice);
                }
            }


            if (DataMonster != null)
            {
                // A fresh config is built only when monster data exists; the aim panel is shown
                // and typed by the monster's level category.
                m_aCommonConfig = new SpriteCommonConfig();
                m_aCommonConfig.bAimShow = true;
                m_aCommonConfig.aAimConfig = new UIAimConfig();
                m_aCommonConfig.aAimConfig.eType = UIAimConfig.AimType.Monster;
                m_aCommonConfig.aAimConfig.aPara = DataMonster.eLevel;
            }
            if(DataMonster != null && DataMonster.arrStateEnterConfig != null)
            {
                MechStatus.SetStateEnterConfig(DataMonster.arrStateEnterConfig);
            }
        }

        private void OnDeadthVoice(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, object[] param)
        {
            // The death voice is played by adding it to the model as an art effect.
            if(!string.IsNullOrEmpty(m_datMonster.voice_death))
            {
                ModelComponent.AddArtEffect(m_datMonster.voice_death);
            }
        }
        //怪物死亡 关闭背景音乐
        private void OnDeadthBackBGM(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            // Runs on entering the Dead status and stops the boss music started in Create.
            BackBGM();
        }

        private void BackBGM()
        {
            this.m_iMoudlePlay.World.AudioPlay.StopBossBGM(DataMonster.iId);
            m_bSoundPlaying = false;
        }


        public override void Destroy()
        {
            // A tag above zero is taken to mean a collider was created by RefreshDynamicCollider.
            if(this.m_nColliderTag > 0)
            {
                this.ModelComponent.RemoveDynamicCollider(this.m_nColliderTag);
            }
            TargetId = -1;

            base.Destroy();
            // Unregisters the birth, stiffness and death callbacks from Create, and the two
            // Active-status collider callbacks from OnBodyLoaded.
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Birth, EnterBirthState);
            MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Stiff, OnStartStiff);
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, RefreshDynamicCollider);
            MechStatus.DelFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, RefreshDynamicCollider);
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnDeadthBackBGM);
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnDeadthVoice);
            // Still true only if the monster is destroyed without passing through death, because
            // the death handler already cleared it.
            if (m_bSoundPlaying)
            {
                //怪物销毁或者死亡 
                BackBGM();
            }
        }


        /**
          *  击退效果
          * @param vRepelledArrivePos 目标位置
          * @param nTime 击退时间 这里是毫秒
        */
        public void Repelled(Vector3 vRepelledArrivePos, int nTime)
        {
            // Stops current movement first, then tweens linearly from the current position to the
            // scene-adjusted destination. The time is given in milliseconds and turned into
            // seconds, so 500 gives 0.5.
            Stop();

            ActionSpritePositionFromTo.Begin(this, 
                nTime / 1000.0f,
                Position,
                CEngineTools.GetScenePos(vRepelledArrivePos),
                0.0f, ActionEngine.Method.Linear);

            // Marks the sprite as being in the small-repelled secondary state while the tween
            // runs.
            MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallRepelled);

        }

        private void EnterBirthState(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            ShowBirthEffect();
        }
        private void ShowBirthEffect()
        {
            // Called both on entering Birth and when the body loads, so the effects appear whether
            // the model is ready before or after birth. Outside the Birth status it does nothing.
            if (MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Birth) return;
            if(DataMonster != null && DataMonster.born_effect != null)
            {
                for(int j = 0, jmax = DataMonster.born_effect.Count; j < jmax; ++j)
                {
                    ModelComponent.AddArtEffect(DataMonster.born_effect[j]);
                }
            }
        }

        private void OnStartStiff(CSpriteStatusMechanism.T_SpriteSecondaryStatus eStatus, params object[] arrParam)
        {
            // Any running skill is stopped even when no parameters arrive; in that case no
            // animation plays and no exit timer is set.
            MechSkill.StopSkill();

            if (arrParam == null || arrParam.Length == 0)//如果没和回调参数 取 0
                return;

            // The first parameter must be a boxed float giving the stiffness duration passed to
            // the timer.
            float time = (float)arrParam[0];
            //如果传参数里面传递个 值 就使用服务器传递过来的参数
            bool Out = false;
            // An optional second boxed bool selects an animator trigger (true) or a direct play of
            // the "stiff" state (false, the default).
            if (arrParam.Length > 1)
            {
                Out = (bool)arrParam[1];
            }
            if (Out)
            {
                this.ModelComponent.AnimatorSetTrigger("stiff");                
            }
            else
            {
                this.ModelComponent.AnimatorPlay("stiff");
            }

            // The timer uses a fixed id, so stopping it first makes a new stiffness restart the
            // countdown instead of stacking a second one.
            TimeCallBack.StopWithId((int)TIMER_ID.STIFF_UPDATE);//停止控制
            TimeCallBack.DelegateNormalCallBack callback = delegate(object s)
                    {
                        //如果该硬直状态正在进行中
                        if (this.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Stiff))
                        {
                            this.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Stiff);
                        }
                    };
            // Fires once after the duration and leaves Stiff only if that state is still active,
            // so an earlier exit is not repeated.
            TimeCallBack.BeginForNormalCallBack((int)TIMER_ID.STIFF_UPDATE, time, callback, TimeCallBack.E_Style.E_Style_Once);

        }

        //模型加载完成
        protected override void OnBodyLoaded()
        {
            // After the body loads, the collider is built for the current status right away, with
            // E_None as the old status. It is then rebuilt on every entry to and exit from Active.
            base.OnBodyLoaded();

            RefreshDynamicCollider(CSpriteStatusMechanism.T_SpriteStatus.E_None, this.MechStatus.Status, null);
            MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, RefreshDynamicCollider);
            MechStatus.AddFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, RefreshDynamicCollider);
            ShowBirthEffect();
        }


        protected override Vector3 GetScale()
        {
            if (DataMonster != null)
            {
                // Uniform scale from data; for example, a mod_size of 1.5 gives (1.5, 1.5, 1.5).
                return Vector3.one * DataMonster.mod_size;
            }
            else
            {
                return base.GetScale();
            }
        }

        private int m_nColliderTag;
        protected SpriteCommonConfig m_aCommonConfig;

        private void RefreshDynamicCollider(CSpriteStatusMechanism.T_SpriteStatus eOldStatus, CSpriteStatusMechanism.T_SpriteStatus eCurStatus, object[] arrObj)
        {
            if (DataMonster == null)
            {
                return;
            }
            // The previous collider is always removed first. For statuses other than Active,
            // Birth, Dead and Slumber, no new one is created.
            this.ModelComponent.RemoveDynamicCollider(m_nColliderTag);
            //激活状态使用相应碰撞体
            if (eCurStatus == CSpriteStatusMechanism.T_SpriteStatus.E_Active)
            {
                // Active uses the data's active collider type and parameter on the block layer;
                // Birth, Dead and Slumber share the static type and parameter.
                m_nColliderTag = this.ModelComponent.CreateDynamicCollider(this.DataMonster.nActiveColliderType, PublicConst.E_Layer.Layer_Block, this.DataMonster.fActiveColliderPara);
            }
            //生成中、死亡、睡眠时使用相应碰撞体。
            else if (eCurStatus == CSpriteStatusMechanism.T_SpriteStatus.E_Birth
                || eCurStatus == CSpriteStatusMechanism.T_SpriteStatus.E_Dead
                || eCurStatus == CSpriteStatusMechanism.T_SpriteStatus.E_Slumber)
            {
                m_nColliderTag = this.ModelComponent.CreateDynamicCollider(this.DataMonster.nStaticColliderType, PublicConst.E_Layer.Layer_Block, this.DataMonster.fStaticColliderPara);
            }
        }

        public override SpriteCommonConfig GetCommonConfig()
        {
            return m_aCommonConfig;
        }

        public override bool CanSelect()
        {
            return m_datMonster != null ;
        }

        public override bool IsAntagonismByOwn(CSprite aAimSprite)
        {
            // Not hostile while the battle relation is still neutral (its initial value), or when no monster data is
            // set.
            if (aAimSprite == null || this.GetBattleRelation() == E_BattleRelation.Neutrality)
            {
                return false;
            }
            else
            {
                // Once data exists and the relation is not neutral, the monster is hostile exactly
                // when its own relation differs from the target's.
                return m_datMonster == null ? false : (this.BattleRelation != aAimSprite.GetBattleRelation());
            }
        }

        protected override ShadowManager.E_ShdowType ShadowType()
        {
            // A shadow is shown only when show_shadow is 1. The device's NPC shadow setting then
            // maps Slice to Low, RealTime to Height, and anything else to no shadow.
            if(DataMonster != null && DataMonster.show_shadow == 1)
            {
                if(RENLABEX.Engine.PerformanceDeviceManager.GetInstance().AccuracyData.ShadowNpc == E_ShadowType.Slice)
                {
                    return ShadowManager.E_ShdowType.Low;
                }
                else if (RENLABEX.Engine.PerformanceDeviceManager.GetInstance().AccuracyData.ShadowNpc == E_ShadowType.RealTime)
                {
                    return ShadowManager.E_ShdowType.Height;
                }
                else
                {
                    return ShadowManager.E_ShdowType.None;
                }
                
            }
            else
            {
                return ShadowManager.E_ShdowType.None;
            }
        }

        public override CSprite.SkillRelatedType SelfRelated()
        {
            // Only Boss-level monsters report SelfCreate; every other monster, or a missing data
            // record, gives None.
            if (DataMonster != null && DataMonster.eLevel == MonsterData.EType.Boss)
            {
                return CSprite.SkillRelatedType.SelfCreate;
            }
            return CSprite.SkillRelatedType.None;
        }

        public override float Size()
        {
            if (DataMonster != null)
            {
                return DataMonster.size;
            }
            return base.Size();
        }

        public override bool CanBeAttackWhite()
        {
            // True only when monster data exists and beattack_white equals 1.
            return DataMonster != null && DataMonster.beattack_white == 1;
        }
    }


}
