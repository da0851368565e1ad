/*
 * Holds the state behind the marriage equipment window and the rules for whether each piece can be
 * upgraded. The MarryEquipInfo list is created empty on first read and is only read here; each
 * entry wraps one MarryEquipBox message and looks up its box and strengthen rows in the config
 * tables. Levels are packed as grade * 10 + level; BLockEquip compares that value against a
 * prerequisite and GetEquipAllTotalLv sums it. CanLevelUpOrGradeUp combines full state,
 * prerequisite, the mate's favor and owned costs, ReSetRedPoint runs it over all entries to set
 * the red points, and selection changes are announced through EventSelectEquipId.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiMarriageEquipLogic : BomberUiLogicBase
    {
        const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_MarryEquipWindow.prefab";
        public const string const_StrItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarryEquipWindow_ListModel.prefab";
        public const string strConsumePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarryEquipWindowaterial_Model.prefab";
        public const string const_propItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarryEquipWindow_PropertyList.prefab";

        public CMarriageLogic MarriageLogic { get; private set; }
        public UiMarriageEquipLogic(CMarriageLogic m_iLogic)
        {
            MarriageLogic = m_iLogic;
        }

        /// <summary>
        /// Backing list; it is never null once read through ltCMarryEquipInfo, and its order
        /// decides the default selection and which entry a lookup matches first.
        /// </summary>
        List<MarryEquipInfo> ltMarryEquipInfo;
        public List<MarryEquipInfo> ltCMarryEquipInfo
        {
            get
            {
                if (ltMarryEquipInfo == null)
                {
                    ltMarryEquipInfo = new List<MarryEquipInfo>();
                }
                return ltMarryEquipInfo;
            }
        }

        /// <summary>
        /// 0 means nothing is selected; Close resets it to 0 and Open picks the first entry.
        /// </summary>
        int m_selectEquipId;
        public int SelectEquipId
        {
            get
            {
                return m_selectEquipId;
            }
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strConsumePanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_propItemPath, TUiResourceType.EPanel, false);
            base.Open();
            // Runs after base.Open and reads the list as it is at that moment; with an empty list
            // the selection keeps its value, which is 0 after Close.
            SetDefaultSelectEquipId();
        }
        public override void Close()
        {
            m_selectEquipId = 0;
            base.Close();
        }
        /// <summary>
        /// Comparison for List.Sort that orders entries by the box table's sort column, ascending;
        /// both entries need a box row.
        /// </summary>
        public int Sort(MarryEquipInfo a, MarryEquipInfo b)
        {
            return a.CMarryEquipBoxData.sort.CompareTo(b.CMarryEquipBoxData.sort);
        }

        /// <summary>
        /// Linear search by equipment id that returns the first match, or null when the id is not
        /// in the list.
        /// </summary>
        public MarryEquipInfo GetEquipInfoByEquipId(int equipId)
        {
            for (int i = 0; i < ltCMarryEquipInfo.Count; i++)
            {
                if (equipId == ltCMarryEquipInfo[i].MarryEquipId)
                {
                    return ltCMarryEquipInfo[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true when the piece has no prerequisite or meets it, and false when the id is
        /// unknown or the prerequisite is not reached. Only the first ltPrePosition entry is used:
        /// its nID names the required equipment and its nValue the packed grade * 10 + level value
        /// to compare against.
        /// </summary>
        public bool BLockEquip(int equipId)
        {
            MarryEquipInfo curMarryEquipInfo = GetEquipInfoByEquipId(equipId);
            if (curMarryEquipInfo != null)
            {
                List<IdAndIntValue> ltPrePosition = curMarryEquipInfo.CMarryEquipBoxData.ltPrePosition;
                if (null != ltPrePosition && ltPrePosition.Count > 0)
                {
                    int nTarEquipId = ltPrePosition[0].nID;
                    int nEquipValue = ltPrePosition[0].nValue;
                    MarryEquipInfo aMarryEquipInfo = GetEquipInfoByEquipId(nTarEquipId);
                    if (aMarryEquipInfo != null)
                    {
                        if (null != aMarryEquipInfo.CMarryEqupStrengthenData)
                        {
                            int nLv = aMarryEquipInfo.CMarryEqupStrengthenData.level;
                            int nGrade = aMarryEquipInfo.CMarryEqupStrengthenData.grade_id;
                            // Example: grade 2 at level 3 packs to 23. A requirement of 22 passes,
                            // and a requirement of 23 passes only when the required equipment's
                            // GetCurMarryEquipType returns LevelUp.
                            int nCurEquipLvValue = nGrade * 10 + nLv;
                            if (nEquipValue < nCurEquipLvValue)
                            {
                                return true;
                            }
                            else if (nEquipValue == nCurEquipLvValue && MarryEquipUpType.LevelUp == aMarryEquipInfo.GetCurMarryEquipType() && null != aMarryEquipInfo.CMarryEqupStrengthenData)
                            {
                                return true;
                            }
                        }

                    }
                }
                else
                {
                    // An empty or missing prerequisite list leaves the piece unlocked.
                    return true;
                }
            }
            // Also reached when the required equipment is not in the list or has no strengthen
            // row.
            return false;
        }

        /// <summary>
        /// Unpacks the first prerequisite for display, for example nValue 23 gives grade 2 and
        /// level 3. All three outputs stay 0 when the id is unknown or there is no prerequisite.
        /// </summary>
        public void GetLockEquipInfo(int equipId, out int tarEquipId, out int equipGrade, out int equipLv)
        {
            tarEquipId = 0;
            equipGrade = 0;
            equipLv = 0;
            MarryEquipInfo curMarryEquipInfo = GetEquipInfoByEquipId(equipId);
            if (curMarryEquipInfo != null)
            {
                List<IdAndIntValue> ltPrePosition = curMarryEquipInfo.CMarryEquipBoxData.ltPrePosition;
                if (null != ltPrePosition && ltPrePosition.Count > 0)
                {
                    tarEquipId = ltPrePosition[0].nID;
                    int nEquipValue = ltPrePosition[0].nValue;
                    equipGrade = nEquipValue / 10;
                    equipLv = nEquipValue % 10;
                }
            }
        }

        /// <summary>
        /// Sums grade * 10 + level over every entry that has a strengthen row, for example grade 1
        /// level 5 plus grade 2 level 0 gives 15 + 20 = 35. Entries without a row add nothing.
        /// </summary>
        public int GetEquipAllTotalLv()
        {
            int nAllTotalLv = 0;
            for (int i = 0; i < ltCMarryEquipInfo.Count; i++)
            {
                if (null != ltCMarryEquipInfo[i].CMarryEqupStrengthenData)
                {
                    int nEquipGrade = ltCMarryEquipInfo[i].CMarryEqupStrengthenData.grade_id;
                    int nEquipLv = ltCMarryEquipInfo[i].CMarryEqupStrengthenData.level;
                    int nTotalLv = nEquipGrade * 10 + nEquipLv;
                    nAllTotalLv += nTotalLv;
                }
            }
            return nAllTotalLv;
        }

        public delegate void DelegateRedPoint();
        /// <summary>
        /// Raised at the end of ReSetRedPoint, after both red point states are written, so
        /// listeners see the updated state.
        /// </summary>
        public DelegateRedPoint EventRedPoint;
        public void ReSetRedPoint()
        {
            // While the marriage main UI function is not open, the red points are left untouched
            // and EventRedPoint is not raised.
            bool bIsOpen = CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.UI_MarriageMainUI, false, 0);
            if (!bIsOpen)
            {
                return;
            }
            bool bIsRedPoint = false;
            // Stops at the first entry that can level up or grade up; the same flag sets both the
            // Marriage and MarriageEquip red points.
            for (int i = 0; i < ltCMarryEquipInfo.Count; i++)
            {
                bool bCanGetStatus = CanLevelUpOrGradeUp(ltCMarryEquipInfo[i]);
                if (bCanGetStatus)
                {
                    bIsRedPoint = true;
                    break;
                }
            }
            MarriageLogic.m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Marriage, bIsRedPoint, false);
            MarriageLogic.m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.MarriageEquip, bIsRedPoint, false);
            if (EventRedPoint!=null)
            {
                EventRedPoint();
            }
        }

        /// <summary>
        /// Returns false when the piece is at its last step, its prerequisite is unmet, there is no
        /// mate, or the mate is not in the friend list. Otherwise the mate's favor must reach the
        /// current love value and then the relevant costs must be owned. The flag starts true, so a
        /// null argument yields true.
        /// </summary>
        public bool CanLevelUpOrGradeUp(MarryEquipInfo marryEquipInfo)
        {
            bool bCanStatus = true;
            if (marryEquipInfo != null)
            {
                if (marryEquipInfo.BIsFull())
                {
                    return false;
                }
                if (!BLockEquip(marryEquipInfo.MarryEquipId))
                {
                    return false;
                }
                if (MarriageLogic.MyMate!=null)
                {
                    // The mate is matched in the friend list by role id to read the current favor
                    // value.
                    FriendInfo aFriendInfo = MarriageLogic.m_iMoudlePlay.SocialLogic.FriendList.Find((FriendInfo p) =>
                    {
                        return p.RoleId == MarriageLogic.MyMate.nRoleId;
                    });
                    if (aFriendInfo!=null)
                    {
                        int nFavor = 0;

                        if (aFriendInfo != null)
                        {
                            nFavor = aFriendInfo.nFavor;
                        }

                        // The love requirement comes from the current strengthen row, or 0 when
                        // there is none, so favor below it blocks both kinds of upgrade.
                        if (GetGradeLoveValue(marryEquipInfo.MarryEquipId)>nFavor)
                        {
                            bCanStatus = false;
                        }
                        else if (MarryEquipUpType.LevelUp == marryEquipInfo.GetCurMarryEquipType())
                        {
                            int nEquipLevelId = 0;
                            // With no strengthen id yet, the first step comes from the box row's
                            // equip_levle; otherwise it comes from the current row's next_id. If
                            // no strengthen row matches the resulting id, no costs are checked and
                            // the result stays true.
                            if (marryEquipInfo.MarryEquipLvId == 0)
                            {
                                MarryEquipBoxData curEquipBoxData = null;
                                if (AData<MarryEquipBoxData>.Dict.TryGetValue(marryEquipInfo.MarryEquipId, out curEquipBoxData))
                                {
                                    nEquipLevelId = curEquipBoxData.equip_levle;
                                }
                            }
                            else
                            {
                                if (null != marryEquipInfo.CMarryEqupStrengthenData)
                                {
                                    nEquipLevelId = marryEquipInfo.CMarryEqupStrengthenData.next_id;
                                }
                            }
                            MarryEquipStrengthenData curMarryEquipStrengthenData = null;
                            if (AData<MarryEquipStrengthenData>.Dict.TryGetValue(nEquipLevelId, out curMarryEquipStrengthenData))
                            {
                                // Money and item costs are both counted with
                                // GetItemCountIgnoreBind. Each list stops at its first shortfall,
                                // and a shortfall in either list makes the result false.
                                if (null != curMarryEquipStrengthenData.ltCost_money && curMarryEquipStrengthenData.ltCost_money.Count > 0)
                                {
                                    for (int i = 0; i < curMarryEquipStrengthenData.ltCost_money.Count; i++)
                                    {
                                        int nItemId = curMarryEquipStrengthenData.ltCost_money[i].nID;
                                        if (MarriageLogic.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true) < curMarryEquipStrengthenData.ltCost_money[i].nValue)
                                        {
                                            bCanStatus = false;
                                            break;
                                        }
                                    }
                                }

                                if (null != curMarryEquipStrengthenData.ltCost_item && curMarryEquipStrengthenData.ltCost_item.Count > 0)
                                {
                                    for (int i = 0; i < curMarryEquipStrengthenData.ltCost_item.Count; i++)
                                    {
                                        int nItemId = curMarryEquipStrengthenData.ltCost_item[i].nID;
                                        if (MarriageLogic.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true) < curMarryEquipStrengthenData.ltCost_item[i].nValue)
                                        {
                                            bCanStatus = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // In the Grade state the costs come from the current row's grade cost
                            // lists rather than from the next step's row.
                            if (null != marryEquipInfo.CMarryEqupStrengthenData)
                            {
                                if (null != marryEquipInfo.CMarryEqupStrengthenData.ltGrade_cost_money && marryEquipInfo.CMarryEqupStrengthenData.ltGrade_cost_money.Count > 0)
                                {
                                    for (int i = 0; i < marryEquipInfo.CMarryEqupStrengthenData.ltGrade_cost_money.Count; i++)
                                    {
                                        int nItemId = marryEquipInfo.CMarryEqupStrengthenData.ltGrade_cost_money[i].nID;
                                        if (MarriageLogic.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true) < marryEquipInfo.CMarryEqupStrengthenData.ltGrade_cost_money[i].nValue)
                                        {
                                            bCanStatus = false;
                                            break;
                                        }
                                    }
                                }

                                if (null != marryEquipInfo.CMarryEqupStrengthenData.ltGrade_cost_item && marryEquipInfo.CMarryEqupStrengthenData.ltGrade_cost_item.Count > 0)
                                {
                                    for (int i = 0; i < marryEquipInfo.CMarryEqupStrengthenData.ltGrade_cost_item.Count; i++)
                                    {
                                        int nItemId = marryEquipInfo.CMarryEqupStrengthenData.ltGrade_cost_item[i].nID;
                                        if (MarriageLogic.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true) < marryEquipInfo.CMarryEqupStrengthenData.ltGrade_cost_item[i].nValue)
                                        {
                                            bCanStatus = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        bCanStatus = false;
                    }
                }
                else
                {
                    bCanStatus = false;
                }

            }
            return bCanStatus;
        }
        /// <summary>
        /// True only for an entry in the Grade state whose mate is in the friend list with favor at
        /// least the current row's love value; costs are not checked here.
        /// </summary>
        public bool BCanGradeUp(int equipId)
        {
            MarryEquipInfo curMarryEquipInfo = GetEquipInfoByEquipId(equipId);
            if (curMarryEquipInfo != null && MarryEquipUpType.Grade == curMarryEquipInfo.GetCurMarryEquipType())
            {
                FriendInfo aFriendInfo = null;
                if (MarriageLogic.MyMate != null)
                {
                    aFriendInfo = MarriageLogic.m_iMoudlePlay.SocialLogic.FriendList.Find((FriendInfo p) =>
                    {
                        return p.RoleId == MarriageLogic.MyMate.nRoleId;
                    });
                    if (aFriendInfo != null && null != curMarryEquipInfo.CMarryEqupStrengthenData)
                    {
                        if (aFriendInfo.nFavor >= curMarryEquipInfo.CMarryEqupStrengthenData.love)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads love from the current strengthen row, or returns 0 when there is none; the id has
        /// to be in the list because the entry is dereferenced directly.
        /// </summary>
        public int GetGradeLoveValue(int equipId)
        {
            MarryEquipInfo curMarryEquipInfo = GetEquipInfoByEquipId(equipId);
            if (null != curMarryEquipInfo.CMarryEqupStrengthenData)
            {
                return curMarryEquipInfo.CMarryEqupStrengthenData.love;
            }
            return 0;
        }

        public System.Action<int> EventSelectEquipId;
        public void ChangeSelectEquipId(int selectEquipId)
        {
            // Selecting the already selected id does nothing, so EventSelectEquipId fires only on
            // a real change.
            if (selectEquipId == m_selectEquipId)
            {
                return;
            }
            m_selectEquipId = selectEquipId;
            if (null != EventSelectEquipId)
            {
                EventSelectEquipId(selectEquipId);
            }
        }

        /// <summary>
        /// Opens the common item tips for the cost item with a quick-buy count that defaults to 1;
        /// an id missing from ItemBaseData does nothing.
        /// </summary>
        public void ToGetCostItem(int itemId, int _quickbuynum = 1)
        {
            ItemBaseData data = null;
            if (AData<ItemBaseData>.Dict.TryGetValue(itemId,out data))
            {
                MarriageLogic.m_iMoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(data, this,null, false, false, true, false, _quickbuynum);
            }
        }

        /// <summary>
        /// Builds an attribute map from the strengthen row and turns it into a score with
        /// CTools.GetGsValueByProperty for the role's career. The Grade state and levels below 10
        /// use ltProp, while level 10 in the LevelUp state uses ltGrade_prop. An unknown id, a
        /// missing row or an empty list gives 0.
        /// </summary>
        public int GetCurEquipGS(int equipId)
        {
           
            Dictionary<int, float> getProperty = new Dictionary<int, float>();
            List<IdAndIntValue> getPropertyList = new List<IdAndIntValue>();
            int GS = 0;
           
            MarryEquipInfo  aMarryEquipInfo = GetEquipInfoByEquipId(equipId);
            if(aMarryEquipInfo == null)
            {
                GS = 0;
            }
            else if(aMarryEquipInfo.CMarryEqupStrengthenData != null)
            {
                if(aMarryEquipInfo.GetCurMarryEquipType() == MarryEquipUpType.Grade)//星星升级
                {
                     getPropertyList = aMarryEquipInfo.CMarryEqupStrengthenData.ltProp;
                    if (getPropertyList != null && getPropertyList.Count > 0)
                    {
                        for (int j = 0; j < getPropertyList.Count; j++)
                        {
                            // Dictionary.Add throws on a repeated attribute id, so each attribute
                            // may appear at most once per list.
                            getProperty.Add(getPropertyList[j].nID, (float)getPropertyList[j].nValue);
                        }
                    }

                }
                else  //阶级升级
                {
                    if(aMarryEquipInfo.CMarryEqupStrengthenData.level == 10 )//满级
                    {
                        getPropertyList = aMarryEquipInfo.CMarryEqupStrengthenData.ltGrade_prop;
                    }
                    else  //阶级
                    {
                        getPropertyList = aMarryEquipInfo.CMarryEqupStrengthenData.ltProp;
                    }
                    if (getPropertyList != null && getPropertyList.Count > 0)
                    {
                        for (int j = 0; j < getPropertyList.Count; j++)
                        {
                            getProperty.Add(getPropertyList[j].nID, (float)getPropertyList[j].nValue);
                        }
                    }
                }
                if(getProperty != null && getProperty.Count > 0)
                {
                    GS = (int)CTools.GetGsValueByProperty(getProperty, RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);
                }
            }
            return GS;

        }

       
        /// <summary>
        /// Writes the field directly, so the default selection does not raise EventSelectEquipId.
        /// </summary>
        void SetDefaultSelectEquipId()
        {
           
            if (ltCMarryEquipInfo != null && ltCMarryEquipInfo.Count > 0)
            {
                m_selectEquipId = ltCMarryEquipInfo[0].MarryEquipId;
            }
        }
    }

    /// <summary>
    /// Client view of one marriage equipment box built from a MarryEquipBox message. Its equipment
    /// id keys MarryEquipBoxData and its strengthen id keys MarryEquipStrengthenData, while
    /// advanceState and the row's grade_level together choose between the LevelUp and Grade states.
    /// </summary>
    public class MarryEquipInfo
    {
        int m_marryEquipId;

        public int MarryEquipId
        {
            get
            {
                return m_marryEquipId;
            }
        }

        int m_marryEquipLvId;

        public int MarryEquipLvId
        {
            get
            {
                return m_marryEquipLvId;
            }
        }

        /// <summary>
        /// Copied from the message and read only by GetCurMarryEquipType.
        /// </summary>
        bool advanceState;

        MarryEquipBoxData m_marryEquipBoxData;

        /// <summary>
        /// Looked up in the table by equipment id on access; null when the id has no row.
        /// </summary>
        public MarryEquipBoxData CMarryEquipBoxData
        {
            get
            {
                if (m_marryEquipBoxData ==null)
                {
                    MarryEquipBoxData data = null;
                    if (AData<MarryEquipBoxData>.Dict.TryGetValue(m_marryEquipId,out data))
                    {
                        return data;
                    }
                }
                return null;
            }
        }

        MarryEquipStrengthenData m_marryEquipStrengthData;
        /// <summary>
        /// Looked up by strengthen id; null when the id has no row, which callers treat as having
        /// no strengthen step.
        /// </summary>
        public MarryEquipStrengthenData CMarryEqupStrengthenData
        {
            get
            {
                if (m_marryEquipStrengthData == null)
                {
                    MarryEquipStrengthenData data = null;
                    if (AData<MarryEquipStrengthenData>.Dict.TryGetValue(m_marryEquipLvId, out data))
                    {
                        return data;
                    }
                }
                return null;
            }
        }

        public void SetUp(message.MarryEquipBox marryEquipBox)
        {
            m_marryEquipId = marryEquipBox.marryEquipId;
            m_marryEquipLvId = marryEquipBox.marryEquipStrengthenId;
            advanceState = marryEquipBox.advanceState;
            m_marryEquipBoxData = null;
            m_marryEquipStrengthData = null;
        }
        /// <summary>
        /// Copies the same three fields and clears the same row fields as SetUp.
        /// </summary>
        public void UpdateInfo(message.MarryEquipBox marryEquipBox)
        {
            m_marryEquipId = marryEquipBox.marryEquipId;
            m_marryEquipLvId = marryEquipBox.marryEquipStrengthenId;
            advanceState = marryEquipBox.advanceState;
            m_marryEquipBoxData = null;
            m_marryEquipStrengthData = null;
        }
        /// <summary>
        /// Returns -1 with no strengthen row and 0 when the current step is the last one, as
        /// BIsFull tests.
        /// </summary>
        public int GetNextEquipLevelId()
        {
            if (null!= CMarryEqupStrengthenData)
            {
                return CMarryEqupStrengthenData.next_id;
            }
            return -1;
        }

        /// <summary>
        /// A next_id of 0 marks the final step; without a strengthen row the piece is never full.
        /// </summary>
        public bool BIsFull()
        {
            return (null != CMarryEqupStrengthenData && CMarryEqupStrengthenData.next_id == 0);
        }

        /// <summary>
        /// Grade only when the current row has grade_level 1 and advanceState is set; every other
        /// case, including no row, is LevelUp.
        /// </summary>
        public MarryEquipUpType GetCurMarryEquipType()
        {
            if (null != CMarryEqupStrengthenData)
            {
                if (1 == CMarryEqupStrengthenData.grade_level && advanceState == true)
                {
                    return MarryEquipUpType.Grade;
                }
            }
            return MarryEquipUpType.LevelUp;
        }

        /// <summary>
        /// Example: LevelUp at level 4 gives 4 stars and at level 10 gives 0, while the Grade state
        /// always gives 10.
        /// </summary>
        public int GetStrengthenStars()
        {
            if (MarryEquipUpType.Grade == GetCurMarryEquipType())
            {
                return 10;
            }
            else
            {
                if (null != CMarryEqupStrengthenData)
                {
                    if (CMarryEqupStrengthenData.level == 10)
                    {
                        return 0;
                    }
                    else
                    {
                        return CMarryEqupStrengthenData.level;
                    }
                }
            }
            return 0;
        }
    }
}
