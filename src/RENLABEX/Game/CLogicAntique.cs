/*
 * Keeps the client's copy of the player's antique collection and reacts to the server messages
 * that change it. The theme list, the red-point entries and the collector point total are filled
 * by network handlers that Create registers and Release removes; request methods only send
 * messages, and results come back through those handlers. The handlers sort themes by id,
 * recompute the Antique_Collect red point and raise the public delegate events for UI listeners.
 * Other methods read config tables through AData dictionaries to work out prices, fight power,
 * recommendations and per-dynasty collection lists. The intended order is constructor, then
 * Create, then RegisterRoleInfoEvents so level-ups can refresh red points; Release undoes both.
 */
using System;
using System.Collections.Generic;
using LiteCommon;
using message;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using UnityEngine;

namespace RENLABEX.Game
{
    // 古董
    public class CLogicAntique : CLogicBase
    {
        /// <summary>
        /// Owning module; every network send, role check, item list, honor update and red-point
        /// switch in this class goes through it. It is null-checked in only some methods.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// Null until the first 475 list message, a collect result or a 946 theme message creates
        /// it. After any of these updates it is sorted ascending by nThemeId.
        /// </summary>
        private List<CAntiqueCollectThemeInfo> m_lCAntiqueCollectionThemeList = null;
        /// <summary>
        /// Returns the live list, not a copy, so callers see later updates and any change they make
        /// affects this logic.
        /// </summary>
        public List<CAntiqueCollectThemeInfo> ltCAntiqueCollectionThemeList { get { return m_lCAntiqueCollectionThemeList; } }

        //古董主界面移动接口（东汉，西周，唐...）
        private Dictionary<E_YearsType, List<AntiqueCollectionData>> m_dictDynasty = null;       //用于存储是否有古董期数
        /// <summary>
        /// Built on first read from config tables, then cached. No code in this class assigns
        /// m_dictDynasty again, so later reads return the same dictionary. If the build returned
        /// null, the next read would try again.
        /// </summary>
        public Dictionary<E_YearsType, List<AntiqueCollectionData>> AntiqueDynastyDict
        {
            get
            {
                if (m_dictDynasty == null)
                {
                    m_dictDynasty = GetAllAntiqueItem();
                }
                return m_dictDynasty;
            }
        }

