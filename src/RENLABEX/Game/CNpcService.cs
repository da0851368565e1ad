/*
 * Concrete NPC services built on CNpcServiceBase. Most of them either pass the server reply
 * through or open one UI panel and register it, so that closing the panel ends the service. The
 * antique-selling service is the substantial one. Its UpdateService stores the NPC's gold, money,
 * remaining purchases, end time and buy traits from the reply, merging traits by id. ComputeTrait
 * then combines those traits with an antique's visible attributes to price it: each trait
 * contributes per-attribute bonuses plus additive percentages, and the sums scale the antique's
 * base value.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
	/// <summary>
	/// NPC购买拍品服务
	/// </summary>
	public class CNpcBuyAntiqueService : CNpcServiceBase
	{
        /// <summary>
        /// NPC购买拍品服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
		public CNpcBuyAntiqueService (NpcServiceData data, CNpcSprite npcSprite) : base(data, npcSprite)
		{
		}

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="_GameData"></param>
		public override void UpdateService (SNpcServiceInfoResultMsg572 _GameData)
		{
			base.UpdateService (_GameData);
		}
	}
	

	/// <summary>
	/// NPC出售拍品服务
	/// </summary>
	public class CNpcSellAntiqueService : CNpcServiceBase
	{
		/// <summary>
		/// 拍品交易特征数据
		/// </summary>
		public class AntiqueBuyTrait
		{
			/// <summary>
			/// 朝代占比
			/// </summary>
			private int fDynasty_ratio = 0;
			/// <summary>
			/// 类别占比
			/// </summary>
			private int fType_ratio = 0;
			/// <summary>
			/// 种类占比
			/// </summary>
			private int fCategory_rotio = 0;
			/// <summary>
			/// 质地占比
			/// </summary>
			private int fTexture_ratio = 0;
			/// <summary>
			/// 风格占比
			/// </summary>
			private int fStyle_ratio = 0;
			/// <summary>
			/// 道具额外系数
			/// </summary>
			private int fItem_ratio = 0;
			/// <summary>
			/// 最终系数
			/// </summary>
			private int fFinal_ratio = 0;
			/// <summary>
			/// 拍品交易特征ID
			/// </summary>
			public int m_AntiqueBuyTraitId = 0;
			/// <summary>
			/// 拍品交易特征数据
			/// </summary>
			AntiqueBuyTraitData m_data;
			
			/// <summary>
			/// 朝代额外交易系数
			/// </summary>
			public int Dynasty_ratio {
					get {
							return fDynasty_ratio;
					}
			}
			
			/// <summary>
			/// 类型额外交易系数
			/// </summary>
			public int Type_ratio { get {
							return fType_ratio;
					}


			}
			
			/// <summary>
			/// 种类额外交易系数
			/// </summary>
			public int Category_rotio { get {
							return fCategory_rotio;
					}


			}
			
			/// <summary>
			/// 质地额外交易系数
			/// </summary>
			public int Texture_ratio { get {
							return fTexture_ratio;
					}


			}
			
			/// <summary>
			/// 风格额外交易系数
			/// </summary>
			public int Style_ratio { get {
							return fStyle_ratio;
					}


			}
			
			/// <summary>
			/// 拍品交易特征模版数据
			/// </summary>
			public AntiqueBuyTraitData Template {
					get {
							return m_data;
					}


			}

            /// <summary>
            /// 拍品交易特征构造函数
            /// </summary>
            /// <param name="msg"></param>
			public AntiqueBuyTrait (AntiqueBuyTraitInfo msg)
			{
				// TryGetValue leaves m_data null when the trait id has no AntiqueBuyTraitData row,
				// and Template then returns null.
				AData<AntiqueBuyTraitData>.Dict.TryGetValue (msg.traitId, out m_data);
				m_AntiqueBuyTraitId = msg.traitId;
				SetParam (msg);
			}
			
			/// <summary>
			/// Overwrites all seven percentage values but leaves the id and the template untouched.
			/// UpdateService calls this to refresh an existing trait that has the same id.
			/// </summary>
			public void SetParam (AntiqueBuyTraitInfo msg)
			{
				this.fDynasty_ratio = msg.dynastyRatio;
				this.fType_ratio = msg.typeRatio;
				this.fCategory_rotio = msg.categoryRatio;
				this.fTexture_ratio = msg.textureRatio;
				this.fStyle_ratio = msg.styleRatio;
				this.fItem_ratio = msg.itemRatio;
				this.fFinal_ratio = msg.finalRatio;
			}
			
			/// <summary>
			/// 计算拍品交易特征比例
			/// </summary>
			/// <param name="antiqueInfo"></param>
			public void ComputeAntiqueBuyTraitRatio (CAntiqueItemInfo antiqueInfo, ref float DynastyRatio, ref float TypeRatio, 
			                                         ref float CategoryRatio, ref float TextureRatio, ref float StyleRatio)
			{
				// Every output is reset first, so a ratio from an earlier trait never carries into
				// this one. ComputeTrait depends on this because it reuses the same variables for
				// each trait in its loop.
				DynastyRatio = 0;
				TypeRatio = 0;
				CategoryRatio = 0;
				TextureRatio = 0;
				StyleRatio = 0;
				CAntiqueVisibleInfo viInfo = antiqueInfo.VisibleInfo;
				if (viInfo.m_nDynasty != null) {
						// A template value of -1 matches any dynasty; otherwise the antique's
						// dynasty id must equal the template value.
						if (m_data.nAntiqueDynastyType == -1 || m_data.nAntiqueDynastyType == viInfo.m_nDynasty.iId) {
								if (this.fDynasty_ratio != 0) {
										// Turns a percentage into a bonus above the base value:
										// 150 gives 0.5, 100 gives 0 and 80 gives -0.2. A stored 0
										// is skipped, so it means no bonus rather than -1.
										DynastyRatio = this.fDynasty_ratio / 100f - 1f;
								}
						}
				}
				// Type, category, texture and style use the same match rule and percentage
				// conversion as the dynasty check above.
				if (viInfo.m_nType != null) {
						if (m_data.nAntiqueType == -1 || m_data.nAntiqueType == viInfo.m_nType.iId) {
								if (this.fType_ratio != 0) {
										TypeRatio = this.fType_ratio / 100f - 1f;
								}
						}
				}
				if (viInfo.m_nCategory != null) {
						if (m_data.nAntiqueCategoryType == -1 || m_data.nAntiqueCategoryType == viInfo.m_nCategory.iId) {
								if (this.fCategory_rotio != 0) {
										CategoryRatio = this.fCategory_rotio / 100f - 1f;
								}
						}
				}
				if (viInfo.m_nTexture != null) {
						if (m_data.nAntiqueTextureType == -1 || m_data.nAntiqueTextureType == viInfo.m_nTexture.iId) {
								if (this.fTexture_ratio != 0) {
										TextureRatio = this.fTexture_ratio / 100f - 1f;
								}
						}
				}
				if (viInfo.m_nStyle != null) {
						if (m_data.nAntiqueStyleType == -1 || m_data.nAntiqueStyleType == viInfo.m_nStyle.iId) {
								if (this.fStyle_ratio != 0) {
										StyleRatio = this.fStyle_ratio / 100f - 1f;
								}
						}
				}
			}
			
			/// <summary>
			/// 计算拍品交易特征最终比例
			/// </summary>
			/// <param name="antiqueInfo"></param>
			/// <param name="itemID"></param>
			/// <param name="itemratio"></param>
			/// <param name="finalRatio"></param>
			public void ComputeAntiqueBuyTraitFinalRatio (CAntiqueItemInfo antiqueInfo, int[] itemID, ref float itemratio, 
			                                              ref float finalRatio)
			{
				// The item percentage is added once for each entry in itemID equal to the
				// antique's data id. An id listed twice, as in [12,12], therefore adds fItem_ratio
				// twice. A null array adds nothing.
				if (itemID != null) {
						int id = antiqueInfo.AntiqueDataId;
						for (int i = 0; i < itemID.Length; i++) {
								if (itemID [i] == id)
										itemratio = itemratio + fItem_ratio;
						}
				}
				// The final percentage is added whatever the antique is, so every trait in the
				// list contributes it.
				finalRatio = finalRatio + fFinal_ratio;
			}
			
		}
		
		/// <summary>
		/// Antique data ids parsed from the template's para4; stays null when para4 is null or
		/// empty.
		/// </summary>
		private int[] ItemAntiqueID;

        /// <summary>
        /// 购买金币总数目
        /// </summary>
		public int GoldMoney { get; private set; }
        /// <summary>
        /// 购买资金总数目
        /// </summary>
		public int SilaryMoney { get; private set; }
        /// <summary>
        /// 剩余购买数目
        /// </summary>
		public int BuyNum { get; private set; }
        /// <summary>
        /// 结束时间
        /// </summary>
		public int liveEndTime { get; private set; }


		/// <summary>
		/// Client tick count recorded whenever a service reply arrives, next to the server's
		/// liveEndTime from the same reply.
		/// </summary>
		public int nNowTime;
		public int nSilaryRate;
		public int nGoldRate;
		
		/// <summary>
		/// UpdateService refreshes entries whose trait id matches and appends unknown ones. Nothing
		/// in this class removes an entry.
		/// </summary>
		List<AntiqueBuyTrait> m_ltAntiqueButTrait;

        /// <summary>
        /// 购买特征列表
        /// </summary>
		public List<AntiqueBuyTrait> AntiqueButTraitList {
			get {
					return m_ltAntiqueButTrait;
			}

		}
		
		/// <summary>
		/// 最高购买的拍品
		/// </summary>
		private int m_nAssignAntiqueId;

        /// <summary>
        /// 最高购买的拍品
        /// </summary>
        public int AssignAntiuqeId
        {
            get { return m_nAssignAntiqueId; }
        }
        
        /// <summary>
        /// NPC出售拍品服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
        public CNpcSellAntiqueService(NpcServiceData data, CNpcSprite npcSprite)
            : base(data, npcSprite)
        {
            m_ltAntiqueButTrait = new List<AntiqueBuyTrait>();
            ItemAntiqueID = GetItemAntiqueID(data.para4);
            // A zero para6 or para7 becomes 1, so neither rate is ever 0.
            nSilaryRate = data.para6 == 0 ? 1 : data.para6;
            nGoldRate = data.para7 == 0 ? 1 : data.para7;
        }

        /// <summary>
        /// NPC出售拍品服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="NpcId"></param>
        /// <param name="NpcSpriteId"></param>
		public CNpcSellAntiqueService (NpcServiceData data, int NpcId, int NpcSpriteId) : base(data, NpcId, NpcSpriteId)
		{
			m_ltAntiqueButTrait = new List<AntiqueBuyTrait> ();
			ItemAntiqueID = GetItemAntiqueID (data.para4);
			this.nSilaryRate = data.para6 == 0 ? 1 : data.para6;
			this.nGoldRate = data.para7 == 0 ? 1 : data.para7;
		}
		
		/// <summary>
		/// 获取限制拍品道具ID
		/// </summary>
		/// <returns>The item antique I.</returns>
		/// <param name="param">Parameter.</param>
		public int[] GetItemAntiqueID (string param)
		{
			// Null or empty input gives null, while input with no parsable numbers gives an empty
			// array. For example "12,,x,30" gives [12,30]: the empty entry is dropped by
			// RemoveEmptyEntries and "x" fails TryParse.
			if (string.IsNullOrEmpty (param))
				return null;
			string[] value = param.Split (",".ToCharArray (), StringSplitOptions.RemoveEmptyEntries);
			List<int> itemID = new List<int> ();
			int nvalue = 0;
			for (int i = 0; i < value.Length; i++) {

					if (int.TryParse (value [i], out nvalue)) {
							itemID.Add (nvalue);

					}
			}
			return itemID.ToArray ();
		}
		
		public void UpdateService (SSellNpcAntiqueResult574 _GameData)
		{
			// Results for other sprites are ignored. Unlike the SNpcServiceInfoResultMsg572
			// overload, this only refreshes gold, money and the remaining buy count.
			if (_GameData.npcSpriteId == NpcSpriteID) {
					this.GoldMoney = _GameData.haveGold;
					this.SilaryMoney = _GameData.havesilary;
					this.BuyNum = _GameData.buyNums;
			}
		}

        /// <summary>
        /// 开启Npc服务
        /// </summary>
        /// <param name="cMoudlePlay"></param>
		public override void HandleNpcService (CMoudlePlay cMoudlePlay)
		{
			// Opens the shared sell panel for this service and registers it, so closing the panel
			// runs CloseLogic and stops the sprite's service.
			CGameMaster.Instance.MoudlePlay.SellAntiqueLogic.Open (this);
			this.CloseLogicSetNpcServiceState (CGameMaster.Instance.MoudlePlay.SellAntiqueLogic);
			base.HandleNpcService (cMoudlePlay);
		}



		/// <summary>
		/// 计算拍品最终交易总价
		/// </summary>
		public float ComputeTrait (CAntiqueItemInfo antiqueInfo)
		{
			float ItemFinalRatio = 0;
			float FinalRation = 0;
			float DynastyRatio = 0;
			float TypeRatio = 0;
			float CategoryRatio = 0;
			float TextureRatio = 0;
			float StyleRatio = 0;
			float DynastyRatioSum = 0;
			float TypeRatioSum = 0;
			float CategoryRatioSum = 0;
			float TextureRatioSum = 0;
			float StyleRatioSum = 0;
			float TotalRatio;
			// The per-trait bonuses are summed. Two matching dynasty traits of 150 and 120 give
			// 0.5 + 0.2 = 0.7.
			for (int i = 0; i < m_ltAntiqueButTrait.Count; i++) {
					m_ltAntiqueButTrait [i].ComputeAntiqueBuyTraitRatio (antiqueInfo, ref DynastyRatio, ref TypeRatio, 
						ref CategoryRatio, ref TextureRatio, ref StyleRatio);
					m_ltAntiqueButTrait [i].ComputeAntiqueBuyTraitFinalRatio (antiqueInfo, ItemAntiqueID, ref FinalRation, ref ItemFinalRatio);
					DynastyRatioSum += DynastyRatio;
					TypeRatioSum += TypeRatio;
					CategoryRatioSum += CategoryRatio;
					TextureRatioSum += TextureRatio;
					StyleRatioSum += StyleRatio;
			}

			TotalRatio = 0;
			// Each of the five trait-driven attributes adds its value_ratio scaled by one plus its
			// summed bonus. Age, producer and years add their ratio unscaled, and a rarity id
			// above 0 adds the identity_ratio of its valuable-data row. An absent attribute adds
			// nothing.
			if (antiqueInfo.VisibleInfo.m_nDynasty != null)
				TotalRatio = TotalRatio + (DynastyRatioSum + 1f) *
						antiqueInfo.VisibleInfo.m_nDynasty.value_ratio;
			if (antiqueInfo.VisibleInfo.m_nType != null)
				TotalRatio = TotalRatio + (TypeRatioSum + 1f) *
						antiqueInfo.VisibleInfo.m_nType.value_ratio;
			if (antiqueInfo.VisibleInfo.m_nCategory != null)
				TotalRatio = TotalRatio + (CategoryRatioSum + 1f) *
				antiqueInfo.VisibleInfo.m_nCategory.value_ratio;
			if (antiqueInfo.VisibleInfo.m_nTexture != null)
				TotalRatio = TotalRatio + (TextureRatioSum + 1f) *
				antiqueInfo.VisibleInfo.m_nTexture.value_ratio;
			if (antiqueInfo.VisibleInfo.m_nStyle != null)
				TotalRatio = TotalRatio + (StyleRatioSum + 1f) *
				antiqueInfo.VisibleInfo.m_nStyle.value_ratio;
			if (antiqueInfo.VisibleInfo.m_nAge != null)
				TotalRatio = TotalRatio + antiqueInfo.VisibleInfo.m_nAge.value_radio;
			if (antiqueInfo.VisibleInfo.m_nProducer != null)
				TotalRatio = TotalRatio + antiqueInfo.VisibleInfo.m_nProducer.value_ratio;
			if (antiqueInfo.VisibleInfo.m_nYears != null)
				TotalRatio = TotalRatio + antiqueInfo.VisibleInfo.m_nYears.value_ratio;
			if (antiqueInfo.VisibleInfo.m_nRarityId > 0) {
				    int identityId = antiqueInfo.VisibleInfo.m_nRarityId;
					AntiqueValuableData data = AData<AntiqueValuableData>.Dict[identityId];
					if(data != null)
						TotalRatio = TotalRatio + data.identity_ratio;
			}
			
			// The summed percentages become multipliers: 120 becomes 1.2, and two traits of 110
			// and 120 give 2.3. A sum of 0 or less leaves TotalRatio unchanged instead of zeroing
			// it.
			FinalRation = FinalRation / 100f;
			if (FinalRation > 0) {
					TotalRatio *= FinalRation;
			}
			ItemFinalRatio = ItemFinalRatio / 100f;
			if (ItemFinalRatio > 0) {
					TotalRatio *= ItemFinalRatio;
			}
			// Worked example: one trait with a matching dynasty of 150, dynasty value_ratio 2, no
			// other attributes and no percentages. That gives (0.5 + 1) × 2 = 3. A base value of
			// 1000 then gives 3000, and integrity 0.5 gives 3000 × 0.85 = 2550.
			TotalRatio *= antiqueInfo.VisibleInfo.m_nCurBaseValue;
			// Integrity is mapped to 0.7 + 0.3 × integrity, so a fully intact antique keeps its
			// full value and integrity 0 keeps 70 percent.
			TotalRatio *= antiqueInfo.VisibleInfo.m_fIntegrity * 0.3f + 0.7f;
			
			return TotalRatio;
		}
		
		public override void UpdateService (SNpcServiceInfoResultMsg572 _GameData)
		{
				// Replies without service info, or meant for another sprite, are ignored. A sprite
				// id of 0 means the service is not yet bound, so the first reply with service info
				// binds it just below.
				if (_GameData.npcService == null || (NpcSpriteID != 0 && 
					    _GameData.npcService.npcSpriteId != NpcSpriteID))
						return;

				if (NpcSpriteID == 0)
						NpcSpriteID = _GameData.npcService.npcSpriteId;
				// A model id of 0 in the reply keeps the current NPC id.
				if (_GameData.nocModelId != 0)
						this.NpcId = _GameData.nocModelId;
				this.liveEndTime = _GameData.npcService.liveEndTime;
				nNowTime = CTools.TickCount();
				this.GoldMoney = _GameData.npcService.haveGold;
				this.SilaryMoney = _GameData.npcService.havesilary;
				this.BuyNum = _GameData.npcService.buyNums;
				this.m_nAssignAntiqueId = _GameData.npcService.highAntique;
				if (_GameData.npcService.traits != null) {
						int i = 0;
						// lt is read before the loop, so traits appended during this reply are not
						// searched for later entries of the same reply.
						int lt = m_ltAntiqueButTrait.Count;
						for (int traitIdx = 0; traitIdx < _GameData.npcService.traits.Count; traitIdx++) {
								// i counts existing traits that did not match, and reaching lt
								// means nothing matched, so a new trait is built. With existing
								// ids [4,9], an incoming 9 stops the scan at i = 1 and refreshes
								// trait 9, while an incoming 6 reaches i = 2 and is appended.
								i = 0;
								for (int j = 0; j < lt; j++)
										if (m_ltAntiqueButTrait [j].m_AntiqueBuyTraitId == _GameData.npcService.traits [traitIdx].traitId) {
												m_ltAntiqueButTrait [j].SetParam (_GameData.npcService.traits [traitIdx]);
												break;
										} else
												i++;
								if (i >= lt) {
										m_ltAntiqueButTrait.Add (
										new AntiqueBuyTrait (_GameData.npcService.traits [traitIdx]));
								}
						}
				}
				base.UpdateService (_GameData);
		}
	}

	/// <summary>
	/// NPC交友服务
	/// </summary>
	public class CNpcFriendsService : CNpcServiceBase
	{
        /// <summary>
        /// NPC交友服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
		public CNpcFriendsService (NpcServiceData data, CNpcSprite npcSprite) : base(data, npcSprite)
		{
		}

        /// <summary>
        /// 更新NPC服务
        /// </summary>
        /// <param name="_GameData"></param>
		public override void UpdateService (SNpcServiceInfoResultMsg572 _GameData)
		{
			base.UpdateService (_GameData);
		}
		
		/// <summary>
		/// 发送Npc请求
		/// </summary>
		/// <param name="net"></param>
		public override void SendNpcServiceMsg (Client net)
		{
			// Replaces the base click message: it sends a CAddNPCToContactsMsg457 carrying only
			// the NPC template id, with no sprite or service id.
			CAddNPCToContactsMsg457 msg = new CAddNPCToContactsMsg457 ();
			msg.npcId = NpcId;
			ATPackage.Instance.SendToServer (msg, net);
		}
	}

	/// <summary>
	/// NPC购买服务
	/// </summary>
	public class CNpcBuyService : CNpcServiceBase
	{
        /// <summary>
        /// NPC购买服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
		public CNpcBuyService (NpcServiceData data, CNpcSprite npcSprite) : base(data, npcSprite)
		{
		}
        /// <summary>
        /// 更新NPC服务
        /// </summary>
        /// <param name="_GameData"></param>
		public override void UpdateService (SNpcServiceInfoResultMsg572 _GameData)
		{
			base.UpdateService (_GameData);

		}
	}

	/// <summary>
	/// NPC出售服务
	/// </summary>
	public class CNpcSellService : CNpcServiceBase
	{
		UiNpcSellItemLogic m_iNpcSellLogic;

        /// <summary>
        /// NPC出售服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
		public CNpcSellService (NpcServiceData data, CNpcSprite npcSprite) : 
			base(data, npcSprite)
		{
		}
		
		/// <summary>
		/// 出售服务
		/// </summary>
		/// <param name="cMoudlePlay"></param>
		/// <param name="_GameData"></param>
		public override void HandleNpcService (CMoudlePlay cMoudlePlay, SNpcServiceInfoResultMsg572 _GameData)
		{
				// The sell panel is created on first use and reused afterwards. Each open
				// registers it again for closing.
				if (m_iNpcSellLogic == null)
						m_iNpcSellLogic = new UiNpcSellItemLogic (cMoudlePlay);
				m_iNpcSellLogic.Open (_GameData, this);
				CloseLogicSetNpcServiceState (m_iNpcSellLogic);
		}
		
	}

	/// <summary>
	/// NPC拥有茶马服务
	/// </summary>
	public class CNpcOwnTradeUnion : CNpcServiceBase
	{
        /// <summary>
        /// NPC拥有茶马服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
		public CNpcOwnTradeUnion (NpcServiceData data, CNpcSprite npcSprite) : base(data, npcSprite)
		{
			
		}

        /// <summary>
        /// 更新NPC服务
        /// </summary>
        /// <param name="_GameData"></param>
		public override void UpdateService (SNpcServiceInfoResultMsg572 _GameData)
		{
			base.UpdateService (_GameData);
		}

        /// <summary>
        /// 执行NPC服务
        /// </summary>
        /// <param name="cMoudlePlay"></param>
        public override void HandleNpcService(CMoudlePlay cMoudlePlay)
        {
            base.HandleNpcService(cMoudlePlay);
        }
	}
	
	/// <summary>
	/// 好友组队茶马服务
	/// </summary>
	public class CNpcFriendTradeUnion : CNpcServiceBase
	{
        /// <summary>
        /// 好友组队茶马服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
		public CNpcFriendTradeUnion (NpcServiceData data, CNpcSprite npcSprite) : base(data, npcSprite)
		{
		}

        /// <summary>
        /// 执行好友组队茶马服务
        /// </summary>
        /// <param name="cMoudlePlay"></param>
        /// <param name="_GameData"></param>
		public override void HandleNpcService (CMoudlePlay cMoudlePlay, SNpcServiceInfoResultMsg572 _GameData)
		{
			// The reply's unionInfo list must be non-null here. Its entries and the reply position
			// fill the visit list before the list panel opens.
			cMoudlePlay.UiUnionListLogic.SetupUnionVisitList (_GameData.unionInfo.ToArray(), _GameData.position);
			cMoudlePlay.UiUnionListLogic.OpenUnionList (E_UnionListType.Visit, E_UnionListToggle.NormalState);
			this.CloseLogicSetNpcServiceState (cMoudlePlay.UiUnionListLogic);
			base.HandleNpcService (cMoudlePlay, _GameData);
		}
	}
	
	/// <summary>
	/// 敌对组队服务
	/// </summary>
	public class CNpcEnemyTradeUnion : CNpcServiceBase
	{
        /// <summary>
        /// 敌对组队服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
		public CNpcEnemyTradeUnion (NpcServiceData data, CNpcSprite npcSprite) : base(data, npcSprite)
		{
		}
        /// <summary>
        /// 更新敌对组队服务
        /// </summary>
        /// <param name="_GameData"></param>
		public override void UpdateService (SNpcServiceInfoResultMsg572 _GameData)
		{
			base.UpdateService (_GameData);
		}
		
	}

	/// <summary>
	/// 拉帮结派服务
	/// </summary>
	public class CNpcSwornServer : CNpcServiceBase
	{
        /// <summary>
        /// 拉帮结派服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
		public CNpcSwornServer (NpcServiceData data, CNpcSprite npcSprite) : base(data, npcSprite)
		{
		}

        /// <summary>
        /// 执行拉帮结派服务
        /// </summary>
        /// <param name="cMoudlePlay"></param>
        /// <param name="_GameData"></param>
		public override void HandleNpcService (CMoudlePlay cMoudlePlay, SNpcServiceInfoResultMsg572 _GameData)
		{
            // Opens the sworn page of the team details panel. The panel is not registered with
            // this service, so closing it does not call CloseLogic.
            cMoudlePlay.DragonLogic.MyUiDragonTeamDetailsLogic.Open(EMyDragonTeamDetails.Sworn);
			base.HandleNpcService (cMoudlePlay, _GameData);
		}
	}
	
	/// <summary>
	/// 茶马订单服务
	/// </summary>
	public class CNpcUnionOrderServer : CNpcServiceBase
	{
        /// <summary>
        /// 茶马订单服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
		public CNpcUnionOrderServer (NpcServiceData data, CNpcSprite npcSprite) :
			base(data, npcSprite)
		{
		}

        /// <summary>
        /// 执行茶马订单服务
        /// </summary>
        /// <param name="cMoudlePlay"></param>
        /// <param name="_GameData"></param>
		public override void HandleNpcService (CMoudlePlay cMoudlePlay, SNpcServiceInfoResultMsg572 _GameData)
		{
			// Asks the union order logic for order info; no panel is registered with this service
			// here.
			cMoudlePlay.LogicUnion.UnionOrder.GetUnionOrderInfo (1);
			base.HandleNpcService (cMoudlePlay, _GameData);
		}
	}
	
	/// <summary>
	/// 茶马镖行服务
	/// </summary>
	public class CNpcUnionStartEscort : CNpcServiceBase
	{
        /// <summary>
        /// 茶马镖行服务构造函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="npcSprite"></param>
		public CNpcUnionStartEscort (NpcServiceData data, CNpcSprite npcSprite) : base(data, npcSprite)
		{
		}
        /// <summary>
        /// 执行镖行服务
        /// </summary>
        /// <param name="cMoudlePlay"></param>
        /// <param name="_GameData"></param>
		public override void HandleNpcService (CMoudlePlay cMoudlePlay, SNpcServiceInfoResultMsg572 _GameData)
		{
			// The escort info from the reply is stored on the escort logic before the team panel
			// opens.
			DartCarServiceInfo escortInfo = new DartCarServiceInfo (_GameData.theDartServiceInfo);
			cMoudlePlay.LogicUnion.UnionEscort.CurDartCarServiceInfo = escortInfo;
			cMoudlePlay.LogicUnion.UnionEscort.UnionEscortTeamLogic.Open ();
			base.HandleNpcService (cMoudlePlay, _GameData);
		}
			
	}
}
