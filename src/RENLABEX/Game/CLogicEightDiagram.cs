/*
 * Keeps the client-side state for the eight diagram feature and links network messages to UI
 * events. Create registers handlers for four server responses and Release removes them, while the
 * four Send methods build and send the matching requests. The full-info response rebuilds and
 * sorts the cached list of CEightDiagramInfo, fires a refresh event and recomputes the red point.
 * The equip, strengthen and rebuild responses patch the diagram, slot or equipment currently
 * selected in UiEightDiagramMainLogic, or the matching bag item, and then fire their events.
 * CEightDiagramInfo sums one diagram's slot properties, and CEightDiagramPosInfo uses the BaGuaPan
 * and BaGuaPai tables to find bag items that fit one slot. The result handlers read the UI
 * selections without null checks, so those selections must be set before such responses arrive.
 */
namespace RENLABEX.Game
{
    using System;
    using System.Collections.Generic;
    using RENLABEX.Data;
    using RENLABEX.Net;
    using RENLABEX.Ui;
    using LiteExtra;
    using message;
    using UnityEngine;


    /// <summary>
    /// One instance serves the CMoudlePlay given to the constructor. It owns the cached diagram
    /// list and the lazily created UI logic, and it turns server responses into the public delegate
    /// events below.
    /// </summary>
    public class CLogicEightDiagram : CLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Null until first read through AllEightDiagramInfoList or the first info response.
        /// ReleaseAllSystemInfo sets it back to null.
        /// </summary>
        private List<CEightDiagramInfo> m_allEightDiagramInfoList;//服务器下发的八卦信息
        /// <summary>
        /// Created on first read of the UiEightDiagramMainLogic property and kept after that;
        /// ReleaseAllSystemInfo does not reset it.
        /// </summary>
        private UiEightDiagramMainLogic m_uiEightDiagramMainLogic;

        public delegate void DelegateEDOpenRefreshAllUi();//刷新全部界面
        /// <summary>
        /// Raised after an info response has rebuilt and sorted the cached list, and before the red
        /// point is recomputed.
        /// </summary>
        public DelegateEDOpenRefreshAllUi EventEDOpenRefreshAllUi;
        public delegate void DelegateEDEquipResult(int putType, int posId, CEightDiagramEquipInfo aInfo);//操作装备结果
        /// <summary>
        /// The equip info argument is the newly built object for putType 1. It is null for putType
        /// 2, or when a put-on response carried no equipment.
        /// </summary>
        public DelegateEDEquipResult EventEDEquipResult;
        public delegate void DelegateStrengthenEDEquipResult(bool bNew);//强化结果
        /// <summary>
        /// The argument is true when the strengthened item now has more rebuild properties than it
        /// had before the response.
        /// </summary>
        public DelegateStrengthenEDEquipResult EventStrengthenEDEquipResult;
        public delegate void DelegateXilianEDEquipResult(List<int> lockPropId);//洗练结果
        /// <summary>
        /// Receives the lockPropId list exactly as it came in the rebuild response.
        /// </summary>
        public DelegateXilianEDEquipResult EventXilianEDEquipResult;


        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public CLogicEightDiagram(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        //当前所有八卦
        public List<CEightDiagramInfo> AllEightDiagramInfoList
        {
            get
            {
                // The property never returns null: it creates an empty list when needed. Private
                // code that reads the field directly can still see null.
                if (m_allEightDiagramInfoList == null)
                {
                    m_allEightDiagramInfoList = new List<CEightDiagramInfo>();
                }
                return m_allEightDiagramInfoList;
            }
        }

        //UiEightDiagramMainLogic
        public UiEightDiagramMainLogic UiEightDiagramMainLogic
        {
            get
            {
                if (m_uiEightDiagramMainLogic == null)
                {
                    // The UI logic is built with the same play module this object was given.
                    m_uiEightDiagramMainLogic = new UiEightDiagramMainLogic(m_iMoudlePlay);
                }
                return m_uiEightDiagramMainLogic;
            }
        }
        #region ALogic
        /// <summary>
        /// 初始化数据
        /// </summary>
        public override void Create()
        {
            // Each registration here has a matching unregistration in Release, with the same
            // protocol id and handler.
            ATPackage.Instance.RegistResponseCallback<SResponseEightDiagramInfoMsg2491>((int)ProtocolId.Server.SResponseEightDiagramInfoMsg2491, HandleSResponseEightDiagramInfoMsg2491);
            ATPackage.Instance.RegistResponseCallback<SPutOnOffEightDiagramEquipResultMsg2489>((int)ProtocolId.Server.SPutOnOffEightDiagramEquipResultMsg2489, HandleSPutOnOffEightDiagramEquipResultMsg2489);
            ATPackage.Instance.RegistResponseCallback<SStrengthenEightDiagramEquipResultMsg2493>((int)ProtocolId.Server.SStrengthenEightDiagramEquipResultMsg2493, HandleSStrengthenEightDiagramEquipResultMsg2493);
            ATPackage.Instance.RegistResponseCallback<SRebuildEightDiagramEquipResultMsg2495>((int)ProtocolId.Server.SRebuildEightDiagramEquipResultMsg2495, HandleSRebuildEightDiagramEquipResultMsg2495);

            base.Create();
        }

        /// <summary>
        /// 释放数据
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SResponseEightDiagramInfoMsg2491>((int)ProtocolId.Server.SResponseEightDiagramInfoMsg2491, HandleSResponseEightDiagramInfoMsg2491);
            ATPackage.Instance.UnregistResponseCallBack<SPutOnOffEightDiagramEquipResultMsg2489>((int)ProtocolId.Server.SPutOnOffEightDiagramEquipResultMsg2489, HandleSPutOnOffEightDiagramEquipResultMsg2489);
            ATPackage.Instance.UnregistResponseCallBack<SStrengthenEightDiagramEquipResultMsg2493>((int)ProtocolId.Server.SStrengthenEightDiagramEquipResultMsg2493, HandleSStrengthenEightDiagramEquipResultMsg2493);
            ATPackage.Instance.UnregistResponseCallBack<SRebuildEightDiagramEquipResultMsg2495>((int)ProtocolId.Server.SRebuildEightDiagramEquipResultMsg2495, HandleSRebuildEightDiagramEquipResultMsg2495);

            // The cache is dropped after the handlers are unregistered, so no response routed
            // through those callbacks can refill it afterwards.
            ReleaseAllSystemInfo();

            base.Release();
        }



