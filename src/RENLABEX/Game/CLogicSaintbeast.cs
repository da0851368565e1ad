/*
 * Keeps the client copy of the player's owned saintbeasts in step with the server, keeps the one
 * active food-god skill in the role's function skill bar, and keeps the saintbeast red point
 * current. Create registers three reply handlers and subscribes to bag and coin changes, and
 * Release undoes both and clears the state. The base-info reply rebuilds the whole list and the
 * active id. The level-up reply raises one entry's level locally and swaps the active skill if its
 * id changed. The skill-state reply sets one entry's state and the active id. CSaintbeastInfo
 * wraps one server entry, looks up its static data by id and derives its skill id from its level.
 */
using UnityEngine;
using RENLABEX.Data;
using message;
using RENLABEX.Net;
using RENLABEX.Ui;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    public class CLogicSaintbeast : CLogicBase
    {
        #region 消息相关
        /// <summary>
        /// 刷新界面委托
        /// </summary>
        public delegate void DelegateSaintbeastOpenRefreshUi();
        /// <summary>
        /// 强化接口
        /// </summary>
        public delegate void DelegateSaintbeastStrengthenResult(int saintbeastId);
        /// <summary>
        /// 使用食神技能
        /// </summary>
        public delegate void DelegateSetSaintbeastSkillStateResult(int saintbeastId);

        /// <summary>
        /// Module that owns this logic; it supplies the net connection, the role's skill bar, the
        /// red-point logic, notices and the UI open check.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 当前拥有的圣兽信息
        /// </summary>
        private List<CSaintbeastInfo> m_allSaintbeastInfoList;
        /// <summary>
        /// Id of the beast whose skill is currently in use; 0 means none. Only the base-info reply,
        /// the skill-state reply and ReleaseAllSystemInfo write it.
        /// </summary>
        private int m_nUseSaintbeastID = 0;

        /// <summary>
        /// 刷新界面
        /// </summary>
        public DelegateSaintbeastOpenRefreshUi EventSaintbeastOpenRefreshUi;
        /// <summary>
        /// 圣兽化神返回
        /// </summary>
        public DelegateSaintbeastStrengthenResult EventSaintbeastStrengthenResult;
        /// <summary>
        /// 使用食神技能返回
        /// </summary>
        public DelegateSetSaintbeastSkillStateResult EventSetSaintbeastSkillStateResult;
        /// <summary>
        /// 功能模块
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

       /// <summary>
       /// 构造函数
       /// </summary>
       /// <param name="aMoudlePlay"></param>
        public CLogicSaintbeast(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 当前拥有的圣兽信息
        /// </summary>
        public List<CSaintbeastInfo> AllSaintbeastInfoList
        {
            get
            {
                // Created on first read, so callers get an empty list before any reply arrives.
                // The reply handlers test the field directly, and the base-info reply reuses a
                // list created here.
                if (m_allSaintbeastInfoList == null)
                {
                    m_allSaintbeastInfoList = new List<CSaintbeastInfo>();
                }
                return m_allSaintbeastInfoList;
            }
        }

        /// <summary>
        /// 当前选中的圣兽
        /// </summary>
        public CSaintbeastInfo CurSaintbeastInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 当前使用的圣兽食神技能
        /// </summary>
        public int UseSaintbeastID
        {
            get { return m_nUseSaintbeastID; }
        }

        /// <summary>
        /// UI逻辑
        /// </summary>
        private UiSaintbeastMainLogic m_uiSaintbeastMainLogic;  
        /// <summary>
        /// 叶罗神之技界面
        /// </summary>
        public UiSaintbeastMainLogic UiSaintbeastMainLogic
        {
            get
            {
                // The UI logic is built once on first access and bound to the same module.
                if (m_uiSaintbeastMainLogic == null)
                {
                    m_uiSaintbeastMainLogic = new UiSaintbeastMainLogic(m_iMoudlePlay);
                }
                return m_uiSaintbeastMainLogic;
            }
        }

        public override void Create()
        {
            // Each handler registered here must be unregistered in Release with the same delegate,
            // or replies keep reaching a released instance.
            ATPackage.Instance.RegistResponseCallback<SReponseSaintbeastBaseInfoMsg2572>((int)ProtocolId.Server.SReponseSaintbeastBaseInfoMsg2572, HandleSReponseSaintbeastBaseInfoMsg2572);
            ATPackage.Instance.RegistResponseCallback<SUpLevelSaintbeastResultMsg2569>((int)ProtocolId.Server.SUpLevelSaintbeastResultMsg2569, HandleSUpLevelSaintbeastResultMsg2569);
            ATPackage.Instance.RegistResponseCallback<SSetSaintbeastSkillStateResultMsg2571>((int)ProtocolId.Server.SSetSaintbeastSkillStateResultMsg2571, HandleSSetSaintbeastSkillStateResultMsg2571);

            // Removing before adding keeps one subscription even if Create runs twice without
            // Release.
            MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            MoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;

            MoudlePlay.EventCoinNumChanged -= OnCoinChange;
            MoudlePlay.EventCoinNumChanged += OnCoinChange;

            base.Create();
        }
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SReponseSaintbeastBaseInfoMsg2572>((int)ProtocolId.Server.SReponseSaintbeastBaseInfoMsg2572, HandleSReponseSaintbeastBaseInfoMsg2572);
            ATPackage.Instance.UnregistResponseCallBack<SUpLevelSaintbeastResultMsg2569>((int)ProtocolId.Server.SUpLevelSaintbeastResultMsg2569, HandleSUpLevelSaintbeastResultMsg2569);
            ATPackage.Instance.UnregistResponseCallBack<SSetSaintbeastSkillStateResultMsg2571>((int)ProtocolId.Server.SSetSaintbeastSkillStateResultMsg2571, HandleSSetSaintbeastSkillStateResultMsg2571);

            MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            MoudlePlay.EventCoinNumChanged -= OnCoinChange;

            // State is cleared after the handlers are removed, so a later Create starts from an
            // empty list and no active beast.
            ReleaseAllSystemInfo();

            base.Release();
        }

        /// <summary>
        /// 背包更新通知
        /// </summary>
        /// <param name="bagInfo"></param>
        /// <param name="eType"></param>
        public void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Any bag change can change whether the next-level items are held, so the red point is
            // recomputed.
            SetSaintbeastRedPoint();
        }

        private void OnCoinChange(E_CoinType coinType, int lastValue, int newValue)
        {
            // A coin change also triggers a red-point recompute, using the same check as a bag
            // change.
            SetSaintbeastRedPoint();
        }

        /// <summary>
        /// 重连初始化
        /// </summary>
        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
        }

        /// <summary>
        /// 释放信息
        /// </summary>
        public void ReleaseAllSystemInfo()
        {
            if (m_allSaintbeastInfoList != null)
            {
                // After this the field is null, and the next read of AllSaintbeastInfoList creates
                // a fresh empty list.
                m_allSaintbeastInfoList.Clear();
                m_allSaintbeastInfoList = null;
            }
            m_nUseSaintbeastID = 0;
        }

        #region 请求消息[Client2Server]
        /// <summary>
        /// 获取圣兽基础信息
        /// </summary>
        public void SendCRequestSaintbeastBaseInfoMsg2567()
        {
            CRequestSaintbeastBaseInfoMsg2567 reqMsg = new CRequestSaintbeastBaseInfoMsg2567();
            // No result is returned here; the answer arrives later in
            // HandleSReponseSaintbeastBaseInfoMsg2572.
            ATPackage.Instance.SendToServer(reqMsg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 强化升级圣兽
        /// </summary>
        /// <param name="nSaintbeastId"></param>
        public void SendCUpLevelSaintbeastMsg2568(int nSaintbeastId)
        {
            CUpLevelSaintbeastMsg2568 reqMsg = new CUpLevelSaintbeastMsg2568();
            // The answer arrives in HandleSUpLevelSaintbeastResultMsg2569, which raises the level
            // locally by one.
            reqMsg.SaintbeastId = nSaintbeastId;
            ATPackage.Instance.SendToServer(reqMsg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 设置圣兽技能状态-食神
        /// </summary>
        /// <param name="nSaintbeastId">圣兽id</param>
        /// <param name="nStatus">0：不使用 1：使用</param>
        public void SendCSetSaintbeastSkillStateMsg2570(int nSaintbeastId, E_SaintbeastSkillUseState nStatus)
        {
            CSetSaintbeastSkillStateMsg2570 reqMsg = new CSetSaintbeastSkillStateMsg2570();
            reqMsg.SaintbeastId = nSaintbeastId;
            // The enum goes over the wire as an int, and the answer arrives in
            // HandleSSetSaintbeastSkillStateResultMsg2571.
            reqMsg.state = (int)nStatus;
            ATPackage.Instance.SendToServer(reqMsg, m_iMoudlePlay.Master.NetGame);
        }

        #endregion

        #region 响应消息[Server2Client]
        /// <summary>
        /// 返回圣兽基础数据
        /// </summary>
        /// <param name="msg"></param>
        void HandleSReponseSaintbeastBaseInfoMsg2572(SReponseSaintbeastBaseInfoMsg2572 msg)
        {
            // A reply with a null baseInfo is ignored: the list, the active id and all events stay
            // as they were.
            if (msg.baseInfo != null)
            {
                if (m_allSaintbeastInfoList == null)
                {
                    m_allSaintbeastInfoList = new List<CSaintbeastInfo>();
                }
                // The reply is a full snapshot: the list is rebuilt, not merged. The active id is
                // reset here and its skill removed unless it comes back as started, so it stays 0
                // if no beast comes back as started.
                if (m_nUseSaintbeastID != 0)
                {
                    // This step runs before the Clear below so that RefreshSaintbeastSkillInfo can
                    // still find the old entry and remove its skill id. If the old active beast is
                    // still started, nothing is removed here, and the loop below adds its skill
                    // again.
                    if (!msg.baseInfo.Exists(p => p.SaintbeastId == m_nUseSaintbeastID && p.skillUseState == (int)E_SaintbeastSkillUseState.Start))
                    {
                        RefreshSaintbeastSkillInfo((int)E_SaintbeastSkillUseState.Stop, m_nUseSaintbeastID);
                    }
                    m_nUseSaintbeastID = 0;
                }
                // From here the list holds only the snapshot's entries.
                m_allSaintbeastInfoList.Clear();

                for (int i = 0; i < msg.baseInfo.Count; i++)
                {
                    // The constructor derives each entry's skill id from the received level.
                    CSaintbeastInfo info = new CSaintbeastInfo(msg.baseInfo[i]);
                    m_allSaintbeastInfoList.Add(info);

                    // Each started entry gets its skill added and fires the skill event. If
                    // several come back started, the last one's id is the one kept as active.
                    if (msg.baseInfo[i].skillUseState == (int)E_SaintbeastSkillUseState.Start)
                    {
                        RefreshSaintbeastSkillInfo(msg.baseInfo[i].skillUseState, msg.baseInfo[i].SaintbeastId);
                        m_nUseSaintbeastID = msg.baseInfo[i].SaintbeastId;
                        if (EventSetSaintbeastSkillStateResult != null)
                        {
                            EventSetSaintbeastSkillStateResult(m_nUseSaintbeastID);
                        }
                    }
                }

                // The list is sorted by the static type in ascending order. This needs
                // SaintbeastData to resolve for every entry.
                if (m_allSaintbeastInfoList.Count > 1)
                {
                    m_allSaintbeastInfoList.Sort((CSaintbeastInfo a, CSaintbeastInfo b) => 
                    {
                        return a.SaintbeastData.nType.CompareTo(b.SaintbeastData.nType);
                    });
                }
                // Listeners are told only after sorting, so they see the final order.
                if (EventSaintbeastOpenRefreshUi != null)
                {
                    EventSaintbeastOpenRefreshUi();
                }
                SetSaintbeastRedPoint();
            }
        }

        /// <summary>
        /// 圣兽养成返回
        /// </summary>
        /// <param name="msg"></param>
        void HandleSUpLevelSaintbeastResultMsg2569(SUpLevelSaintbeastResultMsg2569 msg)
        {
            //提升失败
            if (msg.SaintbeastId == 0)
            {
                // A zero id marks a failed upgrade. A notice is shown and no state changes.
                MoudlePlay.ShowNotice(90176217, 0);
                return;
            }
            int oldSkillId = 0;
            if (msg.SaintbeastId == m_nUseSaintbeastID)
            {
                // The old skill id is captured before the level changes, so a skill swap can be
                // detected below. This happens only when the upgraded beast is the active one.
                oldSkillId = m_allSaintbeastInfoList.Find(p => p.SaintbeastId == m_nUseSaintbeastID).SkillId;
            }
            //更新当前神兽 (升级)
            if (m_allSaintbeastInfoList != null)
            {
                // The level is raised by one locally rather than read from the reply, and the
                // skill id is recomputed from it. For example, with thresholds {1,5,10} and skills
                // {A,B,C}, going from level 4 to 5 changes the skill from A to B.
                for (int i = 0; i < m_allSaintbeastInfoList.Count; i++)
                {
                    if (m_allSaintbeastInfoList[i].SaintbeastId == msg.SaintbeastId)
                    {
                        m_allSaintbeastInfoList[i].SaintbeastLevel += 1;
                        m_allSaintbeastInfoList[i].SkillId = m_allSaintbeastInfoList[i].GetSaintbeastNewSkillId();
                        break;
                    }
                }
            }

            //如果是使用的神兽，提升等级后可能需要更新技能
            if (msg.SaintbeastId == m_nUseSaintbeastID)
            {
                CSaintbeastInfo info = m_allSaintbeastInfoList.Find(p => p.SaintbeastId == m_nUseSaintbeastID);
                // The skill bar and the skill event are touched only when the skill id actually
                // changed. The old skill is removed first, then the new one is added if its
                // template exists.
                if (oldSkillId != info.SkillId)
                {
                    //先移除原来的食神技能，
                    m_iMoudlePlay.RoleInfo.SkillInfo.RemoveFunctionSkill(oldSkillId);
                    //根据最新的食神技能Id,添加食神技能到系统食神技能栏
                    SkillTemplate skillConfig = null;
                    if (SkillTemplate.Dict.TryGetValue(info.SkillId, out skillConfig))
                    {
                        m_iMoudlePlay.RoleInfo.SkillInfo.AddFunctionSkill(skillConfig);
                    }

                    if (EventSetSaintbeastSkillStateResult != null)
                    {
                        EventSetSaintbeastSkillStateResult(m_nUseSaintbeastID);
                    }
                }
            }

            // The strengthen event fires for every nonzero reply, whether or not the id was found
            // in the list.
            if (EventSaintbeastStrengthenResult!=null)
            {
                EventSaintbeastStrengthenResult(msg.SaintbeastId);
            }
            // The red point is recomputed because the upgrade used up items and raised the level.
            SetSaintbeastRedPoint();
        }

        /// <summary>
        /// 设置圣兽食神技能-结果
        /// </summary>
        /// <param name="msg"></param>
        void HandleSSetSaintbeastSkillStateResultMsg2571(SSetSaintbeastSkillStateResultMsg2571 msg)
        {
            // A zero id is ignored entirely.
            if (msg.SaintbeastId != 0)
            {
                //更新圣兽信息
                if (m_allSaintbeastInfoList != null)
                {
                    for (int i = 0; i < m_allSaintbeastInfoList.Count; i++)
                    {
                        if (m_allSaintbeastInfoList[i].SaintbeastId == msg.SaintbeastId)
                        {
                            // The public field is written because SkillUseState has no setter.
                            m_allSaintbeastInfoList[i].m_SaintbeastSkillUseState = (E_SaintbeastSkillUseState)msg.state;
                            break;
                        }
                    }
                }

                // The skill is added on Start and removed on Stop.
                RefreshSaintbeastSkillInfo(msg.state, msg.SaintbeastId);
                // The active id follows the reply: Start makes this beast active, and any other
                // state makes it 0.
                m_nUseSaintbeastID = msg.state == (int)E_SaintbeastSkillUseState.Start ? msg.SaintbeastId : 0;
                if (EventSetSaintbeastSkillStateResult != null)
                {
                    EventSetSaintbeastSkillStateResult(m_nUseSaintbeastID);
                }
            }
        }
        #endregion

        #region 本地方法
        /// <summary>
        /// 食神技能刷新
        /// </summary>
        /// <param name="nSkillUseStatus"></param>
        void RefreshSaintbeastSkillInfo(int nSkillUseStatus, int nSaintbeastId)
        {
            //刷新技能状态
            CSaintbeastInfo info = m_allSaintbeastInfoList.Find(p=>p.SaintbeastId == nSaintbeastId);
            // An id missing from the list, or a skill id of 0 or below (the default is -1),
            // changes nothing.
            if (info != null)
            {
                if (info.SkillId > 0)
                {
                    // Only Stop and Start act; any other state value leaves the skill bar
                    // untouched.
                    if (nSkillUseStatus == (int)E_SaintbeastSkillUseState.Stop)
                    {
                        m_iMoudlePlay.RoleInfo.SkillInfo.RemoveFunctionSkill(info.SkillId);
                    }
                    else if (nSkillUseStatus == (int)E_SaintbeastSkillUseState.Start)
                    {
                        SkillTemplate skillConfig = null;
                        if (SkillTemplate.Dict.TryGetValue(info.SkillId, out skillConfig))
                        {
                            m_iMoudlePlay.RoleInfo.SkillInfo.AddFunctionSkill(skillConfig);
                        }
                    }
                }
            }

            
        }


        public void SetSaintbeastRedPoint()
        {
            // While the saintbeast function is closed, the red point is forced off, whatever the
            // list holds.
            if (!MoudlePlay.LogicUi.IsOpenFunction(E_UIForType.UI_Saintbeast))
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Saintbeast, false, false);
                return;
            }

            //是否可以升级
            bool isShowRedPoint = false;
            // The red point is on only if at least one entry can upgrade. A null or empty list
            // leaves it off.
            if (m_allSaintbeastInfoList != null)
            {
                for (int i=0;i < m_allSaintbeastInfoList.Count; i++)
                {
                    if(m_allSaintbeastInfoList[i].IsShowRedPoint)
                    {
                        isShowRedPoint = true;
                        break;
                    }
                    else
                    {
                        isShowRedPoint = false;
                    }
                }
            }

            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Saintbeast, isShowRedPoint, false);
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// One owned beast built from a server entry. The id is fixed, the level and skill id can be
    /// updated, and the static data is looked up from the id.
    /// </summary>
    public class CSaintbeastInfo
    {
        private int m_SaintbeastId;
        private int m_SaintbeastLevel;
        /// <summary>
        /// Public so the logic class can set the state from the skill-state reply.
        /// </summary>
        public E_SaintbeastSkillUseState m_SaintbeastSkillUseState;
        private SaintbeastData m_SaintbeastData;
        /// <summary>
        /// -1 means no skill. The constructor replaces it with the id derived from the level.
        /// </summary>
        private int m_SaintbeastSkillId = -1;

        /// <summary>
        /// 圣兽id
        /// </summary>
        public int SaintbeastId
        {
            get{return m_SaintbeastId;}
        }
        /// <summary>
        /// 圣兽级别
        /// </summary>
        public int SaintbeastLevel
        {
            get { return m_SaintbeastLevel; }
            set { m_SaintbeastLevel = value; }
        }
        /// <summary>
        /// 技能状态
        /// </summary>
        public E_SaintbeastSkillUseState SkillUseState
        {
            get { return m_SaintbeastSkillUseState; }
        }
        /// <summary>
        /// 圣兽静态数据
        /// </summary>
        public SaintbeastData SaintbeastData
        {
            get
            {
                // The lookup result is cached. If the id is missing from the table, the field
                // stays null and the lookup is retried on every access.
                if (m_SaintbeastData == null)
                {
                    SaintbeastData.Dict.TryGetValue(m_SaintbeastId, out m_SaintbeastData);
                }
                return m_SaintbeastData;
            }
        }
        public bool IsShowRedPoint
        {
            get
            {
                // True when the beast is below its max level and every item the next level needs
                // is held.
                return m_SaintbeastLevel < SaintbeastData.MaxLevel && CheckUpgradeNeedGoodsIsEnough();
            }
        }

        public bool CheckUpgradeNeedGoodsIsEnough()
        {
            // The cost asked for is for level + 1. A null cost list counts as nothing needed and
            // returns true.
            List<IdAndIntValue> upgradeItemList = SaintbeastData.UpgradeConsume(m_SaintbeastLevel + 1);
            if (upgradeItemList != null)
            {
                for (int i = 0; i < upgradeItemList.Count; i++)
                {
                    // Counts ignore bind state. A single item below its required amount makes the
                    // whole check false.
                    if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(upgradeItemList[i].nID) < upgradeItemList[i].nValue)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 技能基础数据
        /// 圣兽关联的食神技能静态数据
        /// </summary>
        public SkillTemplate SkillData
        {
            get
            {
                SkillTemplate temp = null;
                // Null when the static data or the skill template is missing.
                if (SaintbeastData != null)
                {
                    SkillTemplate.Dict.TryGetValue(SkillId, out temp);

                }
                return temp;
            }
        }

        /// <summary>
        /// 技能Id
        /// </summary>
        public int SkillId
        {
            get { return m_SaintbeastSkillId; }
            set { m_SaintbeastSkillId = value; }
        }

        /// <summary>
        /// 食神技能图标id
        /// </summary>
        public int SkillIconId
        {
            get
            {
                SkillTemplate temp = null;
                // 0 is returned when the skill id has no template, including the -1 default.
                if (SkillTemplate.Dict.TryGetValue(SkillId, out temp))
                {
                    return temp.icon;
                }
                return 0;
            }
        }

        /// <summary>
        /// 技能等级 id = 0 等级为 1
        /// </summary>
        public int SkillLevel
        {
            get
            {
                // Counts thresholds that are reached, in array order, and stops at the first one
                // that is not. For example, thresholds {1,5,10} at level 6 give 2, and at level 0
                // give 0.
                int level = 0;
                if (SaintbeastData != null && SaintbeastData.skill_level != null)
                {
                    for (int i=0; i < SaintbeastData.skill_level.Length; i++)
                    {
                        //等级不够,退出
                        if (SaintbeastData.skill_level[i] > m_SaintbeastLevel)
                        {
                            break;
                        }

                        level++;
                    }
                }
                return level;
            }
        }

        /// <summary>
        /// 获取食神技能描述
        /// </summary>
        /// <returns></returns>
        public string GetSkillDesc()
        {
            if (SaintbeastData != null)
            {
                // The description expression is evaluated with the current skill level variable
                // fixed at 1. An empty string is returned when the static data or the template is
                // missing.
                SkillEnv skillEnv = new SkillEnv(CGameMaster.Instance.MoudlePlay.World.Self.MechSkill, null);
                skillEnv.SetupVarible("caster.currskilllevel", 1);

                SkillTemplate temp = null;
                SkillTemplate.Dict.TryGetValue(SkillId, out temp);
                if (temp != null)
                {
                    return CTools.GetTxtPerfomExpression(temp.desci18n, skillEnv);
                }
            }
            return "";
        }

        /// <summary>
        /// 获取圣兽新技能id
        /// </summary>
        /// <returns></returns>
        public int GetSaintbeastNewSkillId()
        {
            // Stays -1 when either array is missing or their lengths differ.
            int skillId = -1;
            if (SaintbeastData != null && SaintbeastData.arrSkillId != null && SaintbeastData.skill_level != null && SaintbeastData.arrSkillId.Length == SaintbeastData.skill_level.Length)
            {
                for (int i = 0; i < SaintbeastData.skill_level.Length; i++)
                {
                    // Every threshold is scanned, and the last one at or below the level wins.
                    // With ascending thresholds {1,5,10} and skills {A,B,C}, level 7 gives B.
                    if (SaintbeastData.skill_level[i] <= m_SaintbeastLevel)
                    {
                        skillId = SaintbeastData.arrSkillId[i];
                    }
                }
                if (skillId == -1 && SaintbeastData.arrSkillId.Length > 0)
                {
                    // Below every threshold, the first skill is used. For example, level 0 with
                    // thresholds {1,5,10} gives A.
                    skillId = SaintbeastData.arrSkillId[0];
                }
            }

            return skillId;
        }

        public CSaintbeastInfo(message.SaintbeastInfo msg)
        {
            m_SaintbeastId = msg.SaintbeastId;
            m_SaintbeastLevel = msg.SaintbeastLevel;
            m_SaintbeastSkillUseState = (E_SaintbeastSkillUseState)msg.skillUseState;

            // This runs last because it reads the level assigned above.
            m_SaintbeastSkillId = GetSaintbeastNewSkillId();
        }
    }
}
