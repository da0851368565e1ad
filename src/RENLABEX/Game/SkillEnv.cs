/*
 * Resolves the named variables of skill expressions ("caster.*" and "target.*") for one skill use.
 * The values come from the caster, the current target and the skill data. GetValue first defers to
 * the base dictionary of variables, then answers known names from sprite data, and finally falls
 * back to the base class. The caller sets the target and skill level through the setters before
 * evaluating. Missing sprites or data give fixed defaults of 0 or 1, depending on the variable.
 */
using System;
using LiteCommon;
using UnityEngine;
using LiteNet;
using RENLABEX.Data;
using RENLABEX.Map;

namespace RENLABEX.Game
{
    //技能变量环境，用来保存技能变量环境相关信息
    public class SkillEnv : ExpressionEnv
    {
        // 技能的作用者
        private CRoamSprite m_aOwner = null;

        // 技能信息
        private CSkillBase m_aSkillInfo = null;

        // 当前技能等级
        private int m_nCurSkillLevel;

        // 技能目标
        private CSprite m_aTarget = null;
        
        // 构造函数
        public SkillEnv(CSkillMechanism aMechanism, CSkillBase aSkillInfo)
        {
            // 保存技能使用者的信息
            m_aSkillInfo = aSkillInfo;

            // 保存技能释放者信息
            m_aOwner = aMechanism.Owner;
            
            // When the mechanism belongs to a skill-spawned sprite, caster variables are read from
            // the sprite that created it.
            if (m_aOwner is CSkillSprite)
            {
                // `as` yields null if the creator is not a CRoamSprite. Every caster lookup below
                // then takes its null-owner default.
                m_aOwner = (m_aOwner as CSkillSprite).Creater as CRoamSprite;
            }
        }

        /// <summary>
        /// Used only when no skill info was given to the constructor. Otherwise
        /// caster.currskilllevel reads the skill's own level.
        /// </summary>
        public void SetCurSkillLevel(int nSkillLevel)
        {
            m_nCurSkillLevel = nSkillLevel;
        }

        /// <summary>
        /// Must be set before evaluating target.* names. A null target makes them return their
        /// defaults.
        /// </summary>
        public void SetCurTarget(CSprite aTarget)
        {
            m_aTarget = aTarget;
        }

        // 获取技能使用者的属性
        private float GetOwnerProperty(CPropertyFightMechanism.TPropertyType eProperty)
        {
            // Returns 0 both when there is no caster and when the caster lacks the property, so
            // the two cases look the same to expressions.
            if (null != m_aOwner && m_aOwner.MechPropertyFight.IsHaveProperty(eProperty))
            {
                return m_aOwner.MechPropertyFight[eProperty];
            }

            return 0;
        }

        // 获取技能目标的属性
        private float GetTargetProperty(CPropertyFightMechanism.TPropertyType eProperty)
        {
            if (null != m_aTarget && m_aTarget.MechPropertyFight.IsHaveProperty(eProperty))
            {
                return m_aTarget.MechPropertyFight[eProperty];
            }

            return 0;
        }

        // 转换坐标
        private Vector3 PosToServer(Vector3 v3Client)
        {
            Vector3 v3Server = Vector3.zero;
            // Starts from Vector3.zero and lets MapConfig fill in the server-space position
            // through the ref argument.
            MapConfig.Instance.ToServer(v3Client, ref v3Server);

            return v3Server;
        }

