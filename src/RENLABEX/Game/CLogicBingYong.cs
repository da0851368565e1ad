/*
 * Keeps the client-side state of the BingYong feature and relays its server traffic. Create
 * registers handlers for eight response messages and hooks item and coin change events, and
 * Release removes the same registrations and drops the cached lists. The Send methods build
 * request messages and hand them to ATPackage, while the Handle methods apply each answer to the
 * BingYongMainInfo list, raise the public delegate fields for the UI and recompute the red point.
 * The full info response rebuilds that list and the top-quality equipment list, and most lookups
 * and red-point checks read them afterwards, so those checks expect an info response to have
 * arrived first. The remaining helpers look up rows in the AData config dictionaries and merge
 * ID/value lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using LiteExtra;
using message;
using RENLABEX.Ui;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    /// <summary>
    /// One instance holds the BingYong list for the session, and each UI logic object below is
    /// created on first access and then reused for the life of this instance.
    /// </summary>
    public class CLogicBingYong : CLogicBase
    {
        /// <summary>
        /// The module given at construction; it supplies item counts, the coin event, the red-point
        /// state and the network connection that requests are sent through.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Scratch buffer that SetTheBestQualityList refills from the whole BingYongEquipData table
        /// on each run; it holds only the non-null rows.
        /// </summary>
        private List<BingYongEquipData> ltEquipData = new List<BingYongEquipData>();
        /// <summary>
        /// Filled only by the info response handler, null before that and again after Release;
        /// methods that read this field directly instead of going through LtBingYongInfos depend on
        /// that order.
        /// </summary>
        private List<BingYongMainInfo> m_ltBingYongInfos;
        /// <summary>
        /// Result of the last full ReSetRedPoint pass; Release clears it, and it keeps its old
        /// value while the feature is closed.
        /// </summary>
        private bool bShowRedPoint;

        /// <summary>
        /// Item IDs of every equipment row whose sort equals the highest sort in the table;
        /// CanCombineEquip skips these items and builds the list itself when it is still null.
        /// </summary>
        private List<int> m_ltBestQuality;//最好品质的装备

        /// <summary>
        /// Each UI logic field stays null until its property is first read, and the same object is
        /// returned on later reads.
        /// </summary>
        private UiBingYongMainLogic m_UiBingYongMainLogic;
        private UiBingYongListLogic m_UiBingYongListLogic;
        private UiBingYongDetailsLogic m_UiBingYongDetailsLogic;
        private UiBingYongAllProPertyLogic m_iUiBingYongAllProPertyLogic;
        private UiBingYongUnLockLogic m_iUiBingYongUnLockLogic;
        private UiBingYongEquipCombineLogic m_iUiBingYongEquipCombineLogic;
        private UiBingYongEquipListlLogic m_iUiBingYongEquipListlLogic;

        public CLogicBingYong(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Creates an empty list on first read, so callers can count, clear or iterate without a
        /// null check; the info handler relies on this before it adds through the field.
        /// </summary>
        public List<BingYongMainInfo> LtBingYongInfos
        {
            get
            {
                if (m_ltBingYongInfos == null)
                {
                    m_ltBingYongInfos = new List<BingYongMainInfo>();
                }
                return m_ltBingYongInfos;
            }
        }

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiBingYongMainLogic UiBingYongMainLogic
        {
            get
            {
                if (m_UiBingYongMainLogic == null)
                {
                    // Built with the module taken from CGameMaster.Instance rather than the one
                    // passed to this class's constructor; the other UI properties below do the
                    // same.
                    m_UiBingYongMainLogic = new UiBingYongMainLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiBingYongMainLogic;
            }
        }

        public UiBingYongListLogic UiBingYongListLogic
        {
            get
            {
                if (m_UiBingYongListLogic == null)
                {
                    m_UiBingYongListLogic = new UiBingYongListLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiBingYongListLogic;
            }
        }

        public UiBingYongDetailsLogic UiBingYongDetailsLogic
        {
            get
            {
                if (m_UiBingYongDetailsLogic == null)
                {
                    m_UiBingYongDetailsLogic = new UiBingYongDetailsLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiBingYongDetailsLogic;
            }
        }

        public UiBingYongAllProPertyLogic UiBingYongAllProPertyLogic
        {
            get
            {
                if (m_iUiBingYongAllProPertyLogic == null)
                {
                    m_iUiBingYongAllProPertyLogic = new UiBingYongAllProPertyLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiBingYongAllProPertyLogic;
            }
        }

        public UiBingYongUnLockLogic UiBingYongUnLockLogic
        {
            get
            {
                if (m_iUiBingYongUnLockLogic == null)
                {
                    m_iUiBingYongUnLockLogic = new UiBingYongUnLockLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiBingYongUnLockLogic;
            }
        }

        public UiBingYongEquipCombineLogic UiBingYongEquipCombineLogic
        {
            get
            {
                if (m_iUiBingYongEquipCombineLogic == null)
                {
                    m_iUiBingYongEquipCombineLogic = new UiBingYongEquipCombineLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiBingYongEquipCombineLogic;
            }
        }

        public UiBingYongEquipListlLogic UiBingYongEquipListlLogic
        {
            get
            {
                if (m_iUiBingYongEquipListlLogic == null)
                {
                    m_iUiBingYongEquipListlLogic = new UiBingYongEquipListlLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_iUiBingYongEquipListlLogic;
            }
        }

        /// <summary>
        /// 创建
        /// </summary>
        public override void Create()
        {
            // These eight registrations must match the eight removals in Release, with the same
            // message IDs and handler methods; otherwise a handler outlives this object or is
            // registered twice after a second Create.
            ATPackage.Instance.RegistResponseCallback<SResponseBingYongInfoMsg2502>(2502, HandleSResponseBingYongInfoMsg2502);
            ATPackage.Instance.RegistResponseCallback<SBingYongUnlockMsg2504>(2504, HandleSBingYongUnlockMsg2504);
            ATPackage.Instance.RegistResponseCallback<SBingYongUpLevelResultMsg2506>(2506, HandleSBingYongUpLevelResultMsg2506);
            ATPackage.Instance.RegistResponseCallback<SBingYongEquipWearResultMsg2508>(2508, HandleSBingYongEquipWearResultMsg2508);
            ATPackage.Instance.RegistResponseCallback<SBingYongCombineEquipResultMsg2510>(2510, HandleSCombineBingYongEquipResultMsg2510);
            ATPackage.Instance.RegistResponseCallback<SBingYongExpeditionResultMsg2512>(2512, HandleSBingYongExpeditionResultMsg2512);
            ATPackage.Instance.RegistResponseCallback<SBingYongPropResultMsg2514>(2514, HandleSBingYongPropResultMsg2514);
            ATPackage.Instance.RegistResponseCallback<SBingYongEquipOffResultMsg2516>(2516, HandleSBingYongEquipOffResultMsg2516);

            // Both inventory and coin changes only call ReSetRedPoint, because the unlock and
            // level-up checks compare owned item counts against costs, and the equipment checks
            // read owned items.
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;
            m_iMoudlePlay.EventCoinNumChanged += UpdateItemMaterial;

            // The base Create runs after the callbacks and event hooks are in place.
            base.Create();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SResponseBingYongInfoMsg2502>(2502, HandleSResponseBingYongInfoMsg2502);
            ATPackage.Instance.UnregistResponseCallBack<SBingYongUnlockMsg2504>(2504, HandleSBingYongUnlockMsg2504);
            ATPackage.Instance.UnregistResponseCallBack<SBingYongUpLevelResultMsg2506>(2506, HandleSBingYongUpLevelResultMsg2506);
            ATPackage.Instance.UnregistResponseCallBack<SBingYongEquipWearResultMsg2508>(2508, HandleSBingYongEquipWearResultMsg2508);
            ATPackage.Instance.UnregistResponseCallBack<SBingYongCombineEquipResultMsg2510>(2510, HandleSCombineBingYongEquipResultMsg2510);
            ATPackage.Instance.UnregistResponseCallBack<SBingYongExpeditionResultMsg2512>(2512, HandleSBingYongExpeditionResultMsg2512);
            ATPackage.Instance.UnregistResponseCallBack<SBingYongPropResultMsg2514>(2514, HandleSBingYongPropResultMsg2514);
            ATPackage.Instance.UnregistResponseCallBack<SBingYongEquipOffResultMsg2516>(2516, HandleSBingYongEquipOffResultMsg2516);

            // ItemLogic is null-checked here but not in Create, so Release can still detach the
            // coin handler when the item logic is gone.
            if (m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;
            }
            m_iMoudlePlay.EventCoinNumChanged -= UpdateItemMaterial;
            // Setting both lists to null makes LtBingYongInfos start a fresh empty list and makes
            // CanCombineEquip rebuild the top-quality list on its next use.
            bShowRedPoint = false;
            m_ltBingYongInfos = null;
            m_ltBestQuality = null;
            base.Release();
        }

        public override void ReconnectSuccess()
        {
            // Closes the open windows before the base reconnect handling runs.
            ReleaseInfo();
            base.ReconnectSuccess();
        }

        public void ReleaseInfo()
        {
            // Only the details and main windows are closed, and only when their logic objects
            // already exist; going through the properties would create them just to close them.
            if (m_UiBingYongDetailsLogic != null)
            {
                m_UiBingYongDetailsLogic.Close();
            }
            if (m_UiBingYongMainLogic != null)
            {
                m_UiBingYongMainLogic.Close();
            }
        }

        #region 消息发送
        public void SendCRequestBingYongInfoMsg2501()
        {
            // The info request carries no fields; like every Send method here, it goes out over
            // the NetGame connection of the module's master.
            CRequestBingYongInfoMsg2501 msg = new CRequestBingYongInfoMsg2501();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 解锁/激活
        /// </summary>
        /// <param name="nBingYongId"></param>
        public void SendCBingYongUnlockMsg2503(int nBingYongId)
        {
            CBingYongUnlockMsg2503 msg = new CBingYongUnlockMsg2503();
            // The unlock, level-up and expedition requests each carry only the BingYong ID.
            msg.id = nBingYongId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        public void SendCBingYongUpLevelMsg2505(int nBingYongId)
        {
            CBingYongUpLevelMsg2505 msg = new CBingYongUpLevelMsg2505();
            msg.id = nBingYongId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        public void SendCBingYongEquipWearMsg2507(int nBingYongId, int nEquipId)
        {
            CBingYongEquipWearMsg2507 msg = new CBingYongEquipWearMsg2507();
            msg.id = nBingYongId;
            // Asks to wear one equipment ID on one BingYong; the wear result handler then adds the
            // equipId the server returns.
            msg.equipId = nEquipId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        public void SendCCombineBingYongEquipMsg2509(int nequipId, int nLuckItemNum, int nCostGroupCount)
        {
            CBingYongCombineEquipMsg2509 msg = new CBingYongCombineEquipMsg2509();
            // The combine parameters are passed through unchanged; the result handler reports
            // succGroupCount and costGroupCount back through EventCombineEquipResult.
            msg.equipId = nequipId;
            msg.luckItemNum = nLuckItemNum;
            msg.costGroupCount = nCostGroupCount;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        public void SendCBingYongExpeditionMsg2511(int nId)
        {
            CBingYongExpeditionMsg2511 msg = new CBingYongExpeditionMsg2511();
            msg.id = nId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        public void SendCBingYongPropMsg2513()
        {
            // The property-summary request has no fields; its answer opens the all-property
            // window.
            CBingYongPropMsg2513 msg = new CBingYongPropMsg2513();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 装备卸载
        /// </summary>
        /// <param name="nBingYongId"></param>
        /// <param name="nSort"></param>
        /// <param name="nPosition"></param>
        public void SendCBingYongEquipOffMsg2515(int nBingYongId, int nSort, int nPosition)
        {
            CBingYongEquipOffMsg2515 msg = new CBingYongEquipOffMsg2515();
            // The slot is named by sort and position, while the result handler removes the itemId
            // the server sends back.
            msg.id = nBingYongId;
            msg.sort = nSort;
            msg.position = nPosition;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        #endregion

        #region 消息处理
        /// <summary>
        /// 获取兵勇信息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSResponseBingYongInfoMsg2502(SResponseBingYongInfoMsg2502 msg)
        {
            // Clearing through the property first ensures the field is non-null, which lets the
            // loop below add through the field directly.
            LtBingYongInfos.Clear();
            // When allBingYong is null the list stays empty, and neither the red point nor the
            // top-quality list is recomputed.
            if (msg.allBingYong != null)
            {
                for (int i = 0; i < msg.allBingYong.Count; i++)
                {
                    // Only an entry whose id equals expeditionId is flagged as on expedition; if
                    // no entry matches, none is.
                    bool bIsExpeditionBingYong = msg.expeditionId == msg.allBingYong[i].id;
                    BingYongMainInfo bingYongInfo = new BingYongMainInfo(msg.allBingYong[i], bIsExpeditionBingYong);
                    m_ltBingYongInfos.Add(bingYongInfo);
                }
                // On the first info response the top-quality list is still null here, so
                // CanCombineEquip builds it during this red-point pass, and the next line rebuilds
                // it again.
                ReSetRedPoint();
                SetTheBestQualityList();
            }
        }

        /// <summary>
        /// 解锁/激活 兵勇
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSBingYongUnlockMsg2504(SBingYongUnlockMsg2504 msg)
        {
            // On failure nothing in the list changes, but the unlock window is still given the
            // result, so it is notified in both cases.
            if (msg.result)
            {
                BingYongMainInfo bingYongInfo = GetBingYongInfoByID(msg.id);
                if (bingYongInfo != null)
                {
                    bingYongInfo.UnLockBingYong();
                    // The event fires only when the ID exists locally, while the red point is
                    // recomputed on every success.
                    if (EventUnLockBingYong != null)
                    {
                        EventUnLockBingYong(msg.id);
                    }
                }
                ReSetRedPoint();
            }
            UiBingYongUnLockLogic.CloseWindow(msg.result);
        }

        /// <summary>
        /// 兵勇升级
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSBingYongUpLevelResultMsg2506(SBingYongUpLevelResultMsg2506 msg)
        {
            if (msg.result)
            {
                BingYongMainInfo bingYongInfo = GetBingYongInfoByID(msg.id);
                // LevelUpBingYong is skipped when the entry has no current level data; the event's
                // second argument comes from BingYongCanGrade after the level change has been
                // applied.
                if (bingYongInfo != null && bingYongInfo.CurBingYongLevelData != null)
                {
                    bingYongInfo.LevelUpBingYong();
                    if (EventLevelUpBingYong != null)
                    {
                        EventLevelUpBingYong(msg.id, bingYongInfo.BingYongCanGrade());
                    }
                }
                ReSetRedPoint();
            }
        }

        /// <summary>
        /// 兵勇装备穿戴
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSBingYongEquipWearResultMsg2508(SBingYongEquipWearResultMsg2508 msg)
        {
            if (msg.result)
            {
                BingYongMainInfo bingYongInfo = GetBingYongInfoByID(msg.id);
                if (bingYongInfo != null)
                {
                    // true adds the worn equipment; the event gets the new equipId, whereas the
                    // removal handler passes false and sends 0 to the same event.
                    bingYongInfo.UpdateBingYongEquip(msg.equipId, true);
                    if (EventChangeBingYongEquipResult != null)
                    {
                        EventChangeBingYongEquipResult(msg.result, msg.equipId);
                    }
                    if (EventRefreshBingYongEquipList != null)
                    {
                        EventRefreshBingYongEquipList();
                    }
                }
                ReSetRedPoint();
            }
        }

        /// <summary>
        /// 兵勇装备合成
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSCombineBingYongEquipResultMsg2510(SBingYongCombineEquipResultMsg2510 msg)
        {
            // Both the event and the red-point refresh run only when a listener is attached; with
            // none attached, the combine result is not used here.
            if (EventCombineEquipResult != null)
            {
                EventCombineEquipResult(msg.result, msg.equipId, msg.succGroupCount, msg.costGroupCount);
                ReSetRedPoint();
            }
        }

        /// <summary>
        /// 派遣兵勇结果
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSBingYongExpeditionResultMsg2512(SBingYongExpeditionResultMsg2512 msg)
        {
            if (msg.result)
            {
                // On a successful answer with an empty or null list, the method returns without
                // changing anything.
                if (m_ltBingYongInfos == null || m_ltBingYongInfos.Count < 1)
                {
                    return;
                }
                // Every entry in Use goes back to Active before the named one is set to Use, so
                // afterwards only that entry, if it is found, is in Use.
                for (int i = 0; i < m_ltBingYongInfos.Count; i++)
                {
                    if (m_ltBingYongInfos[i].CurBingYongStaus == BingYongStaus.Use)
                    {
                        m_ltBingYongInfos[i].ChangeBingYongUseStatus(BingYongStaus.Active);
                    }
                }
                BingYongMainInfo bingYongInfo = GetBingYongInfoByID(msg.id);
                if (bingYongInfo != null)
                {
                    bingYongInfo.ChangeBingYongUseStatus(BingYongStaus.Use);
                    if (EventExpeditionBingYong != null)
                    {
                        EventExpeditionBingYong();
                    }
                }
            }
        }

        /// <summary>
        /// 兵勇属性统计
        /// </summary>
        private void HandleSBingYongPropResultMsg2514(SBingYongPropResultMsg2514 obj)
        {
            // Passes the property list to the all-property window, creating its logic object on
            // first use.
            UiBingYongAllProPertyLogic.OpenUI(obj.propInfos);
        }

        /// <summary>
        /// 获取兵勇装备卸载
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSBingYongEquipOffResultMsg2516(SBingYongEquipOffResultMsg2516 msg)
        {
            if (msg.result)
            {
                BingYongMainInfo bingYongInfo = GetBingYongInfoByID(msg.id);
                if (bingYongInfo != null)
                {
                    // false removes the item the server names in itemId from this entry's
                    // equipment.
                    bingYongInfo.UpdateBingYongEquip(msg.itemId, false);
                    if (EventChangeBingYongEquipResult != null)
                    {
                        // 0 as the second argument is how listeners tell a removal from a wear,
                        // which passes the worn equipId.
                        EventChangeBingYongEquipResult(msg.result, 0);
                    }
                    if (EventRefreshBingYongEquipList != null)
                    {
                        EventRefreshBingYongEquipList();
                    }
                }
                ReSetRedPoint();
            }
        }
        #endregion

        /// <summary>
        /// These are public delegate fields rather than events, so any caller can assign or replace
        /// them; every handler null-checks a field before invoking it.
        /// </summary>
        public delegate void DelegateChangeBingYongEquipResult(bool bResult, int nTreasureDataID);
        public DelegateChangeBingYongEquipResult EventChangeBingYongEquipResult;

        public delegate void DelegateCombineEquipResult(bool bResult, int nTargetItemId, int nSuccGroupCount, int nCostGroupCount);
        public DelegateCombineEquipResult EventCombineEquipResult;
        public Action<int> EventUnLockBingYong;
        public Action<int, bool> EventLevelUpBingYong;
        public Action EventExpeditionBingYong;
        public Action EventRefreshBingYongEquipList;
        public delegate void DelegateRedPoint();
        public DelegateRedPoint EventRedPoint;

        /// <summary>
        /// 材料刷新
        /// </summary>
        /// <param name="nItemId"></param>
        private void OnUpdateMaterial(int nItemId)
        {
            // The item ID is ignored; any material change triggers a full red-point recompute.
            ReSetRedPoint();
        }

        /// <summary>
        /// 货币数量改变刷新UI
        /// </summary>
        /// <param name="coinType"></param>
        /// <param name="lastValue"></param>
        /// <param name="newValue"></param>
        private void UpdateItemMaterial(E_CoinType coinType, int lastValue, int newValue)
        {
            // The coin type and both values are ignored; any coin change triggers a full red-point
            // recompute.
            ReSetRedPoint();
        }

        #region 方法

        /// <summary>
        /// Linear scan that returns the first entry with a matching ID, or null when none matches;
        /// it reads the field directly, so the list must already exist.
        /// </summary>
        public BingYongMainInfo GetBingYongInfoByID(int n_bingYongID)
        {
            for (int i = 0; i < m_ltBingYongInfos.Count; i++)
            {
                if (m_ltBingYongInfos[i].BingYongId == n_bingYongID)
                {
                    return m_ltBingYongInfos[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 根据ID获取对应下标
        /// </summary>
        /// <param name="bingYongID"></param>
        /// <returns></returns>
        public int GetBingYongIndexByID(int bingYongID)
        {
            // Returns -1 both when the list was never built and when the ID is absent, so it
            // tolerates a null list.
            if (m_ltBingYongInfos == null) { return -1; }
            for (int i = 0; i < m_ltBingYongInfos.Count; i++)
            {
                if (m_ltBingYongInfos[i].BingYongId == bingYongID) { return i; }
            }
            return -1;
        }

        /// <summary>
        /// 是否最高级
        /// </summary>
        /// <param name="bingYongID"></param>
        /// <returns></returns>
        public bool CheckBingYongMaxLevel(int bingYongID)
        {
            // Max level means the current level row has down_id 0, the same field
            // CanLevelUpOrGrade reads as a next level existing when it is non-zero; an unknown ID
            // or missing level data gives false.
            BingYongMainInfo mainInfo = GetBingYongInfoByID(bingYongID);
            if (mainInfo != null)
            {
                if (mainInfo.CurBingYongLevelData == null)
                {
                    return false;
                }
                if (mainInfo.CurBingYongLevelData.down_id == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public BingYongSkillStaus GetCurBingYongIdSkillStaus(int bingYongID)
        {
            // The skill counts as in use only when the entry is in Use status and its level ID
            // reaches nValue of the first skill entry; with nValue 5, level 5 gives Use and level
            // 4 gives UnUse. The entry must exist and SkillList must be non-empty.
            BingYongMainInfo mainInfo = GetBingYongInfoByID(bingYongID);

            //装配状态,解锁等级
            if (mainInfo.CurBingYongStaus == BingYongStaus.Use && mainInfo.BingYongLevelId >= mainInfo.CurBingYongBaseData.SkillList[0].nValue)
            {
                return BingYongSkillStaus.Use;
            }

            return BingYongSkillStaus.UnUse;
        }

        /// <summary>
        /// 通过类型不品质获取装备对应装备
        /// </summary>
        /// <param name="sort"></param>
        /// <param name="equipType"></param>
        /// <returns></returns>
        public BingYongEquipData GetBingYongEquipDataByTypeAnaQuality(int sort, int equipType)
        {
            // Returns the first row whose sort and equipment_position both match, or null; if
            // several rows match, which one comes back depends on the dictionary's enumeration
            // order.
            var enumerator = AData<BingYongEquipData>.Dict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BingYongEquipData data = enumerator.Current.Value;
                if (data != null && data.sort == sort && data.equipment_position == equipType)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// 通过ItemId获取装备数据
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public BingYongEquipData GetBingYongEquipDataByTypeAnaQuality(int itemId)
        {
            // Same scan keyed on item_id; this overload is what BLockEquipPosition uses when it is
            // given an item ID.
            var enumerator = AData<BingYongEquipData>.Dict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BingYongEquipData data = enumerator.Current.Value;
                if (data != null && data.item_id == itemId)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取两条List的堆叠
        /// </summary>
        /// <param name="listA"></param>
        /// <param name="listB"></param>
        /// <returns></returns>
        public List<IdAndIntValue> GetMergeList(List<IdAndIntValue> listA, List<IdAndIntValue> listB)
        {
            // Both containers are created fresh on every call, so the null checks always create
            // them and the Count checks never clear anything.
            List<IdAndIntValue> list = null;
            Dictionary<int, int> data = null;

            //初始化List
            if (list == null)
            {
                list = new List<IdAndIntValue>();
            }
            if (list.Count > 0)
            {
                list.Clear();
            }
            //初始化Dictionary
            if (data == null)
            {
                data = new Dictionary<int, int>();
            }
            if (data.Count > 0)
            {
                data.Clear();
            }

            // listA must not repeat an ID, because Dictionary.Add throws on a duplicate key, while
            // IDs from listB are summed into existing ones; for example listA [(1,5),(2,3)] and
            // listB [(2,4),(7,1)] give (1,5), (2,7), (7,1).
            for (int i = 0; i < listA.Count; ++i)
            {
                data.Add(listA[i].nID, listA[i].nValue);
            }

            for (int j = 0; j < listB.Count; j++)
            {
                if (data.ContainsKey(listB[j].nID))
                {
                    data[listB[j].nID] += listB[j].nValue;
                }
                else
                {
                    data.Add(listB[j].nID, listB[j].nValue);
                }
            }

            // The output order follows the dictionary's enumeration, not the order of the input
            // lists.
            foreach (KeyValuePair<int, int> kvp in data)
            {
                IdAndIntValue add = new IdAndIntValue();
                add.nID = kvp.Key;
                add.nValue = kvp.Value;
                list.Add(add);
            }

            return list;
        }

        /// <summary>
        /// 属性和属性之间的相加
        /// </summary>
        /// <param name="listA"></param>
        /// <returns></returns>
        public List<IdAndIntValue> GetMergePropertyList(List<IdAndIntValue> listA)
        {
            List<IdAndIntValue> list = null;
            Dictionary<int, int> data = null;

            //初始化List
            if (list == null)
            {
                list = new List<IdAndIntValue>();
            }
            if (list.Count > 0)
            {
                list.Clear();
            }
            //初始化Dictionary
            if (data == null)
            {
                data = new Dictionary<int, int>();
            }
            if (data.Count > 0)
            {
                data.Clear();
            }

            // Unlike GetMergeList, repeats are allowed and summed; for example
            // [(3,10),(4,2),(3,5)] gives (3,15) and (4,2).
            for (int i = 0; i < listA.Count; i++)
            {
                if (data.ContainsKey(listA[i].nID))
                {
                    data[listA[i].nID] += listA[i].nValue;
                }
                else
                {
                    data.Add(listA[i].nID, listA[i].nValue);
                }
            }

            foreach (KeyValuePair<int, int> kvp in data)
            {
                IdAndIntValue add = new IdAndIntValue();
                add.nID = kvp.Key;
                add.nValue = kvp.Value;
                list.Add(add);
            }

            return list;
        }

        /// <summary>
        /// 获取对应品质配置装备类型
        /// </summary>
        /// <param name="sortIdx"></param>
        /// <returns></returns>
        public int[] GetCurSuitArr(int sortIdx)
        {
            // Returns the array configured for that sort index, or null when the config dictionary
            // is missing or has no such key.
            var d = BingYongConfigData.Get().DicCorrespondingEquipment;
            if (d != null && d.ContainsKey(sortIdx))
            {
                return d[sortIdx];
            }
            return null;
        }

        /// <summary>
        /// 求出品质配置与已装备的差值
        /// </summary>
        /// <param name="curEquipItemIdList"></param>
        /// <returns></returns>
        public List<int> GetCurNoEqiupList(List<int> curEquipItemIdList, int sortIdx)
        {
            List<int> opItemIdList = new List<int>();
            //1.根据品质找到要装备的类型
            //2.根据类型找到对应的ItemId
            int[] curSuitArr = GetCurSuitArr(sortIdx);
            if (curSuitArr != null)
            {
                for (int i = 0; i < curSuitArr.Length; i++)
                {
                    if (!curEquipItemIdList.Contains(curSuitArr[i]))
                    {
                        opItemIdList.Add(curSuitArr[i]);
                    }
                }
            }
            return opItemIdList;
        }

        /// <summary>
        /// 设置最高品质装备
        /// </summary>
        private void SetTheBestQualityList()
        {
            // Copies the table into the buffer, then makes two passes: the first finds the highest
            // sort, the second collects the item_id of every row at that sort.
            ltEquipData.Clear();
            var enumerator = AData<BingYongEquipData>.Dict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Value != null)
                {
                    ltEquipData.Add(enumerator.Current.Value);
                }
            }

            // With sorts 1, 2, 3 and 3, nQuality ends at 3 and both rows at sort 3 are collected;
            // because it starts at 0, rows with sort 0 are collected only when no row has a higher
            // sort, and an empty table gives an empty list.
            int nQuality = 0;
            for (int i = 0; i < ltEquipData.Count; i++)
            {
                if (nQuality < ltEquipData[i].sort)
                {
                    nQuality = ltEquipData[i].sort;
                }
            }

            if (m_ltBestQuality == null)
            {
                m_ltBestQuality = new List<int>();
            }

            m_ltBestQuality.Clear();
            for (int i = 0; i < ltEquipData.Count; i++)
            {
                if (nQuality == ltEquipData[i].sort)
                {
                    m_ltBestQuality.Add(ltEquipData[i].item_id);
                }
            }
        }

        #endregion

        #region 红点管理

        /// <summary>
        /// 重新设置红点
        /// </summary>
        public void ReSetRedPoint()
        {
            // When the feature is not open, the method returns before any work, so neither the
            // red-point state nor EventRedPoint is updated.
            if (!CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.UI_BingYong))
            {
                return;
            }
            bShowRedPoint = false;
            // Stops at the first entry for which any check passes; CanCombineEquip does not depend
            // on the entry, so if it is true the first entry already sets the flag, and an empty
            // list pushes false.
            for (int i = 0; i < LtBingYongInfos.Count; i++)
            {
                if (CanUnLock(m_ltBingYongInfos[i].BingYongId)
                    || CanLevelUpOrGrade(m_ltBingYongInfos[i].BingYongId)
                    || CanChangeEquip(m_ltBingYongInfos[i].BingYongId)
                    || CanCombineEquip())
                {
                    bShowRedPoint = true;
                    break;
                }
            }

            // The global red-point state is set first and the listener is notified after, so a
            // listener reading that state sees the new value.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.BingYong, bShowRedPoint);
            if (EventRedPoint != null)
            {
                EventRedPoint();
            }
        }

        /// <summary>
        /// 解锁红点
        /// </summary>
        /// <param name="bingYongId"></param>
        /// <returns></returns>
        public bool CanUnLock(int bingYongId)
        {
            // Only entries in Lock status with a base config row are considered; the loop counts
            // how many costs are covered by owned items, bound or not, and returns true only when
            // every cost is covered.
            BingYongBaseData baseData = null;
            BingYongMainInfo bingYongMainInfo = GetBingYongInfoByID(bingYongId);
            int num = 0;
            if (bingYongMainInfo != null && bingYongMainInfo.CurBingYongStaus == BingYongStaus.Lock)
            {
                if (AData<BingYongBaseData>.Dict.TryGetValue(bingYongId, out baseData))
                {
                    ItemNeed[] itemNeeds = baseData.CostItemNeed;
                    for (int i = 0; i < itemNeeds.Length; i++)
                    {
                        int itemCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemNeeds[i].nItemDataID, true); //拥有的数量

                        if (itemNeeds[i].nNumber <= itemCount)
                        {
                            num++;
                        }
                    }
                    // With two costs of which only one is covered, num is 1 and not 2, so the
                    // answer is false; an empty cost array gives 0 == 0 and returns true.
                    if (num == itemNeeds.Length)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 升级红点
        /// </summary>
        /// <param name="bingYongId"></param>
        /// <returns></returns>
        public bool CanLevelUpOrGrade(int bingYongId)
        {
            BingYongLevelData levelData = null;
            BingYongMainInfo bingYongInfo = GetBingYongInfoByID(bingYongId);
            // The entry must exist; its level ID is the key into BingYongLevelData, locked entries
            // are excluded, and a row with down_id 0 is treated as the top level and excluded.
            int levelId = bingYongInfo.BingYongLevelId;
            int num = 0;
            if (bingYongInfo.CurBingYongStaus != BingYongStaus.Lock && AData<BingYongLevelData>.Dict.TryGetValue(levelId, out levelData))
            {
                if (levelData.down_id != 0)
                {
                    ItemNeed[] itemNeeds = levelData.CostItemNeed;
                    for (int i = 0; i < itemNeeds.Length; i++)
                    {
                        int itemCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemNeeds[i].nItemDataID, true); //拥有的数量

                        if (itemNeeds[i].nNumber <= itemCount)
                        {
                            num++;
                        }
                    }
                    // Same counting as CanUnLock: with three costs and all three covered, num is 3
                    // and the answer is true.
                    if (num == itemNeeds.Length)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 可以装备/替换
        /// </summary>
        /// <returns></returns>
        public bool CanChangeEquip(int bingYongId)
        {
            BingYongMainInfo bingYongMainInfo = GetBingYongInfoByID(bingYongId);
            // Owned items of type 111 are read once and then scanned for each tab.
            CNormalItemInfo[] normalItems = MoudlePlay.ItemLogic.GetNormalItemsByType(111);
            List<int> equipList = new List<int>();
            BingYongEquipData data = null;
            // Tabs run from minIndex to maxIndex inclusive, so 2 and 4 check tabs 2, 3 and 4; a
            // zero for either bound skips the whole check and returns false.
            int minIndex = bingYongMainInfo.GetSuitTabMinIndex();
            int maxIndex = bingYongMainInfo.GetSuitTabMaxIndex();
            if (minIndex != 0 && maxIndex != 0)
            {
                for (int i = minIndex; i < maxIndex + 1; i++)
                {
                    int tabId = i;
                    if (bingYongMainInfo != null)
                    {
                        for (int j = 0; j < bingYongMainInfo.BingYongEquips.Count; j++)
                        {
                            // Worn equipment IDs are looked up in the equipment table, and those
                            // whose sort equals the current tab add their item_id to equipList.
                            if (AData<BingYongEquipData>.Dict.TryGetValue(bingYongMainInfo.BingYongEquips[j], out data))
                            {
                                if (data.sort == tabId)
                                {
                                    equipList.Add(data.item_id);
                                }
                            }
                        }

                        // offList holds the suit items for this tab that are not worn; any owned
                        // item whose model ID is in it yields true, provided the entry is unlocked
                        // and its level reaches equipment_activate_level.
                        List<int> offList = GetCurNoEqiupList(equipList, tabId);
                        if (offList != null && normalItems != null)
                        {
                            for (int j = 0; j < normalItems.Length; j++)
                            {
                                if (offList.Contains(normalItems[j].nModelId))
                                {
                                    if (bingYongMainInfo.CurBingYongStaus != BingYongStaus.Lock && bingYongMainInfo != null && bingYongMainInfo.BingYongLevelId >= GetLockEquipLevelId(bingYongMainInfo))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 可以装备合成
        /// </summary>
        /// <returns></returns>
        public bool CanCombineEquip()
        {
            // Builds the top-quality list on demand, which covers a call before any info response
            // or after Release.
            if (m_ltBestQuality == null)
            {
                SetTheBestQualityList();
            }

            CNormalItemInfo[] normalItems = MoudlePlay.ItemLogic.GetNormalItemsByType(111);

            // Only the first entry not in Lock status, in list order, decides bAllArmy: true if
            // its level reaches its equipment activation level, false otherwise, and later entries
            // are not checked.
            bool bAllArmy = false;
            for (int i = 0; i < m_ltBingYongInfos.Count; i++)
            {
                if (m_ltBingYongInfos[i].CurBingYongStaus != BingYongStaus.Lock)
                {
                    BingYongMainInfo bingYongInfo = m_ltBingYongInfos[i];
                    if (bingYongInfo == null || bingYongInfo.BingYongLevelId < this.GetLockEquipLevelId(bingYongInfo))
                    {
                        break;
                    }
                    else
                    {
                        bAllArmy = true;
                        break;
                    }
                }
            }

            if (normalItems != null)
            {
                foreach (var item in normalItems)
                {
                    // An owned item outside the top-quality list with a count above 3 yields true
                    // when bAllArmy is set; a count of 4 qualifies and a count of 3 does not.
                    if (!m_ltBestQuality.Contains(item.nModelId) && item.nCount > 3) //大于3个
                    {
                        if (bAllArmy)
                        {
                            normalItems = null;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断装备对应栏位解锁
        /// </summary>
        /// <param name="bingYongMainInfo"></param>
        /// <param name="nEquipType"></param>
        /// <param name="nSortIdx"></param>
        /// <returns></returns>
        public bool BLockEquipPosition(BingYongMainInfo bingYongMainInfo, int nEquipType, int nSortIdx)
        {
            // true means the slot is open: the entry's level ID is at least the row's
            // position_unlock_level, so level 12 against 10 gives true, and no matching row gives
            // false.
            int nUnLockLevel = bingYongMainInfo.BingYongLevelId;
            BingYongEquipData data = GetBingYongEquipDataByTypeAnaQuality(nSortIdx, nEquipType);
            if (data != null)
            {
                int temp = data.position_unlock_level;
                if (nUnLockLevel >= temp)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断装备对应栏位解锁
        /// </summary>
        /// <param name="bingYongMainInfo"></param>
        /// <param name="nItemId"></param>
        /// <returns></returns>
        public bool BLockEquipPosition(BingYongMainInfo bingYongMainInfo, int nItemId)
        {
            // Same test as the other overload, but the row is found by item ID.
            int nUnLockLevel = bingYongMainInfo.BingYongLevelId;
            BingYongEquipData data = GetBingYongEquipDataByTypeAnaQuality(nItemId);
            if (data != null)
            {
                int temp = data.position_unlock_level;
                if (nUnLockLevel >= temp)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 解锁装备区域
        /// </summary>
        public int GetLockEquipLevelId(BingYongMainInfo bingYongMainInfo)
        {
            // Reads equipment_activate_level from the entry's base config; CanChangeEquip and
            // CanCombineEquip compare the level ID against it, so the entry and its base data must
            // be non-null.
            return bingYongMainInfo.CurBingYongBaseData.equipment_activate_level;
        }
        #endregion
    }
}
