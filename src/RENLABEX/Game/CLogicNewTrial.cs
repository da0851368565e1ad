/*
 * Drives the new trial feature on the client. Create subscribes to the map-change event and
 * registers handlers for server messages 2327, 2331, 2333, 2338, 2341, 2344 and 2345, and Release
 * removes them and closes the result window. Request methods build and send start, buy-count and
 * first-pass reward messages. Handlers update a dictionary of NewTrialInfo seeded for four trial
 * types, open windows, set the auto-fight flag and forward some messages unchanged to public
 * events. The reward-status methods fill and query a dictionary of trial id to reward state kept
 * inside each NewTrialInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Ui;
using RENLABEX.Net;
using UnityEngine;
using message;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
	/// <summary>
	/// 新试炼
	/// </summary>
	public class CLogicNewTrial : CLogicBase
	{
		public delegate void DelegateShowCurrTrialReward(NewTrialRewardInfo infos);

		/// <summary>
		/// Seeded with one entry for each of four trial types. The indexer lookups below throw
		/// KeyNotFoundException for any type that was not seeded.
		/// </summary>
		public Dictionary<E_NewTrialType, NewTrialInfo> newTrialInfos;
		CMoudlePlay m_iMoudlePlay;
		public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
		/// <summary>
		/// Set by message 2327, and true only when its can field is 1.
		/// </summary>
		bool isNewTrialServer;

		public Action<int> EventRefreshTrialCount;
		public DelegateShowCurrTrialReward EventShowCurrTrialReward;
		public Action<SUpdateNewTranscriptMsg2341> EventUpdateNewTrial;
		public Action<SSendNewTranscriptSumTimeMsg2345> EventTrailSumTime;
		public Action<SUpdateNewTranscriptIndexMsg2344> EventTrialIndex;
		public Action OnNewTrialInit;
		public Action OnNewTrialExit;

		public CLogicNewTrial(CMoudlePlay aMoudlePlay)
		{
			newTrialInfos = new Dictionary<E_NewTrialType, NewTrialInfo> (){
				{E_NewTrialType.ExpTrial, new NewTrialInfo()},
				{E_NewTrialType.MountsTrial, new NewTrialInfo()},
				{E_NewTrialType.PetTrial, new NewTrialInfo()},
				{E_NewTrialType.BingYongTrial, new NewTrialInfo()}
			};
			m_iMoudlePlay = aMoudlePlay;
		}

		public bool IsNewTrialServer {
			get {
				return isNewTrialServer;
			}
		}

		UiNewTrialResultLogic m_InstanceResultFinishLogic;
		public UiNewTrialResultLogic InstanceResultFinishLogic
		{
			get { return m_InstanceResultFinishLogic; }
		}

		public override void Create()
		{
			// Removing the handler before adding it keeps a single subscription even if Create
			// runs more than once.
			m_iMoudlePlay.EventChangingMapFinish -= OnChangingMapFinish;
			m_iMoudlePlay.EventChangingMapFinish += OnChangingMapFinish;

			ATPackage.Instance.RegistResponseCallback<message.SSendServerResultMsg2327>(2327, HandleSendServerResult);
			ATPackage.Instance.RegistResponseCallback<message.SGetTranscriptRewardMsg2331>(2331, HandleTrialRewardResult);
			ATPackage.Instance.RegistResponseCallback<message.SBuyNormalTranscriptResultMsg2333>(2333, HandleBuyNormalTranscriptResult);
			ATPackage.Instance.RegistResponseCallback<message.SUpdateNewTranscriptMsg2341>(2341, HandleUpdateNewTranscriptMsg);
			ATPackage.Instance.RegistResponseCallback<SUpdateNewTranscriptIndexMsg2344>(2344, HandleSUpdateNewTranscriptIndex);
			ATPackage.Instance.RegistResponseCallback<SSendNewTranscriptSumTimeMsg2345>(2345, HandleSendNewTranscriptSumTimeMsg);
			ATPackage.Instance.RegistResponseCallback<SSatrtNormalTranscriptMsg2338>(2338, HandleSatrtNormalTranscript);
			base.Create();
		}
		public override void Release()
		{
			m_iMoudlePlay.EventChangingMapFinish -= OnChangingMapFinish;
			ATPackage.Instance.UnregistResponseCallBack<message.SSendServerResultMsg2327>(2327, HandleSendServerResult);
			ATPackage.Instance.UnregistResponseCallBack<SGetTranscriptRewardMsg2331>(2331, HandleTrialRewardResult);
			ATPackage.Instance.UnregistResponseCallBack<SBuyNormalTranscriptResultMsg2333>(2333, HandleBuyNormalTranscriptResult);
			ATPackage.Instance.UnregistResponseCallBack<SUpdateNewTranscriptMsg2341>(2341, HandleUpdateNewTranscriptMsg);
			ATPackage.Instance.UnregistResponseCallBack<SUpdateNewTranscriptIndexMsg2344>(2344, HandleSUpdateNewTranscriptIndex);
			ATPackage.Instance.UnregistResponseCallBack<SSendNewTranscriptSumTimeMsg2345>(2345, HandleSendNewTranscriptSumTimeMsg);
			ATPackage.Instance.UnregistResponseCallBack<SSatrtNormalTranscriptMsg2338>(2338, HandleSatrtNormalTranscript);
			// The result window is closed and dropped, so a later reward message builds a fresh
			// one.
			if (m_InstanceResultFinishLogic != null)
			{
				m_InstanceResultFinishLogic.Close();
				m_InstanceResultFinishLogic = null;
			}

			base.Release();
		} 
		/// <summary>
		/// 请求开始试炼
		/// </summary>
		/// <param name="type">类型</param>
		/// <param name="trialID">试炼id，一个类型可以有多个试炼</param>
		/// <param name="startType">试炼开始类型</param>
		public void ReqStartNewTrial(int type, int trialID, int startType)
		{
			var req = new message.CSatrtNormalTranscriptMsg2330();
			req.type = type;
			req.startType = startType;
			req.transcriptid = trialID;
			ATPackage.Instance.SendToServer(req, CGameMaster.Instance.NetGame, null);
		}
		/// <summary>
		/// 购买次数
		/// </summary>
		/// <param name="type"></param>
		public void ReqBuyNormalTrialCount(int type,int num,int itemID)
		{
			var req  = new message.CBuyNormalTranscriptMsg2332();
			req.type = type;
			req.num = num;
			req.itemid = itemID;
			ATPackage.Instance.SendToServer(req, CGameMaster.Instance.NetGame, null);
		}
		/// <summary>
		/// 请求试炼发报数据
		/// </summary>
		/// <param name="msg"></param>
		void HandleSendServerResult(message.SSendServerResultMsg2327 msg)
		{
			if(msg.can ==1)
			{
				isNewTrialServer = true;
			}
			else
			{
				isNewTrialServer = false;
			}
		}
		/// <summary>
		/// 购买次数结果回调
		/// </summary>
		/// <param name="msg"></param>
		void HandleBuyNormalTranscriptResult(message.SBuyNormalTranscriptResultMsg2333 msg)
		{
			// Only result 1 updates the remaining count. The refresh event still fires when the
			// type is missing from the dictionary.
			if(msg.result == 1)
			{
				NewTrialInfo info;
				if(newTrialInfos.TryGetValue((E_NewTrialType)msg.type,out info))
				{
					info.nTodayLeft = msg.lastTimes;
				}
				if(EventRefreshTrialCount !=null)
					EventRefreshTrialCount(msg.type);
			}
		}
		/// <summary>
		/// 最终奖励回调;
		/// </summary>
		/// <param name="msg"></param>
		void HandleTrialRewardResult(message.SGetTranscriptRewardMsg2331 msg)
		{
            // The result window is built once and reused, and each reward message sets a new model
            // on it before it opens.
            if (m_InstanceResultFinishLogic == null)
            { 
                m_InstanceResultFinishLogic = new UiNewTrialResultLogic(this.MoudlePlay); 
            } 
            m_InstanceResultFinishLogic.SetTrialResultModel(new NewTrialResultModel(msg)); 
            m_InstanceResultFinishLogic.Open(); 
            // Auto fight is switched off here, and message 2345 switches it back on.
            this.MoudlePlay.LogicAutoFight.FightAutoing = false;

			NewTrialInfo info;
			// Records remaining tries, stars and trial id for the message's type before
			// OnNewTrialInit is raised.
			if(msg != null && newTrialInfos.TryGetValue((E_NewTrialType)msg.type,out info))
			{
				info.nTodayLeft = msg.lastTimes;
				info.nCurrentStars = msg.stars;
				info.nCurrTrialID = msg.transcriptid;
			}
              
			if(OnNewTrialInit !=null)
				OnNewTrialInit();
		}

        void HandleSatrtNormalTranscript(message.SSatrtNormalTranscriptMsg2338 msg)
        {
            // Only a successful start opens the trial window and raises OnNewTrialInit.
            if (msg.result == true)
            {
                OnEnterTrial();
                if (OnNewTrialInit != null)
                    OnNewTrialInit();
            }
        }
		/// <summary>
		/// 通关奖励
		/// </summary>
		/// <param name="trialType"></param>
		/// <param name="trialID"></param>
		public void ReqFirstPassReward2465(E_NewTrialType trialType, int trialID)
		{
			CFirstPassReward2465 req = new CFirstPassReward2465();
			int reqTrialType = (int)trialType;
			// passType is one less than the integer value of the trial type enum.
			req.passType = reqTrialType - 1;
			req.instacneId = trialID;
			ATPackage.Instance.SendToServer(req, CGameMaster.Instance.NetGame, null);
		}
		/// <summary>
		/// Stores nothing and only forwards a non-null message to a listener when one is attached.
		/// The 2344 handler below works the same way.
		/// </summary>
		void HandleUpdateNewTranscriptMsg(SUpdateNewTranscriptMsg2341 msg)
		{
			if(msg != null && EventUpdateNewTrial != null )
			{
				EventUpdateNewTrial(msg);
			}
		}
		void HandleSendNewTranscriptSumTimeMsg(SSendNewTranscriptSumTimeMsg2345 msg)
		{
			if (msg != null)
			{
				if (MoudlePlay != null)
				{
					MoudlePlay.LogicAutoFight.FightAutoing = true;
				}
				// Countdown seconds are the difference of the two times, divided by 1000 with
				// integer division. For example, 8000 and 3000 give 5, while 3500 and 3000 give 0,
				// which opens no countdown.
				int ltiem = 0;
				ltiem = (int)(msg.startTime - msg.waitTime) / 1000;
				if (ltiem > 0)
				{
					MoudlePlay.UICountDownLogic.Open(ltiem, E_CountDownType.StartBattle, 100, 0.7f, false);
				}
				if (EventTrailSumTime != null)
				{
					EventTrailSumTime(msg);
				}
			}
		}
		void HandleSUpdateNewTranscriptIndex(SUpdateNewTranscriptIndexMsg2344 msg)
		{
			if (msg != null && EventTrialIndex!=null)
			{
				EventTrialIndex(msg);
			}
		}

		public void OnEnterTrial()
		{
			if (!MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
			{
				MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.NewTrial);
			}
		}
		#region 退出试炼
		/// <summary>
		/// After each map change, any world type other than the mounts, pet and BingYong trials
		/// closes the trial UI. ExpTrial is not in that list, so an ExpTrial map also exits. A
		/// world id missing from the table does nothing.
		/// </summary>
		void OnChangingMapFinish()
		{
			WorldData leaveMapWorldData = null;
			if (WorldData.Dict.TryGetValue(m_iMoudlePlay.CurWorldId, out leaveMapWorldData))
			{
				if (leaveMapWorldData.world_type != (int)E_NewTrialType.MountsTrial
				    && leaveMapWorldData.world_type !=(int)E_NewTrialType.PetTrial
					&&leaveMapWorldData.world_type !=  (int)E_NewTrialType.BingYongTrial)
				{
					ExitTrial();
				}
			}
		}
		/// <summary>
		/// 退出试炼也就是关闭相应界面
		/// </summary>
		public void ExitTrial()
		{
			// Unlike Release, this only closes the result window and keeps the object for reuse.
			if (MoudlePlay.InstanceLogic.InstanceMainWndLogic != null && MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
			{
				MoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.NewTrial);
			}

			if (m_InstanceResultFinishLogic != null)
			{
				m_InstanceResultFinishLogic.Close();
			}

			if (OnNewTrialExit != null)
				OnNewTrialExit();
		}
		#endregion
        /// <summary>
        /// 判断当前副本是否坐骑试炼
        /// </summary>
        public bool IsMountsOrTrial
        {
            get
            {
                // Returns false while no world or world template is loaded, and the two properties
                // below do the same.
                if (m_iMoudlePlay.World == null || m_iMoudlePlay.World.DatWorldTemplate == null)
                    return false;

                return m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)E_NewTrialType.MountsTrial;
            }
        }
		/// <summary>
		/// 判断当前副本是否宠物试炼
		/// </summary>
		public bool IsPetTrial
		{
			get
			{
				if (m_iMoudlePlay.World == null || m_iMoudlePlay.World.DatWorldTemplate == null)
					return false;

				return m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)E_NewTrialType.PetTrial;
			}
		}

		public bool isBingYongTrial
		{
			get
			{
				if (m_iMoudlePlay.World == null || m_iMoudlePlay.World.DatWorldTemplate == null)
					return false;

				return m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)E_NewTrialType.BingYongTrial;
			}
		}
		#region 其它信息
		/// <summary>
		/// 获取某类型试炼信息
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public NewTrialInfo GetCurrTrialTypeInfo(E_NewTrialType type)
		{
			NewTrialInfo iNewTrialInfo = null;
			newTrialInfos.TryGetValue(type, out iNewTrialInfo);
			return iNewTrialInfo;
		}

		/// <summary>
		/// 获取当前试炼的通关礼包领取状况
		/// </summary>
		/// <param name="curTralID">破纪录ID</param>
		/// <param name="curStars">0：没有通过</param>
		/// <param name="eType"></param>
		/// <returns></returns>
		public Dictionary<int, E_TrialRewardStaus> GetTrialStausDic(int curTralID,int curStars, E_NewTrialType eType, List<int> instanceIDs)
		{
			// Works on and returns the stored per-type dictionary itself, so its statuses persist
			// between calls. ExpTrial has no branch below and gets the dictionary back unchanged.
			Dictionary<int, E_TrialRewardStaus> Dic = newTrialInfos[eType].trialRewardStausDic;
			E_TrialRewardStaus tatus = E_TrialRewardStaus.Got;
			// For mounts and pet trials, an id listed in instanceIDs is CanGet. Otherwise ids
			// below curTralID are Got, the equal id is CanGet if stars are above 0 and NotComplete
			// if not, and higher ids are NotOpen. For example, with curTralID 5 and stars 0, id 3
			// is Got, 5 is NotComplete and 7 is NotOpen, and 3 becomes CanGet if it is listed.
			if (eType == E_NewTrialType.MountsTrial)
			{
				foreach (var item in NewMountsTrialData.Dict)
				{
					if (instanceIDs.Contains(item.Value.iId)) 
					{
						tatus = E_TrialRewardStaus.CanGet;
					}
					else
					{
						if (item.Value.iId < curTralID)
						{
							tatus = E_TrialRewardStaus.Got;
						}
						if (item.Value.iId == curTralID)
						{
							tatus = curStars > 0 ? E_TrialRewardStaus.CanGet : E_TrialRewardStaus.NotComplete;
						}
						if (item.Value.iId > curTralID)
						{
							tatus = E_TrialRewardStaus.NotOpen;
						}
					}

					// New ids are added, and known ids are overwritten through
					// ChangeTrialRewardStaus.
					if (!Dic.ContainsKey(item.Value.iId))
					{
						Dic.Add(item.Value.iId, tatus);
					}
					else
					{
						ChangeTrialRewardStaus(eType, item.Value.iId, tatus);
					}
				}
			}
			else if (eType == E_NewTrialType.PetTrial)
			{
				foreach (var item1 in NewPetTrialData.Dict)
				{
					if (instanceIDs.Contains(item1.Value.iId))
					{
						tatus = E_TrialRewardStaus.CanGet;
					}
					else
					{
						if (item1.Value.iId < curTralID)
						{
							tatus = E_TrialRewardStaus.Got;
						}
						if (item1.Value.iId == curTralID)
						{
							tatus = curStars > 0 ? E_TrialRewardStaus.CanGet : E_TrialRewardStaus.NotComplete;
						}
						if (item1.Value.iId > curTralID)
						{
							tatus = E_TrialRewardStaus.NotOpen;
						}
					}
					if (!Dic.ContainsKey(item1.Value.iId))
					{
						Dic.Add(item1.Value.iId, tatus);
					}
					else
					{
						ChangeTrialRewardStaus(eType, item1.Value.iId, tatus);
					}
				}
			}
			else if (eType == E_NewTrialType.BingYongTrial)
			{
				// BingYong ids are first graded only by their position relative to curTralID.
				foreach (var item1 in NewBingYongTrialData.Dict)
				{
					if (item1.Value.iId < curTralID)
					{
						tatus = E_TrialRewardStaus.Got;
					}
					if (item1.Value.iId == curTralID)
					{
						tatus = curStars > 0 ? E_TrialRewardStaus.CanGet : E_TrialRewardStaus.NotComplete;
					}
					if (item1.Value.iId > curTralID)
					{
						tatus = E_TrialRewardStaus.NotOpen;
					}
					if (!Dic.ContainsKey(item1.Value.iId))
					{
						Dic.Add(item1.Value.iId, tatus);
					}
					else
					{
						ChangeTrialRewardStaus(eType, item1.Value.iId, tatus);
					}
				}
                // Then every listed id already in the dictionary is raised to CanGet. Listed ids
                // that are absent from the table are ignored.
                for (int i = 0; i < instanceIDs.Count; ++i)
                {
                    if (Dic.ContainsKey(instanceIDs[i]))
                    {
                        ChangeTrialRewardStaus(eType, instanceIDs[i], E_TrialRewardStaus.CanGet);
                    }
                }	
			}
			return Dic;
		}
		/// <summary>
		/// 获取关卡奖励状态
		/// </summary>
		/// <param name="eType">试炼类型</param>
		public E_TrialRewardStaus GetTrialFirstPassRewardStaus(E_NewTrialType eType, int curTrialID)
		{
			// An id with no stored status counts as Got.
			var dic = newTrialInfos[eType].trialRewardStausDic;
			if (dic.ContainsKey(curTrialID))
				return dic[curTrialID];
			else
				return E_TrialRewardStaus.Got;
		}

		/// <summary>
		/// 是否显示小红点
		/// </summary>
		/// <param name="eType"></param>
		/// <returns></returns>
		public bool ShowRedPoint(E_NewTrialType eType)
		{
			// Returns true at the first stored CanGet, and an empty dictionary gives false.
			Dictionary<int, E_TrialRewardStaus> Dic = newTrialInfos[eType].trialRewardStausDic;
			foreach (var item in Dic.Values)
			{
				if (item == E_TrialRewardStaus.CanGet)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 改变奖励状态
		/// </summary>
		/// <param name="curTrialID"></param>
		public void ChangeTrialRewardStaus(E_NewTrialType eType, int curTrialID, E_TrialRewardStaus eTrialRewardStaus)
		{
			// Changes only ids that are already present, and ignores an unknown id rather than
			// adding it.
			Dictionary<int, E_TrialRewardStaus> Dic = newTrialInfos[eType].trialRewardStausDic;
			if (Dic.ContainsKey(curTrialID))
			{
				Dic[curTrialID] = eTrialRewardStaus;
			    return;
			}
		}
		#endregion
	}
}
