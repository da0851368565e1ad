/*
 * Shows one collectible item in the achievement collection list: a quality-formatted name, an
 * icon, and an origin line. The origin line picks one of two texts by whether the player's item
 * logic reports the item as owned. Clicking the item turns on its selection highlight and reports
 * the item's index through EventOnClickBtn. RepealSelect turns the highlight off so a new item can
 * be chosen.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

/// <summary>
/// 成就模块->收集物品->单个物品
/// </summary>
namespace RENLABEX.Ui
{
	public class UiCollectItemInfoPanel : UiItemCommonPanelBase
	{
		public delegate void DelegateOnClickBtn(int Index);

		[SerializeField, Tooltip("物品名字")]
		private UILabel m_uiItemName = null;

        [SerializeField, Tooltip("物品产地")]
        private UILabel m_uiItemOrigin = null;

        [SerializeField, Tooltip("物品图片")]
		private UISprite m_uiItemIcon = null;

		[SerializeField, Tooltip("物品点击")]
		private GameObject m_UiItemCollider = null;

		[SerializeField, Tooltip("物品选中效果")]
		private GameObject m_UiItemSelect = null;

		public DelegateOnClickBtn EventOnClickBtn;
		private ItemBaseData m_data = null;
		private int m_nIndex = 0;

		public void SetUp(int index, ItemBaseData data, UiCollectItemsLogic logic)
		{
			// The index and data are stored before the null check, so a null data still updates
			// the index but leaves the visuals untouched.
			m_nIndex = index;
			m_data = data;
		    
			if (m_data == null) {
				return;
			}
			if (m_uiItemIcon != null) {
				SetIcon (m_uiItemIcon, data.icon);
			}
			if (m_UiItemCollider != null) {
				UIEventListener.Get (m_UiItemCollider).onClick = OnClickItem;
			}
			if (m_UiItemSelect != null){
				// Every SetUp starts the item unselected. Selection comes only from a later
				// OnClickItem.
				m_UiItemSelect.SetActive (false);
			}

            if(logic != null)
            {
                // Without a player module or item logic, the item is treated as not owned, so the
                // origin line shows the second text.
                bool _isHave = false;
                if (logic.MoudlePlay != null && logic.MoudlePlay.ItemLogic != null)
                {
                    _isHave = logic.MoudlePlay.ItemLogic.HaveItem(data.iId);
                }
                if (m_uiItemOrigin != null)
                {
                    m_uiItemOrigin.text = CTools.GetTextByStrID(_isHave ? 90092304 : 90092305);
                }
            }
           
            if(m_uiItemName != null)
            {
                m_uiItemName.text = TxtData.GetItemNameFormatedByQuality(data.quality, data.name);
            }
		}

		/// <summary>
		/// 点击事件
		/// </summary>
		/// <param name="go"></param>
		public void OnClickItem(GameObject go){
			if (m_UiItemSelect != null) {
				// A click on an item that is already selected returns early and does not raise
				// EventOnClickBtn again. With no highlight object assigned, every click raises it.
				if (m_UiItemSelect.activeSelf) {
					return;
				}
				m_UiItemSelect.SetActive (true);
			}
			if(EventOnClickBtn != null){
				EventOnClickBtn (m_nIndex);
			}
		}

		/// <summary>
		/// 回归选中状态
		/// </summary>
		public void RepealSelect() {
			if (m_UiItemSelect != null) {
				m_UiItemSelect.SetActive (false);
			}
		}
	}
}
