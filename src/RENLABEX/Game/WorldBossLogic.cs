/*
 * Client-side world boss activity logic that turns server ranking messages into WorldBossRankInfo
 * rows and keeps them in three holders: WorldBossHistoryInfo for pages fetched while the activity
 * runs, WorldBossCombatInfo for the live ranking during the fight, and WorldBossFinishInfo for the
 * results after the end. CLogicWorldBoss registers handlers for messages 1565, 1570, 1561 and 1567
 * in Create and removes them in Release. It moves a WorldBossState between None, InCombat and
 * Over, and that state decides which holder a ranking reply goes into. Paging requests use the
 * count of rows already held as the start index and ask for 20 more. Map changes, reconnects and
 * leaving the fight reset the state and drop held data, and listeners learn of new ranking data
 * through events.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteExtra;
using message;

namespace RENLABEX.Game
{


    /// <summary>
    /// One row of a player or union damage ranking, filled from either a RoleBigBossFightInfo or a
    /// UnionBigBossFightInfo; the constructors and SetUp overloads let a row be refilled in place
    /// when a list is refreshed.
    /// </summary>
    public class WorldBossRankInfo
    {

        /// <summary>
        /// True when this row's nID equals the self id passed in; the two-argument SetUp overloads
        /// recompute it, while the one-argument ones leave it as it was.
        /// </summary>
        public bool bIsSelf;
        
        /// <summary>
        /// 个人/联盟排名
        /// </summary>
        public int nRankNum 
        { 
            get ; 
            protected set; 
        }

        /// <summary>
        /// 个人/联盟 姓名
        /// </summary>
        public string strRankName 
        { 
            get; 
            protected set; 
        }

        /// <summary>
        /// 伤害数值
        /// </summary>
        public long nDamageNum 
        { 
            get; 
            protected set; 
        }

        /// <summary>
        /// Holds a role id or a union id depending on which message type filled the row, so it is
        /// only ever compared against the matching kind of self id.
        /// </summary>
        public int nID
        {
            get;
            protected set;
        }

        /// <summary>
        /// Fills the row and then flags it; for example, roleId 1001 with nSelfId 1001 gives
        /// bIsSelf true, and with nSelfId -1 it gives false.
        /// </summary>
        public WorldBossRankInfo(RoleBigBossFightInfo info,int nSelfId)
        {
            SetUp(info);

            bIsSelf = nID == nSelfId;
        }

        public void SetUp(RoleBigBossFightInfo info,int nSelfId)
        {
            SetUp(info);

            bIsSelf = nID == nSelfId;
        }
        /// <summary>
        /// Copies rank, name, damage and id only; bIsSelf keeps its earlier value, which is why the
        /// refresh paths call the two-argument form.
        /// </summary>
        public void SetUp(RoleBigBossFightInfo info) 
        {
            nRankNum = info.rank;
            strRankName = info.roleName;
            nDamageNum = info.hurtValue;

            nID = info.roleId;

        }

        public WorldBossRankInfo(UnionBigBossFightInfo info, int nSelfId)
        {
            SetUp(info);
            bIsSelf = nID == nSelfId;
        }

        public void SetUp(UnionBigBossFightInfo info, int nSelfId)
        {
            SetUp(info);
            bIsSelf = nID == nSelfId;
        }

        public void SetUp(UnionBigBossFightInfo info)
        {
            nRankNum = info.rank;
            // The union name is not stored as is but passed with text id 90161571 through
            // CTools.GetTextByStrID, so strRankName holds whatever that call returns.
            strRankName = CTools.GetTextByStrID(90161571, info.unionName);
            nDamageNum = info.hurtValue;

            nID = info.unionId;
        }
    }



    //历史记录信息
    public class WorldBossHistoryInfo
    {

        /// <summary>
        /// 个人排名信息
        /// </summary>
        private List<WorldBossRankInfo> m_ltWorldBossPlayerRank;
        /// <summary>
        /// Stays null until the first reply with a non-empty player list arrives, so readers must
        /// check for null before using it.
        /// </summary>
        public List<WorldBossRankInfo> LtWorldBossPlayerRank { get { return m_ltWorldBossPlayerRank; } }

        /// <summary>
        /// 联盟排名信息
        /// </summary>
        private List<WorldBossRankInfo> m_ltWorldBossUnionRank;
        public List<WorldBossRankInfo> LtWorldBossUnionRank { get { return m_ltWorldBossUnionRank; } }

        private WorldBossRankInfo m_aWorldBossPlayerRank;
        public WorldBossRankInfo WorldBossSelfRank { get { return m_aWorldBossPlayerRank; } }

        private WorldBossRankInfo m_aWorldBossUnionRank;
        public WorldBossRankInfo WorldBossSelfUnionRank { get {  return m_aWorldBossUnionRank; } }

        /// <summary>
        /// 世界Boss活动Id
        /// </summary>
        public int nActivityId { get; private set; }
        /// <summary>
        /// The activity id is read once from WorldBossConfigData when the holder is built and does
        /// not change afterwards.
        /// </summary>
        public WorldBossHistoryInfo()
        {
            nActivityId = WorldBossConfigData.Get().nWorldBossActivityId;
        }

        /// <summary>
        /// Appends one reply page to the held lists, so successive pages accumulate in arrival
        /// order; a null or empty list in the reply leaves the matching held list untouched, and
        /// the single self entries rinfo2 and uinfo2 replace the previous self rows in place.
        /// </summary>
        public void AddWorldBossRankInfo(SBigBossMainUiInfoMsg1565 msg)
        {

            // The current player's role id is used to flag the row that belongs to the player in
            // this page.
            int nSelfRoleId = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
            if (msg.rinfo != null && msg.rinfo.Count > 0)
            {
                if (m_ltWorldBossPlayerRank == null)
                {
                    m_ltWorldBossPlayerRank = new List<WorldBossRankInfo>();
                }

                for (int i = 0; i < msg.rinfo.Count; i++)
                {
                    // Rows are appended in message order with no check against ranks already held.
                    m_ltWorldBossPlayerRank.Add(new WorldBossRankInfo(msg.rinfo[i], nSelfRoleId));
                }
            }

            // Stays -1 when the player has no union, so no union entry is then marked as self.
            int nSelfUnionId = -1;
            CUnionInfo aSelfUnionInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
            if (aSelfUnionInfo != null)
            {
                nSelfUnionId = aSelfUnionInfo.UnionId;
            }
            if (msg.uinfo != null && msg.uinfo.Count > 0)
            {
                if (m_ltWorldBossUnionRank == null)
                {
                    m_ltWorldBossUnionRank = new List<WorldBossRankInfo>();
                }

                for (int i = 0; i < msg.uinfo.Count; i++)
                {
                    m_ltWorldBossUnionRank.Add(new WorldBossRankInfo(msg.uinfo[i], nSelfUnionId));
                }
            }

            // rinfo2 carries the player's own entry; an existing object is refilled rather than
            // replaced, so references to it held elsewhere see the new values.
            if (msg.rinfo2 != null)
            {
                if (m_aWorldBossPlayerRank == null)
                {
                    m_aWorldBossPlayerRank = new WorldBossRankInfo(msg.rinfo2, nSelfRoleId);
                }
                else
                {
                    m_aWorldBossPlayerRank.SetUp(msg.rinfo2, nSelfRoleId);
                }
            }

            if (msg.uinfo2 != null)
            {
                if (m_aWorldBossUnionRank == null)
                {
                    m_aWorldBossUnionRank = new WorldBossRankInfo(msg.uinfo2, nSelfUnionId);
                }
                else
                {
                    m_aWorldBossUnionRank.SetUp(msg.uinfo2, nSelfUnionId);
                }
            }

        }

        /// <summary>
        /// Clears both lists and drops every reference, so the next reply builds fresh lists and
        /// self rows.
        /// </summary>
        public void Release()
        {
            if (m_ltWorldBossUnionRank != null)
            {
                m_ltWorldBossUnionRank.Clear();
            }
            m_ltWorldBossUnionRank = null;

            if (m_ltWorldBossPlayerRank != null)
            {
                m_ltWorldBossPlayerRank.Clear();
            }
            m_ltWorldBossPlayerRank = null;

            m_aWorldBossPlayerRank = null;
            m_aWorldBossUnionRank = null;
        }

        

    }

    //世界boss 活动结束后，客户端显示的信息
    public class WorldBossFinishInfo
    {
        //最高输出玩家
        public CAvatar aFirstPlayerAvatar;
        public string nFirstPlayerName;
        public string nFirstPlayerUnionName;
        public int nFirstPlayerPetId;
        public int nFirstPlayerMount;
        public long nFirstPlayerDamage;
        public int nFirstPlayerFight;

        // 额外奖励列表
        public List<UiGetMulit_ItemLogic.TheItemInfo> ltAward;

        // 成员伤害排行
        public List<WorldBossRankInfo> ltPlayerWorldBossRank;
        // 联盟伤害排行
        public List<WorldBossRankInfo> ltUnionWorldBossRank;
        // 个人的排名信息
        public WorldBossRankInfo aSelfWorldBossRank;
        //联盟排名信息
        public WorldBossRankInfo aSelfUnionWorldBossRank;

        /// <summary>
        /// Builds the end-of-activity view directly from the reward message 1570.
        /// </summary>
        public WorldBossFinishInfo(SBigBossRewardUiInfoMsg1570 info)
        {
            SetUp(info);
   
        }

        /// <summary>
        /// Copies the top player's look and stats from info.info, then builds the self rows, the
        /// full player and union lists and the reward list; the lists are recreated on each call
        /// rather than refilled.
        /// </summary>
        public void SetUp(SBigBossRewardUiInfoMsg1570 info)
        {
            // A new CAvatar is made on each call and filled from the avatar data in the message.
            aFirstPlayerAvatar = new CAvatar();
            aFirstPlayerAvatar.GetAvatarListByMessage(info.info.avatar);
            nFirstPlayerName = info.info.roleName;
            nFirstPlayerUnionName = info.info.unionNmae;
            nFirstPlayerPetId = info.info.gpModelId;

            nFirstPlayerMount = info.info.mountId;

            nFirstPlayerFight = info.info.battlePower;

            // The self role id comes from the message's own rinfo2 entry, not from the current
            // player as in the other holders.
            int nSelfRoleId = info.rinfo2.roleId;
            // Stays -1 when the message has no uinfo2, so no union row is flagged as self and
            // aSelfUnionWorldBossRank keeps its previous value, which is null on a new object.
            int nSelfUnionId = -1;
            if (info.uinfo2 != null)
            {
                 nSelfUnionId = info.uinfo2.unionId;
                 aSelfUnionWorldBossRank = new WorldBossRankInfo(info.uinfo2, nSelfUnionId);
            }

            aSelfWorldBossRank = new WorldBossRankInfo(info.rinfo2, nSelfRoleId);
   

            ltPlayerWorldBossRank = new List<WorldBossRankInfo>();
            ltUnionWorldBossRank = new List<WorldBossRankInfo>();

            for (int i = 0;i < info.rinfo.Count;i++)
            {
                // Only the first row of rinfo supplies nFirstPlayerDamage; with an empty list the
                // field keeps its previous value, 0 on a new object.
                if (i == 0)
                {
                    nFirstPlayerDamage = info.rinfo[i].hurtValue;
                }
                ltPlayerWorldBossRank.Add(new WorldBossRankInfo(info.rinfo[i], nSelfRoleId)); 
            }

            for (int i = 0;i < info.uinfo.Count;i++)
            {
                ltUnionWorldBossRank.Add(new WorldBossRankInfo(info.uinfo[i],nSelfUnionId));
            }

            ltAward = new List<UiGetMulit_ItemLogic.TheItemInfo>();

            // Each server reward becomes a TheItemInfo for the item display, with isbind mapped
            // onto isLock.
            for (int i = 0; i < info.rewards.Count; i++)
            {
                UiGetMulit_ItemLogic.TheItemInfo aNewInfo = new UiGetMulit_ItemLogic.TheItemInfo();
                aNewInfo.ItemID = info.rewards[i].itemId;
                aNewInfo.num = info.rewards[i].num;
                aNewInfo.isLock = info.rewards[i].isbind;
                ltAward.Add(aNewInfo);
            }
        }



        /// <summary>
        /// Appends later ranking pages after the activity has ended; unlike SetUp, it flags self
        /// rows using the current player's role id, and it does not touch the self rows.
        /// </summary>
        public void AddWorldBossRankInfo(SBigBossMainUiInfoMsg1565 msg)
        {
            int nSelfRoleId = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
            if (msg.rinfo != null && msg.rinfo.Count > 0)
            {
                if (ltPlayerWorldBossRank == null)
                {
                    ltPlayerWorldBossRank = new List<WorldBossRankInfo>();
                }

                for (int i = 0; i < msg.rinfo.Count; i++)
                {
                    ltPlayerWorldBossRank.Add(new WorldBossRankInfo(msg.rinfo[i], nSelfRoleId));
                }
            }

            // The player's union id is looked up only when the reply has union rows, and it stays
            // -1 when the player has no union.
            int nSelfUnionId = -1;
            if (msg.uinfo != null && msg.uinfo.Count > 0)
            {
                if (ltUnionWorldBossRank == null)
                {
                    ltUnionWorldBossRank = new List<WorldBossRankInfo>();
                }

                CUnionInfo aUnionInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
                if (aUnionInfo != null)
                {
                    nSelfUnionId = aUnionInfo.UnionId;
                }


                for (int i = 0; i < msg.uinfo.Count; i++)
                {
                    ltUnionWorldBossRank.Add(new WorldBossRankInfo(msg.uinfo[i], nSelfUnionId));
                }
            }
        }

  
    }

    /// <summary>
    /// Live ranking shown during the fight; its lists are kept across updates and refilled in place
    /// by InitInfo, so their row objects stay the same between refreshes.
    /// </summary>
    public class WorldBossCombatInfo
    {
        public WorldBossRankInfo aSelfWorldBossRankInfo;
        public WorldBossRankInfo aSelfUnionWorldBossRankInfo;

        public List<WorldBossRankInfo> ltPlayerRankList;
        public List<WorldBossRankInfo> ltUnionRankList;

        /// <summary>
        /// Filled from the message's rinfo list, while ltPlayerRankList is filled from rinfo2.
        /// </summary>
        public List<WorldBossRankInfo> ltPlayerRankFrontList;

        public WorldBossCombatInfo(SBigBossRoleResultListMsg1561 info)
        {
            SetUp(info);
        }

        /// <summary>
        /// Takes the self ids from the current player, refreshes the own union row, creates any
        /// missing list, and then syncs each list to the message.
        /// </summary>
        public void SetUp(SBigBossRoleResultListMsg1561 info)
        {
            int nSelfUnionId = -1;
            CMoudlePlay aMoudlePlay = CGameMaster.Instance.MoudlePlay;
            int nSelfPlayerID = aMoudlePlay.RoleInfo.RoleId;
            if (aMoudlePlay.LogicUnion.playerUnionInfo != null)
            {
                nSelfUnionId = aMoudlePlay.LogicUnion.playerUnionInfo.UnionId;
            }

            // When the message has no uinfo2, the previous own union row is kept unchanged.
            if (info.uinfo2 != null)
            {
                if (aSelfUnionWorldBossRankInfo == null)
                {
                    aSelfUnionWorldBossRankInfo = new WorldBossRankInfo(info.uinfo2, nSelfUnionId);
                }
                else
                {
                    aSelfUnionWorldBossRankInfo.SetUp(info.uinfo2, nSelfUnionId);
                }
            }


            if (ltPlayerRankList == null)
            {
                ltPlayerRankList = new List<WorldBossRankInfo>();
            }

            if (ltUnionRankList == null)
            {
                ltUnionRankList = new List<WorldBossRankInfo>();
            }

            if (ltPlayerRankFrontList == null)
            {
                ltPlayerRankFrontList = new List<WorldBossRankInfo>();
            }

            // rinfo2 goes into the main player list and rinfo into the front list, each flagged
            // against the player's role id.
            InitInfo(ltPlayerRankList, info.rinfo2, nSelfPlayerID);
            InitInfo(ltPlayerRankFrontList, info.rinfo, nSelfPlayerID);
            InitInfo(ltUnionRankList, info.uinfo, nSelfUnionId);

        }

        /// <summary>
        /// Resizes arrInfo to match the message and reuses rows in place. For example, with 5 rows
        /// held and 3 arriving, RemoveRange(3, 2) drops the last two and rows 0 to 2 are refilled;
        /// with 2 held and 4 arriving, rows 0 and 1 are refilled and two new rows are added. A null
        /// message list empties arrInfo.
        /// </summary>
        private void InitInfo(List<WorldBossRankInfo> arrInfo, List<RoleBigBossFightInfo> arrMsgInfo,int nSelfId)
        {
            if (arrMsgInfo == null)
            {
                arrInfo.Clear();
                return;
            }

            if (arrInfo.Count > arrMsgInfo.Count)
            {
                arrInfo.RemoveRange(arrMsgInfo.Count, arrInfo.Count - arrMsgInfo.Count);
            }

            for (int i = 0; i < arrMsgInfo.Count; i++)
            {
                if (i >= arrInfo.Count)
                {
                    arrInfo.Add(new WorldBossRankInfo(arrMsgInfo[i],nSelfId));
                }
                else
                {
                    arrInfo[i].SetUp(arrMsgInfo[i], nSelfId);
                }
            }
        }

        /// <summary>
        /// Same resize-and-refill steps as the role overload, applied to union rows.
        /// </summary>
        private void InitInfo(List<WorldBossRankInfo> arrInfo, List<UnionBigBossFightInfo> arrMsgInfo, int nSelfId)
        {
            if (arrMsgInfo == null)
            {
                arrInfo.Clear();
                return;
            }

            if (arrInfo.Count > arrMsgInfo.Count)
            {
                arrInfo.RemoveRange(arrMsgInfo.Count, arrInfo.Count - arrMsgInfo.Count);
            }
            for (int i = 0; i < arrMsgInfo.Count; i++)
            {
                if (i >= arrInfo.Count)
                {
                    arrInfo.Add(new WorldBossRankInfo(arrMsgInfo[i], nSelfId));
                }
                else
                {
                    arrInfo[i].SetUp(arrMsgInfo[i], nSelfId);
                }
            }
        }
    }


    //世界Boss逻辑类
    public class CLogicWorldBoss : CLogicBase
    {
        /// <summary>
        /// 当前角色模块
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 入口
        /// </summary>
        private UiWorldBossEntranceLogic m_uiWorldBossEntranceLogic;
       
        /// <summary>
        /// 活动结束
        /// </summary>
        private UiWorldBossFinishLogic m_uiWorldBossFinishLogic;

        /// <summary>
        /// 排名领奖
        /// </summary>
        private UiWorldBossRankAwarkLogic m_uiWorldBossRankAwarkLogic;

        /// <summary>
        /// 活动进行中提醒
        /// </summary>
        private UiWorldBossUnderWayLogic m_uiWorldBossUnderWayLogic;


        public DelegateRefreshWorldBossState EventRefreshWorldBossState;

        /// <summary>
        /// Raised after each 1565 ranking reply with the rank type it carried, including when the
        /// reply was not stored.
        /// </summary>
        public DelegateRefreshWorldBossRank EventRefreshWorldBossRank;

        /// <summary>
        /// Raised after each 1561 combat ranking reply once the combat holder has been built or
        /// refreshed.
        /// </summary>
        public DelegateRefreshWorldBossConbatRank EventRefreshWorldBossConbatRank;


        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }


        private WorldBossHistoryInfo m_aWorldBossHistorInfo;

        private WorldBossCombatInfo m_aWorldBossCombatInfo;

        private WorldBossFinishInfo m_aWorldBossFinishInfo;

        private WorldBossState m_eWorldBossState;

        /// <summary>
        /// 增加每次查看排行的数量
        /// </summary>
        private const int nSendWorldBossRankNum = 20;

        public CLogicWorldBoss(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Each UI logic object is created on first access, so any code that reads these
        /// properties, such as CloseWorldBossSence, creates the objects that do not exist yet.
        /// </summary>
        public UiWorldBossEntranceLogic UiWorldBossEntrance
        {
            get
            {
                if (m_uiWorldBossEntranceLogic == null)
                {
                    m_uiWorldBossEntranceLogic = new UiWorldBossEntranceLogic(MoudlePlay); 
                }
                return m_uiWorldBossEntranceLogic;
            }
        }

        public UiWorldBossFinishLogic UiWorldBossFinish
        {
            get
            {
                if (m_uiWorldBossFinishLogic == null)
                {
                    m_uiWorldBossFinishLogic = new UiWorldBossFinishLogic(MoudlePlay);
                }

                return m_uiWorldBossFinishLogic;
            }
        }

        public UiWorldBossRankAwarkLogic UiWorldBossRankAwark
        {
            get
            {
                if (m_uiWorldBossRankAwarkLogic == null)
                {
                    m_uiWorldBossRankAwarkLogic = new UiWorldBossRankAwarkLogic(MoudlePlay);
                }

                return m_uiWorldBossRankAwarkLogic;
            }
        }

        public UiWorldBossUnderWayLogic UiWorldBossUnderWay
        {
            get
            {
                if (m_uiWorldBossUnderWayLogic == null)
                {
                    m_uiWorldBossUnderWayLogic = new UiWorldBossUnderWayLogic(MoudlePlay);
                }

                return m_uiWorldBossUnderWayLogic;
            }
        }


        //当前在世界Boss战斗中
        public bool InWorldBossCombat 
        { 
            get 
            { 
                return EWorldBossState == WorldBossState.InCombat; 
            } 
        }


        public WorldBossHistoryInfo aWorldBossHistorInfo
        { 
            get 
            { 
                return m_aWorldBossHistorInfo;
            }           
        }


        public WorldBossCombatInfo aWorldBossCombatInfo
        {
            get
            {
                return m_aWorldBossCombatInfo;
            }
        }


        public WorldBossState EWorldBossState { get { return m_eWorldBossState; } }

        #region 重载的系统方法
        /// <summary>
        /// Registers the four message handlers and the map-change listener; Release must remove the
        /// same handlers under the same message ids.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SBigBossMainUiInfoMsg1565>(1565, HandleAddWorldBossRankInfo);

            ATPackage.Instance.RegistResponseCallback<SBigBossRewardUiInfoMsg1570>(1570, HandleWorldBossReward);

            ATPackage.Instance.RegistResponseCallback<SBigBossRoleResultListMsg1561>(1561, HandleWorldBossCombatRankInfo);
  
            ATPackage.Instance.RegistResponseCallback<SBigBossJoinFightInfoMsg1567>(1567,HandleEnterWorldBoss);

            MoudlePlay.EventChangingMap += EventChangingMap;

            base.Create();
        }

        /// <summary>
        /// Ranking data and state are reset before the handlers are unregistered.
        /// </summary>
        public override void Release()
        {
            ClearWorldBossRank();

            ATPackage.Instance.UnregistResponseCallBack<SBigBossMainUiInfoMsg1565>(1565, HandleAddWorldBossRankInfo);

            ATPackage.Instance.UnregistResponseCallBack<SBigBossRewardUiInfoMsg1570>(1570, HandleWorldBossReward);

            ATPackage.Instance.UnregistResponseCallBack<SBigBossRoleResultListMsg1561>(1561, HandleWorldBossCombatRankInfo);

            ATPackage.Instance.UnregistResponseCallBack<SBigBossJoinFightInfoMsg1567>(1567, HandleEnterWorldBoss);

            MoudlePlay.EventChangingMap -= EventChangingMap;

            base.Release();
        }



        /// <summary>
        /// Leaving a map during combat resets the state, restores the Quest page and closes the
        /// under-way panel and the instance window, while the history is kept. After the activity
        /// is over, it closes every world boss window and drops the ranking data. In every case the
        /// combat ranking is dropped.
        /// </summary>
        private void EventChangingMap()
        {
            if (InWorldBossCombat)
            {
                m_eWorldBossState = WorldBossState.None;

                CGameMaster.Instance.MoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.Quest);
                if (UiWorldBossUnderWay.IsShowing)
                {
                    UiWorldBossUnderWay.Close();
                }

                if (MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
                {
                    MoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.WorldBoss);
                }         
            }
            else if (m_eWorldBossState == WorldBossState.Over)
            {
                m_eWorldBossState = WorldBossState.None;

                // Closing the windows goes through the lazy properties, so any panel not yet
                // created is created here before being checked.
                CloseWorldBossSence();

                ClearWorldBossRank();

                if (MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
                {
                    MoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.WorldBoss);
                }         
            }
            m_aWorldBossCombatInfo = null;
        }

        /// <summary>
        /// On reconnect, held data and state are reset before the world boss windows are closed.
        /// </summary>
        public override void ReconnectSuccess()
        {
            ClearWorldBossRank();

            CloseWorldBossSence();
            
            base.ReconnectSuccess();
        }

        /// <summary>
        /// Closes the under-way, rank reward, finish and entrance panels, each only if it is
        /// showing.
        /// </summary>
        private void CloseWorldBossSence()
        {
            if (UiWorldBossUnderWay.IsShowing)
            {
                UiWorldBossUnderWay.Close();
            }

            if (UiWorldBossRankAwark.IsShowing)
            {
                UiWorldBossRankAwark.Close();
            }
      
            if (UiWorldBossFinish.IsShowing)
            {
                UiWorldBossFinish.Close();
            }

            if (UiWorldBossEntrance.IsShowing)
            {
                UiWorldBossEntrance.Close();
            }
        }


        /// <summary>
        /// Resets the state to None and the left page to Quest and drops the history and combat
        /// data; the finish info is kept here, since it is cleared in LeaderWorldBossCombat and
        /// replaced in HandleWorldBossReward.
        /// </summary>
        private void ClearWorldBossRank()
        {
            CGameMaster.Instance.MoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.Quest);

            m_eWorldBossState = WorldBossState.None;

            if (aWorldBossHistorInfo != null)
            {
                aWorldBossHistorInfo.Release();
            }
            m_aWorldBossHistorInfo = null;
            m_aWorldBossCombatInfo = null;
        }


        //离开世界Boss战斗，清空数据并退出副本
        public void LeaderWorldBossCombat()
        {
            // Resets the state, drops the finish and combat data and closes the instance window,
            // and only then sends the quit-instance message; the history data is kept.
            CGameMaster.Instance.MoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.Quest);
            m_eWorldBossState = WorldBossState.None;

            m_aWorldBossFinishInfo = null;
            m_aWorldBossCombatInfo = null;


            if (MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.WorldBoss);
            }

            if (MoudlePlay.InstanceLogic != null)
            {
                MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            }
        }

        #endregion


        /// <summary>
        /// Requests the next page of a ranking. For example, in the Over state with 20 player rows
        /// in the finish info, it sends startIndex 20 and endIndex 40; with nothing held it sends 0
        /// to 20, and any other rank type also starts at 0.
        /// </summary>
        public void SendWorldBossRankInfo(E_WorldBossRankType eType)
        {
            CBigBossMainUiInfoMsg1564 msg = new CBigBossMainUiInfoMsg1564();
            msg.type = (int) eType;
            int nOldNum = 0;
            
            // The holder counted depends on the state, matching the holder
            // HandleAddWorldBossRankInfo will append the reply to.
            bool bIsOver = m_eWorldBossState == WorldBossState.Over;
            switch (eType)
            {
                case E_WorldBossRankType.Player:
                    if (bIsOver && m_aWorldBossFinishInfo != null)
                    {
                       if (m_aWorldBossFinishInfo.ltPlayerWorldBossRank != null)
                       {
                           nOldNum = m_aWorldBossFinishInfo.ltPlayerWorldBossRank.Count;
                       }
                    }
                    else if(aWorldBossHistorInfo != null && aWorldBossHistorInfo.LtWorldBossPlayerRank != null)
                    {
                        nOldNum = aWorldBossHistorInfo.LtWorldBossPlayerRank.Count;
                    }
                    break;

                case E_WorldBossRankType.Union:
                    if (bIsOver && m_aWorldBossFinishInfo != null)
                    {
                        if (m_aWorldBossFinishInfo.ltUnionWorldBossRank != null)
                        {
                            nOldNum = m_aWorldBossFinishInfo.ltUnionWorldBossRank.Count;
                        }
                    }
                    else if (aWorldBossHistorInfo != null && aWorldBossHistorInfo.LtWorldBossUnionRank != null)
                    {
                        nOldNum = aWorldBossHistorInfo.LtWorldBossUnionRank.Count;
                    }
                    break;
            }

            msg.startIndex = nOldNum;
            msg.endIndex = nOldNum + nSendWorldBossRankNum;
            // The reply comes back as message 1565 and is handled by HandleAddWorldBossRankInfo.
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);

        }

        /// <summary>
        /// Asks to join the fight; the reply, message 1567, is handled by HandleEnterWorldBoss.
        /// </summary>
        public void SendEnterWorldBoss()
        {
            CBigBossJoinFightInfoMsg1566 msg = new CBigBossJoinFightInfoMsg1566();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
        }

        //请求回来的世界boss信息,回添加到对应的列表中
        private void HandleAddWorldBossRankInfo(SBigBossMainUiInfoMsg1565 msg)
        {
            // The numeric type is cast back so the refresh event can report which ranking changed.
            E_WorldBossRankType eType = (E_WorldBossRankType) msg.type;

            // In the Over state, the page is appended to the finish info when one exists and is
            // otherwise not stored; in any other state, the history holder is created on first
            // use.
            if (m_eWorldBossState == WorldBossState.Over)
            {
                if (m_aWorldBossFinishInfo != null)
                {
                    m_aWorldBossFinishInfo.AddWorldBossRankInfo(msg);
                }

            }
            else
            {
                if (m_aWorldBossHistorInfo == null)
                { 
                    m_aWorldBossHistorInfo = new WorldBossHistoryInfo();
                }

                m_aWorldBossHistorInfo.AddWorldBossRankInfo(msg);
            }


            if (EventRefreshWorldBossRank != null)
            {
                EventRefreshWorldBossRank(eType);
            }
        }

        //世界boss结束，返回的结果
        private void HandleWorldBossReward(SBigBossRewardUiInfoMsg1570 msg)
        {
            // Restores the Quest page and closes the under-way panel before the results window is
            // opened.
            CGameMaster.Instance.MoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.Quest);
           
            if (UiWorldBossUnderWay.IsShowing)
            {
                UiWorldBossUnderWay.Close();
            }

            // This resets the state to None and drops history and combat data; the state is set to
            // Over only afterwards, so later 1565 pages go into the new finish info.
            ClearWorldBossRank();


            m_aWorldBossFinishInfo = new WorldBossFinishInfo(msg);

            m_eWorldBossState = WorldBossState.Over;
            UiWorldBossFinish.Open(m_aWorldBossFinishInfo);
        }

        //请求回来的世界boss的排行榜
        private void HandleWorldBossCombatRankInfo(SBigBossRoleResultListMsg1561 msg)
        {
            // The first 1561 reply builds the holder and later ones refill it in place, so the UI
            // can keep its list references.
            if (aWorldBossCombatInfo == null)
            {
                m_aWorldBossCombatInfo = new WorldBossCombatInfo(msg);
            }
            else
            {
                aWorldBossCombatInfo.SetUp(msg);
            }

            if (EventRefreshWorldBossConbatRank != null)
            {
                EventRefreshWorldBossConbatRank();
            }
        }

        /// <summary>
        /// Marks the fight as entered, closes the entrance panel, and then opens the under-way
        /// panel with the boss name and the fight values from the message before switching the left
        /// page to WorldBoss.
        /// </summary>
        private void HandleEnterWorldBoss(SBigBossJoinFightInfoMsg1567 msg)
        {
            m_eWorldBossState = WorldBossState.InCombat;
            if (UiWorldBossEntrance.IsShowing)
            {
                UiWorldBossEntrance.Close();
            }

            MonsterData aMonsterData = null;
            string nMonsterName = "";
            // The boss name is looked up in MonsterData by the configured boss id; when there is
            // no entry, the name keeps its initial value.
            if (AData<MonsterData>.Dict.TryGetValue(WorldBossConfigData.Get().nWorldBossId, out aMonsterData))
            {
                if (aMonsterData != null)
                {
                    nMonsterName = aMonsterData.name;
                }
            }

            UiWorldBossUnderWay.ShowOpen(nMonsterName ,msg.id,msg.hasTime, msg.emboldenCount, msg.hp);
            CGameMaster.Instance.MoudlePlay.UIMainWnd.LeftLogic.SetPage(MainWndLeftPageType.WorldBoss);
        }


        public delegate void DelegateRefreshWorldBossState(WorldBossState eState);

        public delegate void DelegateRefreshWorldBossRank(E_WorldBossRankType eType);

        public delegate void DelegateRefreshWorldBossConbatRank();
       
    }
}
