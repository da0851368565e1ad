/*
 * Keeps the client's copy of wing, spirit (Polyspirit) and soul feather state, and answers UI and
 * red point queries from it together with the config tables. Create registers a handler per server
 * message id and subscribes to item and coin change events, and Release undoes both. Request
 * methods only send messages. The matching handlers then replace or edit the local lists, re-sort
 * them with the comparers below, raise the public events and recompute red points. Spirit and soul
 * feather property totals are cached in dictionaries that rebuild only after a handler sets the
 * matching dirty flag.
 */
using System.Collections.Generic;
using System;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteCommon;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// Client-side store for wings, spirits and soul feathers. The server owns all state: request
    /// methods only send messages, and local lists change only in the response handlers registered
    /// in Create.
    /// </summary>
    public class CLogicWing : CLogicBase
    {
        /// <summary>
        /// Snapshot of one wing, filled by one of the two Setup overloads and afterwards changed
        /// only by Setup again or ClearLimitTime. The derived queries look up WingsData and
        /// WingsSurfaceUpgradeData by id on every call, so a table change shows at once without
        /// rebuilding the object.
        /// </summary>
        public class CWingInfo
        {
            /// <summary>
            /// Plain holder with public fields, so whoever holds a Props array can change its
            /// entries. The Setup(CWingInfo) copy shares those same objects.
            /// </summary>
            public class CWingXilianProp
            {
                /// <summary>
                /// Stays 0 for slots the server filled and holds the config's unlock level
                /// otherwise. HandleWingQianghuaResponse relies on this when it counts filled slots
                /// as those with openLevel &lt;= 0.
                /// </summary>
                public int openLevel;
                public int id;
                public int value;
            }

            /// <summary>
            /// Set by both Setup overloads before anything else. It is the key for both config
            /// tables and for GetWing and _ReplaceWing lookups.
            /// </summary>
            int id = 0;
            bool isOpen = false;
            int power = 0;
            int level = 0;
            int surfaceLevel = 0;
            /// <summary>
            /// Stays null until a Setup receives both a server prop list and a nonempty
            /// LianhuaActiveConfig, so readers of Props must allow null.
            /// </summary>
            CWingXilianProp[] props;
            /// <summary>
            /// Taken from the server's endTime. This class only compares it with 0 and never with a
            /// clock. Apart from Setup, ClearLimitTime is the only way to reset it.
            /// </summary>
            long limitTime = 0;


            public int Id { get { return id; } }
            public bool IsOpen { get { return isOpen; } }
            public int Power { get { return power; } }
            public int Level { get { return level; } }
            public int SurfaceLevel { get { return surfaceLevel; } }
            public CWingXilianProp[] Props { get { return props; } }
            public long LimitTime { get { return limitTime; } }
            /// <summary>
            /// A wing is time-limited when it is open with a positive end time. Such wings count as
            /// not yet unlocked for costs and upgrades.
            /// </summary>
            public bool IsLimitTimeUse { get { return IsOpen && LimitTime > 0; } }
            /// <summary>
            /// TryGetValue sets the out value to null on a miss, so an id missing from WingsData
            /// returns null rather than throwing.
            /// </summary>
            public WingsData GetTemplateData()
            {
                WingsData tData = null;
                WingsData.Dict.TryGetValue(id, out tData);
                return tData;
            }

            /// <summary>
            /// The upgrade table is keyed by the wing id itself, so each wing has at most one
            /// surface upgrade row.
            /// </summary>
            public WingsSurfaceUpgradeData GetSurfaceUpgradeData()
            {
                WingsSurfaceUpgradeData tData = null;
                WingsSurfaceUpgradeData.Dict.TryGetValue(id, out tData);
                return tData;
            }

            /// <summary>
            /// Copies the server fields into this object in place, which keeps its identity for
            /// LtAppearanceWings and any UI that holds it.
            /// </summary>
            public void Setup(WingDataInfo aSvrInfo)
            {
                id = aSvrInfo.wingId;
                WingsData tData = GetTemplateData();
                // If the template is missing, only id is set and the wing stays closed with zero
                // levels. A reused instance instead keeps its earlier values.
                if (tData != null)
                {
                    // Only the value 1 opens the wing. 0 or any other number leaves it closed.
                    isOpen = (aSvrInfo.isOpen == 1);
                    power = aSvrInfo.wingPower;
                    level = aSvrInfo.currLevel;
                    // The server's starLevelId becomes surfaceLevel, the value every surface query
                    // below reads.
                    surfaceLevel = aSvrInfo.starLevelId;
                    limitTime = aSvrInfo.endTime;
                    // props is rebuilt only when the server list and the refining config are both
                    // present. Otherwise the previous props array is kept unchanged.
                    if (aSvrInfo.wingRefPropList != null && tData.LianhuaActiveConfig != null && tData.LianhuaActiveConfig.Length > 0)
                    {
                        // One slot per LianhuaActiveConfig entry. Slots the server filled carry
                        // id/value and keep openLevel 0; the remaining slots carry only their
                        // unlock level. With config length 4 and 2 server props, slots 2 and 3
                        // hold openLevel from the config.
                        props = new CWingXilianProp[tData.LianhuaActiveConfig.Length];
                        // The loop runs over the config length, so server entries past it are
                        // dropped. With config length 2 and 3 server props, the third prop is
                        // never stored.
                        for (int i = 0; i < tData.LianhuaActiveConfig.Length; ++i)
                        {
                            props[i] = new CWingXilianProp();
                            if (i < aSvrInfo.wingRefPropList.Count)
                            {
                                props[i].id = aSvrInfo.wingRefPropList[i].id;
                                props[i].value = aSvrInfo.wingRefPropList[i].value;
                            }
                            else
                            {
                                props[i].openLevel = tData.LianhuaActiveConfig[i];
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Copies every field from another instance, so aCopy must not be null. Unlike the
            /// server overload it never consults the template table.
            /// </summary>
            public void Setup(CWingInfo aCopy)
            {
                id = aCopy.Id;
                isOpen = aCopy.IsOpen;
                power = aCopy.Power;
                level = aCopy.Level;
                surfaceLevel = aCopy.SurfaceLevel;
                // Shares the props array reference with aCopy rather than cloning it, so changes
                // to elements of one show in the other.
                props = aCopy.Props;
                limitTime = aCopy.LimitTime;
            }

            /// <summary>
            /// Only a time-limited, opened wing is reverted to closed. A permanent wing (limitTime
            /// 0) is left alone.
            /// </summary>
            public void ClearLimitTime()
            {
                if (isOpen && limitTime > 0)
                {
                    isOpen = false;
                    limitTime = 0;
                }
            }
            /// <summary>
            /// Surface upgrades need a permanently opened wing whose star level is below the
            /// table's top level. A missing upgrade table gives top 0, which is never upgradable.
            /// </summary>
            public bool IsCurCanUpgrade()
            {
                // IsLimitTimeUse already implies IsOpen, so this branch means opened with
                // limitTime <= 0.
                if (IsOpen && !IsLimitTimeUse)
                {
                    int nTopLv = GetSurfaceTopLevel();
                    // With top 10, star 9 gives true and star 10 gives false.
                    if (nTopLv > SurfaceLevel && nTopLv > 0)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Delegates to the table's GetLevelRank for the current star level, and gives 0 when
            /// the wing has no upgrade row.
            /// </summary>
            public int GetCurLevelRank()
            {
                WingsSurfaceUpgradeData tData = GetSurfaceUpgradeData();
                if (tData != null)
                {
                    return tData.GetLevelRank(SurfaceLevel);
                }
                return 0;
            }

            public int GetSurfaceTopLevel()
            {
                WingsSurfaceUpgradeData tData = GetSurfaceUpgradeData();
                if (tData != null)
                {
                    return tData.nTopLevel;
                }
                return 0;
            }

            /// <summary>
            /// Returns the table's show data for the current star level, or null when no upgrade
            /// row exists, so the UI must allow null.
            /// </summary>
            public List<IdAndIntValue> GetCurStarShowData()
            {
                WingsSurfaceUpgradeData tData = GetSurfaceUpgradeData();
                if (tData != null)
                {
                    return tData.GetStarShowData(SurfaceLevel);
                }
                return null;
            }

            /// <summary>
            /// Closed or time-limited wings show unlock cost. Opened ones show the next star
            /// level's cost, or null once the top level is reached. GetTemplateData is not
            /// null-checked on the first branch.
            /// </summary>
            public ItemNeed[] GetLevelItemNeeds()
            {
                if (!IsOpen || IsLimitTimeUse)
                {
                    return GetTemplateData().UnlockConsume;
                }
                else
                {
                    // With star 3 and top 5, this returns the cost of level 4. With star 5 the
                    // condition fails and null is returned.
                    int nNextLv = SurfaceLevel + 1;
                    if (GetSurfaceTopLevel() >= nNextLv)
                    {
                        WingsSurfaceUpgradeData tData = GetSurfaceUpgradeData();
                        if (tData != null)
                        {
                            return tData.GetLevelItemNeeds(nNextLv);
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// At star level 0 this returns the template's InitAttrs list itself, per
            /// GetSerfacePropsByLv.
            /// </summary>
            public List<IdAndIntValue> GetCurSerfaceProps()
            {
                return GetSerfacePropsByLv(SurfaceLevel);
            }

            /// <summary>
            /// At the top level it falls back to the current level, so the "next" props then equal
            /// the current ones. With top 5 and star 5, both calls use level 5.
            /// </summary>
            public List<IdAndIntValue> GetNextSerfaceProps()
            {
                if (GetSurfaceTopLevel() >= SurfaceLevel + 1)
                {
                    return GetSerfacePropsByLv(SurfaceLevel + 1);
                }
                else
                {
                    return GetSerfacePropsByLv(SurfaceLevel);
                }
            }

            /// <summary>
            /// Returns base InitAttrs merged with the level's additive props: matching ids are
            /// summed, new ids are appended. Base 100 attack plus add 20 attack gives 120.
            /// </summary>
            public List<IdAndIntValue> GetSerfacePropsByLv(int nLevel)
            {
                // A null template returns null, while a present template never returns null from
                // this method except when InitAttrs itself is null.
                WingsData tData = GetTemplateData();
                if (tData != null)
                {
                    // Level 0 or a negative level skips the additive props and drops to the
                    // fallback below.
                    if (nLevel > 0)
                    {
                        WingsSurfaceUpgradeData tWSUData = GetSurfaceUpgradeData();
                        if (tWSUData != null)
                        {
                            List<IdAndIntValue> ltAddProps = tWSUData.GetLevelAddProps(nLevel);
                            if (ltAddProps != null)
                            {
                                // Base values are copied into new objects so the summing below
                                // does not change the shared template list.
                                List<IdAndIntValue> ltProps = new List<IdAndIntValue>();
                                if (tData.InitAttrs != null)
                                {
                                    for (int i = 0, nTemp = tData.InitAttrs.Count; i < nTemp; ++i)
                                    {
                                        IdAndIntValue tCopyData = new IdAndIntValue();
                                        tCopyData.nID = tData.InitAttrs[i].nID;
                                        tCopyData.nValue = tData.InitAttrs[i].nValue;
                                        ltProps.Add(tCopyData);
                                    }
                                }
                                for (int i = 0; i < ltAddProps.Count; ++i)
                                {
                                    IdAndIntValue iAddProp = ltAddProps[i];
                                    // Find returns the first entry with the same id, so if the
                                    // base list repeats an id, only that first entry receives the
                                    // sum.
                                    IdAndIntValue iCurProp = ltProps.Find((IdAndIntValue p) =>
                                    {
                                        return (p.nID == iAddProp.nID);
                                    });
            				        if (iCurProp != null)
                                    {
                                        // Edits the copied base object, so the template's
                                        // InitAttrs value stays unchanged.
                                        iCurProp.nValue += iAddProp.nValue;
                                    }
                                    else
                                    {
                                        // Appended add-props are the table's own objects, not
                                        // copies, so later edits to the returned list would touch
                                        // the table.
                                        ltProps.Add(iAddProp);
                                    }
                                }
                                return ltProps;
                            }
                        }
                    }
                    // Level 0, no upgrade table, or no add-props for the level falls back to the
                    // template list itself, uncopied.
                    return tData.InitAttrs;
                }
                return null;
            }

            /// <summary>
            /// Closed or time-limited wings return the unlock cost. Surface wings return the next
            /// star cost. Other wings return the strengthen cost for the current level, until
            /// nQianghuaMaxLevel. Null means nothing is payable.
            /// </summary>
            public ItemNeed[] GetUnLockOrUpgradeItemNeeds()
            {
                // Unlike GetLevelItemNeeds, this checks the template first and returns null when
                // it is missing.
                WingsData tData = GetTemplateData();
                if (tData != null)
                {
                    if (!IsOpen || IsLimitTimeUse)
                    {
                        return tData.UnlockConsume;
                    }
                    else
                    {
                        // Surface wings are costed by star level through the upgrade table. Every
                        // other type goes through WingsQianghuaData by strengthen level.
                        if (tData.Type == WingsData.E_WingType.Surface)
                        {
                            int nNextLv = SurfaceLevel + 1;
                            if (GetSurfaceTopLevel() >= nNextLv)
                            {
                                WingsSurfaceUpgradeData tWSUData = GetSurfaceUpgradeData();
                                if (tWSUData != null)
                                {
                                    return tWSUData.GetLevelItemNeeds(nNextLv);
                                }
                            }
                        }
                        else
                        {
                            // The cost row is looked up for the current level, not level + 1. With
                            // nQianghuaMaxLevel 10, level 9 uses row (id, 9) and level 10 returns
                            // null.
                            if (tData.nQianghuaMaxLevel > level)
                            {
                                WingsQianghuaData tWQData = WingsQianghuaData.GetByWingIdAndLevel(id, level);
                                if (tWQData != null)
                                {
                                    return tWQData.QianghuaConsume;
                                }
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Holds just two ids per spirit: nId comes from psId in the 2201 list and nLevelId from
        /// that entry's id, later replaced by 2203 replies. Everything else is read from the two
        /// polyspirit tables.
        /// </summary>
        public class CWingPolyspiritInfo
        {
            /// <summary> 英灵Id </summary>
            public int nId;
            /// <summary> 英灵等级ID </summary>
            public int nLevelId;
            /// <summary>
            /// The display level comes from the level table entry, and is 0 when nLevelId has no
            /// row.
            /// </summary>
            public int Level
            {
                // Looks the level row up twice per read, so a caller in a loop pays two dictionary
                // lookups each time.
                get
                {
                    if (GetPolyspiritLevelData() != null)
                    {
                        return GetPolyspiritLevelData().fortified_lv;
                    }
                    return 0;
                }
            }
            /// <summary>
            /// Returns null for an nId missing from WingsPolyspiritData. GetPolyRedPointState and
            /// _SortPolyWings check for that.
            /// </summary>
            public WingsPolyspiritData GetPolyspiritData()
            {
                WingsPolyspiritData tData = null;
                WingsPolyspiritData.Dict.TryGetValue(nId, out tData);
                return tData;
            }

            /// <summary>
            /// Keyed by nLevelId, not by nId. A missing row makes Level 0, which _SortPolyWings
            /// treats as an unlearned spirit.
            /// </summary>
            public WingsPolyspiritLevelData GetPolyspiritLevelData()
            {
                WingsPolyspiritLevelData tData = null;
                WingsPolyspiritLevelData.Dict.TryGetValue(nLevelId, out tData);
                return tData;
            }
        }

        /// <summary>
        /// Created with this object and never replaced. ReconnectSuccess closes it, and the
        /// Qianghua popup switches its tab only while it is showing.
        /// </summary>
        UiWingLogic m_aWingLogic = new UiWingLogic();
        /// <summary>
        /// Null means no full list has arrived. Only HandleWingsResponse assigns it and only
        /// ReconnectSuccess clears it. Each single-wing handler returns early while it is null.
        /// </summary>
        List<CWingInfo> m_ltWings = null;
        /// <summary>
        /// 0 means no wing is equipped. UseWing compares against it to toggle, and _SortWings puts
        /// the matching wing first.
        /// </summary>
        int m_nUseWingId = 0;
        /// <summary>
        /// Cast straight from the server's int wingType without range checks, so it can hold a
        /// value no enum member names.
        /// </summary>
        E_UseWingType m_eUseWingType = E_UseWingType.Normal;

        /// <summary>
        /// Exposes the live list, which every handler re-sorts in place. Callers that keep indexes
        /// across a reply can see a different wing at the same index.
        /// </summary>
        public List<CWingInfo> Wings { get { return m_ltWings; } }
        public int UseWingId { get { return m_nUseWingId; } }
        public E_UseWingType UseWingType { get { return m_eUseWingType; } }
        public UiWingLogic WingLogic { get { return m_aWingLogic; } }

        /// <summary>
        /// Raised with true only after a full list and with false after single-wing changes, so
        /// listeners can tell a rebuild from an update.
        /// </summary>
        public delegate void DelegateWingListUpdate(bool bInit);
        /// <summary>
        /// Carries the wing id and which handler changed it: ActiveStateChange, Qianghua or
        /// Lianhua.
        /// </summary>
        public delegate void DelegateWingInfoUpdate(int id, E_WingInfoUpdateType type);
        public delegate void DelegateUseWingChange();
        public DelegateWingListUpdate EventWingListUpdate;
        public DelegateWingInfoUpdate EventWingInfoUpdate;
        public DelegateUseWingChange EventUseWingChange;
        /// <summary>
        /// The first four members number 0 to 3 implicitly, and the explicit 4 and 5 continue that
        /// run, so int values stay fixed if members are reordered before them.
        /// </summary>
        public enum E_WingInfoUpdateType
        {
            Init,
            Lianhua,
            Qianghua,
            ActiveStateChange,
            eUpdateLevel = 4,
            eUpdatePileNum = 5,
        }


        // 功能Id
        public const int PolySpiriteFuncId = 79000213;
        /// <summary>
        /// 英灵list
        /// </summary>
        List<CWingPolyspiritInfo> m_ltWingPolyspiritInfos = null;
        /// <summary>
        /// 由于功能界面关着，收到此消息后给Action赋值，然后在connect界面初始化，再调用Action，触发刷新
        /// </summary>
        public Action EventResetRedPoint = null;
        /// <summary>
        /// Raised only when a 2201 message carries a non-null info list, after the list is rebuilt
        /// and sorted.
        /// </summary>
        public Action EventPolyspiritInfoInit = null;
        /// <summary>
        /// 最后一个参数是改变前的id
        /// </summary>
        public Action<int, int, int> EventPolyspiritUpgrade = null;

        /// <summary>
        /// Created on the first GetAllPolyspiritProperties call and reused afterwards. Release sets
        /// it to null, so the next call recreates it.
        /// </summary>
        Dictionary<int, float> _DictPropInfo = null;
        /// <summary>
        /// Set by both spirit handlers and cleared only at the end of a rebuild in
        /// GetAllPolyspiritProperties.
        /// </summary>
        bool m_bNeedRefreshPorp = false;

        /// <summary>
        /// Null until the first 2646 reply. SoulFeatherRelease sets it back to null, and
        /// GetSoulFeatherInfo then returns null for every id.
        /// </summary>
        List<CSoulFeatherInfo> m_ltSoulFeatherInfos = null;
        public List<CSoulFeatherInfo> LtSoulFeatherInfos { get { return m_ltSoulFeatherInfos; } }
        /// <summary>
        /// Holds references to the same CWingInfo objects as m_ltWings, so server updates to a wing
        /// show here without a rebuild. It is cleared by Release and rebuilt by
        /// MakeAppearanceWingList.
        /// </summary>
        public List<CLogicWing.CWingInfo> LtAppearanceWings = new List<CLogicWing.CWingInfo>();
        public const int SoulFeatherFuncId = 79000251;

        /// <summary>
        /// The three UI logic fields are created lazily by the properties below, so code inside
        /// this class that reads a field directly can see null.
        /// </summary>
        UiWingHunYuPartLogic m_UiWingHunYuPartLogic = null;
        UiWingHunYuPropsLogic m_UiWingHunYuPropsLogic = null;
        UiWingHunYuDecomposeLogic m_UiWingHunYuDecomposeLogic = null;

        /// <summary>
        /// Soul feather counterpart of _DictPropInfo. Release also sets it to null.
        /// </summary>
        Dictionary<int, float> _DictPropInfoHY = null;
        /// <summary>
        /// Set by every soul feather handler that changes data, and cleared after a rebuild in
        /// GetAllSoulFeatherProperties.
        /// </summary>
        bool m_bNeedRefreshPorpHY = false;

        public Action EventSoulFeatherInfo = null;
        /// <summary>
        /// The four Action&lt;int&gt; events each receive the soul feather id, and are raised only
        /// when the reply's id matches a known entry.
        /// </summary>
        public Action<int> EventSoulFeatherActive = null;
        public Action<int> EventSoulFeatherStrengthen = null;
        public Action<int> EventSoulFeatherAwaken = null;
        public Action<int> EventSoulFeatherPartLevelUp = null;


        /// <summary>
        /// Creates the instance on first read, so this property never returns null even though the
        /// field can be.
        /// </summary>
        public UiWingHunYuPartLogic UiWingHunYuPartLogic
        {
            get
            {
                if (m_UiWingHunYuPartLogic == null)
                {
                    m_UiWingHunYuPartLogic = new UiWingHunYuPartLogic();
                }
                return m_UiWingHunYuPartLogic;
            }
        }

        public UiWingHunYuPropsLogic UiWingHunYuPropsLogic
        {
            get
            {
                if (m_UiWingHunYuPropsLogic == null)
                {
                    m_UiWingHunYuPropsLogic = new UiWingHunYuPropsLogic();
                }
                return m_UiWingHunYuPropsLogic;
            }
        }

        public UiWingHunYuDecomposeLogic UiWingHunYuDecomposeLogic
        {
            get
            {
                if (m_UiWingHunYuDecomposeLogic == null)
                {
                    m_UiWingHunYuDecomposeLogic = new UiWingHunYuDecomposeLogic();
                }
                return m_UiWingHunYuDecomposeLogic;
            }
        }

        /// <summary>
        /// base.Create runs first. Every registration here must have a matching unregister in
        /// Release, since the same method group is used to remove it.
        /// </summary>
        public override void Create()
        {
            base.Create();
            ATPackage.Instance.RegistResponseCallback<SSendWingsListMsg1467>(1467, HandleWingsResponse);
            ATPackage.Instance.RegistResponseCallback<SOpenWingResultMsg1469>(1469, HandleWingActiveResponse);
            ATPackage.Instance.RegistResponseCallback<SUpLevelResultMsg1471>(1471, HandleWingQianghuaResponse);
            ATPackage.Instance.RegistResponseCallback<SRefreshWingPropResultMsg1473>(1473, HandleWingLianhuaResponse);
            ATPackage.Instance.RegistResponseCallback<SUseCurrWingResultMsg1475>(1475, HandleUseWingResponse);

            // 英灵
            ATPackage.Instance.RegistResponseCallback<SSendPolyspiritInfoMsg2201>(2201, HandleSSendPolyspiritInfoMsg2201);
            ATPackage.Instance.RegistResponseCallback<SPolyspiritResultMsg2203>(2203, HandleSPolyspiritResultMsg2203);

            // 魂羽
            SoulFeatherCreate();

            // Both material and coin changes lead to a full red point recount for wings and soul
            // feathers. Each call to Create adds these handlers once more, so Create and Release
            // must stay paired.
            CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += UpdateItemMaterial;
        }

        /// <summary>
        /// Mirrors Create in reverse, with base.Release last, so the base class still sees this
        /// object's state while the handlers are removed.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SSendWingsListMsg1467>(1467, HandleWingsResponse);
            ATPackage.Instance.UnregistResponseCallBack<SOpenWingResultMsg1469>(1469, HandleWingActiveResponse);
            ATPackage.Instance.UnregistResponseCallBack<SUpLevelResultMsg1471>(1471, HandleWingQianghuaResponse);
            ATPackage.Instance.UnregistResponseCallBack<SRefreshWingPropResultMsg1473>(1473, HandleWingLianhuaResponse);
            ATPackage.Instance.UnregistResponseCallBack<SUseCurrWingResultMsg1475>(1475, HandleUseWingResponse);

            // 英灵
            ATPackage.Instance.UnregistResponseCallBack<SSendPolyspiritInfoMsg2201>(2201, HandleSSendPolyspiritInfoMsg2201);
            ATPackage.Instance.UnregistResponseCallBack<SPolyspiritResultMsg2203>(2203, HandleSPolyspiritResultMsg2203);

            // 魂羽
            SoulFeatherRelease();

            // ItemLogic is null-checked here because it may already be gone during shutdown. The
            // -= on a delegate that does not hold the handler does nothing.
            if (CGameMaster.Instance.MoudlePlay.ItemLogic != null)
            {
                CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;
            }
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= UpdateItemMaterial;

            // The wing list and the equipped id are not touched here. ReconnectSuccess is what
            // clears them.
            LtAppearanceWings.Clear();

            // Setting the caches to null makes the next property request recreate them and rebuild
            // from scratch.
            m_ltWingPolyspiritInfos = null;
            _DictPropInfo = null;
            _DictPropInfoHY = null;

            base.Release();
        }

        /// <summary>
        /// Drops the wing list so handlers ignore replies until a fresh list arrives, and closes
        /// the wing UI that would show stale data.
        /// </summary>
        public override void ReconnectSuccess()
        {
            // Clearing the list first makes every single-wing handler drop replies until a new
            // full list arrives through WingsRequest.
            m_ltWings = null;
            m_nUseWingId = 0;
            m_eUseWingType = E_UseWingType.Normal;

            base.ReconnectSuccess();
            // Closes the wing window after the reset so it does not keep showing wings from before
            // the reconnect.
            if (m_aWingLogic.IsShowing) { m_aWingLogic.Close(); }
        }

        #region 翅膀流程

        /// <summary>
        /// Sends the wing list request and the soul feather request back to back. Their replies are
        /// handled separately by HandleWingsResponse and HandleSWingSoulFeather2646.
        /// </summary>
        public void WingsRequest()
        {
            CRequestCurrWingListMsg1476 aRequest = new CRequestCurrWingListMsg1476();
            ATPackage.Instance.SendToServer(aRequest, CGameMaster.Instance.NetGame);

            // 请求魂羽信息
            SendCWingSoulFeather2645();
        }

        /// <summary>
        /// The only local check is _VerifyOneWing. Item costs and role level are not checked here,
        /// so the server decides whether the unlock succeeds.
        /// </summary>
        public void ActiveWingRequest(int nWingId)
        {
            if (!_VerifyOneWing(nWingId, true, "激活："))
            {
                return;
            }

            COpenWingMsg1468 aRequest = new COpenWingMsg1468();
            aRequest.wingId = nWingId;
            ATPackage.Instance.SendToServer(aRequest, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// Passes the same config check as ActiveWingRequest, then sends only the wing id. The
        /// result returns through HandleWingQianghuaResponse.
        /// </summary>
        public void Qianghua(int nWingId)
        {
            if (!_VerifyOneWing(nWingId, true, "强化："))
            {
                return;
            }

            WingsData tData = GetWing(nWingId).GetTemplateData();

            CUpLevelWingMsg1470 aRequest = new CUpLevelWingMsg1470();
            aRequest.wingId = nWingId;
            ATPackage.Instance.SendToServer(aRequest, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// The lock ids are passed through as given. A null ltLock sends the message without adding
        /// any ids.
        /// </summary>
        public void Lianhua(int nWingId, List<int> ltLock)
        {
            if (!_VerifyOneWing(nWingId, true, "炼化："))
            {
                return;
            }

            CRefreshWingPropMsg1472 aRequest = new CRefreshWingPropMsg1472();
            aRequest.wingId = nWingId;
            if (ltLock != null)
            {
                aRequest.lockList.AddRange(ltLock);
            }
            ATPackage.Instance.SendToServer(aRequest, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// The reply arrives in HandleUseWingResponse, which is where m_nUseWingId actually
        /// changes, so two quick calls both compare against the old equipped id.
        /// </summary>
        public void UseWing(int nWingId)
        {
            // Proceeds if either check passes. An id not in WingsData also passes _VerifyOneWing,
            // which returns true for unknown ids.
            if (!_VerifyOneWing(nWingId, true, "") && !AData<WingsSoulFeatherData>.Dict.ContainsKey(nWingId))
            {
                return;
            }

            // Choosing the already equipped wing sends id 0, which unequips.
            if (nWingId == m_nUseWingId)
            {
                nWingId = 0;
            }

            CUseCurrWingMsg1474 aRequest = new CUseCurrWingMsg1474();
            aRequest.wingId = nWingId;
            // wingType 1 marks a soul feather appearance and 0 a normal wing. After the toggle
            // above, id 0 always sends type 0.
            if (AData<WingsSoulFeatherData>.Dict.ContainsKey(nWingId))
            {
                aRequest.wingType = 1;
            }
            else
            {
                aRequest.wingType = 0;
            }

            ATPackage.Instance.SendToServer(aRequest, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// Higher quality first, then higher id first. The comparison is by subtraction, so this
        /// assumes the values stay small enough not to overflow int.
        /// </summary>
        private int _SortWingsBase(WingsData xTemplate, WingsData yTemplate)
        {
            // 最高星级的在前，倒序、默认id正序
            if (xTemplate.nQuality != yTemplate.nQuality)
            {
                return yTemplate.nQuality - xTemplate.nQuality;
            }
            else
            {
                return yTemplate.iId - xTemplate.iId;
            }
        }

        /// <summary>
        /// Order: the equipped wing, then opened wings, then effective wings with "new" ones first,
        /// then the rest. Ties fall back to quality and id.
        /// </summary>
        private int _SortWings(CWingInfo x, CWingInfo y)
        {
            WingsData xTemplate = x.GetTemplateData();
            WingsData yTemplate = y.GetTemplateData();
            // A missing template gives -1 for both argument orders, which breaks comparer
            // consistency. Keep the table complete for every wing id.
            if (xTemplate == null || yTemplate == null)
            {
                // 合理情况下，此判断必然符合
                return -1;
            }
            // Equal ids must compare as 0, because List.Sort may compare an element with itself.
            if (x.Id == y.Id)
            {
                return 0;
            }

            //  使用
            if (x.Id == m_nUseWingId)
            {
                return -1;
            }
            if (y.Id == m_nUseWingId)
            {
                return 1;
            }

            // 已经激活的在未激活的前面，并排序，都未激活的不进行此判断
            if (x.IsOpen || y.IsOpen)
            {
                if (x.IsOpen && y.IsOpen)
                {
                    return _SortWingsBase(xTemplate, yTemplate);
                }
                if (x.IsOpen)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            // 都激活/或都没激活
            if (xTemplate.IsEffect && yTemplate.IsEffect)
            {
                //  脉冲数据都标记为外显
                //  都有new，排序
                if (xTemplate.IsNew && yTemplate.IsNew)
                {
                    return _SortWingsBase(xTemplate, yTemplate);
                }

                //  有new的在前面
                if (xTemplate.IsNew)
                {
                    return -1;
                }
                if (yTemplate.IsNew)
                {
                    return 1;
                }

                return _SortWingsBase(xTemplate, yTemplate);
            }

            //  背饰无限期显示，累积性、无限期将在激活后不退出列表，则以类似“良性”处理
            if (xTemplate.IsEffect)
            {
                return -1;
            }
            if (yTemplate.IsEffect)
            {
                return 1;
            }
            return _SortWingsBase(xTemplate, yTemplate);
        }

        /// <summary>
        /// Sorts spirits with a level row before those without one. Example: x level 0 and y level
        /// 3 give 3.CompareTo(0) = 1, so x goes after y. Levels 2 and 5 are not compared and fall
        /// through to template id order.
        /// </summary>
        private int _SortPolyWings(CWingPolyspiritInfo x, CWingPolyspiritInfo y)
        {
            int xLevel = x.Level;
            int yLevel = y.Level;
            // Unlearned (level 0) spirits sort after learned ones. Among learned ones, or among
            // unlearned ones, the order is by template id only.
            if (xLevel == 0 || yLevel == 0)
            {
                if (xLevel != yLevel)
                {
                    return yLevel.CompareTo(xLevel);
                }
            }

            WingsPolyspiritData xTemplate = x.GetPolyspiritData();
            WingsPolyspiritData yTemplate = y.GetPolyspiritData();
            if (xTemplate != null && yTemplate != null)
            {
                // Lower template id first, the reverse of _SortWingsBase, which puts higher ids
                // first.
                return xTemplate.iId.CompareTo(yTemplate.iId);
            }
            return -1;
        }

        /// <summary>
        /// Appends without checking for an existing id. If the server sends a duplicate id, two
        /// entries exist and GetWing and _ReplaceWing only ever reach the first.
        /// </summary>
        private void _AddWing(WingDataInfo wingSv)
        {
            if (m_ltWings == null)
            {
                return;
            }
            CWingInfo aNewWing = new CWingInfo();
            aNewWing.Setup(wingSv);
            m_ltWings.Add(aNewWing);
        }

        /// <summary>
        /// Linear scan in current sort order. It returns null when no full list has arrived or the
        /// id is absent.
        /// </summary>
        public CWingInfo GetWing(int nWingId)
        {
            if (m_ltWings != null)
            {
                for (int i = 0; i < m_ltWings.Count; ++i)
                {
                    if (m_ltWings[i].Id == nWingId)
                    {
                        return m_ltWings[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Overwrites the first matching entry in place. An id not in the list is ignored rather
        /// than added, so a new wing only appears after a full list.
        /// </summary>
        private void _ReplaceWing(WingDataInfo wingSv)
        {
            if (m_ltWings == null)
            {
                return;
            }
            for (int i = 0; i < m_ltWings.Count; ++i)
            {
                if (m_ltWings[i].Id == wingSv.wingId)
                {
                    m_ltWings[i].Setup(wingSv);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true when the id is absent from WingsData. It rejects only a null entry or one
        /// not yet in effect ("coming soon").
        /// </summary>
        private bool _VerifyOneWing(int nWingId, bool bLog, string strTag = "")
        {
            WingsData tData = null;
            // An id that is absent skips both checks and falls through to true.
            if (WingsData.Dict.TryGetValue(nWingId, out tData))
            {
                if (tData == null)
                {
                    if (bLog)
                    {
                        BLog.E(strTag + "配置表内不存在背饰的数据，数据ID为：" + nWingId);
                    }
                    return false;
                }
                if (!tData.IsEffect)
                {
                    if (bLog)
                    {
                        BLog.E(strTag + "此背饰为“敬请期待”，数据ID为：" + nWingId);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles the full wing list, which is the only path that creates m_ltWings. The message
        /// and its list are null-checked first.
        /// </summary>
        void HandleWingsResponse(SSendWingsListMsg1467 response)
        {
            if (response == null) { return; }
            if (response.wingList == null) { return; }

            // An empty list is treated as an error and leaves the previous list and equipped id
            // untouched.
            if (response.wingList.Count == 0)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice("Current Wing List Count Is 0!");
                return;
            }
            // The equipped id and type are taken before the list is built, so _SortWings below can
            // already put the equipped wing first.
            m_nUseWingId = response.currWingId;
            m_eUseWingType = (E_UseWingType)response.wingType;

            // A fresh list replaces the old one. _AddWing silently skips items while m_ltWings is
            // null, so it must be created first.
            m_ltWings = new List<CWingInfo>();
            List<WingDataInfo> ltWingList = response.wingList;
            for (int i = 0; i < ltWingList.Count; ++i)
            {
                _AddWing(ltWingList[i]);
            }
            // Sorted once after every wing is added, rather than per insert.
            m_ltWings.Sort(_SortWings);

            // The appearance list is rebuilt only on a full list. Other handlers update entries in
            // place, and the list holds the same objects, so call SortAppearanceWings when order
            // matters.
            MakeAppearanceWingList();

            if (EventWingListUpdate != null)
            {
                EventWingListUpdate(true);
            }

            //  每组解析完成后刷新需要使用背饰获取红点状态的逻辑
            CGameMaster.Instance.MoudlePlay.LogicBackWing.CheckBackWingRedPoint();
            ResetWingsRedPoint();
        }

        /// <summary>
        /// Handles a single-wing unlock reply. It updates the matching entry, re-sorts because open
        /// state moves a wing in the order, then refreshes red points.
        /// </summary>
        void HandleWingActiveResponse(SOpenWingResultMsg1469 response)
        {
            // Replies that arrive before the full list (or after a reconnect) are dropped.
            if (m_ltWings == null || response == null || response.wingInfo == null) { return; }

            // An id not in the list changes nothing, yet the sort, both events and the red point
            // refresh still run.
            _ReplaceWing(response.wingInfo);
            m_ltWings.Sort(_SortWings);

            if (EventWingListUpdate != null)
            {
                EventWingListUpdate(false);
            }
            if (EventWingInfoUpdate != null)
            {
                EventWingInfoUpdate(response.wingInfo.wingId, E_WingInfoUpdateType.ActiveStateChange);
            }

            //  每组解析完成后刷新需要使用背饰获取红点状态的逻辑
            CGameMaster.Instance.MoudlePlay.LogicBackWing.CheckBackWingRedPoint();
            ResetWingsRedPoint();
        }

        /// <summary>
        /// Handles a Qianghua reply. The old copy is compared with the new server data to decide
        /// whether to prompt the player, and the local copy is updated only after that.
        /// </summary>
        void HandleWingQianghuaResponse(SUpLevelResultMsg1471 response)
        {
            if (m_ltWings == null || response == null || response.wingInfo == null) { return; }

            // When the id is not in the list, the popup logic is skipped, but sorting, events and
            // red points still run below.
            CWingInfo tOldData = GetWing(response.wingInfo.wingId);

            if (tOldData != null)
            {
                WingDataInfo tNewInfo = response.wingInfo;
                WingsData tData = tOldData.GetTemplateData();

                bool bNewOneProp = false;
                bool bMaxLevel = false;

                // 判断是否刚满级
                if (tNewInfo.wingRefPropList != null && tNewInfo.wingRefPropList.Count > 0)
                {
                    int nBaseLianhua = 0;
                    if (tOldData.Props != null)
                    {
                        for (int i = 0; i < tOldData.Props.Length; ++i)
                        {
                            // Slots with openLevel <= 0 are the ones the server had already filled
                            // in Setup. Counting them gives the number of refine properties before
                            // this upgrade, so a longer new list means a property was just
                            // unlocked.
                            if (tOldData.Props[i].openLevel <= 0)
                            {
                                ++nBaseLianhua;
                            }
                        }
                    }

                    // bMaxLevel is computed but does not affect anything below. Only bNewOneProp
                    // triggers the popup.
                    if (tOldData.Level < tData.nQianghuaMaxLevel && tNewInfo.currLevel >= tData.nQianghuaMaxLevel)
                    {
                        bMaxLevel = true;
                    }

                    // Example: old Props with 2 filled and 2 unlock-only slots give nBaseLianhua
                    // 2. A new list of 3 props then opens the popup.
                    if(tNewInfo.wingRefPropList.Count > nBaseLianhua)
                    {
                        bNewOneProp = true;
                    }
                }
                
                // The replace must come after the old-versus-new comparison above, because
                // tOldData is the same object _ReplaceWing overwrites.
                _ReplaceWing(response.wingInfo);

                if (bNewOneProp)
                {
                    // The numeric arguments are text ids for the message box. The first callback
                    // only closes it. The second switches the wing window to the Lianhua tab, and
                    // only if that window is showing.
                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(90096008, 90094247, 90090047, 90090046,
                            () => { CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.Close(); },
                            () => { if (m_aWingLogic.IsShowing) { m_aWingLogic.ChangeFunctionType(UiWingLogic.WingFunctionModel.E_WingFunctionSelect.Lianhua); } },
                            false);
                }
            }

            // Sorting runs even when tOldData was null, because an earlier handler may have
            // changed the equipped wing or open state.
            m_ltWings.Sort(_SortWings);
            if (EventWingListUpdate != null)
            {
                EventWingListUpdate(false);
            }
            if (EventWingInfoUpdate != null)
            {
                EventWingInfoUpdate(response.wingInfo.wingId, E_WingInfoUpdateType.Qianghua);
            }

            ResetWingsRedPoint();
            // Soul feather red points are refreshed here too, and not by the other wing handlers.
            ResetSoulFeatherRedPoint();
        }

        /// <summary>
        /// Handles a Lianhua reply. It only updates the wing and raises events, and does not
        /// refresh red points as the unlock and Qianghua handlers do.
        /// </summary>
        void HandleWingLianhuaResponse(SRefreshWingPropResultMsg1473 response)
        {
            if (m_ltWings == null || response == null || response.wingInfo == null) { return; }

            _ReplaceWing(response.wingInfo);
            m_ltWings.Sort(_SortWings);
            if (EventWingListUpdate != null)
            {
                EventWingListUpdate(false);
            }
            if (EventWingInfoUpdate != null)
            {
                EventWingInfoUpdate(response.wingInfo.wingId, E_WingInfoUpdateType.Lianhua);
            }
        }

        /// <summary>
        /// Handles the equip reply. The server's id and type overwrite the local ones even when
        /// they differ from what UseWing sent.
        /// </summary>
        void HandleUseWingResponse(SUseCurrWingResultMsg1475 response)
        {
            // Like the other handlers, replies that arrive before the full list are dropped.
            if (m_ltWings == null || response == null) { return; }
            // An unknown id is stored as is. _SortWings then finds no match and no wing is placed
            // first.
            m_nUseWingId = response.wingId;
            m_eUseWingType = (E_UseWingType)response.wingType;
            m_ltWings.Sort(_SortWings);
            // The notice is shown only for equipping, not for unequipping (id 0).
            if (m_nUseWingId != 0)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90094270, 0);
            }

            if (EventUseWingChange != null)
            {
                EventUseWingChange();
            }
        }
        #endregion

        #region 英灵

        /// <summary>
        /// Looks up the main function state each time it is read, so the answer follows unlocks
        /// without any cache here.
        /// </summary>
        public bool IsPolyspiritOpen
        {
            get
            {
                CMainFuncinfo pMainFuncinfo = CGameMaster.Instance.MoudlePlay.LogicUi.GetMainFuncinfo(PolySpiriteFuncId);
                if (pMainFuncinfo != null && pMainFuncinfo.MainFuncState)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Null until the first 2201 message, and set back to null by Release. Callers must check
        /// before iterating.
        /// </summary>
        public List<CWingPolyspiritInfo> LtWingPolyspiritInfos
        {
            get
            {
                return m_ltWingPolyspiritInfos;
            }
        }

        /// <summary>
        /// 收到此消息表明还没有此功能，需要手动初始化
        /// </summary>
        void HandleSSendPolyspiritInfoMsg2201(SSendPolyspiritInfoMsg2201 _msg)
        {
            // Set the dirty flag first so the totals are recomputed even when info is null.
            m_bNeedRefreshPorp = true;

            // The existing list is cleared rather than replaced, so a caller holding the list sees
            // the new contents.
            if (m_ltWingPolyspiritInfos == null)
            {
                m_ltWingPolyspiritInfos = new List<CWingPolyspiritInfo>();
            }
            else
            {
                m_ltWingPolyspiritInfos.Clear();
            }
            if (_msg.info != null)
            {
                int nLength = _msg.info.Count;
                for (int i = 0; i < nLength; i++)
                {
                    // Null entries in the message are skipped, so the local count can be lower
                    // than the message count.
                    if (_msg.info[i] != null)
                    {
                        CWingPolyspiritInfo tPolyInfo = new CWingPolyspiritInfo();
                        tPolyInfo.nId = _msg.info[i].psId;
                        tPolyInfo.nLevelId = _msg.info[i].id;
                        m_ltWingPolyspiritInfos.Add(tPolyInfo);
                    }
                }
                // Sorting is skipped for zero or one entry, where order cannot change.
                if (m_ltWingPolyspiritInfos.Count > 1)
                {
                    m_ltWingPolyspiritInfos.Sort(_SortPolyWings);
                }

                if (EventPolyspiritInfoInit != null)
                {
                    EventPolyspiritInfoInit();
                }

                // 服务器会处理可为否切换，客户端没必要判断是否存在许切换的需求
                bool bState = _msg.hasRedPoint;
                if (CGameMaster.Instance.MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.WingPolyspirit) != bState)
                {
                    // 会设置标志位，所以再切换所在界面的时候，可以直接从此处获取状态
                    CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.WingPolyspirit, bState);
                }

            }
        }

        /// <summary>
        /// 收到此消息表明已经有此功能，通过ID替换对应的条目
        /// </summary>
        void HandleSPolyspiritResultMsg2203(SPolyspiritResultMsg2203 _msg)
        {
            // A failed result changes nothing and skips the red point refresh.
            if (!_msg.result)
            {
                //  强化/炼化返回消息为空时不可能收到此返回消息
                return;
            }

            // Logged and ignored when no 2201 list exists yet, since there is nothing to update.
            if (m_ltWingPolyspiritInfos == null)
            {
                BLog.E(this, "Check if got SSendPolyspiritInfoMsg2201!");
                return;
            }

            m_bNeedRefreshPorp = true;

            // Matches by spirit id and only replaces its level id. A reply for an unknown spirit
            // is logged and not added.
            CWingPolyspiritInfo tFind = m_ltWingPolyspiritInfos.Find((p) => { return p.nId == _msg.psId;});
            if (tFind != null)
            {
                int nOldLevelId = tFind.nLevelId;
                tFind.nLevelId = _msg.id;
                if (m_ltWingPolyspiritInfos.Count > 1)
                {
                    m_ltWingPolyspiritInfos.Sort(_SortPolyWings);
                }
                if (EventPolyspiritUpgrade != null)
                {
                    EventPolyspiritUpgrade(tFind.nId, tFind.nLevelId,nOldLevelId);
                }
            }
            else
            {
                // 新增某个英灵，库里没有要增加的提示
                BLog.E(this, "Msg id do not exist in list! Id:" + _msg.psId);
            }

            // Runs for found and unknown spirits alike, as long as the result was true and a list
            // exists.
            ResetWingsRedPoint();
        }

        /// <summary>
        /// Sends the spirit id and the requested level as given. The answer comes back through
        /// HandleSPolyspiritResultMsg2203.
        /// </summary>
        public void SendCReqPolyspiritMsg2202(int nId, int nLevel)
        {
            CReqPolyspiritMsg2202 _msg = new CReqPolyspiritMsg2202();
            _msg.psId = nId;
            _msg.lv = nLevel;
            ATPackage.Instance.SendToServer(_msg, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// 获取单体英灵红点状态
        /// </summary>
        public bool GetPolyRedPointState(CWingPolyspiritInfo polyInfo)
        {
            // Returns false at once while the function is locked, even for a spirit whose
            // conditions would otherwise pass.
            if (!IsPolyspiritOpen) { return false; }

            // Red point only if: the next level exists (next_circle != 0), the role level meets
            // circle_level, the cost items are held, and every wing in fortified_strengthen has
            // reached its required level.
            if (polyInfo != null
                && polyInfo.GetPolyspiritData() != null
                && polyInfo.GetPolyspiritLevelData() != null
                && polyInfo.GetPolyspiritLevelData().next_circle != 0
                && CGameMaster.Instance.MoudlePlay.RoleInfo.ComparisonLevel(polyInfo.GetPolyspiritData().circle_level)
                && CGameMaster.Instance.MoudlePlay.ItemLogic.CheckConsumeItemEnough(polyInfo.GetPolyspiritLevelData().QianghuaConsume))
            {
                // Starts true, so a null or empty fortified_strengthen list never blocks the red
                // point.
                bool bOpenAll = true;
                List<IdAndIntValue> ltIAIV = polyInfo.GetPolyspiritLevelData().fortified_strengthen;
                if (ltIAIV != null)
                {
                    WingsData tData = null;
                    // Stops at the first wing that falls short. A wing that is not in m_ltWings
                    // keeps nCurLv 0 and blocks whenever its required value is above 0.
                    for (int i = 0; i < ltIAIV.Count; i++)
                    {
                        if (WingsData.Dict.TryGetValue(ltIAIV[i].nID, out tData))
                        {
                            int nCurLv = 0;
                            bool bIsSurface = (tData.Type == WingsData.E_WingType.Surface);
                            CLogicWing.CWingInfo tInfo = CGameMaster.Instance.MoudlePlay.LogicWing.GetWing(ltIAIV[i].nID);

                            if (tInfo != null)
                            {
                                // Surface wings count as level 1 once opened. Other wings use
                                // their strengthen level. Unknown template ids are skipped and do
                                // not block.
                                nCurLv = (bIsSurface) ? (tInfo.IsOpen ? 1 : 0) : (tInfo.Level);
                            }
                            if (nCurLv < ltIAIV[i].nValue)
                            {
                                bOpenAll = false;
                                break;
                            }
                        }
                    }
                }
                return bOpenAll;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 when the function is locked, no list has arrived or no props exist. Otherwise
        /// the float score from CTools is truncated to int.
        /// </summary>
        public int GetAllPolyspiritPropsPower()
        {
            int nPower = 0;
            Dictionary<int, float> tDict = GetAllPolyspiritProperties();
            if (tDict != null && tDict.Count > 0)
            {
                nPower = (int)CTools.GetGsValueByProperty(tDict, CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);
            }
            return nPower;
        }
        /// <summary>
        /// Returns null while the function is locked or before the 2201 list arrives, and the
        /// summed props dictionary otherwise.
        /// </summary>
        public Dictionary<int, float> GetAllPolyspiritProperties()
        {
            if (!IsPolyspiritOpen) { return null; }

            if (m_ltWingPolyspiritInfos == null) { return null; }

            // 这里缓存dict，避免多次分配
            if (_DictPropInfo == null)
            {
                _DictPropInfo = new Dictionary<int, float>();
                m_bNeedRefreshPorp = true;
            }
            // The cached totals are rebuilt only when a spirit message has set m_bNeedRefreshPorp.
            // Anything else that changes spirit levels must set the flag too, or stale totals are
            // returned.
            if (!m_bNeedRefreshPorp)
            {
                // The returned dictionary is the shared cache instance, not a copy. Callers must
                // not modify it, and it is cleared in place on the next rebuild.
                return _DictPropInfo;
            }

            _DictPropInfo.Clear();

            for (int i = 0; i < m_ltWingPolyspiritInfos.Count; ++i)
            {
                CWingPolyspiritInfo tInfo = m_ltWingPolyspiritInfos[i];
                // Spirits without a level row add nothing to the totals.
                if (tInfo.GetPolyspiritLevelData() != null)
                {
                    List<IdAndIntValue> ltProps = tInfo.GetPolyspiritLevelData().QianghuaPropertys;
                    if (ltProps != null)
                    {
                        for (int j = 0; j < ltProps.Count; ++j)
                        {
                            // The same prop id from several spirits is summed. Two spirits that
                            // each give prop 1 a value of 50 produce 100. The int values are
                            // stored as float.
                            if (_DictPropInfo.ContainsKey(ltProps[j].nID))
                            {
                                _DictPropInfo[ltProps[j].nID] += ltProps[j].nValue;
                            }
                            else
                            {
                                _DictPropInfo[ltProps[j].nID] = ltProps[j].nValue;
                            }
                        }
                    }
                }
            }

            m_bNeedRefreshPorp = false;
            return _DictPropInfo;
        }

        #endregion

        #region 红点
        /// <summary>
        /// Recomputes the upgrade, surface and spirit red points, and writes each only when it
        /// differs from the current state.
        /// </summary>
        public void ResetWingsRedPoint()
        {
            // Does nothing until the wing UI function is open, so red points stay at their
            // previous state.
            if (!CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.UI_Wing, false)) { return; }

            bool bState = GetWingsRedPointState(WingsData.E_WingType.Upgrade);
            if (CGameMaster.Instance.MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.WingsUpgrade) != bState)
            {
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.WingsUpgrade, bState);
            }

            bool bState2 = GetWingsRedPointState(WingsData.E_WingType.Surface);
            if (CGameMaster.Instance.MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.WingsSurface) != bState2)
            {
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.WingsSurface, bState2);
            }

            // The spirit red point is left untouched while that function is locked. The wing red
            // points above are not gated that way.
            if (IsPolyspiritOpen)
            {
                bool bState3 = GetPolySpiritFuncRedPointState();
                if (CGameMaster.Instance.MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.WingPolyspirit) != bState3)
                {
                    CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.WingPolyspirit, bState3);
                }
            }

            // Raised on every pass that gets past the UI_Wing check, whether or not any red point
            // changed.
            if (EventResetRedPoint != null)
            {
                EventResetRedPoint();
            }
        }

        /// <summary>
        /// Returns true as soon as one wing of the given type has a red point. With no list or an
        /// empty list it is false.
        /// </summary>
        public bool GetWingsRedPointState(WingsData.E_WingType type)
        {
            bool bRet = false;
            if (m_ltWings != null && m_ltWings.Count > 0)
            {
                for (int i = 0; i < m_ltWings.Count; i++)
                {
                    if (m_ltWings[i].GetTemplateData() != null
                        && m_ltWings[i].GetTemplateData().Type == type
                        && GetWingInfoRedPointState(m_ltWings[i]))
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// 整体英灵功能的红点状态
        /// </summary>
        public bool GetPolySpiritFuncRedPointState()
        {
            if (!IsPolyspiritOpen)
            {
                return false;
            }

            bool bRet = false;
            if (m_ltWingPolyspiritInfos != null && m_ltWingPolyspiritInfos.Count > 0)
            {
                for (int i = 0; i < m_ltWingPolyspiritInfos.Count; i++)
                {
                    if (GetPolyRedPointState(m_ltWingPolyspiritInfos[i]))
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// The item id is ignored. Any material change triggers a full recount.
        /// </summary>
        void OnUpdateMaterial(int nItemId)
        {
            ResetWingsRedPoint();
            ResetSoulFeatherRedPoint();
        }

        /// <summary>
        /// The coin type and values are ignored, like OnUpdateMaterial. Any coin change triggers a
        /// full recount.
        /// </summary>
        void UpdateItemMaterial(E_CoinType coinType, int lastValue, int newValue)
        {
            ResetWingsRedPoint();
            ResetSoulFeatherRedPoint();
        }

        /// <summary>
        /// 作用在翅膀模块
        /// </summary>
        public bool GetWingInfoRedPointState(CWingInfo wingInfo)
        {
            // The role level must meet nUnlockLevelLimit first. Wings without a template never get
            // a red point.
            if (wingInfo != null
                && wingInfo.GetTemplateData() != null
                && CGameMaster.Instance.MoudlePlay.RoleInfo.ComparisonLevel(wingInfo.GetTemplateData().nUnlockLevelLimit))
            {
                // Only the unlock case counts here. A permanently opened wing never gets a red
                // point from this method, even when an upgrade is affordable.
                if (!wingInfo.IsOpen || wingInfo.IsLimitTimeUse)
                {
                    // Inside this branch GetUnLockOrUpgradeItemNeeds always takes its
                    // UnlockConsume path. An empty cost array gives no red point rather than a
                    // free unlock.
                    ItemNeed[] item = wingInfo.GetUnLockOrUpgradeItemNeeds();
                    if (item != null && item.Length != 0 && CGameMaster.Instance.MoudlePlay.ItemLogic.CheckConsumeItemEnough(item))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion

        #region Appearance Wings
        /// <summary>
        /// Clears first, so it can be called at any time. With no wing list it leaves the
        /// appearance list empty.
        /// </summary>
        public void MakeAppearanceWingList()
        {
            LtAppearanceWings.Clear();
            if (m_ltWings == null)
            {
                return;
            }
            for (int i = 0; i < m_ltWings.Count; ++i)
            {
                if (m_ltWings[i] != null)
                {
                    WingsData tData = m_ltWings[i].GetTemplateData();
                    // A wing without a template is logged and skipped, so it never appears in the
                    // appearance list.
                    if (tData == null)
                    {
                        BLog.E(" back_decoration_info Donot Contains this Id : " + m_ltWings[i].Id);
                        continue;
                    }
                    // Only Surface wings flagged IsShowAppear are kept. Other types are left out
                    // however they are set.
                    if (tData.Type == WingsData.E_WingType.Surface&&tData.IsShowAppear == true)
                    {
                        LtAppearanceWings.Add(m_ltWings[i]);
                    }
                }
            }

            SortAppearanceWings();
        }

        #region 外观界面排序
        /// <summary>
        /// Sorts in place. It is needed after in-place wing updates, because entries change while
        /// the order stays as built.
        /// </summary>
        public void SortAppearanceWings()
        {
            LtAppearanceWings.Sort(_SortAppearWings);
        }

        /// <summary>
        /// Same ordering as _SortWings without the equipped-wing step, so the equipped wing takes
        /// its usual place here.
        /// </summary>
        private int _SortAppearWings(CWingInfo x, CWingInfo y)
        {
            WingsData xTemplate = x.GetTemplateData();
            WingsData yTemplate = y.GetTemplateData();
            if (xTemplate == null || yTemplate == null)
            {
                // 合理情况下，此判断必然符合
                return -1;
            }
            if (x.Id == y.Id)
            {
                return 0;
            }

            // 已经激活的在未激活的前面，并排序，都未激活的不进行此判断
            if (x.IsOpen || y.IsOpen)
            {
                if (x.IsOpen && y.IsOpen)
                {
                    return _SortWingsBase(xTemplate, yTemplate);
                }
                if (x.IsOpen)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            // 都激活/或都没激活
            if (xTemplate.IsEffect && yTemplate.IsEffect)
            {
                //  脉冲数据都标记为外显
                //  都有new，排序
                if (xTemplate.IsNew && yTemplate.IsNew)
                {
                    return _SortWingsBase(xTemplate, yTemplate);
                }

                //  有new的在前面
                if (xTemplate.IsNew)
                {
                    return -1;
                }
                if (yTemplate.IsNew)
                {
                    return 1;
                }

                return _SortWingsBase(xTemplate, yTemplate);
            }

            //  背饰无限期显示，累积性、无限期将在激活后不退出列表，则以类似“良性”处理
            if (xTemplate.IsEffect)
            {
                return -1;
            }
            if (yTemplate.IsEffect)
            {
                return 1;
            }
            return _SortWingsBase(xTemplate, yTemplate);
        }
        #endregion
        #endregion

        #region 限时性翅膀
        /// <summary>
        /// 清除某个时效性翅膀
        /// </summary>
        public void ClearWingLimitTime(int nWingId)
        {
            CWingInfo iWingInfo = GetWing(nWingId);

            if (iWingInfo != null)
            {
                iWingInfo.ClearLimitTime();
            }
        }
        #endregion

        #region 魂羽

        /// <summary>
        /// Same check as IsPolyspiritOpen, using the soul feather function id.
        /// </summary>
        public bool IsSoulFeatherOpen
        {
            get
            {
                CMainFuncinfo pMainFuncinfo = CGameMaster.Instance.MoudlePlay.LogicUi.GetMainFuncinfo(SoulFeatherFuncId);
                if (pMainFuncinfo != null && pMainFuncinfo.MainFuncState)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Called from Create. Each message id is paired with its handler, and SoulFeatherRelease
        /// removes the same pairs.
        /// </summary>
        void SoulFeatherCreate()
        {
            ATPackage.Instance.RegistResponseCallback<SWingSoulFeather2646>(2646, HandleSWingSoulFeather2646);
            ATPackage.Instance.RegistResponseCallback<SSoulFeatherSlotLevel2648>(2648, HandleSSoulFeatherSlotLevel2648);
            ATPackage.Instance.RegistResponseCallback<SSoulFeatherSlotActivate2650>(2650, HandleSSoulFeatherSlotActivate2650);
            ATPackage.Instance.RegistResponseCallback<SSoulFeatherStrengthen2652>(2652, HandleSSoulFeatherStrengthen2652);
            ATPackage.Instance.RegistResponseCallback<SSoulFeatherWake2654>(2654, HandleSSoulFeatherWake2654);
            ATPackage.Instance.RegistResponseCallback<SSoulFeatherBagItemInfo2656>(2656, HandleSSoulFeatherBagItemInfo2656);
        }

        /// <summary>
        /// Removes the handlers and then drops the soul feather list. The property cache is nulled
        /// in Release instead.
        /// </summary>
        void SoulFeatherRelease()
        {
            ATPackage.Instance.UnregistResponseCallBack<SWingSoulFeather2646>(2646, HandleSWingSoulFeather2646);
            ATPackage.Instance.UnregistResponseCallBack<SSoulFeatherSlotLevel2648>(2648, HandleSSoulFeatherSlotLevel2648);
            ATPackage.Instance.UnregistResponseCallBack<SSoulFeatherSlotActivate2650>(2650, HandleSSoulFeatherSlotActivate2650);
            ATPackage.Instance.UnregistResponseCallBack<SSoulFeatherStrengthen2652>(2652, HandleSSoulFeatherStrengthen2652);
            ATPackage.Instance.UnregistResponseCallBack<SSoulFeatherWake2654>(2654, HandleSSoulFeatherWake2654);
            ATPackage.Instance.UnregistResponseCallBack<SSoulFeatherBagItemInfo2656>(2656, HandleSSoulFeatherBagItemInfo2656);

            // Cached UI logic is dropped only if it is showing. A hidden instance is kept for
            // reuse after Create.
            if (m_UiWingHunYuPartLogic != null && m_UiWingHunYuPartLogic.IsShowing)
            {
                m_UiWingHunYuPartLogic.Close();
                m_UiWingHunYuPartLogic = null;
            }

            if (m_UiWingHunYuPropsLogic != null && m_UiWingHunYuPropsLogic.IsShowing)
            {
                m_UiWingHunYuPropsLogic.Close();
                m_UiWingHunYuPropsLogic = null;
            }

            if (m_UiWingHunYuDecomposeLogic != null && m_UiWingHunYuDecomposeLogic.IsShowing)
            {
                m_UiWingHunYuDecomposeLogic.Close();
                m_UiWingHunYuDecomposeLogic = null;
            }
            m_ltSoulFeatherInfos = null;
        }

        /// <summary>
        /// Linear scan by soul feather id. It returns null before the first 2646 reply or after
        /// release.
        /// </summary>
        public CSoulFeatherInfo GetSoulFeatherInfo(int nSoulFeatherId)
        {
            if (m_ltSoulFeatherInfos != null)
            {
                for (int i = 0; i < m_ltSoulFeatherInfos.Count; ++i)
                {
                    if (m_ltSoulFeatherInfos[i].nSoulFeatherId == nSoulFeatherId)
                    {
                        return m_ltSoulFeatherInfos[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null while the function is locked or before the first 2646 reply. Otherwise it
        /// returns the cached totals.
        /// </summary>
        public Dictionary<int, float> GetAllSoulFeatherProperties()
        {
            if (!IsSoulFeatherOpen) { return null; }

            if (m_ltSoulFeatherInfos == null) { return null; }

            // 这里缓存dict，避免多次分配
            if (_DictPropInfoHY == null)
            {
                _DictPropInfoHY = new Dictionary<int, float>();
                m_bNeedRefreshPorpHY = true;
            }
            // Same caching rule as the spirit totals. Every soul feather handler sets
            // m_bNeedRefreshPorpHY before it changes any entry, so the next call rebuilds the
            // dictionary.
            if (!m_bNeedRefreshPorpHY)
            {
                return _DictPropInfoHY;
            }

            _DictPropInfoHY.Clear();

            for (int i = 0; i < m_ltSoulFeatherInfos.Count; ++i)
            {
                CSoulFeatherInfo tInfo = m_ltSoulFeatherInfos[i];
                if (tInfo != null)
                {
                    // Parts, strengthen and awaken props of every entry are merged into the one
                    // dictionary through CTools.AddPropListToDic.
                    CTools.AddPropListToDic(tInfo.GetPartsProperties(), _DictPropInfoHY);
                    CTools.AddPropListToDic(tInfo.GetStrengthenProperties(), _DictPropInfoHY);
                    CTools.AddPropListToDic(tInfo.GetAwakenProperties(), _DictPropInfoHY);
                }
            }

            m_bNeedRefreshPorpHY = false;
            return _DictPropInfoHY;
        }

        /// <summary>
        /// Same scoring as GetAllPolyspiritPropsPower, applied to the soul feather totals, and 0
        /// when there is nothing to score.
        /// </summary>
        public int GetAllSoulFeatherPropsPower()
        {
            int nPower = 0;
            Dictionary<int, float> tDict = GetAllSoulFeatherProperties();
            if (tDict != null && tDict.Count > 0)
            {
                nPower = (int)CTools.GetGsValueByProperty(tDict, CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);
            }
            return nPower;
        }

        /// <summary>
        /// Does nothing while locked, and writes the red point only when the computed state
        /// differs.
        /// </summary>
        public void ResetSoulFeatherRedPoint()
        {
            if (!IsSoulFeatherOpen) { return; }

            bool bState = GetSoulFeatherRedPointState();
            if (CGameMaster.Instance.MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.WingSoulFeather) != bState)
            {
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.WingSoulFeather, bState);
            }
        }

        /// <summary>
        /// 翅膀魂羽的功能红点状态
        /// </summary>
        public bool GetSoulFeatherRedPointState()
        {
            if (!IsSoulFeatherOpen)
            {
                return false;
            }

            bool bRet = false;
            if (m_ltSoulFeatherInfos != null && m_ltSoulFeatherInfos.Count > 0)
            {
                for (int i = 0; i < m_ltSoulFeatherInfos.Count; i++)
                {
                    // The first entry reporting a red point ends the scan with true.
                    if (m_ltSoulFeatherInfos[i].IsHaveRedPoint())
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Replaces the whole soul feather list. The info event and the red point refresh run even
        /// when the message carries no list.
        /// </summary>
        void HandleSWingSoulFeather2646(SWingSoulFeather2646 _msg)
        {
            m_bNeedRefreshPorpHY = true;

            if (m_ltSoulFeatherInfos == null)
            {
                m_ltSoulFeatherInfos = new List<CSoulFeatherInfo>();
            }
            else
            {
                m_ltSoulFeatherInfos.Clear();
            }
            if (_msg.wingSoulFeather != null)
            {
                CSoulFeatherInfo tPolyInfo = null;
                for (int i = 0; i < _msg.wingSoulFeather.Count; i++)
                {
                    // Each server entry becomes a new object through SetUp. Existing objects are
                    // not reused, so old references no longer update.
                    tPolyInfo = new CSoulFeatherInfo();
                    tPolyInfo.SetUp(_msg.wingSoulFeather[i]);
                    m_ltSoulFeatherInfos.Add(tPolyInfo);
                }
                // Sorted by id so the UI order is stable, whatever order the server sends.
                m_ltSoulFeatherInfos.Sort((CSoulFeatherInfo x, CSoulFeatherInfo y) =>
                {
                    return x.nSoulFeatherId.CompareTo(y.nSoulFeatherId);
                });
            }
            if (EventSoulFeatherInfo != null)
            {
                EventSoulFeatherInfo();
            }

            ResetSoulFeatherRedPoint();
        }

        void HandleSSoulFeatherSlotLevel2648(SSoulFeatherSlotLevel2648 _msg)
        {
            m_bNeedRefreshPorpHY = true;

            // The reply's id sits inside soulFeatherSlot, unlike the other replies, which carry
            // soulFeatherId directly.
            CSoulFeatherInfo tInfo = GetSoulFeatherInfo(_msg.soulFeatherSlot.soulFeatherId);
            if (tInfo != null)
            {
                tInfo.SetUpByMsg2648(_msg);
                if (EventSoulFeatherPartLevelUp != null)
                {
                    EventSoulFeatherPartLevelUp(tInfo.nSoulFeatherId);
                }
            }

            ResetSoulFeatherRedPoint();
        }

        void HandleSSoulFeatherSlotActivate2650(SSoulFeatherSlotActivate2650 _msg)
        {
            m_bNeedRefreshPorpHY = true;
            // An id with no local entry is ignored apart from the dirty flag and the red point
            // refresh.
            CSoulFeatherInfo tInfo = GetSoulFeatherInfo(_msg.soulFeatherId);
            if (tInfo != null)
            {
                tInfo.SetUpByMsg2650(_msg);
                if (EventSoulFeatherActive != null)
                {
                    EventSoulFeatherActive(tInfo.nSoulFeatherId);
                }
            }

            ResetSoulFeatherRedPoint();
        }

        void HandleSSoulFeatherStrengthen2652(SSoulFeatherStrengthen2652 _msg)
        {
            m_bNeedRefreshPorpHY = true;
            CSoulFeatherInfo tInfo = GetSoulFeatherInfo(_msg.soulFeatherId);
            if (tInfo != null)
            {
                tInfo.SetUpByMsg2652(_msg);
                if (EventSoulFeatherStrengthen != null)
                {
                    EventSoulFeatherStrengthen(tInfo.nSoulFeatherId);
                }
            }

            ResetSoulFeatherRedPoint();
        }

        void HandleSSoulFeatherWake2654(SSoulFeatherWake2654 _msg)
        {
            m_bNeedRefreshPorpHY = true;
            CSoulFeatherInfo tInfo = GetSoulFeatherInfo(_msg.soulFeatherId);
            if (tInfo != null)
            {
                tInfo.SetUpByMsg2654(_msg);
                if (EventSoulFeatherAwaken != null)
                {
                    EventSoulFeatherAwaken(tInfo.nSoulFeatherId);
                }
            }

            ResetSoulFeatherRedPoint();
        }

        void HandleSSoulFeatherBagItemInfo2656(SSoulFeatherBagItemInfo2656 _msg)
        {
            // Reading the property creates the decompose logic if needed, so the bag reply always
            // reaches a UI object.
            UiWingHunYuDecomposeLogic.OpenByMsg(_msg);
        }


        // 发出的消息统一在此，界面调用这些方法发消息
        public void SendCWingSoulFeather2645()
        {
            message.CWingSoulFeather2645 _msg = new CWingSoulFeather2645();
            ATPackage.Instance.SendToServer(_msg, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// Sends the soul feather id and the slot id. The result comes back through
        /// HandleSSoulFeatherSlotLevel2648.
        /// </summary>
        public void SendCSoulFeatherSlotLevel2647(int nSoulFetherId, int nPartId)
        {
            message.CSoulFeatherSlotLevel2647 _msg = new CSoulFeatherSlotLevel2647();
            _msg.soulFeatherId = nSoulFetherId;
            _msg.soulFeatherSlotId = nPartId;
            ATPackage.Instance.SendToServer(_msg, CGameMaster.Instance.NetGame);
        }

        public void SendCSoulFeatherSlotActivate2649(int nSoulFetherId)
        {
            message.CSoulFeatherSlotActivate2649 _msg = new CSoulFeatherSlotActivate2649();
            _msg.soulFeatherId = nSoulFetherId;
            ATPackage.Instance.SendToServer(_msg, CGameMaster.Instance.NetGame);
        }

        public void SendCSoulFeatherStrengthen2651(int nSoulFetherId)
        {
            message.CSoulFeatherStrengthen2651 _msg = new CSoulFeatherStrengthen2651();
            _msg.soulFeatherId = nSoulFetherId;
            ATPackage.Instance.SendToServer(_msg, CGameMaster.Instance.NetGame);
        }

        /// <summary>
        /// Sends the soul feather id with the chosen awaken id. The result returns through
        /// HandleSSoulFeatherWake2654.
        /// </summary>
        public void SendCSoulFeatherWake2653(int nSoulFetherId, int nAwkenId)
        {
            message.CSoulFeatherWake2653 _msg = new CSoulFeatherWake2653();
            _msg.soulFeatherId = nSoulFetherId;
            _msg.soulFeatherWake = nAwkenId;
            ATPackage.Instance.SendToServer(_msg, CGameMaster.Instance.NetGame);
        }
        /// <summary>
        /// Requests the bag contents. The reply opens the decompose UI through
        /// HandleSSoulFeatherBagItemInfo2656.
        /// </summary>
        public void SendCSoulFeatherBagItemInfo2655()
        {
            message.CSoulFeatherBagItemInfo2655 _msg = new CSoulFeatherBagItemInfo2655();
            ATPackage.Instance.SendToServer(_msg, CGameMaster.Instance.NetGame);
        }
        /// <summary>
        /// Builds one resolve entry per selected bag item, carrying item id, count and the item's
        /// wing id as horcruxId. ltBagItems must not be null.
        /// </summary>
        public void SendCSoulFeatherBagResolveInfo2657(List<CSoulFeatherBagItemInfo> ltBagItems)
        {
            message.CSoulFeatherBagResolveInfo2657 _msg = new CSoulFeatherBagResolveInfo2657();
            message.SoulFeatherResolve tSoulFeatherResolve = null;
            for (int i = 0; i < ltBagItems.Count; i++)
            {
                // Only items with a nonzero selected count are sent. If none are selected, the
                // message goes out with an empty list.
                if (ltBagItems[i].nSelectNum != 0)
                {
                    tSoulFeatherResolve = new SoulFeatherResolve();
                    tSoulFeatherResolve.itemId = ltBagItems[i].nItemId;
                    tSoulFeatherResolve.resolveNumber = ltBagItems[i].nSelectNum;
                    tSoulFeatherResolve.horcruxId = ltBagItems[i].nWingId;
                    _msg.soulFeatherResolve.Add(tSoulFeatherResolve);
                }
            }
            ATPackage.Instance.SendToServer(_msg, CGameMaster.Instance.NetGame);
        }
        #endregion
    }
}
