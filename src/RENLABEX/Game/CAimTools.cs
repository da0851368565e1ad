/*
 * Decides whether the local player (CGameMaster.Instance.MoudlePlay.World.Self) may target a given
 * sprite. CheckCanHurt holds the hostility rules. Every sprite must be selectable and antagonistic
 * to the local player. Player targets then go through a chain of battle-mode checks, followed by
 * the safe-area, duel, PK-state and level gates. FilterSprite and TouchFilterSprite both begin
 * with a distance gate and an E_CantBeSelect gate. FilterSprite then hands off to CheckCanHurt or
 * to a monster id/group filter. TouchFilterSprite uses a sprite-type list instead and has no
 * hostility test.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Map;
using RENLABEX.Net;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// Stateless static helpers that read the current world through the CGameMaster singleton on
    /// every call.
    /// </summary>
    class CAimTools
    {
        /// <summary>
        /// Returns true when the local player may damage aSprite. aSprite must be a CRoamSprite,
        /// because the direct cast throws for any other type. A non-player sprite is hurtable as
        /// soon as it passes the shared gate. A player target must also pass the mode and PK checks
        /// inside the block.
        /// </summary>
        public static bool CheckCanHurt(CSprite aSprite)
        {
            CRoamSprite aRoamSprite = (CRoamSprite)aSprite;
            CPlayerSpriteBase aSelf = CGameMaster.Instance.MoudlePlay.World.Self;
            // This is the shared gate: the target must be selectable, the local player must exist,
            // and the target must be antagonistic to it. If any part fails, the result is false,
            // so a missing Self never reaches the checks below.
            if (aRoamSprite.CanSelect() && aSelf != null && aRoamSprite.IsAntagonismByOwn(aSelf))
            {
                if (aSprite is CPlayerSpriteBase)
                {
                    CPlayerSpriteBase aPlayer = aSprite as CPlayerSpriteBase;
                    // Each battle mode returns true outright, so inside these modes the safe-area,
                    // PK and level rules never apply. Any ladder type other than Ladder_PVE
                    // counts. The ladder, dragon vein and Invadeing instance modes accept any
                    // antagonistic player. The remaining modes also require an Enemy battle
                    // relation.
                    if (CGameMaster.Instance.MoudlePlay.LogicLadder.m_aLadderPvPingData != null
                        && CGameMaster.Instance.MoudlePlay.LogicLadder.m_aLadderPvPingData.m_eLadderType != ELadderType.Ladder_PVE)
                    {
                        return true;
                    }
                    else if (CGameMaster.Instance.MoudlePlay.LogicDragonVein.IsInDragonVein)
                    {
                        return true;
                    }
                    else if (E_InstanceStateType.Invadeing == CGameMaster.Instance.MoudlePlay.InstanceLogic.InstanceStateType)
                    {
                        return true;
                    }
                    else if (CGameMaster.Instance.MoudlePlay.LogicUnionWar.IsInUnionWar
                        && aRoamSprite.BattleRelation == E_BattleRelation.Enemy)
                    {
                        return true;
                    }
                    else if (CGameMaster.Instance.MoudlePlay.LogicCrossBattle.IsInCrossBattle == true &&
                        aRoamSprite.BattleRelation == E_BattleRelation.Enemy)
                    {
                        return true;
                    }
                    else if (CGameMaster.Instance.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle
                        && aRoamSprite.BattleRelation == E_BattleRelation.Enemy)
                    {
                        return true;
                    }
                    else if (CGameMaster.Instance.MoudlePlay.LogicExpedition.IsInExpedition &&
                        aRoamSprite.BattleRelation == E_BattleRelation.Enemy)
                    {
                        return true;
                    }
                    else if (CGameMaster.Instance.MoudlePlay.LogicSoloWar.IsInSoloWar
                        && aRoamSprite.BattleRelation == E_BattleRelation.Enemy)
                    {
                        return true;
                    }
                    else if (CGameMaster.Instance.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk()
                        && aRoamSprite.BattleRelation == E_BattleRelation.Enemy)
                    {
                        return true;
                    }
                    else if (CGameMaster.Instance.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade
                        && aRoamSprite.BattleRelation == E_BattleRelation.Enemy)
                    {
                        return true;
                    }


                    // Outside those modes, a target standing in a safe area is never hurtable,
                    // even when both sides have a duel open.
                    if (aSprite.IsOnSafe)
                    {
                        return false;
                    }

                    // A duel state open on both sides is enough on its own and skips the PK-state
                    // and level checks.
                    if (aSelf.IsOpenQieCuoState() && aPlayer.IsOpenQieCuoState())
                    {
                        return true;
                    }

                    // The target stays unattackable while all three values are neutral: the local
                    // PkState is 0, the target's TempFightingState is 0, and E_MurderousLook is
                    // not positive. Any one of them being nonzero lets the checks continue.
                    if (aSelf.PkState == 0 && aPlayer.TempFightingState == 0 && aPlayer.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_MurderousLook] <= 0f)
                    {
                        return false;
                    }

                    // Both players must reach open_pk_level. For example, with 30 configured, a
                    // level 29 on either side returns false.
                    int mOpenPkLevel = GameConfigData.Get().open_pk_level;
                    if (aSelf.Level < mOpenPkLevel || aPlayer.Level < mOpenPkLevel)
                    {
                        return false;
                    }

                    // Passes when the local player has PK open or the target reports
                    // UnPkStateCanHit. It fails only when neither holds.
                    if (!aSelf.IsOpenPkState() && !aPlayer.UnPkStateCanHit())
                    {
                        return false;
                    }
                }
                // Reached by every non-player sprite that passed the gate, and by players that
                // passed every restriction above.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selection filter within fDistanceMax. With eType None, hurtability is decided by
        /// CheckCanHurt. With Monster, the sprite must be a CMonsterSprite with DataMonster that is
        /// selectable and antagonistic. When nMoudleId is above 0, it is also matched against
        /// GroupId (bGroupId true) or the template iId. An nMoudleId of 0 or below accepts any such
        /// monster. Any other eType logs an error and rejects.
        /// </summary>
        public static bool FilterSprite(CSprite aSprite, float fDistanceMax, int nMoudleId = 0, CSprite.ESpriteType eType = CSprite.ESpriteType.None, bool bGroupId = false)
        {
            if (aSprite == null)
            {
                return false;
            }
            // Distance is a full 3D distance, so height differences count. A sprite exactly at
            // fDistanceMax still passes.
            float fDistance = Vector3.Distance(aSprite.Position, CGameMaster.Instance.MoudlePlay.World.Self.Position);
            if (fDistance > fDistanceMax)
            {
                return false;
            }
            // A positive E_CantBeSelect value excludes the sprite whatever eType is asked for.
            if (aSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CantBeSelect] > 0f)
            {
                return false;
            }
            if (eType == CSprite.ESpriteType.None)
            {
                return CheckCanHurt(aSprite);
            }
            else if (eType == CSprite.ESpriteType.Monster)
            {
                CMonsterSprite aMonsterSprite = aSprite as CMonsterSprite;
                if (aMonsterSprite == null || aMonsterSprite.DataMonster == null)
                {
                    return false;
                }
                if (aMonsterSprite.CanSelect() == false || aMonsterSprite.IsAntagonismByOwn(CGameMaster.Instance.MoudlePlay.World.Self) == false)
                {
                    return false;
                }
                // Example: nMoudleId 12 with bGroupId true keeps only monsters whose GroupId is
                // 12. With bGroupId false, it keeps only monsters whose template iId is 12.
                if (bGroupId)
                {
                    if (nMoudleId > 0 && aMonsterSprite.GroupId != nMoudleId)
                    {
                        return false;
                    }
                }
                else
                {
                    if (nMoudleId > 0 && aMonsterSprite.DataMonster.iId != nMoudleId)
                    {
                        return false;
                    }
                }
            }
            else
            {
                Debug.LogError("can not resolve type!!please add filter!!!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Touch picking uses the same distance and E_CantBeSelect gates but has no hostility test,
        /// so friendly and neutral sprites pass. Only the listed sprite types are accepted, and
        /// Organ sprites must also be selectable. PlayerSelf and every unlisted type return false.
        /// </summary>
        public static bool TouchFilterSprite(CSprite aSprite, float fDistanceMax)
        {
            if (aSprite == null)
            {
                return false;
            }
            float fDistance = Vector3.Distance(aSprite.Position, CGameMaster.Instance.MoudlePlay.World.Self.Position);
            if (fDistance > fDistanceMax)
            {
                return false;
            }
            if (aSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CantBeSelect] > 0f)
            {
                return false;
            }
            if (aSprite.SpriteType == CSprite.ESpriteType.Npc ||
                aSprite.SpriteType == CSprite.ESpriteType.Monster ||
                aSprite.SpriteType == CSprite.ESpriteType.PlayerOther ||
                aSprite.SpriteType == CSprite.ESpriteType.PlayerRobot ||
                aSprite.SpriteType == CSprite.ESpriteType.DartCar ||
                aSprite.SpriteType == CSprite.ESpriteType.Car ||
                (aSprite.SpriteType == CSprite.ESpriteType.Organ && aSprite.CanSelect()))
            {
                return true;
            }
            return false;
        }
    }
}
