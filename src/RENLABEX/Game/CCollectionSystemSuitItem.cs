/*
 * Models one collection suit built from a server message: its star level, exp, property-activation
 * progress, recast flag and items. Config is read lazily from EquipSuitsetData by suit id. It is
 * combined with player state reached through CGameMaster, such as bag counts, role levels and
 * other suits of the same type. GetAllPropertiesAwarded fills one reused dictionary that both
 * gear-score properties hand to CTools. The red-dot flags join the server-set SuitState with
 * client-side upgrade checks.
 */
using System.Collections.Generic;
using message;
using RENLABEX.Data;

namespace RENLABEX.Game {
    public class CCollectionSystemSuitItem
    {
        int m_suitId;
        int m_suitStar;
        Collection_Type m_type;
        CollecionSuit_State m_suitState;
        int m_emboitementExp;
        int m_activatePropProgress;
        bool m_isRecast;
        List<CCollectionItem> m_CCollectionItems;
        EquipSuitsetData m_suitData;
        /// <summary>
        /// Every GetAllPropertiesAwarded call reuses this dictionary and returns this same
        /// reference, so a later call clears and refills what an earlier caller holds.
        /// </summary>
        Dictionary<int, float> m_dictPropInfo;

        /// <summary>
        /// With isCollectionProp true, sums the suit_reward entries whose key is at most
        /// ActivatePropProgress, reading [0] as property id and [1] as value; otherwise sums
        /// UpGradeAddProp for the current star. Example: keys 1 and 3 giving [10, 50] and [10, 30]
        /// yield {10: 80} at progress 3 and {10: 50} at progress 2.
        /// </summary>
        public Dictionary<int, float> GetAllPropertiesAwarded(bool isCollectionProp) {
            if (m_dictPropInfo == null)
                m_dictPropInfo = new Dictionary<int, float>();
            m_dictPropInfo.Clear();
            if (isCollectionProp) {
                if (ActivatePropProgress > 0) {
                    var temp = SuitData.suit_reward.Keys.GetEnumerator();
                    while (temp.MoveNext()) {
                        if (ActivatePropProgress >= temp.Current) {
                            // Rewards that name the same property id add into one entry, so Add
                            // never sees a duplicate key.
                            if (m_dictPropInfo.ContainsKey(SuitData.suit_reward[temp.Current][0]))
                                m_dictPropInfo[SuitData.suit_reward[temp.Current][0]] += SuitData.suit_reward[temp.Current][1];
                            else
                                m_dictPropInfo.Add(SuitData.suit_reward[temp.Current][0], SuitData.suit_reward[temp.Current][1]);
                        }
                    }
                }
            }
            else {
                // Star 0, or a suit that is not recast, leaves the dictionary empty, so
                // DevourGSValue passes an empty dictionary on.
                if (SuitStar > 0 && IsRecast) {
                    List<IdAndIntValue> prop = SuitData.UpGradeAddProp(SuitStar);
                    if (prop != null)
                    {
                        for (int i = 0; i < prop.Count; i++) {
                            if (m_dictPropInfo.ContainsKey(prop[i].nID))
                                m_dictPropInfo[prop[i].nID] += prop[i].nValue;
                            else
                                m_dictPropInfo.Add(prop[i].nID, prop[i].nValue);
                        }
                    }
                }
            }
            return m_dictPropInfo;
        }

        public int CollectGSValue
        {
            get
            {
                Dictionary<int, float> prop = GetAllPropertiesAwarded(true);
                // Passes the current role's career type along with the summed properties, and the
                // result is truncated to int.
                return (int)CTools.GetGsValueByProperty(prop, CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);
            }
        }

        public int DevourGSValue
        {
            get
            {
                Dictionary<int, float> prop = GetAllPropertiesAwarded(false);
                return (int)CTools.GetGsValueByProperty(prop, CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);
            }
        }

        public bool IsUpgrede
        {
            get
            {
              // Checks, in order, enough exp with all items collected below max star, then enough
              // materials in the bag, then the unlock conditions; && stops at the first check that
              // fails.
              return JudegeUpgredeCondition() && JudgeUpgradeNeedGoodsIsEnough() && IsUnLock;
            }
        }
        public bool IsFullLevel
        {
            get
            {
                if (SuitData == null) 
                    return false;
                // True once the star reaches max: with max 5, star 5 is full and star 4 is not.
                return !(SuitStar < SuitData.max);
            }
        }

