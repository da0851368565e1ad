/*
 * Keeps the client's list of BuriedTreasureInfo records and derives each one's state and red-point
 * flag from server messages. Create registers handlers for message 2480, which rebuilds the whole
 * list, and 2482, which updates one existing entry; Release removes both and drops all
 * EventUpdateBuriedTreasureInfo subscribers. Both handlers choose the state the same way: not
 * unlocked gives NotActive with its unlock conditions, unlocked but not activated gives CanActive,
 * and an activated treasure becomes Smelt, Recast or MaxLevel by comparing its exp with
 * collection_exp at its current level. After updating, each handler calls
 * CheckHideTreasureRedPoint, while the OnClick methods only send requests 2481, 2483 and 2485.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using UnityEngine;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// One treasure's client state; CLogicBuriedTreasure's handlers fill every field and the record
    /// has no logic of its own.
    /// </summary>
    public class BuriedTreasureInfo
    {
        #region 数据字段
        /** 宝物ID */
        int nBuriedTreasureID;
        /** 当前经验 */
        int nCurrExp;
        /** 当前等级 */
        int nCurrLevel;
        /** 当前等级ID */
        int nCurrLevelID;
        /** 是否显示红点 */
        bool bRedPointShow;
        /// <summary>
        /// 解锁条件
        /// </summary>
        List<BuriedTreasurDeblockCondition> ltDeblockCondition = new List<BuriedTreasurDeblockCondition>();
        #endregion

        /// <summary>
        /// Starts as NotActive, which an activated treasure also keeps in AllBuriedTreasureInfos
        /// when it has no level row.
        /// </summary>
        E_BuriedTreasureState e_mBuriedTreasureState = E_BuriedTreasureState.NotActive;
        /// <summary>
        /// 集合类型数据
        /// </summary>
        CollectionTypeData m_aCollectionType;
        /// <summary>
        /// 宝物信息
        /// </summary>
        CollectionLevelData collectionLevelData;
        /// <summary>
        /// 解锁条件
        /// </summary>
        public List<BuriedTreasurDeblockCondition> LtBuriedTreasureDeblockCondition
        {
            get { return ltDeblockCondition; }
            set { ltDeblockCondition = value; }
        }

        /** 宝物ID */
        public int BuriedTreasureTypeID
        {
            set { nBuriedTreasureID = value; }
            get { return nBuriedTreasureID; }
        }
        /// <summary>
        /// 宝物状态
        /// </summary>
        public E_BuriedTreasureState BuriedTreasureState
        {
            get { return e_mBuriedTreasureState; }
            set { e_mBuriedTreasureState = value; }
        }

        /** 当前经验 */
        public int CurrExp
        {
            get { return nCurrExp; }
            set { nCurrExp = value; }
        }

        /** 当前等级 */
        public int CurrLevel
        {
            get { return nCurrLevel; }
            set { nCurrLevel = value; }
        }
        /** 当前等级ID */
        public int CurrLevelID
        {
            // Filled from the type row's collection_level, not from the current level, and left at
            // 0 when the treasure has no type row.
            set { nCurrLevelID = value; }
            get { return nCurrLevelID; }
        }

        /** 是否显示红点 */
        public bool RedPointShow
        {
            get { return bRedPointShow; }
            set { bRedPointShow = value; }
        }
        /// <summary>
        /// 集合类型属性
        /// </summary>
        public CollectionTypeData CollectionType
        {
            set { m_aCollectionType = value; }
            get { return m_aCollectionType; }
        }

        /// <summary>
        /// 宝物信息
        /// </summary>
        public CollectionLevelData GetCollectionLevelDatas
        {
            set { collectionLevelData = value; }
            get { return collectionLevelData; }
        }
    }

    #region 埋藏宝物条件
    /// <summary>
    /// One unlock condition copied from the message, with nCondition taken from the condition's
    /// upId and bIsDeblock from its isComplete.
    /// </summary>
    public class BuriedTreasurDeblockCondition
    {
        /// <summary>
        /// 1表示升级 2 表示强化 3表示升品
        /// </summary>
        public int nCondition;
        /// <summary>
        /// 条件是否完成
        /// true 完成
        /// false 未完成
        /// </summary>
        public bool bIsDeblock;
    }
    #endregion

    /// <summary>
    /// Reads item counts through the module's ItemLogic and antique collection through
    /// LogicAntique, and sends its requests on the module's NetGame connection.
    /// </summary>
    public class CLogicBuriedTreasure : CLogicBase
    {
        /// <summary>
        /// 模块管理器
        /// </summary>
        CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// 所有埋藏宝物信息
        /// </summary>
        List<BuriedTreasureInfo> ltBuriedTreasureDatas;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public CLogicBuriedTreasure(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public List<BuriedTreasureInfo> LtBuriedTreasureDatas
        {
            // Creates an empty list on first read so the property never returns null; the handlers
            // use the field directly, and ActivatedBuriedTreasure does nothing while the field is
            // null.
            get
            {
                if (ltBuriedTreasureDatas == null)
                {
                    ltBuriedTreasureDatas = new List<BuriedTreasureInfo>();
                }

                return ltBuriedTreasureDatas;
            }
            set
            {
                ltBuriedTreasureDatas = value;
            }
        }

        public override void Create()
        {
            base.Create();
            // Each registration is paired with an unregister in Release using the same message
            // number and method.
            ATPackage.Instance.RegistResponseCallback<STreasureList2480>(2480, AllBuriedTreasureInfos);
            ATPackage.Instance.RegistResponseCallback<SCommonTreasure2482>(2482, ActivatedBuriedTreasure);
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<STreasureList2480>(2480, AllBuriedTreasureInfos);
            ATPackage.Instance.UnregistResponseCallBack<SCommonTreasure2482>(2482, ActivatedBuriedTreasure);

            // Every subscriber is removed here, so listeners must subscribe again after a later
            // Create.
            if (EventUpdateBuriedTreasureInfo != null)
            {
                EventUpdateBuriedTreasureInfo = null;
            }
            base.Release();
        }
        #region 宝物
        /// <summary>
        /// 更新宝物信息
        /// p1:宝物类型数据
        /// p2:是否等级提升
        /// p3:是否激活
        /// p4:宝物是否变化
        /// </summary>
        public delegate void DelegateRefreshBuriedTreasure(BuriedTreasureInfo buriedTreasureInfo, bool isUpStar, bool isActive, bool isChange);
        /// <summary>
        /// A public delegate field, so subscribers add themselves with += and the handler invokes
        /// it only when non-null; ActivatedBuriedTreasure always passes false for isChange.
        /// </summary>
        public DelegateRefreshBuriedTreasure EventUpdateBuriedTreasureInfo;
        #endregion
        /// <summary>
        /// 所有埋藏宝物信息
        /// </summary>
        /// <param name="msg"></param>
        void AllBuriedTreasureInfos(STreasureList2480 msg)
        {
            // A null message is ignored and the current list is kept.
            if (msg != null)
            {
                if (ltBuriedTreasureDatas != null)
                {
                    ltBuriedTreasureDatas.Clear();
                    ltBuriedTreasureDatas = null;
                }

                // The list is replaced rather than refilled, so BuriedTreasureInfo objects handed
                // out earlier are no longer in it and later 2482 updates do not reach them.
                ltBuriedTreasureDatas = new List<BuriedTreasureInfo>();

                // Null entries are skipped, so the list can hold fewer records than the message.
                for (int i = 0; i < msg.treasureInformation.Count; i++)
                {
                    if (msg.treasureInformation[i] != null)
                    {
                        BuriedTreasureInfo aBuriedTreasureInfo = new BuriedTreasureInfo();
                        aBuriedTreasureInfo.BuriedTreasureTypeID = msg.treasureInformation[i].treasureId;
                        aBuriedTreasureInfo.CurrLevel = msg.treasureInformation[i].currLevel;
                        aBuriedTreasureInfo.CurrExp = msg.treasureInformation[i].currDevourExp;

                        CollectionTypeData aCollectionType = null;

                        // Without a type row, CurrLevelID stays 0 and CollectionType stays null,
                        // and the level lookup below runs with 0.
                        if (AData<CollectionTypeData>.Dict.TryGetValue(msg.treasureInformation[i].treasureId, out aCollectionType))
                        {
                            aBuriedTreasureInfo.CurrLevelID = aCollectionType.collection_level;
                            aBuriedTreasureInfo.CollectionType = aCollectionType;
                        }

                        CollectionLevelData aCollectionLevelData = null;

                        // The level row is keyed by the type row's collection_level, not by
                        // currLevel; its collection_exp array holds one exp threshold per level.
                        if (AData<CollectionLevelData>.Dict.TryGetValue(aBuriedTreasureInfo.CurrLevelID, out aCollectionLevelData))
                        {
                            aBuriedTreasureInfo.GetCollectionLevelDatas = aCollectionLevelData;
                        }

                        if (!msg.treasureInformation[i].isUnlock)
                        {
                            aBuriedTreasureInfo.BuriedTreasureState = E_BuriedTreasureState.NotActive;

                            // Conditions go into the new record's own empty list, so nothing
                            // carries over from an earlier build.
                            for (int j = 0, iCount = msg.treasureInformation[i].unlockCondition.Count; j < iCount; j++)
                            {
                                if (msg.treasureInformation[i].unlockCondition[j] != null)
                                {
                                    BuriedTreasurDeblockCondition tempBuriedTreasurDeblockCondition = new BuriedTreasurDeblockCondition();
                                    tempBuriedTreasurDeblockCondition.nCondition = msg.treasureInformation[i].unlockCondition[j].upId;
                                    tempBuriedTreasurDeblockCondition.bIsDeblock = msg.treasureInformation[i].unlockCondition[j].isComplete;
                                    aBuriedTreasureInfo.LtBuriedTreasureDeblockCondition.Add(tempBuriedTreasurDeblockCondition);
                                }
                            }
                        }
                        else
                        {
                            // Unlocked but not activated: the red point shows only when every
                            // activation item is owned in the required amount, and stays false
                            // when there is no type row.
                            if (!msg.treasureInformation[i].isActivation)
                            {
                                aBuriedTreasureInfo.BuriedTreasureState = E_BuriedTreasureState.CanActive;

                                if (aCollectionType != null)
                                {
                                    aBuriedTreasureInfo.RedPointShow = IsItemEnough(aCollectionType.activation);
                                }
                            }
                            else
                            {
                                // An activated treasure with no level row keeps the initial
                                // NotActive state and no red point.
                                if (aCollectionLevelData != null)
                                {
                                    // collection_exp is indexed by the current level. Example:
                                    // with thresholds {100, 250, 400} at level 1, exp 80 gives
                                    // Smelt and exp 250 gives Recast, while level 3 is past the
                                    // array and gives MaxLevel.
                                    if (aCollectionLevelData.collection_exp.Length > aBuriedTreasureInfo.CurrLevel)
                                    {
                                        if (aBuriedTreasureInfo.CurrExp < aCollectionLevelData.collection_exp[aBuriedTreasureInfo.CurrLevel])
                                        {
                                            // In Smelt the red point depends on whether the bag
                                            // holds an antique that passes IsHaveRealAntique.
                                            aBuriedTreasureInfo.BuriedTreasureState = E_BuriedTreasureState.Smelt;
                                            aBuriedTreasureInfo.RedPointShow = IsHaveRealAntique();
                                        }
                                        else
                                        {
                                            aBuriedTreasureInfo.BuriedTreasureState = E_BuriedTreasureState.Recast;

                                            if (aCollectionLevelData != null)
                                            {
                                                List<ItemNeed> activatingConsume = new List<ItemNeed>();
                                                // The Recast red point checks the consume list
                                                // returned for CurrLevel + 1 against the bag.
                                                activatingConsume = aCollectionLevelData.GetUpgradeOrAdvanceConsume(aBuriedTreasureInfo.CurrLevel + 1);
                                                aBuriedTreasureInfo.RedPointShow = IsItemEnough(activatingConsume);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        aBuriedTreasureInfo.BuriedTreasureState = E_BuriedTreasureState.MaxLevel;
                                        aBuriedTreasureInfo.RedPointShow = false;
                                    }
                                }
                            }
                        }
                        ltBuriedTreasureDatas.Add(aBuriedTreasureInfo);
                    }
                }
                // Runs once after the whole list is rebuilt, also when the message had no entries.
                MoudlePlay.ItemLogic.CheckHideTreasureRedPoint();
            }
        }

        /// <summary>
        /// 提供集合台头 消耗物品数量
        /// 背包物品是否足够
        /// </summary>
        /// <param name="itemNeeds"></param>
        public bool IsItemEnough(List<IdAndIntValue> itemNeeds)
        {
            // Returns true only when the list holds at least one non-null entry and GetItemCount
            // for every non-null entry's nID reaches its nValue; a null or empty list, or one of
            // only nulls, gives false. Example: needs {(A, 2), (B, 1)} with 3 of A and 0 of B
            // returns false as soon as B is checked.
            bool isEnough = false;

            if (itemNeeds != null && itemNeeds.Count > 0)
            {
                for (int i = 0; i < itemNeeds.Count; i++)
                {
                    if (itemNeeds[i] != null)
                    {
                        if (m_iMoudlePlay.ItemLogic.GetItemCount(itemNeeds[i].nID, false) >= itemNeeds[i].nValue)
                            isEnough = true;
                        else
                            return false;
                    }
                }
            }

            return isEnough;
        }

        /// <summary>
        /// 提供集合台创建所需物品
        /// 判断背包物品是否足够
        /// </summary>
        /// <param name="itemNeeds"></param>
        /// <returns></returns>
        public bool IsItemEnough(List<ItemNeed> itemNeeds)
        {
            // Same rule as the IdAndIntValue overload, comparing GetItemCount for nItemDataID with
            // nNumber.
            bool isEnough = false;

            if (itemNeeds != null && itemNeeds.Count > 0)
            {
                for (int i = 0; i < itemNeeds.Count; i++)
                {
                    if (itemNeeds[i] != null)
                    {
                        if (m_iMoudlePlay.ItemLogic.GetItemCount(itemNeeds[i].nItemDataID, false) >= itemNeeds[i].nNumber)
                            isEnough = true;
                        else
                            return false;
                    }
                }
            }

            return isEnough;
        }

        /// <summary>
        /// 背包里是否有真古董
        /// </summary>
        /// <returns></returns>
        public bool IsHaveRealAntique()
        {
            // Returns true at the first antique cell whose Meta is a CAntiqueItemInfo with
            // nRealOrFake 0, bAuthenticate set and a model id accepted by
            // IsCollectAntiqueByAntiqueModelId; false when no cell qualifies or there are none.
            bool revel = false;
            CItemBaseCell[] ItemBaseCellsAntiquesArray = m_iMoudlePlay.ItemLogic.GetAllAntique();

            for (int i = 0; i < ItemBaseCellsAntiquesArray.Length; i++)
            {
                if (ItemBaseCellsAntiquesArray[i].Meta is CAntiqueItemInfo)
                {
                    CAntiqueItemInfo aCAntiqueItemInfo = ItemBaseCellsAntiquesArray[i].Meta as CAntiqueItemInfo;

                    if (aCAntiqueItemInfo.nRealOrFake == 0 && aCAntiqueItemInfo.bAuthenticate && MoudlePlay.LogicAntique.IsCollectAntiqueByAntiqueModelId(aCAntiqueItemInfo.AntiqueDataId))
                    {
                        //是真品
                        return true;
                    }
                }
            }

            return revel;
        }

        #region  埋藏宝物激活
        /// <summary>
        /// 埋藏宝物激活
        /// </summary>
        /// <param name="msg"></param>
        void ActivatedBuriedTreasure(SCommonTreasure2482 msg)
        {
            // Updates only the first list entry with a matching id; a treasure not already in the
            // list is not added, and no event fires for it.
            if (msg != null)
            {
                bool isUpStar = false;//是否有等级变化
                bool isActive = false;//是否激活
                if (ltBuriedTreasureDatas != null)
                {
                    for (int i = 0; i < ltBuriedTreasureDatas.Count; i++)
                    {
                        if (ltBuriedTreasureDatas[i].BuriedTreasureTypeID == msg.treasureInformation.treasureId)
                        {
                            ltBuriedTreasureDatas[i].BuriedTreasureTypeID = msg.treasureInformation.treasureId;
                            int nBuriedTreasureLevelID = ltBuriedTreasureDatas[i].CurrLevel;
                            // isUpStar compares the new level with the level stored before this
                            // message.
                            if (msg.treasureInformation.currLevel > nBuriedTreasureLevelID)
                            {
                                isUpStar = true;
                            }

                            // The state before the update is kept so the activation check below
                            // can look at the change.
                            E_BuriedTreasureState nCurrentState = ltBuriedTreasureDatas[i].BuriedTreasureState;

                            ltBuriedTreasureDatas[i].CurrLevel = msg.treasureInformation.currLevel;
                            ltBuriedTreasureDatas[i].CurrExp = msg.treasureInformation.currDevourExp;

                            if (!msg.treasureInformation.isUnlock)
                            {
                                ltBuriedTreasureDatas[i].BuriedTreasureState = E_BuriedTreasureState.NotActive;
                                // Cleared before refilling because this record is reused across
                                // messages and would otherwise collect repeated conditions.
                                ltBuriedTreasureDatas[i].LtBuriedTreasureDeblockCondition.Clear();
                                for (int j = 0, iCount = msg.treasureInformation.unlockCondition.Count; j < iCount; j++)
                                {
                                    if (msg.treasureInformation.unlockCondition[j] != null)
                                    {
                                        BuriedTreasurDeblockCondition tempBuriedTreasurDeblockCondition = new BuriedTreasurDeblockCondition();
                                        tempBuriedTreasurDeblockCondition.nCondition = msg.treasureInformation.unlockCondition[j].upId;
                                        tempBuriedTreasurDeblockCondition.bIsDeblock = msg.treasureInformation.unlockCondition[j].isComplete;
                                        ltBuriedTreasureDatas[i].LtBuriedTreasureDeblockCondition.Add(tempBuriedTreasurDeblockCondition);
                                    }
                                }
                            }
                            else
                            {
                                if (!msg.treasureInformation.isActivation)
                                {
                                    ltBuriedTreasureDatas[i].BuriedTreasureState = E_BuriedTreasureState.CanActive;

                                    // Without a type row the earlier red-point value is kept.
                                    if (ltBuriedTreasureDatas[i].CollectionType != null)
                                    {
                                        ltBuriedTreasureDatas[i].RedPointShow = IsItemEnough(ltBuriedTreasureDatas[i].CollectionType.activation);
                                    }
                                }
                                else
                                {
                                    // Unlike the full rebuild, a missing level row leaves the
                                    // earlier state and red point as they were; the type and level
                                    // rows used here are the ones cached by the last 2480 and are
                                    // not looked up again.
                                    if (ltBuriedTreasureDatas[i].GetCollectionLevelDatas != null)
                                    {
                                        if (ltBuriedTreasureDatas[i].GetCollectionLevelDatas.collection_exp.Length > ltBuriedTreasureDatas[i].CurrLevel)
                                        {
                                            if (ltBuriedTreasureDatas[i].CurrExp < ltBuriedTreasureDatas[i].GetCollectionLevelDatas.collection_exp[ltBuriedTreasureDatas[i].CurrLevel])
                                            {
                                                ltBuriedTreasureDatas[i].BuriedTreasureState = E_BuriedTreasureState.Smelt;
                                                ltBuriedTreasureDatas[i].RedPointShow = IsHaveRealAntique();
                                            }
                                            else
                                            {
                                                ltBuriedTreasureDatas[i].BuriedTreasureState = E_BuriedTreasureState.Recast;

                                                if (ltBuriedTreasureDatas[i].GetCollectionLevelDatas != null)
                                                {
                                                    List<ItemNeed> activatingConsume = new List<ItemNeed>();
                                                    activatingConsume = ltBuriedTreasureDatas[i].GetCollectionLevelDatas.GetUpgradeOrAdvanceConsume(ltBuriedTreasureDatas[i].CurrLevel + 1);
                                                    ltBuriedTreasureDatas[i].RedPointShow = IsItemEnough(activatingConsume);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ltBuriedTreasureDatas[i].BuriedTreasureState = E_BuriedTreasureState.MaxLevel;
                                            ltBuriedTreasureDatas[i].RedPointShow = false;
                                        }
                                    }
                                }
                            }

                            // isActive is true when CanActive turns into Smelt, and whenever the
                            // treasure was already in Smelt, whatever the new state. Example:
                            // Smelt to Smelt after feeding items gives true, Recast to Recast
                            // gives false.
                            if ((nCurrentState == E_BuriedTreasureState.CanActive && ltBuriedTreasureDatas[i].BuriedTreasureState == E_BuriedTreasureState.Smelt)
                                    || nCurrentState == E_BuriedTreasureState.Smelt)
                            {
                                isActive = true;
                            }

                            // Subscribers receive the listed record itself, after all its fields
                            // are updated.
                            if (EventUpdateBuriedTreasureInfo != null)
                            {
                                EventUpdateBuriedTreasureInfo(ltBuriedTreasureDatas[i], isUpStar, isActive, false);
                            }
                            MoudlePlay.ItemLogic.CheckHideTreasureRedPoint();
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        #region 激活宝物
        /// <summary>
        /// 激活宝物
        /// </summary>
        /// <param name="nTreasureID"></param>
        public void OnClickActivatedTreasure(int nTreasureID)
        {
            // Sends 2481 with no response callback and changes nothing locally; the list is
            // updated only by the 2480 and 2482 handlers.
            CActivatedTreasure2481 request = new CActivatedTreasure2481();
            request.treasureId = nTreasureID;
            ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }
        #endregion

        #region 宝物升级
        /// <summary>
        /// 宝物升级
        /// </summary>
        /// <param name="nBuriedTreasure"></param>
        public void OnClickDevourTreasure(int nBuriedTreasure, List<string> ltBuriedTreasureID)
        {
            // Copies the non-null ids from ltBuriedTreasureID into the request; the list itself
            // must not be null, and an empty list sends a request with no item ids.
            CDevourTreasure2483 request = new CDevourTreasure2483();
            request.treasureId = nBuriedTreasure;

            for (int i = 0; i < ltBuriedTreasureID.Count; i++)
            {
                if (ltBuriedTreasureID[i] != null)
                {
                    request.itemId.Add(ltBuriedTreasureID[i]);
                }
            }

            ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }
        #endregion

        #region 材料回收
        /// <summary>
        /// 材料回收
        /// </summary>
        /// <param name="nTreasureID"></param>
        public void OnClickRecastTreasure(int nTreasureID)
        {
            // Sends 2485 for the given id and, like the other request methods, changes no local
            // state.
            CRecastTreasure2485 request = new CRecastTreasure2485();
            request.treasureId = nTreasureID;
            ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame, null);
        }
        #endregion
    }
}