        /// <summary>
        /// 断线重连成功
        /// </summary>
        public override void ReconnectSuccess()
        {
            // Only the base behaviour runs here. This method neither resends the info request nor
            // touches the cached list.
            base.ReconnectSuccess();
        }

        //释放缓存
        public void ReleaseAllSystemInfo()
        {
            // Clearing and nulling the list means the next read of AllEightDiagramInfoList creates
            // a fresh, empty list.
            if (m_allEightDiagramInfoList != null)
            {
                m_allEightDiagramInfoList.Clear();
                m_allEightDiagramInfoList = null;
            }
        }

        //从服务器返回的数据中更新某个装备
        private void UpDateEightDiagramInfoToList(string strUid, CEightDiagramEquipInfo nInfo)
        {
            // Walks the diagrams in list order and replaces the equipment in the first slot whose
            // item has this uid, then stops. If no slot matches, or the cache is null, nothing
            // changes.
            if (m_allEightDiagramInfoList != null)
            {
                for (int i = 0; i < m_allEightDiagramInfoList.Count; i++)
                {
                    // Find returns only the first match within a diagram. Slots that are empty are
                    // skipped by the null test inside the predicate.
                    CEightDiagramPosInfo bPosInfo = m_allEightDiagramInfoList[i].GetEightDiagramPosInfos.Find(p => p.EDEquipInfo != null && p.EDEquipInfo.strUid == strUid);
                    if (bPosInfo != null && bPosInfo.EDEquipInfo != null)
                    {
                        bPosInfo.EDEquipInfo = nInfo;
                        break;
                    }
                }
            }
        }

        #endregion
        #region RequestMsg
        //请求系统信息
        public void SendCRequestEightDiagramInfoMsg2490()
        {
            CRequestEightDiagramInfoMsg2490 msgKey = new CRequestEightDiagramInfoMsg2490();
            // The request has no fields. It goes out on the master's game connection with a null
            // callback argument.
            ATPackage.Instance.SendToServer(msgKey, m_iMoudlePlay.Master.NetGame, null);
        }

        //穿戴或取下装备
        public void SendCPutOnOffEightDiagramEquipMsg2488(int nPutType, int nPosId, string nEquipItemId, int nBagType, int nDiagramId)
        {
            CPutOnOffEightDiagramEquipMsg2488 msg = new CPutOnOffEightDiagramEquipMsg2488();
            // The response handler gives putType these meanings: 1 places the equipment into
            // posId, and 2 takes it out.
            msg.putType = nPutType;
            msg.posId = nPosId;
            msg.equipItemId = nEquipItemId;
            msg.bagType = nBagType;
            msg.diagramId = nDiagramId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
        }

        //强化装备
        public void SendCStrengthenEightDiagramEquipMsg2492(string nEquipId, int nDiagramId)
        {
            CStrengthenEightDiagramEquipMsg2492 msg = new CStrengthenEightDiagramEquipMsg2492();
            msg.equipId = nEquipId;
            msg.diagramId = nDiagramId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
        }