        public bool CollectSuitIsRed
        {
            get
            {
                if (m_suitState != CollecionSuit_State.Collecting_CanActive)
                    return false;
                return true;
            }
        }
        public bool DevourSuitIsRed
        {
            get
            {
                // The devour side lights when the server state allows an action or when the
                // client-side upgrade checks pass.
                return IsListCanOperation || IsUpgrede;
            }
        }
        public bool IsListCanOperation
        {
            get {
                if (m_suitState == CollecionSuit_State.CanUpGrade || m_suitState == CollecionSuit_State.CanDevour || m_suitState == CollecionSuit_State.CollectAll_UnLockDevour)
                    return true;
                return false;
            }
        }


        public int SuitId {
            get { return m_suitId; }
        }
        public int SuitStar {
            get { return m_suitStar; }
            set { m_suitStar = value; }
        }
        public int EmboitementExp
        {
            get { return m_emboitementExp; }
            set { m_emboitementExp = value; }
        }
        public int ActivatePropProgress {
            get { return m_activatePropProgress; }
            set { m_activatePropProgress = value; }
        }
        public bool IsRecast {
            get { return m_isRecast; }
            set { m_isRecast = value; }
        }
        public int EmboitementMaxExp() {
            return SuitData.RongLianNeedExp(SuitStar);
        }
        public int CollectedCount
        {
            get {
                int count = 0;
                if (m_CCollectionItems != null) {
                    for (int i = 0; i < m_CCollectionItems.Count; i++) {
                        if (m_CCollectionItems[i].IsCollected)
                            count++;
                    }
                }
                return count;
            }
        }
        public int TotalCount
        {
            get {
                if (SuitData != null)
                    return SuitData.suit_equip.Length;
                return 0;
            }
        }
        public bool IsAllCollected
        {
            get { return CollectedCount == TotalCount; }
        }
        public bool IsAllActivateProp
        {
            get
            {
                // Progress is compared with the number of suit_reward entries; with 3 entries,
                // progress 3 or more counts as all activated.
                return ActivatePropProgress >=  SuitData.suit_reward.Count;
            }
        }
        public bool IsUnLock
        {
            get
            {
                return JudgeIsUnLock();
            }
        }

  
        public bool JudegeUpgredeCondition() {
            // Requires config, every item collected and a star below max. The exp must then reach
            // RongLianNeedExp for the current star; for example, a need of 100 passes with exp 100
            // and fails with exp 99.
            if (SuitData != null && IsAllCollected && !IsFullLevel)
            {
                int needExp = SuitData.RongLianNeedExp(SuitStar);
                if (EmboitementExp < needExp)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        //升级材料是否充足
        public bool JudgeUpgradeNeedGoodsIsEnough() {
            // A null material list means nothing is needed, and the method returns true. Otherwise
            // each material's bag count from GetItemCountIgnoreBind must reach its required value.
            List<IdAndIntValue> upZhunfuGoods = SuitData.UpGradeNeedGoods(SuitStar);
            if (upZhunfuGoods != null) {
                for (int i = 0; i < upZhunfuGoods.Count; i++) {
                    if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(upZhunfuGoods[i].nID, true) < upZhunfuGoods[i].nValue)
                        return false;
                }
            }
            return true;
        }

        private bool JudgeIsUnLock()
        {
            if (SuitData != null)
            {
                // A show_last of zero unlocks the suit without checking any condition rows.
                if (SuitData.show_last == 0)
                    return true;
                // Prerequisite suits are looked up among suits of this suit's own type.
                CCollectionSystem mCollectionSystem = CGameMaster.Instance.MoudlePlay.LogicCollectionSystem.GetCCollectionSystemByType(SuitType);
                if (mCollectionSystem != null && mCollectionSystem.CollectionSystemSuitList != null)
                {
                    for (int i = 0; i < SuitData.suit_unlock.Length; i++)
                    {
                        for (int j = 0; j < SuitData.suit_unlock[i].Length; j++)
                        {
                            // Each suit_unlock row is read as [0] prerequisite suit id, [1] its
                            // minimum property-activation progress, [2] minimum role level and [3]
                            // minimum peak level. A missing prerequisite suit or any unmet value
                            // locks this suit.
                            CCollectionSystemSuitItem CSuitItem = mCollectionSystem.CollectionSystemSuitList.Find((CCollectionSystemSuitItem item) => { return item.SuitId == SuitData.suit_unlock[i][0]; });
                            if (CSuitItem == null)
                                return false;
                            if (CSuitItem.ActivatePropProgress < SuitData.suit_unlock[i][1])
                                return false;
                            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < SuitData.suit_unlock[i][2])
                                return false;
                            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel < SuitData.suit_unlock[i][3])
                                return false;
                        }
                    }
                    return true;
                }
                // A missing collection system or suit list locks the suit.
                return false;
            }
            return false;
        }

