/*
 * Keeps the client's copy of the player's mount state and turns server messages into updates of
 * that state, red-dot changes and callbacks for the mount windows. Create registers a handler for
 * each mount and spirit-stone message id and asks the server for the full mount info. Those
 * handlers write into the shared CMountSystemInfo, the spirit-stone hole list and the two property
 * maps, then raise the public delegates that windows subscribe to. The Send methods build requests
 * from UI input and send them on the game connection, and the replies come back through the
 * registered handlers. Mount sprites seen in the world are held in a map keyed by driver id,
 * stepped each frame in Update and LateUpdate, and destroyed on cleanup or reconnect. The cost
 * helpers read the level and grade tables to price missing materials, first in gold and then in
 * jade.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Game
{

    /// <summary>
    /// Client-side state for mounts: the mount list, which mount is in use, riding state,
    /// strengthen level and grade, equipment holes, spirit-stone holes and the red-dot hints.
    /// Server messages are registered in Create and removed in Release, so every handler runs only
    /// between those two calls.
    /// </summary>
    public class CLogicMount : CLogicBase
    {
        /// <summary>
        /// Backing field for MountsLevelupWindowLogic. The two ride-value handlers call SetData on
        /// it through the property, so the first of those messages creates it even if no window has
        /// asked for it yet.
        /// </summary>
        private UiMountsLevelupWindowLogic m_MountsLevelupWindowLogic;
        public UiMountsLevelupWindowLogic MountsLevelupWindowLogic
        {
            get 
            {
                // The first reader, whether a window or a message handler, creates the instance
                // with the current MoudlePlay. Nothing in this class clears it afterwards, so the
                // same instance serves every later caller.
                if (m_MountsLevelupWindowLogic == null)
                {
                    m_MountsLevelupWindowLogic = new UiMountsLevelupWindowLogic(MoudlePlay);
                }
                return m_MountsLevelupWindowLogic;
            }
        }

        /// <summary>
        /// The play module given to the constructor. Most methods use it and its World, ItemLogic,
        /// RoleInfo and LogicRedPoint directly, so these must be set before those methods run.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        /// <summary>
        /// Both UI logic objects are created on first access through MountRefefitLogic and
        /// MountSpiritStoneLogic and reused after that.
        /// </summary>
        private UiMountRefitLogic m_uiMountRefitLogic;
        private UiMountSpiritStoneLogic m_uiMountSpiritStoneLogic;
        /// <summary>
        /// 一键附魔 消耗银两不优惠
        /// </summary>
        private bool m_bIsSelected = false;
        private bool m_bIsSpiritSelected = false;//一键精炼
        public bool TheIsSelectedKey = false;
        private UiMainFrameLogic m_MainFrameLogic;

        /// <summary>
        /// 升阶类型（升阶成功后主界面奖励显示用）升阶升星
        /// </summary>
        public EMountUpgrateType MountUpgrateType = EMountUpgrateType.None;
        /// <summary>
        /// 能否触发强化过场动画
        /// </summary>
        public bool bIsUpgrate = false;

        /// <summary>
        /// It is reset to false at the start of each spirit upgrade result. It becomes true only on
        /// a successful result that raises the spirit star or reaches spirit full level, and
        /// IsSpiritUpgrte exposes it read-only.
        /// </summary>
        private bool m_bIsSpiritUpgrate = false;//能否触发魂珠过场动画
        /// <summary>
        /// 坐骑魂珠升阶类型（升阶成功后主界面奖励显示用）升阶升星
        /// </summary>
        public EMountSpiritUpgrateType MountSpiritUpgrateType = EMountSpiritUpgrateType.None;

        /// <summary>
        /// The single store of mount data. OnMountInfoUpdate rebuilds its contents from message
        /// 522, and the other handlers edit mounts, holes, bless, star, grade and riding values on
        /// it in place. Every red-dot check and cost helper reads from it.
        /// </summary>
        private CMountSystemInfo m_aMountInfo = new CMountSystemInfo();
        public CMountSystemInfo aMountInfo { get { return m_aMountInfo; } }

        /// <summary>
        /// These are the spirit-stone result events. Refine and compose hand listeners the raw
        /// server message, while unlock and refresh carry no data. Each handler checks the event
        /// for null before invoking it.
        /// </summary>
        public Action<SRebuildSpiritStoneEquipResultMsg20116> EventSpiritStoneJingLian;
        public Action<SComposeSpiritStoneEquipResultMsg20118> EventSpiritStoneHeCheng;
        public Action EventSpiritStonePosUnlock;
        public Action EventRefreshSpiritStone;

        //角色骑上坐骑成功
        public Action EventSelfPutOnMountSuccess;

        /// <summary>
        /// Mount sprites in the scene, keyed by driver id. GetHourse adds entries, while
        /// RemoveHourse, ClearHourse and AfterReConnect remove them. Update and LateUpdate step
        /// every value each frame while the local player exists.
        /// </summary>
        MELRATRADictionary<int, CMountSprite> m_dicHourses = new MELRATRADictionary<int, CMountSprite>();

        /// <summary>
        /// Holders reused for the driver, mount and seat values that OnEnterMount hands to
        /// ApplyControl. Each message overwrites them with Assign, so the same three objects are
        /// passed every time.
        /// </summary>
        private RefValueType<int> aRefDirverId = new RefValueType<int>();
        private RefValueType<int> aRefMountId = new RefValueType<int>();
        private RefValueType<int> aRefPosId = new RefValueType<int>();

        /// <summary>
        /// Tick of the last spirit red-dot calculation. LateUpdate compares the current tick
        /// against it using the interval in the next field, so the calculation runs at most once
        /// per interval however often it is flagged.
        /// </summary>
        private int m_nLastRefreshSpiritMountRedPointTC = 0;
        private int CONST_REFRESH_SPIRIT_MOUNT_RED_POINT_TIME = 500;


        public delegate void DelegateRefreshMountProperty();
        /// <summary>
        /// Mount property values by propId, filled from message 540 when sysType is 10. Entries are
        /// added or overwritten but never removed one by one, and Release clears the whole map.
        /// </summary>
        public Dictionary<int, int> m_dicAddMountProerty = new Dictionary<int, int>(); 


        //坐骑魂珠
        public Dictionary<int, int> m_dicAddMountSpiritProerty = new Dictionary<int, int>(); 
        public delegate void DelegateRefreshMountSpiritProperty();
        /// <summary>
        /// Raised at the end of message 540 handling whenever the spirit property map holds any
        /// entry. That includes a message that changed only mount properties.
        /// </summary>
        public DelegateRefreshMountSpiritProperty EventRefreshMountSpiritProperty;

        /// <summary>
        /// The constructor only stores the play module. Network handlers and bag events are
        /// attached later, in Create.
        /// </summary>
        public CLogicMount(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public UiMountRefitLogic MountRefefitLogic
        {
            get
            {
                // Created with the play module on first read and cached, so every caller shares
                // one refit logic instance.
                if (m_uiMountRefitLogic == null)
                    m_uiMountRefitLogic = new UiMountRefitLogic(m_iMoudlePlay);
                return m_uiMountRefitLogic;
            }
        }

        public UiMountSpiritStoneLogic MountSpiritStoneLogic
        {
            get
            {
                // Created on first read in the same way and shared by every caller after that.
                if (m_uiMountSpiritStoneLogic == null)
                    m_uiMountSpiritStoneLogic = new UiMountSpiritStoneLogic(m_iMoudlePlay);
                return m_uiMountSpiritStoneLogic;
            }
        }

        #region 注册
        /// <summary>
        /// The callbacks below are public delegate fields. Assigning one with = replaces all
        /// earlier subscribers, while += adds to them. Where this class invokes them, it checks for
        /// null first.
        /// </summary>
        public delegate void DelegateRefreshUseMount();
        //刷新使用坐骑回调
        public DelegateRefreshUseMount EventRefreshUseMount = null;

        //升阶升星回调
        public delegate void DelegateUpgrateMountLevelResult(bool bIslevel, bool bIsRefit, bool bIsSuccess, int nStarCount = 0);
        /// <summary>
        /// OnUpgrateMountLevelResult calls this with bIsUpgrate, then the crit flag, then the
        /// server result, then the star count. The crit flag is the value passed in the second
        /// position.
        /// </summary>
        public DelegateUpgrateMountLevelResult EventUpgrateMountLevelResult = null;

        //升阶魂珠升星回调
        public delegate void DelegateUpgrateMountSpiritLeveUpgratelResult(bool bIslevel, bool bIsRefit, bool bIsSuccess, int nStarCount = 0);
        /// <summary>
        /// The spirit upgrade handler raises this with the same argument order as the mount one:
        /// the spirit upgrade flag, the crit flag, the server result and the star count.
        /// </summary>
        public DelegateUpgrateMountSpiritLeveUpgratelResult EventUpgrateMountSpiritLevelUpgrateResult;

        //魂过场动画回调
        public delegate void DelegareSpiritSucess();
        public DelegareSpiritSucess EventSpiritSucess;

        //洗练成功回调
        public delegate void DelegateReformMountEquipSuccsee(CMountHoleInfo aHole);
        /// <summary>
        /// Receives the hole whose equipment was reformed, after that equipment's added properties
        /// have been updated from the reply.
        /// </summary>
        public DelegateReformMountEquipSuccsee EventReformMountEquipSuccess = null;

        //获得新装备回调
        public delegate void DelegateAddMountEquip();
        /// <summary>
        /// Raised on every message 537 with no arguments. This class changes none of its own data
        /// for that message, so listeners must fetch whatever they show.
        /// </summary>
        public DelegateAddMountEquip EventAddMountEquip = null;

        //上下坐骑装备回调
        public DelegatePutOnMountSuccess EventPutOnMountSuccess = null;

        /// <summary>
        /// Raised after message 540 whenever the mount property map holds entries, whichever
        /// sysType the message carried.
        /// </summary>
        public DelegateRefreshMountProperty EventRefreshMountProperty = null;

        //器灵精炼，提升坐骑成长
        public delegate void DelegateAddMountRideValue(int RideLevelId,int RideLevelValue);
        /// <summary>
        /// Receives the ride level id and value after both have been stored in aMountInfo and the
        /// levelup window data has been refreshed.
        /// </summary>
        public DelegateAddMountRideValue EventAddMountRideValue = null;

        //是否拥有改变的坐骑
        public delegate void DelegateHaveMountChange();
        /// <summary>
        /// Raised after the full info, add mount and remove mount messages, so views that list
        /// mounts can redraw.
        /// </summary>
        public DelegateHaveMountChange EventHaveMountChange = null;

        public delegate void DelegatePutOnMountSuccess(bool bIsSuccess);

        //穿脱装备
        public delegate void DelegatePutOnOffMountEquip(E_MountEquptPutType eType, int nHole);
        /// <summary>
        /// Receives the put type cast from the reply and the hole id. It fires after the hole was
        /// updated and the part red dot was checked again.
        /// </summary>
        public DelegatePutOnOffMountEquip EventPutOnOffMountEquip = null;

        //穿脱魂珠
        public delegate void DelegatePutOnOffMountSpiritStoneEquip(E_MountEquptPutType eType, int nHole);
        /// <summary>
        /// The spirit-stone counterpart. It receives the put type and posId after the spirit hole
        /// was updated and its red dot was checked again.
        /// </summary>
        public DelegatePutOnOffMountSpiritStoneEquip EventPutOnOffMountSpiritStoneEquip = null;

        public delegate void DelegateOnShowCrit(int nTimes);//nTimes: 升级的次数
        /// <summary>
        /// The mount and spirit upgrade results both use this one event. Each passes the experience
        /// gain divided by get_exp from its own level row.
        /// </summary>
        public DelegateOnShowCrit EventOnShowCrit = null;

        //刷新坐骑骑乘状态回调
        public delegate void DelegateRefreshMountState(bool isOnMount);
        public DelegateRefreshMountState EventRefreshMountState = null;

        public delegate void DelegateRefreshMountInfo();
        public DelegateRefreshMountInfo EventRefreshMountInfo = null;




        /// <summary>
        /// A plain flag that SendUpgradeMountLevelMsg reads as the auto-buy choice. Release resets
        /// it to false.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return m_bIsSelected;
            }
            set
            {
                m_bIsSelected = value;
            }
        }

        /// <summary>
        /// A plain flag that SendUpgradeMountSpiritLevelMsg reads as the auto-buy choice for spirit
        /// upgrades. Release also resets it.
        /// </summary>
        public bool IsSpiritSelected
        {
            get
            {
                return m_bIsSpiritSelected;
            }
            set
            {
               m_bIsSpiritSelected = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns the sprite for a driver id, creating and registering it on first use. bNew tells
        /// the caller whether the sprite was just created, and EnterMount uses that to decide
        /// whether to place it.
        /// </summary>
        public CMountSprite GetHourse(int nHorseId, int nHourseModelId, out bool bNew)
        {
            bNew = true;
            // The model id is used only when a new sprite is created. An existing entry is
            // returned as it is.
            if (m_dicHourses.ContainsKey(nHorseId))
            {
                bNew = false;
                return m_dicHourses[nHorseId];
            }
            CMountSprite hourse = new CMountSprite(this, m_iMoudlePlay, nHourseModelId, nHorseId);
            m_dicHourses[nHorseId] = hourse;
            return hourse;
        }

        /// <summary>
        /// Destroys the sprite for this id, if there is one, and drops the entry. An unknown id
        /// does nothing, and a null entry is only removed from the map.
        /// </summary>
        public void RemoveHourse(int nHourseId)
        {
            if (m_dicHourses.ContainsKey(nHourseId))
            {
                CMountSprite hourse = m_dicHourses[nHourseId];
                if (hourse != null)
                {
                    hourse.Destroy();
                }
                m_dicHourses.Remove(nHourseId);
            }
        }

        #region 坐骑乘骑
        //使用坐骑乘骑
        public void ApplyEnterHourse(bool bIsShowNotice)
        {
            // Mounting is refused while the player has a buff of template type 9, or while
            // fighting. The notice is shown only when bIsShowNotice is set.
            if (m_iMoudlePlay == null ||m_iMoudlePlay.World == null || m_iMoudlePlay.World.Self == null) return;
            // The mount feature must be open for this player. If it is not, the request is dropped
            // without any notice, whatever bIsShowNotice says.
            if (!bIsOpenMount()) return;

            if (m_iMoudlePlay.World.Self.BuffList != null)
            {
                // Buffs are scanned in list order. Null buffs and buffs with no template are
                // skipped, and the first buff of the blocking type ends the method before any
                // message is sent.
                List<CBuffData> aCBuffDatas = m_iMoudlePlay.World.Self.BuffList;
                int CBuffDataCount = aCBuffDatas.Count;
                for (int i = 0; i < CBuffDataCount; i++)
                {
                    if (aCBuffDatas[i] == null || aCBuffDatas[i].Template == null) continue;
                    if (aCBuffDatas[i].Template.type == 9)
                    {
                        if (bIsShowNotice) m_iMoudlePlay.ShowNotice(90098979, 0);
                        return;
                    }
                }
            }


            // SendRideOrNoMountMsg is called with its default of -1 here, so no other sprite is
            // named. The map check inside it can still drop the request.
            if (!m_iMoudlePlay.World.Self.IsFighting)
            {
                SendRideOrNoMountMsg();
            }
            else
            {
                if (bIsShowNotice) m_iMoudlePlay.ShowNotice(90090166, 0);
            }
        }

        //从坐骑退出
        public void ExitHourse()
        {
            // This only acts when the local controller is in Ride mode and its vehicle is a
            // CMountSprite. In any other case nothing is sent.
            if (m_iMoudlePlay.World.SelfController.DirverType == CPlayerController.E_DirverType.Ride)
            {
                CMountSprite hourse = m_iMoudlePlay.World.SelfController.VehicleActor as CMountSprite;
                if (hourse != null)
                {
                    // When someone else drives this mount, the driver's id is sent so the server
                    // treats it as leaving that shared mount.
                    if (hourse.DirverId != m_iMoudlePlay.World.Self.SpriteId)
                    {
                        SendRideOrNoMountMsg(hourse.DirverId);
                    }
                    else
                    {
                        SendRideOrNoMountMsg();
                    }
                }
            }
        }

        #endregion

        #region 继承：基类组件
        /// <summary>
        /// Hooks every server message this class handles, plus the bag events. Release removes the
        /// same id and handler pairs, so a new registration here needs a matching removal there.
        /// </summary>
        public override void Create()
        {
            base.Create();

            // OnMountInfoUpdate handles 522. Besides storing the info, it opens the mount panel
            // for a main frame remembered by SendGetMountInfoMsg1396.
            ATPackage.Instance.RegistResponseCallback<SSendMountInfoMsg522>(522, OnMountInfoUpdate);
            ATPackage.Instance.RegistResponseCallback<SAddMountMsg524>(524, OnAddMountMsg);
            ATPackage.Instance.RegistResponseCallback<SRemoveMountMsg525>(525, OnRemoveMountMsg);
            ATPackage.Instance.RegistResponseCallback<SUseThisMountMsg527>(527, OnChangeUseMountResult);
            ATPackage.Instance.RegistResponseCallback<SRideOrNoMountMsg529>(529, OnRideOrNoMountResult);//乘骑坐骑返回协议
            ATPackage.Instance.RegistResponseCallback<SUpgradeMountResultMsg532>(532, OnUpgrateMountLevelResult);
            ATPackage.Instance.RegistResponseCallback<SUpgradeSpriteMountResultMsg1758>(1758, OnUpgrateMountSpiritLevelResult);
            ATPackage.Instance.RegistResponseCallback<SPutOnOffMountResultMsg534>(534, OnPutOrOffMountEquipResult);
            ATPackage.Instance.RegistResponseCallback<SReformMountEquipResultMsg536>(536, OnReformMountEquipResult);
            ATPackage.Instance.RegistResponseCallback<SAddMountEquipMsg537>(537, OnAddMountEquipMsg);
            // OnEnterMount handles 530 for any sprite in the world, not only the local player, by
            // switching that sprite's controller into or out of ride mode.
            ATPackage.Instance.RegistResponseCallback<BUpdateMountStateMsg530>(530, OnEnterMount);
            ATPackage.Instance.RegistResponseCallback<SUpdateRolePropByTypeMsg540>(540, OnRefreshMountProperty);


            //开启孔位
            ATPackage.Instance.RegistResponseCallback<SOpenMountHoleMsg541>(541, OnOpenMountHole);

            // OnClientOnReceive and OnUpdateMountRideItemUse handle 523 and 587. Both refresh the
            // levelup window data and create that window logic if it does not exist yet.
            ATPackage.Instance.RegistResponseCallback<SUpdateMountRideValueMsg523>(523, OnClientOnReceive);
            ATPackage.Instance.RegistResponseCallback<SUpdateMountRideItemUseMsg587>(587, OnUpdateMountRideItemUse);
            
            //坐骑魂珠---------------------------------------------
            // 返回魂珠装备信息
            ATPackage.Instance.RegistResponseCallback<SRepSpiritStoneInfoMsg20114>(20114, HandleSRepSpiritStoneInfoMsg20114);
            // 返回魂珠穿戴脱掉结果
            ATPackage.Instance.RegistResponseCallback<SPutOnOffSpiritStoneEquipResultMsg20113>(20113, HandleSPutOnOffSpiritStoneEquipResultMsg20113);
            // 返回精炼魂珠装备结果
            ATPackage.Instance.RegistResponseCallback<SRebuildSpiritStoneEquipResultMsg20116>(20116, HandleSRebuildSpiritStoneEquipResultMsg20116);
            // 返回合成魂珠装备结果
            ATPackage.Instance.RegistResponseCallback<SComposeSpiritStoneEquipResultMsg20118>(20118, HandleSComposeSpiritStoneEquipResultMsg20118);

            // 下发魂珠孔位解锁
            ATPackage.Instance.RegistResponseCallback<BUpdateSpiritStonePosUnlockMsg20119>(20119, HandleBUpdateSpiritStonePosUnlockMsg20119);
            //------------------------------------------------------
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic!=null)
            {
                //背包添加物品的回调
                m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag += SetMountUpgrateRedPointState;
                // Overload resolution attaches the SetMountUpgrateRedPointState overload whose
                // parameters match each event's delegate type. Which overload runs therefore
                // depends on the event.
                m_iMoudlePlay.ItemLogic.EventNewItemBase += SetMountUpgrateRedPointState;

                // Bag changes refresh both the mount and the spirit red dots. Release removes both
                // handlers from each event.
                m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag += SetSpiritMountUpgrateRedPointState;
                m_iMoudlePlay.ItemLogic.EventNewItemBase += SetSpiritMountUpgrateRedPointState;
            }
          
            if (m_iMoudlePlay != null)
            {
                // The full mount info is requested on create. It is sent with no main frame, so
                // nothing opens when it arrives.
                SendGetMountInfoMsg1396(null);
            }
        }

        /// <summary>
        /// Undoes Create in the same message order. It then clears the property maps, detaches the
        /// bag handlers and resets the auto-buy flags before running the base release.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SSendMountInfoMsg522>(522, OnMountInfoUpdate);
            ATPackage.Instance.UnregistResponseCallBack<SAddMountMsg524>(524, OnAddMountMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRemoveMountMsg525>(525, OnRemoveMountMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUseThisMountMsg527>(527, OnChangeUseMountResult);
            ATPackage.Instance.UnregistResponseCallBack<SRideOrNoMountMsg529>(529, OnRideOrNoMountResult);//乘骑坐骑返回协议
            ATPackage.Instance.UnregistResponseCallBack<SUpgradeMountResultMsg532>(532, OnUpgrateMountLevelResult);
            ATPackage.Instance.UnregistResponseCallBack<SUpgradeSpriteMountResultMsg1758>(1758, OnUpgrateMountSpiritLevelResult);
            ATPackage.Instance.UnregistResponseCallBack<SPutOnOffMountResultMsg534>(534, OnPutOrOffMountEquipResult);
            ATPackage.Instance.UnregistResponseCallBack<SReformMountEquipResultMsg536>(536, OnReformMountEquipResult);
            ATPackage.Instance.UnregistResponseCallBack<SAddMountEquipMsg537>(537, OnAddMountEquipMsg);
            ATPackage.Instance.UnregistResponseCallBack<BUpdateMountStateMsg530>(530, OnEnterMount);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateRolePropByTypeMsg540>(540, OnRefreshMountProperty);
            ATPackage.Instance.UnregistResponseCallBack<SOpenMountHoleMsg541>(541, OnOpenMountHole);

            ATPackage.Instance.UnregistResponseCallBack<SUpdateMountRideValueMsg523>(523, OnClientOnReceive);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateMountRideItemUseMsg587>(587, OnUpdateMountRideItemUse);
            //坐骑魂珠响应回调-------------------------------------
            // 返回魂珠装备信息
            ATPackage.Instance.UnregistResponseCallBack<SRepSpiritStoneInfoMsg20114>(20114, HandleSRepSpiritStoneInfoMsg20114);
            // 返回魂珠穿戴脱掉结果
            ATPackage.Instance.UnregistResponseCallBack<SPutOnOffSpiritStoneEquipResultMsg20113>(20113, HandleSPutOnOffSpiritStoneEquipResultMsg20113);
            // 返回精炼魂珠装备结果
            ATPackage.Instance.UnregistResponseCallBack<SRebuildSpiritStoneEquipResultMsg20116>(20116, HandleSRebuildSpiritStoneEquipResultMsg20116);
            // 返回合成魂珠装备结果
            ATPackage.Instance.UnregistResponseCallBack<SComposeSpiritStoneEquipResultMsg20118>(20118, HandleSComposeSpiritStoneEquipResultMsg20118);

            // 下发魂珠孔位解锁
            ATPackage.Instance.UnregistResponseCallBack<BUpdateSpiritStonePosUnlockMsg20119>(20119, HandleBUpdateSpiritStonePosUnlockMsg20119);
            //---------------------------------------------------------------
            if (m_dicAddMountProerty != null && m_dicAddMountProerty.Count > 0)
            {
                // Cleared so that a later Create starts without property values left from before.
                // The spirit map below is cleared even when empty.
                m_dicAddMountProerty.Clear();            
            }
            if (m_dicAddMountSpiritProerty != null)
            {
                m_dicAddMountSpiritProerty.Clear();
            }
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                // The null checks skip events that have no handlers. Removing a handler that is
                // not attached leaves a C# delegate unchanged, so this is harmless when Create
                // never attached them.
                if (m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag != null)
                {
                    m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag -= SetMountUpgrateRedPointState;
                    m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag -= SetSpiritMountUpgrateRedPointState;
                }
                if (m_iMoudlePlay.ItemLogic.EventNewItemBase != null)
                {
                    m_iMoudlePlay.ItemLogic.EventNewItemBase -= SetMountUpgrateRedPointState;
                    m_iMoudlePlay.ItemLogic.EventNewItemBase -= SetSpiritMountUpgrateRedPointState;
                }
            }
            // The auto-buy choices are cleared on release so they do not carry over.
            m_bIsSelected = false;
            m_bIsSpiritSelected = false;
            base.Release();
        }

        //开启孔位
        private void OnOpenMountHole(SOpenMountHoleMsg541 msg)
        {
            // Marks the hole open if this client knows it. An unknown hole id is ignored, and no
            // event or red-dot refresh is raised for this message either way.
            CMountHoleInfo hole = m_aMountInfo.Part.GetHole(msg.mountHoleId);
            if (hole != null)
            {
                hole.Open = true;
            }
        }

        //请求使用某个坐骑
        public void SendChangeUseMountMsg(int nMountId)
        {
            // Changing mounts is not sent while the player is in an uncontrollable state.
            if (m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.MechStatus.IsInUnControllableState())
            {
                return;
            }

            // The request carries only the mount id. The current mount changes locally only when
            // message 527 comes back with a success result.
            CUseThisMountMsg526 _SUseThisMountMsg = new CUseThisMountMsg526();
            _SUseThisMountMsg.mountId = nMountId;
            ATPackage.Instance.SendToServer(_SUseThisMountMsg, m_iMoudlePlay.Master.NetGame);
        }
        //升阶
        public void SendUpgradeMountLevelMsg()
        {
            // Sends the upgrade with the auto-buy setting held in IsSelected.
            SendAutoSellMsg(IsSelected);
        }
        //升魂珠阶
        public void SendUpgradeMountSpiritLevelMsg()
        {
            // Sends the spirit upgrade with the auto-buy setting held in IsSpiritSelected.
            SendAutoMountSpiritSell(IsSpiritSelected);
        }

        /// <summary>
        /// 更新坐骑器灵道具使用信息
        /// </summary>
        /// <param name="_GameData"></param>
        private void OnUpdateMountRideItemUse(SUpdateMountRideItemUseMsg587 _GameData)
        {
            // The stored usage info is replaced as a whole with the array from the message. The
            // levelup window then reloads its data from it.
            aMountInfo.ItemUseInfo = _GameData.itemUseInfo.ToArray();
            MountsLevelupWindowLogic.SetData();
        }

        /// <summary>
        /// 更新坐骑器灵数据
        /// </summary>
        /// <param name="_GameData"></param>
        void OnClientOnReceive(SUpdateMountRideValueMsg523 _GameData)
        {
            // Ride level and value are stored before SetData, so the window reads the new values.
            // They are also stored before the event fires, so listeners see the same state.
            aMountInfo.nRideLevel = _GameData.rideLevelId;
            aMountInfo.nRideValue = _GameData.rideLevelValue;
            MountsLevelupWindowLogic.SetData();

            if (EventAddMountRideValue != null)
            {
                EventAddMountRideValue(_GameData.rideLevelId, _GameData.rideLevelValue);
            }
        }

        //发送坐骑穿脱装备消息
        public void SendPutOrOffMountEquipMsg(E_MountEquptPutType eType, int nHoleId, CMountPartItemInfo equipInfo)
        {
            // Invalid put types are dropped and never sent.
            if (eType == E_MountEquptPutType.None) return;
            // equipInfo must be non-null and carry model data, because its uid and bag type go
            // into the request. The hole id is sent exactly as given.
            CPutOnOffMountEquipMsg533 _CPutOnOffMountEquipMsg = new CPutOnOffMountEquipMsg533();
            _CPutOnOffMountEquipMsg.putType = (int)eType;
            _CPutOnOffMountEquipMsg.holeId = nHoleId;
            _CPutOnOffMountEquipMsg.equipItemId = equipInfo.strUid;
            _CPutOnOffMountEquipMsg.bagType = equipInfo.aModelData.bag_type;
            ATPackage.Instance.SendToServer(_CPutOnOffMountEquipMsg, m_iMoudlePlay.Master.NetGame);
        }

        //发送坐骑魂珠穿脱装备消息
        public void SendCPutOnOffSpiritStoneEquipMsg(E_MountEquptPutType eType, int nHoleId, CMountSpiritStonePartItemInfo equipInfo)
        {
            if (eType == E_MountEquptPutType.None) return;
            // This builds the same request as for mount equipment, but the hole id goes into posId
            // and the spirit-stone message type is used.
            CPutOnOffSpiritStoneEquipMsg20122 _CPutOnOffMountEquipMsg = new CPutOnOffSpiritStoneEquipMsg20122();
            _CPutOnOffMountEquipMsg.putType = (int)eType;
            _CPutOnOffMountEquipMsg.posId = nHoleId;
            _CPutOnOffMountEquipMsg.equipItemId = equipInfo.strUid;
            _CPutOnOffMountEquipMsg.bagType = equipInfo.aModelData.bag_type;
            ATPackage.Instance.SendToServer(_CPutOnOffMountEquipMsg, m_iMoudlePlay.Master.NetGame);
        }

        //发送消器消息
        public void SendReformMountEquipMsg(EReformMountType type, string equipInfo, int nHoleId, int nPlanItemId)
        {
            // A None reform type is dropped. The equipment is named by its uid string rather than
            // a part info object, and nPlanItemId is sent as mountPlanItemId.
            if (type == EReformMountType.None) return;
            CReformMountEquipMsg535 _CReformMountEquipMsg = new CReformMountEquipMsg535();
            _CReformMountEquipMsg.reformType = (int)type;
            _CReformMountEquipMsg.equipItemId = equipInfo;
            _CReformMountEquipMsg.holeId = nHoleId;
            _CReformMountEquipMsg.mountPlanItemId = nPlanItemId;
            ATPackage.Instance.SendToServer(_CReformMountEquipMsg, m_iMoudlePlay.Master.NetGame);
        }

        //发送自动购买道具升阶协议
        public void SendAutoSellMsg(bool bIsAutoBuy)
        {
            // Each call sends one upgrade request. The result arrives as message 532 and is
            // applied in OnUpgrateMountLevelResult.
            CUpgradeMountLevelMsg531 _GameData = new CUpgradeMountLevelMsg531();
            _GameData.isAutoBuy    = bIsAutoBuy;
            ATPackage.Instance.SendToServer(_GameData, m_iMoudlePlay.Master.NetGame);
        }

        //发送自动购买道具升级坐骑魂珠协议
        public void SendAutoMountSpiritSell(bool bIsSlelcted)
        {
            // This is sent on the connection of CGameMaster.Instance.MoudlePlay rather than on
            // this object's module. The result arrives as message 1758.
            CUpgradeSpriteMountLevelMsg1757 _GameData = new CUpgradeSpriteMountLevelMsg1757();

            _GameData.isAutoBuy = bIsSlelcted;
            ATPackage.Instance.SendToServer(_GameData, CGameMaster.Instance.MoudlePlay.Master.NetGame);
        }

        //发送请求坐骑信息协议
        public void SendGetMountInfoMsg1396(UiMainFrameLogic m_aUiMainFrameLogic)
        {
            // Remembers the caller's main frame so that OnMountInfoUpdate can open the mount panel
            // when the reply arrives. A second request made before the reply overwrites it, so
            // only the latest frame, or none, is opened.
            m_MainFrameLogic = m_aUiMainFrameLogic;
            CGetMountInfoMsg1396 _GameData = new CGetMountInfoMsg1396();
            ATPackage.Instance.SendToServer(_GameData, m_iMoudlePlay.Master.NetGame);
        }

        //接收更新坐骑信息协议
        void OnMountInfoUpdate(SSendMountInfoMsg522 msg)
        {
            // The info object is rebuilt from the message first. The unlock flags set below are
            // applied to the rebuilt mount list.
            m_aMountInfo.Create(msg);

            //检查当前包中是否拥有坐骑的解锁道具，如果有，把对应的坐骑数据设置为可解锁
            List<CItemBaseInfo> v = m_iMoudlePlay.ItemLogic.MountPropList();
            if (v != null)
            {
                // After a full refresh, every locked mount whose id matches para4 on a bag item is
                // marked unlockable. This keeps the new-mount dot in step with the bag.
                for(int i = 0; i < v.Count; ++i)
                {
                    // Items without model data are skipped. The flag is set on the matching mount
                    // whether or not that mount is already open, but ChangeNewMountsRedPointState
                    // only counts it on mounts that are still locked.
                    if (v[i].aModelData != null)
                    {
                        for(int j = 0; j < m_aMountInfo.Mounts.Count; ++j)
                        {
                            if (m_aMountInfo.Mounts[j].MountId == v[i].aModelData.para4)
                            {
                                //设置可解锁
                                m_aMountInfo.Mounts[j].bCanUnLock = true;
                                break;
                            }
                        }
                    }
                }
            }

            // Listeners get the riding state taken directly from msg.isOnMount in the info
            // message.
            if (EventPutOnMountSuccess != null)
            {
                EventPutOnMountSuccess(msg.isOnMount);
            }

            if (EventHaveMountChange != null)
            {
                EventHaveMountChange.Invoke();
            }

            // The main frame passed to SendGetMountInfoMsg1396 gets its mount panel opened once
            // the data arrives. A request made from Create passes null, so nothing opens.
            if (m_MainFrameLogic != null)
            {
                // The frame reference is cleared after opening, so a later info message does not
                // open the panel again.
                m_MainFrameLogic.OpenMount();
                m_MainFrameLogic = null;
            }
        }

        //接收增加坐骑协议
        //unknow:未知 0, //自己获得属性 1, //后台给角色增加坐骑，不进行弹窗 2
        void OnAddMountMsg(SAddMountMsg524 msg)
        {
            // Mounts not already in the list are ignored. Only known mounts are opened or updated
            // here.
            if (m_aMountInfo.ExistMountByMountId(msg.mountId))
            {
                //有这头坐骑，说明他是位置激活的
                CMountInfo mountInfo = m_aMountInfo.GetMountInfo(msg.mountId);
                // A mountSource of 0 shows the reward as a shared mount, and any other source as a
                // regular mount.
                E_MountStatusType eStatusType = msg.mountSource == 0 ? E_MountStatusType.UnCommonMount : E_MountStatusType.UnMount;
                // The reward window opens for a mount that was locked. A mount that was already
                // open shows it again only when turning permanent, below.
                if (!mountInfo.Open)
                {
                    // A new UiMountUpgrateSuccessLogic is built for each popup. The same is done
                    // in the permanent branch below.
                    UiMountUpgrateSuccessLogic quiz = new UiMountUpgrateSuccessLogic(m_iMoudlePlay);
                    quiz.Open(msg.mountId, eStatusType);
                }

                if (mountInfo != null)
                {
                    // A limitRemoveTime of 0 or less means permanent. A timed mount that was
                    // already open gets an expiry notice instead.
                    if (msg.limitRemoveTime <= 0)
                    {
                        //接收永久的坐骑信息
                        if (mountInfo.LeftTime > 0 && mountInfo.Open)
                        {
                            // This case is a timed mount that was already owned and is turning
                            // permanent. The reward popup opens again, and a notice built from
                            // text id 90160415 and the mount name is shown.
                            UiMountUpgrateSuccessLogic quiz = new UiMountUpgrateSuccessLogic(m_iMoudlePlay);
                            quiz.Open(msg.mountId, eStatusType);
                            MoudlePlay.ShowNotice(CTools.GetTextByStrID (90160415 ,mountInfo.MountData.name),0);//坐骑获得永久提示
                        }
                        // Storing a value of 0 or less here makes the LeftTime > 0 tests fail on
                        // later messages. For example, once LeftTime is 0, a second permanent
                        // message for the same mount shows neither the popup nor the notice.
                        mountInfo.LeftTime = msg.limitRemoveTime;
                        mountInfo.Open = true;
                    }
                    else
                    {
                        //非永久
                        if (mountInfo.LeftTime > 0 && mountInfo.Open)
                        {
                            string endTime = string.Empty;

                            // ConvertIntDateTime turns limitRemoveTime into a date. Formatting
                            // with the invariant culture keeps the pattern from changing with the
                            // device locale.
                            endTime = CTools.ConvertIntDateTime(msg.limitRemoveTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                            MoudlePlay.ShowNotice(CTools.GetTextByStrID(90160414, mountInfo.MountData.name, endTime), 0);
                        }

                        // An extension of a timed mount that is already owned shows the new end
                        // time. A timed mount gained for the first time only gets the popup from
                        // above, because Open was still false at the check.
                        mountInfo.LeftTime = msg.limitRemoveTime;
                        mountInfo.Open = true;
                    }
                }
            }

            // This runs for every message, even one for an unknown mount id, so the new-mount dot
            // is worked out again from the current list.
            ChangeNewMountsRedPointState();

            if (EventHaveMountChange != null)
            {
                EventHaveMountChange.Invoke();
            }
        }

        //接收移除坐骑协议
        void OnRemoveMountMsg(SRemoveMountMsg525 msg)
        {
            if (m_aMountInfo.ExistMountByMountId(msg.mountId))
            {
                //有这头坐骑，说明他是位置激活的
                CMountInfo mountInfo = m_aMountInfo.GetMountInfo(msg.mountId);

                // A removed mount is kept in the list but locked with no time left, then
                // re-sorted.
                mountInfo.LeftTime = 0;
                mountInfo.Open = false;
                m_aMountInfo.SortMount();
            }

            // Raised whether or not the removed id was in the list.
            if (EventHaveMountChange != null)
            {
                EventHaveMountChange.Invoke();
            }
        }

        //接收改变现在使用的坐骑协议
        void OnChangeUseMountResult(SUseThisMountMsg527 msg)
        {
            // A failed change leaves nCurHorse unchanged and raises no event.
            if (msg.result)
            {
                m_aMountInfo.nCurHorse = msg.mountId;
                //刷新坐骑页面， 如果有需要，刷新坐骑信息
                if (EventRefreshUseMount != null)
                {
                    EventRefreshUseMount();
                }
            }
        }
        
        /// <summary>
        /// Clears the local riding state and tells EventPutOnMountSuccess listeners false, without
        /// sending anything to the server.
        /// </summary>
        public void ToGameServerReSet()
        {
            aMountInfo.bIsInMount = false;
            if (EventPutOnMountSuccess != null)
            {
                EventPutOnMountSuccess(aMountInfo.bIsInMount);
            }
        }

        //乘骑坐骑返回协议
        void OnRideOrNoMountResult(SRideOrNoMountMsg529 _GameData)
        {
            // isRide is read as E_MountEquptPutType. Any value other than PutOn counts as not
            // riding.
            E_MountEquptPutType eType = (E_MountEquptPutType)_GameData.isRide;
            // Starting from false means only an exact PutOn ends as true. Both branches below are
            // checked on the same value.
            aMountInfo.bIsInMount = false;

            if (eType == E_MountEquptPutType.PutOn)
            {
                aMountInfo.bIsInMount = true;
            }

            if (eType == E_MountEquptPutType.PutOff)
            {
                aMountInfo.bIsInMount = false;
            }
            // Listeners are told the state on every reply, even when it has not changed.
            if (EventPutOnMountSuccess != null)
            {
                EventPutOnMountSuccess(aMountInfo.bIsInMount);
            }

            // When the player is not riding, the multi-rider chat panel is closed.
            if (aMountInfo.bIsInMount == false)
            {
                // The mini chat may be absent, so it is checked before the multi-mount logic is
                // closed.
                if (m_iMoudlePlay.UIMiniChat != null)
                {
                    m_iMoudlePlay.UIMiniChat.CloseMultiMountLogic();
                }
            }
        }

        //升阶升星结果
        void OnUpgrateMountLevelResult(SUpgradeMountResultMsg532 _GameData)
        {
            if (m_aMountInfo != null)
            {
                // The bless value is updated even when the upgrade fails.
                m_aMountInfo.CurBlessValue = _GameData.currBless;
            }

            #region 判断是否进行了暴击
            bool bIsCit = false;               //判断是否暴击

            // These flags are reset on every result, including a failed one. Listeners therefore
            // never see a stale upgrade from the previous attempt.
            bIsUpgrate = false;
            int nUpLevelStarCount = 0;         //升星数量
            // On a failed result only the bless value and the reset flags change. Listeners are
            // still called below, with result false and a star count of 0, or 10 at full level.
            if (_GameData.result && m_aMountInfo != null)              //结果
            {
                // The level row is read before the stored level and experience are replaced below.
                // The gain must be measured against the values held before this result.
                MountBaseLevelData aLevel = AData<MountBaseLevelData>.Dict[m_aMountInfo.nStrengthenLevel];
                // When the level row is null, the crit check is skipped. The experience, star and
                // grade updates below still run.
                if (aLevel != null)
                {
                    //暴击失败的判断
                    if ((_GameData.currlevelExp - m_aMountInfo.nStrenthenValue) > aLevel.get_exp)
                    {
                        // Example: stored experience 20, new experience 70 and get_exp 20 give a
                        // gain of 50, which is more than 20. Crit is set and nAddStar is 50 / 20 =
                        // 2 by integer division. A gain of exactly get_exp is not a crit.
                        int nAddStar = (_GameData.currlevelExp - m_aMountInfo.nStrenthenValue) / aLevel.get_exp;// 升级经验/每次升级经验
                        bIsCit = true;

                        if (EventOnShowCrit != null)
                        {
                            EventOnShowCrit(nAddStar);
                        }
                    }
                }

                // curType is read at this point, before nGrade and nStrengthenLevel are
                // overwritten below. Listeners that read MountUpgrateType see the type that was
                // current before this result.
                MountUpgrateType = m_aMountInfo.curType;

                bool bIsPreLevelUpGrade = false;      //是否通过经验已经升阶

                // Example: stored grade 3 and reply grade 4 mark a grade-up. Equal or lower grades
                // leave bIsPreLevelUpGrade false.
                if (_GameData.currGradeId > m_aMountInfo.nGrade)
                {
                    bIsPreLevelUpGrade = true;
                    // Clearing TempMountGrateData makes the grade data be rebuilt for the new
                    // grade. The honor check below runs only if something has set it again by
                    // then.
                    m_aMountInfo.TempMountGrateData = null;//重置坐骑阶数数据
                }

                // The old experience is replaced only after the crit check above, which still
                // needs it.
                m_aMountInfo.nStrenthenValue = _GameData.currlevelExp;

                // IsFullLevel also counts as an upgrade, so that the level reached on the final
                // step still plays the upgrade effect.
                if (_GameData.currStarId > m_aMountInfo.nStrengthenLevel || IsFullLevel())
                {
                    bIsUpgrate = true;
                }

                // The star difference must be taken before nStrengthenLevel is overwritten on the
                // next line.
                nUpLevelStarCount = _GameData.currStarId - m_aMountInfo.nStrengthenLevel;
                // Example: stored star 12 and reply star 15 give a star count of 3. A lower reply
                // star gives a negative count, which is passed on unless the full-level case
                // replaces it with 10.
                m_aMountInfo.nStrengthenLevel = _GameData.currStarId;
                m_aMountInfo.nGrade           = _GameData.currGradeId;

                if (bIsPreLevelUpGrade)
                {
                    if (m_aMountInfo.TempMountGrateData != null)
                    {
                        //坐骑升阶通知成就系统
                        if (MoudlePlay.HonorLogic != null)
                        {
                            MoudlePlay.HonorLogic.UpdateHonorRedPoint(EHonorArticleConditionType.MountLevel);
                        }
                    }
                }
                // Both red-dot refreshes run only on success. The spirit refresh is only flagged
                // here and is worked out later in LateUpdate.
                SetMountUpgrateRedPointState();
                SetSpiritMountUpgrateRedPointState();
            }

            if (EventUpgrateMountLevelResult != null)
            {
                if (IsFullLevel())
                {
                    // At full level the star count sent to listeners is fixed at 10, whatever the
                    // server reports.
                    nUpLevelStarCount = 10;
                }
                EventUpgrateMountLevelResult(bIsUpgrate, bIsCit, _GameData.result, nUpLevelStarCount);
            }
            #endregion
        }

        /// <summary>
        /// Read-only view of the spirit cutscene flag left by the last spirit upgrade result.
        /// </summary>
        public bool IsSpiritUpgrte
        {
            get
            {
                return m_bIsSpiritUpgrate;
            }
        }

        //坐骑魂珠升阶升星结果
        void OnUpgrateMountSpiritLevelResult(SUpgradeSpriteMountResultMsg1758 msg)
        {
            if (m_aMountInfo != null)
            {
                m_aMountInfo.CurSpiritBlessValue = msg.currBless;
            }
            #region 判断是否进行了暴击
            bool bIsCit = false;               //判断是否暴击

            // Reset before each result, like bIsUpgrate, so after a failed result IsSpiritUpgrte
            // reads false.
            m_bIsSpiritUpgrate = false;
            int nUpLevelStarCount = 0;         //升星数量
            if (msg.result)              //结果
            {
                // Same flow as the mount level result, but using the spirit star and grade fields
                // and the spirit level table.
                MountBaseSpiritLevelData aLevel = AData<MountBaseSpiritLevelData>.Dict[m_aMountInfo.MountSpiritStatrID];
                // Every state update in this branch sits inside this check. When the spirit level
                // row is null, the spirit star, grade, experience and type stay as they were, and
                // only the event arguments below are sent.
                if (aLevel != null)
                {
                    //暴击失败的判断
                    if ((msg.currlevelExp - m_aMountInfo.SpiritStarValue) > aLevel.get_exp)
                    {
                        // Example: stored spirit experience 0, new experience 45 and get_exp 15
                        // give a gain of 45, which is more than 15. Crit is set and nAddStar is 3.
                        int nAddStar = (msg.currlevelExp - m_aMountInfo.SpiritStarValue) / aLevel.get_exp;// 升级经验/每次升级经验

                        bIsCit = true;
                        if (EventOnShowCrit!=null)
                        {
                            EventOnShowCrit(nAddStar);
                        }
                    }

                    // The spirit upgrade type is read before the spirit star and grade below are
                    // overwritten.
                    MountSpiritUpgrateType = m_aMountInfo.curUpSpiritType;

                    bool bIsPreLevelUpGrade = false;      //是否通过经验已经升阶


                    if (msg.currGradeId > m_aMountInfo.MountSpiritGradeId)
                    {
                        bIsPreLevelUpGrade = true;
                        // The cached spirit grade row is dropped once the spirit grade rises. The
                        // honor notice below depends on it being set again before that check.
                        m_aMountInfo.CacheMountSpiritGradeData = null;//重置坐骑阶数数据
                    }

                    m_aMountInfo.SpiritStarValue= msg.currlevelExp;

                    // IsFullLevel(true) switches the check to the spirit star tables.
                    if (msg.currStarId > m_aMountInfo.MountSpiritStatrID || IsFullLevel(true))
                    {
                        m_bIsSpiritUpgrate = true;
                    }


                    // The difference is taken before MountSpiritStatrID is overwritten on the next
                    // line. Swapping the two lines would always give 0.
                    nUpLevelStarCount  = msg.currStarId - m_aMountInfo.MountSpiritStatrID;
                    m_aMountInfo.MountSpiritStatrID = msg.currStarId;
                    m_aMountInfo.MountSpiritGradeId = msg.currGradeId;

                    if (bIsPreLevelUpGrade)
                    {
                        if (m_aMountInfo.CacheMountSpiritGradeData != null)
                        {
                            //坐骑升阶通知成就系统
                            if (MoudlePlay.HonorLogic != null)
                            {
                                MoudlePlay.HonorLogic.UpdateHonorRedPoint(EHonorArticleConditionType.MountLevel);
                            }
                        }
                    }
                    // Only the spirit red dot is flagged here. The mount result handler refreshes
                    // both the mount and the spirit dots.
                    SetSpiritMountUpgrateRedPointState();
                }
            }

            if (EventUpgrateMountSpiritLevelUpgrateResult != null)
            {
                if (IsFullLevel(true))
                {
                    nUpLevelStarCount = 10;
                }
                EventUpgrateMountSpiritLevelUpgrateResult(m_bIsSpiritUpgrate, bIsCit, msg.result, nUpLevelStarCount);
            }
            #endregion
            // This fires after every spirit result, whether it succeeded or failed.
            if (EventSpiritSucess != null)
            {
                EventSpiritSucess();
            } 
        }

        //穿脱坐骑装备返回
        void OnPutOrOffMountEquipResult(SPutOnOffMountResultMsg534 msg)
        {
            // A failed result changes no hole, leaves the red dot as it was and raises no event.
            if (msg.result)
            {
                // putType 1 fits the item from the reply into the hole. Any other put type empties
                // the hole. An unknown hole id skips both cases but still runs the red-dot check
                // and the event.
                if (msg.putType == 1)
                {
                    CMountHoleInfo pHoleInfo = m_aMountInfo.Part.GetHole(msg.holeId);
                    if (pHoleInfo != null)
                    {
                        pHoleInfo.SetPart(new CMountPartItemInfo(msg.mountEquip));
                    }
                }
                else
                {
                    CMountHoleInfo pHoleInfo = m_aMountInfo.Part.GetHole(msg.holeId);
                    if (pHoleInfo != null)
                    {
                        pHoleInfo.SetPart(null);
                    }
                }
                // The part red dot is checked again after the hole changes, so it compares the bag
                // against the newly equipped GS.
                CheckMountPartItem();
                if (EventPutOnOffMountEquip != null)
                {
                    EventPutOnOffMountEquip((E_MountEquptPutType)msg.putType, msg.holeId);
                }
            }
        }

        //洗练坐骑装备返回
        void OnReformMountEquipResult(SReformMountEquipResultMsg536 _GameData)
        {
            if (_GameData.result)
            {
                // Only the added properties of the item in the hole are updated from the reply.
                // The hole must already hold an item for PartItem to be read, and the event fires
                // only when the hole was found.
                CMountHoleInfo pHoleInfo = m_aMountInfo.Part.GetHole(_GameData.holeId);
                if (pHoleInfo != null)
                {
                    pHoleInfo.PartItem.UpAddPropsListData(_GameData.mountEquip);
                    if (EventReformMountEquipSuccess != null)
                    {
                        EventReformMountEquipSuccess(pHoleInfo);
                    }
                }

            }
        }

        //获得坐骑装备返回
        void OnAddMountEquipMsg(SAddMountEquipMsg537 _GameData)
        {
            // No mount data changes here. Listeners decide what to refresh.
            if (EventAddMountEquip != null)
            {
                EventAddMountEquip();
            }
        }


        //坐骑属性变化
        void OnRefreshMountProperty(SUpdateRolePropByTypeMsg540 _GameData)
        {
            // A null or empty property list changes nothing and fires no event.
            if (_GameData.props != null && _GameData.props.Count > 0)
            {
                // sysType 10 holds mount properties and 114 holds spirit properties. Values
                // overwrite earlier ones for each propId, and the maps only grow until Release.
                if (10 == _GameData.sysType)
                {
                    // Each propId is added or overwritten. For example, if the map holds {1: 50}
                    // and a message brings {1: 80, 2: 10}, the map becomes {1: 80, 2: 10}. A
                    // property missing from a later message keeps its old value.
                    for (int i = 0; i < _GameData.props.Count; i++)
                    {
                        if (!m_dicAddMountProerty.ContainsKey(_GameData.props[i].propId))
                        {
                            m_dicAddMountProerty.Add(_GameData.props[i].propId, _GameData.props[i].propVal);
                        }
                        else
                        {
                            m_dicAddMountProerty[_GameData.props[i].propId] = _GameData.props[i].propVal;
                        }
                    }
                }

                //坐骑魂珠属性变化
                else if (_GameData.sysType == 114)
                {
                    for (int i = 0; i < _GameData.props.Count; i++)
                    {
                        if (!m_dicAddMountSpiritProerty.ContainsKey(_GameData.props[i].propId))
                        {
                            m_dicAddMountSpiritProerty.Add(_GameData.props[i].propId, _GameData.props[i].propVal);
                        }
                        else
                        {
                            m_dicAddMountSpiritProerty[_GameData.props[i].propId] = _GameData.props[i].propVal;
                        }
                    }
                }

                //坐骑属性变化------
                if (m_dicAddMountProerty != null && m_dicAddMountProerty.Count > 0)
                {
                    // Both events depend on what the maps hold, not on the sysType of this
                    // message. A message with any other sysType still raises both events when both
                    // maps already hold values.
                    if (EventRefreshMountProperty != null)
                        EventRefreshMountProperty();
                }

                //坐骑魂珠属性变化
                if(m_dicAddMountSpiritProerty != null && m_dicAddMountSpiritProerty.Count > 0)
                {
                    // Raised on the same terms as the mount event, from the spirit map's contents.
                    if (EventRefreshMountSpiritProperty != null)
                        EventRefreshMountSpiritProperty();
                }
            }
        }

        #region 坐骑魂珠相关
        void HandleSPutOnOffSpiritStoneEquipResultMsg20113(SPutOnOffSpiritStoneEquipResultMsg20113 msg)
        {
            // A failed result leaves every spirit hole and the spirit-stone red dot unchanged.
            if (msg.result)
            {
                // putType 1 places the reply's item in the hole found by posId, and any other type
                // empties that hole. The spirit-stone red dot is then checked again and listeners
                // are told.
                if (msg.putType == 1)
                {
                    CMountSpiritStoneHoleInfo pHoleInfo = GetHole(msg.posId);
                    if (pHoleInfo != null)
                    {
                        pHoleInfo.SetPart(new CMountSpiritStonePartItemInfo(msg.spiritStoneEquip));
                    }
                }
                else
                {
                    CMountSpiritStoneHoleInfo pHoleInfo = GetHole(msg.posId);
                    if (pHoleInfo != null)
                    {
                        pHoleInfo.SetPart(null);
                    }
                }
                CheckMountSpiritStonePartItem();
                if (EventPutOnOffMountSpiritStoneEquip != null)
                {
                    EventPutOnOffMountSpiritStoneEquip((E_MountEquptPutType)msg.putType, msg.posId);
                }
            }
        }

        /// <summary>
        /// Spirit-stone holes in the order the last 20114 message listed them. Each such message
        /// replaces the list in full, and GetHole and GetHoleId search it from the start.
        /// </summary>
        List<CMountSpiritStoneHoleInfo> m_ltSpiritStoneHoles = new List<CMountSpiritStoneHoleInfo>();

        public List<CMountSpiritStoneHoleInfo> SpiritStoneHoles { get { return m_ltSpiritStoneHoles; } }

        void HandleSRepSpiritStoneInfoMsg20114(SRepSpiritStoneInfoMsg20114 msg)
        {
            // Spirit-stone holes are rebuilt in full from each info message. A hole with no
            // equipId is left empty.
            m_ltSpiritStoneHoles.Clear();
            for (int i = 0; i < msg.spiritStoneInfo.Count; i++)
            {
                CMountSpiritStoneHoleInfo hole = new CMountSpiritStoneHoleInfo(msg.spiritStoneInfo[i].posId);
                // isOpen is read as closed for 0 and open for any other value.
                hole.Open = (msg.spiritStoneInfo[i].isOpen == 0 ? false : true);
                if (msg.spiritStoneInfo[i].spiritStoneEquip != null &&
                    !string.IsNullOrEmpty(msg.spiritStoneInfo[i].spiritStoneEquip.equipId))
                {
                    hole.SetPart(new CMountSpiritStonePartItemInfo(msg.spiritStoneInfo[i].spiritStoneEquip));
                }
                m_ltSpiritStoneHoles.Add(hole);
            }
        }

        /// <summary>
        /// Returns the first hole with this id, or null. If a message listed the same posId twice,
        /// the later hole would never be returned.
        /// </summary>
        public CMountSpiritStoneHoleInfo GetHole(int nHoleId)
        {
            for (int i = 0; i < m_ltSpiritStoneHoles.Count; i++)
            {
                if (m_ltSpiritStoneHoles[i].HoleId == nHoleId)
                {
                    return m_ltSpiritStoneHoles[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Searches each hole's part for this uid. Holes with no part are skipped, so an empty hole
        /// never matches.
        /// </summary>
        public int GetHoleId(string strId)
        {
            for (int i = 0; i < m_ltSpiritStoneHoles.Count; i++)
            {
                if (m_ltSpiritStoneHoles[i].PartItem != null && m_ltSpiritStoneHoles[i].PartItem.strUid == strId)
                {
                    return m_ltSpiritStoneHoles[i].HoleId;
                }
            }
            // Returns 0 when no hole holds the item with this uid.
            return 0;
        }

        /// <summary>
        /// The refine reply goes to listeners unchanged. No spirit hole data is updated from it
        /// here.
        /// </summary>
        void HandleSRebuildSpiritStoneEquipResultMsg20116(SRebuildSpiritStoneEquipResultMsg20116 msg)
        {
            if (EventSpiritStoneJingLian != null)
                EventSpiritStoneJingLian(msg);
            if (EventRefreshSpiritStone != null)
            {
                EventRefreshSpiritStone();
            }
        }

        /// <summary>
        /// The compose reply likewise goes to listeners unchanged, followed by the general refresh
        /// event.
        /// </summary>
        void HandleSComposeSpiritStoneEquipResultMsg20118(SComposeSpiritStoneEquipResultMsg20118 msg)
        {
            if (EventSpiritStoneHeCheng != null)
                EventSpiritStoneHeCheng(msg);
            if (EventRefreshSpiritStone != null)
            {
                EventRefreshSpiritStone();
            }
        }

        void HandleBUpdateSpiritStonePosUnlockMsg20119(BUpdateSpiritStonePosUnlockMsg20119 msg)
        {
            // GetHole returns null for an unknown posId; then no hole is marked open.
            CMountSpiritStoneHoleInfo hole = GetHole(msg.posId);
            if (hole != null)
            {
                hole.Open = true;
            }
            // Both events fire even when the posId was not found.
            if (EventSpiritStonePosUnlock != null)
                EventSpiritStonePosUnlock();
            if (EventRefreshSpiritStone != null)
            {
                EventRefreshSpiritStone();
            }
        }
        #endregion

        //接收设置自己进入坐骑成功的协议
        void OnEnterMount(BUpdateMountStateMsg530 msg)
        {
            // The controller is cast with as, so a missing or non-player controller becomes null.
            // That case, and a message without mountState, is ignored.
            CPlayerController playerController = m_iMoudlePlay.World.GetController(msg.spriteId) as CPlayerController;
            if (playerController != null && msg.mountState != null)
            {
                // A positive mountId while the controller is loaded means mounting. Anything else,
                // including an unloaded controller, is handled as a dismount.
                if (msg.mountState.mountId > 0 && playerController.LoadStated)
                {
                    // These holders are reused on every message rather than newly allocated. The
                    // controller must read them during ApplyControl.
                    aRefDirverId.Assign(msg.mountState.dirverId);
                    aRefMountId.Assign(msg.mountState.mountId);
                    aRefPosId.Assign(msg.mountState.postionIndex);
                    // The three holders go in an object array in driver, mount, seat order.
                    playerController.ApplyControl(CControllerBase.E_ControlType.UseRide, new object[] { aRefDirverId, aRefMountId, aRefPosId });

                    //如果是自己上坐骑每次成功后,才能打开上坐骑传送门的购买窗
                    if (msg.spriteId == MoudlePlay.RoleInfo.RoleId)
                    {
                        // This event fires only when the message concerns the local role, and only
                        // on the mounting path.
                        if (EventSelfPutOnMountSuccess != null)
                            EventSelfPutOnMountSuccess();
                    }

                    //支持上别人的坐骑
                    if (msg.mountState.dirverId != MoudlePlay.RoleInfo.RoleId &&
                            msg.spriteId == MoudlePlay.RoleInfo.RoleId)
                    {//自己上别人的坐骑,把自己的挂机关闭
                        // A seat on another role's mount switches auto-fight off for the local
                        // player.
                        MoudlePlay.LogicAutoFight.FightAutoing = false;
                        return;
                    }
                }
                else
                {
                    // LeaveRide is applied with an empty argument array.
                    playerController.ApplyControl(CControllerBase.E_ControlType.LeaveRide, new object[0]);
                }
            }
        }

        /// <summary>
        /// Seats a player on the driver's mount sprite. It stops the local player's skill, gets or
        /// creates the sprite, places the sprite when it is new or driven, registers the passenger
        /// and switches the controller into ride mode with that sprite.
        /// </summary>
        public void EnterMount(CPlayerController aPlayerController, int nDirverId, int nMountId, int nPosId)
        {
            // A missing controller or a controller without a player is ignored.
            if (aPlayerController == null || aPlayerController.Player == null) return;

            // For the local player, a skill in use must first break off. If it cannot, mounting
            // stops here.
            if (aPlayerController.Player.BeSelf())
            {
                CSkillMechanism aSkillMechanism = aPlayerController.Player.MechSkill;
                if (aSkillMechanism.BeUsingSkill())
                {
                    if (false == aSkillMechanism.BreakUpSkill())
                    {
                        return;
                    }
                }

                // Once any skill in use has been broken off, StopSkill runs whether or not a skill
                // was in use.
                aSkillMechanism.StopSkill();
            }

            bool bNew = false;
            // Mount sprites are keyed by driver id, so every passenger of one driver shares a
            // single sprite.
            CMountSprite pHourse = GetHourse(nDirverId, nMountId, out bNew);
            if (pHourse != null)
            {
                // Only a new sprite, or the driver at seat 0, sets where the mount stands.
                // Passengers joining an existing mount leave its position unchanged.
                if (bNew || nPosId == 0)
                {
                    pHourse.SetPosAndAngle(aPlayerController.Player.Position, aPlayerController.Player.EularAngle);
                }
                // The passenger is added even when the sprite's position was left alone, so later
                // riders join at their seat index on the existing sprite.
                pHourse.AddPassenger(aPlayerController.Player.SpriteId, nPosId);
                aPlayerController.ApplyControl(CControllerBase.E_ControlType.UseRide, new object[] { pHourse });
            }
        }

        #region 继承CTimeListener，刷新坐骑

        /// <summary>
        /// Sprites move only while the local player exists. With no Self, each sprite's Update is
        /// skipped for that frame.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            //刷新坐骑移动
            if (m_iMoudlePlay.World.Self != null)
            {
                if (m_dicHourses.AllElement != null)
                {
                    for (int i = 0; i < m_dicHourses.AllElement.Count; i++)
                    {
                        m_dicHourses.AllElement[i].value.Update(fDeltaTime);
                    }
                }
            }
        }
        #endregion

        #region 继承实体Actor相机更新
        /// <summary>
        /// Sprites get LateUpdate only while Self exists, but the spirit red-dot timer below runs
        /// in every frame.
        /// </summary>
        public override void LateUpdate()
        {
            base.LateUpdate();

            if (m_iMoudlePlay.World.Self != null)
            {
                if (m_dicHourses.AllElement != null)
                {
                    for (int i = 0; i < m_dicHourses.AllElement.Count; i++)
                    {
                        m_dicHourses.AllElement[i].value.LateUpdate();
                    }
                }
            }
            if (m_bNeedSetSpiritMountRedPoint)
            {
                // The spirit red dot is only flagged by SetSpiritMountUpgrateRedPointState and
                // worked out here, at most once per CONST_REFRESH_SPIRIT_MOUNT_RED_POINT_TIME
                // ticks. A burst of bag events therefore costs one check. Math.Abs keeps the check
                // working if the tick counter wraps or goes back.
                if (Math.Abs(CTools.TickCount() - m_nLastRefreshSpiritMountRedPointTC) > CONST_REFRESH_SPIRIT_MOUNT_RED_POINT_TIME)
                {
                    m_bNeedSetSpiritMountRedPoint = false;
                    DoRealSetSpiritMountUpgrateRedPointState();
                    // The timestamp is taken after the check runs. The next check waits a full
                    // interval from here, not from when the flag was set.
                    m_nLastRefreshSpiritMountRedPointTC = CTools.TickCount();
                }
            }
        }
        #endregion
        #endregion

        #region 地图坐骑

        public void ClearHourse()
        {
            if (m_dicHourses.AllElement != null)
            {
                // This walks backwards because entries are removed while looping. The sprite the
                // player is on is kept.
                for (int i = m_dicHourses.AllElement.Count - 1; i >= 0; i--)
                {
                    if (!m_dicHourses.AllElement[i].value.SelfIn)
                    {
                        m_dicHourses.AllElement[i].value.Destroy();
                        // The key is taken from the same element that was just destroyed, before
                        // its entry is removed.
                        m_dicHourses.Remove(m_dicHourses.AllElement[i].key);
                    }
                }
            }
        }

        //切换地图
        public void AfterChangeMap()
        {
            if (m_dicHourses.AllElement != null && m_iMoudlePlay.World.Self != null)
            {
                Vector3 angle = new Vector3(0, m_iMoudlePlay.World.Self.EularAngle.y, 0);
                for (int i = 0; i < m_dicHourses.AllElement.Count; i++)
                {
                    if (m_dicHourses.AllElement[i].value.SelfIn)
                    {
                        return;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 获取坐骑等级
        /// </summary>
        /// <param name="nLevelId"></param>
        /// <returns></returns>
        public MountBaseLevelData  GetMountLevelInfoByLevelId(int nLevelId)
        {

            int id = nLevelId;
            // Level ids key MountBaseLevelData directly, with no offset, unlike the grade lookup
            // below.
            return AData<MountBaseLevelData>.Dict[id];
        }

        /// <summary>
        /// 获得坐骑阶
        /// </summary>
        /// <param name="nGrateId"></param>
        /// <returns></returns>
        public MountGrateData GetMountGrateInfoByGrateId(int nGrateId)
        {
            // Grade ids in this table are offset by 15020000 from the grade number.
            int id = 15020000 + nGrateId;
            // Example: grade 3 looks up row 15020003.
            return AData<MountGrateData>.Dict[id];
        }

        //判断有无解锁道具
        public bool HaveUnLockItem(int nMountId)
        {
            // An unknown mount id gives false. Otherwise the answer is whether the bag holds the
            // item_id named in that mount's row.
            MountBaseData aData;
            if (!AData<MountBaseData>.Dict.TryGetValue(nMountId, out aData))
            {
                return false;
            }

            return m_iMoudlePlay.ItemLogic != null && m_iMoudlePlay.ItemLogic.HaveItem(aData.item_id);
        }

        //判断坐骑是否正在使用
        public bool IsMountUse(int nMountId)
        {
            // Compares against nCurHorse, which changes only on a successful message 527.
            if (aMountInfo != null)
            {
                return aMountInfo.nCurHorse == nMountId;
            }
            else
            {
                return false;
            }
        }
        //判断 当前坐骑是否装备
        public bool IsEquip(CMountPartItemInfo aMountPathInfo)
        {
            //只有点击装备才会触发
            if (m_iMoudlePlay != null)
            {
                // True only when the hole named by para4 holds this exact item, matched by uid.
                // The lookup goes through m_iMoudlePlay.LogicMount.
                if (m_iMoudlePlay.LogicMount.aMountInfo != null)
                {
                    // The equipment hole is taken from the item's para4.
                    CMountHoleInfo curHole = m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(aMountPathInfo.aModelData.para4);
                    if (curHole != null && curHole.PartItem != null && curHole.PartItem.strUid == aMountPathInfo.strUid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //判断 是否装备了坐骑装备
        public bool IsEquiped(CMountPartItemInfo aMountPathInfo)
        {
            //只有点击装备才会触发
            if (m_iMoudlePlay != null)
            {
                // True when the item's hole holds any item, not necessarily this one.
                if (m_iMoudlePlay.LogicMount.aMountInfo != null)
                {
                    CMountHoleInfo curHole = m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(aMountPathInfo.aModelData.para4);
                    if (curHole != null && curHole.PartItem != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //跟据位置获取已经装备的装备
        public CMountPartItemInfo GetMountInfoEquip(CMountPartItemInfo aMountPathInfo)
        {
            if (m_iMoudlePlay != null)
            {
                // Returns whatever item sits in the hole named by the item's para4, so the UI can
                // compare it with the item passed in.
                if (m_iMoudlePlay.LogicMount.aMountInfo != null)
                {
                    CMountHoleInfo curHole = m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(aMountPathInfo.aModelData.para4);
                    if (curHole != null && curHole.PartItem != null)
                    {
                        return curHole.PartItem;
                    }
                }
            }
            return null;
        }


        #region 坐骑魂珠相关
        //判断 当前坐骑魂珠是否装备
        public bool IsEquip(CMountSpiritStonePartItemInfo aMountPathInfo)
        {
            //只有点击装备才会触发
            if (m_iMoudlePlay != null)
            {
                // The spirit stone's hole comes from parsing Data.hole as an integer. A
                // non-numeric value makes int.Parse throw.
                CMountSpiritStoneHoleInfo curHole = m_iMoudlePlay.LogicMount.GetHole(int.Parse(aMountPathInfo.Data.hole));
                // True only when the spirit hole parsed from Data.hole holds this exact item,
                // matched by uid.
                if (curHole != null && curHole.PartItem != null && curHole.PartItem.strUid == aMountPathInfo.strUid)
                {
                    return true;
                }
            }
            return false;
        }

        //判断 是否装备了坐骑魂珠
        public bool IsEquiped(CMountSpiritStonePartItemInfo aMountPathInfo)
        {
            //只有点击装备才会触发
            if (m_iMoudlePlay != null)
            {
                // True when that spirit hole holds any item.
                CMountSpiritStoneHoleInfo curHole = m_iMoudlePlay.LogicMount.GetHole(int.Parse(aMountPathInfo.Data.hole));
                if (curHole != null && curHole.PartItem != null)
                {
                    return true;
                }
            }
            return false;
        }

        //跟据位置获取已经装备的魂珠
        public CMountSpiritStonePartItemInfo GetMountSpiritStoneInfoEquip(CMountSpiritStonePartItemInfo aMountPathInfo)
        {
            if (m_iMoudlePlay != null)
            {
                // Returns the item currently in the spirit hole parsed from Data.hole, or null
                // when the hole is empty or unknown.
                CMountSpiritStoneHoleInfo curHole = m_iMoudlePlay.LogicMount.GetHole(int.Parse(aMountPathInfo.Data.hole));
                if (curHole != null && curHole.PartItem != null)
                {
                    return curHole.PartItem;
                }
            }
            return null;
        }


        #endregion 

        #region 连接
        public void AfterReConnect()
        {
            // After a reconnect every mount sprite, including the player's own, is destroyed and
            // the map is emptied.
            if (m_dicHourses.AllElement != null)
            {
                for (int i = 0; i < m_dicHourses.AllElement.Count; i++)
                {
                    m_dicHourses.AllElement[i].value.Destroy();
                }
            }
            // Clear runs after every sprite has been destroyed, so no destroyed sprite is left in
            // the map.
            m_dicHourses.Clear();
        }

        public override void ReconnectSuccess()
        {
            // The base reconnect handling runs first, then the sprites are dropped.
            base.ReconnectSuccess();
            AfterReConnect();
        }
        #endregion

        #region 数据接口
        public CPropertyAccumulate GetProertyAccumulate()
        {
            // Returns null when the module or role info is missing. Otherwise it returns the
            // role's accumulated values for type 10.
            if (m_iMoudlePlay != null && m_iMoudlePlay.RoleInfo != null)
                return m_iMoudlePlay.RoleInfo.GetPropAccumulateByType(10);
            return null;
        }

        /// <summary>
        /// 坐骑装备总重量
        /// </summary>
        /// <returns></returns>
        public int GetAllMountEquipWeight()
        {
            // Returns 0 when there is no info or part. Otherwise it returns the part's own total.
            if (m_aMountInfo != null && m_aMountInfo.Part != null)
            {
                return m_aMountInfo.Part.GetAllMountEquipWeight();
            }
            return 0;
        }


        /// <summary>
        /// 获取坐骑阶数数据
        /// </summary>
        /// <returns></returns>
        public MountGrateData GetMountGrateData()
        {
            if (m_aMountInfo != null)
            {
                // nGrade is used directly as the key of the grade table here.
                return AData<MountGrateData>.Dict[m_aMountInfo.nGrade];
            }

            return null;
        }

        /// <summary>
        /// 获取坐骑魂珠阶数数据
        /// </summary>
        /// <returns></returns>
        public MountBaseSpiritGradeData GetMountSpiritGradeData()
        {
            if (m_aMountInfo != null)
            {
                // MountSpiritGradeId is used directly as the key of the spirit grade table.
                return AData<MountBaseSpiritGradeData>.Dict[m_aMountInfo.MountSpiritGradeId];
            }

            return null;
        }

        #endregion

        #region 界面接口
        /// <summary>
        /// Plain storage for the currently chosen hole ids, set and read by callers.
        /// </summary>
        public int nCurHoleId { get; set; }
        public int nCurSpiritStoneHoleId { get; set; }
        /// <summary>
        /// 判断坐骑功能是否开启
        /// </summary>
        /// <returns></returns>
        public bool bIsOpenMount()
        {
            // Every CheckUiOpenState call in this class passes -1 for both extra arguments.
            if (m_iMoudlePlay.CheckUiOpenState(E_UIForType.Ui_Mount, -1, -1))
            {
                return true;
            }
            return false;
        }
  
        public int GradeLevel
        {
            get
            {
                if (aMountInfo != null)
                {

                    // -1 means there is no grade data. OnUpgrateMountLevelResult clears
                    // TempMountGrateData on a grade-up, so this reads -1 until something fills it
                    // again.
                    if (aMountInfo.TempMountGrateData != null)
                    {
                        return aMountInfo.TempMountGrateData.nGradeLevel;
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// 判断坐骑是否存在，是否满足升阶条件
        /// </summary>
        /// <param name="nMountId"></param>
        public void ExistMountById(int nMountId)
        {
            // Marks every locked entry with this id as unlockable. The new-mount dot is refreshed
            // only if at least one entry changed, open mounts are left alone, and a null mount
            // list does nothing.
            bool bIsUpGrate = false;
            if (aMountInfo.Mounts != null)
            {
                for(int i = 0; i < aMountInfo.Mounts.Count; ++i)
                {
                    if (aMountInfo.Mounts[i].MountId == nMountId)
                    {
                        if (!aMountInfo.Mounts[i].Open)
                        {
                            bIsUpGrate = true;
                            aMountInfo.Mounts[i].bCanUnLock = true;
                        }
                    }
                }
            }

            if (bIsUpGrate)
            {
                ChangeNewMountsRedPointState();
            }
        }

        /// <summary>
        /// 设置坐骑升阶红点
        /// </summary>
        public void SetMountUpgrateRedPointState(CItemBaseInfo aItem, bool bIsDrop, int count, CLogicItem.EEquipAddType eAddType)
        {
            // Bag-change overload. It refreshes the upgrade dot and then the combine dot, and
            // ignores the item arguments.
            SetMountUpgrateRedPointState();
            SetMountCombineRedPointState();   
        }

        /// <summary>
        /// 设置坐骑装备合成红点
        /// </summary>
        public void SetMountCombineRedPointState()
        {
            if (MoudlePlay.CheckUiOpenState(E_UIForType.Ui_MountStrength, -1, -1)==false)
            {
                return;
            }
            // The combine dot follows Part.CheckMountCanCombine, and only once the strength UI is
            // open.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_Combine, aMountInfo.Part.CheckMountCanCombine());
        }

        /// <summary>
        /// Single-item overload. It refreshes the upgrade dot and the new-mount dot.
        /// </summary>
        public void SetMountUpgrateRedPointState(CNormalItemInfo itemItem)
        {
            SetMountUpgrateRedPointState();
            ChangeNewMountsRedPointState();
        }


        //设置坐骑升阶红点
        public void SetMountUpgrateRedPointState()
        {
            // While the strengthen UI is locked, every dot is left as it was.
            if (MoudlePlay.CheckUiOpenState(E_UIForType.Ui_MountStrength, -1, -1) == false)
            {
                return;
            }
            // Only the button matching the current upgrade type is lit. All three mount upgrade
            // dots are cleared only when no upgrade is possible.
            if (CheckMountUpgrate())
            {
                // When an upgrade is possible, no dot is switched off. Mounts_Intensify is only
                // ever switched off in this method.
                if (m_aMountInfo.curType == EMountUpgrateType.Orders)
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_Advance, true);
                }
                else if (m_aMountInfo.curType == EMountUpgrateType.RisingStar)
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_IntensifyBtn, true);
                }
            }
            else
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_Advance, false);
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_IntensifyBtn, false);
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_Intensify, false);
            }
        }

        /// <summary>
        /// 判断坐骑装备背包是否有好的装备
        /// </summary>
        public bool CheckMountPartItem()
        {
            // This returns true at the first open hole where a bag item allowed at the role's
            // level beats the equipped GS. An empty hole counts as GS 0. When the UI is locked,
            // the red dot is left as it was.
            if (m_iMoudlePlay.CheckUiOpenState(E_UIForType.Ui_MountRefit, -1, -1) == false)
            {
                return false;
            }
            // Holes are checked in list order. Closed holes and holes with no candidate items in
            // the bag are skipped.
            List<CMountHoleInfo> m_ltMountHoles = aMountInfo.Part.ltHoles;
            for (int i = 0; i < m_ltMountHoles.Count; i++)
            {
                if (m_ltMountHoles[i].Open)
                {
                    List<CItemBaseInfo> m_ltMountPartMaterial = m_iMoudlePlay.ItemLogic.MountPartList(m_ltMountHoles[i].HoleId);
                    if (m_ltMountPartMaterial != null && m_ltMountPartMaterial.Count > 0)
                    {
                        if (m_ltMountHoles[i].PartItem == null)
                        {
                            // An empty hole compares against GS 0, so any part the role's level
                            // allows with a positive GS lights the dot.
                            if (ComprareMountGs(0, m_ltMountPartMaterial))
                            {
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_NewPart, true);
                                return true;
                            }
                        }
                        else
                        {
                            CMountPartItemInfo pMountPart = m_ltMountHoles[i].PartItem;
                            if (ComprareMountGs(pMountPart.GS, m_ltMountPartMaterial))
                            {
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_NewPart, true);
                                return true;
                            }
                        }
                    }

                }
            }

            // Reached only when no open hole had a better candidate. The dot is then switched off.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_NewPart, false);
            return false;
        }


        /// <summary>
        /// 判断坐骑魂珠背包是否有好的装备
        /// </summary>
        public bool CheckMountSpiritStonePartItem()
        {
            if (m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_MountSpiritStone, -1, -1) == false)
            {
                return false;
            }
            // The same scan as CheckMountPartItem, over the spirit-stone holes, using the
            // spirit-stone bag list and the Mounts_NewSpiritStone dot.
            List<CMountSpiritStoneHoleInfo> m_ltMountHoles = m_ltSpiritStoneHoles;
            for (int i = 0; i < m_ltMountHoles.Count; i++)
            {
                if (m_ltMountHoles[i].Open)
                {
                    List<CItemBaseInfo> m_ltMountPartMaterial = m_iMoudlePlay.ItemLogic.MountSpiritStonePartList(m_ltMountHoles[i].HoleId);
                    if (m_ltMountPartMaterial != null && m_ltMountPartMaterial.Count > 0)
                    {
                        if (m_ltMountHoles[i].PartItem == null)
                        {
                            if (ComprareSpiritStoneGs(0, m_ltMountPartMaterial))
                            {
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_NewSpiritStone, true);
                                return true;
                            }
                        }
                        else
                        {
                            CMountSpiritStonePartItemInfo pMountPart = m_ltMountHoles[i].PartItem;
                            if (ComprareSpiritStoneGs(pMountPart.GS, m_ltMountPartMaterial))
                            {
                                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_NewSpiritStone, true);
                                return true;
                            }
                        }
                    }

                }
            }

            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_NewSpiritStone, false);
            return false;
        }


        /// <summary>
        /// This is true if any listed item is a mount part the role's level allows and its GS is
        /// strictly higher than nGs. An equal GS does not count.
        /// </summary>
        public bool ComprareMountGs(int nGs, List<CItemBaseInfo> m_ltMountPartMaterial)
        {
            if (m_ltMountPartMaterial != null)
            {
                for (int i = 0; i < m_ltMountPartMaterial.Count; i++)
                {
                    // The as cast skips items that are not mount parts, and ComparisonLevel on
                    // level_limited decides whether the role may use the item. Example: equipped
                    // GS 300 with allowed bag parts at 300 and 280 gives false, while one at 301
                    // gives true.
                    CMountPartItemInfo pMountPart = m_ltMountPartMaterial[i] as CMountPartItemInfo;
                    if (pMountPart != null && m_iMoudlePlay.RoleInfo.ComparisonLevel(pMountPart.aModelData.level_limited))
                    {
                        if (pMountPart.GS > nGs)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The same rule as ComprareMountGs, applied to spirit-stone parts.
        /// </summary>
        public bool ComprareSpiritStoneGs(int nGs, List<CItemBaseInfo> m_ltMountPartMaterial)
        {
            if (m_ltMountPartMaterial != null)
            {
                for (int i = 0; i < m_ltMountPartMaterial.Count; i++)
                {
                    CMountSpiritStonePartItemInfo pMountPart = m_ltMountPartMaterial[i] as CMountSpiritStonePartItemInfo;
                    if (pMountPart != null && m_iMoudlePlay.RoleInfo.ComparisonLevel(pMountPart.aModelData.level_limited))
                    {
                        if (pMountPart.GS > nGs)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 判断坐骑挂载负重红点
        /// </summary>
        /// <returns></returns>
        bool CheckMountWeight()
        {
            if (m_iMoudlePlay.World.Self != null)
            {

                // The weight check compares the total equipped weight against the player's
                // E_MountWeight property.
                int nCurWeight = (int)m_iMoudlePlay.World.Self.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_MountWeight];
                // True only while the equipped weight is strictly below the property value, which
                // is cast to int first. Example: weight 40 against a property of 40 gives false.
                return GetAllMountEquipWeight() < nCurWeight;
            }
            return false;
        }

        /// <summary>
        /// Sets the new-mount dot from the unlock flags. While the mount UI is locked, it returns
        /// without touching the dot.
        /// </summary>
        public void ChangeNewMountsRedPointState()
        {
            if (m_iMoudlePlay.CheckUiOpenState(E_UIForType.Ui_Mount, -1, -1) == false)
            {
                return;
            }
            if (aMountInfo.Mounts != null)
            {
                // The count is read once before the loop. The first locked mount marked unlockable
                // lights the dot and ends the method.
                int nCount = aMountInfo.Mounts.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    // The new-mount dot is on while any locked mount is marked as unlockable. The
                    // dot is left unchanged when the mount list is null.
                    if (!aMountInfo.Mounts[i].Open && aMountInfo.Mounts[i].bCanUnLock)
                    {
                        m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_NewMounts, true);
                        return;
                    }
                }
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mounts_NewMounts, false);

            }
        }
        /// <summary>
        /// 判断能否升魂珠阶
        /// </summary>
        public bool CheckMountSpiritUpgrate()
        {
            // Both flags start true, so an upgrade type other than Orders or RisingStar reports an
            // upgrade as possible.
            if (IsFullLevel(true))
            {
                return false;
            }
            bool bStar = true;
            bool bGrade = true;

            EMountSpiritUpgrateType upgradeType = aMountInfo.curUpSpiritType;
            switch (upgradeType)
            {
                case EMountSpiritUpgrateType.Orders://阶
                    {
                        int MountGrade = this.MoudlePlay.LogicMount.aMountInfo.nGrade;
                        // CacheMountSpiritGradeData must be set at this point. Its need_grade is
                        // compared with the mount's own grade, not the spirit grade.
                        int mountData = this.MoudlePlay.LogicMount.aMountInfo.CacheMountSpiritGradeData.need_grade;

                        // A spirit grade upgrade also needs the mount's own grade to reach
                        // need_grade. Falling short clears bStar, which blocks the result just as
                        // bGrade would.
                        if (MountGrade < mountData)
                        {
                            bStar = false;
                        }
                        else
                        {
                            MountBaseSpiritGradeData aGrade;
                            // The next spirit grade row, MountSpiritGradeId + 1, supplies the
                            // material cost.
                            if (AData<MountBaseSpiritGradeData>.Dict.TryGetValue(aMountInfo.MountSpiritGradeId + 1, out aGrade))
                            {
                                // The cost loop stops at the first item the bag holds fewer of
                                // than needed, and null entries are skipped. An empty cost array
                                // leaves bGrade true.
                                if (aGrade != null && aGrade.gradeup_cost != null && aGrade.gradeup_cost.Length != 0)
                                {
                                    for (int i = 0; i < aGrade.gradeup_cost.Length; ++i)
                                    {
                                        if (aGrade.gradeup_cost[i] != null)
                                        {
                                            int nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aGrade.gradeup_cost[i].nItemId);
                                            if (nCount < aGrade.gradeup_cost[i].nCount)
                                            {
                                                bGrade = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (aGrade == null)
                                    {
                                        bGrade = false;
                                    }
                                    else if (aGrade.gradeup_cost == null)
                                    {
                                        bGrade = false;
                                    }
                                }
                            }
                            else
                            {
                                bGrade = false;
                            }

                        }
                    }
                    break;
                case EMountSpiritUpgrateType.RisingStar://升星
                    {
                        MountBaseSpiritLevelData aLevelData = null;
                        // A missing spirit star row ends the check with false at once.
                        if (AData<MountBaseSpiritLevelData>.Dict.TryGetValue(aMountInfo.MountSpiritStatrID, out aLevelData) == false)
                        {
                            return false;
                        }
                        if (aLevelData.arrLevelMoneyCost != null)
                        {
                            for (int i = 0; i < aLevelData.arrLevelMoneyCost.Length; ++i)// 判断银两，是否足够
                            {
                                //得到所消耗的银两跟银两圈
                                int nItemId = aLevelData.arrLevelMoneyCost[i].nItemId;
                                int nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId);
                                // Currency entries compare the bag count against nMoneyNum, while
                                // the material entries below compare against nCount.
                                if (nCount < aLevelData.arrLevelMoneyCost[i].nMoneyNum)
                                {
                                    bStar = false;
                                    break;
                                }
                            }
                        }


                        if (aLevelData.arrLevelup_cost != null && aLevelData.arrLevelup_cost.Length != 0)
                        {
                            for (int i = 0; i < aLevelData.arrLevelup_cost.Length; ++i)
                            {
                                if (aLevelData.arrLevelup_cost[i] != null)
                                {
                                    int nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aLevelData.arrLevelup_cost[i].nItemId);
                                    if (nCount < aLevelData.arrLevelup_cost[i].nCount)
                                    {
                                        bStar = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            return bGrade && bStar;
        }


        /// <summary>
        /// 判断能否升阶
        /// </summary>
        public bool CheckMountUpgrate()
        {
            // At full level there is nothing to upgrade, so the red dot stays off.
            if (IsFullLevel())
            {
                return false;
            }
            bool bStar = true;
            bool bGrade = true;

            // curType picks the branch. Any other value leaves both flags true, so the method
            // returns true.
            EMountUpgrateType upgradeType = aMountInfo.curType;
            switch (upgradeType)
            {
                case EMountUpgrateType.Orders://阶
                    {
                        MountGrateData aGrade;
                        // A grade upgrade is priced from the next grade row, nGrade + 1. If that
                        // row is missing, the upgrade is not possible.
                        if (AData<MountGrateData>.Dict.TryGetValue(aMountInfo.nGrade + 1, out aGrade))
                        {
                            if (aGrade != null && aGrade.gradeup_cost != null && aGrade.gradeup_cost.Length != 0)
                            {
                                for (int i = 0; i < aGrade.gradeup_cost.Length; ++i)
                                {
                                    if (aGrade.gradeup_cost[i] != null)
                                    {
                                        // The first shortfall stops the loop. Example: with costs
                                        // of 5 of item A and 2 of item B, and 3 of A in the bag, B
                                        // is never checked and bGrade is false.
                                        int nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aGrade.gradeup_cost[i].nItemId);
                                        if (nCount < aGrade.gradeup_cost[i].nCount)
                                        {
                                            bGrade = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A next grade with an empty cost array leaves bGrade true,
                                // meaning the upgrade is free.
                                if (aGrade == null)
                                {
                                    bGrade = false;
                                }
                                else if (aGrade.gradeup_cost == null)
                                {
                                    bGrade = false;
                                }
                            }
                        }
                        else
                        {
                            bGrade = false;
                        }
                    }
                    break;
                case EMountUpgrateType.RisingStar://升星
                    {
                        MountBaseLevelData aLevelData = null;
                        // A star upgrade checks the currency cost and the material cost of the
                        // current star row. Failing either one blocks the upgrade.
                        if (AData<MountBaseLevelData>.Dict.TryGetValue(aMountInfo.nStrengthenLevel, out aLevelData) == false)
                        {
                            return false;
                        }
                        if (aLevelData.arrLevelMoneyCost != null)
                        {
                            for (int i = 0; i < aLevelData.arrLevelMoneyCost.Length; ++i)// 判断银两，是否足够
                            {
                                //得到所消耗的银两跟银两圈
                                int nItemId = aLevelData.arrLevelMoneyCost[i].nItemId;
                                int nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId);
                                // Example: nMoneyNum 1000 with 999 in the bag sets bStar false.
                                // The material loop below still runs, but it can only set bStar
                                // false again.
                                if (nCount < aLevelData.arrLevelMoneyCost[i].nMoneyNum)
                                {
                                    bStar = false;
                                    break;
                                }
                            }
                        }


                        if (aLevelData.arrLevelup_cost != null && aLevelData.arrLevelup_cost.Length != 0)
                        {
                            for (int i = 0; i < aLevelData.arrLevelup_cost.Length; ++i)
                            {
                                if (aLevelData.arrLevelup_cost[i] != null)
                                {
                                    int nCount = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aLevelData.arrLevelup_cost[i].nItemId);
                                    if (nCount < aLevelData.arrLevelup_cost[i].nCount)
                                    {
                                        bStar = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            return bGrade && bStar;
        }

        /// <summary>
        /// 是否满级
        /// </summary>
        /// <returns></returns>
        public bool IsFullLevel(bool bIsMountSpirit = false)
        {
            // Full level means the next row's need_exp is negative. When the next row is missing,
            // this returns false.
            if (m_aMountInfo != null)
            {
                if (bIsMountSpirit == false)
                {
                    // The mount check needs a non-null current row, while the spirit check below
                    // looks only at the next row.
                    MountBaseLevelData aCurLevel = AData<MountBaseLevelData>.Dict[m_aMountInfo.nStrengthenLevel];
                    MountBaseLevelData aNextLevel = AData<MountBaseLevelData>.Dict[m_aMountInfo.nStrengthenLevel + 1];
                    if (aCurLevel != null)
                    {
                        if (aNextLevel != null)
                        {
                            // Example: at star 59, a row 60 with need_exp -1 makes this return
                            // true. A need_exp of 0 does not.
                            if (aNextLevel.need_exp < 0)//经验小于0
                                return true;
                        }
                    }
                }
                else//魂珠
                {
                    MountBaseSpiritLevelData aCurLevel = AData<MountBaseSpiritLevelData>.Dict[m_aMountInfo.MountSpiritStatrID];
                    MountBaseSpiritLevelData aNextLevel = AData<MountBaseSpiritLevelData>.Dict[m_aMountInfo.MountSpiritStatrID + 1];


                    if (aNextLevel != null)
                    {
                        if (aNextLevel.need_exp < 0)//经验小于0
                            return true;
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// 获取当前材料缺少的时候需要花费的银两 哪一种银两花费的最少
        /// (魂珠精炼界面用)
        /// </summary>
        /// <param name="nLevel"></param>
        /// <returns></returns>
        public void GetCostMoneyValue_Spirit(int nLevel, out E_CoinType coinType, out int value, out bool enough)
        {
            // The defaults are gold, 0 and enough. An unknown level returns them unchanged.
            coinType = E_CoinType.Gold;
            value = 0;
            enough = true;

            // The looked-up row is stored in a field rather than a local. It stays set after the
            // call, and a failed lookup leaves it null.
            AData<MountBaseSpiritLevelData>.Dict.TryGetValue(nLevel, out m_aMountSprirtLevelData);
            if (m_aMountSprirtLevelData == null)
            {
                return;
            }

            float nTotalGold = 0;
            if (m_aMountSprirtLevelData.arrLevelMoneyCost != null)
            {
                for(int i = 0; i< m_aMountSprirtLevelData.arrLevelMoneyCost.Length; ++i)
                {
                    int type = m_aMountSprirtLevelData.arrLevelMoneyCost[i].nItemId;
                    int nRealCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(type);
                    // Only shortfalls count. A currency held in full adds nothing to the total.
                    if (nRealCount < m_aMountSprirtLevelData.arrLevelMoneyCost[i].nMoneyNum)
                    {
                        // The three item ids are the currency kinds, each turned into gold. The
                        // first is divided by goldtosilver_ratio and the third is multiplied by
                        // guyutogold_ratio. For example, lacking 250 of the first with a ratio of
                        // 100 adds 2.5 gold.
                        if (type == 50000001)
                        {
                            nTotalGold += (float)(m_aMountSprirtLevelData.arrLevelMoneyCost[i].nMoneyNum - nRealCount)
                            / GameConfigData.Get().goldtosilver_ratio;
                        }
                        if (type == 50000002)
                        {
                            // The second currency id is counted one to one as gold.
                            nTotalGold += (m_aMountSprirtLevelData.arrLevelMoneyCost[i].nMoneyNum - nRealCount);
                        }
                        if (type == 50000003)
                        {
                            nTotalGold += (m_aMountSprirtLevelData.arrLevelMoneyCost[i].nMoneyNum - nRealCount)
                            * GameConfigData.Get().guyutogold_ratio;
                        }
                    }               
                }
            }
           
            // This rounds the fractional gold up once for the whole sum, not per currency. So 2.5
            // plus 1.2 gives 4, not 5.
            value = (int)Math.Ceiling(nTotalGold);

            // Shop prices and the jade fallback apply only when the row lists shop ids. Otherwise
            // value stays the rounded currency gold, coinType stays Gold and enough stays true,
            // whatever the role holds.
            if (m_aMountSprirtLevelData.arrCostShopId != null && m_aMountSprirtLevelData.arrCostShopId.Length != 0)
            {
                MallData mallData = null;
                for (int i = 0; i < m_aMountSprirtLevelData.arrCostShopId.Length; ++i)
                {
                    mallData = AData<MallData>.Dict[m_aMountSprirtLevelData.arrCostShopId[i]];
                    if (mallData != null)
                    {
                        // arrLevelup_cost is read with the same index as arrCostShopId, so the two
                        // arrays must line up entry for entry and be the same length. Each shop
                        // entry prices the material at that same index.
                        int nCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_aMountSprirtLevelData.arrLevelup_cost[i].nItemId);
                        int nCostCount = m_aMountSprirtLevelData.arrLevelup_cost[i].nCount;
                        if (nCount < nCostCount)
                        {
                            // Shop prices are added after the currency sum was rounded. Example:
                            // 3.7 gold rounds to 4, then 2 missing items at price_gold 10 bring
                            // value to 24.
                            value = value + mallData.price_gold * (nCostCount - nCount);
                        }
                    }
                }


                // Gold is tried first, with bound and unbound gold added together. When that is
                // not enough, the whole cost is restated in jade by dividing by guyutogold_ratio
                // and rounding up. For example, 350 gold at a ratio of 100 becomes 4 jade, and
                // enough is false only if jade also falls short.
                if (value > MoudlePlay.RoleInfo.Gold + MoudlePlay.RoleInfo.NoBindGold)
                {
                    coinType = E_CoinType.Jade;
                    // Dividing by a float keeps the fraction before rounding up. Integer division
                    // would lose it.
                    value = (int)Mathf.Ceil(value / (float)GameConfigData.Get().guyutogold_ratio);
                    if (value > MoudlePlay.RoleInfo.Jade)
                    {
                        enough = false;
                    }

                }
            }
        }
        /// <summary>
        /// Holds the last row looked up by GetCostMoneyValue_Spirit.
        /// </summary>
        private MountBaseSpiritLevelData m_aMountSprirtLevelData = null;

        /// <summary>
        /// 获取当前材料缺少的时候需要花费的银两 哪一种银两花费的最少
        /// (魂珠精炼界面用)
        /// </summary>
        /// <param name="nLevel"></param>
        /// <returns></returns>
        public void GetCostMoneyValue_orders_Spirit(int nLevel, out E_CoinType coinType, out int value, out bool enough)
        {
            // Unlike the level version, currency and shop prices are summed in one float and
            // rounded once. The jade step runs whenever the grade row and its cost array exist.
            coinType = E_CoinType.Gold;
            value = 0;
            enough = true;
            float nTotalGold = 0;
            
            MountBaseSpiritGradeData aMountGrade = AData<MountBaseSpiritGradeData>.Dict[nLevel];


            if (aMountGrade != null && aMountGrade.gradeup_cost != null)
            {
                MallData mallData = null;
                for (int i = 0; i < aMountGrade.gradeup_cost.Length; ++i)
                {
                    if (aMountGrade.gradeup_cost[i].nItemId == 50000001
                        || aMountGrade.gradeup_cost[i].nItemId == 50000002
                        || aMountGrade.gradeup_cost[i].nItemId == 50000003)
                    {
                        // Counts and role values here come from CGameMaster.Instance.MoudlePlay,
                        // not from this object's module.
                        int nCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aMountGrade.gradeup_cost[i].nItemId);
                        int nCostCount = aMountGrade.gradeup_cost[i].nCount;
                        int dInfactCost = nCostCount - nCount;
                        if (dInfactCost > 0)
                        {
                            if (aMountGrade.gradeup_cost[i].nItemId == 50000001)
                            {
                                nTotalGold += (float)dInfactCost / (float)GameConfigData.Get().goldtosilver_ratio; ;
                            }
                            if (aMountGrade.gradeup_cost[i].nItemId == 50000002)
                            {
                                nTotalGold += dInfactCost;
                            }
                            if (aMountGrade.gradeup_cost[i].nItemId == 50000003)
                            {
                                // Example: 3 missing of the third currency id at guyutogold_ratio
                                // 100 add 300 gold.
                                nTotalGold += dInfactCost * GameConfigData.Get().guyutogold_ratio;
                            }
                        }
                    }
                    else
                    {
                        // Every non-currency material in the grade cost is priced from the single
                        // shop_id on the grade row. This differs from the level cost, which has
                        // one shop id per material.
                        mallData = AData<MallData>.Dict[aMountGrade.shop_id];
                        if (mallData != null)
                        {
                            int nCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aMountGrade.gradeup_cost[i].nItemId);
                            int nCostCount = aMountGrade.gradeup_cost[i].nCount;
                            if (nCount < nCostCount)
                            {
                                nTotalGold += mallData.price_gold * (nCostCount - nCount);
                            }
                        }
                    }
                }
                // Example: 2.5 gold from the first currency plus 20 from shop prices gives 22.5,
                // which rounds up to 23.
                value = (int)Math.Ceiling(nTotalGold);

                // The grade cost uses the same gold-first, then jade, rule as the level cost.
                if (value > CGameMaster.Instance.MoudlePlay.RoleInfo.Gold + CGameMaster.Instance.MoudlePlay.RoleInfo.NoBindGold)
                {
                    coinType = E_CoinType.Jade;
                    value = (int)Mathf.Ceil(value / (float)GameConfigData.Get().guyutogold_ratio);
                    if (value > CGameMaster.Instance.MoudlePlay.RoleInfo.Jade)
                    {
                        enough = false;
                    }
                }
            }
        }
        /// <summary>
        /// 设置坐骑魂珠升阶红点
        /// </summary>
        public void SetSpiritMountUpgrateRedPointState()
        {
            //只是一个红点，处理逻辑可以延迟，减少帧率波动
            m_bNeedSetSpiritMountRedPoint = true;
        }

        /// <summary>
        /// Bag-event overload that only sets the deferred flag. The item arguments are ignored.
        /// </summary>
        public void SetSpiritMountUpgrateRedPointState(CItemBaseInfo aItem, bool bIsDrop, int count, CLogicItem.EEquipAddType eAddType)
        {
            SetSpiritMountUpgrateRedPointState();
        }

        /// <summary>
        /// Single-item overload that only sets the deferred flag.
        /// </summary>
        public void SetSpiritMountUpgrateRedPointState(CNormalItemInfo itemItem)
        {
            SetSpiritMountUpgrateRedPointState();
        }

        /// <summary>
        /// Holds the last row looked up by GetCostMoneyValue.
        /// </summary>
        private MountBaseLevelData m_aMountLevelData = null;

        /// <summary>
        /// 设置坐骑魂珠升阶红点
        /// </summary>
        private bool m_bNeedSetSpiritMountRedPoint = false;
        /// <summary>
        /// Runs from LateUpdate when the deferred flag is set. It follows the same on and off rule
        /// as the mount upgrade dot, using the two spirit dots.
        /// </summary>
        private void DoRealSetSpiritMountUpgrateRedPointState()
        {
            // The spirit red dot is left untouched while the spirit UI is locked.
            if (MoudlePlay.CheckUiOpenState(E_UIForType.UI_MountSpirit, -1, -1) == false)
            {
                return;
            }

            if (CheckMountSpiritUpgrate())
            {
                if (m_aMountInfo.curUpSpiritType == EMountSpiritUpgrateType.Orders)
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SpiritMounts_Advance, true);
                }
                else if (m_aMountInfo.curUpSpiritType == EMountSpiritUpgrateType.RisingStar)
                {
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SpiritMounts_IntensifyBtn, true);
                }
            }
            else
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SpiritMounts_Advance, false);
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SpiritMounts_IntensifyBtn, false);
            }
        }

        /// <summary>
        /// 获取当前材料缺少的时候需要花费的银两 哪一种银两花费的最少
        /// (坐骑界面用)
        /// </summary>
        /// <param name="nLevel"></param>
        /// <returns></returns>
        public void GetCostMoneyValue(int nLevel, out E_CoinType coinType, out int value, out bool enough)
        {
            // The defaults are gold, 0 and enough. An unknown level returns them unchanged.
            coinType = E_CoinType.Gold;
            value = 0;
            enough = true;

            // This is the same costing as GetCostMoneyValue_Spirit, but it reads
            // MountBaseLevelData and stores the row in m_aMountLevelData.
            AData<MountBaseLevelData>.Dict.TryGetValue(nLevel, out m_aMountLevelData);
            if (m_aMountLevelData == null)
            {
                return;
            }

            float nTotalGold = 0;
            if (m_aMountLevelData.arrLevelMoneyCost != null)
            {
                for (int i = 0; i < m_aMountLevelData.arrLevelMoneyCost.Length; ++i)
                {
                    int type = m_aMountLevelData.arrLevelMoneyCost[i].nItemId;
                    int nRealCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(type);
                    if (nRealCount < m_aMountLevelData.arrLevelMoneyCost[i].nMoneyNum)
                    {
                        if (type == 50000001)
                        {
                            nTotalGold += (float)(m_aMountLevelData.arrLevelMoneyCost[i].nMoneyNum - nRealCount)
                            / GameConfigData.Get().goldtosilver_ratio;
                        }
                        if (type == 50000002)
                        {
                            nTotalGold += (m_aMountLevelData.arrLevelMoneyCost[i].nMoneyNum - nRealCount);
                        }
                        if (type == 50000003)
                        {
                            nTotalGold += (m_aMountLevelData.arrLevelMoneyCost[i].nMoneyNum - nRealCount)
                            * GameConfigData.Get().guyutogold_ratio;
                        }
                    }
                }
            }


            value = (int)Math.Ceiling(nTotalGold);


            // Example: lacking 150 of the first currency at goldtosilver_ratio 100 adds 1.5 gold,
            // which is rounded to 2 before any shop price is added.
            if (m_aMountLevelData.arrCostShopId != null && m_aMountLevelData.arrCostShopId.Length != 0)
            {
                MallData mallData = null;
                for (int i = 0; i < m_aMountLevelData.arrCostShopId.Length; ++i)
                {
                    mallData = AData<MallData>.Dict[m_aMountLevelData.arrCostShopId[i]];
                    if (mallData != null)
                    {
                        int nCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_aMountLevelData.arrLevelup_cost[i].nItemId);
                        int nCostCount = m_aMountLevelData.arrLevelup_cost[i].nCount;
                        if (nCount < nCostCount)
                        {
                            value = value + mallData.price_gold * (nCostCount - nCount);
                        }
                    }
                }


                // Example: a value of 250 against gold plus unbound gold of 200 switches to jade.
                // At guyutogold_ratio 100, 250 / 100 is 2.5, which rounds up to 3.
                if (value > MoudlePlay.RoleInfo.Gold + MoudlePlay.RoleInfo.NoBindGold)
                {
                    coinType = E_CoinType.Jade;
                    value = (int)Mathf.Ceil(value / (float)GameConfigData.Get().guyutogold_ratio);
                    if (value > MoudlePlay.RoleInfo.Jade)
                    {
                        enough = false;
                    }

                }
            }

        }

        /// <summary>
        /// 获取当前材料缺少的时候需要花费的银两 哪一种银两花费的最少
        /// (坐骑界面用)
        /// </summary>
        /// <param name="nLevel"></param>
        /// <returns></returns>
        public void GetCostMoneyValue_orders(int nLevel, out E_CoinType coinType, out int value, out bool enough)
        {
            coinType = E_CoinType.Gold;
            value = 0;
            enough = true;

            float nTotalGold = 0;
            // nLevel is used directly as the MountGrateData key.
            MountGrateData aMountGrade = AData<MountGrateData>.Dict[nLevel];


            if (aMountGrade != null && aMountGrade.gradeup_cost != null)
            {
               
                {
                    MallData mallData = null;
                    for (int i = 0; i < aMountGrade.gradeup_cost.Length; ++i)
                    {
                        if (aMountGrade.gradeup_cost[i].nItemId == 50000001
                            || aMountGrade.gradeup_cost[i].nItemId == 50000002
                            || aMountGrade.gradeup_cost[i].nItemId == 50000003)
                        {
                            int nCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aMountGrade.gradeup_cost[i].nItemId);
                            int nCostCount = aMountGrade.gradeup_cost[i].nCount;
                            int dInfactCost = nCostCount - nCount;
                            if (dInfactCost > 0)
                            {
                                if (aMountGrade.gradeup_cost[i].nItemId == 50000001)
                                {
                                    nTotalGold += (float)dInfactCost / (float)GameConfigData.Get().goldtosilver_ratio; ;
                                }
                                if (aMountGrade.gradeup_cost[i].nItemId == 50000002)
                                {
                                    nTotalGold += dInfactCost;
                                }
                                if (aMountGrade.gradeup_cost[i].nItemId == 50000003)
                                {
                                    nTotalGold += dInfactCost * GameConfigData.Get().guyutogold_ratio;
                                }
                            }
                        }
                        else
                        {
                            // Every non-currency entry is priced at the row's single shop_id.
                            mallData = AData<MallData>.Dict[aMountGrade.shop_id];
                            if (mallData != null)
                            {
                                int nCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aMountGrade.gradeup_cost[i].nItemId);
                                int nCostCount = aMountGrade.gradeup_cost[i].nCount;
                                if (nCount < nCostCount)
                                {
                                    nTotalGold += mallData.price_gold * (nCostCount - nCount);
                                }
                            }
                        }
                    }
                    // The float total is rounded up once before the gold and jade checks.
                    value = (int)Math.Ceiling(nTotalGold);

                    if (value > CGameMaster.Instance.MoudlePlay.RoleInfo.Gold + CGameMaster.Instance.MoudlePlay.RoleInfo.NoBindGold)
                    {
                        coinType = E_CoinType.Jade;
                        value = (int)Mathf.Ceil(value / (float)GameConfigData.Get().guyutogold_ratio);
                        if (value > CGameMaster.Instance.MoudlePlay.RoleInfo.Jade)
                        {
                            enough = false;
                        }
                    }
                }
            }

        }
        #endregion

        #region 向服务器发送消息
        //发送乘骑或下坐骑信息
        public void SendRideOrNoMountMsg(int nOtherSpriteId = -1)
        {
            // Maps whose template has mountbase_allow 0 send no ride or dismount request.
            if ( CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate != null
                && CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.mountbase_allow == 0)
            {
                return;
            }
            // With -1, otherSpriteId is left unassigned, so only requests naming another sprite
            // set it. ExitHourse passes the driver id when the player is not the one driving. The
            // map check above reads the world of CGameMaster.Instance.MoudlePlay.
            CRideOrNoMountMsg528 _CRideOrNoMountMsg = new CRideOrNoMountMsg528();
            if (nOtherSpriteId != -1)
            {
                _CRideOrNoMountMsg.otherSpriteId = nOtherSpriteId;
            }
            ATPackage.Instance.SendToServer(_CRideOrNoMountMsg, m_iMoudlePlay.Master.NetGame);
        }

        //请求服务器把某个骑手的坐骑卸掉
        public void SendCPleaseLeaveMount2265(int nOtherSpriteId)
        {
            // roleId carries the sprite id as given. No local state changes here.
            CPleaseLeaveMount2265 msg = new CPleaseLeaveMount2265();
            msg.roleId = nOtherSpriteId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        #endregion


    }
}
