/*
 * Fills the small header of an item tooltip (career, level requirement, sort, sub-type or weight,
 * and antique tier) from item data, then lays out the table that holds them. SetupTips takes a
 * wrapped item info and branches on its ItemType, while SetupItemByData takes raw item data and
 * branches on the item class number and on whether equip data is present. Both set which label
 * groups are visible through SetUpSwitch, then call the shared Show helpers. Those helpers reuse
 * one scratch string field and mark unmet requirements by wrapping the text in an NGUI colour tag.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiEquipSmallTipsPanel : UiItemCommonPanelBase 
	{
		#region  end值对应的uiPanel
		[SerializeField]
		[Tooltip("职业")]
		private UILabel m_uiLabelItemCareer = null;
		[SerializeField]
		[Tooltip("type类型")]
		private UILabel m_uiLabelItemSort = null;
		[SerializeField]
		[Tooltip("等级")]
		private UILabel m_uiLabelItemLevel = null;
		[SerializeField]
		[Tooltip("分类")]
		private UILabel m_uiLabelItemType = null;
		[SerializeField]
		[Tooltip("古董阶级")]
		private UILabel m_uiLabelAntiqueLevel = null;
		[SerializeField]
		[Tooltip("等级开关")]
		private GameObject m_objItemLevelSwitch = null;
		[SerializeField]
		[Tooltip("类型开关")]
		private GameObject m_objItemTypeSwitch = null;
		[SerializeField]
		[Tooltip("古董等级开关")]
		private GameObject m_objAntiqueLevelSwitch = null;

		//新增
		[Header("新增")]
		[SerializeField]
		[Tooltip("type类型(大)")]
		private UILabel m_uiLabelItemBigSort = null;
		[SerializeField]
		[Tooltip("type类型开关（小）")]
		private GameObject m_uiLabelItemSmallSortSwitch = null;
		[SerializeField]
		[Tooltip("type类型开关（大）")]
		private GameObject m_uiLabelItemBigSortSwitch = null;
		[SerializeField]
		[Tooltip("类型 等级 等等的table刷新")]
		private UITable m_uiSmallTipsTable = null;
		#endregion

		#region  Value字段
		/// <summary>
		/// Padding added on each side in SetBgSize: with these defaults a 100×40 label gets a
		/// 110×56 background.
		/// </summary>
		public int m_uiBgDefaultHeight = 8;
		public int m_uiBgDefaultWidth = 5;
		/// <summary>
		/// Scratch text shared by the Show helpers; each one overwrites it before reading it, so
		/// nothing carries over between calls.
		/// </summary>
		private string strValue = "";
		#endregion


		#region 对外接口
		/// <summary>
		/// With no model data, the labels and switches keep their previous content and only the
		/// table is repositioned. Antiques skip the career and level helpers and go through
		/// SetAntiqueSmallTips, while equipment, mount parts and every other type each get their
		/// own sort and type writer.
		/// </summary>
		public void SetupTips(CMoudlePlay aMoudlePlay, CItemBaseInfo aItemBaseInfo)
		{
			if (aItemBaseInfo.aModelData != null)
			{
				SetUpSwitch(aItemBaseInfo.GetItemType());

				if (aItemBaseInfo.GetItemType() != ItemType.Antique)
				{
					ShowItemProfession(aMoudlePlay, aItemBaseInfo.aModelData);

					ShowItemLevelLimit(aMoudlePlay, aItemBaseInfo.aModelData);

					if (aItemBaseInfo.GetItemType() == ItemType.Equip)
					{
						ShowItemWeightByEquip(aMoudlePlay, aItemBaseInfo.aModelData);
					}
					else if (aItemBaseInfo.GetItemType () == ItemType.MountPart)
					{
						ShowItemWeightByMountPart(aItemBaseInfo.aModelData);
					}
					else
					{
						ShowItemTypeByNormal(aMoudlePlay, aItemBaseInfo.aModelData);
					}
				}
				else
				{
					SetAntiqueSmallTips(aItemBaseInfo);
				}
			}

			if(m_uiSmallTipsTable != null)
			{
				m_uiSmallTipsTable.Reposition ();
			}
		}

		/*小贴士上面的开关这里这样设置，确保，一定只有一个有开，而不会出现两个都开着的情况。*/
		private void SetUpSwitch(ItemType eType)
		{
			// Worked cases: an antique shows only the antique-tier and small-sort groups, and a
			// mount part shows the level and big-sort groups. Any other type, including None from
			// SetupItemByData, shows the level, type and small-sort groups.
			CommonDesigner.SetObjectVisable(m_objItemLevelSwitch, (eType != ItemType.Antique));
			CommonDesigner.SetObjectVisable(m_objItemTypeSwitch, (eType != ItemType.Antique && eType != ItemType.MountPart));
			CommonDesigner.SetObjectVisable(m_objAntiqueLevelSwitch, (eType == ItemType.Antique));

			CommonDesigner.SetObjectVisable(m_uiLabelItemSmallSortSwitch, (eType != ItemType.MountPart));
			CommonDesigner.SetObjectVisable(m_uiLabelItemBigSortSwitch, (eType == ItemType.MountPart));
		}

		private void SetAntiqueSmallTips(CItemBaseInfo aItemBaseInfo)
		{
			if (aItemBaseInfo == null)
			{
				return;
			}

			// Item info that isn't a CAntiqueItemInfo leaves every label untouched.
			CAntiqueItemInfo aAntiqueItemInfo = aItemBaseInfo as CAntiqueItemInfo;

			if (aAntiqueItemInfo == null)
			{
				return;
			}

			//职业

			if (m_uiLabelItemCareer != null)
			{
				// Antiques show a fixed text here instead of a career check.
				m_uiLabelItemCareer.text = CTools.GetTextByStrID(90190243);
			}

			if (aAntiqueItemInfo.VisibleInfo != null)
			{
				if (m_uiLabelItemSort != null && aAntiqueItemInfo.VisibleInfo.m_nType != null)
				{
					m_uiLabelItemSort.text = aAntiqueItemInfo.VisibleInfo.m_nType.name_id;
				}

				//古董阶级
				if (m_uiLabelAntiqueLevel != null)
				{
					// The tier comes from the model data's para5, and it is written only when
					// VisibleInfo is present.
					m_uiLabelAntiqueLevel.text = CTools.GetTextByStrID(90099272, aItemBaseInfo.aModelData.para5);
				}
			}
		}

		private void ShowItemProfession(CMoudlePlay aMoudlePlay, ItemBaseData aItemData)
		{
			if (m_uiLabelItemCareer != null)
			{
				strValue = UiBagHelper.GetProfessionStrByLimitId(aItemData.profession_limited);

				// A limit of 0 is shown without comparing careers. Any other limit gets the colour
				// tag when the player's career differs. While World.Self is null the label is not
				// written at all and keeps its earlier text.
				if (aItemData.profession_limited == 0)
				{
					m_uiLabelItemCareer.text = strValue;
				}
				else if(aItemData.profession_limited != 0 && aMoudlePlay.World.Self != null)
				{
					if (aMoudlePlay.World.Self.DataRoleBase.career != aItemData.profession_limited)
					{
						m_uiLabelItemCareer.text = "[c][fe4366]"+strValue+"[-][/c]";
					}
					else
					{
						m_uiLabelItemCareer.text = strValue;
					}
				}
			}
		}				
		
		/// <summary>
		/// Either reference being null leaves the background size unchanged.
		/// </summary>
		private void SetBgSize(UISprite Bg,UILabel uiLabel)
		{
			if (Bg != null && uiLabel != null)
			{
				Bg.width = uiLabel.width + m_uiBgDefaultWidth * 2;
				Bg.height = uiLabel.height + m_uiBgDefaultHeight * 2;
			}
		}

		private void ShowItemLevelLimit(CMoudlePlay aMoudlePlay, ItemBaseData aItemData)
		{
			if (m_uiLabelItemLevel != null)
			{
				int nDisplayLevel = 0;

				// GetPlayerLevel writes the level to display into nDisplayLevel, and its result
				// picks which of two text formats wraps that number.
				bool bIs4Position = CommonLogicDesigner.GetPlayerLevel(aItemData.level_limited, ref nDisplayLevel);

				if (bIs4Position == true)
				{
					strValue = CTools.GetTextByStrID (90161068, nDisplayLevel.ToString ());
				}
				else
				{
					strValue = CTools.GetTextByStrID (90161069, nDisplayLevel.ToString ());
				}


				// When ComparisonLevel rejects the raw level_limited, the text gets the colour
				// tag.
				if (aMoudlePlay.RoleInfo.ComparisonLevel(aItemData.level_limited) == false)
				{
					m_uiLabelItemLevel.text = "[c][fe4366]"+strValue+"[-][/c]";
				}
				else
				{
					m_uiLabelItemLevel.text = strValue;
				}
			}
		}

		private void ShowItemTypeByNormal(CMoudlePlay aMoudlePlay, ItemBaseData aItemData)
		{
			if (m_uiLabelItemSort != null)
			{
				m_uiLabelItemSort.text = RENLABEX.Data.ItemSortData.GetSortName(aItemData.sort);
			}

			if (m_uiLabelItemType != null)
			{
				m_uiLabelItemType.text = RENLABEX.Data.ItemSortData.GetSubTypeName(aItemData.sort, aItemData.subtype);
			}
		}

		private void ShowItemWeightByMountPart(ItemBaseData aItemData)
		{
			if (m_uiLabelItemSort != null)
			{
				m_uiLabelItemSort.text = RENLABEX.Data.ItemSortData.GetSubTypeName(aItemData.sort, aItemData.subtype);
			}

			if (m_uiLabelItemType != null)
			{
				m_uiLabelItemType.text = CTools.GetTextByStrID(90092234, aItemData.para5);
			}
		}

		private void ShowItemWeightByEquip(CMoudlePlay aMoudlePlay, ItemBaseData aItemData)
		{
			EquipBaseData aEquipBaseData = aItemData.equip;

			if (aEquipBaseData == null)
			{
				return;
			}

			// The sort label is written only when both labels exist.
			if (m_uiLabelItemType != null && m_uiLabelItemSort != null)
			{
				// For equipment the sub-type comes from the item type plus the equip's own type.
				// As in ShowItemProfession, the career check is skipped while Self is null.
				strValue = RENLABEX.Data.ItemSortData.GetSubTypeName(aItemData.type, (int)aEquipBaseData.type);

				if (aItemData.profession_limited == 0)
				{
					m_uiLabelItemSort.text = strValue;
				}

				if (aItemData.profession_limited != 0 && aMoudlePlay.World.Self != null)
				{
					if (aMoudlePlay.World.Self.DataRoleBase.career != aItemData.profession_limited)
					{
						m_uiLabelItemSort.text = "[c][fe4366]"+strValue+"[-][/c]";
					}
					else
					{
						m_uiLabelItemSort.text = strValue;
					}
				}
			}

			if (m_uiLabelItemType != null)
			{
				// Weights of 11 or more map to consecutive text IDs, so weight 13 uses 90012464 +
				// 2 = 90012466. Lower weights pass the number into a single format text instead.
				if (aEquipBaseData.weight >= 11)
				{
					int textId = 90012464 + (aEquipBaseData.weight - 11);

					m_uiLabelItemType.text = CTools.GetTextByStrID(textId);
				}
				else
				{
					m_uiLabelItemType.text = CTools.GetTextByStrID(90095959, aEquipBaseData.weight);
				}
			}
		}

        /// <summary>
        /// 这里会影响tips表里 职业 等级的tips,不清楚改动会不会影响到其他地方
        /// </summary>
        /// <param name="aMoudlePlay">A m oudle play.</param>
        /// <param name="aItemData">A item data.</param>
		public void SetupItemByData(CMoudlePlay aMoudlePlay, ItemBaseData aItemData)
		{
			// Null data leaves every label unchanged. Unlike SetupTips, this fills career and
			// level for every item including antiques, and it does not reposition the table
			// afterwards.
			if (aItemData == null)
			{
				return;
			}

			ShowItemProfession(aMoudlePlay, aItemData);

			ShowItemLevelLimit(aMoudlePlay, aItemData);

			if (aItemData.type == (int)ItemClass.ANTIQUE)
			{
				SetUpSwitch(ItemType.Antique);

				if (m_uiLabelAntiqueLevel != null)
				{
					m_uiLabelAntiqueLevel.text = CTools.GetTextByStrID(90099272, aItemData.para5);
				}
			}
			else
			{
				// Non-antiques use None, which shows the level, type and small-sort groups.
				SetUpSwitch(ItemType.None);
			}

			// The branch follows the presence of equip data, not the item class.
			if (aItemData.equip != null)
			{
				ShowItemWeightByEquip(aMoudlePlay, aItemData);
			}
			else
			{
				ShowItemTypeByNormal(aMoudlePlay, aItemData);
			}
		}
		#endregion
	}
}
