/*
 * Turns server red-packet messages into client-side objects for display. CRedBag holds one packet.
 * It is built either from a send message that carries owner details or from the listing info
 * alone, and it gets its claim details later through SetRedBagInfo when a grab result arrives.
 * CRedBagOutInfo keeps the listing data (type, state, note, timing, command) and resolves display
 * names from the text table. CRedBagInfo keeps the claim result and its claimant list, and flags
 * the best share once while it is being built. WarehouseRedBag is a separate, smaller record built
 * from a system packet message.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using message;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// Snapshot of one packet's listing data. After construction only the state can change, through
    /// SetRedBagState, while nHonorLevel is a public field any caller can write.
    /// </summary>
    public class CRedBagOutInfo
    {
        public string RedPacketNote
        {
            get { return m_sRedPacketNote; }
        }
        private string m_sRedPacketNote = "";
        private RedBagType m_Type;
        private int m_iSurplusTime;
        private int m_iCreateTime;
        public int nHonorLevel;
        private bool m_bIsCommandRedbag = false;

        public RedBagType Type
        {
            get { return m_Type; }
        }

        public string RedBagName
        {
            get
            {
                // Maps the packet type to a text-table entry. A missing entry returns a fallback
                // string naming the missing key instead of throwing. None, and any integer outside
                // the enum, fall to the fixed fallback text, because the constructor casts the raw
                // type without checking it.
                switch (m_Type)
                {
                    case RedBagType.None:
                        return "类型不对大兄弟";
                    case RedBagType.World:
                        if(AData<TxtData>.Dict.ContainsKey(90100197))
                        {
                            return AData<TxtData>.Dict[90100197].Txt;
                        }
                        return "90100197ID不对大兄弟";
                    case RedBagType.Guild:
                        if (AData<TxtData>.Dict.ContainsKey(90100198))
                        {
                            return AData<TxtData>.Dict[90100198].Txt;
                        }
                        return "90100198ID不对大兄弟";
                    case RedBagType.Dragon:
                        if (AData<TxtData>.Dict.ContainsKey(90100199))
                        {
                            return AData<TxtData>.Dict[90100199].Txt;
                        }
                        return "90100199ID不对大兄弟";
                    default:
                        return "类型不对大兄弟";
                }
            }
        }

        public string RedBagNameSmall
        {
            get
            {
                // Uses the same lookup pattern as RedBagName, with a separate text key for each
                // type, for the shorter label.
                switch (m_Type)
                {
                    case RedBagType.None:
                        return "类型不对大兄弟";
                    case RedBagType.World:
                        if (AData<TxtData>.Dict.ContainsKey(90095984))
                        {
                            return AData<TxtData>.Dict[90095984].Txt;
                        }
                        return "90095984ID不对大兄弟";
                    case RedBagType.Guild:
                        if (AData<TxtData>.Dict.ContainsKey(90096053))
                        {
                            return AData<TxtData>.Dict[90096053].Txt;
                        }
                        return "90096053ID不对大兄弟";
                    case RedBagType.Dragon:
                        if (AData<TxtData>.Dict.ContainsKey(90096054))
                        {
                            return AData<TxtData>.Dict[90096054].Txt;
                        }
                        return "90096054ID不对大兄弟";
                    default:
                        return "类型不对大兄弟";
                }
            }
        }

        private string m_sRedPacketId = "";
        public string RedPacketId
        {
            get { return m_sRedPacketId; }
        }

        private string m_sOwnerName = "";
        public string OwnerName
        {
            get { return m_sOwnerName; }
        }

        /// <summary>
        /// Starts as HasBeenReceived, but the constructor overwrites it with the state from the
        /// server record.
        /// </summary>
        private RedBagState m_eRedBagState = RedBagState.HasBeenReceived;
        public RedBagState eRedBagState
        {
            get { return m_eRedBagState; }
        }
        
        public int SurplusTime
        {
            get { return m_iSurplusTime; }
        }

        public int CreateTime
        {
            get { return m_iCreateTime; }
        }

        public bool IsCommandRedbag
        {
            get { return m_bIsCommandRedbag; }
        }

        private string m_strCommand = "";
        public string Command
        {
            get { return m_strCommand; }
        }

        private string m_txtParaDataMsg = "";
        public string TxtParaDataMsg
        {
            get { return m_txtParaDataMsg; }
        }
        
        /// <summary>
        /// Copies every field from the server record. The note and message pass through CTools to
        /// become display strings, while type and state are cast straight from their integer
        /// values.
        /// </summary>
        public CRedBagOutInfo(RedPacketOutInfo redPacketOutInfo)
        {
            m_iSurplusTime = redPacketOutInfo.surplusTime;
            m_sRedPacketNote = CTools.GetStringByTxtParamData(redPacketOutInfo.redPacketNote);
            m_Type = (RedBagType)redPacketOutInfo.type;
            m_sRedPacketId = redPacketOutInfo.redPacketId;
            m_eRedBagState = (RedBagState)redPacketOutInfo.state;
            m_sOwnerName = redPacketOutInfo.ownerName;
            m_iCreateTime = redPacketOutInfo.createTime;
            nHonorLevel = redPacketOutInfo.powerRankLevel;
            m_bIsCommandRedbag = redPacketOutInfo.isCommand;
            m_strCommand = redPacketOutInfo.commandStr;
            m_txtParaDataMsg = CTools.GetStringByTxtParamData(redPacketOutInfo.txtParaDataMsg);
        }

        /// <summary>
        /// 改变红包状态
        /// </summary>
        /// <param name="RedBagState"></param>
        public void SetRedBagState(RedBagState RedBagState)
        {
            m_eRedBagState = RedBagState;
        }
    }

    /// <summary>
    /// Claim result for one packet, built from a grab result message: owner details, total money,
    /// share count, currency item id and the claimant list.
    /// </summary>
    public class CRedBagInfo
    {
        private int m_iOwnerId;
        private int m_iOwnerSex;
        private int m_iOwnerCareer;
        private int m_iMoney;
        private int m_iNum;
        private int m_iMoneyType;

        public int OwnerId
        {
            get { return m_iOwnerId; }
        }

        public int OwnerSex
        {
            get { return m_iOwnerSex; }
        }

        public int OwnerCareer
        {
            get { return m_iOwnerCareer; }
        }

        public int Money
        {
            get { return m_iMoney; }
        }

        public int Num
        {
            get { return m_iNum; }
        }

        public int MoneyType
        {
            get { return m_iMoneyType; }
        }
        
        //获取红包货币Icon
        public SourceData MoneyIcon
        {
            // Treats the currency type as an item id in the item table and returns null when that
            // id has no entry, so callers must handle a missing icon.
            get
            {
                if (AData<ItemBaseData>.Dict.ContainsKey(m_iMoneyType))
                {
                    return AData<ItemBaseData>.Dict[m_iMoneyType].icon;
                }
                return null;
            }
        }

        //是否推荐提示
        void IsOptimal()
        {
            // Sets bIsOptimal on each claimant so that at most one share is flagged as best.
            // Nothing is flagged until the list holds at least m_iNum shares, and nothing is
            // flagged when two or more shares all hold the same amount. Example with m_iNum 3:
            // shares 4,4,4 flag none, shares 2,9,5 flag the 9, and only two claimed shares flag
            // none. One claimed share with m_iNum 1 is flagged, because the all-equal rule needs
            // more than one entry.
            int iCount = m_ArrPartList.Count;
            if (m_ArrPartList.Count>= m_iNum)
            {
                // bIsSame stays true only if every share equals the first share's amount.
                bool bIsSame = true;
                int  iMoney  = m_ArrPartList[0].Money;
                for (int i = 0; i < iCount; i++)
                {
                    if (m_ArrPartList[i].Money != iMoney)
                    {
                        bIsSame = false;
                        break;
                    }
                }
                if (bIsSame&&iCount>1&& m_ArrPartList[0].Money == m_ArrPartList[1].Money)
                {
                    for (int i = 0; i < iCount; i++)
                    {
                        m_ArrPartList[i].bIsOptimal = false;
                    }
                }
                else
                {
                    List<CRedPacketParticipantsInfo> newList = new List<CRedPacketParticipantsInfo>();
                    // Ascending copy sorted by money. It is used only to read the maximum at its
                    // last index, and marking still walks the original list so display order is
                    // kept.
                    newList = m_ArrPartList.OrderBy(x => x.Money).ToList();
                    // FirstCheck is cleared after the first match, so only the first claimant tied at
                    // the maximum is marked best, e.g. shares 3,7,7 mark only the first seven.
                    bool FirstCheck = true;


                    //找出最大值
                    for (int i = 0; i < iCount; i++)
                    {
                        if (m_ArrPartList[i].Money == newList[iCount-1].Money && FirstCheck)
                        { 
                            m_ArrPartList[i].bIsOptimal = true;
                            FirstCheck = false;
                        }
                        else
                        {
                            m_ArrPartList[i].bIsOptimal = false;
                        }
                    }
                }
            }
            else
            {
                // Clears earlier flags while the packet is not fully claimed, so a best marker
                // never shows on a partial list.
                for (int i = 0; i < iCount; i++)
                {
                    m_ArrPartList[i].bIsOptimal = false;
                }
            }
        }


        /// <summary>
        /// Claimants in display order. The constructor fills this list in the reverse of the
        /// server's order.
        /// </summary>
        private List<CRedPacketParticipantsInfo> m_ArrPartList = new List<CRedPacketParticipantsInfo>();

        public List<CRedPacketParticipantsInfo> ArrPartList
        {
            get { return m_ArrPartList; }
        }

        public CRedPacketParticipantsInfo GetOnePlayerInfo(int PlayerId)
        {
            // Linear search by participant id that returns the first match, or null when that
            // player has no share in this packet.
            int iCount = m_ArrPartList.Count;
            for (int count = 0; count < iCount; count++)
            {
                if (m_ArrPartList[count].PartId == PlayerId)
                {
                    return m_ArrPartList[count];
                }
            }
            return null;
        }

        public CRedBagInfo(SGrabRedPacketResultMsg984 obj)
        {
            
            m_iOwnerId = obj.redPacketInInfo.ownerId;
            m_iOwnerSex = obj.redPacketInInfo.ownerSex;
            m_iOwnerCareer = obj.redPacketInInfo.ownerCareer;
            m_iMoney = obj.redPacketInInfo.money;
            m_iNum = obj.redPacketInInfo.num;
            m_iMoneyType = obj.redPacketInInfo.moneyType;
            m_ArrPartList = new List<CRedPacketParticipantsInfo>();
            
            // Every field, m_iNum included, is set before the list is filled, because IsOptimal at
            // the end compares the list size with m_iNum.
            int iCount = obj.redPacketInInfo.partList.Count;
            for (int count = 0; count < iCount; count++)
            {
                // Reads the server list from its end, so stored order is reversed: server entries
                // A,B,C are stored as C,B,A, and GetOnePlayerInfo then finds matches in that
                // reversed order.
                CRedPacketParticipantsInfo ptest = new CRedPacketParticipantsInfo(obj.redPacketInInfo.partList[iCount - count - 1]);
                m_ArrPartList.Add(ptest);
            }
            // Runs once, at construction. Changes made to the list through ArrPartList afterwards
            // do not recompute the flags.
            IsOptimal();
        }
    }

    /// <summary>
    /// Pairs the listing info with the claim details for one packet. RedBagInfo stays null until
    /// SetRedBagInfo is called, so readers must check it before use.
    /// </summary>
    public class CRedBag
    {
        private int m_iOwnerId;
        public int OwnerId
        {
            get { return m_iOwnerId; }
        }

        private int m_iOwnerSex;
        public int OwnerSex
        {
            get { return m_iOwnerSex; }
        }

        private int m_iOwnerCareer;
        public int OwnerCareer
        {
            get { return m_iOwnerCareer; }
        }

        /// <summary>
        /// Plain flag with a public setter. Nothing in this class reads or changes it apart from
        /// the accessors.
        /// </summary>
        private bool m_iGrabRedEnvelopes = false;
        public bool GrabRedEnvelopes
        {
            get { return m_iGrabRedEnvelopes; }
            set { m_iGrabRedEnvelopes = value; }
        }
        private CRedBagOutInfo m_sRedBagOutInfo;
        public CRedBagOutInfo RedBagOutInfo
        {
            get { return m_sRedBagOutInfo; }
        }
        private CRedBagInfo m_aRedBagInfo;
        public CRedBagInfo RedBagInfo
        {
            get { return m_aRedBagInfo; }
        }

        private int m_nLevelNum = 0;
        public int LevelNum
        {
            get { return m_nLevelNum; }
        }

        private int m_nPeakLevelNum = 0;
        public int PeakLevelNum
        {
            get { return m_nPeakLevelNum; }
        }
        
        private int m_nHeadFrameId = 0;
        public int nHeadFrameId
        {
            get { return m_nHeadFrameId; }
        }

        private int m_nChatPopId = 0;
        public int nChatPopId
        {
            get { return m_nChatPopId; }
        }

        /// <summary>
        /// Full constructor for a packet announced with its owner. It copies the owner's level,
        /// peak level, head frame and chat pop ids and wraps the listing info.
        /// </summary>
        public CRedBag(SSendInRedPacketMsg982 obj)
        {
            m_nLevelNum = obj.ownerLevel;
            m_nPeakLevelNum = obj.ownerPeakLevel;
            m_iOwnerId = obj.ownerId;
            m_iOwnerSex = obj.ownerSex;
            m_iOwnerCareer = obj.ownerCareer;
            m_sRedBagOutInfo = new CRedBagOutInfo(obj.redPacketOutInfo);
            m_nHeadFrameId = obj.ownerHeadFrameId;
            m_nChatPopId = obj.ownerChatPopId;
        }

        /// <summary>
        /// Builds from listing info alone, so owner id, sex, career, levels, head frame and chat
        /// pop ids all stay zero.
        /// </summary>
        public CRedBag(RedPacketOutInfo aRedPacketOutInfo)
        {
            m_sRedBagOutInfo = new CRedBagOutInfo(aRedPacketOutInfo);
        }

        public void SetRedPacketOutInfo(RedPacketOutInfo aRedPacketOutInfo)
        {
            // Replaces the listing info with a new object, so any state set earlier through
            // SetRedBagState on the old object is lost.
            m_sRedBagOutInfo = new CRedBagOutInfo(aRedPacketOutInfo);
        }

        public void SetRedBagInfo(SGrabRedPacketResultMsg984 obj)
        {
            // Builds a fresh claim result on each call, so the claimant list and best-share flags
            // reflect only the latest message.
            m_aRedBagInfo = null;
            m_aRedBagInfo = new CRedBagInfo(obj);
        }
    }

    /// <summary>
    /// Record for a system packet. The starting values 1 and 2 are overwritten by the constructor,
    /// which is the only way to create one.
    /// </summary>
    public class WarehouseRedBag
    {
        private int m_iModelId = 1;
        public int ModelId
        {
            get { return m_iModelId; }
        }

        private int m_iSurplusTime = 2;
        public int SurplusTime
        {
            get { return m_iSurplusTime; }
        }

        private string m_sRedPacketId = "";
        public string RedPacketId
        {
            get { return m_sRedPacketId; }
        }

        public WarehouseRedBag(SysRedPacketInfo obj)
        {
            m_iModelId = obj.modelId;
            m_iSurplusTime = obj.surplusTime;
            m_sRedPacketId = obj.redPacketId;
        }
    }
}
