/*
 * Specialises the monster sprite for a dart car so it reuses the monster creation path, and adds
 * an owner name, owner id, peak level and a bad-state flag. Create fills an aim-display config
 * when dart car data is set and subscribes to current-health changes before the base creation
 * runs. Destroy removes that subscription before the base teardown. The health callback and the
 * body-loaded hook each play an animation on the model component, and the selection and white-name
 * attack checks always return true.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
namespace RENLABEX.Game
{
    /// <summary>
    /// 镖车
    /// </summary>
    public class CDartCarSprite : CMonsterSprite
    {

        private RENLABEX.Data.DartCarData m_dataDartCar;
        /// <summary>
        /// 镖车的配置
        /// </summary>
        public RENLABEX.Data.DartCarData DataDratCar 
        { 
            get
            {
                return m_dataDartCar;
            }
            set
            {
                m_dataDartCar = value;
            }
        }
        public override CSprite.ESpriteType SpriteType
        {
            get 
            {
                return CSprite.ESpriteType.DartCar; 
            }

        }
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        string strOwnerName="";
        public string OwnerName
        {
            get
            {
                return strOwnerName;
            }
            set
            {
                strOwnerName = value;
            }
        }

        private int m_nOwnerId;
        public int OwnerId
        {
            get
            {
                return m_nOwnerId;
            }
            set
            {
                m_nOwnerId = value;
            }
        }

        private int peakLevel;
        public int PeakLevel
        {
            get 
            {
                return peakLevel;
            }
            set 
            {
                peakLevel = value;
            }
        }

        private bool isbad;
        public bool DartIsBad
        {
            get
            {
                return isbad;
            }
            set
            {
                isbad = value;
            }
        }

        public CDartCarSprite(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {

        }
        /// <summary>
        /// 创建镖车 因为概念怪物里的那套东西可以复用 所以这里直接复用了里面东西
        /// </summary>
        /// <param name="nSpriteId"></param>
        public override void Create(int nSpriteId)
        {
            if (DataDratCar != null)
            {
                // Built only when DataDratCar is assigned before Create; otherwise m_aCommonConfig
                // is left untouched by this method.
                m_aCommonConfig = new SpriteCommonConfig();
                m_aCommonConfig.bAimShow = true;
                m_aCommonConfig.aAimConfig = new UIAimConfig();
                m_aCommonConfig.aAimConfig.eType = UIAimConfig.AimType.Monster;
                m_aCommonConfig.aAimConfig.aPara = MonsterData.EType.Normal;
            }

            // Subscribed ahead of base.Create; Destroy removes the same handler, so the property
            // mechanism keeps no reference to this car after teardown.
            MechPropertyFight.AddPropertyFightChangeCB(
                CPropertyFightMechanism.TPropertyType.E_CurrHealth,
                OnHealthChange
                );

            base.Create(nSpriteId);
        }

        public override string GetHeadInfoName()
        {
            // Tests DataMonster, not DataDratCar, to choose between Name and the base head name.
            if (DataMonster != null)
            {
                return Name;
            }
            else
            {
                return base.GetHeadInfoName();
            }
        }

        /// <summary>
        /// 可选择
        /// </summary>
        /// <returns></returns>
        public override bool CanSelect()
        {
            return true;
        }
        public override bool IsAntagonismByOwn(CSprite aAimSprite)
        {
            // Returns false for a null target or when this car's own battle relation is 0.
            // Otherwise the target counts as hostile only when the relations differ and this car's
            // Level is at least escort_invincible_min_lv. Example: with that minimum at 40, a
            // level 39 car with a different relation still returns false.
            if (aAimSprite == null || GetBattleRelation() == 0)
            {
                return false;
            }
            return BattleRelation != aAimSprite.GetBattleRelation()
                && Level >= UnionConfigData.GetData().escort_invincible_min_lv;
        }

        protected override void OnBodyLoaded()
        {
            base.OnBodyLoaded();
            // Runs after the base handling, so a car already marked bad starts in the stand_posun
            // animation.
            if (DartIsBad)
            {
                ModelComponent.AnimatorPlay("stand_posun", false);
            }
            
        }

        private void OnHealthChange(float fold, float fnew)
        {
            // Plays only when health crosses from above 2 to below 2. For example, 5 to 1 plays
            // posun, but 2 to 1 and 3 to 2 do not.
            if (fold > 2f && fnew < 2f)
            {
                ModelComponent.AnimatorPlay("posun", false);
            }
        }

        public override void Destroy()
        {
            // Unsubscribes before base teardown, mirroring the order in Create.
            MechPropertyFight.DelPropertyFightChangeCB(
                CPropertyFightMechanism.TPropertyType.E_CurrHealth,
                OnHealthChange
                );
            base.Destroy();
        }

        /// <summary>
        /// 是否可以被鞭尸 -白名
        /// </summary>
        /// <returns></returns>
        public override bool CanBeAttackWhite()
        {
            return true;
        }

    }


}
