/*
 * Holds the state of one equipped slot: its strengthen level, its position, the jewel holes sent
 * by the server, the resonance fields, and the dragon devour level and experience. It also
 * computes the red-point flags shown for the slot. RefreshJewelServerData rebuilds InlayPosInfo
 * and sets PartId, which SetRedPosition, GetIsCanDragonDevour and the combine checks then read, so
 * it has to run before them. SetStrengThenRedPoint reads the strengthen table row for the next
 * level and item counts from CLogicItem. The jewel checks go through CGameMaster.Instance for item
 * counts and for the other equipped slots.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using message;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// 装备格子管理
    /// </summary>
    public class CEquipItemCell : CItemBaseCell
    {
        public int strengthenLevel;//强化等级
        public int position;
        public bool m_bStrengThenRedPoint = false;
        /// <summary>
        /// Red point for the jewel side of this slot, reset to false at the start of each
        /// SetRedPosition call.
        /// </summary>
        public bool m_nRedKey = false;
        /// <summary>
        /// Number of holes that hold a jewel, recounted by RefreshJewelServerData.
        /// </summary>
        public int JewelsCount;
        /// <summary>
        /// 装备上宝石的信息
        /// </summary>
        public List<JewelPositionStructure> InlayPosInfo = new List<JewelPositionStructure>();
        public CEquipItemCell(int pos)
            : base()
        {
            position = pos;
        }

        public void SetItem(CItemBaseInfo aMeta)
        {
            m_aMeta = aMeta;
        }

        /// <summary>
        /// Sets the flag to true first, then clears it on any failed condition: no table row for
        /// the next level, any cost item short, a held count of item 50000001 below silverCost[0]
        /// (0 when none is listed), role level below the requirement, or the next level above the
        /// equipment's upgrade_max_level.
        /// </summary>
        public void SetStrengThenRedPoint(CLogicItem aLogicItem)
        {
            if (aLogicItem == null)
            {
                return;
            }
            // Non-equipment items and missing template data leave the flag as it was.
            if (Meta == null || Meta.aModelData == null || Meta.aModelData.equip == null)
            {
                return;
            }

            m_bStrengThenRedPoint = true;
            var AllData = EquipStrengthData.GetStrengthData(strengthenLevel + 1);

            if (AllData == null)
            {
                m_bStrengThenRedPoint = false;
                return;
            }
            //消耗都判断
            for (int i = 0; i < AllData.costs.Length; i++)
            {
                var ItemCount = aLogicItem.GetItemCountIgnoreBind(AllData.costs[i].nItemDataID, true);
                var NeedCount = AllData.costs[i].nNumber;
                if (ItemCount < NeedCount)
                {
                    m_bStrengThenRedPoint = false;
                }
            }
            int mySilver = 0;

            mySilver = aLogicItem.GetItemCountIgnoreBind(50000001, true);
            var costSilver = (AllData.silverCost != null && AllData.silverCost.Length != 0 && AllData.silverCost[0] != null) ? AllData.silverCost[0].nNumber : 0;
            if (costSilver > mySilver)
            {
                m_bStrengThenRedPoint = false;
            }

            int curLevel = aLogicItem.MoudlePlay.RoleInfo.GetCurLevelByLevelType();
            // Values above 1000000 have 1000000 subtracted before the comparison: 1000050 gives a
            // required level of 50, while 45 stays 45.
            var reqLevel = AllData.upgrade_lim > 1000000 ? AllData.upgrade_lim - 1000000 : AllData.upgrade_lim;
            if (curLevel < reqLevel)
            {
                m_bStrengThenRedPoint = false;
            }
            // Example: at strengthen level 9 with an upgrade_max_level of 9, level 10 exceeds the
            // maximum and the flag is cleared.
            if (Meta != null && Meta.aModelData != null && strengthenLevel + 1 > Meta.aModelData.equip.upgrade_max_level)
            {
                m_bStrengThenRedPoint = false;
            }
        }

        public int GetStrengthenStars()
        {
            return EquipStrengthData.GetStrengthenStars(strengthenLevel);
        }

        public int GetStrengthenStage()
        {
            return EquipStrengthData.GetStrengthenStage(strengthenLevel);
        }

        /// <summary>
        /// 穿戴在此格子上的装备
        /// </summary>
        public int PartId { get; set; }
		/// <summary>
		/// 设置装备位的红点
		/// </summary>
		/// <param name="BagAllJewel">身上的宝石</param>
		/// <param name="bIsCheckDragonDevour">是否判断龙噬</param>
		public void SetRedPosition(List<JewelData> BagAllJewel, bool bIsCheckDragonDevour)
		{
			m_nRedKey = false;
            // With dragon devour active, the red point depends only on holding any item keyed in
            // the Devour_gey config, and no red point is shown at the top level (continue_id <=
            // 0). A missing level row does not block the item check.
            if (DragonDevourLevel != 0)
            {
                JewelDragonDevourData jewelDragonDevourData=null;
                if (AData<JewelDragonDevourData>.Dict.TryGetValue(DragonDevourLevel, out jewelDragonDevourData) && jewelDragonDevourData.continue_id <= 0)
                {
                    return;//最高等级时候不出现红点
                }
                var StrPriecList = GameConfigData.Get().Devour_gey;
                if (StrPriecList != null)
                {
                    foreach (var s in StrPriecList)
                    {
                        var ItemInfo = CGameMaster.Instance.MoudlePlay.ItemLogic.GetNormalItemByModelId(s.Key);
                        if (ItemInfo != null && ItemInfo.nCount > 0)
                        {
                            m_nRedKey = true;
                            break;
                        }
                    }
                }
            }
            else {
                JewelConfigData jewelConfigData = null;
                // PartId selects the jewel config row. Without one, the hole and combine checks
                // are skipped and only the dragon devour check can set the flag.
                AData<JewelConfigData>.Dict.TryGetValue(PartId, out jewelConfigData);
                //计算镶嵌宝石的情况
                if (jewelConfigData != null)
                {
                    for (int i = 0; i < InlayPosInfo.Count; i++)
                    {
                        if (InlayPosInfo[i] != null)
                        {
                            // Each hole is checked against its own inlay type, found through its
                            // 1-based PosId, and against all inlay types on this slot.
                            InlayPosInfo[i].SetRedPosition(BagAllJewel, jewelConfigData.InlayType[InlayPosInfo[i].PosId - 1], allType(jewelConfigData));
                            if (InlayPosInfo[i].m_nRedKey == true)
                            {
                                m_nRedKey = true;
                            }
                        }
                    }
                }
                //镶嵌没有出现红点的话，再去判断一下身上的同位置的宝石有没有可以镶嵌的
                if (!m_nRedKey)
                {
                    if (bIsCheckDragonDevour==true && GetIsCanDragonDevour())
                    {
                        m_nRedKey = true;
                    }
                }
                //计算宝石合成的情况
                if (jewelConfigData != null)
                {
                    // Tries holes 1 to 5 and stops at the first one whose jewel can be combined
                    // up.
                    for (int i = 1; i < 6; i++)
                    {
                        if (CanCombineJewelUpInEquip(jewelConfigData.iId, i))
                        {
                            m_nRedKey = true;
                            break;
                        }
                    }
                }
            }
		}

		#region  宝石新版添加

        /// <summary>
        /// 计算装备上面可以镶嵌的孔位的类型
        /// </summary>
        /// <returns></returns>
		public List<int> allType( JewelConfigData JewelConfig)
		{
			// Collects the distinct non-zero inlay types of this slot's holes, in hole order.
			// Example: hole types 1, 2, 1 and 0 give [1, 2].
			List<int> TmpArray=new List<int>();
			for (int j = 0; j < this.InlayPosInfo.Count; j++)
			{
				int tmp = JewelConfig.InlayType[this.InlayPosInfo[j].PosId - 1];
				if (!TmpArray.Contains(tmp))
				{
					if(tmp!=0)
					TmpArray.Add(tmp);
				}
			}
			return TmpArray;
		}
		/// <summary>
		/// 共鸣数值Id
		/// </summary>
		public int CommonPropertyId { get; set; }
		/// <summary>
		/// 表数据
		/// </summary>
		public JewelConfigData jewelConfigData { get; private set; }
		/// <summary>
		/// 共鸣数值等级
		/// </summary>
		public int CommonPropertyLevel { get; set; }
		/// <summary>
		/// 是否开启共鸣
		/// </summary>
		public bool BOpenCommonProperty { get; set; }

		/// <summary>
        /// 龙噬等级
		/// </summary>
		public int DragonDevourLevel { get; set; }
		/// <summary>
		/// 龙噬经验
		/// </summary>
		public int DragonDevourExp { get; set; }

		/// <summary>
        /// 刷新装备服务器推送过来的宝石的数据
		/// </summary>
		/// <param name="vServerData"></param>
		public void RefreshJewelServerData(PosInlayInfo vServerData)
		{
			//服务端推送的身上装备的宝石Id
			PartId = vServerData.posId;
			//每次刷新都重新清一遍
			InlayPosInfo.Clear();
			// The count and the hole list are rebuilt from scratch, so holes from an earlier push
			// do not remain.
			JewelsCount = 0;
			for (int Inlayindex = 0; Inlayindex < vServerData.infos.Count; Inlayindex++)
			{
				//具体的每个孔的信息
				InlayPosInfo.Add(new JewelPositionStructure(vServerData.infos[Inlayindex].holeId, vServerData.infos[Inlayindex].jewelId));
				// Only holes with a positive jewelId count as filled.
				if (vServerData.infos[Inlayindex].jewelId > 0)
				{
					JewelsCount++;
				}
			}
			//共鸣数值id、等级、是否开启
			CommonPropertyId = vServerData.linkId;
			CommonPropertyLevel = vServerData.linklv;
			BOpenCommonProperty = vServerData.isOpen;
			DragonDevourLevel= vServerData.level;
			DragonDevourExp= vServerData.exp;
		}

        /// <summary>
        /// 获取镶嵌在身上的宝石的相应类型的数量 
        /// </summary>
        /// <param name="nJewelType">0火系 1 水系 2 风系 3 地系</param>
        /// <returns></returns>
        public int GetInlayJewelNumByType(int nJewelType)
        {
            // Skips null holes; each hole's own IsInlayJewelByType decides whether it matches.
            int nJewlNum = 0;
            for (int i = 0; i < InlayPosInfo.Count; i++)
            {
                if (InlayPosInfo[i] == null)
                {
                    continue;
                }
                if (InlayPosInfo[i].IsInlayJewelByType(nJewelType))
                {
                    nJewlNum++;
                }
            }
            return nJewlNum;
        }

        /// <summary>
        /// 获取镶嵌在身上的宝石的所有的等级总和
        /// </summary>
        /// <returns></returns>
        public int GetJewelSumLevel()
        {
            // Example: holes with jewels of level 3 and 4 plus one hole without JewelData give 7.
            int nJewelTotalSumLevel = 0;
            for (int i = 0; i < InlayPosInfo.Count; i++)
            {
                if (InlayPosInfo[i] == null)
                {
                    continue;
                }
                if (InlayPosInfo[i].JewelData != null)
                {
                    nJewelTotalSumLevel += InlayPosInfo[i].JewelData.JewelLevel;
                }
            }
            return nJewelTotalSumLevel;
        }

        /// <summary>
        /// 实例化一下JewelConfigData
        /// </summary>
        /// <param name="vStructure"></param>
        public void InitJewelConfigData(JewelConfigData vStructure)
        {
			// Only PartId is taken from the given row.
			PartId = vStructure.iId;
        }

		/// <summary>
		/// 是否拥有可镶嵌的宝石（用于龙噬）
		/// </summary>
		public bool GetIsCanDragonDevour()
		{
			//有龙噬就不进行下一步判断
			if (DragonDevourLevel!=0)
			{
				return false;
			}

			//当前装备位
			JewelConfigData jewelConfigData = null;
			AData<JewelConfigData>.Dict.TryGetValue(PartId, out jewelConfigData);

			if (jewelConfigData != null && jewelConfigData.OpenLevelLimit!=null)
			{
				// Every configured hole must be present; fewer holes than OpenLevelLimit entries
				// fail.
				if (InlayPosInfo.Count < jewelConfigData.OpenLevelLimit.Length)
				{
					return false;
				}
				// Ends true only when every hole holds a jewel of at least level_gey_limit; the
				// first failing hole breaks out with false. With no holes the loop does not run
				// and the result is false. Example: a limit of 6 and levels 6, 7 and 5 fail at the
				// third hole.
				bool nIsOpenDragonDevour = false;
			    int nlevel=GameConfigData.Get().level_gey_limit;

				for (int HoleIndex = 0; HoleIndex < InlayPosInfo.Count; HoleIndex++)
				{
					bool ReachConditions = false;

					//品阶符合
					if (InlayPosInfo[HoleIndex] !=null && InlayPosInfo[HoleIndex].JewelData!=null)
					{
						if (InlayPosInfo[HoleIndex].JewelData.JewelLevel >= nlevel)
						{
							nIsOpenDragonDevour = true;
							ReachConditions = true;
						}
					}

					//该位置不符合龙噬条件
					if (ReachConditions == false)
					{
						nIsOpenDragonDevour = false;
						break;
					}
				}
				return nIsOpenDragonDevour;
			}
			return false;
		}
        /// <summary>
        /// 是否可以显示合成按钮（用于镶嵌）
        /// </summary>
        /// <returns></returns>
        public bool CanCheckCombineThatJewelInlaid()
        {
            // True when every hole holds a jewel (JewelId non-zero), and also when there are no
            // holes.
            bool bShowCombineBtn = true;
            for (int i = 0; i < InlayPosInfo.Count; i++)
            {
                if (this.InlayPosInfo[i].JewelId == 0)
                {
                    bShowCombineBtn = false;
                    break;
                }
            }
            return bShowCombineBtn;
        }

        /// <summary>
        /// 检查装备上的宝石合成
        /// </summary>
        /// <param name="posId"></param>
        /// <param name="holeId"></param>
        /// <returns></returns>
        public bool CanCombineJewelUpInEquip(int posId, int holeId)
        {
            // Returns true only when all of these hold: BAllEquipHaveFullJewel passes; an equipped
            // slot with PartId equal to posId exists and has no dragon devour; it has exactly 5
            // holes; holeId is 1 to 5 and that hole holds a jewel; a next-level jewel of the same
            // type with cost materials exists; and at least 2 of the first material are held.
            bool isCanCombineJewelUp = false;
			if (CGameMaster.Instance.MoudlePlay.ItemLogic.BAllEquipHaveFullJewel())
            {
				// The slot is found among all equipped cells, so it may be a different cell from
				// this one.
				CEquipItemCell equipedCell = Array.Find(CGameMaster.Instance.MoudlePlay.ItemLogic.Equipeds, p => p.PartId == posId);

                if (equipedCell != null && equipedCell.DragonDevourLevel == 0)
                {
                    List<JewelPositionStructure> posCell = equipedCell.InlayPosInfo;
                    if (posCell != null && posCell.Count == 5)
                    {
                        if (holeId >= 1 && holeId <= posCell.Count && posCell[holeId - 1].JewelId != 0)
                        {
                            JewelData jewelInfo = GetNextLvCombineJewelData(posCell[holeId - 1].JewelData);
                            if (jewelInfo != null && jewelInfo.CostMaterials != null && jewelInfo.CostMaterials.Count > 0)
                            {
                                int cost = jewelInfo.CostMaterials[0].nID;
                                if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(cost, true) >= 2)
                                {
                                    isCanCombineJewelUp = true;
                                }
                            }
                        }
                    }
                }
            }

            return isCanCombineJewelUp;
        }

        /// <summary>
        /// 查看当前宝石信息
        /// </summary>
        /// <param name="curJewelData"></param>
        /// <returns></returns>
        public JewelData GetNextLvCombineJewelData(JewelData curJewelData)
        {
            // Scans the whole jewel table for the first row, in dictionary order, that is one
            // level higher with the same type; returns null when there is no higher level.
            var iterator = AData<JewelData>.Dict.Values.GetEnumerator();//获得一个迭代器
            int curJewelLv = curJewelData.JewelLevel;
            int curJewelType = curJewelData.JewelType;
            while (iterator.MoveNext())
            {
                if (iterator.Current != null && iterator.Current.JewelLevel == curJewelLv + 1 && iterator.Current.JewelType == curJewelType)
                {
                    return iterator.Current;
                }
            }
            return null;
        }
        #endregion
    }
}