        /// <summary>
        /// strVariable always uses the "caster." prefix; target lookups are renamed before they
        /// reach this method. A null sprite gives 0.
        /// </summary>
        private int GetModelDataBySprite(CSprite aSprite , string strVariable)
        {
            if (null == aSprite)
            {
                return 0;
            }

            switch (aSprite.SpriteType)
            {
                case CSprite.ESpriteType.PlayerSelf:
                case CSprite.ESpriteType.PlayerOther:
                case CSprite.ESpriteType.PlayerRobot:
                    {
                        CPlayerSpriteBase aPlayerSprite = aSprite as CPlayerSpriteBase;
                        if (aPlayerSprite == null)
                        {
                            return 0;
                        }

                        // For player sprites only the id is read from data. Every other name,
                        // including career, quality and boss, returns 1.
                        if (strVariable == "caster.id")
                        {
                            if (aPlayerSprite.DataRoleBase == null)
                            {
                                return 0;
                            }

                            return aPlayerSprite.DataRoleBase.iId;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                case CSprite.ESpriteType.Npc:
                    {
                        CNpcSprite aNpcSprite = aSprite as CNpcSprite;
                        if (aNpcSprite == null)
                        {
                            return 0;
                        }

                        if (strVariable == "caster.id")
                        {
                            if (aNpcSprite.TemplateData == null)
                            {
                                return 0;
                            }

                            return aNpcSprite.TemplateData.iId;
                        }
                        else if (strVariable == "caster.quality" || strVariable == "caster.boss")
                        {
                            // An NPC without monster template data reports 1 for both quality and
                            // boss.
                            if (aNpcSprite.TemplateData == null || aNpcSprite.TemplateData.aMonster == null)
                            {
                                return 1;
                            }

                            if (strVariable == "caster.quality")
                            {
                                return aNpcSprite.TemplateData.aMonster.nQuality;
                            }
                            else
                            {
                                // The monster's level enum is returned as its int value, for
                                // example to tell bosses apart by tier.
                                return (int)aNpcSprite.TemplateData.aMonster.eLevel;
                            }
                        }

                        // Any other name for an NPC, such as caster.career, returns 1.
                        return 1;
                    }
                case CSprite.ESpriteType.Monster:
                    {
                        CMonsterSprite aMonsterSprite = aSprite as CMonsterSprite;
                        if (aMonsterSprite == null)
                        {
                            return 0;
                        }

                        if (strVariable == "caster.id")
                        {
                            if (aMonsterSprite.DataMonster == null)
                            {
                                return 0;
                            }

                            return aMonsterSprite.DataMonster.iId;
                        }
                        else if (strVariable == "caster.quality")
                        {
                            // Quality and boss default to 1 when the monster has no data, while
                            // the id defaults to 0.
                            if (aMonsterSprite.DataMonster == null)
                            {
                                return 1;
                            }

                            return aMonsterSprite.DataMonster.nQuality;
                        }
                        else if(strVariable == "caster.boss")
                        {
                            if (aMonsterSprite.DataMonster == null)
                            {
                                return 1;
                            }

                            return (int)aMonsterSprite.DataMonster.eLevel;
                        }

                        // Unlisted names for a monster return 0, unlike the 1 returned for players
                        // and NPCs.
                        return 0;
                    }
                default:
                    break;
            }

            // Sprite types not listed above give 0 for every name.
            return 0;
        }

        private int GetSpriteLevel(CSprite aSprite)
        {
            if (null == aSprite)
            {
                return 1;
            }

            // The type checks run in this order. Sprites matching none of these types, and a null
            // sprite, report level 1.
            if (aSprite is CPlayerSpriteBase)
            {
                return (aSprite as CPlayerSpriteBase).Level;
            }
            else if (aSprite is CMonsterSprite)
            {
                return (aSprite as CMonsterSprite).Level;
            }
            else if (aSprite is CNpcSprite)
            {
                return (aSprite as CNpcSprite).Level;
            }

            return 1;
        }

        // 获取变量数值
        public override object GetValue(string strVarible, int nArrayIndex)
        {
            // Variables held in the base dictionary take precedence over every built-in name
            // below.
            if (HaveVaribleInDict(strVarible))
            {
                return GetValueByDict(strVarible, nArrayIndex);
            }

            switch (strVarible)
            {
                case "caster.level":
                    if (null != m_aOwner)
                    {
                        return GetSpriteLevel(m_aOwner);
                    }
                    else
                    {
                        return 1;
                    }
                case "caster.currskilllevel":

                    // The skill's own level wins. The value passed to SetCurSkillLevel is used
                    // only when no skill info exists.
                    if (null != m_aSkillInfo)
                    {
                        return m_aSkillInfo.nLevel;
                    }
                    else
                    {
                        return m_nCurSkillLevel;
                    }
                case "caster.skilllevel":
                    if (null != m_aOwner)
                    {
                        if (null != m_aOwner.MechSkill)
                        {
                            // Only a CSelfSkillMechanism can be asked. nArrayIndex selects the
                            // skill, and any miss along this chain yields 1.
                            CSelfSkillMechanism aSkillMechanism = m_aOwner.MechSkill as CSelfSkillMechanism;
                            if (null != aSkillMechanism)
                            {
                                CSkillBase aSkillInfo = aSkillMechanism.GetSkill(nArrayIndex);
                                if (null != aSkillInfo)
                                {
                                    return aSkillInfo.nLevel;
                                }
                            }
                        }
                        return 1;
                    }
                    else
                    {
                        return 1;
                    }
                    
                case "caster.bufflevel":
                    if (null != m_aOwner)
                    {
                        // nArrayIndex selects the buff. The result is its stack count, or 0 when
                        // the caster does not have that buff.
                        CBuffData aBuffData = m_aOwner.GetBuffData(nArrayIndex);
                        if (null != aBuffData)
                        {
                            return aBuffData.nBuffLayerNum;
                        }

                        return 0;
                    }
                    else
                    {
                        return 0;
                    }
                case "caster.property":
                    // nArrayIndex is cast directly to a property type, so expressions name the
                    // property by its numeric value.
                    return GetOwnerProperty((CPropertyFightMechanism.TPropertyType)nArrayIndex);
                case "caster.hp":
                    return GetOwnerProperty(CPropertyFightMechanism.TPropertyType.E_CurrHealth);
                case "caster.energy":
                    return GetOwnerProperty(CPropertyFightMechanism.TPropertyType.E_CurEnergy);
                case "caster.posx":
                    if (null != m_aOwner)
                    {
                        // Returns a float, unlike the int values of the level variables, so
                        // callers receive different boxed types.
                        return PosToServer(m_aOwner.Position).x;
                    }
                    else
                    {
                        return 0;
                    }
                case "caster.posy":
                    if (null != m_aOwner)
                    {
                        return PosToServer(m_aOwner.Position).y;
                    }
                    else
                    {
                        return 0;
                    }
                case "caster.camp":
                    if (null != m_aOwner)
                    {
                        return m_aOwner.Camp;
                    }
                    else
                    {
                        return 0;
                    }
                case "caster.gender":
                    if (null != m_aOwner)
                    {
                        // CPlayerSpriteBase is checked before CCopyPlayerSprite. Casters of any
                        // other type report gender 0.
                        if (m_aOwner is CPlayerSpriteBase)
                        {
                            return (int)(m_aOwner as CPlayerSpriteBase).Sex;
                        }
                        else if(m_aOwner is CCopyPlayerSprite)
                        {
                            return (int)(m_aOwner as CCopyPlayerSprite).Sex;
                        }
                    }
                    return 0;
                case "caster.id":
                case "caster.career":
                case "caster.quality":
                case "caster.boss":
                    // All four names go through GetModelDataBySprite, whose defaults depend on the
                    // sprite type.
                    return GetModelDataBySprite(m_aOwner, strVarible);
                case "target.level":

                    if (null != m_aTarget)
                    {
                        return GetSpriteLevel(m_aTarget);
                    }
                    else
                    {
                        return 1;
                    }
                case "target.currskilllevel":

                    // Target skill levels are not looked up: both names always evaluate to 1.
                    return 1;
                case "target.skilllevel":

                    return 1;
                case "target.bufflevel":

                    if (null != m_aTarget)
                    {
                        CBuffData aBuffData = m_aTarget.GetBuffData(nArrayIndex);
                        if (null != aBuffData)
                        {
                            return aBuffData.nBuffLayerNum;
                        }

                    }

                    // A target without the buff, or a missing target, gives 1 here, whereas the
                    // caster version gives 0.
                    return 1;
                case "target.property":
                    return GetTargetProperty((CPropertyFightMechanism.TPropertyType)nArrayIndex);
                case "target.hp":
                    return GetTargetProperty(CPropertyFightMechanism.TPropertyType.E_CurrHealth);
                case "target.energy":
                    return GetTargetProperty(CPropertyFightMechanism.TPropertyType.E_CurEnergy);
                case "target.posx":
                    if (null != m_aTarget)
                    {
                        return PosToServer(m_aTarget.Position).x;
                    }
                    else
                    {
                        return 0;
                    }
                case "target.posy":
                    if (null != m_aTarget)
                    {
                        return PosToServer(m_aTarget.Position).y;
                    }
                    else
                    {
                        return 0;
                    }
                case "target.camp":
                    // Only CRoamSprite targets carry a camp. Any other target, or no target, gives
                    // 0.
                    if (null != m_aTarget && m_aTarget is CRoamSprite)
                    {
                        return (m_aTarget as CRoamSprite).Camp;
                    }
                    else
                    {
                        return 0;
                    }
                case "target.gender":
                    if (null != m_aTarget)
                    {
                        if (m_aTarget is CPlayerSpriteBase)
                        {
                            return (int)(m_aTarget as CPlayerSpriteBase).Sex;
                        }
                        else if (m_aTarget is CCopyPlayerSprite)
                        {
                            return (int)(m_aTarget as CCopyPlayerSprite).Sex;
                        }
                    }
                    
                    return 0;
                case "target.id":
                case "target.career":
                case "target.quality":
                case "target.boss":
                    // Renaming "target.boss" to "caster.boss", for example, lets the target reuse
                    // the caster's lookup table while reading the target sprite.
                    return GetModelDataBySprite(m_aTarget, strVarible.Replace("target.", "caster."));
                case "caster.currSkillHexNum":
                {
                    if (m_aSkillInfo != null)
                    {
                        // Counts opened hexagrams on the constructor's skill. With no skill info
                        // the count is 0.
                        return m_aSkillInfo.GetOpendHexagramsCount();
                    }
                    else
                    {
                        return 0;
                    }
                }
                case "caster.transferlevel":
                {
                    if (m_aOwner is CPlayerSelfSprite)
                    {
                        // Read from the global role info, not from the sprite. Only the local
                        // player's sprite gets a real value.
                        return CGameMaster.Instance.MoudlePlay.RoleInfo.CurrTurnJobGrade;
                    }
                    else
                    {
                        return 0;
                    }
                }
                    
                default:
                    break;
            }

            // Names that none of the cases above handle are passed to the base environment.
            return base.GetValue(strVarible, nArrayIndex);
        }

    }
}
