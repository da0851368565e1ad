/*
 * Client-side logic for the flag-capture activity. Create subscribes to map changes and registers
 * handlers for eleven server message ids, and Release unregisters the same ones, stops both timers
 * and resets the data. Server replies update the state fields and either raise events for
 * subscribers or drive UI logic objects that are created on first access. The public C… methods
 * each send one request. An entry notice (2777) asks the player to confirm; OnOk sends 2778 and
 * sets IsShowRulePanel, which the next 2791 uses to open the rule window. 2791 also stores the
 * start and end times and arms repeating polls or countdowns, and 2788 builds the results and
 * opens the result window.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    public class CLogicFlagCapture : CLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;

        private bool m_IsApplied; //是否报名
        private FlagCaptureState m_State;
        private int m_lastTime;
        /// <summary>
        /// 1 means auto sign-up is on (see AutoApplyState); set by the 2782 reply and, ahead of any
        /// reply, by CAutoSeizeFlagOperateMsg2774.
        /// </summary>
        private int m_AutoApplyState; //自动报名
        /// <summary>
        /// Taken from isShowAutoButton in 2776; 1 means show.
        /// </summary>
        private int m_AutoApplyShow; //是否显示自动报名
        /// <summary>
        /// Assigned from isSign in the 2776 reply.
        /// </summary>
        private bool m_hadApplyNow; //是否是重连了

        private FlagCaptureBattleAllInfo m_FlagCaptureBattleInfo;

        /// <summary>
        /// Owner keys for TimeCallBack, so StopAllSelf can cancel the start poll and the end poll
        /// independently.
        /// </summary>
        private object objstart = new object();
        private object objEnd = new object();
        public CLogicFlagCapture(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        #region 基础数据
        public bool IsApplied
        {
            get { return m_IsApplied; }
        }

        public FlagCaptureState State
        {
            get { return m_State; }
        }

        public int LastTime
        {
            get { return m_lastTime; }
        }

        public bool AutoApplyState
        {
            get { return m_AutoApplyState == 1; }
        }

        public bool AutoApplyShow
        {
            get { return m_AutoApplyShow == 1; }
        }

        public bool HadApplyNow
        {
            get { return m_hadApplyNow; }
        }
        #endregion

        /// <summary>
        /// Created on first access; after Relese the object stays but its list and self model are
        /// null.
        /// </summary>
        public FlagCaptureBattleAllInfo FlagCaptureBattleInfo
        {
            get
            {
                if (m_FlagCaptureBattleInfo == null)
                {
                    m_FlagCaptureBattleInfo = new FlagCaptureBattleAllInfo();
                }
                return m_FlagCaptureBattleInfo;
            }
        }

        #region 战斗结果
        /// <summary>
        /// Rebuilt by each 2788 reply; null before the first one and after ReleseData.
        /// </summary>
        private List<FlagCaptureModelInfo> lt_result;
        /// <summary>
        /// Copy of the rank-1 entry of the last 2788 that had one; a reply without rank 1 leaves
        /// the previous value.
        /// </summary>
        private FlagCaptureModelInfo MVP_result;
        private FlagCaptureModelInfo _info;

        /// <summary>
        /// battleResult from the last 2788 reply.
        /// </summary>
        public int BattleResult
        {
            get;
            private set;
        }

        public List<FlagCaptureModelInfo> Lt_Result
        {
            get
            {
                return lt_result;
            }
        }

        public FlagCaptureModelInfo MVPResult
        {
            get
            {
                return MVP_result;
            }
        }

        public FlagCaptureModelInfo RoleInfo
        {
            get
            {
                return _info;
            }
        }

        #endregion

        /// <summary>
        /// 战斗结束时间
        /// </summary>
        private long BattleEndTime;
        /// <summary>
        /// Server-time millisecond stamps from 2791, compared with
        /// CGameMaster.Instance.CurServerTimeMS by the polls.
        /// </summary>
        private long BattleStartTime;

        /// <summary>
        /// Set when this client sends 2778, consumed by the next 2791 so the rule window opens
        /// once.
        /// </summary>
        private bool IsShowRulePanel;

        /// <summary>
        /// 进入活动触发
        /// </summary>
        public System.Action<FlagCaptureState, int,bool> EventRefreshMainState;
        public System.Action<bool> EventApplySucess;
        public System.Action EvnetRefrshAutoApplyState;
        public System.Action EventRefreshBattleData;
        public System.Action EventRefreshSelfBattleData;
        public System.Action<int> EventRefreshFlagEffect;
        /// <summary>
        /// Raised by 2798 with role id, sprite type, marker and battle relation.
        /// </summary>
        public System.Action<int,CSprite.ESpriteType,int, int> EventRefreshMapIcon;
        #region UI主逻辑
        private UiFlagCaptureMainLogic m_UiFlagCaptureMainLogic;
        /// <summary>
        /// Each UI logic below is created on first access with the play module; merely reading
        /// IsShowing through these properties creates the object.
        /// </summary>
        public UiFlagCaptureMainLogic UiFlagCaptureMainLogic
        {
            get
            {
                if (m_UiFlagCaptureMainLogic == null)
                {
                    m_UiFlagCaptureMainLogic = new UiFlagCaptureMainLogic(m_iMoudlePlay);
                }
                return m_UiFlagCaptureMainLogic;
            }
        }
        #endregion
        #region 奖励ui框
        private UiFlagCaptureAwardLogic m_UiFlagCaptureAwardLogic;
        public UiFlagCaptureAwardLogic UiFlagCaptureAwardLogic
        {
            get
            {
                if (m_UiFlagCaptureAwardLogic == null)
                {
                    m_UiFlagCaptureAwardLogic = new UiFlagCaptureAwardLogic(m_iMoudlePlay);
                }
                return m_UiFlagCaptureAwardLogic;
            }
        }
        #endregion

        #region 战斗提示界面
        private UiFlagCaptureBattleTipLogic m_UiFlagCaptureBattleTipLogic;
        public UiFlagCaptureBattleTipLogic UiFlagCaptureBattleTipLogic
        {
            get
            {
                if (m_UiFlagCaptureBattleTipLogic == null)
                {
                    m_UiFlagCaptureBattleTipLogic = new UiFlagCaptureBattleTipLogic(m_iMoudlePlay);
                }
                return m_UiFlagCaptureBattleTipLogic;
            }
        }
        #endregion

        #region MVP界面
        private UiFlagCaptureMvpWndLogic m_UiFlagCaptureMvpWndLogic;
        public UiFlagCaptureMvpWndLogic UiFlagCaptureMvpWndLogic
        {
            get
            {
                if (m_UiFlagCaptureMvpWndLogic == null)
                {
                    m_UiFlagCaptureMvpWndLogic = new UiFlagCaptureMvpWndLogic(m_iMoudlePlay);
                }
                return m_UiFlagCaptureMvpWndLogic;
            }
        }
        #endregion

        #region 战斗规则
        private UiFlagCaptureRuleWinLogic m_UiFlagCaptureRuleWinLogic;
        public UiFlagCaptureRuleWinLogic UiFlagCaptureRuleWinLogic
        {
            get
            {
                if (m_UiFlagCaptureRuleWinLogic == null)
                {
                    m_UiFlagCaptureRuleWinLogic = new UiFlagCaptureRuleWinLogic(m_iMoudlePlay);
                }
                return m_UiFlagCaptureRuleWinLogic;
            }
        }
        #endregion



        /// <summary>
        /// The constructor calls Relese, so the list and self model start null; the list exists
        /// only after SetFlagCaptureBattleModelList.
        /// </summary>
        public class FlagCaptureBattleAllInfo
        {
            public FlagCaptureBattleAllInfo()
            {
                Relese();
            }
            private List<FlagCaptureModelInfo> lt_FlagCaptureModelInfo; //所有活动玩家信息
            public FlagCaptureModelInfo FlagCaptureSelfModel //自己信息
            {
                get;
                private set;
            }

            public List<FlagCaptureModelInfo> Lt_FlagCaptureModelInfo
            {
                get
                {
                    return lt_FlagCaptureModelInfo;
                }
            }

            /// <summary>
            /// A null info keeps the previous self model.
            /// </summary>
            public void SetSelfModel(message.SeizeFlagRankInfo info)
            {
                if (info != null)
                {
                    FlagCaptureSelfModel = new FlagCaptureModelInfo(info);
                }
            }

            /// <summary>
            /// Only updates when a self model was set by 2784; the int point widens into the long
            /// m_mark.
            /// </summary>
            public void SetSelfModelValue(int value)
            {
                if (FlagCaptureSelfModel != null)
                {
                    FlagCaptureSelfModel.SetMark(value);
                }
            }

            /// <summary>
            /// The list is reused rather than replaced, and a null input yields an empty list, not
            /// null.
            /// </summary>
            public void SetFlagCaptureBattleModelList(List<message.SeizeFlagRankInfo> lt_BossLists)
            {
                if (lt_FlagCaptureModelInfo == null)
                {
                    lt_FlagCaptureModelInfo = new List<FlagCaptureModelInfo>();
                }
                else
                {
                    lt_FlagCaptureModelInfo.Clear();
                }
                if (lt_BossLists != null)
                {
                    for (int i = 0; i < lt_BossLists.Count; i++)
                    {
                        lt_FlagCaptureModelInfo.Add(new FlagCaptureModelInfo(lt_BossLists[i]));
                    }
                }
            }
            public void Relese()
            {
                lt_FlagCaptureModelInfo = null;
                FlagCaptureSelfModel = null;
            }
        }
        /// <summary>
        /// A copy of one SeizeFlagRankInfo; the message is dereferenced directly, and m_Avatar
        /// stays null when it has no avatar.
        /// </summary>
        public class FlagCaptureModelInfo
        {
            public string m_name = string.Empty; // 名字
            public int m_nRank;// 排名
            public int m_roleID; //角色ID
            public int m_killNum; //击杀人数
            public long m_mark; //所获旗帜
            public int isType; //这个角色在游戏中的派系 0是攻 1是守
            public CAvatar m_Avatar; //角色结构体，用于显示角色穿戴信息
            public int Power; //角色战力
            public FlagCaptureModelInfo(message.SeizeFlagRankInfo msg)
            {
                m_nRank = msg.rank;
                m_roleID = msg.roleId;
                m_name = msg.name;
                m_mark = msg.point;
                m_killNum = msg.killNum;
                isType = msg.campId;
                Power = msg.power;
                if (msg.avatar != null)
                {
                    m_Avatar = new CAvatar();
                    m_Avatar.GetAvatarListByMessage(msg.avatar);
                }
            }

            public void SetMark(int value)
            {
                m_mark = value;
            }
        }

		/// <summary>
		/// Each registration here has a matching UnregistResponseCallBack in Release with the same
		/// id and handler; a handler added to one must be added to the other.
		/// </summary>
		public override void Create()
        {
			m_iMoudlePlay.EventChangingMapFinish += ChangeMap;
            //Net：请求进入夺帜战活动
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SStartSignSeizeFlagResultMsg2773>(2773, HandleSStartSignSeizeFlagResultMsg2773);

            //Net：响应玩家进入夺帜战报名活动界面
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SResponseSeizeFlagActMsg2776>(2776, HandleSResponseSeizeFlagActMsg2776);

            //Net:通知客户端进入夺帜战战场
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSendSeizeFlagBattleMsg2777>(2777, HandleSSendSeizeFlagBattleMsg2777);

            //Net：响应玩家服务器自动报名状态请求
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SGetAutoSeizeFlagBattleStateResult2782>(2782, HandleSGetAutoSeizeFlagBattleStateResult2782);

            //Net：响应玩家进入战场时击杀榜信息请求
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SResponseSeizeFlagPointList2784>(2784, HandleSResponseSeizeFlagPointList2784);

            //Net：使用补给返回
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SUseSeizeFlagSupplyResult2786>(2786, HandleSUseSeizeFlagSupplyResult2786);

            //Net：玩家战场信息返回
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSeizeFlagBattleInfo2787>(2787, HandleSSeizeFlagBattleInfo2787);

            //Net:响应玩家战场点数排名
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SResponseSeizeFlagPointMsg2790>(2790, HandleSSResponseSeizeFlagPointMsg2790);

            //Net：通知玩家进入战场界面
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SEnterSeizeFlagBattleMsg2791>(2791, HandleSSEnterSeizeFlagBattleMsg2791);

            //Net：响应客户轻回复战斗结束排名
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSeizeFlagBattleEndRankListMsg2788>(2788, HandleSSSeizeFlagBattleEndRankListMsg2788);

            //响应玩家位置旗帜信息变化
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSeizeFlagRoleFlagChangeMsg2798>(2798, HandleSSeizeFlagRoleFlagChangeMsg2798);
            // The base Create runs after every handler is registered.
            base.Create();
        }

        public override void Release()
        {
            m_iMoudlePlay.EventChangingMapFinish -= ChangeMap;
            //Net：请求进入夺帜战活动
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SStartSignSeizeFlagResultMsg2773>(2773, HandleSStartSignSeizeFlagResultMsg2773);

            //Net：响应玩家进入夺帜战报名活动界面
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SResponseSeizeFlagActMsg2776>(2776, HandleSResponseSeizeFlagActMsg2776);

            //Net:通知客户端进入夺帜战战场
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSendSeizeFlagBattleMsg2777>(2777, HandleSSendSeizeFlagBattleMsg2777);

            //Net：响应玩家服务器自动报名状态请求
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SGetAutoSeizeFlagBattleStateResult2782>(2782, HandleSGetAutoSeizeFlagBattleStateResult2782);

            //Net：响应玩家进入战场时击杀榜信息请求
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SResponseSeizeFlagPointList2784>(2784, HandleSResponseSeizeFlagPointList2784);

            //Net：使用补给返回
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SUseSeizeFlagSupplyResult2786>(2786, HandleSUseSeizeFlagSupplyResult2786);

            //Net：玩家战场信息返回
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSeizeFlagBattleInfo2787>(2787, HandleSSeizeFlagBattleInfo2787);

            //Net:响应玩家战场点数排名
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SResponseSeizeFlagPointMsg2790>(2790, HandleSSResponseSeizeFlagPointMsg2790);

            //Net：通知玩家进入战场界面
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SEnterSeizeFlagBattleMsg2791>(2791, HandleSSEnterSeizeFlagBattleMsg2791);

            //Net：响应客户轻回复战斗结束排名
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSeizeFlagBattleEndRankListMsg2788>(2788, HandleSSSeizeFlagBattleEndRankListMsg2788);

            //Net：响应玩家位置旗帜信息变化
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSeizeFlagRoleFlagChangeMsg2798>(2798, HandleSSeizeFlagRoleFlagChangeMsg2798);

            // The polls are stopped before ReleseData zeroes the times they read.
            TimeCallBack.StopAllSelf(objstart);
            TimeCallBack.StopAllSelf(objEnd);
            ReleseData();
            base.Release();

        }

        /// <summary>
        /// Resets state to NoOpen and clears the battle info and result list; m_hadApplyNow,
        /// MVP_result, _info and BattleResult keep their values.
        /// </summary>
        private void ReleseData()
        {
            IsShowRulePanel = false;
            BattleEndTime = 0;
            BattleStartTime = 0;
            m_lastTime = 0;
            m_AutoApplyState = 0;
            m_AutoApplyShow = 0;
            m_State = FlagCaptureState.NoOpen;
            // Going through the property creates the info object if it does not exist yet.
            FlagCaptureBattleInfo.Relese();
            lt_result = null;
        }

        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
            ReleaseInfo();
        }

        private void ReleaseInfo()
        {

        }

        private void ChangeMap()
        {
            // The MVP window and the panorama map are closed on every completed map change, in or
            // out of the activity map.
            if (UiFlagCaptureMvpWndLogic.IsShowing)
            {
                UiFlagCaptureMvpWndLogic.Close();
            }
            if (m_iMoudlePlay.UiPanoramaMapLogic.IsShowing)
            {
                m_iMoudlePlay.UiPanoramaMapLogic.Close();
            }
            // Leaving a map whose world_type is not 33 stops the start and end polls and closes the battle
            // tip panel; the MVP and map windows are closed on every map change.
            if (!IsInFlagCaptrueType)
            {
                TimeCallBack.StopAllSelf(objstart);
                TimeCallBack.StopAllSelf(objEnd);
                if (UiFlagCaptureBattleTipLogic.IsShowing)
                {
                    UiFlagCaptureBattleTipLogic.Close();
                }
            }
        }

        #region Net
        /// <summary>
        /// Net：响应玩家位置旗帜信息变化
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSSeizeFlagRoleFlagChangeMsg2798(message.SSeizeFlagRoleFlagChangeMsg2798 obj)
        {
            if(EventRefreshMapIcon!=null)
            {
                // spriteType arrives as a number and is cast to CSprite.ESpriteType.
                EventRefreshMapIcon(obj.roleId, (CSprite.ESpriteType)obj.spriteType,obj.marker, obj.battleRelation);
            }
        }

        /// <summary>
        /// Net:通知玩家进入战场界面
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSSEnterSeizeFlagBattleMsg2791(message.SEnterSeizeFlagBattleMsg2791 obj)
        {
            // The same four values are passed either way; only a panel that is not already showing
            // gets opened.
            if (UiFlagCaptureBattleTipLogic.IsShowing)
            {
                UiFlagCaptureBattleTipLogic.SetTimedata(obj.battleEndTime, obj.ownerPoint, obj.enemyPoint, obj.supplys);
            }
            else
            {
                UiFlagCaptureBattleTipLogic.SetTimeAndOpen(obj.battleEndTime, obj.ownerPoint, obj.enemyPoint, obj.supplys);
            }
            // Only the 2791 that follows this client's own 2778 opens the rules; any later 2791
            // does not.
            if (IsShowRulePanel)
            {
                UiFlagCaptureRuleWinLogic.Open();
                IsShowRulePanel = false;
            }
            BattleEndTime = obj.battleEndTime;
            BattleStartTime = obj.battleBeginTime;
            // Cancelling the earlier start poll keeps repeated 2791 messages from stacking
            // pollers.
            TimeCallBack.StopAllSelf(objstart);
            // Example: a begin time 60000 ms ahead gives 60, above 11, so a repeating poll is
            // started; 8500 ms gives 8 and the countdown opens at once with 8; a past or current
            // begin time arms nothing.
            long time_into_battle_start = obj.battleBeginTime - CGameMaster.Instance.CurServerTimeMS;
            if (time_into_battle_start > 0)
            {
                // Integer division truncates, so 11999 ms gives 11 and opens the countdown
                // directly, while 12000 ms gives 12 and starts the poll.
                if ((int)(time_into_battle_start / 1000) > 11)
                {
                    TimeCallBack.BeginForNormalCallBack(objstart, 1, RefresStartTime, TimeCallBack.E_Style.E_Style_Repeat);
                }
                else
                {
                    MoudlePlay.UICountDownLogic.Open(time_into_battle_start / 1000, E_CountDownType.StartBattle, (int)(time_into_battle_start / 1000));
                }
            }
            // Same pattern for the end of the battle, keyed on objEnd; like the start poll, it is
            // stopped when the player leaves the map.
            TimeCallBack.StopAllSelf(objEnd);
            // Example: 300000 ms left gives 300, above 11, so the end poll starts; 5000 ms left
            // opens the End countdown with 5.
            long time_into_battle_end = obj.battleEndTime - CGameMaster.Instance.CurServerTimeMS;
            if (time_into_battle_end  > 0)
            {
                if ((int)(time_into_battle_end / 1000) > 11)
                {
                    TimeCallBack.BeginForNormalCallBack(objEnd, 1, RefreshEndTime, TimeCallBack.E_Style.E_Style_Repeat);
                }  
                else
                {
                    MoudlePlay.UICountDownLogic.Open(time_into_battle_end / 1000, E_CountDownType.End, (int)(time_into_battle_end / 1000));
                }
            }      
        }

        /// <summary>
        /// Net:响应玩家战场点数排名
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSSResponseSeizeFlagPointMsg2790(message.SResponseSeizeFlagPointMsg2790 obj)
        {
            // Updates the tip panel's two scores from the left and right points.
            UiFlagCaptureBattleTipLogic.SetScore(obj.leftPoint, obj.rightPoint);
        }

        /// <summary>
        /// Net：响应客户轻回复战斗结束排名
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSSSeizeFlagBattleEndRankListMsg2788(message.SSeizeFlagBattleEndRankListMsg2788 obj)
        {
            // The list is reused, so a reference taken from Lt_Result sees the new contents.
            if (lt_result == null)
            {
                lt_result = new List<FlagCaptureModelInfo>();
            }
            else
            {
                lt_result.Clear();
            }
            if (obj.rankListInfos != null)
            {
                for (int i = 0; i < obj.rankListInfos.Count; i++)
                {
                    lt_result.Add(new FlagCaptureModelInfo(obj.rankListInfos[i]));
                    // The rank-1 entry is copied again as a separate instance for the MVP.
                    if (obj.rankListInfos[i].rank == 1)
                    {
                        MVP_result = new FlagCaptureModelInfo(obj.rankListInfos[i]);
                    }
                }
            }
            // With no obj.myself entry the local player's result is left empty.
            _info = obj.myself != null ? new FlagCaptureModelInfo(obj.myself) : null;
            BattleResult = obj.battleResult;

            // Closes the rule window if open, opens the win/lose window for FlagCapture with 30,
            // and closes the battle tip panel.
            if (UiFlagCaptureRuleWinLogic.IsShowing)
            {
                UiFlagCaptureRuleWinLogic.Close();
            }
            MoudlePlay.WinOrLoseResultLogic.Open(ECombatResult.FlagCapture, 30);
            UiFlagCaptureBattleTipLogic.Close();
        }

        /// <summary>
        /// Net：玩家战场信息
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSSeizeFlagBattleInfo2787(message.SSeizeFlagBattleInfo2787 obj)
        {
            // Only messages about the local role are handled; others are ignored, and obj.info is
            // dereferenced directly.
            if (obj.info.roleId == m_iMoudlePlay.RoleInfo.RoleId)
            {
                // Has no effect until a 2784 reply has set the self model.
                FlagCaptureBattleInfo.SetSelfModelValue(obj.info.point);
                //刷新界面
                if (EventRefreshSelfBattleData != null)
                {
                    EventRefreshSelfBattleData();
                }
                UiFlagCaptureBattleTipLogic.SetSupply(obj.info.supplys);
            }
        }

        /// <summary>
        /// Net：使用补给返回
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSUseSeizeFlagSupplyResult2786(message.SUseSeizeFlagSupplyResult2786 obj)
        {
            // Code 0 means success: the supply slot is locked and its data released; any other
            // code changes nothing.
            if (obj.code == 0)
            {
                UiFlagCaptureBattleTipLogic.SetSkillState(obj.supplyIndex, FlagCaptureBattleSkillState.Locking);
                UiFlagCaptureBattleTipLogic.ReleseSkillData(obj.supplyIndex);
            }
        }

        /// <summary>
        /// Net：响应玩家进入战场时击杀榜信息请求
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSResponseSeizeFlagPointList2784(message.SResponseSeizeFlagPointList2784 obj)
        {
            // A null myself keeps the previous self model, while the rank list is always replaced.
            FlagCaptureBattleInfo.SetSelfModel(obj.myself);
            FlagCaptureBattleInfo.SetFlagCaptureBattleModelList(obj.rankListInfos);
            //刷新界面
            if (EventRefreshBattleData != null)
            {
                EventRefreshBattleData();
            }
        }

        /// <summary>
        /// Net：响应玩家服务器自动报名状态请求
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSGetAutoSeizeFlagBattleStateResult2782(message.SGetAutoSeizeFlagBattleStateResult2782 obj)
        {
            // The server state overwrites the value set locally by CAutoSeizeFlagOperateMsg2774.
            m_AutoApplyState = obj.state;
            if (EvnetRefrshAutoApplyState != null)
            {
                EvnetRefrshAutoApplyState();
            }
        }

        /// <summary>
         /// Net:通知客户端进入夺帜战战场 
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSSendSeizeFlagBattleMsg2777(message.SSendSeizeFlagBattleMsg2777 obj)
        {

            // A player in a team goes through TeamLogic.EnterSingleCopy with OnOk; otherwise a
            // two-button message box calls OnCancle or OnOk. Either way, confirming sends 2778.
            if (MoudlePlay.TeamLogic.HaveTeam)
            {
                MoudlePlay.TeamLogic.EnterSingleCopy(OnOk, 90175730);
            }
            else
            {
                MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(90202199, 90202231, 90176770, 90176771, OnCancle, OnOk, true);
            }
        }


        /// <summary>
        /// Net:响应玩家进入夺帜战报名活动界面
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSResponseSeizeFlagActMsg2776(message.SResponseSeizeFlagActMsg2776 obj)
        {
            // actState is cast straight to FlagCaptureState.
            m_State = (FlagCaptureState)obj.actState;
            m_lastTime = obj.lastTime;
            m_AutoApplyShow = obj.isShowAutoButton;
            m_hadApplyNow = obj.isSign;
            if (EventRefreshMainState != null)
            {
                EventRefreshMainState(m_State,m_lastTime,AutoApplyShow);
            }
        }

        /// <summary>
        /// Net:响应进入夺帜战报名结果IMsg2773
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSStartSignSeizeFlagResultMsg2773(message.SStartSignSeizeFlagResultMsg2773 obj)
        {
            // Only a true result is handled: a notice is shown and EventApplySucess is raised with
            // false.
            if (obj.result == true)
            {
                m_iMoudlePlay.ShowNotice(90202205);
                if (EventApplySucess != null)
                {
                    EventApplySucess(false);
                }
            }
        }

        /// <summary>
        /// Net请求玩家战场点数，IMsg2789
        /// </summary>
        public void CRequestSeizeFlagPointMsg2789()
        {

            message.CRequestSeizeFlagPointMsg2789 msg = new message.CRequestSeizeFlagPointMsg2789();
            Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Net请求使用补给，IMsg2785
        /// </summary>
        public void CUseSeizeFlagSupplyMsg2785(int index)
        {

            message.CUseSeizeFlagSupplyMsg2785 msg = new message.CUseSeizeFlagSupplyMsg2785();
            msg.supplyIndex = index;
            Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Net请求玩家战场排名，IMsg2783
        /// </summary>
        public void CRequestSeizeFlagPointList2783()
        {

            message.CRequestSeizeFlagPointList2783 msg = new message.CRequestSeizeFlagPointList2783();
            Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Net请求报名自动报名，IMsg2774
        /// </summary>
        public void CAutoSeizeFlagOperateMsg2774()
        {

            message.CAutoSeizeFlagOperateMsg2774 msg = new message.CAutoSeizeFlagOperateMsg2774();
            // Toggle: when on (1), 0 is sent; otherwise 1 is sent. The local state changes before
            // the server replies.
            if (AutoApplyState)
            {
                msg.type = 0;
            }
            else
            {
                msg.type = 1;
            }
            m_AutoApplyState = msg.type;
            Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Net请求玩家进入夺帜战报名活动界面
        /// </summary>
        public void CRequestSeizeFlagActMsg2775()
        {

            message.CRequestSeizeFlagActMsg2775 msg = new message.CRequestSeizeFlagActMsg2775();
            Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Net请求进入夺帜战场世界
        /// </summary>
        public void CEnterSeizeFlagWorldMsg2778()
        {
            // The flag is set before sending so that the 2791 arriving after entry opens the
            // rules.
            IsShowRulePanel = true;
            message.CEnterSeizeFlagWorldMsg2778 msg = new message.CEnterSeizeFlagWorldMsg2778();
            Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Net请求玩家服务器自动报名状态
        /// </summary>
        public void CGetAutoSeizeFlagBattleStateMsg2781()
        {

            message.CGetAutoSeizeFlagBattleStateMsg2781 msg = new message.CGetAutoSeizeFlagBattleStateMsg2781();
            Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Net请求报名活动,IMsg2772
        /// </summary>
        public void CStartSignSeizeFlagMsg2772()
        {

            message.CStartSignSeizeFlagMsg2772 msg = new message.CStartSignSeizeFlagMsg2772();
            Net.ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }
        #endregion
        /// <summary>
        /// True only when the world and its template exist and world_type is 33; false otherwise.
        /// </summary>
        public bool IsInFlagCaptrueType
        {
            get
            {
                if (m_iMoudlePlay.World == null || m_iMoudlePlay.World.DatWorldTemplate == null)
                {
                    return false;
                }
                return m_iMoudlePlay.World.DatWorldTemplate.world_type == 33;
            }
        }

        #region 计时处理
        /// <summary>
        /// Used both by the message box and as the team-entry callback; it closes the box and
        /// requests entry.
        /// </summary>
        private void OnOk()
        {
            MoudlePlay.UiMessageBoxLogic.Close();
            CEnterSeizeFlagWorldMsg2778();
        }

        private void OnCancle()
        {
            MoudlePlay.UiMessageBoxLogic.Close();
        }

        private void RefresStartTime(object iTarget)
        {
            // The millisecond difference is cast to int before dividing. Example: 10500 ms gives
            // 10, below 11, so the poll stops and the countdown opens with 10. At exactly 11 the
            // poll keeps running until the value drops to 10.
            int time = (int)(BattleStartTime - CGameMaster.Instance.CurServerTimeMS) / 1000;
            if (time < 11)
            {
                TimeCallBack.StopAllSelf(objstart);
                MoudlePlay.UICountDownLogic.Open(time, E_CountDownType.StartBattle, time);
            }
        }

        private void RefreshEndTime(object iTarget)
        {
            // Does nothing until more than 3000 ms after battle start. After that, under 11
            // seconds left stops the poll and opens the End countdown, and otherwise any countdown
            // window still showing is closed on each tick.
            if (CGameMaster.Instance.CurServerTimeMS - BattleStartTime > 3000)
            {
                int time = (int)(BattleEndTime - CGameMaster.Instance.CurServerTimeMS) / 1000;
                if (time < 11)
                {
                    TimeCallBack.StopAllSelf(objEnd);
                    MoudlePlay.UICountDownLogic.Open(time, E_CountDownType.End, time);
                }
                else
                {
                    if (MoudlePlay.UICountDownLogic.IsShowing)
                    {
                        MoudlePlay.UICountDownLogic.Close();
                    }

                }
            }
        }
        #endregion
    }
}
