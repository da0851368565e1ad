/*
 * Holds the constructor and shared state of the play module. Read-only properties hand out the
 * gameplay logic objects from their backing fields. theCurShowState records the current and
 * previous main-center button state and raises a callback for three of its values. The remaining
 * fields keep flags, job-change data, timers and asset dictionaries for the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Ui;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
	//逻辑主层
	public partial class CMoudlePlay : IMoudle
	{
		public List<bool> allTheVipLevelState = new List<bool>(); 
        //下面是游戏逻辑。
        public CLogicOperateExtend          LogicOperateExtend      { get { return m_LogicOperateExtend; } }//副本操作扩展

        public CLogicFootMark               LogicFootMark           { get { return m_LogicFootMark; } }//足迹
        public CLogicActivityFestival       LogicActivityFestival   { get { return m_LogicActivityFestival; } }//节日活动
        public CLogicFaQi                   LogicFaQi               { get { return m_LogicFaQi; } }//法起
        public CLogicRaidersLostArk         LogicRaidersLostArk     { get { return m_LogicRaidersLostArk; } }//夺宝奇兵
        public CLogicAdverisement           LogicAdverisement       { get { return m_LogicAdverisement; } }
        public CLogicNewMouthCard           LogicNewMouthCard       { get { return m_NewMouthCard; } }

        public CLogicSnowMan                LogicSnowMan            { get { return m_snowMan; } }

        public CLogicFollowPet              LogicFollowPet          { get { return m_followPet; } }

        public CLogicSoloBoss               LogicSoloBoss           { get { return m_soloBoss; } }

        public CLogicPopularize             LogicPopularize         { get { return m_Popularize; } }

        public CLogicPersonalDungeon        LogicPersonalDungeon    { get { return m_aLogicPersonalDungeon; } }//个人副本

        public CLogicFlagCapture            LogicFlagCapture        { get { return m_FlagCapture; } }//插旗子玩法
        public CLogicRankActivity           LogicRankActivity       { get { return m_RnakActivity; } }

        /// <summary>
        /// Returns the state held before the latest assignment to theCurShowState; it has no
        /// setter, so only that setter moves it.
        /// </summary>
        public E_MainCenterBtnState last_theCurShowState
        {
            get { return m_last_theCurShowState; }
        }
        /// <summary>
        /// Each assignment may first raise a callback, then always shifts the stored current state
        /// into the previous slot and stores the new value as current.
        /// </summary>
        public E_MainCenterBtnState theCurShowState
        {
            set
            {
                // The test compares against the previous state, not the current one. For example,
                // with previous Loading_show and current The_Compass, assigning The_Compass again
                // still raises OnValueChangeTo_The_Compass.
                if (m_last_theCurShowState != value)
                {
                    // Only The_Compass, Talk_Handel_show and Loading_show raise callbacks, and
                    // each callback is skipped when nothing has subscribed. Any other value only
                    // updates the stored states.
                    if (value ==E_MainCenterBtnState.The_Compass)
                    {
                        if (OnValueChangeTo_The_Compass != null)
                        {
                            OnValueChangeTo_The_Compass();
                        }
                    }
                    else if (value == E_MainCenterBtnState.Talk_Handel_show)
                    {
                        if (OnValueChangeTo_Talk_Handel_show != null)
                        {
                            OnValueChangeTo_Talk_Handel_show();
                        }
                    }
                    else if (value == E_MainCenterBtnState.Loading_show)
                    {
                        if (OnValueChangeTo_Loading_show != null)
                        {
                            OnValueChangeTo_Loading_show();
                        }
                    }
                }
                // Runs even when no callback fired, so assigning the same value twice leaves the
                // previous and current states equal.
                m_last_theCurShowState=m_theCurShowState;
                m_theCurShowState = value;
            }
            get { return m_theCurShowState; }
        }
		/// <summary>
		/// Holds logic objects through their CLogicBase type and starts empty.
		/// </summary>
		List<CLogicBase> m_ltLogic = new List<CLogicBase>();
        /// <summary>
        /// Only stores the game master; no logic object is created here.
        /// </summary>
        public CMoudlePlay(CGameMaster aGameMaster)
        {
            m_aGameMaster = aGameMaster;
        }

        
        //是否显示入城后交易屏蔽公告
        private bool m_bShowNotice = true;
        RefValueType<bool> aChangeMap = new RefValueType<bool>(); 
        private bool m_bAheadLoadFinish = true;

        //是否需要进行强制更新
        public bool m_bNeedOpenDownloadWIndow = true;

        //转职信息
        public Dictionary<int,int> m_TurnJobInfo = new Dictionary<int, int>();
        object delayUpgradeSkill = new object();
        List<SkillUpdateInfo> tempList = new List<SkillUpdateInfo>();

        RefValueType<bool> aRefBoolValue = new RefValueType<bool>();

        object phonecdobject = new object();

        TimeCallBack.Timer m_expressTimer = new TimeCallBack.Timer();

        /// <summary>
        /// 阵营ID
        /// </summary>
        int SelectedCampID = 3;
        
        /// <summary>
        /// Both camp fields start at the same value, so the selected and last camp agree until one
        /// of them is assigned.
        /// </summary>
        int LastCamp = 3;

        AutoStateModel _autoStateModel = new AutoStateModel();
        
        /// <summary>
        /// 衣服是否可强化状态
        /// </summary>
        public bool bShowEquipRefineWarningBindTip = true;

        /// <summary>
        /// m_dictAssets maps a string key to a loaded Unity object, and m_dictAssetLoadTask maps a
        /// string key to a DelegateAssetLoaded; both start empty.
        /// </summary>
        Dictionary<string, UnityEngine.Object> m_dictAssets = new Dictionary<string, UnityEngine.Object>();
        Dictionary<string, DelegateAssetLoaded> m_dictAssetLoadTask = new Dictionary<string, DelegateAssetLoaded>();
    }

}
