/*
 * Fills one reward row of the first-recharge panel from the reward at position index in a
 * CFirstRechargeInfo. The name and description come from CTools.GetTextByStrID. The seal sprite
 * and the shared small item panel are filled from the same index. A click handler, which looks up
 * equipment details, is attached only for rewards that IsHasSelectEquip accepts.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiFirstRechargeRewardItemPanel : NGUIPanelBase
	{
		// Properties
		[SerializeField]
		[Header("物品名字")]
		UILabel m_aItemNameLabel;
		[SerializeField]
		[Header("描述")]
		UILabel ui_aDesLabel ;
		[SerializeField]
		[Header("印章")]
		UISprite ui_aSeal;
		[SerializeField]
		[Header ("物品Item通用")]
		UiCommonSmallItemPanel m_aCommonItemPanel ;

		UiFirstRechargeLogic m_iLogic ;

		CFirstRechargeInfo m_firstRechargeInfo ;

		public UiFirstRechargeRewardItemPanel ()
		{
			
		}

		public void SetUpInfo (CFirstRechargeInfo info , int index)
		{
			// The cast gives null if the owning logic is another type, and OnClickItem depends on
			// this field when it opens a detail dialog.
			m_iLogic = UiLogic as UiFirstRechargeLogic ;
			m_firstRechargeInfo = info ;
			if(m_aItemNameLabel != null)
			{
				// Element 0 of GetAwardDesc()[index] is used as the name id and element 1 as the
				// description id. Only labelIconId is checked against index; the other per-reward
				// lists must already have an entry at index.
				m_aItemNameLabel.text =  CTools .GetTextByStrID (info.GetAwardDesc ()[index][0]) ;

			}
			if(ui_aDesLabel != null)
			{
				ui_aDesLabel.text = CTools . GetTextByStrID(info.GetAwardDesc ()[index][1]) ;

			}
			SetIcon (ui_aSeal , info.GetRewardSealIconId()[index]);
			if(m_aCommonItemPanel != null)
			{
				// The child gets this panel's logic only if it has none yet, so it has logic
				// before Init runs.
				if (m_aCommonItemPanel.UiLogic == null) {
					m_aCommonItemPanel.UiLogic = UiLogic as UiFirstRechargeLogic;
				}
				m_aCommonItemPanel .Init ();
				 m_aCommonItemPanel.SetData (info.reward [index].nID, info.reward[index].nValue);
				if (info.IsHasSelectEquip (info.reward [index].nID)) {
					m_aCommonItemPanel.AddClickEvent (OnClickItem);
				}
				// labelIconId may be shorter than the reward list. If it has no entry at index,
				// the sprite is left as it was. An id of zero or less hides the sprite.
				if (m_aCommonItemPanel.lefttopsprite != null && info.labelIconId.Count > index) {
					if (info.labelIconId [index] > 0) {
						m_aCommonItemPanel.lefttopsprite.gameObject.SetActive (true);
						SetIcon (m_aCommonItemPanel.lefttopsprite , info.labelIconId [index]);
					} else {
						m_aCommonItemPanel.lefttopsprite.gameObject.SetActive (false);
					}

				}
			}
		}

		void OnClickItem(UiCommonSmallItemPanel panel) {
			// The clicked item's id is matched against each equipment's model id. If nothing
			// matches, Find returns null and no dialog opens.
			CEquipItemInfo equipItem = m_firstRechargeInfo.rewardEquipItem.Find (p => p.nModelId == panel.ItemData.iId);
        	if (equipItem != null) {
				m_iLogic.OpenDetialDialog (equipItem);
			}
		}
	} 
}
