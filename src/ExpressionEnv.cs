/*
 * Supplies values for the variables an Expression reads. GetValue first looks the name up in a
 * dictionary filled through SetupVarible, so an entry such as SetupVarible("caster.level", 5)
 * shadows the built-in name. Otherwise it maps a fixed set of "caster." names to game state
 * reached through the MoudlePlay captured at construction. The index written in the expression
 * arrives as nArrayIndex, -1 when none was given, and serves as a list index for dictionary
 * entries or as an id for built-in names; unknown names read as 0.
 */
using System;
using System.Collections.Generic;

public class ExpressionEnv
{
    /// <summary>
    /// Captured once in the constructor, so later lookups use this object even if CGameMaster's
    /// value changes.
    /// </summary>
    private RENLABEX.Game.CMoudlePlay m_aMoudlePlay = null;

    /// <summary>
    /// Values may be any object; Expression uses only int or float results, as single values or as
    /// list elements.
    /// </summary>
    private MELRATRADictionary<string, object> m_dicVarible = new MELRATRADictionary<string, object>();

    public ExpressionEnv()
    {
        m_aMoudlePlay = RENLABEX.Game.CGameMaster.Instance.MoudlePlay;
    }

    public void SetupVarible(string varibleName, object objVarible)
    {
        m_dicVarible[varibleName] = objVarible;
    }

    public void ClearVarible()
    {
        m_dicVarible.Clear();
    }

    public void RemoveVarible(string varibleName)
    {
        m_dicVarible.Remove(varibleName);
    }

    public bool HaveVaribleInDict(string strVarible)
    {
        return m_dicVarible.ContainsKey(strVarible);
    }

    public object GetValueByDict(string strVarible, int nArrayIndex)
    {
        // A missing name and a stored null both read as int 0.
        if (m_dicVarible.ContainsKey(strVarible))
        {
            object objVarible = m_dicVarible[strVarible];

            if (objVarible != null)
            {
                // Any value of -1 or below, including the -1 for "no index", returns the stored
                // object itself.
                if (nArrayIndex > -1)
                {
                    // A List<int> or List<float> does not implement IList<object>, so only object
                    // lists accept an index.
                    if (objVarible is IList<object>)
                    {
                        IList<object> vList = objVarible as IList<object>;
                        if (nArrayIndex >= vList.Count)
                        {
                            LiteCommon.BLog.E("array index out of range");
                            return 0;
                        }

                        return vList[nArrayIndex];
                    }
                    else
                    {
                        LiteCommon.BLog.E("cannot access a base variable with array index");
                        return 0;
                    }
                }

                return objVarible;
            }
        }

        return 0;
    }

    /// <summary>
    /// Virtual, so a derived env can change how names resolve; the dictionary always takes
    /// precedence in this version.
    /// </summary>
    public virtual object GetValue(string strVarible, int nArrayIndex)
    {
        if (HaveVaribleInDict(strVarible))
        {
            return GetValueByDict(strVarible, nArrayIndex);
        }
        else
        {
            switch (strVarible)
            {
            case "caster.level":
                {
                    return m_aMoudlePlay.RoleInfo.RoleLevel;
                }


            case "caster.skilllevel":
                {
                    RENLABEX.Game.CSelfSkillMechanism Self = m_aMoudlePlay.World.Self.MechSkill as RENLABEX.Game.CSelfSkillMechanism;
                    if (Self != null)
                    {
                        // For "caster.skilllevel[3]" this asks for skill 3 and yields 0 when the
                        // skill mechanism is not CSelfSkillMechanism or the skill is missing.
                        RENLABEX.Game.CSkillBase newSkill = Self.GetSkill(nArrayIndex);
                        if (newSkill != null)
                        {
                            return newSkill.nLevel;
                        }
                    }

                    return 0;
                }


            case "caster.bufflevel":
                {
                    RENLABEX.Game.CBuffData newBuffData = m_aMoudlePlay.World.Self.GetBuffData(nArrayIndex);
                    if (newBuffData != null)
                    {
                        return newBuffData.nBuffLayerNum;
                    }

                    return 0;
                }


            case "caster.property":
                {
                    // The index is cast to TPropertyType, and an absent property reads as 0.
                    if (m_aMoudlePlay.World.Self.MechPropertyFight.IsHaveProperty((RENLABEX.Game.CPropertyFightMechanism.TPropertyType)nArrayIndex))
                        return m_aMoudlePlay.World.Self.MechPropertyFight[(RENLABEX.Game.CPropertyFightMechanism.TPropertyType)nArrayIndex];
                    else
                        return 0;
                }


            case "caster.gender":
                {
                    return (int)(m_aMoudlePlay.World.Self.Sex);
                }


            case "caster.career":
                {
                    return m_aMoudlePlay.World.Self.DataRoleBase.career;
                }


            case "caster.talentlevel":
                {
                    TalentInfo talentInfo = m_aMoudlePlay.UiTalentLogic.GetTalentInfo(nArrayIndex);
                    if (talentInfo != null)
                    {
                        return talentInfo.nTalentLevel;
                    }

                    return 0;
                }


            case "caster.hexlevel":
                {
                    RENLABEX.Game.CHexagramsInfo pHex = m_aMoudlePlay.RoleInfo.SkillInfo.GetHexaram(nArrayIndex);
                    if (pHex != null)
                    {
                        return pHex.Level;
                    }

                    return 0;
                }


            case "caster.arm":
                {
                    // Returns 1 when IsArmItemSetup is true and 0 otherwise; an Expression variable reads only
                    // int or float values as numbers and treats anything else as 0.
                    return m_aMoudlePlay.RoleInfo.SkillInfo.IsArmItemSetup(nArrayIndex) ? 1 : 0;
                }


            case "caster.suitnum":
                {
                    // This name always reads as 0.
                    return 0;
                }


            case "caster.captainskilllevel":
                {
                    RENLABEX.Game.CPetBattleInfo battlePet = m_aMoudlePlay.PetLogic.PetBattleTeam;
                    if (battlePet != null && battlePet.aPetLeader != null && battlePet.aPetLeader.PetSkillManage.aPetLeaderSkill != null)
                    {
                        return battlePet.aPetLeader.PetSkillManage.aPetLeaderSkill.nSkillLevel;
                    }
                    return 0;
                }


            case "caster.petsoullevel":
                {
                    RENLABEX.Game.CPetWarSoulHoleInfo pSoulHoleInfo = m_aMoudlePlay.PetLogic.UiPetWarSoulLogic.GetPetWarSoulSpriteInfoBySoulId(nArrayIndex);
                    if (pSoulHoleInfo != null)
                    {
                        return pSoulHoleInfo.soulLevel;
                    }

                    return 0;
                }


            default:
                {
                    return 0;
                }
            }
        }
    }
}
