/*
 * Tracks field bosses on the client: per-boss server state, countdown notices for the next boss
 * wave, the union damage list for the boss being fought, and the ranking for a summoned boss.
 * Create registers handlers for messages 1191, 1188, 1189 and 2627, and Release unregisters them.
 * Update works out the next wave time from the configured update_time list and posts notices at
 * 600, 300 and 2 seconds before it. While a boss is tracked, Update also polls the damage list
 * every second and ends tracking when the player moves more than 15 units from that boss's sprite.
 * OpenBossMenu and OpenTreasureBossMenu both send 1190 and set flags that decide which menu the
 * 1191 reply opens. Summon data from 2627 is cached in CallScrollAllInfo and drives the
 * EventCallBoss actions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using RENLABEX.Net;
using RENLABEX.Data;
using LiteExtra;
using message;
using RENLABEX.Ui;



namespace RENLABEX.Game
{
	/// <summary>
	/// Pairs a configured boss id with the latest hp and names that the server reported for it.
	/// </summary>
	public class BossData
	{
		public int ID { get { return m_nID; } }
		public FieldBossData aFieldBossData
		{
			get
			{
				// Looked up lazily. If the id is missing from AData<FieldBossData> the result
				// stays null, and the lookup runs again on the next access.
				if (m_aFieldBossData == null)
				{
					if (AData<FieldBossData>.Dict.ContainsKey(m_nID))
					{
						m_aFieldBossData = AData<FieldBossData>.Dict[m_nID];
					}
				}
				return m_aFieldBossData;
			}
		}
		public int BossBlood { get { return m_nBossBlood; } }

		public string UnionName
		{
			get
			{
				return m_strUnionName;
			}
		}

		public string RoleName
		{
			get
			{
				return m_strRoleName;
			}
		}
		public int BossMaxBlood
		{
			get
			{
				return m_nBossMaxBlood;
			}
		}

		public string RoleKOName
		{
			get
			{
				return m_strRoleKOName;
			}
		}


		private int m_nID;
		private FieldBossData m_aFieldBossData;
		private int m_nBossBlood;
		private string m_strUnionName = "";
		private string m_strRoleName = "";
		private int m_nBossMaxBlood = 1;
		private string m_strRoleKOName = "";
		public BossData(int nID)
		{
			m_nID = nID;
		}

		/// <summary>
		/// Overwrites all server-side fields from one WorldBossInfo. The id and the cached config
		/// entry are unchanged.
		/// </summary>
		public void SetData(WorldBossInfo aWorldBossInfo)
		{
			m_nBossBlood = aWorldBossInfo.hp;
			m_strUnionName = aWorldBossInfo.unionName;
			m_strRoleName = aWorldBossInfo.roleName;
			m_strRoleKOName = aWorldBossInfo.killMonsterRoleName;
			m_nBossMaxBlood = aWorldBossInfo.maxHp;
		}
	}




	public class CLogicFieldBoss : CLogicBase
	{

		/// <summary>
		/// Null until SetArrBossData builds it from config. Release sets it back to null, so it is
		/// rebuilt afterwards.
		/// </summary>
		public List<BossData> arrBossData { get { return m_arrBossData; } }
		private List<BossData> m_arrBossData;

		/// <summary>
		/// m_NextTime is the number of seconds left until m_NextCurTime, the absolute server time
		/// of the next wave. Update recomputes it each frame.
		/// </summary>
		public float m_NextTime;
		public long m_NextCurTime;

		public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
		private CMoudlePlay m_aMoudlePlay;

		

		private BossData m_nSelectedBoss;
		/// <summary>
		/// The setter raises EventUpDataSelectedID on every assignment, including when the value
		/// does not change.
		/// </summary>
		public BossData SelectedBoss { get { return m_nSelectedBoss; } set { m_nSelectedBoss = value; if (EventUpDataSelectedID != null) EventUpDataSelectedID(); } }

		public int m_SeverLevel;


		public List<WorldBossUnionInfo> BossUnionInfo;
		public delegate void DelegateUpDataSelectedID();
		public DelegateUpDataSelectedID EventUpDataSelectedID;

		public delegate void DelegateAttackerBoss();
		public DelegateAttackerBoss EventAttackerBossInit;//先创建NGUI会闪一下 所以先用委托
		public DelegateAttackerBoss EventAttackerBossExit;//先创建NGUI会闪一下 所以先用委托
        public DelegateAttackerBoss EventAttackerBossUpData;//先创建NGUI会闪一下 所以先用委托

		public Action EventCallBossInit;
		public Action EventCallBossExit;
		public Action EventCallBossUpdate;


		/// <summary>
		/// A non-zero value means a boss's union damage list is being tracked.
		/// WorldBossUnionHurtList sets it and EndBossUnionHurt clears it.
		/// </summary>
		private int IsAttackerBossId;

		/// <summary>
		/// One-shot notice flags. Each is armed when a new wave time is fetched and cleared once
		/// its notice has been shown.
		/// </summary>
		private bool NetTime600;
		private bool NexTime300;
		private bool NetTime2;
		private float IsAttackerBossUpdateTime;
		private float FieldBossLogicTime;
		private TimeCallBack.CNormalCallBackInfo aCNormalCallBackInfo;
		private string BossName;
		private bool IsStartAttackerBoss;
		private bool IsOpenBossMenu;
		private bool IsOpenTreasureBossMenu;
		private int[] cacheBossIds;
		private CSprite m_aBoosSprite;
		private int m_nBoosSpriteID;
		private CallScrollAllInfo m_CallScrollInfo;

		public CLogicFieldBoss(CMoudlePlay aCMoudlePlay)
		{
			m_aMoudlePlay = aCMoudlePlay;
		}
		public override void Create()
		{
			base.Create();
			ATPackage.Instance.RegistResponseCallback<SWorldBossListMsg1191>(1191, WorldBossListMsg1191);
			ATPackage.Instance.RegistResponseCallback<SWorldBossUnionHurtList1188>(1188, WorldBossUnionHurtList1188);
			ATPackage.Instance.RegistResponseCallback<SWorldBossMsg1189>(1189, WorldBossMsg1189);
			ATPackage.Instance.RegistResponseCallback<SSummonBossHurtInfo2627>(2627, OnSSummonBossHurtInfo2627);
		}
		

		public override void Release()
		{
			// Unregisters the handlers and drops the boss list. Only the treasure boss UI is
			// closed and released here.
			base.Release();
			ATPackage.Instance.UnregistResponseCallBack<SWorldBossListMsg1191>(1191, WorldBossListMsg1191);
			ATPackage.Instance.UnregistResponseCallBack<SWorldBossUnionHurtList1188>(1188, WorldBossUnionHurtList1188);
			ATPackage.Instance.UnregistResponseCallBack<SWorldBossMsg1189>(1189, WorldBossMsg1189);
			ATPackage.Instance.UnregistResponseCallBack<SSummonBossHurtInfo2627>(2627, OnSSummonBossHurtInfo2627);
			m_arrBossData = null;
			if (m_aUiTreasureFieldBossLogic != null)
			{
				m_aUiTreasureFieldBossLogic.Close();
				m_aUiTreasureFieldBossLogic = null;
			}
		}

		
		private UiFieldBossLogic m_aUiFieldBossLogic;
		public UiFieldBossLogic FieldBossLogic
		{
			get
			{
				if (m_aUiFieldBossLogic == null)
				{
					m_aUiFieldBossLogic = new UiFieldBossLogic(m_aMoudlePlay);
				}
				return m_aUiFieldBossLogic;
			}
		}

		private UiTreasureFieldBossLogic m_aUiTreasureFieldBossLogic;
		public UiTreasureFieldBossLogic TreasureFieldBossLogic
		{
			get
			{
				if (m_aUiTreasureFieldBossLogic == null)
				{
					m_aUiTreasureFieldBossLogic = new UiTreasureFieldBossLogic(m_aMoudlePlay);
				}
				return m_aUiTreasureFieldBossLogic;
			}
		}


		public override void Update (float fDeltaTime)
		{
			base.Update(fDeltaTime);
			// m_NextCurTime starts at 0, so the first Update finds no time left and fetches the
			// first wave time.
			m_NextTime = m_NextCurTime - m_aMoudlePlay.Master.CurServerTime;
			if (NetTime600)
			{
				if (m_NextTime <= 600f)
				{
					MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098299),0,true);
					NetTime600 = false;
				}
			}
			if (NexTime300)
			{
				if (m_NextTime <= 300f)
				{
					MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098300), 0, true);
					NexTime300 = false;
				}
			}
			if (NetTime2)
			{
				if (m_NextTime <= 2f)
				{
					MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098301), 0, true);
					NetTime2 = false;
				}
			}
			// Once a wave time has passed, the next one is fetched. The flags are then checked
			// against the remaining time of the new wave.
			if (m_NextTime <= 0)
			{
				m_NextCurTime = GetNexTime();
				m_NextTime = m_NextCurTime - m_aMoudlePlay.Master.CurServerTime;
				// A flag is armed only when at least that much time remains. Fetching with 400
				// seconds left arms the 300 and 2 second notices but not the 600 one. If
				// GetNexTime returns the current time, no flag is armed and the time is fetched
				// again on the next frame.
				if (m_NextTime >= 600f)
				{
					NetTime600 = true;
				}
				if (m_NextTime >= 300f)
				{
					NexTime300 = true;
				}
				if (m_NextTime >= 2f)
				{
					NetTime2 = true;
				}
			}

			if (IsAttackerBossId != 0)
			{
				// Adds up frame time. Each time it reaches one second it resets and sends another
				// 1187 request.
				IsAttackerBossUpdateTime += Time.deltaTime;
				if (IsAttackerBossUpdateTime >= 1f)
				{
					IsAttackerBossUpdateTime = 0;
					UpBossUnionHurtList();
				}
			}

			//开着界面10秒刷新
			if (this.FieldBossLogic.IsShowing)
			{
				// Every 10 seconds of being shown, OpenBossMenu sends a new list request, and the
				// reply opens the menu again with fresh data.
				FieldBossLogicTime += Time.deltaTime;
				if (FieldBossLogicTime >= 10f)
				{
					FieldBossLogicTime = 0;
					OpenBossMenu();
				}
			}
			else
			{
				FieldBossLogicTime = 0;
			}

			//离开怪物15米就取消
			if (m_nBoosSpriteID != 0)
			{
				if (m_aBoosSprite == null)
				{
					// The sprite is looked up by id and cached. While it cannot be found, the
					// lookup is retried every frame.
					m_aBoosSprite = MoudlePlay.World.GetSprite(m_nBoosSpriteID);
				}
				if (m_aBoosSprite != null)
				{
					int leaveRange = GameConfigData.Get().boss_show_scope;
					if(MoudlePlay.World.Self!=null)
						if ((MoudlePlay.World.Self.Position - m_aBoosSprite.Position).magnitude > 15f)
						{
							// Ends tracking as soon as the player is more than 15 units from the
							// boss sprite.
							EndBossUnionHurt();
						}
				}
			}

		}

		//BOSS下一波次时间
		public long GetNexTime()
		{
			// Shifts server time by 28800 seconds and takes it modulo 86400 to get the time of
			// day. It then chooses the first entry in update_time, in listed order, that is later
			// than now. Example: "12:00:00,20:00:00" gives 43200 and 72000. At 50000 it waits
			// 22000 seconds. At 80000 no entry is later, so it waits 43200 + 86400 - 80000 =
			// 49600. When time is not synced or no entries parse, it returns the current server
			// time.
			int inttemp = 0;
			int nowTime = 0;
			int[] timeInfo = null;
			if (m_aMoudlePlay.Master.TimeSynced)
			{
				nowTime = (int)m_aMoudlePlay.Master.CurServerTime;
				nowTime = (nowTime + 28800) % 86400;
				var timeArray = GameConfigData.Get().update_time.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (timeArray != null && timeArray.Length != 0)
				{
					timeInfo = new int[timeArray.Length];
					for (int i = 0; i < timeArray.Length; i++)
					{
						timeInfo[i] = GetTime(timeArray[i]);
					}
				}
				if (timeInfo != null && timeInfo.Length >= 1)
				{
					for (int i = 0; i < timeInfo.Length; i++)
					{
						if (nowTime < timeInfo[i])
						{
							inttemp = timeInfo[i] - nowTime;
							if (inttemp > 0)
							{
								break;
							}
						}
					}
					if (inttemp == 0)
					{
						inttemp = timeInfo[0] + (86400 - nowTime);//24无判断 所以24小时-当前时间+第一波的时间
					}
				}
			}
			return m_aMoudlePlay.Master.CurServerTime + inttemp;
		}
		//时间转换
		private int GetTime(string updataTime)
		{
			// Converts "H:M:S" to seconds, for example "20:30:00" to 73800. Any string that does
			// not split into exactly three parts gives 0.
			var temp = updataTime.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			if (temp != null && temp.Length == 3)
			{
				return int.Parse(temp[0]) * 3600 + int.Parse(temp[1]) * 60 + int.Parse(temp[2]);
			}
			return 0;
		}

		private void WorldBossMsg1189(SWorldBossMsg1189 obj)
		{
			//BOSS世界公告
			if (obj.txtDataId == 90098302 && obj.mParams.Count >= 3)
			{
				string temp = "";
				string itemCode = "";
				var items = obj.mParams[2].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (items != null && items.Length != 0)
				{
					for (int i = 0; i < items.Length; i++)
					{
						var itemId = int.Parse(items[i]);
						if (AData<ItemBaseData>.Dict.ContainsKey(itemId))
						{
							ItemBaseData aitemInfo = AData<ItemBaseData>.Dict[itemId];
							itemCode += MoudlePlay.SocialLogic.GetItemCodeByItemInfo(aitemInfo);
						}
					}
				}
				temp = CTools.GetTextByStrID(90098302, obj.mParams[0], obj.mParams[1], itemCode);
				m_aMoudlePlay.ShowNotice(temp, 0, true);
			}
			//BOSS结束玩家击杀人
			if (obj.txtDataId == 90098385 && obj.mParams.Count >= 2)
			{
				string temp = "";
				temp = CTools.GetTextByStrID(90098385, obj.mParams[0], obj.mParams[1]);

				// This text goes to the record notice view as a FieldBoss record rather than to a
				// plain notice.
				RecordNoticeClass aRecordNoticeClass = new RecordNoticeClass();
				aRecordNoticeClass.m_RecordNotice = RecordNotice.FieldBoss;
				aRecordNoticeClass.m_strContent = temp;
				m_aMoudlePlay.InstanceRecordNoticeLogic.Open(aRecordNoticeClass);
			}
			//Boss结束掉落
			if (obj.txtDataId == 90098303 && obj.mParams.Count >= 2)
			{
				string temp = "";
				string itemCode = "";
				var items = obj.mParams[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (items != null && items.Length != 0)
				{
					for (int i = 0; i < items.Length; i++)
					{
						var itemId = int.Parse(items[i]);
						if (AData<ItemBaseData>.Dict.ContainsKey(itemId))
						{
							ItemBaseData aitemInfo = AData<ItemBaseData>.Dict[itemId];
							itemCode += MoudlePlay.SocialLogic.GetItemCodeByItemInfo(aitemInfo);
						}
					}
				}
				temp = CTools.GetTextByStrID(90098303, obj.mParams[0], itemCode);
				m_aMoudlePlay.ShowNotice(temp, 0, true);
			}
			//Boss结束跟进sprite记录拍卖用
			if (obj.txtDataId == 90098473)
			{
				// Keeps the boss name and installs RecordNoticeCallBack on the record notice
				// logic, which can then call it.
				BossName = obj.mParams[0];
				m_aMoudlePlay.InstanceRecordNoticeLogic.m_BossCallBack = RecordNoticeCallBack;
			}
		}

		/// <summary>
		/// Does nothing until a boss name has been stored. Confirming opens the union auction UI,
		/// and the other button only closes the box.
		/// </summary>
		private void RecordNoticeCallBack()
		{
			if (!string.IsNullOrEmpty(BossName))
			{
				UiMessageBoxLogic aUiMessageBoxLogic = new UiMessageBoxLogic();
				UiMessageBoxLogic.DelegateBtnCallBack onConfirm = delegate ()
				{
					MoudlePlay.OpenUiForType(E_UIForType.UI_UnionAuction);
				};
				aUiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90100140), CTools.GetTextByStrID(90098473, BossName), CTools.GetTextByStrID(90090047),
					CTools.GetTextByStrID(90090046),
					aUiMessageBoxLogic.Close, onConfirm, false);
			}
		}

		

		private void WorldBossListMsg1191(SWorldBossListMsg1191 obj)
		{
			m_SeverLevel = obj.serverLevel;
			// Builds the boss list if needed, then matches each configured boss to the reply entry
			// with the same boss_id. Bosses with no match keep their previous values.
			SetArrBossData();
			for (int i = 0; i < m_arrBossData.Count; i++)
			{
				for (int j = 0; j < obj.info.Count; j++)
				{
					if (obj.info[j].bossId == m_arrBossData[i].aFieldBossData.boss_id)
					{
						m_arrBossData[i].SetData(obj.info[j]);
						break;
					}
				}
			}
			// The flags set by OpenBossMenu or OpenTreasureBossMenu pick which menu this reply
			// opens. cacheBossIds is the array given to the last OpenTreasureBossMenu call.
			if (IsOpenBossMenu)
			{
				FieldBossLogic.Open();
			}
			else if (IsOpenTreasureBossMenu)
			{
				TreasureFieldBossLogic.Open(cacheBossIds);
			}
			IsOpenBossMenu = false;
			if (EventUpDataSelectedID != null)
			{
				EventUpDataSelectedID();
			}
		}

		private void WorldBossUnionHurtList1188(SWorldBossUnionHurtList1188 obj)
		{
			// Replies that arrive while no boss is tracked are ignored. The first reply after
			// tracking starts raises EventAttackerBossInit once, and every reply raises
			// EventAttackerBossUpData.
			if (obj.infos != null)
			{
				if (IsAttackerBossId != 0)
				{
					BossUnionInfo = obj.infos;
					if (IsStartAttackerBoss)
					{
						if (EventAttackerBossInit != null)
						{
							EventAttackerBossInit();
						}
						IsStartAttackerBoss = false;
					}
					if (EventAttackerBossUpData != null)
					{
						EventAttackerBossUpData();
					}
				}
			}
		}

		//每次打开界面都设置列表 用来元婴野外列表
		public void SetArrBossData()
		{
			// Built only once, from the comma-separated boss_show_id config, and sorted by the
			// level of each boss's monster. An empty config leaves the list null, and later calls
			// retry.
			if (m_arrBossData == null)
			{
				var bossIDStr = GameConfigData.Get().boss_show_id;
				if (string.IsNullOrEmpty(bossIDStr))
				{
					return;
				}
				var bossIDTemp = bossIDStr.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (bossIDTemp.Length == 0)
					return;
				m_arrBossData = new List<BossData>();
				for (int i = 0; i < bossIDTemp.Length; i++)
				{
					m_arrBossData.Add(new BossData(int.Parse(bossIDTemp[i])));
				}

				m_arrBossData = m_arrBossData.OrderBy(p => p.aFieldBossData.bossMonster.nLevel).ToList();
			}
		}

		/// <summary>
		/// Sends the same 1190 request as OpenTreasureBossMenu. Only the flags differ, and they
		/// decide which menu the reply opens.
		/// </summary>
		public void OpenBossMenu()
		{
			CWorldBossListMsg1190 request = new CWorldBossListMsg1190();
			ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame);
			IsOpenBossMenu = true;
			IsOpenTreasureBossMenu = false;
		}

		public void OpenTreasureBossMenu(int[] bossIds)
		{
			CWorldBossListMsg1190 request = new CWorldBossListMsg1190();
			ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame);
			IsOpenTreasureBossMenu = true;
			IsOpenBossMenu = false;
			// Stored until the 1191 reply arrives, which passes it to the treasure boss menu.
			cacheBossIds = bossIds;
		}

		public void EndBossUnionHurt(int boosSpriteID)
		{
			// Ends tracking only when the given sprite is the one being tracked, so calls for any
			// other sprite are ignored.
			if(m_nBoosSpriteID == boosSpriteID)
			{
				EndBossUnionHurt();
			}
		}
		public void EndBossUnionHurt()
		{
			// Does nothing when no sprite is tracked. Otherwise it clears the tracking state,
			// resets the summon cache and raises EventAttackerBossExit.
			if (m_nBoosSpriteID != 0)
			{
				m_nBoosSpriteID = 0;
				m_aBoosSprite = null;
				IsAttackerBossId = 0;
				BossUnionInfo = null;
				CallScrollInfo.Relese();
				if(EventAttackerBossExit != null)
				{
					EventAttackerBossExit();
				}
			}
		}

		public void WorldBossUnionHurtList(int bossID, int boosSpriteID)
		{
			// Only one boss can be tracked at a time, so new requests are ignored until
			// EndBossUnionHurt runs.
			if (IsAttackerBossId != 0)
			{
				return;
			}

			SetArrBossData();
			if (m_arrBossData == null)
			{
				return;
			}

			for (int i = 0; i < m_arrBossData.Count; i++)
			{
				// Tracking starts only for a boss id that appears in the configured list. For any
				// other id the sprite id stays 0, so the following request sends nothing.
				if (m_arrBossData[i].aFieldBossData.boss_id == bossID)
				{
					IsAttackerBossId = bossID;
					m_nBoosSpriteID = boosSpriteID;
					IsStartAttackerBoss = true;
					break;
				}
			}
			UpBossUnionHurtList();
		}

		private void UpBossUnionHurtList()
		{
			if (m_nBoosSpriteID != 0)
			{
				// The request carries the tracked sprite id as monsterId, together with the
				// current world id.
				CWorldBossUnionHurtList1187 request = new CWorldBossUnionHurtList1187();
				request.monsterId = m_nBoosSpriteID;
				request.worldId = MoudlePlay.CurWorldId;
				ATPackage.Instance.SendToServer(request, MoudlePlay.Master.NetGame);
			}
		}

        #region 自动召唤BOSS

        /// <summary>
        /// 服务器有两种状态，没召唤，和召唤，
        /// 所以有可能初始化的时候他没有召唤我，
        /// 后续召唤找到的时候，需要判断一下是否刷新死亡状态
        /// </summary>
        public bool IsStartCallBoss = true;
		public CallScrollAllInfo CallScrollInfo
		{
			get
			{
				// Created on first access. EndBossUnionHurt resets its contents but keeps the same
				// instance.
				if (m_CallScrollInfo == null)
				{
					m_CallScrollInfo = new CallScrollAllInfo();
				}
				return m_CallScrollInfo;
			}
		}

        /// <summary>
        /// Cached summon-boss state. The constructor calls Relese to set the defaults, and after
        /// Relese the model list stays null until SetCallModelList runs.
        /// </summary>
        public class CallScrollAllInfo
        {
            public int LeftRewardCount { get; private set; }//labBossGold 剩余金币
            public string CallMaster { get; private set; }//召唤的人 
            public CallScrollModelInfo CallScrollSelfModel { get; private set; }
            public List<CallScrollModelInfo> Lt_CallScrollModelInfo { get { return lt_CallScrollModelInfo; } }
            private List<CallScrollModelInfo> lt_CallScrollModelInfo;
            public CallScrollAllInfo()
            {
                Relese();
            }
            public void SetCallMaster(string strCallName)
            {
                CallMaster = strCallName;
            }
            public void SetLeftRewardCount(int Count)
            {
                LeftRewardCount = Count;
            }
            /// <summary>
            /// A null info keeps the previous self entry.
            /// </summary>
            public void SetSelfModel(BossHurtInfo info)
            {
                if (info != null)
                {
                    CallScrollSelfModel = new CallScrollModelInfo(info);
                }
            }
            /// <summary>
            /// Reuses the existing list when there is one. A null input still leaves an empty,
            /// non-null list.
            /// </summary>
            public void SetCallModelList(List<BossHurtInfo> lt_BossLists)
            {
                if (lt_CallScrollModelInfo == null)
                {
                    lt_CallScrollModelInfo = new List<CallScrollModelInfo>();
                }
                else
                {
                    lt_CallScrollModelInfo.Clear();
                }
                if (lt_BossLists != null)
                {
                    for (int i = 0; i < lt_BossLists.Count; i++)
                    {
                        lt_CallScrollModelInfo.Add(new CallScrollModelInfo(lt_BossLists[i]));
                    }
                }
            }
            public void Relese()
            {
                LeftRewardCount = 0;
                CallMaster = string.Empty;
                lt_CallScrollModelInfo = null;
                CallScrollSelfModel = null;
            }
        }

        /// <summary>
        /// message.BossHurtInfo rank == 0 没入榜
        /// </summary>
        public class CallScrollModelInfo
        {
            public string m_name = string.Empty;          // 名字
			public int m_nRank;            // 排名
			public int m_roleID;           // 角色ID
			public long m_killCount;       // 击杀数量
			public int isValid;           // 1 有效 0 无效
			/// <summary>
			/// Copies the message fields. The hurt value is stored in m_killCount.
			/// </summary>
			public CallScrollModelInfo(BossHurtInfo msg)
			{
				m_nRank = msg.rank;
				m_roleID = msg.id;
				m_name = msg.name;
				m_killCount = msg.hurtValue;
				isValid = msg.isValid;
			}
		}
		#endregion
		/// <summary>
		/// 缓存 不开界面也更新这里
		/// </summary>
		private void OnSSummonBossHurtInfo2627(SSummonBossHurtInfo2627 obj)
		{
			// The cache is updated whether or not any UI is listening.
			CallScrollInfo.SetCallMaster(obj.summonRoleName);
			CallScrollInfo.SetLeftRewardCount(obj.rewardLastNum);
			CallScrollInfo.SetCallModelList(obj.roleRank);
			CallScrollInfo.SetSelfModel(obj.myself);
			if (CallScrollInfo.CallScrollSelfModel != null)
			{
				// An invalid self entry raises EventCallBossExit and skips the init and update
				// events for this message. IsStartCallBoss is re-armed only when an exit listener
				// is attached.
				if (CallScrollInfo.CallScrollSelfModel.isValid == 0)
				{
					if (EventCallBossExit != null)
					{
						EventCallBossExit();
						IsStartCallBoss = true;
					}
					return;
				}
			}
			// The first valid message after arming raises EventCallBossInit once, and every valid
			// message raises EventCallBossUpdate.
			if (IsStartCallBoss)
			{
				if (EventCallBossInit != null)
				{
					EventCallBossInit();
				}
				IsStartCallBoss = false;
			}
			if (EventCallBossUpdate != null)
			{
				EventCallBossUpdate();
			}
		}
	}
}