        //洗练装备
        public void SendCRebuildEightDiagramEquipMsg2494(string nEquipId, List<int> nLockPropId, int nDiagramId)
        {
            CRebuildEightDiagramEquipMsg2494 msg = new CRebuildEightDiagramEquipMsg2494();
            msg.equipId = nEquipId;
            msg.diagramId = nDiagramId;
            // A null lock list leaves lockPropId as it is. Otherwise the ids are appended to the
            // message's list.
            if (nLockPropId != null)
            {
                msg.lockPropId.AddRange(nLockPropId);
            }
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
        }
        #endregion


        #region Handle

        //处理消息SResponseEightDiagramInfoMsg2491   //返回系统信息
        void HandleSResponseEightDiagramInfoMsg2491(SResponseEightDiagramInfoMsg2491 msg)
        {
            // A response without diagramInfo leaves the cached list, the UI and the red point
            // untouched.
            if (msg.diagramInfo != null)
            {
                if (m_allEightDiagramInfoList == null)
                {
                    m_allEightDiagramInfoList = new List<CEightDiagramInfo>();
                }
                // Every diagram is rebuilt as a new object from the message. Any CEightDiagramInfo
                // or slot objects still held elsewhere, such as UI selections, no longer belong to
                // the cached list.
                m_allEightDiagramInfoList.Clear();
                for (int i = 0; i < msg.diagramInfo.Count; i++)
                {
                    CEightDiagramInfo bInfo = new CEightDiagramInfo(msg.diagramInfo[i]);
                    m_allEightDiagramInfoList.Add(bInfo);
                }
                //按数值排序
                if (m_allEightDiagramInfoList.Count > 1)
                {
                    // Sorts ascending by the table's nSort; for example, entries with nSort 3 and
                    // 1 end up as 1 then 3. If either entry has no table row, the pair compares as
                    // equal, and List.Sort is not stable, so such entries have no fixed place.
                    m_allEightDiagramInfoList.Sort((CEightDiagramInfo x, CEightDiagramInfo y) =>
                    {
                        if (x.BaGuaPanTempData != null && y.BaGuaPanTempData != null)
                        {
                            return x.BaGuaPanTempData.nSort.CompareTo(y.BaGuaPanTempData.nSort);
                        }
                        return 0;
                    });
                }
                // The refresh event fires before the red point update, so its listeners already
                // see the new, sorted list.
                if (EventEDOpenRefreshAllUi != null)
                {
                    EventEDOpenRefreshAllUi();
                }
                SetEightDiagramRedPoint();
            }
        }

        //处理消息SPutOnOffEightDiagramEquipResultMsg2489   //返回装备操作结果
        void HandleSPutOnOffEightDiagramEquipResultMsg2489(SPutOnOffEightDiagramEquipResultMsg2489 msg)
        {
            // A failed result does nothing at all: no slot changes, no event and no red point
            // update.
            if (msg.result == true)
            {
                CEightDiagramEquipInfo bEquipInfo = null;
                if (msg.putType == 1)//装备
                {
                    // Only the diagram currently selected in the UI logic is searched, and slots
                    // are matched by posId alone.
                    for (int i = 0; i < UiEightDiagramMainLogic.CurSelectEightDiagramInfo.GetEightDiagramPosInfos.Count; i++)
                    {
                        if (UiEightDiagramMainLogic.CurSelectEightDiagramInfo.GetEightDiagramPosInfos[i].PosId == msg.posId)
                        {
                            // When a put-on succeeds but has no equipment payload, the slot is
                            // left as it was and the event receives null.
                            if (msg.diagramEquip == null)
                            {
                                break;
                            }
                            bEquipInfo = new CEightDiagramEquipInfo(msg.diagramEquip);
                            UiEightDiagramMainLogic.CurSelectEightDiagramInfo.GetEightDiagramPosInfos[i].EDEquipInfo = bEquipInfo;
                            break;
                        }
                    }
                }
                else if (msg.putType == 2)//卸载
                {
                    for (int i = 0; i < UiEightDiagramMainLogic.CurSelectEightDiagramInfo.GetEightDiagramPosInfos.Count; i++)
                    {
                        if (UiEightDiagramMainLogic.CurSelectEightDiagramInfo.GetEightDiagramPosInfos[i].PosId == msg.posId)
                        {
                            // A take-off clears the matching slot, and the event receives null.
                            bEquipInfo = null;
                            UiEightDiagramMainLogic.CurSelectEightDiagramInfo.GetEightDiagramPosInfos[i].EDEquipInfo = bEquipInfo;
                            break;
                        }
                    }
                }
                // The event fires for every successful result, including putType values other than
                // 1 or 2, for which no slot changes.
                if (EventEDEquipResult != null)
                {
                    EventEDEquipResult(msg.putType, msg.posId, bEquipInfo);
                }
                SetEightDiagramRedPoint();
            }
        }

