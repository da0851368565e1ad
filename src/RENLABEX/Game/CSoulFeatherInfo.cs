/*
 * Keeps one soul feather's server state (id, activation, strengthen id and exp, awakened ids, slot
 * parts) and answers UI questions from it by joining that state with AData table rows. SetUp fills
 * everything from a WingSoulFeather message, and the SetUpByMsg methods then patch single fields
 * as later messages arrive. The IsCan checks combine activation, table rows and the item check in
 * ItemLogic, and IsHaveRedPoint ORs all four. The property getters sum attribute lists per id; two
 * of them write into shared reusable buffers, so each returned list is overwritten by the next
 * call of either getter.
 */
using RENLABEX.Data;
using LiteExtra;
using message;
using System.Collections.Generic;
namespace RENLABEX.Game
{
    public class CSoulFeatherInfo
    {
        public int nSoulFeatherId;
        public bool bActivateState;
        public int nStrengthenId;
        public int nStrengthenExp;
        public List<int> ltAwakenIds;
        public List<CSoulFeatherPartInfo> ltParts;

        /// <summary>
        /// Cached only when the lookup finds a row; a missing id is looked up again on every
        /// access. SetUp clears it so a new nSoulFeatherId takes effect.
        /// </summary>
        WingsSoulFeatherData m_aMainData = null;
        public WingsSoulFeatherData MainData
        {
            get 
            {
                if (m_aMainData == null)
                {
                    AData<WingsSoulFeatherData>.Dict.TryGetValue(nSoulFeatherId, out m_aMainData);
                }
                return m_aMainData; 
            }
        }
        /// <summary>
        /// Not cached, so a new nStrengthenId from SetUpByMsg2652 is seen on the next read without
        /// any reset.
        /// </summary>
        public WingsSoulFeatherStrengthenData StrengthenData
        {
            get
            {
                WingsSoulFeatherStrengthenData data = null;
                AData<WingsSoulFeatherStrengthenData>.Dict.TryGetValue(nStrengthenId, out data);
                return data;
            }
        }
        public void SetUp(WingSoulFeather info)
        {
            nSoulFeatherId = info.soulFeatherId;
            bActivateState = info.activateState;
            nStrengthenId = info.soulFeatherStrengthenId;
            // Takes the message's list itself, not a copy, so SetUpByMsg2654 later adds to that
            // same list.
            ltAwakenIds = info.soulFeatherWake;
            nStrengthenExp = info.strengthenExpValue;

            // A null slot list leaves the feather with no parts (ltParts null), which makes
            // IsCanPartStrengthen, IsCanActivate and GetPartsProperties take their empty paths.
            if (info.soulFeatherSlot != null)
            {
                if (ltParts == null)
                {
                    ltParts = new List<CSoulFeatherPartInfo>();
                }
                else
                {
                    // The list instance is reused but filled with new part objects, so references
                    // to old CSoulFeatherPartInfo objects go stale.
                    ltParts.Clear();
                }
                CSoulFeatherPartInfo tmpPart = null;
                for (int i = 0; i < info.soulFeatherSlot.Count; i++)
                {
                    tmpPart = new CSoulFeatherPartInfo();
                    tmpPart.SetUp(info.soulFeatherSlot[i]);
                    ltParts.Add(tmpPart);
                }
            }
            else
            {
                ltParts = null;
            }

            m_aMainData = null;
        }
        /// <summary>
        /// Sets the level of the first part whose slot id matches; if ltParts is null or no slot
        /// matches, the message is ignored.
        /// </summary>
        public void SetUpByMsg2648(SSoulFeatherSlotLevel2648 msg)
        {
            if (ltParts != null)
            {
                for (int i = 0; i < ltParts.Count; i++)
                {
                    if (ltParts[i].nSoulFeatherSlotId == msg.soulFeatherSlot.soulFeatherSlotId)
                    {
                        ltParts[i].nLevel = msg.soulFeatherSlot.level;
                        break;
                    }
                }
            }
        }
        public void SetUpByMsg2650(SSoulFeatherSlotActivate2650 msg)
        {
            bActivateState = msg.activateState;
        }
        public void SetUpByMsg2652(SSoulFeatherStrengthen2652 msg)
        {
            nStrengthenId = msg.soulFeatherStrengthenId;
            nStrengthenExp = msg.strengthenExpValue;
        }
        /// <summary>
        /// Adds the awakened id only once; a repeated message leaves the list unchanged.
        /// </summary>
        public void SetUpByMsg2654(SSoulFeatherWake2654 msg)
        {
            if (ltAwakenIds == null)
            {
                ltAwakenIds = new List<int>();
            }
            if (!ltAwakenIds.Exists(p => { return p == msg.soulFeatherWake; }))
            {
                ltAwakenIds.Add(msg.soulFeatherWake);
            }
        }

