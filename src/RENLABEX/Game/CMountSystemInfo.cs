/*
 * Keeps mount state. CMountInfo is one mount whose config rows are looked up by id on every read.
 * CMountSystemInfo holds the mount list, the hole part data and the progress values. Create
 * replaces all of these from a 522 message: it rebuilds the mount list through AddMount and the
 * holes through CMountPartInfo.InitAllHole, then derives the current upgrade stages from the
 * config tables. Later single-mount changes go through AddMount and RemoveMount, and SortMount
 * reorders the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using message;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
	public class CMountInfo
	{
		//1：可开启；0：不可开启
		public bool Open
		{
			get;
			set;
		}

		public int MountId
		{
			get;
			set;
		}

		public int MountSpiritLevID
		{
			get;
			set;
		}

		public int MountSpiritGradeID
		{
			get;
			set;
		}

		private bool m_bCanUnLock = false;
		public bool bCanUnLock
		{
			get { return m_bCanUnLock; }
			set { m_bCanUnLock = value; }
		}

		/// <summary>
		/// Each read looks MountId up again and returns null when the table has no row; the two
		/// spirit properties below work the same way with their own ids.
		/// </summary>
		public MountBaseData MountData
		{
			get
			{
				if (AData<MountBaseData>.Dict.ContainsKey(MountId))
				{
					return AData<MountBaseData>.Dict[MountId];
				}

				return null;
			}

		}

		public MountBaseSpiritLevelData MountSpiritLevelData
		{
			get
			{
				if (AData<MountBaseSpiritLevelData>.Dict.ContainsKey(MountSpiritLevID))
				{
					return AData<MountBaseSpiritLevelData>.Dict[MountSpiritLevID];
				}

				return null;
			}
		}

		public MountBaseSpiritGradeData MountSpiritGradeData
		{
			get
			{
				if (AData<MountBaseSpiritGradeData>.Dict.ContainsKey(MountSpiritGradeID))
				{
					return AData<MountBaseSpiritGradeData>.Dict[MountSpiritGradeID];
				}

				return null;
			}
		}

		private long m_LeftTime;
		public long LeftTime
		{
			get { return m_LeftTime; }
			set { m_LeftTime = value; }
		}
	}

	public class CMountSystemInfo
	{
		private CMountPartInfo m_aPart = new CMountPartInfo();
		public CMountPartInfo Part
		{
			get { return m_aPart; }
		}
		private List<CMountInfo> m_ltMounts = new List<CMountInfo>();
		public List<CMountInfo> Mounts
		{
			get { return m_ltMounts; }
		}

		private int m_nCurMount;
		private int m_nRideLevel;
		private int m_nRideValue;
		private int m_nGrade;
		private int m_nStrengthenLevel;
		private int m_nStrengthenValue;
		private int m_nCurUpgrateState;
		private int m_nSpiritStarId;
		private int m_nSpiritStarLevelValue;
		private int m_nSpiritGradeId;
		private int m_nSpiritBlessValue;
		private MountRideItemUseInfo[] m_ItemUseInfo;

		private bool m_bIsInMount;

		/// <summary>
		/// 坐骑灵骑道具祝福值
		/// </summary>
		public int CurBlessValue = 0;

		public int nCurHorse { get { return m_nCurMount; } set { m_nCurMount = value; } }
		public int nRideLevel { get { return m_nRideLevel; } set { m_nRideLevel = value; } }
		public int nRideValue { get { return m_nRideValue; } set { m_nRideValue = value; } }
		public int nGrade { get { return m_nGrade; } set { m_nGrade = value; } }
		public int nStrengthenLevel { get { return m_nStrengthenLevel; } set { m_nStrengthenLevel = value; } }
		public int nStrenthenValue { get { return m_nStrengthenValue; } set { m_nStrengthenValue = value; } }
		public int MountSpiritStatrID { get { return m_nSpiritStarId; } set { m_nSpiritStarId = value; } }
		public int SpiritStarValue { get { return m_nSpiritStarLevelValue; } set { m_nSpiritStarLevelValue = value; } }
		public int MountSpiritGradeId { get { return m_nSpiritGradeId; } set { m_nSpiritGradeId = value; } }
		public int CurSpiritBlessValue { get { return m_nSpiritBlessValue; } set { m_nSpiritBlessValue = value; } }

		public MountRideItemUseInfo[] ItemUseInfo { get { return m_ItemUseInfo; } set { m_ItemUseInfo = value; } }

		private EMountUpgrateType m_curType = EMountUpgrateType.Undefine;
		private EMountSpiritUpgrateType m_eCurUpSpiritType = EMountSpiritUpgrateType.Undefine;

		private MountGrateData m_aMountGrateData;
		private MountBaseSpiritGradeData m_aMountBaseSpiritGradeData;

		private MELRATRADictionary<CPropertyFightMechanism.TPropertyType, float> m_dicPropertyByMount = new MELRATRADictionary<CPropertyFightMechanism.TPropertyType,float>(null);

		public bool bIsInMount
		{
			get { return m_bIsInMount; }
			set { m_bIsInMount = value; }
		}

		//根据品质获取装备个数 nQuality = -1 全部
		public int GetMountEquipNumByQuality(int nQuality)
		{
			// Returns 0 only when the part object is absent; otherwise the count comes from
			// CMountPartInfo, where -1 counts every fitted part.
			if (m_aPart != null)
			{
				return m_aPart.GetMountEquipNumByQuality(nQuality);
			}

			return 0;
		}

		//新增坐骑协议
		public void AddMount(int nMountId, int nTimeLimit, bool bOpen)
		{
			// Updates Open and LeftTime of an existing entry with the same id, or else appends a
			// new one, so this method never adds a second entry for an id.
			bool bNotTheFirstTimeToGetMount = false;
			for (int i = 0; i < m_ltMounts.Count; i++)
			{
				if (m_ltMounts[i].MountId == nMountId)
				{
					m_ltMounts[i].Open = bOpen;
					m_ltMounts[i].LeftTime = nTimeLimit;
					bNotTheFirstTimeToGetMount = true;
					break;
				}
			}

			if (bNotTheFirstTimeToGetMount == false)
			{
				CMountInfo aMountInfo = new CMountInfo();
				aMountInfo.LeftTime = nTimeLimit;
				aMountInfo.MountId = nMountId;
				aMountInfo.Open = bOpen;
				m_ltMounts.Add(aMountInfo);
			}
		}

		/// <summary>
		/// Each matching mount is marked not open before it leaves the list, so code still holding
		/// that CMountInfo sees it as closed.
		/// </summary>
		public void RemoveMount(int nMountId)
		{
			for (int i = 0; i < m_ltMounts.Count; i++)
			{
				if (m_ltMounts[i] != null)
				{
					if (m_ltMounts[i].MountId == nMountId)
					{
						m_ltMounts[i].Open = false;
						m_ltMounts.Remove(m_ltMounts[i]);
					}
				}
			}
		}

		public void SortMount()
		{
			m_ltMounts.Sort(SortMounts);
		}

		/// <summary>
		/// Open mounts come before closed ones, and within each group the lower sort_id comes
		/// first. For example, an open mount with sort_id 5 comes before a closed one with sort_id
		/// 1. If either mount has no config row, or the sort_ids are equal, the pair compares as
		/// equal.
		/// </summary>
		public int SortMounts(CMountInfo a, CMountInfo b)
		{
			if (a.MountData == null || b.MountData == null)
			{
				return 0;
			}

			if (a.Open && b.Open)
			{
				if (a.MountData.sort_id > b.MountData.sort_id)
				{
					return 1;
				}
				else if (a.MountData.sort_id < b.MountData.sort_id)
				{
					return -1;
				}
			}
			else if (a.Open && (!b.Open))
			{
				return -1;
			}
			else if ((!a.Open) && b.Open)
			{
				return 1;
			}
			else if ((!a.Open) && (!b.Open))
			{
				if (a.MountData.sort_id > b.MountData.sort_id)
				{
					return 1;
				}
				else if (a.MountData.sort_id < b.MountData.sort_id)
				{
					return -1;
				}
			}

			return 0;
		}

		/// <summary>
		/// Fields are copied first, then the mount list is rebuilt and the holes initialised. The
		/// two Set...Type calls come last because they read the freshly assigned strengthen level,
		/// grade and spirit ids. Hole data stays as before when holeInfos is null.
		/// </summary>
		public void Create(SSendMountInfoMsg522 msg)
		{
			m_nGrade = msg.gradeId;
			m_nCurMount = msg.currMountId;
			m_nStrengthenLevel = msg.levelId;
			m_nStrengthenValue = msg.levelVaue;
			m_nRideLevel = msg.rideLevelId;
			m_nRideValue = msg.rideLevelValue;
			// ToArray gives this object its own array, separate from the message's list.
			m_ItemUseInfo = msg.itemUseInfo.ToArray();
			m_bIsInMount = msg.isOnMount;
			CurBlessValue = msg.bless;
			m_nSpiritStarId = msg.spriteLevelId;
			m_nSpiritStarLevelValue = msg.spriteLevelVaue;
			m_nSpiritGradeId = msg.spriteGradeId;
			m_nSpiritBlessValue = msg.spriteBless;

			// Clearing before re-adding makes the message the complete list of mounts, not a
			// delta.
			m_ltMounts.Clear();

			if (msg.mountInfos != null)
			{
				if (msg.mountInfos.Count > 0)
				{
					for (int nIndex = 0; nIndex < msg.mountInfos.Count; nIndex++)
					{
						AddMount(msg.mountInfos[nIndex].mountId, msg.mountInfos[nIndex].limitRemoveTime, msg.mountInfos[nIndex].isOpen);
					}
				}
			}


			if (msg.holeInfos != null)
			{
				m_aPart.InitAllHole(msg.holeInfos);
			}

			SetMountType();

			SetMountSpiritType();
		}

		/// <summary>
		/// Scans the whole list and returns true if any entry has the id.
		/// </summary>
		public bool ExistMountByMountId(int nMountId)
		{
			bool bExist = false;
			if (m_ltMounts != null)
			{
				for (int i = 0; i < m_ltMounts.Count; i++)
				{
					if (m_ltMounts[i].MountId == nMountId)
					{
						bExist = true;
					}
				}
			}
			return bExist;
		}

		public CMountInfo GetMountInfo(int nMountId)
		{
			if (m_ltMounts != null)
			{
				for (int nIndex=0;nIndex< m_ltMounts.Count;nIndex++)
				{
					if(m_ltMounts[nIndex].MountId == nMountId)
					{
						return m_ltMounts[nIndex];
					}
				}
			}
			return null;
		}

		public EMountUpgrateType curType
		{
			get { return m_curType; }
			set { m_curType = value; }
		}

		public EMountSpiritUpgrateType curUpSpiritType
		{
			get { return m_eCurUpSpiritType; }
			set { m_eCurUpSpiritType = value; }
		}

		/// <summary>
		/// Looked up from nGrade on the first read while null, then cached. A later change of
		/// nGrade does not show until the setter assigns null or a new row, and the value stays
		/// null if the table lacks that grade.
		/// </summary>
		public MountGrateData TempMountGrateData
		{
			get
			{
				if (m_aMountGrateData == null)
				{
					AData<MountGrateData>.Dict.TryGetValue(nGrade, out m_aMountGrateData);
				}
				return m_aMountGrateData;
			}
			set { m_aMountGrateData = value; }
		}
		/// <summary>
		/// Cached the same way, keyed by MountSpiritGradeId.
		/// </summary>
		public MountBaseSpiritGradeData CacheMountSpiritGradeData
		{
			get
			{
				if (m_aMountBaseSpiritGradeData == null)
				{
					AData<MountBaseSpiritGradeData>.Dict.TryGetValue(MountSpiritGradeId, out m_aMountBaseSpiritGradeData);
				}
				return m_aMountBaseSpiritGradeData;
			}
			set { m_aMountBaseSpiritGradeData = value; }
		}

		/// <summary>
		/// Picks the stage from the row for the current strengthen level. If the row's grade equals
		/// the current grade the stage is RisingStar, a different grade other than -1 gives Orders,
		/// and -1 gives RisingStar. For example, row grade 3 with nGrade 3 gives RisingStar, and
		/// with nGrade 2 gives Orders. With no row, m_curType keeps its value.
		/// </summary>
		public void SetMountType()
		{
			MountBaseLevelData aMountBaseLevel = null;
			AData<MountBaseLevelData>.Dict.TryGetValue(m_nStrengthenLevel, out aMountBaseLevel);
			if (aMountBaseLevel != null)
			{
				//状态切换
				if (aMountBaseLevel.grade == m_nGrade)
				{
					//星级
					m_curType = EMountUpgrateType.RisingStar;
				}
				else if (aMountBaseLevel.grade != -1)
				{
					//进阶
					m_curType = EMountUpgrateType.Orders;
				}
				else
				{
					m_curType = EMountUpgrateType.RisingStar;
				}
			}
		}

		/// <summary>
		/// Applies the same rule as SetMountType to the spirit star row and the spirit grade id. It
		/// returns early, leaving m_eCurUpSpiritType unchanged, when the star id has no row.
		/// </summary>
		public void SetMountSpiritType()
		{
			MountBaseSpiritLevelData aMountBaseSpiritLevelData = null;
			AData<MountBaseSpiritLevelData>.Dict.TryGetValue(m_nSpiritStarId, out aMountBaseSpiritLevelData);
			if (aMountBaseSpiritLevelData == null)
			{
				return;
			}
			if (aMountBaseSpiritLevelData.grade == m_nSpiritGradeId)
			{
				m_eCurUpSpiritType = EMountSpiritUpgrateType.RisingStar;
			}
			else if (-1 != aMountBaseSpiritLevelData.grade)
			{
				m_eCurUpSpiritType = EMountSpiritUpgrateType.Orders;
			}
			else
			{
				m_eCurUpSpiritType = EMountSpiritUpgrateType.RisingStar;
			}
		}
	}
}
