/*
 * Converts union invasion messages from the server into client-side view objects: match status, a
 * displayed role, the boss's health, the current skill price, ranking rows, the live battle state
 * and the final result. Most classes fill private fields through a SetUp method that returns early
 * on a null message and expose them through read-only properties or public fields.
 * CUnionInvadeBattleInfo is filled by SetUp on entering the invasion world or the boss fight and
 * refreshed by SetRankInfos, which reuse existing rank rows in place. Release drops its child
 * objects, and the next SetUp recreates them. Server timestamps become local tick deadlines by
 * subtracting the current server time and adding CTools.TickCount.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

using message;

namespace RENLABEX.Game
{
    public class CUnionInvadeMatchInfo
    {
        public bool IsEnd
        {
            get
            {
                return m_bIsEnd;
            }
        }

        public E_UnionInvadeSide UnionInvadeSide
        {
            get
            {
                return m_eUnionInvadeSide;
            }
        }

        public int CurrInvaderNum
        {
            get
            {
                return m_nCurrInvaderNum;
            }
        }

        public int MaxInvaderNum
        {
            get
            {
                return m_nMaxInvaderNum;
            }
        }

        public string DefendUnionName
        {
            get
            {
                return m_strDefendUnionName;
            }
        }

        public List<string> AttackUnionNames
        {
            get
            {
                return m_ltAttackUnionNames;
            }
        }

        /// <summary>
        /// Overwrites every field from the message, and identity is cast directly to
        /// E_UnionInvadeSide. The attacker name list is stored as the message's own list object, so
        /// changes made through one are visible through the other.
        /// </summary>
        public void SetUp(SBeInvadeUnionResultMsg1427 msg)
        {
            if( msg == null)
            {
                return ;
            }
            m_bIsEnd = msg.isEnd;
            m_eUnionInvadeSide = (E_UnionInvadeSide)msg.identity;
            m_nCurrInvaderNum = msg.currInvadeNum;
            m_nMaxInvaderNum = msg.maxInvadeNum;
            m_strDefendUnionName = msg.beInvadeUnionName;
            m_ltAttackUnionNames = msg.invadeUnionName;
        }

        private bool m_bIsEnd;//战斗是否结束;
        private E_UnionInvadeSide m_eUnionInvadeSide;
        private int m_nCurrInvaderNum;
        private int m_nMaxInvaderNum;
        /// <summary>
        /// Defaults to an empty string so DefendUnionName is non-null before the first SetUp.
        /// m_ltAttackUnionNames has no such default and stays null until then.
        /// </summary>
        private string m_strDefendUnionName = "";
        private List<string> m_ltAttackUnionNames;
    }

    public class CRoleShowInfo
    {
        public int SpriteId
        {
            get
            {
                return m_nSpriteId;
            }
        }
        public string RoleName
        {
            get
            {
                return m_strRoleName;
            }
        }
        public int CareerId
        {
            get
            {
                return m_nCareerId;
            }
        }
        public int Sex
        {
            get
            {
                return m_nSex;
            }
        }
        public int Level
        {
            get
            {
                return m_nLevel;
            }
        }
        public int BattlePower
        {
            get
            {
                return m_nBattlePower;
            }
        }
        public bool IsOnLine
        {
            get
            {
                return M_bIsOnLine;
            }
        }
        public CAvatar Avatar
        {
            get
            {
                return m_avatar;
            }
        }

        public int PeakLevel
        {
            get
            {
                return m_nPeakLevel;
            }
        }

        public string UnionName
        {
            get
            {
                return m_strUnionName;
            }
        }

        public int PowerRankLevel
        {
            get
            {
                return m_nPowerRankLevel;
            }
        }

        public int GpModelId
        {
            get
            {
                return m_nGpModelId;
            }
        }

        public string Dragongroup
        {
            get
            {
                return m_strDragongroup;
            }
        }

        public int MountId
        {
            get
            {
                return m_nMountId;
            }
        }

        public int UnionRelationship
        {
            get
            {
                return m_nUnionRelationship;
            }
        }

        public int Favor
        {
            get
            {
                return m_nFavor;
            }
        }

        /// <summary>
        /// Copies each field from the message. The avatar is rebuilt only when the message carries
        /// one; otherwise the avatar from an earlier call, or null on the first call, is kept.
        /// </summary>
        public void SetUp(RoleShowInfo info)
        {
            if(info == null)
            {
                return ;
            }
            
            m_nSpriteId = info.spriteId;
            m_strRoleName = info.roleName;
            m_nCareerId = info.careerId;
            m_nSex = info.sex;
            m_nLevel = info.level;
            m_nBattlePower = info.battlePower;
            M_bIsOnLine = info.isOnLine;
            if(info.avatar != null)
            {
                m_avatar = new CAvatar();
                m_avatar.GetAvatarListByMessage(info.avatar);
            }
            m_nPeakLevel = info.peakLevel;
            m_strUnionName = info.unionNmae;
            m_nPowerRankLevel = info.powerRankLevel;
            m_nGpModelId = info.gpModelId;
            m_strDragongroup = info.dragongroup;
            m_nMountId = info.mountId;
            m_nUnionRelationship = info.unionRelationship;
            m_nFavor = info.favor;
        }

        private int m_nSpriteId;//精灵id
        /// <summary>
        /// Name strings start empty so the properties return text before the first SetUp, after
        /// which they hold whatever the message sent.
        /// </summary>
        private string m_strRoleName = "";
        private int m_nCareerId;//职业
        private int m_nSex;//性别
        private int m_nLevel;//等级
        private int m_nBattlePower;//通用战力
        private bool M_bIsOnLine;//是否在线
        private CAvatar m_avatar;//avatar
        private int m_nPeakLevel;//最高等级
        private string m_strUnionName = "";//工会名字
        private int m_nPowerRankLevel;//战力排行
        private int m_nGpModelId;//幻化模型id
        private string m_strDragongroup = "";//龙团
        private int m_nMountId;//坐骑id
        private int m_nUnionRelationship;//工会关系 1-普通 2-行会长老 3-行会会长
        private int m_nFavor;//好感度
    }

    public class CUnionInvadeBossInfo
    {

        /// <summary>
        /// Fraction of health left; for example, 300 of 1200 gives 0.25. A zero maximum, as before
        /// the first SetUp, reports 1 so the bar shows full instead of dividing by zero. The result
        /// is not clamped, so a residue above the maximum yields more than 1.
        /// </summary>
        public float BloodPercent
        {
            get
            {
                if(m_nMaxBoold == 0)
                {
                    return 1f;
                }

                return (float)m_nResidueBoold / (float)m_nMaxBoold;
            }
            
        }

        public int ResidueBoold
        {
            get
            {
                return m_nResidueBoold;
            }
        }

        public int MaxBoold
        {
            get
            {
                return m_nMaxBoold;
            }
        }

        public MonsterData BossData
        {
            get
            {
                // The table lookup runs only while the cached value is null; once a row is found
                // it is reused on later reads until SetUp brings another boss id.
                if(m_aBossData == null)
                {
                    AData<MonsterData>.Dict.TryGetValue(m_nBossId, out m_aBossData);
                }

                return m_aBossData;
            }
        }

        public void SetUp(InvadeBossInfo info)
        {
            if( info == null)
            {
                return;
            }

            // The id comparison has to run before m_nBossId is overwritten. Done afterwards, it
            // would always see equal ids and keep the previous boss's table row.
            if (m_nBossId != info.bossId)
            {
                m_aBossData = null;
            }
            m_nBossId = info.bossId;
            m_nResidueBoold = info.residueBoold;
            m_nMaxBoold = info.maxBoold;
        }

        private int m_nBossId;
        private int m_nResidueBoold;
        private int m_nMaxBoold;
        private MonsterData m_aBossData;
    }

    /// <summary>
    /// Works out the price of the next skill use from a per-side cost table in
    /// UnionInvadeConfigData. nCurrTime counts the uses so far and serves as the index into that
    /// table.
    /// </summary>
    public class CUnionInvadeSkillInfo
    {
        public bool bIsAllUsed = false;
        public int nSkillCd = 0;
        public int nCurrTime = 0;
        public int cCurrPrice = 0;
        /// <summary>
        /// Invaders and defenders each use their own table, and any other side, including None,
        /// uses the boss table. With costs {10, 20, 50}, nCurrTime 1 gives price 20 and nCurrTime 3
        /// sets bIsAllUsed. In that case cCurrPrice keeps its previous value, and when the table is
        /// null both bIsAllUsed and cCurrPrice are left as they were.
        /// </summary>
        public void SetSkillInfo(E_UnionInvadeSide _selfInvadeSide,int _nCurrTime, int _nSkillCd = 0)
        {
            nCurrTime = _nCurrTime;
            // The cooldown defaults to 0 and is stored as given, already converted to a local tick
            // value by the caller.
            nSkillCd = _nSkillCd;
            int[] ltSkillCost = null;
            if (_selfInvadeSide == E_UnionInvadeSide.Invader)
            {
                ltSkillCost = UnionInvadeConfigData.Get().attack_skill_cost;
            }
            else if (_selfInvadeSide == E_UnionInvadeSide.Defender)
            {
                ltSkillCost = UnionInvadeConfigData.Get().defence_skill_cost;
            }
            else
            {
                ltSkillCost = UnionInvadeConfigData.Get().boss_skill_cost;
            }
            
            if(ltSkillCost != null)
            {
                bIsAllUsed = nCurrTime >= ltSkillCost.Length;
                if (!bIsAllUsed)
                {
                    cCurrPrice = ltSkillCost[nCurrTime];
                }
            }
        }



    }

    public class CUnionInvadeRankInfo
    {
        public int RoleId
        {
            get
            {
                return roleId;
            }
        }
        public string RoleName
        {
            get
            {
                return roleName;
            }
        }

        public int Value
        {
            get
            {
                return value;
            }
        }

        public string UnionName
        {
            get
            {
                return unionName;
            }
        }

        public int Index
        {
            get
            {
                return index;
            }
        }

        /// <summary>
        /// Copies the row as sent. Index comes from the server, not from the row's position in any
        /// list.
        /// </summary>
        public void SetUp(InvadeRankInfo info)
        {
            if (info == null)
            {
                return;
            }

            roleId = info.roleId;
            roleName = info.roleName;
            value = info.value;
            unionName = info.unionName;
            index = info.index;
        }

        private int roleId;
        /// <summary>
        /// Both names start empty so the name properties return text before the first SetUp.
        /// </summary>
        private string roleName = "";
        private int value;
        private string unionName = "";
        private int index;
    }

    /// <summary>
    /// Live state of an invasion or boss fight: the local end time, the player's side, the invader,
    /// defender and union-money rankings, the player's own row, the boss and the skill price.
    /// </summary>
    public class CUnionInvadeBattleInfo
    {
        /// <summary>
        /// Local tick value at which the fight ends, not a duration; 0 means the server sent no end
        /// time.
        /// </summary>
        public int nInvadeEndPoint;
        public E_UnionInvadeSide eUnionInvadeSide;
        public List<CUnionInvadeRankInfo> ltInvadeInfos;
        public List<CUnionInvadeRankInfo> ltGuardInfos;
        public CUnionInvadeRankInfo SelfRankInfo;
        public CUnionInvadeBossInfo aBossInfo;
        public CUnionInvadeSkillInfo aInvadeSkillInfo;
        public List<CUnionInvadeRankInfo> ltUnionMonoy;

        /// <summary>
        /// Handles entry into the invasion world. Missing containers are created first so the later
        /// steps can fill them. surplusTime is an absolute server time: 1,000,060,000 with server
        /// time 1,000,000,000 and a tick count of 5,000 gives an end point of 65,000. campId
        /// becomes the side, which then decides how the skill price is set.
        /// </summary>
        public void SetUp(SEnterInvadeWorldMsg1423 msg)
        {
            if (msg == null)
            {
                return;
            }

            if (ltInvadeInfos == null)
            {
                ltInvadeInfos = new List<CUnionInvadeRankInfo>();
            }
            if (ltGuardInfos == null)
            {
                ltGuardInfos = new List<CUnionInvadeRankInfo>();
            }
            if (ltUnionMonoy == null)
            {
                ltUnionMonoy = new List<CUnionInvadeRankInfo>();
            }
            if (aBossInfo == null)
            {
                aBossInfo = new CUnionInvadeBossInfo();
            }
            if(aInvadeSkillInfo == null)
            {
                aInvadeSkillInfo = new CUnionInvadeSkillInfo();
            }
            nInvadeEndPoint = msg.surplusTime > 0 ? (int)(msg.surplusTime - CGameMaster.Instance.CurServerTimeMS) + CTools.TickCount() : 0;
            eUnionInvadeSide = (E_UnionInvadeSide)msg.campId;
            RankInfoListTrans(msg.invadeInfo, ref ltInvadeInfos);
            RankInfoListTrans(msg.guardInfo, ref ltGuardInfos);
            RankInfoListTrans(msg.unionMoneyInfo, ref ltUnionMonoy);
            // An absent owner row clears SelfRankInfo so an earlier self entry is not shown. A
            // present one reuses the existing object.
            if (msg.ownerInfo != null)
            {
                if (SelfRankInfo == null)
                {
                    SelfRankInfo = new CUnionInvadeRankInfo();
                }
                SelfRankInfo.SetUp(msg.ownerInfo);
            }
            else
            {
                SelfRankInfo = null;
            }
            aBossInfo.SetUp(msg.invadeBossInfo);
            // Invaders price from the message's currTime with no cooldown. Defenders take the use
            // count and cooldown from guardSkillInfo, whose cd is an absolute server time
            // converted like the end point. A defender message without guardSkillInfo, or a side
            // of None, leaves the skill info from the previous call.
            if (eUnionInvadeSide == E_UnionInvadeSide.Invader)
            {
                aInvadeSkillInfo.SetSkillInfo(E_UnionInvadeSide.Invader, msg.currTime);
            }
            else if (eUnionInvadeSide == E_UnionInvadeSide.Defender)
            {
                if(msg.guardSkillInfo != null)
                {
                    int nServicesCd = msg.guardSkillInfo.cd > 0 ? (int)(msg.guardSkillInfo.cd - CGameMaster.Instance.CurServerTimeMS) + CTools.TickCount() : 0;
                    aInvadeSkillInfo.SetSkillInfo(E_UnionInvadeSide.Defender, msg.guardSkillInfo.currTime, nServicesCd);
                }
                
            }
        }

        /// <summary>
        /// Periodic ranking refresh: only the three lists and the self row change, while the end
        /// point, side, boss and skill info are kept. It creates missing lists itself, so it does
        /// not depend on SetUp having run first.
        /// </summary>
        public void SetRankInfos(SUpdateInvadeInfoMsg1419 msg)
        {
            if (msg == null)
            {
                return;
            }

            if (ltInvadeInfos == null)
            {
                ltInvadeInfos = new List<CUnionInvadeRankInfo>();
            }
            if (ltGuardInfos == null)
            {
                ltGuardInfos = new List<CUnionInvadeRankInfo>();
            }
            if (ltUnionMonoy == null)
            {
                ltUnionMonoy = new List<CUnionInvadeRankInfo>();
            }

            RankInfoListTrans(msg.invadeInfo, ref ltInvadeInfos);
            RankInfoListTrans(msg.guardInfo, ref ltGuardInfos);
            RankInfoListTrans(msg.unionMoneyInfo, ref ltUnionMonoy);

            if (msg.ownerInfo != null)
            {
                if (SelfRankInfo == null)
                {
                    SelfRankInfo = new CUnionInvadeRankInfo();
                }
                SelfRankInfo.SetUp(msg.ownerInfo);
            }
            else
            {
                SelfRankInfo = null;
            }
        }

        /// <summary>
        /// Syncs the target list to the message in place, reusing row objects. With 5 rows held and
        /// 3 sent, rows 0 to 2 are overwritten and rows 3 and 4 removed; with 1 held and 3 sent,
        /// rows 1 and 2 are appended. A null message list leaves the rows unchanged, and an empty
        /// one clears them.
        /// </summary>
        private void RankInfoListTrans(List<InvadeRankInfo> msgInfos, ref List<CUnionInvadeRankInfo> rankInfos)
        {
            if (msgInfos == null
                || rankInfos == null)
            {
                return;
            }

            int msgInfosCount = msgInfos.Count;
            for (int i = 0; i < msgInfosCount; i++)
            {
                if (rankInfos.Count <= i)
                {
                    CUnionInvadeRankInfo rankInfo = new CUnionInvadeRankInfo();
                    rankInfos.Add(rankInfo);
                }
                rankInfos[i].SetUp(msgInfos[i]);
            }

            int rankInfoCount = rankInfos.Count;
            if (rankInfoCount > msgInfosCount)
            {
                rankInfos.RemoveRange(msgInfosCount, rankInfoCount - msgInfosCount);
            }
        }

        /// <summary>
        /// Drops every child object and list. The next SetUp or SetRankInfos creates fresh ones,
        /// which also discards the boss row cached in the old CUnionInvadeBossInfo.
        /// </summary>
        public void Release()
        {
            nInvadeEndPoint = 0;
            eUnionInvadeSide = E_UnionInvadeSide.None;
            ltInvadeInfos = null;
            ltGuardInfos = null;
            ltUnionMonoy = null;
            SelfRankInfo = null;
            aBossInfo = null;
            aInvadeSkillInfo = null;
        }

        /// <summary>
        /// Handles entry into the boss fight. Player ranks go into ltInvadeInfos and union ranks
        /// into ltGuardInfos, reusing the invasion lists. endTime is converted to a local end point
        /// like surplusTime. The side and ltUnionMonoy are not touched, and the skill price is
        /// always read from the boss cost table with no cooldown.
        /// </summary>
        public void SetUp(SEnterBossFightMsg1434 msg)
        {
            if(msg ==null)
            {
                return;
            }

            if (ltInvadeInfos == null)
            {
                ltInvadeInfos = new List<CUnionInvadeRankInfo>();
            }
            if (ltGuardInfos == null)
            {
                ltGuardInfos = new List<CUnionInvadeRankInfo>();
            }
            if(aBossInfo == null)
            {
                aBossInfo = new CUnionInvadeBossInfo();
            }
            if(aInvadeSkillInfo == null)
            {
                aInvadeSkillInfo = new CUnionInvadeSkillInfo();
            }

            nInvadeEndPoint = msg.endTime > 0 ? (int)(msg.endTime - CGameMaster.Instance.CurServerTimeMS) + CTools.TickCount() : 0;

            RankInfoListTrans(msg.playerRank, ref ltInvadeInfos);
            RankInfoListTrans(msg.unionRank, ref ltGuardInfos);
            if (msg.ownerInfo != null)
            {
                if (SelfRankInfo == null)
                {
                    SelfRankInfo = new CUnionInvadeRankInfo();
                }
                SelfRankInfo.SetUp(msg.ownerInfo);
            }
            else
            {
                SelfRankInfo = null;
            }
            aBossInfo.SetUp(msg.bossInfo);
            aInvadeSkillInfo.SetSkillInfo(E_UnionInvadeSide.None, msg.currTime);
        }

        /// <summary>
        /// Boss fight ranking refresh: fills the same two lists as the boss fight SetUp and updates
        /// or clears the self row, leaving the boss, skill info and end point alone.
        /// </summary>
        public void SetRankInfos(SUpdateFightRankInfoMsg1438 msg)
        {
            if(msg == null)
            {
                return;
            }

            if (ltInvadeInfos == null)
            {
                ltInvadeInfos = new List<CUnionInvadeRankInfo>();
            }
            if (ltGuardInfos == null)
            {
                ltGuardInfos = new List<CUnionInvadeRankInfo>();
            }

            RankInfoListTrans(msg.playerInfos, ref ltInvadeInfos);
            RankInfoListTrans(msg.unionInfos, ref ltGuardInfos);

            if (msg.ownerInfo != null)
            {
                if (SelfRankInfo == null)
                {
                    SelfRankInfo = new CUnionInvadeRankInfo();
                }
                SelfRankInfo.SetUp(msg.ownerInfo);
            }
            else
            {
                SelfRankInfo = null;
            }
        }
    }

    /// <summary>
    /// Final result of an invasion or boss fight: the full rankings, the MVP, the item rewards, the
    /// money percentage and, for invasions, whether the defenders won.
    /// </summary>
    public class CUnionInvadeResultInfo
    {
        public List<CUnionInvadeRankInfo> LtAllInvadeInfos
        {
            get
            {
                return m_ltAllInvadeInfos;
            }
        }

        public List<CUnionInvadeRankInfo> LtAllGuardInfos
        {
            get
            {
                return m_ltAllGuardInfos;
            }
        }

        public CRoleShowInfo MvpCRoleShowInfo
        {
            get
            {
                return m_aMvpCRoleShowInfo;
            }
        }

        public List<ItemNeed> LtItemAward
        {
            get
            {
                return m_ltItemAward;
            }
        }

        public int InvadeMoneyPercent
        {
            get
            {
                return m_nInvadeMoneyPercent;
            }
        }


        /// <summary>
        /// 防守方胜利
        /// </summary>
        public bool IsDefendWin
        {
            get
            {
                return m_bIsDefendWin;
            }
        }

        /// <summary>
        /// Handles the end of an invasion. The MVP and ranking objects are reused across calls. The
        /// reward list is cleared and rebuilt from the message, skipping null entries, so rewards
        /// from an earlier result never carry over.
        /// </summary>
        public void SetUp(SInvadeEndMsg1420 info)
        {
            m_bIsDefendWin = info.result;
            if (m_aMvpCRoleShowInfo == null)
            {
                m_aMvpCRoleShowInfo = new CRoleShowInfo();
            }
            m_aMvpCRoleShowInfo.SetUp(info.info);
            if (m_ltAllInvadeInfos == null)
            {
                m_ltAllInvadeInfos = new List<CUnionInvadeRankInfo>();
            }
            if (m_ltAllGuardInfos == null)
            {
                m_ltAllGuardInfos = new List<CUnionInvadeRankInfo>();
            }
            RankInfoListTrans(info.invadeInfo, ref m_ltAllInvadeInfos);
            RankInfoListTrans(info.guardInfo, ref m_ltAllGuardInfos);
            if (m_ltItemAward == null)
            {
                m_ltItemAward = new List<ItemNeed>();
            }
            if (m_ltItemAward.Count > 0)
            {
                m_ltItemAward.Clear();
            }
            if (info.reward != null)
            {
                int itemCount = info.reward.Count;
                for (int i = 0; i < itemCount; i++)
                {
                    if (info.reward[i] != null)
                    {
                        m_ltItemAward.Add(new ItemNeed(info.reward[i].itemId, info.reward[i].num));
                    }
                }
            }

            // moneyInfo is stored unchanged and exposed as InvadeMoneyPercent.
            m_nInvadeMoneyPercent = info.moneyInfo;
        }

        /// <summary>
        /// Same in-place sync as the battle info's RankInfoListTrans: rows are reused, missing ones
        /// appended, surplus ones removed, and a null message list changes nothing.
        /// </summary>
        private void RankInfoListTrans(List<InvadeRankInfo> msgInfos, ref List<CUnionInvadeRankInfo> rankInfos)
        {
            if (msgInfos == null
                || rankInfos == null)
            {
                return;
            }

            int msgInfosCount = msgInfos.Count;
            for (int i = 0; i < msgInfosCount; i++)
            {
                if (rankInfos.Count <= i)
                {
                    CUnionInvadeRankInfo rankInfo = new CUnionInvadeRankInfo();
                    rankInfos.Add(rankInfo);
                }
                rankInfos[i].SetUp(msgInfos[i]);
            }

            int rankInfoCount = rankInfos.Count;
            if (rankInfoCount > msgInfosCount)
            {
                rankInfos.RemoveRange(msgInfosCount, rankInfoCount - msgInfosCount);
            }
        }

        /// <summary>
        /// Handles the end of a boss fight. Only the player ranking, the MVP and the rewards are
        /// refreshed; the defend-win flag, the guard ranking and the money percentage keep whatever
        /// an earlier call set.
        /// </summary>
        public void SetUp(SInvadeEndMsg1439 info)
        {
            if (m_aMvpCRoleShowInfo == null)
            {
                m_aMvpCRoleShowInfo = new CRoleShowInfo();
            }
            m_aMvpCRoleShowInfo.SetUp(info.info);
            if (m_ltAllInvadeInfos == null)
            {
                m_ltAllInvadeInfos = new List<CUnionInvadeRankInfo>();
            }
            RankInfoListTrans(info.playerInfos, ref m_ltAllInvadeInfos);
            if (m_ltItemAward == null)
            {
                m_ltItemAward = new List<ItemNeed>();
            }
            if (m_ltItemAward.Count > 0)
            {
                m_ltItemAward.Clear();
            }
            if (info.reward != null)
            {
                int itemCount = info.reward.Count;
                for (int i = 0; i < itemCount; i++)
                {
                    if (info.reward[i] != null)
                    {
                        m_ltItemAward.Add(new ItemNeed(info.reward[i].itemId, info.reward[i].num));
                    }
                }
            }
        }



        private bool m_bIsDefendWin;
        private List<CUnionInvadeRankInfo> m_ltAllInvadeInfos;
        private List<CUnionInvadeRankInfo> m_ltAllGuardInfos;
        private CRoleShowInfo m_aMvpCRoleShowInfo;
        private List<ItemNeed> m_ltItemAward;

        private int m_nInvadeMoneyPercent;
    }
}