        /// <summary>
        /// Returns the first id in hy_jx, in table order, that is not yet awakened. For example,
        /// hy_jx {101,102,103} with 101 awakened gives 102. Returns 0 when every id is awakened or
        /// there is no table row or hy_jx.
        /// </summary>
        public int GetNextAwakenId()
        {
            if (MainData != null && MainData.hy_jx != null)
            {
                for (int i = 0; i < MainData.hy_jx.Length; i++)
                {
                    if (ltAwakenIds == null || !ltAwakenIds.Contains(MainData.hy_jx[i]))
                    {
                        return MainData.hy_jx[i];
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Uses the hy_amplification of the last hy_jx entry that is awakened and has an awaken
        /// row, scanning from the end. For example, with hy_jx {101,102,103} and 101 and 102
        /// awakened, it uses 102's value, or 101's if 102 has no row. Otherwise it falls back to
        /// the main row's hy_amplification, and returns 0 without a main row.
        /// </summary>
        public int GetCurAvatarId()
        {
            if (MainData != null)
            {
                if (MainData.hy_jx != null)
                {
                    if (ltAwakenIds == null || ltAwakenIds.Count == 0)
                    {
                        return MainData.hy_amplification;
                    }
                    else
                    {
                        int maxAwakenId = 0;
                        for (int i = MainData.hy_jx.Length - 1; i >= 0; i--)
                        {
                            if (ltAwakenIds.Contains(MainData.hy_jx[i]))
                            {
                                maxAwakenId = MainData.hy_jx[i];
                                WingsSoulFeatherAwakenData awakenData = null;
                                AData<WingsSoulFeatherAwakenData>.Dict.TryGetValue(maxAwakenId, out awakenData);
                                if (awakenData != null)
                                {
                                    return awakenData.hy_amplification;
                                }
                            }
                        }
                        return MainData.hy_amplification;
                    }
                }
                else
                {
                    return MainData.hy_amplification;
                }
            }
            return 0;
        }

        /// <summary>
        /// True only when the feather is activated, its strengthen row exists, and that row's
        /// fortified_consume array is non-null and judged affordable.
        /// </summary>
        public bool IsCanStrengthen()
        {
            if (!bActivateState)
            {
                return false;
            }

            WingsSoulFeatherStrengthenData tmpData = StrengthenData;
            if (tmpData != null)
            {
                ItemNeed[] materialConsume = tmpData.fortified_consume;
                if (materialConsume != null)
                {
                    return CGameMaster.Instance.MoudlePlay.ItemLogic.CheckConsumeItemEnough(materialConsume);
                }
            }

            return false;
        }

        /// <summary>
        /// Needs activation and a strengthen row. The awaken row's hz_level_condition must not
        /// exceed the current strengthen row's hz_level, and then its consume_materials must be
        /// affordable. An id with no awaken row, such as the 0 that GetNextAwakenId returns when
        /// all ids are awakened, gives false.
        /// </summary>
        public bool IsCanAwaken(int nAwakenId)
        {
            if (!bActivateState || StrengthenData == null)
            {
                return false;
            }

            WingsSoulFeatherAwakenData awakenData = null;
            if (AData<WingsSoulFeatherAwakenData>.Dict.TryGetValue(nAwakenId, out awakenData) && awakenData != null)
            {
                if (awakenData.hz_level_condition > StrengthenData.hz_level)
                {
                    return false;
                }
                ItemNeed[] materialConsume = awakenData.consume_materials;
                return CGameMaster.Instance.MoudlePlay.ItemLogic.CheckConsumeItemEnough(materialConsume);
            }

            return false;
        }

        public bool IsCanPartStrengthen()
        {
            if (ltParts != null)
            {
                for (int i = 0; i < ltParts.Count; i++)
                {
                    if (ltParts[i].IsCanUpgrade())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Already activated gives false. Otherwise every part must report IsLevelMax, so an empty
        /// part list gives true while a null one gives false.
        /// </summary>
        public bool IsCanActivate()
        {
            if (bActivateState)
            {
                return false;
            }
            if (ltParts != null)
            {
                bool isAllMax = true;
                for (int i = 0; i < ltParts.Count; i++)
                {
                    if (!ltParts[i].IsLevelMax)
                    {
                        isAllMax = false;
                    }
                }
                return isAllMax;
            }
            return false;
        }

        /// <summary>
        /// Short-circuits left to right, so later checks run only while earlier ones are false.
        /// </summary>
        public bool IsHaveRedPoint()
        {
            if (IsCanStrengthen() || IsCanAwaken(GetNextAwakenId()) || IsCanPartStrengthen() || IsCanActivate())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scratch map shared by GetPartsProperties and GetAwakenProperties; each clears it before
        /// summing.
        /// </summary>
        Dictionary<int, int> _DictCache = new Dictionary<int, int>();
        List<IdAndIntValue> _ltPartsPropInfos = new List<IdAndIntValue>();
        List<IdAndIntValue> _ltAwakenPropInfos = new List<IdAndIntValue>();
        /// <summary>
        /// Returns the strengthen row's own fortified_attribute list, not a copy, or null when not
        /// activated or the row is missing.
        /// </summary>
        public List<IdAndIntValue> GetStrengthenProperties()
        {
            bool bRet = bActivateState;
            if (!bRet)
            {
                return null;
            }

            if (StrengthenData != null)
            {
                return StrengthenData.fortified_attribute;
            }

            return null;
        }

        /// <summary>
        /// Sums each part's properties at its current level by attribute id. For example, part A
        /// {1:10} and part B {1:5, 2:3} give {1:15, 2:3}. Unlike the other getters it ignores
        /// activation and returns an empty list rather than null. Output order follows dictionary
        /// enumeration.
        /// </summary>
        public List<IdAndIntValue> GetPartsProperties()
        {
            _ltPartsPropInfos.Clear();
            _DictCache.Clear();
            if (ltParts != null)
            {
                for (int i = 0; i < ltParts.Count; i++)
                {
                    List<IdAndIntValue> props = ltParts[i].GetLevelProps(ltParts[i].nLevel);
                    if (props != null)
                    {
                        for (int j = 0; j < props.Count; j++)
                        {
                            if (_DictCache.ContainsKey(props[j].nID))
                            {
                                _DictCache[props[j].nID] += props[j].nValue;
                            }
                            else
                            {
                                _DictCache[props[j].nID] = props[j].nValue;
                            }
                        }
                    }
                }

                IdAndIntValue tmpIAIValue = null;
                foreach (KeyValuePair<int, int> item in _DictCache)
                {
                    tmpIAIValue = new IdAndIntValue();
                    tmpIAIValue.nID = item.Key;
                    tmpIAIValue.nValue = item.Value;
                    _ltPartsPropInfos.Add(tmpIAIValue);
                }
            }
            return _ltPartsPropInfos;
        }

        /// <summary>
        /// Returns null when not activated. Otherwise it sums percent_property over every awakened
        /// id that has an awaken row, keyed by attribute id, into the reused _ltAwakenPropInfos.
        /// </summary>
        public List<IdAndIntValue> GetAwakenProperties()
        {
            bool bRet = bActivateState;
            if (!bRet)
            {
                return null;
            }

            _ltAwakenPropInfos.Clear();
            _DictCache.Clear();
            if (ltAwakenIds != null && ltAwakenIds.Count > 0)
            {
                for (int i = 0; i < ltAwakenIds.Count; i++)
                {
                    WingsSoulFeatherAwakenData awakenData = null;
                    if (AData<WingsSoulFeatherAwakenData>.Dict.TryGetValue(ltAwakenIds[i], out awakenData) && awakenData != null)
                    {
                        List<IdAndIntValue> props = awakenData.percent_property;
                        if (props != null && props.Count > 0)
                        {
                            for (int j = 0; j < props.Count; j++)
                            {
                                if (_DictCache.ContainsKey(props[j].nID))
                                {
                                    _DictCache[props[j].nID] += props[j].nValue;
                                }
                                else
                                {
                                    _DictCache[props[j].nID] = props[j].nValue;
                                }
                            }
                        }
                    }
                }

                IdAndIntValue tmpIAIValue = null;
                foreach (KeyValuePair<int, int> item in _DictCache)
                {
                    tmpIAIValue = new IdAndIntValue();
                    tmpIAIValue.nID = item.Key;
                    tmpIAIValue.nValue = item.Value;
                    _ltAwakenPropInfos.Add(tmpIAIValue);
                }
            }

            return _ltAwakenPropInfos;
        }
    }
}
