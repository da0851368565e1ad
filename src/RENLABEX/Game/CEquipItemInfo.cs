/*
 * Holds the client-side state of one equipment item, built either from a template id or from a
 * server EquipItemInfo message. The message constructor decodes the display name and copies scalar
 * fields. SetupProp then sorts the raw properties into per-category lists and merges the separate
 * minimum and maximum attack entries into one attack property, and SetupRefine copies the refine
 * indexes. SetupStrengthenProp later derives strengthened base values and their GS from
 * ltPropSource, so it depends on SetupProp having run, and SetupProp resets the recorded
 * strengthen level and career to -1. The refining counters in ltPropAdd feed the decompose-return,
 * refine-percent and refine checks.
 */
using RENLABEX.Data;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Game
{
    public class CEquipItemInfo : CItemBaseInfo
    {
        public EEquipItemType eType;

        public bool bIsEquiped;

        /// <summary>
        /// Stays None unless a message sets it, and CanFumo returns false while it is None.
        /// </summary>
        public AuthenticateType eAuthenticateType = AuthenticateType.None;

        /// <summary>
        /// Indexes received from the server, replaced wholesale by SetupRefine. IsRefineProp
        /// searches this list and RefinedCount counts it.
        /// </summary>
        public List<int> ltRefineIndexs = new List<int>();

        /// <summary>
        /// The item's base part (template data, count, uid, binding).
        /// </summary>
        public CItemBaseInfo GetItemBaseInfo()
        {
            return this;
        }

        /// <summary>
        /// Number of refine indexes, or 0 when the list has been set to null.
        /// </summary>
        public int RefinedCount
        {
            get
            {
                if (ltRefineIndexs != null)
                {
                    return ltRefineIndexs.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Every Base-typed prop in message order, including the ids 102 and 103 that are kept out
        /// of ltPropBase. SetupStrengthenProp reads each entry's nPropIndex to look up upgrade
        /// data, so the order and indexes here must match what SetupProp assigned.
        /// </summary>
        public List<CEquipItemPropInfo> ltPropSource = new List<CEquipItemPropInfo>();

        /// <summary>
        /// Base props other than ids 102 and 103, plus the merged attack prop when one exists.
        /// </summary>
        public List<CEquipItemPropInfo> ltPropBase = new List<CEquipItemPropInfo>();

        public List<CEquipItemPropInfo> ltPropAdd = new List<CEquipItemPropInfo>();

        public List<CEquipItemPropInfo> ltPropSpecial = new List<CEquipItemPropInfo>();

        public List<CEquipItemPropInfo> ltPropExclusive = new List<CEquipItemPropInfo>();

        public List<CEquipItemPropInfo> ltPropSuit = new List<CEquipItemPropInfo>();

        public List<CEquipItemPropInfo> ltPropStrengthen = new List<CEquipItemPropInfo>();

        /// <summary>
        /// Filled only by SetupStrengthenProp. SetupProp clears it but never adds to it.
        /// </summary>
        public List<CEquipItemPropInfo> ltPropStrengthenAddBase = new List<CEquipItemPropInfo>();

        public List<CEquipItemPropInfo> ltPropAmuletEquip = new List<CEquipItemPropInfo>();

        public List<CEquipItemPropInfo> ltPropAmuletEquipSpecial = new List<CEquipItemPropInfo>();

        private int _nStrengthenLevel;

        private int gsValue;

        /// <summary>
        /// A value of -1 means no strengthen calculation has run since the last SetupProp.
        /// SetupStrengthenProp stores its career and level here when it finishes.
        /// </summary>
        private int strengthenCaculatedCareer = -1;

        private int strengthenCaculatedLevel = -1;

        /// <summary>
        /// GS that comes from strengthening. nGSValue adds it on top of gsValue.
        /// </summary>
        private int strengthenGSValue;

        private int m_nLimitedTime;

        private int m_nCombineRoleId;

        private string m_strCombineRoleName;

        private int position;

        private int equipPart;

        private int _nDevourExp;

        private int _nDevourLevel;

        private bool _nIsCanBreakThrough;

        /// <summary>
        /// These hide the base class's fields of the same names, so code typed as CItemBaseInfo
        /// reads the base fields, not these. m_strName is the decoded prefix that GetName puts
        /// before the template name, and m_strNameSrc keeps the raw message text for GetNameId.
        /// </summary>
        public new string m_strName = "";

        public new string m_strNameSrc = "";

        public int nStrengthenCaculatedCareer
        {
            get
            {
                return strengthenCaculatedCareer;
            }
            set
            {
                strengthenCaculatedCareer = value;
            }
        }

        public int nStrengthenCaculatedLevel
        {
            get
            {
                return strengthenCaculatedLevel;
            }
            set
            {
                strengthenCaculatedLevel = value;
            }
        }

        /// <summary>
        /// Reading returns strengthen GS plus base GS, but writing sets only the base part. For
        /// example, with strengthenGSValue 40, assigning 100 makes later reads return 140.
        /// </summary>
        public int nGSValue
        {
            get
            {
                return nStrengthenGSValue + gsValue;
            }
            set
            {
                gsValue = value;
            }
        }

        /// <summary>
        /// Base GS alone, without the strengthen contribution.
        /// </summary>
        public int nOriginGSValue
        {
            get
            {
                return gsValue;
            }
        }

        public int nStrengthenGSValue
        {
            get
            {
                return strengthenGSValue;
            }
            set
            {
                strengthenGSValue = value;
            }
        }

        /// <summary>
        /// An absolute point on the CTools.TickCount clock, not a remaining duration. The message
        /// constructor computes it.
        /// </summary>
        public int LimitedTime
        {
            get
            {
                return m_nLimitedTime;
            }
        }

        public int CombineRoleId
        {
            get
            {
                return m_nCombineRoleId;
            }
        }

        public string strCombineRoleName
        {
            get
            {
                return m_strCombineRoleName;
            }
        }

        public int Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        public int EquipPart
        {
            get
            {
                return equipPart;
            }
        }

        public int nStrengthenLevel
        {
            get
            {
                return _nStrengthenLevel;
            }
            set
            {
                _nStrengthenLevel = value;
            }
        }

        public int nDevourExp
        {
            get
            {
                return _nDevourExp;
            }
            set
            {
                _nDevourExp = value;
            }
        }

        public int nDevourLevel
        {
            get
            {
                return _nDevourLevel;
            }
            set
            {
                _nDevourLevel = value;
            }
        }


        public bool nIsCanBreakThrough
        {
            get
            {
                return _nIsCanBreakThrough;
            }
            set
            {
                _nIsCanBreakThrough = value;
            }
        }

        private ItemNeed[] cacheDecomposeBackItems;

        /// <summary>
        /// Each read recomputes the array through SetupDecomposeItems and stores it in the cache
        /// field, so a read always reflects the current ltPropAdd.
        /// </summary>
        public ItemNeed[] decomposeBackItems
        {
            get
            {
                cacheDecomposeBackItems = SetupDecomposeItems();
                return cacheDecomposeBackItems;
            }
        }

        /// <summary>
        /// Only the uid is set beyond what the base constructor sets. Unlike the other
        /// constructors, nExpireTime and nCount are left as the base constructor leaves them.
        /// </summary>
        public CEquipItemInfo(int nItemId, bool bIsBind, string strEquipId)
            : base(nItemId, bIsBind, 0, 0, 0, 0L)
        {
            strUid = strEquipId;
        }

        /// <summary>
        /// Sets nExpireTime to -1 and nCount to 1. Every equipment item built this way is a single
        /// item.
        /// </summary>
        public CEquipItemInfo(int nItemId, bool bIsBind)
            : base(nItemId, bIsBind, 0, 0, 0, 0L)
        {
            nExpireTime = -1;
            nCount = 1;
        }

        /// <summary>
        /// Copies fields one by one. The lists are new, but their elements are shared with the
        /// source, so editing a property object changes both items. _nIsCanBreakThrough is not
        /// copied and starts at false.
        /// </summary>
        public static CEquipItemInfo Clone(CEquipItemInfo copySrc)
        {
            return new CEquipItemInfo(copySrc.nModelId, copySrc.bIsBind)
            {
                strUid = copySrc.strUid,
                nCount = copySrc.nCount,
                nModelId = copySrc.nModelId,
                bIsBind = copySrc.bIsBind,
                nType = copySrc.nType,
                nSubType = copySrc.nSubType,
                nQuality = copySrc.nQuality,
                nExLimitTime = copySrc.nExLimitTime,
                nFloat = copySrc.nFloat,
                nExpireTime = copySrc.nExpireTime,
                nStrengthenCaculatedLevel = copySrc.strengthenCaculatedLevel,
                nStrengthenCaculatedCareer = copySrc.strengthenCaculatedCareer,
                strengthenGSValue = copySrc.strengthenGSValue,
                bIsEquiped = copySrc.bIsEquiped,
                eAuthenticateType = copySrc.eAuthenticateType,
                gsValue = copySrc.gsValue,
                m_nCombineRoleId = copySrc.m_nCombineRoleId,
                m_nLimitedTime = copySrc.m_nLimitedTime,
                m_strCombineRoleName = copySrc.m_strCombineRoleName,
                m_strName = copySrc.m_strName,
                m_strNameSrc = copySrc.m_strNameSrc,
                _nStrengthenLevel = copySrc._nStrengthenLevel,
                position = copySrc.position,
                equipPart = copySrc.equipPart,
                _nDevourExp = copySrc._nDevourExp,
                _nDevourLevel = copySrc._nDevourLevel,
                ltPropSource = CloneList(copySrc.ltPropSource),
                ltPropAdd = CloneList(copySrc.ltPropAdd),
                ltPropBase = CloneList(copySrc.ltPropBase),
                ltPropExclusive = CloneList(copySrc.ltPropExclusive),
                ltPropSpecial = CloneList(copySrc.ltPropSpecial),
                ltPropStrengthen = CloneList(copySrc.ltPropStrengthen),
                ltPropStrengthenAddBase = CloneList(copySrc.ltPropStrengthenAddBase),
                ltPropSuit = CloneList(copySrc.ltPropSuit),
                ltRefineIndexs = CloneList(copySrc.ltRefineIndexs),
                ltPropAmuletEquip = CloneList(copySrc.ltPropAmuletEquip),
                ltPropAmuletEquipSpecial = CloneList(copySrc.ltPropAmuletEquipSpecial)
            };
        }


        /// <summary>
        /// Makes a new list holding the same element references. src must not be null, because its
        /// Count is read directly.
        /// </summary>
        private static List<T> CloneList<T>(List<T> src)
        {
            List<T> ls = new List<T>();
            for (int i = 0; i < src.Count; i++)
            {
                ls.Add(src[i]);
            }
            return ls;
        }

        /// <summary>
        /// Maps sub-type 1 to Weapon, 2 to 5 to Armor, and 6 to 8 to Ornament. Any other value,
        /// including 0 or a negative number, gives None.
        /// </summary>
        public static EEquipItemType GetEquipItemTypeBySubType(int nSubType)
        {
            switch (nSubType)
            {
                case 1:
                    return EEquipItemType.Weapon;
                case 2:
                case 3:
                case 4:
                case 5:
                    return EEquipItemType.Armor;
                case 6:
                case 7:
                case 8:
                    return EEquipItemType.Ornament;
                default:
                    return EEquipItemType.None;
            }
        }

        /// <summary>
        /// msgInfo is dereferenced in the base-constructor call before the null check below runs.
        /// </summary>
        public CEquipItemInfo(message.EquipItemInfo msgInfo)
            : base(msgInfo.itemModelId, msgInfo.isbind == 1, msgInfo.itemType, msgInfo.subType, msgInfo.quality, 0L)
        {
            nExpireTime = -1;
            nCount = 1;
            if (msgInfo != null)
            {
                m_strNameSrc = msgInfo.name;
                if (!string.IsNullOrEmpty(msgInfo.name))
                {
                    // The name is a comma list of text ids. For example, "12,34" becomes the text
                    // for 12 followed by the text for 34, and empty entries such as those in
                    // "12,,34" are skipped.
                    string[] nameParts = msgInfo.name.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    m_strName = "";
                    for (int i = 0; i < nameParts.Length; i++)
                    {
                        int textId = 0;
                        if (int.TryParse(nameParts[i], out textId))
                        {
                            m_strName += CTools.GetTextByStrID(textId);
                        }
                        else
                        {
                            // If any part is not an integer, the whole raw name is used, and text
                            // already appended for earlier parts is discarded.
                            m_strName = msgInfo.name;
                            break;
                        }
                    }
                }
                bIsBind = msgInfo.isbind == 1;
                strUid = msgInfo.equipId;
                nStrengthenLevel = msgInfo.upgradeLevel;
                nDevourExp = msgInfo.devourExp;
                nDevourLevel = msgInfo.devourLevel;
                eAuthenticateType = (AuthenticateType)msgInfo.authenticateType;
                if(msgInfo.propInfo != null)
                    SetupProp(msgInfo.propInfo);
                // Set after SetupProp, which does not touch gsValue, so only the base part of GS
                // changes here.
                nGSValue = msgInfo.GSValue;

                SetupRefine(msgInfo.refiningIndex);
                // The message value is multiplied by 1000 and offset by the current
                // CTools.TickCount() value, so LimitedTime can be compared directly against that
                // clock.
                m_nLimitedTime = msgInfo.litimedTime * 1000 + CTools.TickCount();
                m_nCombineRoleId = msgInfo.combineTitleRoleId;
                m_strCombineRoleName = msgInfo.combineTitleRoleName;
                position = msgInfo.postion;
                equipPart = msgInfo.equipPart;
            }
        }

        /// <summary>
        /// Returns the decoded prefix followed by the template name. It returns an empty string
        /// when the template has no name, even if a prefix exists.
        /// </summary>
        public override string GetName()
        {
            if (base.aModelData.name != null)
            {
                return m_strName + base.aModelData.name;
            }
            return "";
        }

        /// <summary>
        /// Combines the raw, undecoded message name with the template's name_id, separated by "|".
        /// </summary>
        public string GetNameId()
        {
            return m_strNameSrc + "|" + base.aModelData.name_id;
        }

        public override ItemType GetItemType()
        {
            return ItemType.Equip;
        }

        /// <summary>
        /// Two equipment items match when they are the same object or share strUid. Items of any
        /// other item type never match.
        /// </summary>
        public override bool IsSame(CItemBaseInfo aCheck)
        {
            if (aCheck == this)
            {
                return true;
            }
            if (aCheck == null || aCheck.GetItemType() != ItemType.Equip)
            {
                return false;
            }
            return (aCheck as CEquipItemInfo).strUid == strUid;
        }

        /// <summary>
        /// A null list leaves every existing prop list untouched. Otherwise, all ten lists are
        /// rebuilt from scratch, so props from an earlier call never survive.
        /// </summary>
        public void SetupProp(IList<message.EquipItemPropInfo> ltProps)
        {
            if (ltProps != null)
            {
                ltPropSource.Clear();
                ltPropBase.Clear();
                ltPropAdd.Clear();
                ltPropSpecial.Clear();
                ltPropExclusive.Clear();
                ltPropSuit.Clear();
                ltPropStrengthen.Clear();
                ltPropStrengthenAddBase.Clear();
                ltPropAmuletEquip.Clear();
                ltPropAmuletEquipSpecial.Clear();
                // Any earlier strengthen result no longer matches the new props, so the markers go
                // back to "not calculated".
                nStrengthenCaculatedLevel = -1;
                nStrengthenCaculatedCareer = -1;
                CEquipItemPropAtkInfo baseAtkProp = null;
                CEquipItemPropInfo maxAtkProp = null;
                CEquipItemPropInfo minAtkProp = null;
                // Counts Base props only, in arrival order. It gives each Base prop, including ids
                // 102 and 103, the index that SetupStrengthenProp later uses for upgrade lookups.
                int propIndex = 0;
                for (int i = 0; i < ltProps.Count; i++)
                {
                    message.EquipItemPropInfo msgProp = ltProps[i];
                    if (msgProp == null)
                    {
                        continue;
                    }
                    EEquipItemPropType nPropType = (EEquipItemPropType)msgProp.propType;
                    CEquipItemPropInfo prop = null;
                    if (nPropType == EEquipItemPropType.Suit)
                    {
                        // Suit entries are grouped by suitNumIndex into one CEquipItemPropSuit per
                        // index. The list stays sorted by index, and an entry with propId 0 only
                        // ensures that its group exists.
                        CEquipItemPropSuit suitProp = GetSuitPropByPosId(ltPropSuit, msgProp.suitNumIndex);
                        if (suitProp == null)
                        {
                            suitProp = InsertSuitProp(ltPropSuit, msgProp.suitNumIndex);
                        }
                        if (msgProp.propId != 0)
                        {
                            suitProp.AddProp(new CEquipItemPropInfo(msgProp, 0));
                        }
                    }
                    else if (msgProp.propId == 1)
                    {
                        // Attack props are built with the attack-specific type. The Base one is
                        // remembered, so the separate min and max entries can be merged into it
                        // after the loop.
                        CEquipItemPropAtkInfo atkProp = new CEquipItemPropAtkInfo(msgProp);
                        prop = atkProp;
                        if (prop.eType == EEquipItemPropType.Base)
                        {
                             baseAtkProp = atkProp;
                             baseAtkProp.nPropIndex = propIndex;
                             baseAtkProp.nPropQuility = 1;
                        }
                    }
                    else
                    {
                        if (nPropType == EEquipItemPropType.Base)
                        {
                            prop = new CEquipItemPropInfo(msgProp, 1);
                        }
                        else
                        {
                            prop = new CEquipItemPropInfo(msgProp, 0);
                        }
                    }
                    // A suit entry has no standalone prop, so nothing more is done for it here.
                    if (prop == null)
                    {
                        continue;
                    }
                    // Sorts each prop by its own eType. Message props of type StrengthenAddBase,
                    // and types with no branch, are not stored in any list.
                    if (prop.eType == EEquipItemPropType.Base)
                    {
                        // Ids 103 and 102 are held aside rather than put in ltPropBase. They are
                        // folded into the attack prop's maximum and minimum after the loop.
                        if (prop.nPropId == 103)
                        {
                            maxAtkProp = prop;
                            maxAtkProp.nPropIndex = propIndex;
                            propIndex++;
                        }
                        else if (prop.nPropId == 102)
                        {
                            minAtkProp = prop;
                            minAtkProp.nPropIndex = propIndex;
                            propIndex++;
                        }
                        else
                        {
                            ltPropBase.Add(prop);
                            prop.nPropIndex = propIndex;
                            propIndex++;
                        }
                        // Every Base prop, including 102 and 103, also goes into ltPropSource for
                        // the strengthen calculation.
                        ltPropSource.Add(prop);
                    }
                    else if (prop.eType == EEquipItemPropType.Add)
                    {
                        ltPropAdd.Add(prop);
                    }
                    else if (prop.eType == EEquipItemPropType.Special)
                    {
                        ltPropSpecial.Add(prop);
                    }
                    else if (prop.eType == EEquipItemPropType.Exclusive)
                    {
                        ltPropExclusive.Add(prop);
                    }
                    else if (prop.eType == EEquipItemPropType.Strengthen)
                    {
                        ltPropStrengthen.Add(prop);
                    }
                    else if (prop.eType == EEquipItemPropType.StrengthenAddBase)
                    {
                    }
                    else if (prop.eType == EEquipItemPropType.AmuletEquipNormal)
                    {
                        ltPropAmuletEquip.Add(prop);
                    }
                    else if (prop.eType == EEquipItemPropType.AmuletEquipExclusive)
                    {
                        ltPropAmuletEquipSpecial.Add(prop);
                    }
                }
                // When no Base attack prop arrived, a zero-valued one is created and added to
                // ltPropBase, so the min and max still have a holder.
                if (maxAtkProp != null || minAtkProp != null)
                {
                    if (baseAtkProp == null)
                    {
                        baseAtkProp = new CEquipItemPropAtkInfo();
                        baseAtkProp.eType = EEquipItemPropType.Base;
                        baseAtkProp.nPropId = 1;
                        baseAtkProp.fPropValue = 0f;
                        ltPropBase.Add(baseAtkProp);
                    }
                    if (maxAtkProp != null)
                    {
                        // Each bound is the base attack value plus its entry's value. For example,
                        // a base value of 10 with max 5 and min 2 gives a max of 15 and a min of
                        // 12. With only max 5 present, min falls back to 10, and with only min 2
                        // present, max copies min, giving 12.
                        baseAtkProp.fPropValueMax = baseAtkProp.fPropValue + maxAtkProp.fPropValue;
                        baseAtkProp.nPropValueMaxIndex = maxAtkProp.nPropIndex;
                        if (minAtkProp == null)
                        {
                            baseAtkProp.fPropValueMin = baseAtkProp.fPropValue;
                        }
                    }
                    if (minAtkProp != null)
                    {
                        baseAtkProp.fPropValueMin = baseAtkProp.fPropValue + minAtkProp.fPropValue;
                        baseAtkProp.nPropValueMinIndex = minAtkProp.nPropIndex;
                        if (maxAtkProp == null)
                        {
                            baseAtkProp.fPropValueMax = baseAtkProp.fPropValueMin;
                        }
                    }
                }
                // The props changed, so the cached decompose result no longer applies.
                cacheDecomposeBackItems = null;
            }
        }

        /// <summary>
        /// Linear search for the suit group whose SuitPos equals nPosId. It returns null when none
        /// matches.
        /// </summary>
        private CEquipItemPropSuit GetSuitPropByPosId(List<CEquipItemPropInfo> ltSuitProps, int nPosId)
        {
            for (int i = 0; i < ltSuitProps.Count; i++)
            {
                if (ltSuitProps[i] != null && ltSuitProps[i] is CEquipItemPropSuit)
                {
                    CEquipItemPropSuit suitProp = ltSuitProps[i] as CEquipItemPropSuit;
                    if (suitProp.SuitPos == nPosId)
                    {
                        return suitProp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the list ordered by SuitPos. For example, with groups 1 and 3, inserting 2 places
        /// the new group at index 1, before 3. An existing match is returned instead of duplicated.
        /// </summary>
        private CEquipItemPropSuit InsertSuitProp(List<CEquipItemPropInfo> ltSuitProps, int nPosId)
        {
            for (int i = 0; i < ltSuitProps.Count; i++)
            {
                if (ltSuitProps[i] != null && ltSuitProps[i] is CEquipItemPropSuit)
                {
                    CEquipItemPropSuit suitProp = ltSuitProps[i] as CEquipItemPropSuit;
                    if (suitProp.SuitPos == nPosId)
                    {
                        return suitProp;
                    }
                    if (suitProp.SuitPos > nPosId)
                    {
                        suitProp = new CEquipItemPropSuit();
                        suitProp.eType = EEquipItemPropType.Suit;
                        suitProp.SuitPos = nPosId;
                        ltSuitProps.Insert(i, suitProp);
                        return suitProp;
                    }
                }
            }
            // No group has a larger SuitPos, so the new group goes at the end.
            CEquipItemPropSuit newSuitProp = new CEquipItemPropSuit();
            newSuitProp.eType = EEquipItemPropType.Suit;
            newSuitProp.SuitPos = nPosId;
            ltSuitProps.Add(newSuitProp);
            return newSuitProp;
        }

        /// <summary>
        /// Rebuilds ltPropStrengthenAddBase and the strengthen GS for the given level and career.
        /// nStrengthenLevel is updated even when there is no template data, but then GS stays 0 and
        /// the calculated markers keep their old values.
        /// </summary>
        public void SetupStrengthenProp(int strengthenLevel, int career)
        {
            ltPropStrengthenAddBase.Clear();
            strengthenGSValue = 0;
            nStrengthenLevel = strengthenLevel;
            if (base.aModelData != null)
            {
                CEquipItemPropInfo maxAtkProp = null;
                CEquipItemPropInfo minAtkProp = null;
                for (int i = 0; i < ltPropSource.Count; i++)
                {
                    CEquipItemPropInfo item = new CEquipItemPropInfo(ltPropSource[i]);
                    // The upgrade value replaces the source value and is rounded up. For example,
                    // 12.3 becomes 13.
                    float upgradeValue = base.aModelData.equip.getUpgradeDataByIndexAndLevel(ltPropSource[i].nPropIndex, strengthenLevel);
                    item.fPropValue = Mathf.Ceil(upgradeValue);
                    if (item.nPropId == 103)
                    {
                        maxAtkProp = item;
                    }
                    else if (item.nPropId == 102)
                    {
                        minAtkProp = item;
                    }
                    else
                    {
                        ltPropStrengthenAddBase.Add(item);
                    }
                }
                // The attack entry is always appended, even when neither 102 nor 103 was present,
                // in which case its bounds are not set here. Its bounds follow the same fallback
                // as in SetupProp, but start from 0.
                CEquipItemPropAtkInfo atkProp = new CEquipItemPropAtkInfo();
                atkProp.eType = EEquipItemPropType.StrengthenAddBase;
                atkProp.nPropId = 1;
                atkProp.fPropValue = 0f;
                if (maxAtkProp != null)
                {
                    atkProp.fPropValueMax = atkProp.fPropValue + maxAtkProp.fPropValue;
                    if (minAtkProp == null)
                    {
                        atkProp.fPropValueMin = atkProp.fPropValue;
                    }
                }
                if (minAtkProp != null)
                {
                    atkProp.fPropValueMin = atkProp.fPropValue + minAtkProp.fPropValue;
                    if (maxAtkProp == null)
                    {
                        atkProp.fPropValueMax = atkProp.fPropValueMin;
                    }
                }
                ltPropStrengthenAddBase.Add(atkProp);
                // Each value is weighted by its PropertyData entry for the career and summed. The
                // attack entry uses the 103 weight for its maximum and the 102 weight for its
                // minimum, and ids with no PropertyData entry add nothing.
                float gsSum = 0f;
                for (int j = 0; j < ltPropStrengthenAddBase.Count; j++)
                {
                    if (ltPropStrengthenAddBase[j] is CEquipItemPropAtkInfo)
                    {
                        CEquipItemPropAtkInfo atkItem = ltPropStrengthenAddBase[j] as CEquipItemPropAtkInfo;
                        PropertyData propertyData = null;
                        if (AData<PropertyData>.Dict.TryGetValue(103, out propertyData))
                        {
                            gsSum += atkItem.fPropValueMax * propertyData.GetValueByCareer(career);
                        }
                        if (AData<PropertyData>.Dict.TryGetValue(102, out propertyData))
                        {
                            gsSum += atkItem.fPropValueMin * propertyData.GetValueByCareer(career);
                        }
                    }
                    else if (ltPropStrengthenAddBase[j] != null)
                    {
                        CEquipItemPropInfo propItem = ltPropStrengthenAddBase[j];
                        PropertyData itemPropertyData = null;
                        if (AData<PropertyData>.Dict.TryGetValue(propItem.nPropId, out itemPropertyData))
                        {
                            gsSum += propItem.fPropValue * itemPropertyData.GetValueByCareer(career);
                        }
                    }
                }
                // The total is rounded up, so for example 57.2 becomes 58. The level and career
                // are then recorded, so callers can tell which inputs produced the current result.
                strengthenGSValue = (int)Mathf.Ceil(gsSum);
                nStrengthenCaculatedLevel = strengthenLevel;
                nStrengthenCaculatedCareer = career;
            }
        }

        private void SetJewelProp()
        {
        }

        public bool IsAmuletEquip()
        {
            // Series 3 is the value treated as an amulet. A missing template or equip data gives
            // false instead of throwing.
            if (base.aModelData != null && base.aModelData.equip != null && base.aModelData.equip.series == 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Refining requires a series other than 2 and at least one Add prop.
        /// </summary>
        public bool CanRefine()
        {
            if (base.aModelData.equip.series == 2)
            {
                return false;
            }
            if (ltPropAdd == null || ltPropAdd.Count <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run in order: series 2 is rejected, an unauthenticated item is rejected, and
        /// series 3 needs the amuletfumo config flag to be non-zero. Finally, the template quality
        /// must reach enchant_equip_quality.
        /// </summary>
        public bool CanFumo()
        {
            if (base.aModelData.equip.series == 2)
            {
                return false;
            }
            if (eAuthenticateType == AuthenticateType.None)
            {
                return false;
            }
            if (base.aModelData.equip.series == 3 && GameConfigData.Get().amuletfumo == 0)
            {
                return false;
            }
            return base.aModelData.quality >= GameConfigData.Get().enchant_equip_quality;
        }

        /// <summary>
        /// Replaces the indexes with a copy of the given list. A null or empty list leaves the item
        /// with no refine indexes.
        /// </summary>
        public void SetupRefine(IList<int> ltRefines)
        {
            ltRefineIndexs.Clear();
            if (ltRefines != null && ltRefines.Count > 0)
            {
                for (int i = 0; i < ltRefines.Count; i++)
                {
                    ltRefineIndexs.Add(ltRefines[i]);
                }
            }
        }

        /// <summary>
        /// Sums the items returned for each Add prop's refining progress. Progress is spent tier by
        /// tier using refining_color_level, and each tier's costs are scaled by
        /// refining_costs_back_ratio. Counts for the same item id are merged, and the output order
        /// follows dictionary enumeration, not a sort.
        /// </summary>
        public ItemNeed[] SetupDecomposeItems()
        {
            Dictionary<int, int> backCounts = new Dictionary<int, int>();
            for (int i = 0; i < ltPropAdd.Count; i++)
            {
                int remaining = ltPropAdd[i].nPropRefining;
                for (int j = 0; j < base.aModelData.equip.refining_color_level.Length; j++)
                {
                    // A tier is fully paid only when progress strictly exceeds its size. For
                    // example, with tiers of 10 and progress 25, tiers 0 and 1 count 10 each and
                    // tier 2 counts the remaining 5. Progress of exactly 10 is counted as a
                    // partial tier 0 of 10. Any progress beyond all tiers returns nothing extra.
                    if (remaining > base.aModelData.equip.refining_color_level[j])
                    {
                        remaining -= base.aModelData.equip.refining_color_level[j];
                        ItemNeed[] costs = base.aModelData.equip.refining_costs[j];
                        foreach (ItemNeed cost in costs)
                        {
                            // Rounds up per cost entry. For example, 2 items times a tier size of
                            // 10 times a ratio of 0.5 gives 10.
                            int backCount = Mathf.CeilToInt((float)cost.nNumber * base.aModelData.equip.refining_color_level[j] * base.aModelData.equip.refining_costs_back_ratio[j]);
                            if (backCounts.ContainsKey(cost.nItemDataID))
                            {
                                backCounts[cost.nItemDataID] += backCount;
                            }
                            else
                            {
                                backCounts.Add(cost.nItemDataID, backCount);
                            }
                        }
                        continue;
                    }
                    // The last, partial tier. Zero progress still adds its item ids, with a count
                    // of 0.
                    ItemNeed[] lastCosts = base.aModelData.equip.refining_costs[j];
                    foreach (ItemNeed lastCost in lastCosts)
                    {
                        int lastBackCount = Mathf.CeilToInt((float)lastCost.nNumber * remaining * base.aModelData.equip.refining_costs_back_ratio[j]);
                        if (backCounts.ContainsKey(lastCost.nItemDataID))
                        {
                            backCounts[lastCost.nItemDataID] += lastBackCount;
                        }
                        else
                        {
                            backCounts.Add(lastCost.nItemDataID, lastBackCount);
                        }
                    }
                    break;
                }
            }
            ItemNeed[] result = new ItemNeed[backCounts.Count];
            using (Dictionary<int, int>.Enumerator enumerator = backCounts.GetEnumerator())
            {
                int index = 0;
                while (enumerator.MoveNext())
                {
                    ItemNeed item = new ItemNeed();
                    item.nItemDataID = enumerator.Current.Key;
                    item.nNumber = enumerator.Current.Value;
                    result[index] = item;
                    index++;
                }
            }
            return result;
        }

        /// <summary>
        /// Linear search, so a repeated index is simply found at its first occurrence.
        /// </summary>
        public bool IsRefineProp(int nIndex)
        {
            if (ltRefineIndexs == null)
            {
                return false;
            }
            for (int i = 0; i < ltRefineIndexs.Count; i++)
            {
                int refineIndex = ltRefineIndexs[i];
                if (nIndex == refineIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Total refining progress divided by the maximum possible, which is
        /// refining_color_level_count for each Add prop. For example, a maximum of 30 with two
        /// props at 15 and 30 gives 45/60 = 0.75. It returns 0 when there are no Add props.
        /// </summary>
        public float GetRefinedPercent()
        {
            int total = base.aModelData.equip.refining_color_level_count * ltPropAdd.Count;
            if (total == 0)
            {
                return 0f;
            }
            int refined = 0;
            for (int i = 0; i < ltPropAdd.Count; i++)
            {
                refined += ltPropAdd[i].nPropRefining;
            }
            return (float)refined / (float)total;
        }

        /// <summary>
        /// True when at least one Add prop has any refining progress.
        /// </summary>
        public bool IsRefined()
        {
            if (ltPropAdd != null)
            {
                for (int i = 0; i < ltPropAdd.Count; i++)
                {
                    if (ltPropAdd[i].nPropRefining > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