        //得到某个主题的古董收藏信息
        public List<CAntiqueCollectionStageInfo> GetAntiqueCAntiqueCollectionStageList(int nThemeId)
        {
            if (m_lCAntiqueCollectionThemeList != null)
            {
                for (int i = 0; i < m_lCAntiqueCollectionThemeList.Count; i++)
                {
                    if (m_lCAntiqueCollectionThemeList[i].nThemeId == nThemeId)
                    {
                        return m_lCAntiqueCollectionThemeList[i].ltAntiqueCollectStageInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same lookup as above, but it returns the whole theme object instead of only its stage
        /// list.
        /// </summary>
        public CAntiqueCollectThemeInfo GetAntiqueCAntiqueCollectionStage(int nThemeId)
        {
            if (m_lCAntiqueCollectionThemeList != null)
            {
                for (int i = 0; i < m_lCAntiqueCollectionThemeList.Count; i++)
                {
                    if (m_lCAntiqueCollectionThemeList[i].nThemeId == nThemeId)
                    {
                        return m_lCAntiqueCollectionThemeList[i];
                    }
                }
            }
            return null;
        }

        //定义该模块的逻辑单元
        private UiAntiqueCollectSuitLogic m_aUiAntiqueCollectSuiteLogic = null;
        /// <summary>
        /// Created on first access with the owning module and reused afterwards.
        /// </summary>
        public UiAntiqueCollectSuitLogic UIAntiqueCollectSuiteLogic
        {
            get
            {
                if (m_aUiAntiqueCollectSuiteLogic == null)
                {
                    m_aUiAntiqueCollectSuiteLogic = new UiAntiqueCollectSuitLogic(m_iMoudlePlay);
                }
                return m_aUiAntiqueCollectSuiteLogic;
            }
        }

        //积分
        private int m_nCollectPoint = 0;

        /// <summary>
        /// Written by the 475 list handler (total points) and by the 1385 handler. Only the 1385
        /// path raises EventRefreshAntiqueLevel.
        /// </summary>
        public int nCollectPoint
        {
            get { return m_nCollectPoint; }
            private set { m_nCollectPoint = value; }
        }

        //定义该模块的委托接口
        public delegate void DelegateGetAntiqueCollectionInfoList();      //获取古董收藏列表
        /// <summary>
        /// The stage info is whatever AddAntiqueStageInfo returned for the collected slot, and
        /// nThemeId is the message's indexId.
        /// </summary>
        public delegate void DelegateCollectAntique(CAntiqueCollectionStageInfo info, int nThemeId = 0);                      //收藏古董成功通知
        public delegate void DelegateReleaseCollectAntique(CAntiqueCollectionStageInfo info);                  //释放掉古董成功通知
        public delegate void DelegateRepairAntiqueResult(bool bIsSccess, int nNewIntegrity);                   //修复古董
        public delegate void DelegateRefreshShowRedPoint(int nThemeId, int nCollectId);
        public delegate void DelegateRefreshMountInfo();
        /// <summary>
        /// The only raise in this class passes 0 for both level arguments and the old and new
        /// collector points as the two exp arguments.
        /// </summary>
        public delegate void DelegateRefreshAntiqueLevel(int nAgeLevel, int nNowLevel, int nAgeExp, int nNowExp);

        //定义该模块的通知接口
        public DelegateGetAntiqueCollectionInfoList EventGetAntiqueCollectionInfoList;
        public DelegateCollectAntique EventCollectAntique;
        public DelegateReleaseCollectAntique EventReleaseCollectAntique;
        public DelegateRepairAntiqueResult EventRepairAntiqueResult;
        /// <summary>
        /// Raised with (-1, -1) after the red-point list is rebuilt by a 891 message or extended by
        /// a 892 message.
        /// </summary>
        public DelegateRefreshShowRedPoint EventRefreshShowRedPoint;
        public DelegateRefreshMountInfo EventRefreshAntiqueInfo;
        public DelegateRefreshAntiqueLevel EventRefreshAntiqueLevel;


        

        //存放相应收藏ID的古董，相应收藏阶段收藏次数，相应收藏阶段人数达到多少才能收藏
        private int m_nCollectLevel = 1;     //相应收藏阶段人数
        /// <summary>
        /// Starts as an empty list and is not reassigned anywhere in this class. A 891 message
        /// clears and refills it, a 892 message appends to it, and successful collects and
        /// RemoveRedPointById remove entries from it.
        /// </summary>
        private List<CAntiqueRedPoint> m_ltAntiuqueRedPoint = new List<CAntiqueRedPoint>();
        /// <summary>
        /// Replaced with a fresh list on every GetAntiqueDynasty call.
        /// </summary>
        private List<AntiqueDynastyData> m_ltAntiqueDynasty = null;        //存放古董年代信息
       

        /// <summary>
        /// Only stores the module. No handler is bound until Create runs.
        /// </summary>
        public CLogicAntique(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Binds six response handlers, each keyed by message number and typed to its message
        /// class. Each must be removed in Release with the same method, or the handler stays bound
        /// after this logic is released.
        /// </summary>
        public override void Create()
        {
            base.Create();
            //注册网络监听
            ATPackage.Instance.RegistResponseCallback<SAntiqueCollectionListResultMsg475>(475, HandleSAntiqueCollectionListResultMsg);
            ATPackage.Instance.RegistResponseCallback<SCollectionAntiqueResultMsg470>(470, HandleSCollectionAntiqueResultMsg);
            ATPackage.Instance.RegistResponseCallback<SAntiqueRedPointMsg891>(891, HandleSCollectRedPoint);
            ATPackage.Instance.RegistResponseCallback<SAuthenticSuccessAntiqueRedPointMsg892>(892, HandleUpdateSCollectRedPoint);
            ATPackage.Instance.RegistResponseCallback<SRefreshAntiqueCollectionIndex946>(946, HandleAddAntiqueCollectThemeInfo);
            ATPackage.Instance.RegistResponseCallback<SUpdateCollectorLevelExpMsg1385>(1385, HanleRefreshAntiqueLevel);
        }

        //订阅逻辑
        public void RegisterRoleInfoEvents()
        {
            // Both level events go to the same handler. Each call adds another subscription, so
            // calling this twice makes every level change refresh twice, while Release removes
            // only one subscription per event.
            m_iMoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate += RefreshRoleExpOrLevelUpdate;
            m_iMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += RefreshRoleExpOrLevelUpdate;
        }

        //释放掉所有的引用
        public override void Release()
        {
            //解除所有的绑定
            ATPackage.Instance.UnregistResponseCallBack<SAntiqueCollectionListResultMsg475>(475, HandleSAntiqueCollectionListResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SCollectionAntiqueResultMsg470>(470, HandleSCollectionAntiqueResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SAntiqueRedPointMsg891>(891, HandleSCollectRedPoint);
            ATPackage.Instance.UnregistResponseCallBack<SAuthenticSuccessAntiqueRedPointMsg892>(892, HandleUpdateSCollectRedPoint);
            ATPackage.Instance.UnregistResponseCallBack<SRefreshAntiqueCollectionIndex946>(946, HandleAddAntiqueCollectThemeInfo);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateCollectorLevelExpMsg1385>(1385, HanleRefreshAntiqueLevel);
            // The path-end subscription from FindWay is dropped only when the controller still
            // exists. The sell flag is reset at the same point.
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.SelfController != null)
            {
                m_iMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                m_IsSellAntique = false;
            }

            // Removes the subscriptions added by RegisterRoleInfoEvents. In C#, removing a handler
            // that was never added has no effect, so this is harmless when that method was not
            // called.
            if (m_iMoudlePlay.RoleInfo != null)
            {
                m_iMoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate -= RefreshRoleExpOrLevelUpdate;
                m_iMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= RefreshRoleExpOrLevelUpdate;
            }
            // Runs after all bindings are removed, so no handler here can fire into a released
            // base.
            base.Release();
        }

        /// <summary>
        /// Comparison for List.Sort: -1 puts x first and 1 puts y first. Items open for collection
        /// come first. Among open items the higher nAntiqueStageLevel comes first; among closed
        /// items the lower one does. Ties go to authenticated items, then to SortAntiqueListById1.
        /// Example: x open at level 3 and y open at level 5 returns 1, so y is placed before x.
        /// </summary>
        public int SortAntiqueListById(CAntiqueItemInfo x, CAntiqueItemInfo y)
        {
            // -1 means "x before y"; its negation, 1, means "y before x". Every branch below
            // returns one of the two.
            int nDefaultSorting = -1;

            bool bIsOpenCollect_X = x.bIsOpenCollect;
            bool bIsOpenCollect_Y = y.bIsOpenCollect;
            if (bIsOpenCollect_X == bIsOpenCollect_Y)
            {
                int nAntiqueStageLevel_X = x.nAntiqueStageLevel;
                int nAntiqueStageLevel_Y = y.nAntiqueStageLevel;
                if (bIsOpenCollect_X == true)
                {
                    if (nAntiqueStageLevel_X == nAntiqueStageLevel_Y)
                    {
                        if (x.bAuthenticate == y.bAuthenticate)
                        {
                            return SortAntiqueListById1(x, y);
                        }
                        else if (x.bAuthenticate == true)
                        {
                            return nDefaultSorting;
                        }
                        else
                        {
                            return -nDefaultSorting;
                        }
                    }
                    else if (nAntiqueStageLevel_X > nAntiqueStageLevel_Y)
                    {
                        return nDefaultSorting;
                    }
                    else
                    {
                        return -nDefaultSorting;
                    }
                }
                else
                {
                    if (nAntiqueStageLevel_X == nAntiqueStageLevel_Y)
                    {
                        if (x.bAuthenticate == y.bAuthenticate)
                        {
                            return SortAntiqueListById1(x, y);
                        }
                        else if (x.bAuthenticate == true)
                        {
                            return nDefaultSorting;
                        }
                        else
                        {
                            return -nDefaultSorting;
                        }
                    }
                    else if (nAntiqueStageLevel_X < nAntiqueStageLevel_Y)
                    {
                        return nDefaultSorting;
                    }
                    else
                    {
                        return -nDefaultSorting;
                    }
                }
            }
            else 
            {
                // The flags differ, so exactly one is true, and that item is placed first.
                if (bIsOpenCollect_X == true)
                {
                    return nDefaultSorting;
                }
                else if (bIsOpenCollect_Y == true)
                {
                    return -nDefaultSorting;
                }
            }
            return 0;
        }

        /// <summary>
        /// Tie-breaker: higher nQuality first, then higher model id first. It returns 0 only when
        /// both match. Example: qualities 4 and 2 return -1, so x goes first. aModelData is read
        /// only when qualities tie and must be non-null then.
        /// </summary>
        private int SortAntiqueListById1(CAntiqueItemInfo x, CAntiqueItemInfo y)
        {
            int nDefaultSorting = -1;
            int nQuality_X = x.nQuality;
            int nQuality_Y = y.nQuality;
            if (nQuality_X > nQuality_Y)
            {
                return nDefaultSorting;
            }
            else if (nQuality_X < nQuality_Y)
            {
                return -nDefaultSorting;
            }
            int nId_X = x.aModelData.iId;
            int nId_Y = y.aModelData.iId;

            if (nId_X > nId_Y)
            {
                return nDefaultSorting;
            }
            else if (nId_X < nId_Y)
            {
                return -nDefaultSorting;
            }
            return 0;
        }

        //发消古董收藏列表
        public void SendCAntiqueCollectionListMsg()
        {
            // Changes no local state. The theme list is rebuilt only when the 475 handler runs.
            CRequestAntiqueIndexMsg474 aMsg = new CRequestAntiqueIndexMsg474();
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame, null);
        }

        //收藏古董
        public void SendCCollectAntiqueMsg(int nThemeId, string AntiqueId, int CollectionId, E_BagType type = E_BagType.Normal)
        {
            // The theme id travels as indexId; the 470 handler matches the reply's indexId against
            // nThemeId. The bag type goes as the enum's integer value.
            CCollectAntiqueMsg469 aMsg = new CCollectAntiqueMsg469();
            aMsg.antiqueId = AntiqueId;
            aMsg.collectionId = CollectionId;
            aMsg.bagType = (int)type;
            aMsg.indexId = nThemeId;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame, null);
        }

        //释放藏品
        public void SendCReleaseCollectionMsg(string AntiqueId, int CollectionId, E_BagType type)
        {
            // Sends the release request only; nothing in this class updates the theme list or red
            // points on this path.
            CReleaseCollectionMsg471 aMsg = new CReleaseCollectionMsg471();
            aMsg.antiqueId = AntiqueId;
            aMsg.collectionId = CollectionId;
            aMsg.bagType = (int)type;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame, null);
        }

        //打造古董
        public void SendAntiqueRepairMsg(CAntiqueItemInfo aAntiqueItemInfo)
        {
            // Needs a non-null item with aModelData set, because the uid and bag type are read
            // from it.
            CRepairAntiqueMsg618 aMsg = new CRepairAntiqueMsg618();
            aMsg.antiqueId = aAntiqueItemInfo.strUid;
            aMsg.bagType = aAntiqueItemInfo.aModelData.bag_type;
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame, null);
        }

        //刷新当前等级以及最大等级和经验
        void HanleRefreshAntiqueLevel(SUpdateCollectorLevelExpMsg1385 msg)
        {
            // The old value is kept before the overwrite so listeners get both. Example: points
            // going from 120 to 150 raise the event with (0, 0, 120, 150).
            int nUpdateOldCollectPoint = nCollectPoint;
            nCollectPoint = msg.point;
            if (EventRefreshAntiqueLevel != null)
            {
                EventRefreshAntiqueLevel(0, 0, nUpdateOldCollectPoint, nCollectPoint);
            }

        }

        //获取古董收藏列表
        void HandleSAntiqueCollectionListResultMsg(SAntiqueCollectionListResultMsg475 msg)
        {
            // A message without an index list leaves the current themes untouched instead of
            // clearing them.
            if (msg.antiqueCollectionIndexInfo == null)
            {
                return;
            }

            // The existing list object is cleared and reused, so references obtained earlier
            // through ltCAntiqueCollectionThemeList see the new contents.
            if (m_lCAntiqueCollectionThemeList == null)
            {
                m_lCAntiqueCollectionThemeList = new List<CAntiqueCollectThemeInfo>();
            }
            else
            {
                m_lCAntiqueCollectionThemeList.Clear();
            }

            for (int i = 0; i < msg.antiqueCollectionIndexInfo.Count; i++)
            {
                // Null entries are skipped, so the theme count can be lower than the message's
                // count.
                if (msg.antiqueCollectionIndexInfo[i] != null)
                {
                    m_lCAntiqueCollectionThemeList.Add(new CAntiqueCollectThemeInfo(msg.antiqueCollectionIndexInfo[i]));
                }
            }

            // Assigned to the field directly, so no level event is raised for this total.
            m_nCollectPoint = msg.collectionTotalPoint;

            if (m_lCAntiqueCollectionThemeList != null && m_lCAntiqueCollectionThemeList.Count > 0)
            {
                // Sorted ascending before listeners are notified, so the UI reads themes in id
                // order.
                m_lCAntiqueCollectionThemeList.Sort(SortById);
            }
            if (EventGetAntiqueCollectionInfoList != null)
            {
                EventGetAntiqueCollectionInfoList();
            }


            // Honor red points for the collection condition are recomputed after every full list.
            if (m_iMoudlePlay.HonorLogic != null)
            {
                m_iMoudlePlay.HonorLogic.UpdateHonorRedPoint(EHonorArticleConditionType.AntiqueCollect);
            }
        }

        /// <summary>
        /// Ascending by nThemeId. If either side is null it returns 0, so null entries get no
        /// defined position.
        /// </summary>
        private int SortById(CAntiqueCollectThemeInfo x, CAntiqueCollectThemeInfo y)
        {
            if (x != null && y != null)
            {
                int nDefaultSorting = 1;
                if (x.nThemeId > y.nThemeId)
                {
                    return nDefaultSorting;
                }
                else if (x.nThemeId < y.nThemeId)
                {
                    return -nDefaultSorting;
                }
            }
            return 0;
        }

        /// <summary>
        /// Adds one theme only when no theme with the same id exists. An existing theme is neither
        /// replaced nor updated from this message, and no list event is raised.
        /// </summary>
        void HandleAddAntiqueCollectThemeInfo(SRefreshAntiqueCollectionIndex946 obj)
        {
            if (m_lCAntiqueCollectionThemeList == null)
            {
                m_lCAntiqueCollectionThemeList = new List<CAntiqueCollectThemeInfo>();
            }
            if (obj.indexInfo != null && IsExistAntiqueThemeById(obj.indexInfo.id) == false)
            {
                m_lCAntiqueCollectionThemeList.Add(new CAntiqueCollectThemeInfo(obj.indexInfo));
            }

            // After the null branch above the list is never null here; the check only skips
            // sorting an empty list.
            if (m_lCAntiqueCollectionThemeList != null && m_lCAntiqueCollectionThemeList.Count > 0)
            {
                m_lCAntiqueCollectionThemeList.Sort(SortById);
            }
        }

        //判断该主题是否已存在
        private bool IsExistAntiqueThemeById(int nThemeId)
        {
            // Linear scan by nThemeId; entries are read without a null check.
            if (m_lCAntiqueCollectionThemeList != null)
            {
                for (int i = 0; i < m_lCAntiqueCollectionThemeList.Count; i++)
                {
                    if (m_lCAntiqueCollectionThemeList[i].nThemeId == nThemeId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //收藏古董成功
        void HandleSCollectionAntiqueResultMsg(SCollectionAntiqueResultMsg470 msg)
        {
            // A failed collect only logs the collection id. No state changes and no event is
            // raised.
            if (msg.success == false)
            {
                Debug.Log("古董收藏条件" + msg.collectionId);
                return;
            }
            // The red point for this collection id is removed and recomputed before the theme is
            // updated, even if no matching theme exists locally.
            CheckAntiqueRedPoint(msg.collectionId);
            // With no theme list yet, an empty one is created and the collected item is not stored
            // anywhere.
            if (m_lCAntiqueCollectionThemeList == null)
            {
                m_lCAntiqueCollectionThemeList = new List<CAntiqueCollectThemeInfo>();
            }
            else
            {
                for (int i = 0; i < m_lCAntiqueCollectionThemeList.Count; i++)
                {
                    CAntiqueCollectThemeInfo aCAntiqueThemeInfo = m_lCAntiqueCollectionThemeList[i];
                    // The theme is matched on the message's indexId. AddAntiqueStageInfo updates
                    // that theme and returns the stage info handed to listeners.
                    if (aCAntiqueThemeInfo != null && aCAntiqueThemeInfo.nThemeId == msg.indexId)
                    {
                        CAntiqueCollectionStageInfo aCAntiqueStageInfo = aCAntiqueThemeInfo.AddAntiqueStageInfo(msg.collectionId, msg.antiqueItemInfo);
                        if (EventCollectAntique != null)
                        {
                            EventCollectAntique(aCAntiqueStageInfo, msg.indexId);
                            break;
                        }
                    }
                }
            }

            // After a successful collect, honor red points and the hidden-treasure red point are
            // both recomputed.
            if (m_iMoudlePlay.HonorLogic != null)
            {
                m_iMoudlePlay.HonorLogic.UpdateHonorRedPoint(EHonorArticleConditionType.AntiqueCollect);
            }
            m_iMoudlePlay.ItemLogic.CheckHideTreasureRedPoint();

        }

        //检查红点
        private void CheckAntiqueRedPoint(int nCollectId)
        {
            // Removes the first entry with this collection id, then recomputes the overall red
            // point even when nothing was removed.
            if (m_ltAntiuqueRedPoint != null)
            {
                for (int nIndex = 0; nIndex < m_ltAntiuqueRedPoint.Count; nIndex++)
                {
                    if (m_ltAntiuqueRedPoint[nIndex].nCollectId == nCollectId)
                    {
                        m_ltAntiuqueRedPoint.Remove(m_ltAntiuqueRedPoint[nIndex]);
                        nIndex--;
                        break;
                    }
                }
                RefreshAntiqueRedPoint();
            }
        }

        /// <summary>
        /// The first entry with this theme id decides the result: true only if the role passes
        /// ComparisonLevel against that theme's open level. It returns false when no entry has the
        /// theme.
        /// </summary>
        public bool CheckAntiqueThemeRedPoint(int nThemeID)
        {
            if (m_ltAntiuqueRedPoint != null)
            {
                for (int nIndex = 0; nIndex < m_ltAntiuqueRedPoint.Count; nIndex++)
                {
                    if (m_ltAntiuqueRedPoint[nIndex].nAntiqueThemeId == nThemeID)
                    {
                        return m_iMoudlePlay.RoleInfo.ComparisonLevel(m_ltAntiuqueRedPoint[nIndex].ThemeTempLate.nOpenLevel);
                    }
                }
            }
            return false;
        }


        //更新红点
        void RefreshAntiqueRedPoint(bool m_bRedPointState = true)
        {
            // The red point is on when the flag is true and at least one entry has a template
            // whose open level passes ComparisonLevel. The scan stops at the first passing entry.
            // Passing false turns the red point off without scanning.
            bool bIsShowRedPoint = false;
            if (m_bRedPointState && m_ltAntiuqueRedPoint.Count > 0)
            {
                CRoleInfo aRoleInfo = m_iMoudlePlay.RoleInfo;
                for (int i = 0; i < m_ltAntiuqueRedPoint.Count; i++)
                {
                    if (m_ltAntiuqueRedPoint[i] != null && m_ltAntiuqueRedPoint[i].ThemeTempLate != null && aRoleInfo.ComparisonLevel(m_ltAntiuqueRedPoint[i].ThemeTempLate.nOpenLevel) == true)
                    {
                        bIsShowRedPoint = true;
                        break;
                    }
                }
            }
            // The function key is Antique_Collect, so this one switch reflects all entries
            // together.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Antique_Collect, (bIsShowRedPoint & m_bRedPointState));
        }


        //获取刷新红点列表
        public List<CAntiqueRedPoint> ltAntiuqueRedPoint { get { return m_ltAntiuqueRedPoint; } }

        //收到古董红点
        void HandleSCollectRedPoint(SAntiqueRedPointMsg891 obj)
        {
            // Cleared first, so stale entries are dropped even when the function is closed and the
            // method returns early.
            if (m_ltAntiuqueRedPoint != null)
            {
                m_ltAntiuqueRedPoint.Clear();
            }
            // While the authenticate function is closed, the list stays empty and the red point is
            // forced off.
            if (m_iMoudlePlay.IsOpenFunction(E_UIForType.UI_Authenticate) == false)
            {
                RefreshAntiqueRedPoint(false);
                return;
            }
            if (obj.redPoint != null)
            {
                for (int i = 0; i < obj.redPoint.Count; i++)
                {
                    if (obj.redPoint[i] != null)
                    {
                        CAntiqueCollectionStageInfo collectStageInfo = GetAntiqueCollectionStageInfo(obj.redPoint[i].indexId, obj.redPoint[i].collectionId);
                        // An entry is added only when the matching slot has no CollectionData
                        // locally. If the theme list has not arrived, the lookup returns null and
                        // every entry from the message is added.
                        if (collectStageInfo == null || collectStageInfo.CollectionData == null)
                        {
                            m_ltAntiuqueRedPoint.Add(new CAntiqueRedPoint(obj.redPoint[i]));
                        }
                    }
                }
            }
            // The overall state is recomputed once after the whole batch, then listeners get (-1,
            // -1).
            RefreshAntiqueRedPoint();
            if (EventRefreshShowRedPoint != null)
            {
                EventRefreshShowRedPoint(-1, -1);
            }

        }

        //收到更新古董红点
        void HandleUpdateSCollectRedPoint(SAuthenticSuccessAntiqueRedPointMsg892 obj)
        {
            // The message carries one red point, and the whole message is ignored when it has
            // none.
            if (m_ltAntiuqueRedPoint != null && obj.redPoint != null)
            {
                // When the function is closed the red point is turned off, but unlike the 891 path
                // the list is not cleared.
                if (m_iMoudlePlay.IsOpenFunction(E_UIForType.UI_Authenticate) == false)
                {
                    RefreshAntiqueRedPoint(false);
                    return;
                }
                // Duplicates are detected by antique id, so a second message for the same antique
                // adds nothing but still refreshes.
                if (IsExistAntiqueRedPoint(obj.redPoint.collectionId, obj.redPoint.antiqueId) == false)
                {
                    m_ltAntiuqueRedPoint.Add(new CAntiqueRedPoint(obj.redPoint));
                }
                RefreshAntiqueRedPoint();

                if (EventRefreshShowRedPoint != null)
                {
                    EventRefreshShowRedPoint(-1, -1);
                }
            }
        }

        //判断是否已经存在该红点返回:true 存在 false 不存在
        public bool IsExistAntiqueRedPoint(int nCollectId, string strAntique = null)
        {
            if (m_ltAntiuqueRedPoint != null)
            {
                for (int i = 0; i < m_ltAntiuqueRedPoint.Count; i++)
                {
                    if (m_ltAntiuqueRedPoint[i].strAntiqueId == strAntique)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //根据id 删除红点数据
        public void RemoveRedPointById(string strAntiqueId)
        {
            // Removes every entry with this antique id. The refresh runs only when the list was
            // non-empty on entry.
            if (m_ltAntiuqueRedPoint != null && m_ltAntiuqueRedPoint.Count > 0)
            {
                for (int i = 0; i < m_ltAntiuqueRedPoint.Count; i++)
                {
                    // The index is stepped back after Remove, so an entry directly after a
                    // removed one is still checked by this loop.
                    if (m_ltAntiuqueRedPoint[i].strAntiqueId == strAntiqueId)
                    {
                        m_ltAntiuqueRedPoint.Remove(m_ltAntiuqueRedPoint[i]);
                        i--;
                    }
                }
                RefreshAntiqueRedPoint();
            }
        }

        

        //根据收藏的古董模板id判断是否收藏了古董--目的，重复古董可以卖出的根据
        public bool IsCollectAntiqueByAntiqueModelId(int nAntiqueModelId)
        {
            // Scans every stage of every theme for a collected item whose AntiqueDataId equals the
            // template id. Each theme's ltAntiqueCollectStageInfo is read without a null check.
            if (m_lCAntiqueCollectionThemeList != null)
            {
                CAntiqueCollectionStageInfo collectStageInfo = null;
                for (int i = 0; i < m_lCAntiqueCollectionThemeList.Count; i++)
                {
                    if (m_lCAntiqueCollectionThemeList[i] != null)
                    {
                        for (int j = 0; j < m_lCAntiqueCollectionThemeList[i].ltAntiqueCollectStageInfo.Count; j++)
                        {
                            collectStageInfo = m_lCAntiqueCollectionThemeList[i].ltAntiqueCollectStageInfo[j];
                            if (collectStageInfo != null && collectStageInfo.AntiqueItemInfo != null && collectStageInfo.AntiqueItemInfo.AntiqueDataId == nAntiqueModelId)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        //得到收藏阶段古董信息
        public CAntiqueCollectionStageInfo GetAntiqueCollectionStageInfo(int nThemeId, int CollectionId)
        {
            // Returns the stage with the matching CollectionId inside the first matching theme. A
            // stage can exist with nothing collected; the 891 handler tells these apart through
            // CollectionData.
            if (m_lCAntiqueCollectionThemeList == null)
            {
                return null;
            }
            for (int i = 0; i < m_lCAntiqueCollectionThemeList.Count; i++)
            {
                CAntiqueCollectThemeInfo aAntiCollectThemeInfo = m_lCAntiqueCollectionThemeList[i];
                if (aAntiCollectThemeInfo != null && aAntiCollectThemeInfo.ltAntiqueCollectStageInfo != null)
                {
                    if (aAntiCollectThemeInfo.nThemeId == nThemeId)
                    {
                        for (int j = 0; j < aAntiCollectThemeInfo.ltAntiqueCollectStageInfo.Count; j++)
                        {
                            if (aAntiCollectThemeInfo.ltAntiqueCollectStageInfo[j].CollectionId == CollectionId)
                            {
                                return aAntiCollectThemeInfo.ltAntiqueCollectStageInfo[j];
                            }
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Reverse lookup from an item uid to the collection slot that holds it. It returns 0 when
        /// the theme list is missing or no slot holds the item, so callers cannot tell a slot id of
        /// 0 from "not found".
        /// </summary>
        public int GetAntiqueCollectionId(string AntiqueKeyId)
        {
            if (m_lCAntiqueCollectionThemeList == null)
            {
                return 0;
            }
            for (int i = 0; i < m_lCAntiqueCollectionThemeList.Count; i++)
            {
                CAntiqueCollectThemeInfo aAntiCollectThemeInfo = m_lCAntiqueCollectionThemeList[i];
                if (aAntiCollectThemeInfo != null && aAntiCollectThemeInfo.ltAntiqueCollectStageInfo != null)
                {
                    for (int j = 0; j < aAntiCollectThemeInfo.ltAntiqueCollectStageInfo.Count; j++)
                    {
                        if (aAntiCollectThemeInfo.ltAntiqueCollectStageInfo[j] != null &&
                            aAntiCollectThemeInfo.ltAntiqueCollectStageInfo[j].AntiqueItemInfo != null &&
                            aAntiCollectThemeInfo.ltAntiqueCollectStageInfo[j].AntiqueItemInfo.strUid == AntiqueKeyId)
                        {
                            return aAntiCollectThemeInfo.ltAntiqueCollectStageInfo[j].CollectionId;
                        }
                    }
                }
            }
            return 0;
        }

        //得到收藏古董信息
        public CAntiqueItemInfo GetAntiqueCollectionInfo(int nThemeId, int nCollectId)
        {
            // Returns the item stored in the matching slot. This can be null when the slot exists
            // but is empty.
            if (m_lCAntiqueCollectionThemeList == null)
            {
                return null;
            }
            for (int i = 0; i < m_lCAntiqueCollectionThemeList.Count; i++)
            {
                if (m_lCAntiqueCollectionThemeList[i].ltAntiqueCollectStageInfo != null)
                {
                    CAntiqueCollectThemeInfo info = m_lCAntiqueCollectionThemeList[i];
                    if (info != null && info.nThemeId == nThemeId)
                    {
                        if (info.ltAntiqueCollectStageInfo == null)
                        {
                            return null;
                        }
                        for (int j = 0; j < info.ltAntiqueCollectStageInfo.Count; j++)
                        {
                            if (info.ltAntiqueCollectStageInfo[j].CollectionId == nCollectId)
                            {
                                return info.ltAntiqueCollectStageInfo[j].AntiqueItemInfo;
                            }
                        }
                    }
                }
            }
            return null;
        }

        //计算古董售价
        public int GetAntiquePrice(CAntiqueItemInfo aAntiqueItemInfo)
        {
            // Example: base 100, type ratio 0.2, dynasty ratio 0.3 and other ratios 0 give 100 ×
            // 1.5 = 150. Adding constants totalling 10 gives 160. Integrity 0.5 and accuracy 1
            // give a factor of 0.15 + 0.7 = 0.85, so the price is 136.
            if (aAntiqueItemInfo == null)
            {
                return 0;
            }
            //所属配置表
            float nValueBasic = 0;       //基础价值
            float nType = 0;    //类别
            float nCategory = 0;//种类
            float nProduce = 0;  //产地                
            float nTexture = 0;  //材质
            float nStyle = 0;    //风格
            float nYears = 0;          //年份
            float nDynasty = 0;          //朝代
            float nAge = 0;       //岁数
            float nEqu_Type = 0;                   //--固定数值类别
            float nEqu_Category = 0;               //--固定数值种类
            float nEqu_Produce = 0;                //--固定数值产地
            float nEqu_Texture = 0;                //--固定数值材质
            float nEqu_Style = 0;                  //--固定数值风格
            float nEqu_Years = 0;                  //--固定数值年份
            float nEqu_Dynasty = 0;                //--固定数值朝代
            float nEqu_Age = 0;                    //--固定数值岁数
            //计算公式：（基础价值×（1+类别+种类+产地+材质+风格+年份+朝代+岁数）+ 额外增加固定数值）×（完整度×0.3+ 准确度×0.7）
            if (aAntiqueItemInfo.AntiqueBaseData != null)
            {
                nValueBasic = aAntiqueItemInfo.AntiqueBaseData.value_basic;
            }

            // Without VisibleInfo the price is 0 even when a base value exists. Each missing
            // attribute adds 0 to both the ratio sum and the constant sum.
            if (aAntiqueItemInfo.VisibleInfo != null)
            {
                if (aAntiqueItemInfo.VisibleInfo.m_nType != null)
                {
                    nType = aAntiqueItemInfo.VisibleInfo.m_nType.value_ratio;
                    nEqu_Type = aAntiqueItemInfo.VisibleInfo.m_nType.value_plus;
                }

                if (aAntiqueItemInfo.VisibleInfo.m_nCategory != null)
                {
                    nCategory = aAntiqueItemInfo.VisibleInfo.m_nCategory.value_ratio;
                    nEqu_Category = aAntiqueItemInfo.VisibleInfo.m_nCategory.value_plus;
                }

                if (aAntiqueItemInfo.VisibleInfo.m_nProducer != null)
                {
                    nProduce = aAntiqueItemInfo.VisibleInfo.m_nProducer.value_ratio;
                    nEqu_Produce = aAntiqueItemInfo.VisibleInfo.m_nProducer.value_plus;
                }

                if (aAntiqueItemInfo.VisibleInfo.m_nTexture != null)
                {
                    nTexture = aAntiqueItemInfo.VisibleInfo.m_nTexture.value_ratio;
                    nEqu_Texture = aAntiqueItemInfo.VisibleInfo.m_nTexture.value_plus;
                }

                if (aAntiqueItemInfo.VisibleInfo.m_nStyle != null)
                {
                    nStyle = aAntiqueItemInfo.VisibleInfo.m_nStyle.value_ratio;
                    nEqu_Style = aAntiqueItemInfo.VisibleInfo.m_nStyle.value_plus;
                }

                if (aAntiqueItemInfo.VisibleInfo.m_nYears != null)
                {
                    nYears = aAntiqueItemInfo.VisibleInfo.m_nYears.value_ratio;
                    nEqu_Years = aAntiqueItemInfo.VisibleInfo.m_nYears.value_plus;
                }

                if (aAntiqueItemInfo.VisibleInfo.m_nDynasty != null)
                {
                    nDynasty = aAntiqueItemInfo.VisibleInfo.m_nDynasty.value_ratio;
                    nEqu_Dynasty = aAntiqueItemInfo.VisibleInfo.m_nDynasty.value_plus;
                }

                if (aAntiqueItemInfo.VisibleInfo.m_nAge != null)
                {
                    nAge = aAntiqueItemInfo.VisibleInfo.m_nAge.value_radio;
                    nEqu_Age = aAntiqueItemInfo.VisibleInfo.m_nAge.value_plus;
                }
                float nPercentage = nValueBasic * (1 + nType + nCategory + nProduce + nTexture + nStyle + nYears + nDynasty + nAge);
                float nConstant = nEqu_Type + nEqu_Category + nEqu_Produce + nEqu_Texture + nEqu_Style + nEqu_Years + nEqu_Dynasty + nEqu_Age;
                // The int cast truncates toward zero, so 135.9 becomes 135.
                return (int)((nPercentage + nConstant) * (aAntiqueItemInfo.VisibleInfo.m_fIntegrity * 0.3f + aAntiqueItemInfo.VisibleInfo.m_fAccuracy * 0.7f));
            }
            return 0;
        }

        //判断该古董是否是藏品
        public bool IsAntiqueCollect(CAntiqueItemInfo aAntiqueItem)
        {
            // An antique counts only if nComplateState is 0, nRealOrFake is 0, and its nModelId
            // equals the assigned antique of a collection referenced by a current red-point entry.
            // With no red-point entries it is never counted.
            if (aAntiqueItem == null 
                || aAntiqueItem.VislbleDegressInfo == null
                || aAntiqueItem.VislbleDegressInfo.nComplateState != 0)
            {
                return false;
            }

            if (ltAntiuqueRedPoint== null || ltAntiuqueRedPoint.Count == 0)
            {
                return false;
            }

            if (aAntiqueItem.nRealOrFake != 0)
            {
                return false;
            }

            AntiqueCollectionData m_tAntiqueCollectionData = null;
            for (int i = 0; i < ltAntiuqueRedPoint.Count; i++)
            {
                // Each red-point entry's collection id is looked up in the collection config; ids
                // missing from the table are skipped.
                if (AData<AntiqueCollectionData>.Dict.TryGetValue(ltAntiuqueRedPoint[i].nCollectId, out m_tAntiqueCollectionData) && m_tAntiqueCollectionData != null)
                {
                    if (m_tAntiqueCollectionData.nAssignAntiqueData.iId == aAntiqueItem.nModelId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Counts collection config rows with a non-zero achievement_id whose ceil(iId / 50) equals
        /// the year type. Example: iId 50 gives 1.0, which lands in 1; iId 51 gives 1.02, which
        /// lands in 2. The whole table is walked on every call.
        /// </summary>
        public int GetCurCountByDynsty(int eYearType)
        {
            int nCount = 0;
            foreach (var v in AData<AntiqueCollectionData>.Dict)
            {
                if (v.Value != null)
                {
                    float dCompute = v.Value.iId / 50f;
                    if (v.Value.achievement_id != 0 && eYearType == (int)System.Math.Ceiling(dCompute))
                    {
                        nCount = nCount + 1;
                    }
                }
            }
            return nCount;
        }

        //获取所有古董
        private Dictionary<E_YearsType, List<AntiqueCollectionData>> GetAllAntiqueItem()
        {
            // Produces one key per open dynasty row, and each value is filtered with the same
            // bucketing rule as GetCurCountByDynsty.
            List<AntiqueDynastyData> antiqueDynastyDataList = GetAntiqueDynasty();
            if (antiqueDynastyDataList == null)
            {
                return null;
            }

            Dictionary<E_YearsType, List<AntiqueCollectionData>> antiqueItemDict = new Dictionary<E_YearsType, List<AntiqueCollectionData>>();
            for (int i = 0; i < antiqueDynastyDataList.Count; i++)
            {
                //过滤数据
                List<AntiqueCollectionData> antiqueListData = GetAntiqueCollectCount((E_YearsType)antiqueDynastyDataList[i].iId);
                // Add throws if two dynasty rows share an iId, because both map to the same key.
                antiqueItemDict.Add((E_YearsType)antiqueDynastyDataList[i].iId, antiqueListData);
            }
            return antiqueItemDict;
        }

        //获取古董年代
        public List<AntiqueDynastyData> GetAntiqueDynasty()
        {
            // Rebuilds the list on every call and keeps only rows with open_or_not == 1. The order
            // follows the dictionary's key enumeration.
            m_ltAntiqueDynasty = new List<AntiqueDynastyData>();
            if (AData<AntiqueDynastyData>.Dict != null && AData<AntiqueDynastyData>.Dict.Count > 0)
            {
                List<int> antiqueId = new List<int>(AData<AntiqueDynastyData>.Dict.Keys);
                if (antiqueId != null && antiqueId.Count > 0)
                {
                    for (int i = 0; i < antiqueId.Count; i++)
                    {
                        if (AData<AntiqueDynastyData>.Dict[antiqueId[i]].open_or_not == 1)
                        {
                            AntiqueDynastyData aData = AData<AntiqueDynastyData>.Dict[antiqueId[i]];
                            if (aData != null)
                            {
                                m_ltAntiqueDynasty.Add(aData);
                            }
                        }
                    }
                }
            }
            return m_ltAntiqueDynasty;
        }

        /// <summary>
        /// Replaced on each call, so a list returned earlier is not changed by later calls.
        /// </summary>
        List<AntiqueCollectionData> ltAntiqueCollectionDatas = null;
        public List<AntiqueCollectionData> GetAntiqueCollectCount(E_YearsType eYearType)
        {
            // Keeps rows with a non-zero achievement_id whose ceil(iId / 50) equals the year type.
            // Example: iId 120 gives 2.4, which rounds up to 3.
            ltAntiqueCollectionDatas = new List<AntiqueCollectionData>();
            if (AData<AntiqueCollectionData>.Dict.Count > 0)
            {
                foreach (var v in AData<AntiqueCollectionData>.Dict)
                {
                    if (v.Value != null)
                    {
                        float dCompute = v.Value.iId / 50f;
                        if (v.Value.achievement_id != 0 && (int)eYearType == (int)System.Math.Ceiling(dCompute))
                        {
                            ltAntiqueCollectionDatas.Add(v.Value);
                        }
                    }
                }
            }
            return ltAntiqueCollectionDatas;
        }

        //判断是否有该条件为古董
        public bool IsAntiqueHasCondition(AntiqueCollectionData _condition)
        {
            // Returns true on the first antique in the player's list that Filter accepts.
            List<CItemBaseInfo> ltAntiqueItem = m_iMoudlePlay.ItemLogic.AntiqueList;
            for (int i = 0; i < ltAntiqueItem.Count; i++)
            {
                if (Filter(ltAntiqueItem[i], _condition))
                {
                    return true;
                }
            }
            return false;
        }

        public bool Filter(CItemBaseInfo aItemBaseInfo, AntiqueCollectionData m_condition)
        {
            CAntiqueItemInfo aAntiqueItem = aItemBaseInfo as CAntiqueItemInfo;
            if (aItemBaseInfo != null && m_condition != null)
            {
            }
            return false;
        }

        bool IsConditionAntique(int[] condition, int id)
        {
            // A null condition matches any id.
            if (condition == null)
            {
                return true;
            }

            int nNullNumber = 0;
            for (int i = 0; i < condition.Length; i++)
            {
                // A one-element array holding 0 acts as a wildcard. Examples: {0} with id 7 gives
                // true; {3, 5} with id 5 gives true; {3, 5} with id 7 gives false.
                if (condition.Length <= 1 && condition[i] == 0)
                {
                    return true;
                }
                if (condition[i] == id)
                {
                    return true;
                }
            }

            // nNullNumber stays 0, so this holds only for an empty array, which therefore also
            // matches any id.
            if (nNullNumber >= condition.Length)
            {
                return true;
            }

            return false;
        }

        //古董推荐索引
        private List<int> m_ltAntiqueThemeList = new List<int>();
        public List<int> ltAntiqueThemeList { get { return m_ltAntiqueThemeList; } }

        /// <summary>
        /// nSecondKey becomes nThemeId when that id is in the recommended list and stays 0
        /// otherwise. The list config found under that key is expanded through arrAchievementIds.
        /// Those lookups use the indexer, which throws for a missing id. Each call returns a new
        /// list, or null when no config row exists.
        /// </summary>
        public List<AntiqueCollectionData> GetCollectionDataList(int nThemeId)
        {
            if (m_ltAntiqueThemeList != null)
            {
                int nSecondKey = 0;
                for (int i = 0; i < m_ltAntiqueThemeList.Count; i++)
                {
                    if (m_ltAntiqueThemeList[i] == nThemeId)
                    {
                        nSecondKey = m_ltAntiqueThemeList[i];
                    }
                }
                AntiqueCollectionListData data = null;
                AData<AntiqueCollectionListData>.Dict.TryGetValue(nSecondKey, out data);
                if (data != null)
                {
                    List<AntiqueCollectionData> ltAntiqueCollectionData = new List<AntiqueCollectionData>();
                    if (data.arrAchievementIds != null)
                    {
                        for (int i = 0; i < data.arrAchievementIds.Length; i++)
                        {
                            AntiqueCollectionData aData = AData<AntiqueCollectionData>.Dict[data.arrAchievementIds[i]];
                            if (aData != null)
                            {
                                ltAntiqueCollectionData.Add(aData);
                            }
                        }
                    }
                    return ltAntiqueCollectionData;
                }
            }
            return null;
        }

        /// <summary>
        /// Scratch list refilled by GetRecommonedCount and read by IsExistRecommoned to avoid
        /// counting the same antique twice.
        /// </summary>
        private List<CItemBaseInfo> m_ltTraitAntique = new List<CItemBaseInfo>();

        //判断是否在推荐,参数：古董ID
        public bool IsRecommoned(CAntiqueItemInfo antiqueItemInfo, int nRecommonedId, int nAssignId)
        {
            // True when the model id equals the assigned id. Otherwise the trait row chosen by
            // nRecommonedId decides which single attribute to compare. Example: a Dynasty trait
            // with nAntiqueDynastyType 4 matches an item whose m_nDynasty.iId is 4. Other trait
            // types never match.
            if (antiqueItemInfo != null && antiqueItemInfo.VisibleInfo != null)
            {
                if (antiqueItemInfo.nModelId == nAssignId)
                {
                    return true;
                }
                AntiqueBuyTraitData buyTraitData = null;
                AData<AntiqueBuyTraitData>.Dict.TryGetValue(nRecommonedId, out buyTraitData);
                if (buyTraitData != null)
                {
                    RENLABEX.Ui.AntiqueDealTraitType eTraitType = (RENLABEX.Ui.AntiqueDealTraitType)buyTraitData.nType;
                    int nTraitTypeID = 0;
                    switch (eTraitType)
                    {
                        case RENLABEX.Ui.AntiqueDealTraitType.Dynasty:
                            nTraitTypeID = buyTraitData.nAntiqueDynastyType;
                            if (antiqueItemInfo.VisibleInfo.m_nDynasty != null && nTraitTypeID == antiqueItemInfo.VisibleInfo.m_nDynasty.iId)
                            {
                                return true;
                            }

                            break;
                        case RENLABEX.Ui.AntiqueDealTraitType.Type:
                            nTraitTypeID = buyTraitData.nAntiqueType;
                            if (antiqueItemInfo.VisibleInfo.m_nType != null && nTraitTypeID == antiqueItemInfo.VisibleInfo.m_nType.iId)
                            {
                                return true;
                            }
                            break;
                        case RENLABEX.Ui.AntiqueDealTraitType.Category:
                            nTraitTypeID = buyTraitData.nAntiqueCategoryType;
                            if (antiqueItemInfo.VisibleInfo.m_nCategory != null && nTraitTypeID == antiqueItemInfo.VisibleInfo.m_nCategory.iId)
                            {
                                return true;
                            }

                            break;
                        case RENLABEX.Ui.AntiqueDealTraitType.Style:
                            nTraitTypeID = buyTraitData.nAntiqueStyleType;
                            if (antiqueItemInfo.VisibleInfo.m_nStyle != null && nTraitTypeID == antiqueItemInfo.VisibleInfo.m_nStyle.iId)
                            {
                                return true;
                            }

                            break;
                        case RENLABEX.Ui.AntiqueDealTraitType.Texture:
                            nTraitTypeID = buyTraitData.nAntiqueTextureType;
                            if (antiqueItemInfo.VisibleInfo.m_nTexture != null && nTraitTypeID == antiqueItemInfo.VisibleInfo.m_nTexture.iId)
                            {
                                return true;
                            }

                            break;
                        default:

                            break;
                    }
                }
            }
            return false;
        }

        //获取推荐个数
        public int GetRecommonedCount(int[] arrIdentity, int nAssignId)
        {
            // Clears the scratch list, then for each trait id scans the player's antiques. It
            // counts distinct items, by uid, that have nComplateState 0 and nRealOrFake 0 and that
            // match the trait or the assigned id. Example: with traits {10, 11}, an item matching
            // both is counted once. A null array returns 0 after clearing.
            if (m_iMoudlePlay != null)
            {
                if (m_ltTraitAntique != null)
                {
                    m_ltTraitAntique.Clear();
                }
                if (arrIdentity != null)
                {
                    for (int i = 0; i < arrIdentity.Length; i++)
                    {
                        List<CItemBaseInfo> aItemInfo = m_iMoudlePlay.ItemLogic.AntiqueList;
                        if (aItemInfo != null)
                        {
                            for (int j = 0; j < aItemInfo.Count; j++)
                            {
                                CAntiqueItemInfo antiqueItemInfo = aItemInfo[j] as CAntiqueItemInfo;
                                if (antiqueItemInfo != null && IsExistRecommoned(antiqueItemInfo.strUid) == false)
                                {
                                    if (antiqueItemInfo.VislbleDegressInfo != null && antiqueItemInfo.VislbleDegressInfo.nComplateState == 0 && antiqueItemInfo.nRealOrFake == 0)
                                    {
                                        if (IsRecommoned(aItemInfo[j] as CAntiqueItemInfo, arrIdentity[i], nAssignId) == true)
                                        {
                                            m_ltTraitAntique.Add(aItemInfo[j]);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (m_ltTraitAntique != null)
                    {
                        return m_ltTraitAntique.Count;
                    }
                }
            }
            return 0;
        }

        //获取主题战力
        public void  GetThemeFightPower(CAntiqueCollectThemeInfo aInfo, int nHasNum, ref float nMaxFight,ref float nNowFight)
        {
            // Both outputs are reset before any check, so the early returns leave zeros and the
            // incoming values are ignored.
            nMaxFight = 0;
            nNowFight = 0;
            if (aInfo == null)
            {
                return;
            }
            AntiqueCollectionListData tListData = aInfo.Template;
            if (tListData == null || tListData.ArrListRewards == null)
            {
                return;
            }
            PropertyData tProperty = null;
            float nShowValue = 0;
            int nCareerType = m_iMoudlePlay.RoleInfo.CareerType;
            // Each theme reward's value times the career factor adds to the maximum, and adds to
            // the current value only when nHasNum reaches nRewardIndex. Example: two rewards of
            // 100 at indexes 3 and 6 with nHasNum 4 give a maximum of 200 and a current value of
            // 100.
            for (int i = 0; i < tListData.ArrListRewards.Length; i++)
            {
                if (tListData.ArrListRewards[i] != null && AData<PropertyData>.Dict.TryGetValue(tListData.ArrListRewards[i].nRewardPropertyID, out tProperty) && tProperty != null)
                {
                    nShowValue = tListData.ArrListRewards[i].nRewardPropertyValue * tProperty.GetValueByCareer(nCareerType);
                    nMaxFight += nShowValue;
                    if (nHasNum >= tListData.ArrListRewards[i].nRewardIndex)
                    {
                        nNowFight += nShowValue;
                    }
                }
            }

            // Each collection's own property bonuses add to the maximum, and add to the current
            // value only when that collection's slot holds an item.
            if (aInfo != null && aInfo.Template != null && aInfo.Template.arrAchievementIds != null)
            {
                List<CAntiqueCollectionStageInfo> ltCAntiqueCollectionStageInfo = aInfo.ltAntiqueCollectStageInfo;
                int[] arrAchievementIds = aInfo.Template.arrAchievementIds;
                AntiqueCollectionData aData = null;

                addProp addPropTemp = null;
                bool bIsEquip = false;                
                for (int i = 0; i < arrAchievementIds.Length; i++)
                {
                    if(AData<AntiqueCollectionData>.Dict.TryGetValue(arrAchievementIds[i],out aData) && aData!=null)
                    {
                        if (aData != null && aData.prop_add != null)
                        {
                            bIsEquip = bEquipAntiqueCollect(ltCAntiqueCollectionStageInfo, arrAchievementIds[i]);
                            for (int j = 0; j < aData.prop_add.Length; j++)
                            {
                                addPropTemp = aData.prop_add[j];
                                if (addPropTemp != null)
                                {
                                    if (AData<PropertyData>.Dict.TryGetValue(addPropTemp.nPropId, out tProperty) && tProperty != null)
                                    {
                                        nShowValue = addPropTemp.nPropAddValue * tProperty.GetValueByCareer(nCareerType);
                                        nMaxFight += nShowValue;
                                        if (bIsEquip == true)
                                        {
                                            nNowFight += nShowValue;
                                        }
                                    }
                                }
                                else 
                                {
                                    // Logged with the theme and collection ids, and the loop
                                    // continues with the next bonus.
                                    BLog.E(this,"AntiqueCollect Theme "+tListData.iId+"  CollectStageInfo "+aData.iId+"  Property Is Null");
                                }
                            }

                        }
                        else {
                            BLog.E(this, "AntiqueCollect Theme " + tListData.iId + "  CollectStageInfo " + aData.iId + "  Property Is Null");
                        }
                    }
                }

            }
        }

        /// <summary>
        /// The first stage with this collection id decides: true when its slot holds an item. It
        /// returns false when no stage matches.
        /// </summary>
        private bool bEquipAntiqueCollect(List<CAntiqueCollectionStageInfo> ltAntiqueCollectStageInfo, int nCollectId)
        {
            if (ltAntiqueCollectStageInfo != null)
            {
                for (int k = 0; k < ltAntiqueCollectStageInfo.Count; k++)
                {
                    if (ltAntiqueCollectStageInfo[k] != null && ltAntiqueCollectStageInfo[k].CollectionId == nCollectId)
                    {
                        return ltAntiqueCollectStageInfo[k].AntiqueItemInfo != null;
                    }
                }
            }
            return false;
        }

        //判断是否已经存在于推荐列表
        public bool IsExistRecommoned(string strAntiqueId)
        {
            // Compares uids by string equality against the items gathered so far.
            if (m_ltTraitAntique != null)
            {
                for (int i = 0; i < m_ltTraitAntique.Count; i++)
                {
                    CAntiqueItemInfo antiqueItemInfo = m_ltTraitAntique[i] as CAntiqueItemInfo;
                    if (antiqueItemInfo != null)
                    {
                        if (antiqueItemInfo.strUid == strAntiqueId)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Splits on commas, drops empty tokens and skips tokens that are not integers. Example:
        /// "12,,x,7" gives {12, 7}. A null or empty input returns null, while input with no valid
        /// numbers returns an empty array.
        /// </summary>
        public int[] GetItemAntiqueID(string param)
        {
            if (string.IsNullOrEmpty(param))
            {
                return null;
            }

            string[] arrStr = param.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<int> list = new List<int>();
            int nTempValue = 0;
            for (int i = 0; i < arrStr.Length; i++)
            {
                if (int.TryParse(arrStr[i], out nTempValue))
                {
                    list.Add(nTempValue);
                }
            }
            return list.ToArray();
        }

        //古董完整度
        public string GetAntiqueCompletion(float nCompletionId)
        {
            // Expects thresholds in ascending order. A value at or below the first threshold gets
            // the first text and a value above the last gets the last. Otherwise it gets the text
            // of the lower bound of its (a[i], a[i+1]] interval. Example: with thresholds 20, 50
            // and 80, 65 gets the text at 50. It returns null without config or when no interval
            // matches.
            AntiqueCompletionType[] aData = AntiqueConfigCltData.Get().ArrCompletionTypes;
            if (aData != null && aData.Length > 0)
            {
                if (nCompletionId <= aData[0].nCompletion)
                {
                    return CTools.GetTextByStrID(aData[0].nCompletionValue);
                }
                else if (nCompletionId > aData[aData.Length - 1].nCompletion)
                {
                    return CTools.GetTextByStrID(aData[aData.Length - 1].nCompletionValue);
                }
                else
                {
                    for (int i = 0; i < aData.Length; i++)
                    {
                        if (i + 1 < aData.Length)
                        {
                            if (nCompletionId > aData[i].nCompletion && nCompletionId <= aData[i + 1].nCompletion)
                            {
                                return CTools.GetTextByStrID(aData[i].nCompletionValue);
                            }
                        }
                        else
                        {
                            if (nCompletionId > aData[i].nCompletion)
                            {
                                return CTools.GetTextByStrID(aData[i].nCompletionValue);
                            }
                        }
                    }
                }
            }
            return null;
        }

        //古董类型  分类ID    银子
        public int GetAntiqueMoney(int nMoney, CAntiqueItemInfo Info)
        {
            // sail_type 1, 2 and 3 pick the silver, gold and jade rates; any other type leaves the
            // amount unscaled. The result is floored, so 136 × 0.3 = 40.8 becomes 40. Info and its
            // AntiqueBaseData must be non-null.
            float nType = nMoney;
            if (Info.AntiqueBaseData.sail_type == 1)
            {
                nType *= AntiqueConfigCltData.Get().vlaue_to_silver;
            }
            else if (Info.AntiqueBaseData.sail_type == 2)
            {
                nType *= AntiqueConfigCltData.Get().vlaue_to_gold;
            }
            else if (Info.AntiqueBaseData.sail_type == 3)
            {
                nType *= AntiqueConfigCltData.Get().vlaue_to_jade;
            }
            return Mathf.FloorToInt(nType);
        }

        /// <summary>
        /// Set to false when a path starts or this logic is released, and to true when any path end
        /// reaches OnFindPathEnd, whether the player arrived or not.
        /// </summary>
        private bool m_IsSellAntique = false;
        public bool IsSellAntique
        {
            get { return m_IsSellAntique; }
            set { m_IsSellAntique = value; }
        }

        //寻路
        public void FindWay(int nMapId, int nNpcId)
        {
            // Resets the sell flag, starts a user-level path to the NPC on the given map, and
            // subscribes for the end. Each call adds one subscription and each end removes one.
            if (m_iMoudlePlay != null
                && m_iMoudlePlay.World != null
                && m_iMoudlePlay.World.SelfController != null)
            {
                m_IsSellAntique = false;
                CNpcFindPath aFindPathPara = new CNpcFindPath(nMapId, E_FindPathLevel.User, nNpcId);
                m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aFindPathPara);
                m_iMoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
            }
        }

        /// <summary>
        /// Acts once per subscription: it unsubscribes and sets the sell flag on any path end. Only
        /// a user-level NPC path that arrived runs NpcTask on the sprite found by NpcTPID.
        /// </summary>
        void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            if (m_iMoudlePlay != null
                          && m_iMoudlePlay.World != null)
            {
                m_IsSellAntique = true;
                m_iMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                if (bArrive == true
                    && aFindPathPara.Level == E_FindPathLevel.User
                    && aFindPathPara.Type == E_FindPathType.Npc)
                {
                    CNpcFindPath aPara = aFindPathPara as CNpcFindPath;
                    if (aPara != null)
                    {
                        CNpcSprite aNpcSprite = m_iMoudlePlay.World.GetNpcSprite(aPara.NpcTPID);
                        if (aNpcSprite != null)
                        {
                            m_iMoudlePlay.LogicNpc.NpcTask(aNpcSprite);
                        }
                    }

                }
            }
        }

 

        //古董对应的名称
        public string GetAntiqueDataName(int nAntiqueId)
        {
            // Both lookups use the indexer, so a missing id throws instead of reaching the null
            // checks. The text found by string id is formatted with the category's name_id; the
            // result is null when a row is null.
            string strAntique = null;
            AntiqueBaseData aAntiqueBaseTpl = AData<AntiqueBaseData>.Dict[nAntiqueId];
            if (aAntiqueBaseTpl != null)
            {
                int nAntiqueClassifyID = aAntiqueBaseTpl.nCataGoryID;
                AntiqueCategoryData aData = AData<AntiqueCategoryData>.Dict[nAntiqueClassifyID];
                if (aData != null)
                {
                    strAntique = string.Format(CTools.GetTextByStrID(90091274), aData.name_id);
                }
            }
            return strAntique;
        }

        /// <summary>
        /// Both level events route here; updates that change only experience are ignored.
        /// </summary>
        private void RefreshRoleExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            // Compares the old level against the new level.
            if (nOldLevel != nNewLevel)
            {
                // Nothing is recomputed while the authenticate function is closed.
                if (m_iMoudlePlay.IsOpenFunction(E_UIForType.UI_Authenticate) == false)
                {
                    return;
                }
                if (ltAntiuqueRedPoint != null && ltAntiuqueRedPoint.Count > 0)
                {
                    // Recomputes only when a theme opens exactly at the new level, so most
                    // level-ups leave the red point as it is.
                    if (IsRefreshRedPointByLevelUp() == true)
                    {
                        RefreshAntiqueRedPoint();
                    }
                }
            }
        }

        /// <summary>
        /// True when some theme's nOpenLevel equals the current effective level. Example: role
        /// level 30 matches a theme opening at 30, but level 31 does not. With peak level 5, the
        /// compared value is 5 + 1000 × 1000 = 1000005.
        /// </summary>
        private bool IsRefreshRedPointByLevelUp()
        {
            if (ltCAntiqueCollectionThemeList != null)
            {
                int curRoleLevel = m_iMoudlePlay.RoleInfo.RoleLevel;
                if (m_iMoudlePlay.RoleInfo.RolePeakLevel > 0)
                {
                    curRoleLevel = m_iMoudlePlay.RoleInfo.RolePeakLevel + 1000 * 1000;
                }

                for (int i = 0; i < ltCAntiqueCollectionThemeList.Count; i++)
                {
                    if (ltCAntiqueCollectionThemeList[i] != null
                        && ltCAntiqueCollectionThemeList[i].Template != null
                        && ltCAntiqueCollectionThemeList[i].Template.nOpenLevel == curRoleLevel)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
