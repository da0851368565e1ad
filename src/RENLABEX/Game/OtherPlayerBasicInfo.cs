/*
 * Holds another player's profile, built from a visiting-card message: basic stats, social counts,
 * interests, battle pets, fight-power entries and ling entries. The constructor copies the message
 * fields, builds the interest, pet and fight-info lists, and sets the business-card flag.
 * SetupLings is a separate call that fills the position-keyed ling list. Lookups by position or
 * uid scan their list in order and return null when nothing matches. Dispose resets most fields
 * and empties the collections so the object can be let go.
 */
using System.Collections.Generic;
using message;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class OtherPlayerBasicInfo
    {
        public int spriteId;
        public string Name;
        public int CareerId;
        public int Level;
        public int Sex;
        public int CampId;
        public int PeakLevel;
        public int GsValue;
        public int Exp;
        public CAvatar cAvatar;
        public List<CEquipItemInfo> ltEquipIteminfos;
        public MELRATRADictionary<CPropertyFightMechanism.TPropertyType, int> DicEquipProperty;        
        public CPropertyFightMechanism MechPropertyFight;
        public List<List<PropertyData>> ltPropGroup;
        public List<CInterestInfo> ltInterest;
        public int unionId;
        public string unionName;
        public int nSouvenirNum;
        public int nSendGiftNum;
        public int nCharmNum;
        public int nCharmRankNum;
        public int nSecretLove;
        public List<CEquipItemCell> m_ltEquipCells = new List<CEquipItemCell>();
        public List<CPetModel> m_ltPetBattle = new List<CPetModel>();
        public int theFriendShip_num = -1;
        public bool bIsInitBusinessCard;
        public bool bIsInitImage;
        public bool bIsInitEquip;
        public bool bIsInitProperty;
        public int nHonorLevel;
        public int nTitleId;
        public List<string> strTitleName;
        private List<CRoleFightInfo> m_ltOtherFightInfo = new List<CRoleFightInfo>();
        /// <summary>
        /// Only the list reference is read-only; callers can still add to or clear its contents.
        /// </summary>
        public List<CRoleFightInfo> ltOtherFightInfo { get { return m_ltOtherFightInfo; } }
        public string MateName = "";
        public string theDragGroupName = "";
        private List<CLingzhuangInfo> m_lings = new List<CLingzhuangInfo>();

        public bool bSameServer = true;
        public int nVipLv;
        public int marrEquipTotalLevel;

        /// <summary>
        /// Returns the first ling whose Position matches, or null if none matches or SetupLings has
        /// not been called.
        /// </summary>
        public CLingzhuangInfo GetLingByPos(int pos)
        {
            for( int i=0; i<m_lings.Count; i++ )
            {
                if (m_lings[i].Position == pos)
                    return m_lings[i];
            }
            return null;
        }

        public OtherPlayerBasicInfo(SRoleVisitingCardInfoMsg226 msg)
        {
            spriteId = msg.id;
            Name = msg.name;
            CareerId = msg.careerId;
            nHonorLevel = msg.powerRankLevel;
            Level = msg.level;
            Sex = msg.sex;
            CampId = msg.campId;
            PeakLevel = msg.peakLevel;
            GsValue = msg.gsValue;
            Exp = msg.exp;
            // Only the business-card flag is set here; the image, equip and property flags keep
            // their default false until set elsewhere.
            bIsInitBusinessCard = true;

            unionId = msg.unionId;
            unionName = msg.unionName;
            theFriendShip_num = msg.firendFavor;

            nTitleId = msg.titleId;
            strTitleName = msg.titleName;
            nSouvenirNum = msg.totoalGiftNum;
            nSendGiftNum = msg.totalGiveGiftNum;
            nCharmNum = msg.glamour;
            nCharmRankNum = msg.glamourRank;
            nSecretLove = msg.secretLove;
            MateName = msg.mateName;

            ltInterest = new List<CInterestInfo>();
            for(int i=0; i<msg.interestData.Count; i++)
            {
                InterestInfo tmpData = msg.interestData[i];
                CInterestInfo info = new CInterestInfo(tmpData.interestId);
                info.nState = tmpData.state;
                info.nUpgrade = tmpData.upgrade;
                info.nLevel = tmpData.level;
                info.nCurExp = tmpData.curExp;
                info.nCurPower = tmpData.curPower;
                ltInterest.Add(info);
            }
            theDragGroupName = msg.dragonGroupName;

            // Index 0 of m_ltPetBattle is the leader slot. Each leader is inserted at 0, so with
            // two leaders the later one ends up first. Non-leaders are appended in message order.
            bool bfindBattlePet = false;
            if( null != msg.inBattlePetInfo )
            {
                for (int i = 0; i < msg.inBattlePetInfo.Count; i++)
                {
                    if( null != msg.inBattlePetInfo[i] )
                    {
                        if (msg.inBattlePetInfo[i].isLeader)
                        {
                            bfindBattlePet = true;
                            m_ltPetBattle.Insert(0, new CPetModel(msg.inBattlePetInfo[i]));
                        }
                        else
                            m_ltPetBattle.Add(new CPetModel(msg.inBattlePetInfo[i]));
                    }
                }
            }

            // With no leader, or with a null pet list, a null placeholder fills index 0. Index 0
            // therefore always exists but may be null, and callers must check it before use.
            if (!bfindBattlePet)
                m_ltPetBattle.Insert(0, null);

            // Compares the viewing player's current server with the visited role's server, so the
            // world's Self must already be available when this object is built.
            bSameServer = CGameMaster.Instance.MoudlePlay.World.Self.CurServerId == msg.roleServerId;
            nVipLv = msg.vipLevel;

            marrEquipTotalLevel = msg.marryEquipTotalLevel;
            // msg.msg148 must be non-null, because its combatPowerInfo field is read.
            SetOtherPlayerFightInfo(msg.msg148);
        }

        /// <summary>
        /// Appends one CRoleFightInfo per combat-power entry without clearing first. A null entry
        /// list adds nothing.
        /// </summary>
        private void SetOtherPlayerFightInfo(SSendCombatPowerInfoUpdate148 msg)
        {
            if(null != m_ltOtherFightInfo && null != msg.combatPowerInfo)
            {
                for (int i = 0; i < msg.combatPowerInfo.Count; i++)
                {
                    m_ltOtherFightInfo.Add(new CRoleFightInfo(msg.combatPowerInfo[i]));
                }
            }
        }

        /// <summary>
        /// Appends without clearing, so a second call duplicates positions, and GetLingByPos then
        /// returns the earlier entry.
        /// </summary>
        public void SetupLings(List<PosLevel> ltLings)
        {
            for( int i=0; i<ltLings.Count; i++ )
            {
                CLingzhuangInfo lingInfo = new CLingzhuangInfo();
                lingInfo.Position = ltLings[i].pos;

                // The incoming level packs six sub-levels per level. For example, 14 gives Level 2
                // and SubLevel 2, and 5 gives Level 0 and SubLevel 5.
                int lv = ltLings[i].level / 6;
                int sublv = ltLings[i].level % 6;
                
                lingInfo.Level = lv;
                lingInfo.SubLevel = sublv;

                m_lings.Add(lingInfo);
            }
        }

        /// <summary>
        /// Optional collections are cleared and set to null. The lists created at construction are
        /// only cleared and kept, so lookups after Dispose return null instead of throwing. Exp,
        /// union, title, charm and gift counts, VIP level and MateName are left unchanged.
        /// </summary>
        public void Dispose()
        {
            spriteId = 0;
            Name = null;
            CareerId = 0;
            Level = 0;
            Sex = 0;
            CampId = 0;
            PeakLevel = 0;
            GsValue = 0;

            bIsInitImage = false;
            bIsInitEquip = false;
            bIsInitBusinessCard = false;
            bIsInitProperty = false;
            cAvatar = null;
            if (null != ltEquipIteminfos)
            {
                ltEquipIteminfos.Clear();
                ltEquipIteminfos = null;
            }
            if (null != DicEquipProperty)
            {
                DicEquipProperty.Clear();
                DicEquipProperty = null;
            }
            if (null != ltPropGroup)
            {
                ltPropGroup.Clear();
                ltPropGroup = null;
            }

            if (null != MechPropertyFight)
            {
                // Release is called before the reference is dropped, so the fight mechanism can
                // free its own resources.
                MechPropertyFight.Release();
                MechPropertyFight = null;
            }

            if (null != m_ltEquipCells)
            {
                m_ltEquipCells.Clear();
            }

            if (null != m_ltOtherFightInfo)
            {
                m_ltOtherFightInfo.Clear();
            }

            if (null != m_ltPetBattle)
            {
                m_ltPetBattle.Clear();
            }

            bSameServer = true;

            m_lings.Clear();
        }

        /// <summary>
        /// Linear search by equipment position, returning the first matching cell or null.
        /// </summary>
        public CEquipItemCell GetCheckInfoCell(int nPosId)
        {
            if (null != m_ltEquipCells)
            {
                for (int i = 0; i < m_ltEquipCells.Count; ++i)
                {
                    if (m_ltEquipCells[i].position == nPosId)
                    {
                        return m_ltEquipCells[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Cells without Meta are skipped. The uid match uses string equality, which is
        /// case-sensitive, and the first match is returned.
        /// </summary>
        public CEquipItemCell GetCheckInfoCell(string strUId)
        {
            if (null != m_ltEquipCells)
            {
                for (int i = 0; i < m_ltEquipCells.Count; ++i)
                {
                    if (null != m_ltEquipCells[i].Meta && m_ltEquipCells[i].Meta.strUid == strUId)
                    {
                        return m_ltEquipCells[i];
                    }
                }
            }
            return null;
        }
    }
}
