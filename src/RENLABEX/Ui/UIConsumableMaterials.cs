/*
 * Holds the references for one consumable-material slot in the mount component crafting window:
 * quality frame, icon, count label, plus sign and tag, with the item data and the needed and
 * maximum counts it shows.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
    /// @description 坐骑组件打造 界面 组件对象
    /// </summary>
	[System.Serializable]
	public class UIConsumableMaterials
	{
		[SerializeField, Tooltip("总物体")]
		public GameObject m_RefitComponentWindow;

		[SerializeField, Tooltip("品质图标")]
		public RenlabexUISprite m_uiBg;

        [SerializeField, Tooltip("图标")]
		public RenlabexUISprite m_uiIcon;

        [SerializeField, Tooltip("数量")]
		public UiMountsRefitComponentWindowLogic m_Logic;	

        public ItemBaseData m_aItemBaseData = null;
        
        public UILabel m_uiNumber = null;
        
        public int m_nNeedNumber = 0;
      
        public int m_nMaxNumber = 0;
        
        [SerializeField, Tooltip("加号图片")]
        public Transform m_traAddSprite;
        
        [SerializeField, Tooltip("物品TAG标识")]
        private UISprite m_uiSpriteTag;

		/// <summary>
		/// Opens the item tips view for m_aItemBaseData, reaching it through the module chain held
		/// by m_Logic, so m_Logic must be assigned before any click arrives.
		/// </summary>
		public void CallbackViewItem( bool key )
		{
			m_Logic.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(m_aItemBaseData,null);
		
		}

	}
}
