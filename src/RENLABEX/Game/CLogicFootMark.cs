/*
 * Client-side logic for the footmark feature. Handlers registered for server messages fill and
 * update one FootMarkSystemInfo, which holds the owned footmarks, the one in use, the star level,
 * grade, exp and bless value; the class sends use and upgrade requests and raises delegate fields
 * so the UI can refresh. It also derives red-point state from item counts and static table rows in
 * AData<...>.Dict, converts missing upgrade costs into a currency amount, and totals property
 * bonuses. Create must run before any footmark message arrives, and Release removes the same
 * registrations. The three UI logic objects are built lazily and closed on reconnect, and
 * red-point updates only take effect while the footmark UI reports open.
 */
using System.Collections.Generic;
using System;
using message;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    //足迹系统
    public class CLogicFootMark : CLogicBase
    {
        /// <summary>
        /// Module passed to the constructor; item counts, red points, notices, role currency and
        /// the network connection are all reached through it, though the lazy UI getters below use
        /// the global CGameMaster module instead.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
            
        //是否发送过请求足迹信息的消息，（防止 每次打开界面都请求消息）
        public bool TheIsSelectedKey = false;

        //足迹系统信息
        private FootMarkSystemInfo m_footMarkSystemInfo = new FootMarkSystemInfo();
        public Dictionary<int, int> m_dicAddFootMarkProerty = new Dictionary<int, int>();

        /// <summary>
        /// Scratch field overwritten by every GetCostMoneyValue call with the level row it looked
        /// up, or null when the lookup misses.
        /// </summary>
        private FootMarkLevelData m_aFootMarkLevelData;

        public delegate void DelegateRefreshUseFootMark();//刷新足迹使用按钮状态
        /// <summary>
        /// These are public delegate fields, not events, so any holder can add, invoke or clear
        /// them; every call site in this class checks for null before invoking.
        /// </summary>
        public DelegateRefreshUseFootMark EventRefreshUseFootMark;

        public delegate void DelegateUpgradeFootMarkLevelResult(bool bIsLevel, bool bIsCrit , bool bIsSuccess , int nStarCount = 0);//足迹等级提升结果
        /// <summary>
        /// The star count argument is the star-level difference from the upgrade reply, or 10 once
        /// IsFullLevel reports true.
        /// </summary>
        public DelegateUpgradeFootMarkLevelResult EventUpgradeFootMarkLevelResult;

        public delegate void DelegateHaveFootMarkChange();//激活新的足迹
        public DelegateHaveFootMarkChange EventHaveFootMarkChange;

        public delegate void DelegateOnShowCrit(int nTimes);//暴击回调，显示暴击特效
        public DelegateOnShowCrit EventOnShowCrit;

        public delegate void DelegateRefreshFootMarkState();//主界面红点提示
        public DelegateRefreshFootMarkState EventRefreshFootMarkState;

        public delegate void DelegateRefreshFootMarkInfo();//刷新足迹信息，对话框按钮显示隐藏
        public DelegateRefreshFootMarkInfo EventRefreshFootMarkInfo;

        public CLogicFootMark(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Exposes the same instance as m_footMarkSystemInfo; most methods below read state through
        /// this property.
        /// </summary>
        public FootMarkSystemInfo aFootMarkSystemInfo
        {
            get { return m_footMarkSystemInfo; }
        }

        /// <summary>
        /// Set only on a successful upgrade reply, from CurGradeType before CurLevel and CurGrade
        /// are overwritten, so it reflects the stage the request was made in.
        /// </summary>
        public EFootMarkUpgradeType FootMarkUpgradeType;//足迹系统升级类型，用于表现提示表，规则表等
        /// <summary>
        /// Recomputed on each upgrade reply: true when the star level rose or IsFullLevel held at
        /// the old level, and false on a failed reply.
        /// </summary>
        public bool bIsUpgrade = false;

        //标记当前升级选项是否已被选中
        private bool m_bIsSelected = false;
        /// <summary>
        /// SendUpgradeFootMarlLevelMsg sends this value as the auto-buy flag; Release resets it to
        /// false.
        /// </summary>
        public bool IsSelected
        {
            get { return m_bIsSelected; }
            set { m_bIsSelected = value; }
        }

        private Ui.UiFootMarkMainLogic m_UiFootMarkMainLogic;
        /// <summary>
        /// Built on first access and then reused; ReconnectSuccess reads the backing field directly
        /// so only instances that were actually created get closed.
        /// </summary>
        public Ui.UiFootMarkMainLogic UiFootMarkMainLogic
        {
            get
            {
                if (m_UiFootMarkMainLogic == null)
                {
                    m_UiFootMarkMainLogic = new Ui.UiFootMarkMainLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiFootMarkMainLogic;
            }
        }

        private Ui.UiFootMarkUpgradeLogic m_UiFootMarkUpgradeLogic;
        /// <summary>
        /// Same lazy pattern as the main UI logic, sharing the global module as its constructor
        /// argument.
        /// </summary>
        public Ui.UiFootMarkUpgradeLogic UiFootMarkUpgradeLogic
        {
            get
            {
                if (m_UiFootMarkUpgradeLogic == null)
                {
                    m_UiFootMarkUpgradeLogic = new Ui.UiFootMarkUpgradeLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiFootMarkUpgradeLogic;
            }
        }

        private Ui.UiFootMarkPropTipsLogic m_UiFootMarkPropTipsLogic;
        /// <summary>
        /// Same lazy pattern; the instance lives until this object is discarded.
        /// </summary>
        public Ui.UiFootMarkPropTipsLogic UiFootMarkPropTipsLogic
        {
            get
            {
                if (m_UiFootMarkPropTipsLogic == null)
                {
                    m_UiFootMarkPropTipsLogic = new Ui.UiFootMarkPropTipsLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiFootMarkPropTipsLogic;
            }
        }

        /// <summary>
        /// Binds each message id to its handler, then subscribes the two item events to the
        /// SetMountUpgrateRedPointState overload whose parameter list matches each event's delegate
        /// type, so red points follow bag changes. The base Create runs last.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<message.SSendFootMarkInfoMsg2560>(2560, HandleSSendFootMarkInfoMsg2560);
            ATPackage.Instance.RegistResponseCallback<message.SAddFootMarkMsg2561>(2561, HandleSAddFootMarkMsg2561);
            ATPackage.Instance.RegistResponseCallback<message.SRemoveFootMarkMsg2562>(2562, HandleSRemoveFootMarkMsg2562);
            ATPackage.Instance.RegistResponseCallback<message.SUseFootMarkMsg2564>(2564, HandleSUseFootMarkMsg2564);
            ATPackage.Instance.RegistResponseCallback<message.SUpLevelFootMarkResultMsg2566>(2566, HandleSUpLevelFootMarkResultMsg2566);
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag += SetMountUpgrateRedPointState;
                m_iMoudlePlay.ItemLogic.EventNewItemBase += SetMountUpgrateRedPointState;
            }
            base.Create();
        }

        /// <summary>
        /// Mirrors Create with the same ids and the same method groups, so each registration made
        /// there is the one removed here; the selection flag is cleared so a later session starts
        /// with auto-buy off.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SSendFootMarkInfoMsg2560>(2560, HandleSSendFootMarkInfoMsg2560);
            ATPackage.Instance.UnregistResponseCallBack<message.SAddFootMarkMsg2561>(2561, HandleSAddFootMarkMsg2561);
            ATPackage.Instance.UnregistResponseCallBack<message.SRemoveFootMarkMsg2562>(2562, HandleSRemoveFootMarkMsg2562);
            ATPackage.Instance.UnregistResponseCallBack<message.SUseFootMarkMsg2564>(2564, HandleSUseFootMarkMsg2564);
            ATPackage.Instance.UnregistResponseCallBack<message.SUpLevelFootMarkResultMsg2566>(2566, HandleSUpLevelFootMarkResultMsg2566);
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                if (m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag != null)
                {
                    m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag -= SetMountUpgrateRedPointState;
                }
                if (m_iMoudlePlay.ItemLogic.EventNewItemBase != null)
                {
                    m_iMoudlePlay.ItemLogic.EventNewItemBase -= SetMountUpgrateRedPointState;
                }
            }
            this.m_bIsSelected = false;
            base.Release();
        }

        /// <summary>
        /// After a reconnect every footmark window that was created, and the footmark main frame,
        /// is closed so no screen keeps showing pre-reconnect data; the cached system info itself
        /// is left as it is.
        /// </summary>
        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();

            if(m_UiFootMarkMainLogic != null)
                m_UiFootMarkMainLogic.Close();
            if(m_UiFootMarkUpgradeLogic != null)
                m_UiFootMarkUpgradeLogic.Close();
            if(m_UiFootMarkPropTipsLogic != null)
                m_UiFootMarkPropTipsLogic.Close();
            CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_FootMark);
        }

        /// <summary>
        /// Only sends the request; CurFootMark changes when the reply handled by
        /// HandleSUseFootMarkMsg2564 reports success.
        /// </summary>
        public void SendUseFootMark(int nFootMarkId)
        {
            CUseFootMarkMsg2563 data = new CUseFootMarkMsg2563();
            data.footMarkId = nFootMarkId;
            ATPackage.Instance.SendToServer(data, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Forwards the current selection state as the auto-buy choice.
        /// </summary>
        public void SendUpgradeFootMarlLevelMsg()
        {
            SendUpLevelFootMark(IsSelected);
        }

        /// <summary>
        /// The outcome arrives asynchronously in HandleSUpLevelFootMarkResultMsg2566.
        /// </summary>
        public void SendUpLevelFootMark(bool bIsAutoBuy)
        {
            CUpLevelFootMarkMsg2565 data = new CUpLevelFootMarkMsg2565();
            data.isAutoBuy = bIsAutoBuy;
            ATPackage.Instance.SendToServer(data, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Full snapshot from the server. The info is rebuilt first so subscribers to the change
        /// event and both red-point checks read the new data.
        /// </summary>
        private void HandleSSendFootMarkInfoMsg2560(SSendFootMarkInfoMsg2560 msg)
        {
            if (m_footMarkSystemInfo != null)
            {
                m_footMarkSystemInfo.Create(msg);
                if (EventHaveFootMarkChange != null)
                {
                    EventHaveFootMarkChange();
                }
                SetFootMarkUpgrateRedPointState();
                ChangNewFootMarkRedPointState();
            }
        }

        /// <summary>
        /// Grants or extends a footmark that is already in the list; an id not in the list changes
        /// nothing, but the red point and change event still run.
        /// </summary>
        private void HandleSAddFootMarkMsg2561(SAddFootMarkMsg2561 msg)
        {
            if (m_footMarkSystemInfo.ExistFootMarkById(msg.footMarkId))
            {
                CFootMarkInfo footMarkInfo = m_footMarkSystemInfo.GetFootMarkInfo(msg.footMarkId);
                int syncType = msg.source;
                if (footMarkInfo != null) 
                {
                    // A non-positive removal time is stored as is and opens the footmark with no
                    // notice.
                    if (msg.limitRemoveTime <= 0)
                    {
                        footMarkInfo.LeftTime = msg.limitRemoveTime;
                        footMarkInfo.Open = true;
                    }
                    else
                    {
                        // Only an entry that is already open with positive time left triggers the
                        // notice, so a timed footmark that gets a new timed grant shows text
                        // 90160414 with its name id and the new end time, while a closed one
                        // simply opens.
                        if (footMarkInfo.LeftTime > 0 && footMarkInfo.Open)
                        {
                            string endDataTime = string.Empty;
                            // The invariant culture keeps the date layout independent of the
                            // device's regional settings.
                            endDataTime = CTools.ConvertIntDateTime(msg.limitRemoveTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                            MoudlePlay.ShowNotice(CTools.GetTextByStrID(90160414, footMarkInfo.CurFootMarkData.name_id, endDataTime), 0, true, false);
                        }
                        footMarkInfo.LeftTime = msg.limitRemoveTime;
                        footMarkInfo.Open = true;
                    }
                }
            }
            ChangNewFootMarkRedPointState();
            if (EventHaveFootMarkChange != null)
            {
                EventHaveFootMarkChange();
            }
        }

        /// <summary>
        /// Closes the entry and zeroes its time, then re-sorts the list so order reflects the new
        /// open state; CurFootMark is not touched and red points are not recomputed here.
        /// </summary>
        private void HandleSRemoveFootMarkMsg2562(SRemoveFootMarkMsg2562 msg)
        {
            if (m_footMarkSystemInfo.ExistFootMarkById(msg.footMarkId))
            {
                CFootMarkInfo info = m_footMarkSystemInfo.GetFootMarkInfo(msg.footMarkId);
                info.LeftTime = 0;
                info.Open = false;
                m_footMarkSystemInfo.SortFootMark();
            }
            if (EventHaveFootMarkChange != null)
            {
                EventHaveFootMarkChange();
            }
        }

        //足迹装备
        private void HandleSUseFootMarkMsg2564(SUseFootMarkMsg2564 msg)
        {
            // A failed reply leaves CurFootMark unchanged and raises no refresh.
            if (msg.result)
            {
                m_footMarkSystemInfo.CurFootMark = msg.footMarkId;

                if (EventRefreshUseFootMark != null)
                {
                    EventRefreshUseFootMark();
                }
            }
        }

        //足迹等级提升结果
        private void HandleSUpLevelFootMarkResultMsg2566(SUpLevelFootMarkResultMsg2566 msg)
        {
            // The bless value is stored whether or not the upgrade succeeded, so a failed attempt
            // still updates it.
            if (m_footMarkSystemInfo != null)
            {
                m_footMarkSystemInfo.CurBlessValue = msg.currBless;
            }
            bool bIsHaveCrit = false;
            bIsUpgrade = false;
            int nUpgradeCount = 0;
            if(msg.result && m_footMarkSystemInfo != null)
            {
                //判断是否结果是暴击
                FootMarkLevelData levelData = null;

                if (AData<FootMarkLevelData>.Dict.TryGetValue(m_footMarkSystemInfo.CurLevel, out levelData))
                {
                    // Crit is inferred from the exp gained against the current row's get_exp.
                    // Example: CurExp 100, reply 130, get_exp 10 gives a gain of 30, which is
                    // above 10, so times is 30 / 10 = 3. A gain of exactly 10 is not a crit.
                    if(msg.currlevelExp - m_footMarkSystemInfo.CurExp > levelData.get_exp)
                    {
                        int times = (msg.currlevelExp - m_footMarkSystemInfo.CurExp) / levelData.get_exp;
                        bIsHaveCrit = true;
                        if(EventOnShowCrit != null)
                        {
                            EventOnShowCrit(times);
                        }
                    }
                }

                // Captured before CurLevel and CurGrade change below, so it names the stage the
                // request was made in.
                FootMarkUpgradeType = aFootMarkSystemInfo.CurGradeType;

                //若是升阶阶段，进行判断如果服务器返回的结果是升阶
                if(msg.currGradeId > aFootMarkSystemInfo.CurGrade) 
                {
                    m_footMarkSystemInfo.CurFootMarkGradeData = null;
                }

                m_footMarkSystemInfo.CurExp = msg.currlevelExp;

                // IsFullLevel runs here against the old CurLevel, because CurLevel is assigned two
                // lines later.
                if(msg.currStarId > m_footMarkSystemInfo.CurLevel || IsFullLevel())
                {
                    bIsUpgrade = true;
                }
                // Computed before the assignment; for example, a star level going from 5 to 6
                // gives 1.
                nUpgradeCount = msg.currStarId - m_footMarkSystemInfo.CurLevel;
                m_footMarkSystemInfo.CurLevel = msg.currStarId;
                m_footMarkSystemInfo.CurGrade = msg.currGradeId;

                // The red point is recomputed from the updated level and grade, so the next-level
                // costs it checks are those of the new state.
                SetFootMarkUpgrateRedPointState();
            }

            if (EventUpgradeFootMarkLevelResult != null)
            {
                // Checked after CurLevel has been updated, and also on a failed reply, so the
                // full-level value 10 replaces whatever count was computed.
                if(IsFullLevel())
                {
                    nUpgradeCount = 10;
                }
                EventUpgradeFootMarkLevelResult(bIsUpgrade, bIsHaveCrit, msg.result, nUpgradeCount);
            }
        }

        public void ToGameServerReSet()
        {
        }

        //检查该足迹所需道具是否足够
        public bool HaveUnLockItem(int nFootMarkId)
        {
            if (m_iMoudlePlay.ItemLogic != null)
            {
                FootMarkData theData = null;
                if (AData<FootMarkData>.Dict.TryGetValue(nFootMarkId, out theData))
                {
                    int theHaveCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind( theData.item_id );
                    if (m_iMoudlePlay.ItemLogic.HaveItem(theData.item_id) && theData.item_num <= theHaveCount)//直接使用道具不需要，theData.is_active == 0，提升状态才用得到
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //判断该足迹是否已经使用
        public bool IsFootMarkUse(int nFootMarkId)
        {
            if(aFootMarkSystemInfo == null)return false;

            return aFootMarkSystemInfo.CurFootMark == nFootMarkId;
        }

        //返回当前足迹等阶的静态数据
        public FootMarkGradeData GetFootMarkGradeData()
        {
            if (m_footMarkSystemInfo != null)
            {
                FootMarkGradeData itm = null;
                if (AData<FootMarkGradeData>.Dict.TryGetValue(m_footMarkSystemInfo.CurGrade, out itm))
                {
                    return itm;
                }
            }
            return null;
        }

        //检查足迹界面是否打开
        public bool bIsOpenFootMark()
        {
            if (MoudlePlay.CheckUiOpenState(E_UIForType.UI_FootMark, -1, -1))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// -1 means no grade row is cached, for example right after a grade rise clears it.
        /// </summary>
        public int GradeLevel
        {
            get
            {
                if(aFootMarkSystemInfo != null && aFootMarkSystemInfo.CurFootMarkGradeData != null)
                    return aFootMarkSystemInfo.CurFootMarkGradeData.grade;
                return -1;
            }
        }

        /// <summary>
        /// For every closed entry with this id, sets bCanUnLock when the owned item count reaches
        /// item_num. The flag is only ever set true here, never cleared. When any entry qualifies,
        /// the new-footmark red point is recomputed.
        /// </summary>
        public void ExistFootMarkById(int nFootMarkId)
        {
            bool hasFundMark = false;
            if(aFootMarkSystemInfo.FootMarks != null)
            {
                for(int i=0,count=aFootMarkSystemInfo.FootMarks.Count; i<count; i++)
                {
                    if(aFootMarkSystemInfo.FootMarks[i].FootMarkId == nFootMarkId && !aFootMarkSystemInfo.FootMarks[i].Open)
                    {
                        FootMarkData data = null;
                        if (AData<FootMarkData>.Dict.TryGetValue(nFootMarkId, out data))
                        {
                            int nOwn = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(data.item_id);
                            if (data.item_num <= nOwn)
                            {
                                hasFundMark = true;  
                                aFootMarkSystemInfo.FootMarks[i].bCanUnLock = true;
                            }
                        }
                    }
                }
            }
            if(hasFundMark)
            {
                ChangNewFootMarkRedPointState();
            }  
        }

        /// <summary>
        /// Item removal path: only the upgrade red point depends on this change.
        /// </summary>
        public void SetMountUpgrateRedPointState(CItemBaseInfo aItem, bool bIsDrop, int count, CLogicItem.EEquipAddType eAddType)
        {
            SetFootMarkUpgrateRedPointState();
        }

        /// <summary>
        /// Item gain path: new items can make both an upgrade and a new unlock affordable, so both
        /// red points are recomputed.
        /// </summary>
        public void SetMountUpgrateRedPointState(CNormalItemInfo itemItem)
        {
            SetFootMarkUpgrateRedPointState();
            ChangNewFootMarkRedPointState();
        }

        /// <summary>
        /// Does nothing while the footmark UI is closed. When an upgrade is affordable, the Orders
        /// and RisingStar stages light the strength point and any other stage lights the main
        /// point; otherwise both are cleared together.
        /// </summary>
        public void SetFootMarkUpgrateRedPointState()
        {
            if (!MoudlePlay.CheckUiOpenState(E_UIForType.UI_FootMark, -1, -1))
            {
                return;
            }
            if(CheckFootMarkUpgrade())
            {
                if(aFootMarkSystemInfo.CurGradeType == EFootMarkUpgradeType.Orders)
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FootMarkStrength);
                }
                else if(aFootMarkSystemInfo.CurGradeType == EFootMarkUpgradeType.RisingStar)
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FootMarkStrength);
                }
                else
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FootMarkMain);
                }
            }
            else 
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FootMarkStrength, false);
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FootMarkMain, false);
            }
        }

        /// <summary>
        /// Decides whether the next step is affordable. It returns false when there is no next star
        /// level. The Orders stage checks the next grade row's costs; the RisingStar and UpgradeExp
        /// stages check the next level row's money and item costs. Any other stage type returns
        /// true.
        /// </summary>
        public bool CheckFootMarkUpgrade()
        {
            if(!IsHaveNextFootStarLevel()) //星级已满，跳转到阶级
            {
                return false;
            }

            bool bIsEnough = true;
            
            //检查进阶的花费
            EFootMarkUpgradeType type = aFootMarkSystemInfo.CurGradeType;
            switch(type)
            {
                case EFootMarkUpgradeType.Orders:
                {
                    // Orders compare against the row for CurGrade + 1, the grade being bought.
                    FootMarkGradeData data = AData<FootMarkGradeData>.Dict[aFootMarkSystemInfo.CurGrade+1];
                    
                    // A non-null cost list with no entries leaves bIsEnough true, so that grade
                    // counts as affordable; null entries inside the list are skipped.
                    if(data != null && data.ltGradeup_cost != null && data.ltGradeup_cost.Count > 0)
                    {
                        for(int i=0; i < data.ltGradeup_cost.Count; i++)
                        {
                            if(data.ltGradeup_cost[i] == null)continue;

                            int nItemCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(data.ltGradeup_cost[i].nID );
                            if(nItemCount < data.ltGradeup_cost[i].nValue)
                            {
                                bIsEnough = false;
                            }
                        }
                    }
                    else if(data == null)
                    {
                        bIsEnough = false;
                    }
                    else if(data.ltGradeup_cost == null)
                    {
                        bIsEnough = false;
                    }
                    break;
                }
                case EFootMarkUpgradeType.RisingStar:
                case EFootMarkUpgradeType.UpgradeExp:
                {
                    FootMarkLevelData data = null;
                    // A missing next level row reports not affordable.
                    if (!AData<FootMarkLevelData>.Dict.TryGetValue(aFootMarkSystemInfo.CurLevel+1, out data))
                    {
                        return false;
                    }
                    
                    if(data.ltLevelMoneyCost != null)
                    {
                        for(int i=0; i <data.ltLevelMoneyCost.Count; i++)
                        {
                            int coinType = data.ltLevelMoneyCost[i].nID;
                            int nItemHava = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(coinType);
                            // The first shortfall in each list breaks out of that list, but the
                            // item list is still scanned after a money shortfall.
                            if(nItemHava < data.ltLevelMoneyCost[i].nValue)
                            {
                                bIsEnough = false;
                                break;
                            }
                        }
                    }
                    
                    if(data.ltLevelup_cost != null && data.ltLevelup_cost.Count > 0)
                    {
                        for(int i=0; i < data.ltLevelup_cost.Count; i++)
                        {
                            if(data.ltLevelup_cost[i] == null)continue;
                            int nItemCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(data.ltLevelup_cost[i].nID );
                            if(nItemCount < data.ltLevelup_cost[i].nValue)
                            {
                                bIsEnough = false;
                                break;
                            }
                        }
                    }
                    break;
                }
            }
            return bIsEnough;
        }

        /// <summary>
        /// While the footmark UI is open, lights the main red point as soon as one closed entry has
        /// bCanUnLock set, and clears it only after checking every entry. A null list leaves the
        /// red point as it is.
        /// </summary>
        public void ChangNewFootMarkRedPointState()
        {
            if (!m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_FootMark, -1, -1))
            {
                return;
            }
            if(aFootMarkSystemInfo.FootMarks != null)
            {
                int count = aFootMarkSystemInfo.FootMarks.Count;
                for(int i=0; i < count; i++)
                {
                    if(!aFootMarkSystemInfo.FootMarks[i].Open && aFootMarkSystemInfo.FootMarks[i].bCanUnLock)
                    {
                        m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FootMarkMain);
                        return;
                    }
                }
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FootMarkMain, false);
            }
        }

        //检查是是否满级或者是满阶
        public bool IsFullLevel()
        {
            if (aFootMarkSystemInfo != null)
            {
                FootMarkLevelData data = AData<FootMarkLevelData>.Dict[aFootMarkSystemInfo.CurLevel];
                FootMarkLevelData nextData = AData<FootMarkLevelData>.Dict[aFootMarkSystemInfo.CurLevel + 1];
                FootMarkLevelData data1 = null;//判断下下个数据是否存在
                if (!AData<FootMarkLevelData>.Dict.TryGetValue(aFootMarkSystemInfo.CurLevel + 2, out data1))
                {
                    if (data != null && nextData != null && nextData.need_exp <= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //检查当前是否有下一个星级
        public bool IsHaveNextFootStarLevel()
        {
            if (aFootMarkSystemInfo != null)
            {
                FootMarkLevelData nextData = AData<FootMarkLevelData>.Dict[aFootMarkSystemInfo.CurLevel + 1];
                if (nextData != null && nextData.need_exp > 0)
                {
                    return true;
                }
            }
            return false;
        }

        //获取足迹升级的花费值
        public void GetCostMoneyValue(int nLevel, out E_CoinType coinType, out int value , out bool enough)
        {
            coinType = E_CoinType.Gold;
            value = 0;
            enough = true;

            // TryGetValue writes straight into the scratch field, so a miss leaves it null and the
            // next line returns.
            AData<FootMarkLevelData>.Dict.TryGetValue(nLevel, out m_aFootMarkLevelData);
            
            if(m_aFootMarkLevelData == null)return;

            float fValue = 0;
            if(m_aFootMarkLevelData.ltLevelMoneyCost != null)
            {
                for(int i=0; i < m_aFootMarkLevelData.ltLevelMoneyCost.Count; i++)
                {
                    int cID = m_aFootMarkLevelData.ltLevelMoneyCost[i].nID;
                    int nHave = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(cID);
                    if(nHave < m_aFootMarkLevelData.ltLevelMoneyCost[i].nValue)
                    {
                        if(cID == 50000001)//银两 绑定元宝
                        {
                            // Example: a shortfall of 250 with goldtosilver_ratio 100 adds 2.5,
                            // which becomes 3 after the ceiling below.
                            fValue += (m_aFootMarkLevelData.ltLevelMoneyCost[i].nValue-nHave) / (float)GameConfigData.Get().goldtosilver_ratio;
                        }
                        if(cID == 50000002)//元宝
                        {
                            fValue += m_aFootMarkLevelData.ltLevelMoneyCost[i].nValue-nHave;
                        }
                        if(cID == 50000003)//铜币
                        {
                            fValue += (m_aFootMarkLevelData.ltLevelMoneyCost[i].nValue-nHave) * GameConfigData.Get().guyutogold_ratio;
                        }
                    }
                }
            }
            value = (int)Math.Ceiling(fValue);
            // Index i of arrCostShopId is paired with index i of ltLevelup_cost, so the cost list
            // must have at least as many entries as there are shop ids; each missing unit adds the
            // mall row's price_gold.
            if(m_aFootMarkLevelData.arrCostShopId != null && m_aFootMarkLevelData.arrCostShopId.Length > 0)
            {
                MallData mallData = null;
                for(int i=0; i< m_aFootMarkLevelData.arrCostShopId.Length; i++)
                {
                    mallData = AData<MallData>.Dict[ m_aFootMarkLevelData.arrCostShopId[i] ];
                    if(mallData != null)
                    {
                        int nHave = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_aFootMarkLevelData.ltLevelup_cost[i].nID);
                        int nNeed = m_aFootMarkLevelData.ltLevelup_cost[i].nValue;
                        if(nHave < nNeed)
                        {
                            value += mallData.price_gold*(nNeed-nHave);
                        }
                    }
                }
            }
            //优先银两，不足就是元宝
            if(value > MoudlePlay.RoleInfo.Gold + MoudlePlay.RoleInfo.NoBindGold)
            {
                coinType = E_CoinType.Jade;
                value = (int)UnityEngine.Mathf.Ceil(value / (float)GameConfigData.Get().guyutogold_ratio);
                if(value > MoudlePlay.RoleInfo.Jade)
                {
                    enough = false;
                }
            }
        }

        //获取足迹进阶的花费值
        public void GetCostMoneyValue_orders(int nLevel, out E_CoinType coinType, out int value , out bool enough)
        {
            coinType = E_CoinType.Gold;
            value = 0;
            enough = true;

            float fValue = 0;
            FootMarkGradeData gradeData = AData<FootMarkGradeData>.Dict[nLevel];
            if(gradeData != null && gradeData.ltGradeup_cost != null)
            {
                MallData mallData = null;
                for(int i=0; i < gradeData.ltGradeup_cost.Count; i++)
                {
                    if(gradeData.ltGradeup_cost[i].nID == 50000001 || gradeData.ltGradeup_cost[i].nID == 50000002 || gradeData.ltGradeup_cost[i].nID == 50000003)
                    {
                        int nItemCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(gradeData.ltGradeup_cost[i].nID );
                        int cost = gradeData.ltGradeup_cost[i].nValue;
                        if(cost-nItemCount > 0)
                        {
                            if(gradeData.ltGradeup_cost[i].nID == 50000001)
                            {
                                fValue += (cost-nItemCount)/(float)GameConfigData.Get().goldtosilver_ratio;
                            }
                            if(gradeData.ltGradeup_cost[i].nID == 50000002)
                            {
                                fValue += (cost-nItemCount);
                            }
                            if(gradeData.ltGradeup_cost[i].nID == 50000003)
                            {
                                fValue += (cost-nItemCount) * GameConfigData.Get().guyutogold_ratio;
                            }
                        }
                    }
                    else
                    {
                        mallData = AData<MallData>.Dict[gradeData.shop_id];
                        if(mallData != null)
                        {
                            int nItemCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(gradeData.ltGradeup_cost[i].nID);
                            int cost = gradeData.ltGradeup_cost[i].nValue;
                            if(cost > nItemCount)
                            {
                                // Unlike the level version, item prices join the float sum before
                                // rounding, so they are covered by the same single ceiling.
                                fValue += mallData.price_gold*(cost-nItemCount);
                            }
                        }
                    }
                }
                value = (int)Math.Ceiling(fValue);
                //优先银两，不足就是元宝
                if(value > CGameMaster.Instance.MoudlePlay.RoleInfo.Gold + CGameMaster.Instance.MoudlePlay.RoleInfo.NoBindGold)
                {
                    coinType = E_CoinType.Jade;
                    value =  (int)UnityEngine.Mathf.Ceil(value / (float)GameConfigData.Get().guyutogold_ratio);
                    if(value > CGameMaster.Instance.MoudlePlay.RoleInfo.Jade)
                    {
                        enough = false;
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first entry with the id or null; FootMarks must be non-null
        /// here.
        /// </summary>
        public CFootMarkInfo GetFootMarkInfoById(int nFootMarkId)
        {
            for(int i=0; i < aFootMarkSystemInfo.FootMarks.Count; i++)
            {
                if(aFootMarkSystemInfo.FootMarks[i].FootMarkId == nFootMarkId)
                {
                    return aFootMarkSystemInfo.FootMarks[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Reading UiFootMarkMainLogic creates it if needed; an empty or null upgrade list yields
        /// 0.
        /// </summary>
        public int GetGradeMinFootMarkId()
        {
            if(UiFootMarkMainLogic.ltUpgradeFootMark != null && UiFootMarkMainLogic.ltUpgradeFootMark.Count > 0)
            {
                return UiFootMarkMainLogic.ltUpgradeFootMark[0].FootMarkId;
            }
            return 0;
        }

        /// <summary>
        /// Sums property values by property id from four sources: the default props of every open
        /// footmark of type 2, the default props of one chosen footmark of type 1, the level row
        /// for lv, and the grade row for grade. A fresh dictionary is returned on each call.
        /// </summary>
        public Dictionary<int, float> GetPropList(int lv, int grade)
        {
            Dictionary<int, float> propList = new Dictionary<int, float>();
            List<int> list = new List<int>();
            FootMarkData footData = null;
            FootMarkLevelData levelData = null;
            FootMarkGradeData gradeData = null;
            propList.Clear(); list.Clear();
            //天赋属性加上所有
            if (aFootMarkSystemInfo.FootMarks != null && aFootMarkSystemInfo.FootMarks.Count > 0)
            {
                for (int i = 0; i < aFootMarkSystemInfo.FootMarks.Count; i++)
                {
                    // CurFootMarkData must be non-null on every entry, since it is read before the
                    // open check.
                    if(aFootMarkSystemInfo.FootMarks[i].CurFootMarkData.footMarkType != 2) continue;
                    if (!aFootMarkSystemInfo.FootMarks[i].Open) continue;
                    if (!AData<FootMarkData>.Dict.TryGetValue(aFootMarkSystemInfo.FootMarks[i].FootMarkId, out footData) || footData.ltdefault_prop == null || footData.ltdefault_prop.Count <= 0) continue;
                    for (int j = 0; j < footData.ltdefault_prop.Count; j++)
                    {
                        if (propList.ContainsKey(footData.ltdefault_prop[j].nID))
                        {
                            propList[footData.ltdefault_prop[j].nID] += footData.ltdefault_prop[j].nValue;
                        }
                        else
                        {
                            propList.Add(footData.ltdefault_prop[j].nID, footData.ltdefault_prop[j].nValue);
                        }
                    }
                }
            }
            int theTalentId = 0;
            if (aFootMarkSystemInfo.FootMarks != null && aFootMarkSystemInfo.FootMarks.Count > 0)
            {
                // The type 1 ids are collected whether open or closed; the loop below uses their
                // open states to pick one.
                for (int i = 0; i < aFootMarkSystemInfo.FootMarks.Count; i++)
                {
                    if (aFootMarkSystemInfo.FootMarks[i].CurFootMarkData.footMarkType == 1)
                    {
                        list.Add(aFootMarkSystemInfo.FootMarks[i].FootMarkId);
                    }
                }
            }
            if (list.Count > 0)
            {
                list.Sort();
                for (int i = 0; i < list.Count; i++)
                {
                    // The pick is the last match in ascending order: an open id followed by a
                    // closed one, or the final id when open. Example: ids 1, 2, 3 with open, open,
                    // closed pick 2; all open pick 3; open, closed, open first match 1 and then 3,
                    // so 3 wins.
                    if (i + 1 <= list.Count - 1)
                    {
                        if (GetFootMarkInfoById(list[i]) != null && GetFootMarkInfoById(list[i]).Open 
                            && GetFootMarkInfoById(list[i+1]) != null && GetFootMarkInfoById(list[i+1]).Open==false)
                        {
                            theTalentId = list[i];
                        }
                    }
                    else
                    {
                        if (GetFootMarkInfoById(list[i]) != null && GetFootMarkInfoById(list[i]).Open)
                        {
                            theTalentId = list[i];
                        }
                    }
                }
            }
            // Only the chosen type 1 footmark adds its props, once; theTalentId stays 0 when no
            // entry qualifies.
            if (AData<FootMarkData>.Dict.TryGetValue(theTalentId, out footData) && footData.ltdefault_prop != null && footData.ltdefault_prop.Count > 0)
            {
                for (int j = 0; j < footData.ltdefault_prop.Count; j++)
                {
                    if (propList.ContainsKey(footData.ltdefault_prop[j].nID))
                    {
                        propList[footData.ltdefault_prop[j].nID] += footData.ltdefault_prop[j].nValue;
                    }
                    else
                    {
                        propList.Add(footData.ltdefault_prop[j].nID, footData.ltdefault_prop[j].nValue);
                    }
                }
            }
            //添加足迹等级和阶段属性
            if (AData<FootMarkLevelData>.Dict.TryGetValue(lv, out levelData) && levelData.ltLevelup_prop != null && levelData.ltLevelup_prop.Count > 0)
            {
                for (int j = 0; j < levelData.ltLevelup_prop.Count; j++)
                {
                    if (propList.ContainsKey(levelData.ltLevelup_prop[j].nID))
                    {
                        propList[levelData.ltLevelup_prop[j].nID] += levelData.ltLevelup_prop[j].nValue;
                    }
                    else
                    {
                        propList.Add(levelData.ltLevelup_prop[j].nID, levelData.ltLevelup_prop[j].nValue);
                    }
                }
            }
            // Grade props likewise come from the grade argument and are added on top of everything
            // summed above.
            if (AData<FootMarkGradeData>.Dict.TryGetValue(grade, out gradeData) && gradeData.ltGrateup_prop != null && gradeData.ltGrateup_prop.Count > 0)
            {
                for (int j = 0; j < gradeData.ltGrateup_prop.Count; j++)
                {
                    if (propList.ContainsKey(gradeData.ltGrateup_prop[j].nID))
                    {
                        propList[gradeData.ltGrateup_prop[j].nID] += gradeData.ltGrateup_prop[j].nValue;
                    }
                    else
                    {
                        propList.Add(gradeData.ltGrateup_prop[j].nID, gradeData.ltGrateup_prop[j].nValue);
                    }
                }
            }
            return propList;
        }
    }
}
