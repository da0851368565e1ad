/*
 * Tracks the mount holes built from server hole records and the configured holes that are shown.
 * InitAllHole rebuilds the hole list and then refreshes the shown list from the MountHoleData
 * table. The combine check, the weight sum and the quality count read these lists afterwards, so
 * they find nothing until InitAllHole has run.
 */
using System.Collections.Generic;
using System;
using message;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
	public class CMountPartInfo
	{
		/// <summary>
		/// Scratch list used only by CheckMountCanCombine and cleared for each hole before use, so
		/// nothing carries over between calls.
		/// </summary>
		private List<CItemBaseInfo> m_ltMountPartList;
		private List<MountHoleData> m_ltMountHole = new List<MountHoleData>();
		public List<MountHoleData> ltMountHole
		{
			get { return m_ltMountHole; }
		}

		/// <summary>
		/// Keeps only non-null table rows whose is_show equals 1, in the order the dictionary's
		/// keys enumerate; the list stays empty when the table is null.
		/// </summary>
		private void SetMountPartPop()
		{
			m_ltMountHole.Clear();

			if (AData<MountHoleData>.Dict != null)
			{
				IEnumerator<int> aMountHoleIterator =
					((IEnumerable<int>)AData<MountHoleData>.Dict.Keys).GetEnumerator();
				if (aMountHoleIterator != null)
				{
					while (aMountHoleIterator.MoveNext())
					{
						if (AData<MountHoleData>.Dict[aMountHoleIterator.Current] != null)
						{
							if (AData<MountHoleData>.Dict[aMountHoleIterator.Current].is_show == 1)
							{
								m_ltMountHole.Add(AData<MountHoleData>.Dict[aMountHoleIterator.Current]);
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// For each shown hole, collects the items returned for that hole id plus the part already
		/// fitted there, and returns true as soon as two share an nModelId. For example, candidates
		/// with model ids 7 and 9 and a fitted 7 give true. Returns false when no hole has such a
		/// pair, including when no holes are shown.
		/// </summary>
		public bool CheckMountCanCombine()
		{
			for (int i = 0; i < m_ltMountHole.Count; i++)
			{
				if (m_ltMountPartList != null)
				{
					m_ltMountPartList.Clear();
				}
				else
				{
					m_ltMountPartList = new List<CItemBaseInfo>();
				}

				List<CItemBaseInfo> ltMountPart = CGameMaster.Instance.MoudlePlay.ItemLogic.MountPartList(m_ltMountHole[i].iId);
				m_ltMountPartList.AddRange(ltMountPart);

				CMountHoleInfo aHoleInfo = GetHole(m_ltMountHole[i].iId);
				if (aHoleInfo != null)
				{
					if (aHoleInfo.PartItem != null)
					{
						m_ltMountPartList.Add(aHoleInfo.PartItem);
					}
				}

				for (int j = 0; j < m_ltMountPartList.Count; j++)
				{
					CItemBaseInfo aInfo = m_ltMountPartList[j];

					for (int k = j + 1; k < m_ltMountPartList.Count; k++)
					{
						if (aInfo.nModelId == m_ltMountPartList[k].nModelId)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		private List<CMountHoleInfo> m_ltHoles = new List<CMountHoleInfo>();
		public List<CMountHoleInfo> ltHoles
		{
			get { return m_ltHoles; }
		}

		public CMountHoleInfo GetHole(int nHoleId)
		{
			for (int i = 0; i < m_ltHoles.Count; i++)
			{
				if (m_ltHoles[i].HoleId == nHoleId)
				{
					return m_ltHoles[i];
				}
			}
			return null;
		}

		//初始化所有位置
		public void InitAllHole(IList<message.MountHoleInfo> ltHoles)
		{
			// Clearing first makes each call a full replacement of the holes rather than a merge.
			m_ltHoles.Clear();
			for (int i = 0; i < ltHoles.Count; i++)
			{
				CMountHoleInfo aInfo = new CMountHoleInfo(ltHoles[i].holeId);
				// Any nonzero isOpen counts as open. EventUpdate is still unassigned on this new
				// object, so neither this setter nor SetPart fires a callback here.
				aInfo.Open = ltHoles[i].isOpen == 0 ? false : true;

				if (ltHoles[i].mountEquip != null)
				{
					if (!String.IsNullOrEmpty(ltHoles[i].mountEquip.equipItemId))
					{
						aInfo.SetPart(new CMountPartItemInfo(ltHoles[i].mountEquip));
					}
				}
				m_ltHoles.Add(aInfo);
			}

			SetMountPartPop();
		}

		public int GetAllMountEquipWeight()
		{
			// Holes without a part or without model data add nothing; for example, parts with
			// para5 of 3 and 5 give 8.
			int nWeight = 0;
			if (m_ltHoles != null)
			{
				for (int i = 0; i < m_ltHoles.Count; i++)
				{
					if (m_ltHoles[i].PartItem != null)
					{
						if (m_ltHoles[i].PartItem.aModelData != null)
						{
							int nItemWeight = m_ltHoles[i].PartItem.aModelData.para5;   //para5是权重
							nWeight += nItemWeight;
						}
					}
				}
			}

			return nWeight;
		}



		/// <summary>
		/// For example, fitted parts of quality 2, 2 and 4 give 2 for nQuality 2 and 3 for -1;
		/// holes without a part or model data are never counted.
		/// </summary>
		public int GetMountEquipNumByQuality(int nQuality)
		{
			int nNum = 0;
			if (m_ltHoles != null)
			{
				for (int i = 0; i < m_ltHoles.Count; i++)
				{
					if (m_ltHoles[i].PartItem != null)
					{
						if (m_ltHoles[i].PartItem.aModelData != null)
						{
							//-1是计算所有装备，其他判断品质
							if (nQuality == -1 || nQuality == m_ltHoles[i].PartItem.aModelData.quality)
							{
								nNum++;
							}
						}
					}
				}
			}

			return nNum;
		}
	}
}