        public Collection_Type SuitType {
            get { return m_type; }
        }
        public CollecionSuit_State SuitState {
            get { return m_suitState; }
            set { m_suitState = value; }
        }

        public EquipSuitsetData SuitData
        {
            get {
                // Resolved from EquipSuitsetData by SuitId on first read. An unknown id leaves it
                // null, so the lookup is retried on every read.
                if (m_suitData == null)
                    EquipSuitsetData.Dict.TryGetValue(SuitId, out m_suitData);                
                return m_suitData;
            }
        }

        public List<CCollectionItem> CCollectionItemList
        {
            get { return m_CCollectionItems; }
        }

        //获取装备背包列表
        public List<CItemBaseCell> GetEquipsBagList() {
            List<CItemBaseCell> equipsBag = new List<CItemBaseCell>();
            CItemBaseCell[] allItems = CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllItem(false);
            if (allItems != null) {
                for (int i = 0; i < allItems.Length; i++) {
                    if (allItems[i] != null && allItems[i].Meta != null)
                        equipsBag.Add(allItems[i]);
                }
            }
            return equipsBag;
        }

        /// <summary>
        /// Returns null when there is no config. Otherwise keeps bag equipment whose quality is a
        /// key of collection_exp and whose base-data weight equals an nID in that key's list. For
        /// example, with key 4 listing nIDs 2 and 3, a quality-4 equip of weight 3 is kept.
        /// </summary>
        public List<CItemBaseCell> GetCanDevourItemBagList() {
            if (SuitData == null)
                return null;
            List<CItemBaseCell> itemList = GetEquipsBagList();
            List<CItemBaseCell> devourList = new List<CItemBaseCell>();
            if (SuitData.collection_exp != null) {
                if (itemList != null) {
                    //得到所有数据表中该套装link这件装备的装备id
                    var emu = SuitData.collection_exp.GetEnumerator();
                    while (emu.MoveNext()) {
                        for (int j = 0; j < itemList.Count; j++) {
                            // Non-equipment metas are skipped, and because dictionary keys are
                            // unique, an item matches at most one quality key.
                            if (itemList[j] != null && itemList[j].Meta != null && itemList[j].Meta is CEquipItemInfo && itemList[j].Meta.nQuality == emu.Current.Key) {
                                for (int k = 0; k < emu.Current.Value.Count; k++) {
                                    EquipBaseData equipData;
                                    if (EquipBaseData.Dict.TryGetValue(itemList[j].Meta.aModelData.equip_id, out equipData)) {
                                        if (equipData.weight == emu.Current.Value[k].nID) {
                                            devourList.Add(itemList[j]);
                                            // Scanning of this key's list stops once the item is
                                            // added, so the item is never added twice for one key.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return devourList;
        }


        /// <summary>
        /// Copies the server state. SuitState is not set here and keeps the enum's default value
        /// until it is assigned.
        /// </summary>
        public CCollectionSystemSuitItem(message.Emboitement msg) {
            if (m_CCollectionItems == null)
                m_CCollectionItems = new List<CCollectionItem>();
            m_CCollectionItems.Clear();
            m_suitId = msg.emboitemId;
            m_suitStar = msg.emboitementLevel;
            m_type = (Collection_Type)msg.emboitementType;
            m_emboitementExp = msg.emboitementExp;
            m_activatePropProgress = msg.currentPropertySchedule;
            m_isRecast = msg.isRecast;
            if (msg.Item != null) {
                for (int i = 0; i < msg.Item.Count; i++) {
                    CCollectionItem item = new CCollectionItem(msg.Item[i]);
                    m_CCollectionItems.Add(item);
                }
            }
        }

        /// <summary>
        /// After Release, CCollectionItemList is null and CollectedCount returns 0;
        /// GetAllPropertiesAwarded recreates its dictionary on the next call.
        /// </summary>
        public void Release() {
            {
                m_type = Collection_Type.None;
                m_suitState = CollecionSuit_State.None;
            }
            if (m_CCollectionItems != null)
                m_CCollectionItems.Clear();
            m_CCollectionItems = null;
            if (m_dictPropInfo != null)
                m_dictPropInfo.Clear();
            m_dictPropInfo = null;
        }
    }
}