        //处理消息SStrengthenEightDiagramEquipResultMsg2493   //返回强化结果
        void HandleSStrengthenEightDiagramEquipResultMsg2493(SStrengthenEightDiagramEquipResultMsg2493 msg)
        {
            // Snapshots the selected equipment before any update, so the rebuild-property
            // comparison below measures against the state before strengthening.
            UiEightDiagramMainLogic.m_oldCurSelectEightDiagramEquipInfo = UiEightDiagramMainLogic.CurSelectEightDiagramEquipInfo.Clone();

            // Equipped case: the selected slot gets a new equipment object built from the
            // response, and the selection is pointed at that object.
            if (UiEightDiagramMainLogic.CurSelectEightDiagramPosInfo.EDEquipInfo != null && msg.equipId == UiEightDiagramMainLogic.CurSelectEightDiagramPosInfo.EDEquipInfo.strUid)//如果已装备，则刷新装备中的装备信息
            {
                UiEightDiagramMainLogic.CurSelectEightDiagramPosInfo.EDEquipInfo = new CEightDiagramEquipInfo(msg.diagramEquip);
                UiEightDiagramMainLogic.CurSelectEightDiagramEquipInfo = UiEightDiagramMainLogic.CurSelectEightDiagramPosInfo.EDEquipInfo;
                //这里不需要手动更新数据，因为这个位置的装备信息UiEightDiagramMainLogic.EightDiagramPosInfo的引用是从AllEightDiagramInfoList获取的，是同一份，所以已经更新过了，但为了确保万无一失，还要调用更新方法一次。
                UpDateEightDiagramInfoToList(msg.equipId, UiEightDiagramMainLogic.CurSelectEightDiagramPosInfo.EDEquipInfo);
            }
            else//未装备的代表是列表中的，则查找列表中的
            {
                // Bag case: the bag item with the same uid is updated in place, so existing
                // references to it see the change. The selection is moved to it only when its uid
                // is the selected one.
                List<CItemBaseCell> bCItemBaseCellList = CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEightDiagramEquip();
                for (int i = 0; i < bCItemBaseCellList.Count; i++)
                {
                    if (bCItemBaseCellList[i].Meta.strUid == msg.equipId)
                    {
                        CEightDiagramEquipInfo bEightDiagramEquip = bCItemBaseCellList[i].Meta as CEightDiagramEquipInfo;
                        if (bEightDiagramEquip != null)
                        {
                            bEightDiagramEquip.UpDateEightDiagramEquipInfo(msg.diagramEquip);
                            if (msg.equipId == UiEightDiagramMainLogic.CurSelectEightDiagramEquipInfo.strUid)
                            {
                                UiEightDiagramMainLogic.CurSelectEightDiagramEquipInfo = bEightDiagramEquip;
                            }
                        }
                        break;
                    }
                }
            }

            // Compares rebuild property counts before and after. For example, old 2 and new 3
            // gives true; old null and new 1 gives true; old 3 and new 3 gives false; an empty or
            // null new list always gives false.
            CEightDiagramEquipInfo bOldInfo = UiEightDiagramMainLogic.m_oldCurSelectEightDiagramEquipInfo;
            CEightDiagramEquipInfo bNewInfo = UiEightDiagramMainLogic.CurSelectEightDiagramEquipInfo;
            bool bNewCreated = false;
            if (bNewInfo.ltPropReBuild != null && bNewInfo.ltPropReBuild.Count > 0)
            {
                // The loop counts the old entries one by one, so bCount ends equal to
                // bOldInfo.ltPropReBuild.Count.
                int bCount = 0;
                if (bOldInfo.ltPropReBuild != null)
                {
                    for (int i = 0; i < bOldInfo.ltPropReBuild.Count; i++)
                    {
                        bCount++;
                    }
                }
                if (bNewInfo.ltPropReBuild.Count > bCount)
                {
                    bNewCreated = true;
                }
            }
            if (EventStrengthenEDEquipResult != null)
            {
                EventStrengthenEDEquipResult(bNewCreated);
            }
        }

