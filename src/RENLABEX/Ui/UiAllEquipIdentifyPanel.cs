/*
 * Fills one identify row. SetFrontLabel writes a localized prefix followed by a count.
 * SetItemPanel shows the item and registers its click handling on the logic. SetBackLabel writes a
 * localized line built from an equipment count and a quality-colored name. The coloring looks up
 * m_aryFormatByQuality at quality minus one to get a localized prefix, then wraps the prefix and
 * the name in NGUI markup.
 */
using LiteExtra;

namespace RENLABEX.Ui
{
	using UnityEngine;
	[BomberUiPanelEditor]
	public class UiAllEquipIdentifyPanel : UiItemCommonPanelBase
	{
		#region Nguil组件

		[SerializeField]UILabel m_IdentifyTitleLabel;
		[SerializeField]UiCommonSmallItemPanel m_IdentifyItem;
		[SerializeField]UILabel mIdentifyInfoLabel;
		#endregion

		/// <summary>
		/// Indexed by quality minus one: quality 1 reads the first entry, quality 9 the ninth and
		/// last.
		/// </summary>
		private int[] m_aryFormatByQuality = new int[]
		{
			90090657,
			90090658,
			90090659,
			90090660,
			90090661,
			90090662,
			90090663,
			90162002,
			90162003,
		};

		public UiAllEquipIdentifyPanel()
		{

		}

		private string GetFormatedByQuality(int nQuality,string strName)
		{
			// Quality 0 or 10 and above logs an error and returns an empty string; quality 3
			// passes and reads index 2.
			if (nQuality < 1 || m_aryFormatByQuality.Length < nQuality) {
				LiteCommon.BLog.E("FormatByQuality Quality 不匹配");
				return string.Empty;
			}

			string strTip = global::CTools.GetTextByStrID(m_aryFormatByQuality[nQuality - 1]);
			if (string.IsNullOrEmpty(strTip) == false) {
				// If the localized prefix is empty, the method returns empty text rather than the
				// bare name.
				return string.Format("[c]{0}{1}[-][/c]",strTip,strName);
			}

			return string.Empty;
		}

		public void SetFrontLabel(int nCount)
		{
			if (m_IdentifyTitleLabel != null) {
				// The count is appended to the localized text by string concatenation.
				m_IdentifyTitleLabel.text = global::CTools.GetTextByStrID(90091184) + nCount;
			}
		}

        //装备图标与装备的数量
		public void SetItemPanel(UiAllIdentifyLogic uiLogic,int icon,int count)
		{
			if (m_IdentifyItem != null) {
				m_IdentifyItem.UiLogic = uiLogic;
				// The icon argument serves as the key into the item data table.
				m_IdentifyItem.SetData(LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict[icon],0,false,false);
                m_IdentifyItem.AddClickEvent(uiLogic.MoudlePlay,uiLogic,null,false, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_Temp);
			}
		}

		public void SetBackLabel(int qualityType,int equipCount,bool bIsSuit = false)
		{
			if (mIdentifyInfoLabel != null) {

				if (bIsSuit == false) {
					// Each quality picks its own localized name id, and the format text takes the
					// count as {0} and the colored name as {1}. The Gold and Red branches pass
					// qualityType, which equals the compared constant there. A quality with no
					// branch, such as BlackGold, leaves the label unchanged.
					if (qualityType == (int)E_Quality.E_Quality_White) {
						mIdentifyInfoLabel.text = string.Format("[c][caab7f]" + global::CTools.GetTextByStrID(90091185),equipCount,GetFormatedByQuality((int)E_Quality.E_Quality_White,global::CTools.GetTextByStrID(90091174)));
					} else if(qualityType == (int)E_Quality.E_Quality_Green) {
						mIdentifyInfoLabel.text = string.Format("[c][caab7f]" + global::CTools.GetTextByStrID(90091185),equipCount,GetFormatedByQuality((int)E_Quality.E_Quality_Green,global::CTools.GetTextByStrID(90091173)));
					} else if (qualityType == (int)E_Quality.E_Quality_Blue) {
						mIdentifyInfoLabel.text = string.Format("[c][caab7f]" + global::CTools.GetTextByStrID(90091185),equipCount,GetFormatedByQuality((int)E_Quality.E_Quality_Blue,global::CTools.GetTextByStrID(90091172)));
					} else if (qualityType == (int)E_Quality.E_Quality_Purple) {
						mIdentifyInfoLabel.text = string.Format("[c][caab7f]" + global::CTools.GetTextByStrID(90091185),equipCount,GetFormatedByQuality((int)E_Quality.E_Quality_Purple,global::CTools.GetTextByStrID(90091171)));
					} else if (qualityType == (int)E_Quality.E_Quality_Orange) {
						mIdentifyInfoLabel.text = string.Format("[c][caab7f]" + global::CTools.GetTextByStrID(90091185),equipCount,GetFormatedByQuality((int)E_Quality.E_Quality_Orange,global::CTools.GetTextByStrID(90097379)));
					} else if (qualityType == (int)E_Quality.E_Quality_Gold) {
						mIdentifyInfoLabel.text = string.Format("[c][caab7f]" + global::CTools.GetTextByStrID(90091185),equipCount,GetFormatedByQuality(qualityType,global::CTools.GetTextByStrID(90162004)));
					} else if (qualityType == (int)E_Quality.E_Quality_Red) {
						mIdentifyInfoLabel.text = string.Format("[c][caab7f]" + global::CTools.GetTextByStrID(90091185),equipCount,GetFormatedByQuality(qualityType,global::CTools.GetTextByStrID(90162005)));
					}
				}
				else
				{
					// Suit rows always use Purple coloring and one fixed name, whatever
					// qualityType holds.
					mIdentifyInfoLabel.text = string.Format("[c][caab7f]" + global::CTools.GetTextByStrID(90091185),equipCount,GetFormatedByQuality((int)E_Quality.E_Quality_Purple,global::CTools.GetTextByStrID(90094673)));
				}
			}
		}

	}
}
