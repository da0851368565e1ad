using System.Collections.Generic;
using RENLABEX.Data;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
	/// <summary>
	/// NPC服务窗口控制类
	/// </summary>
	public class CNpcServiceWindowControl
	{
		/// <summary>
		///  the npc buy assign antique service  the client hold message
		/// </summary>
		public class NpcServiceWindow
		{
			/// <summary>
			/// NPC模型Id
			/// </summary>
			public int nNpcId;
			/// <summary>
			/// 现有金币数目
			/// </summary>
			public int nGoldMoney;
			/// <summary>
			/// 现有资金数目
			/// </summary>
			public int nSilaryMoney;
			/// <summary>
			/// 可购买道具数目
			/// </summary>
			public int nBuyNum;
			/// <summary>
			/// 购买的拍品特征
			/// </summary>
			public int[] ltBuyTraitInfo;
			/// <summary>
			/// 服务结束时间
			/// </summary>
			public int nExistEndTime;
			
			/// <summary>
			/// 拍品出现大地图ID
			/// </summary>
			public int nMapID;

			private int m_nAssignAntiqueId;

			/// <summary>
			/// 要购买的拍品
			/// </summary>
			public int nAssignAntique{ get{return m_nAssignAntiqueId;} } 

			/// <summary>
			/// 拍品出现的大地图坐标
			/// </summary>
			public Vector3 pos = Vector3.zero;

			/// <summary>
			/// 现在用户客户端的时间
			/// </summary>
			public int nNowTime;
			
			/// <summary>
			/// NPCSpriteId
			/// </summary>
			public int nSpriteID;
			
			/// <summary>
			/// 服务初始化
			/// </summary>
			/// <param name="infos">Infos.</param>
			public NpcServiceWindow (NpcAntiqueServiceInfo infos)
			{
				nNpcId = infos.npcModelId;
				nSpriteID = infos.npcSpriteId;
				SetUp (infos);
			}
			
			/// <summary>
			/// 设置NPC购买信息
			/// </summary>
			/// <param name="infos">Infos.</param>
			public void SetUp (NpcAntiqueServiceInfo infos)
			{
				nGoldMoney = infos.haveGold;
				nSilaryMoney = infos.havesilary;
				nBuyNum = infos.buyNums;
				// The trait ids are filled only on the first call; later calls keep the original
				// list even if the traits change.
				if (infos.traits != null && ltBuyTraitInfo == null) {
						ltBuyTraitInfo = new int[infos.traits.Count];
						for (int i = 0; i < infos.traits.Count; i++) {
								ltBuyTraitInfo [i] = infos.traits [i].traitId;
						}
				}
				nExistEndTime = infos.liveEndTime;
				this.nNowTime = CTools.TickCount();
				this.nMapID = infos.mapId;
				// The server's 2D y becomes the world z, because the map lies on the XZ plane.
				this.pos.x = infos.pos.x;
				this.pos.z = infos.pos.y;
				this.m_nAssignAntiqueId = infos.highAntique;
			}
		}

		/// <summary>
		/// 出售记录的结构体
		/// </summary>
		public class SellRecord
		{
			/// <summary>
			/// 出售玩家的姓名
			/// </summary>
			public string sellName;
			/// <summary>
			/// 购买的Npc名字
			/// </summary>
			public string buyNpcName;
			/// <summary>
			/// 购买的拍品名字
			/// </summary>
			public string AntiqueName;

			/// <summary>
			/// 出售资金
			/// </summary>
			public int sellSukary;
			/// <summary>
			/// 出售金币
			/// </summary>
			public int sellGold;

			/// <summary>
			/// 出售时间
			/// </summary>
			public long sellTime;

			public SellRecord (NpcSellRecord info)
			{
				SetUp (info);
			}

			public void SetUp (NpcSellRecord info)
			{
				sellName = info.sellName;
				buyNpcName = CTools.GetTextByStrID (info.buyNpcName);
				AntiqueName = CTools.GetTextByStrID (info.antiqueName);
				sellSukary = info.sellSilary;
				sellGold = info.sellGold;
				sellTime = info.sellTime;
			}
		}

		public List<NpcServiceWindow> m_ltNpcService;
		public List<SellRecord> m_ltSellRecord;
		
		private CLogicNpc m_aLogicNpc;

		public CNpcServiceWindowControl (CLogicNpc logicNpc)
		{
			this.m_aLogicNpc = logicNpc;
			m_ltNpcService = new List<NpcServiceWindow> ();
			m_ltSellRecord = new List<SellRecord> ();
		}

        /// <summary>
        /// 更新服务
        /// </summary>
        /// <param name="_GameData"></param>
        public void SetUp(SResponseAntiqueSellMsg576 _GameData)
        {
            if(_GameData.npcServiceInfo != null)
            {
                this.UpdateService(_GameData.npcServiceInfo.ToArray());
            }
            if (_GameData.sellRecord != null)
            {
                this.UpdateNpcSellRecord (_GameData.sellRecord.ToArray ());
            }
        }

        /// <summary>
        /// 更新出售记录
        /// </summary>
        /// <param name="info"></param>
		private void UpdateNpcSellRecord (NpcSellRecord[] info)
		{
			if (info != null) {
					// Replaces all records only when an array is given; a null array keeps the old
					// records.
					m_ltSellRecord.Clear ();
					for (int i = 0; i < info.Length; i++) {
							m_ltSellRecord.Add (new SellRecord (info [i]));
					}
			}
		}

        /// <summary>
        /// 更新服务信息
        /// </summary>
        /// <param name="info"></param>
		private void UpdateService (NpcAntiqueServiceInfo[] info)
		{
				if (info != null) {
					// After this Clear, numLt is always 0, so the merge loop is skipped and a new
					// window is built for every entry, duplicates included.
					m_ltNpcService.Clear();
					int numLt = m_ltNpcService.Count;
					int temp = 0;
					for (int i = 0; i < info.Length; i++) {
							temp = 0;
							for (int j = 0; j < numLt; j++) {
									if (m_ltNpcService [j].nSpriteID == info [i].npcSpriteId) {
											m_ltNpcService [j].SetUp (info [i]);
											break;
									}
									temp++;
							}
							if (temp >= numLt) {
										m_ltNpcService.Add (new NpcServiceWindow (info [i]));
							}
					}
				}
		}
	}
}