        //处理消息SRebuildEightDiagramEquipResultMsg2495   //返回洗练结果
        void HandleSRebuildEightDiagramEquipResultMsg2495(SRebuildEightDiagramEquipResultMsg2495 msg)
        {
            // Follows the same update path as strengthening, but takes no snapshot and makes no
            // before-and-after comparison.
            if (UiEightDiagramMainLogic.CurSelectEightDiagramPosInfo.EDEquipInfo != null && msg.equipId == UiEightDiagramMainLogic.CurSelectEightDiagramPosInfo.EDEquipInfo.strUid)//如果已装备，则刷新装备中的装备信息
            {
                UiEightDiagramMainLogic.CurSelectEightDiagramPosInfo.EDEquipInfo = new CEightDiagramEquipInfo(msg.diagramEquip);
                UiEightDiagramMainLogic.CurSelectEightDiagramEquipInfo = UiEightDiagramMainLogic.CurSelectEightDiagramPosInfo.EDEquipInfo;
                //这里不需要手动更新数据，因为这个位置的装备信息UiEightDiagramMainLogic.EightDiagramPosInfo的引用是从AllEightDiagramInfoList获取的，是同一份，所以已经更新过了，但为了确保万无一失，还要调用更新方法一次。
                UpDateEightDiagramInfoToList(msg.equipId, UiEightDiagramMainLogic.CurSelectEightDiagramPosInfo.EDEquipInfo);
            }
            else//未装备的代表是列表中的，则查找列表中的
            {
                List<CItemBaseCell> bCItemBaseCellList = CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEightDiagramEquip();
                for (int i = 0; i < bCItemBaseCellList.Count; i++)
                {
                    if (bCItemBaseCellList[i].Meta.strUid == msg.equipId)
                    {
                        CEightDiagramEquipInfo bEightDiagramEquip = bCItemBaseCellList[i].Meta as CEightDiagramEquipInfo;
                        if (bEightDiagramEquip != null)
                        {
                            bEightDiagramEquip.UpDateEightDiagramEquipInfo(msg.diagramEquip);
                            if (msg.equipId == UiEightDiagramMainLogic.CurSelectEightDiagramEquipInfo.strUid)
                            {
                                UiEightDiagramMainLogic.CurSelectEightDiagramEquipInfo = bEightDiagramEquip;
                            }
                        }
                        break;
                    }
                }
            }
            if (EventXilianEDEquipResult != null)
            {
                EventXilianEDEquipResult(msg.lockPropId);
            }
        }
        #endregion

