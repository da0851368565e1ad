/*
 * Opens the samsara helper-selection pop-up. ShowOpen registers the 962 reply handler and sends
 * request 961 for a dungeon id. The reply sets the team name, records the dungeon id, and rebuilds
 * the helper list sorted by battle power. It then either opens the window or, for an auto summon,
 * takes the top helpers up to Template.nHelpNum and starts the challenge at once. Close
 * unregisters the 962 handler, and the challenge request itself goes out through the module's
 * SamsaraLogic.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 轮回召唤龙王团
	/// </summary>
	public class UiSamsaraSummonLogic : BomberUiLogicBase
	{
		/// <summary>
		/// 轮回召唤界面
		/// </summary>
		private const string strSamsaraSummonMainWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/ui_Samsara_TeamWindow.prefab";
		/// <summary>
		/// 轮回召唤列表
		/// </summary>
		public const string strSamsaraSummonPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/SamsaraTeam_ListModel.prefab";
		///<summary>轮回本首次通关奖励道具路径</summary>
		public const string const_strSamsaraSummonRewardPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

		#region 私有字段【除属性外】
		private CMoudlePlay m_iMoudlePlay = null;

		/// <summary>
		/// 轮回ID
		/// </summary>
		private int m_nSamsaraId = 0;
		/// <summary>
		/// 轮回界面配置表
		/// </summary>
		private SamsaraLevelData aData = null;
		#endregion

		public CMoudlePlay MoudlePlay
		{
			get
			{
				return this.m_iMoudlePlay;
			}
		}


		/// <summary>
		/// 轮回界面配置表【属性】
		/// </summary>
		public SamsaraLevelData Template
		{
			// The row is looked up lazily and cached. A missing id leaves it null, so the lookup
			// is repeated on every get. Open and a changed dungeon id clear the cache.
			get
			{
				if(null == aData)
				{
					AData<SamsaraLevelData>.Dict.TryGetValue(m_nSamsaraId, out aData);
				}
				return aData;
			}
		}

		/// <summary>
		/// 龙王团（付费队伍名称）
		/// </summary>
		public string StrDragonTeamName { get; private set; }

		/// <summary>
		/// 轮回界面构造方法
		/// </summary>
		/// <param name="aMoudlePlay">轮回逻辑脚本</param>
		public UiSamsaraSummonLogic(CMoudlePlay aMoudlePlay)
		{
			m_iMoudlePlay = aMoudlePlay;
		}

		public override void Open()
		{
			aData = null;
			this.AddNeedResources(strSamsaraSummonMainWindowPath, TUiResourceType.EUi,false);//预制体
			this.AddNeedResources(strSamsaraSummonPanelPath, TUiResourceType.EPanel,false);//预制体
			this.AddNeedResources(const_strSamsaraSummonRewardPath,TUiResourceType.EPanel,false);//预制体
			base.Open();
		}

		public override void Close()
		{
			RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SDragonGroupHelpListMsg962>(962,HandleDragonGroupHelpList);
			base.Close();
		}
		/// <summary>
		/// 打开轮回召唤界面
		/// </summary>
		/// <param name="nSamsaraId"></param>
		public void ShowOpen(int nSamsaraId,bool _bAutoSummon=false)
		{
			// The flag is stored before the request and read when the reply arrives. The handler
			// resets it to false at the end, so only the next reply can auto-summon.
			bAutoSummon = _bAutoSummon;
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SDragonGroupHelpListMsg962>(962, HandleDragonGroupHelpList);
			SendSummon(nSamsaraId);
		}


		private bool bAutoSummon;
		private void HandleDragonGroupHelpList(SDragonGroupHelpListMsg962 msg)
		{
			StrDragonTeamName = msg.groupName;
			if(string.IsNullOrEmpty(StrDragonTeamName))
			{
				// An empty group name from the reply is replaced by a fixed text from the text
				// table.
				StrDragonTeamName = CTools.GetTextByStrID(90100345);
			}
			// The dungeon id comes from the reply, not the argument, and Template caches the first
			// row it finds, so the cached row is cleared whenever the id changes.
			if(this.m_nSamsaraId != msg.mirrorId)
			{
				aData = null;
			}
			this.m_nSamsaraId = msg.mirrorId;
			// The list is created on the first reply and reused afterwards, so references to it
			// taken by the view stay valid.
			if(null == m_arrSamsaraSummon)
			{
				m_arrSamsaraSummon = new List<SamsaraHelp>();
			}
			else
			{
				m_arrSamsaraSummon.Clear();
			}
			for(int i=0;i<msg.roleHelper.Count;i++)
			{
				m_arrSamsaraSummon.Add(new SamsaraHelp(msg.roleHelper[i]));
			}
			// Sorts by descending battle power, with ties broken by descending roleId. For
			// example, (power 500, id 3), (500, id 7) and (800, id 1) sort to ids 1, 7, 3.
			m_arrSamsaraSummon.Sort(SamsaraSummonSort);
			if(!bAutoSummon)
				this.Open();
			else
			{
				// If no config row is found for the dungeon, an auto summon does nothing: neither
				// the window nor the challenge is opened.
				if(null != Template)
				{
					// Takes the smaller of nHelpNum and the number of helpers. For example,
					// nHelpNum 3 with 2 helpers picks the two strongest. bAutoSummon is still true
					// during the call below, so the confirmation box is skipped.
					int[] arrChoosRoles = new int[Template.nHelpNum>m_arrSamsaraSummon.Count?m_arrSamsaraSummon.Count:Template.nHelpNum];
					for(int n=0;n<arrChoosRoles.Length;n++)
					{
						arrChoosRoles[n] = m_arrSamsaraSummon[n].roleId;
					}
					this.OnClickStartChallenge(arrChoosRoles);
				}
			}
			bAutoSummon = false;
		}

		/// <summary>
		/// 轮回召唤排序
		/// </summary>
		/// <param name="x">玩家1</param>
		/// <param name="y">玩家2</param>
		/// <returns></returns>
		private int SamsaraSummonSort(SamsaraHelp x,SamsaraHelp y)
		{
			if (x.battlePower > y.battlePower)
			{
				return -1;
			}
			else if (x.battlePower < y.battlePower)
			{
				return 1;
			}
			else
			{
				if(x.roleId>y.roleId)
				{
					return -1;
				}
				else if(x.roleId<y.roleId)
                {
					return 1;
				}
				else
				{
					return 0;
				}
			}
		}

		private void SendSummon(int nSamsaraId)
		{
			CRequestDragonGroupHelpMsg961 vMsg = new CRequestDragonGroupHelpMsg961();
			vMsg.mirrorId = nSamsaraId;
			ATPackage.Instance.SendToServer(vMsg, this.MoudlePlay.Master.NetGame);
		}
		
		public void addDragonTeam()
		{
			MoudlePlay.OpenUiForType(E_UIForType.UI_DragonTeam);
		}


		public void OnClickStartChallenge(params int []arrRoleID)
		{
			// A manual start with fewer helpers than nHelpNum asks for confirmation first, and the
			// challenge is sent only from the box's confirm callback. The second argument is true
			// for a manual start and false for an auto summon. The callback reads bAutoSummon only
			// when confirmed, by which time the handler has reset it to false.
			if(arrRoleID.Length<Template.nHelpNum && !bAutoSummon)
			{
				UiMessageBoxLogic.DelegateBtnCallBack pDelegate = delegate()
				{
					MoudlePlay.SamsaraLogic.SendStartChallengeSamsara(m_nSamsaraId,!bAutoSummon,arrRoleID);
				};
				new UiMessageBoxLogic().OpenAskBox(90100219, pDelegate, "");
			}
			else
			{
				MoudlePlay.SamsaraLogic.SendStartChallengeSamsara(m_nSamsaraId,!bAutoSummon,arrRoleID);
			}
		}

		public void OnClickHelp()
		{
			this.m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.SamsaraDragonTeam);
		}



		/// <summary>
		/// 玩家轮回召唤信息结构体
		/// </summary>
		public List<SamsaraHelp> m_arrSamsaraSummon;

		/// <summary>
		/// 显示优先级
		/// </summary>
		/// <returns></returns>
		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}
	}

	/// <summary>
	/// 轮回召唤玩家信息
	/// </summary>
	public class SamsaraHelp
	{
		/// <summary>
		/// 角色ID唯一
		/// </summary>
		public int roleId;
		/// <summary>
		/// 角色等级
		/// </summary>
		public int level;
		/// <summary>
		/// 巅峰等级
		/// </summary>
		public int peakLevel;
		/// <summary>
		/// 玩家名(根据菜单面板Name.txt来统一命名)
		/// </summary>
		public string name;
		/// <summary>
		/// 阵营最大支持6个
		/// </summary>
		public E_Camp campId;
		/// <summary>
		///  性别类型
		/// </summary>
		public E_Sex sex;
		/// <summary>
		///  职业
		/// </summary>
		public int carrer;
		/// <summary>
		/// 战力
		/// </summary>
		public int battlePower;
		/// <summary>
		/// 公会
		/// </summary>
		public string unionName;
		/// <summary>
		/// 是否龙王
		/// </summary>
		public bool isDragonLeader;

		/// <summary>
		/// Copies the server record field by field, casting campId and sex straight to their enums
		/// without a range check.
		/// </summary>
		public SamsaraHelp(DragonGroupHelper info)
		{
			this.roleId = info.roleId;
			this.level = info.level;
			this.peakLevel = info.peakLevel;
			this.name = info.name;
			this.campId = (E_Camp)info.campId;
			this.sex = (E_Sex)info.sex;
			this.carrer = info.carrer;
			this.battlePower = info.battlePower;
			this.unionName = info.unionName;
			this.isDragonLeader = info.isDragonLeader;
		}
	}
}