        #region public 方法
        //设置小红点
        public void SetEightDiagramRedPoint()
        {
            // When the feature is not open, the red point is forced off and the diagrams are not
            // scanned.
            if (!MoudlePlay.LogicUi.IsOpenFunction(E_UIForType.UI_EightDiagram))
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EightDiagram, false, false);
                return;
            }
            bool bState = false;
            // The property never returns null, so this check always passes. An empty list leaves
            // bState false.
            if (AllEightDiagramInfoList != null)
            {
                for (int i = 0; i < AllEightDiagramInfoList.Count; i++)
                {
                    // Stops at the first diagram that wants a red point; the else branch only
                    // keeps bState false while the scan goes on.
                    if (AllEightDiagramInfoList[i].IsShowRedPoint)
                    {
                        bState = true;
                        break;
                    }
                    else
                    {
                        bState = false;
                    }
                }
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EightDiagram, bState, false);
        }

        //检查传入的装备是否在已装备的八卦中
        public bool IsEquip(CEightDiagramEquipInfo aEightDiagramInfo)
        {
            if (AllEightDiagramInfoList != null)
            {
                for (int i = 0; i < AllEightDiagramInfoList.Count; i++)
                {
                    for (int j = 0; j < AllEightDiagramInfoList[i].GetEightDiagramPosInfos.Count; j++)
                    {
                        CEightDiagramPosInfo posInfo = AllEightDiagramInfoList[i].GetEightDiagramPosInfos[j];
                        // Matches by item uid across every slot of every diagram. The argument's
                        // uid is read for each occupied slot, so it must not be null when any slot
                        // is filled.
                        if (posInfo.EDEquipInfo != null && posInfo.EDEquipInfo.strUid == aEightDiagramInfo.strUid)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        //获取传入的装备是已装备的位置装备
        public CEightDiagramEquipInfo GetIsEquipEightDiagramInfo(CEightDiagramEquipInfo aEightDiagramInfo)
        {
            if (AllEightDiagramInfoList != null)
            {
                for (int i = 0; i < AllEightDiagramInfoList.Count; i++)
                {
                    for (int j = 0; j < AllEightDiagramInfoList[i].GetEightDiagramPosInfos.Count; j++)
                    {
                        CEightDiagramPosInfo posInfo = AllEightDiagramInfoList[i].GetEightDiagramPosInfos[j];
                        // Unlike IsEquip, this matches by BrandModelId. It returns the first
                        // equipped item of the same card type, which can be a different item from
                        // the one passed in.
                        if (posInfo.EDEquipInfo != null && posInfo.EDEquipInfo.BrandModelId == aEightDiagramInfo.BrandModelId)
                        {
                            return posInfo.EDEquipInfo;
                        }
                    }
                }
            }
            return null;
        }
        #endregion

    }


    //八卦信息
    public class CEightDiagramInfo
    {
        /// <summary>
        /// Key into the BaGuaPan table for this diagram. Only the constructor sets it, and slots
        /// receive the same id.
        /// </summary>
        private int m_EightDiagramModelId;//八卦模板id
        private List<CEightDiagramPosInfo> m_EightDiagramPosInfos;
        /// <summary>
        /// Reused buffer: each GetAllPropertiesAwarded call clears it, refills it and returns the
        /// same instance. A dictionary a caller kept from an earlier call changes on the next call.
        /// </summary>
        private Dictionary<int, float> m_dictPropInfo;//八卦总加成属性Dictionary
        /// <summary>
        /// Cached after the first successful table lookup. A miss stays null and is retried on the
        /// next read.
        /// </summary>
        private BaGuaPanData m_BgpData;//卦盘表数据

        //获得八卦属性奖励Dictionary
        public Dictionary<int, float> GetAllPropertiesAwarded()
        {
            if (m_dictPropInfo == null)
            {
                m_dictPropInfo = new Dictionary<int, float>();
            }
            // Rebuilt from scratch on every call, so equipment removed from a slot stops counting
            // at once.
            m_dictPropInfo.Clear();
            if (m_EightDiagramPosInfos != null)
            {
                for (int i = 0; i < m_EightDiagramPosInfos.Count; i++)
                {
                    CEightDiagramEquipInfo bEquipInfo = m_EightDiagramPosInfos[i].EDEquipInfo;
                    if (bEquipInfo != null)
                    {
                        //固定属性
                        for (int j = 0; j < bEquipInfo.ltPropBase.Count; j++)
                        {
                            // Base, additional and rebuild values are summed by property id over
                            // all occupied slots. Example: two items, each with base property 5
                            // worth 10, plus one rebuild property 5 worth 2, give entry 5 = 22.
                            // All three lists must be non-null on every equipped item.
                            if (m_dictPropInfo.ContainsKey(bEquipInfo.ltPropBase[j].nPropId))
                            {
                                m_dictPropInfo[bEquipInfo.ltPropBase[j].nPropId] += bEquipInfo.ltPropBase[j].fPropValue;
                            }
                            else
                            {
                                m_dictPropInfo.Add(bEquipInfo.ltPropBase[j].nPropId, bEquipInfo.ltPropBase[j].fPropValue);
                            }
                        }
                        //附加属性
                        for (int j = 0; j < bEquipInfo.ltPropAdd.Count; j++)
                        {
                            if (m_dictPropInfo.ContainsKey(bEquipInfo.ltPropAdd[j].nPropId))
                            {
                                m_dictPropInfo[bEquipInfo.ltPropAdd[j].nPropId] += bEquipInfo.ltPropAdd[j].fPropValue;
                            }
                            else
                            {
                                m_dictPropInfo.Add(bEquipInfo.ltPropAdd[j].nPropId, bEquipInfo.ltPropAdd[j].fPropValue);
                            }
                        }
                        //洗练属性
                        for (int j = 0; j < bEquipInfo.ltPropReBuild.Count; j++)
                        {
                            if (m_dictPropInfo.ContainsKey(bEquipInfo.ltPropReBuild[j].nPropId))
                            {
                                m_dictPropInfo[bEquipInfo.ltPropReBuild[j].nPropId] += bEquipInfo.ltPropReBuild[j].fPropValue;
                            }
                            else
                            {
                                m_dictPropInfo.Add(bEquipInfo.ltPropReBuild[j].nPropId, bEquipInfo.ltPropReBuild[j].fPropValue);
                            }
                        }
                    }
                }
            }
            return m_dictPropInfo;
        }

        //总的评分
        public int TotalGSValue
        {
            get
            {
                // Scores the freshly summed properties for the current role's career type, and the
                // cast truncates the result to an int.
                return (int)CTools.GetGsValueByProperty(GetAllPropertiesAwarded(), CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);
            }
        }


        //卦盘表数据
        public BaGuaPanData BaGuaPanTempData
        {
            get
            {
                if (m_BgpData == null)
                {
                    // TryGetValue leaves m_BgpData null when the model id has no row.
                    AData<BaGuaPanData>.Dict.TryGetValue(m_EightDiagramModelId, out m_BgpData);
                }
                return m_BgpData;
            }
        }

        //八卦模板id
        public int ModeID
        {
            get { return m_EightDiagramModelId; }
        }
        //八卦已装备列表
        public List<CEightDiagramPosInfo> GetEightDiagramPosInfos
        {
            // Returns null after Release.
            get { return m_EightDiagramPosInfos; }
        }

        //目前已安装个数
        public int InstalledCount
        {
            get
            {
                int bCount = 0;
                if (m_EightDiagramPosInfos != null)
                {
                    for (int i = 0; i < m_EightDiagramPosInfos.Count; i++)
                    {
                        if (m_EightDiagramPosInfos[i].EDEquipInfo != null)
                        {
                            bCount = bCount + 1;
                        }
                    }
                }
                return bCount;
            }
        }

        //是否全部安装
        public bool IsAllInstalled
        {
            // True only when exactly eight slots are occupied, however many positions the message
            // supplied.
            get { return InstalledCount == 8; }
        }
        //是否显示小红点
        public bool IsShowRedPoint
        {
            get
            {
                if (m_EightDiagramPosInfos != null)
                {
                    for (int i = 0; i < m_EightDiagramPosInfos.Count; i++)
                    {
                        // True as soon as any slot wants a red point; a null or empty slot list
                        // gives false.
                        if (m_EightDiagramPosInfos[i].IsShowRedPoint)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public CEightDiagramInfo(EightDiagramInfo msg)
        {
            m_EightDiagramModelId = msg.eightDiagramModelId;
            // In a new object the field is always null here, so the list is created and the Clear
            // runs on an empty list.
            if (m_EightDiagramPosInfos == null)
            {
                m_EightDiagramPosInfos = new List<CEightDiagramPosInfo>();
            }
            m_EightDiagramPosInfos.Clear();
            if (msg.posInfo != null)
            {
                for (int i = 0; i < msg.posInfo.Count; i++)
                {
                    // Each slot keeps the diagram's model id so that it can look up the BaGuaPan
                    // row on its own when it checks its red point.
                    CEightDiagramPosInfo _info = new CEightDiagramPosInfo(msg.posInfo[i], msg.eightDiagramModelId);
                    m_EightDiagramPosInfos.Add(_info);
                }
            }
        }

        public void Release()
        {
            if (m_EightDiagramPosInfos != null)
            {
                m_EightDiagramPosInfos.Clear();
            }
            // After Release, GetEightDiagramPosInfos returns null, InstalledCount returns 0 and
            // IsShowRedPoint returns false.
            m_EightDiagramPosInfos = null;
        }

    }


    //八卦位置类
    public class CEightDiagramPosInfo
    {
        /// <summary>
        /// One-based slot number. GetItemBaseIdByPos reads nEightDiagramBrand at index m_PosId - 1,
        /// so 1 maps to the first brand.
        /// </summary>
        private int m_PosId;//位置id
        private CEightDiagramEquipInfo m_EDEquipInfo;//已装备物品 
        private int m_EightDiagramModelId;//八卦模板id
        /// <summary>
        /// Overwritten on every read of BaGuaPaiTempData, not kept as a lasting cache.
        /// </summary>
        private BaGuaPaiData m_BgpData;//卦牌表数据
        /// <summary>
        /// While this stays 0, GetItemBaseIdByPos goes to the tables each time.
        /// </summary>
        private int m_ItemBaseId = 0;//该位置当前装备物品BaseId

        //卦牌表数据
        public BaGuaPaiData BaGuaPaiTempData
        {
            get
            {
                // Looks up the equipped item's BrandModelId on every read, and a miss yields null.
                // An empty slot returns null without any lookup.
                if (EDEquipInfo != null)
                {
                    AData<BaGuaPaiData>.Dict.TryGetValue(EDEquipInfo.BrandModelId, out m_BgpData);
                    return m_BgpData;
                }
                else
                {
                    return null;
                }
            }
        }

        //获得可以装备物品列表（传入当前位置的Data对应的八卦模板）
        public List<CEightDiagramEquipInfo> GetBagCanUseItemList(BaGuaPanData aData)
        {
            // The result holds the slot's current item first, if there is one, followed by
            // matching bag items sorted by CanUseItemListSort. If aData is null or the slot maps
            // to base id 0, the list is empty even when the slot is occupied.
            int ItemBaseId = 0;
            if (aData != null)
            {
                ItemBaseId = GetItemBaseIdByPos(aData);//这个BaseId是第一个装备的位置对应的BaseId
            }
            List<CItemBaseCell> bCItemBaseCellList = CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEightDiagramEquip();
            List<CEightDiagramEquipInfo> _list = new List<CEightDiagramEquipInfo>();
            if (ItemBaseId != 0)
            {
                if (EDEquipInfo != null)//该位置已经有装备的话，放入列表中
                {
                    _list.Add(EDEquipInfo);
                }
                List<CEightDiagramEquipInfo> nList = new List<CEightDiagramEquipInfo>();
                for (int i = 0; i < bCItemBaseCellList.Count; i++)
                {
                    // A bag item fits when it is eight diagram equipment and its model data id
                    // equals the slot's base item id.
                    if (bCItemBaseCellList[i] != null && bCItemBaseCellList[i].Meta != null && bCItemBaseCellList[i].Meta is CEightDiagramEquipInfo && bCItemBaseCellList[i].Meta.aModelData.iId == ItemBaseId)
                    {
                        nList.Add(bCItemBaseCellList[i].Meta as CEightDiagramEquipInfo);
                    }
                }
                if (nList != null)
                {
                    nList.Sort(CanUseItemListSort);
                }
                _list.AddRange(nList);
            }
            return _list;
        }


        /// <summary>
        /// Orders by strengthen level, highest first, then by GS, highest first; equal GS values
        /// return 0, so ties keep no defined order.
        /// </summary>
        private int CanUseItemListSort(CEightDiagramEquipInfo x, CEightDiagramEquipInfo y)
        {
            // Example: strengthen levels 5 and 3 return -1, which puts the level 5 item first.
            // Equal levels with GS 900 and 1200 return 1, which puts the 1200 item first.
            int bIsAsc = -1;
            if (x.StrengthenLevel == y.StrengthenLevel)
            {
                if (x.GS == y.GS)
                    return 0;
                if (x.GS > y.GS)
                    return bIsAsc;
                return -bIsAsc;
            }
            else
            {
                if (x.StrengthenLevel > y.StrengthenLevel)
                    return bIsAsc;
                return -bIsAsc;
            }
        }
        //获取该位置物品Base
        public int GetItemBaseIdByPos(BaGuaPanData aData)
        {
            // With m_ItemBaseId at 0, reads this slot's brand id from the diagram row and returns
            // that card's nBaseItemId. Example: posId 3 reads nEightDiagramBrand[2]. Null data, a
            // posId outside 1..Length or a missing card all fall through and return 0.
            if (m_ItemBaseId == 0)
            {
                if (aData != null && m_PosId > 0 && m_PosId <= aData.nEightDiagramBrand.Length)
                {
                    BaGuaPaiData bBaGuaPaiData;
                    if (AData<BaGuaPaiData>.Dict.TryGetValue(aData.nEightDiagramBrand[m_PosId - 1], out bBaGuaPaiData))
                    {
                        return bBaGuaPaiData.nBaseItemId;
                    }
                }
            }
            return m_ItemBaseId;
        }


        //位置id
        public int PosId
        {
            get { return m_PosId; }
        }
        //已装备的物品
        public CEightDiagramEquipInfo EDEquipInfo
        {
            get { return m_EDEquipInfo; }
            // The response handlers fill (with a new object) or clear (with null) a slot through
            // this setter. Nothing else is recomputed when it is set.
            set { m_EDEquipInfo = value; }
        }

        //是否需要显示小红点（规则：面板上这个位置是空着的，背包中有对应的炼魂石，则显示小红点）
        public bool IsShowRedPoint
        {
            get
            {
                // An occupied slot never shows the red point. An empty slot shows it only when its
                // diagram row exists, its base id is nonzero and the bag holds at least one eight
                // diagram item with that base id.
                if (m_EDEquipInfo == null)
                {
                    BaGuaPanData bBaGuaPanData;
                    if (AData<BaGuaPanData>.Dict.TryGetValue(m_EightDiagramModelId, out bBaGuaPanData))
                    {
                        int ItemBaseId = 0;
                        if (bBaGuaPanData != null)
                        {
                            ItemBaseId = GetItemBaseIdByPos(bBaGuaPanData);//这个BaseId是第一个装备的位置对应的BaseId
                        }
                        List<CItemBaseCell> bCItemBaseCellList = CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEightDiagramEquip();
                        if (ItemBaseId != 0)
                        {
                            for (int i = 0; i < bCItemBaseCellList.Count; i++)
                            {
                                if (bCItemBaseCellList[i] != null && bCItemBaseCellList[i].Meta != null && bCItemBaseCellList[i].Meta is CEightDiagramEquipInfo && bCItemBaseCellList[i].Meta.aModelData.iId == ItemBaseId)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }

        public CEightDiagramPosInfo(EightDiagramPosInfo msg, int eightDiagramModelId)
        {
            m_PosId = msg.posId;
            if (msg.diagramEquip != null)
            {
                // A slot the message sent without equipment keeps m_EDEquipInfo null, which counts
                // as empty everywhere.
                m_EDEquipInfo = new CEightDiagramEquipInfo(msg.diagramEquip);
            }
            m_EightDiagramModelId = eightDiagramModelId;
        }
    }

    //洗炼属性类
    public class CEightDiagramLianhuaProp
    {
        /// <summary>
        /// A plain data holder: each property below only reads or writes its backing field, with no
        /// checks and no events.
        /// </summary>
        private int _lianhuaPropId;//洗练属性ID
        private int _value;//洗练属性数值
        private bool _lock;//是否锁定
        private int _openLevel;
        private int _quality;//洗练属性品质
        #region 属性
        public int LianhuaPropId
        {
            get { return _lianhuaPropId; }
            set { _lianhuaPropId = value; }
        }
        public int PropValue
        {
            get { return _value; }
            set { _value = value; }
        }
        public bool Lock
        {
            get { return _lock; }
            set { _lock = value; }
        }

        /// <summary>
        /// 已开启的属性格
        /// </summary>
        public int OpenLevel
        {
            get { return _openLevel; }
            set { _openLevel = value; }
        }
        public int LianhuaPropQuality
        {
            get { return _quality; }
            set { _quality = value; }
        }
        #endregion
    }


}
