/*
 * A serializable slot that shows one repair material's icon and count. OnClickItem stores the item
 * data and binds the collider's click to OpenItemTips, which hands this slot to EventOnClickItem.
 * SetDefault shows or hides the icon and count together.
 */
using UnityEngine;
using LiteExtra;

using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [System.Serializable]
    public class RepairMaterial
    {
        public delegate void DelegateOnClickItem(RepairMaterial panel);

        [SerializeField, Tooltip("材料icon")]
        public RenlabexUISprite m_uiSpriteIcon;
        
        [SerializeField, Tooltip("材料数量")]
        public UILabel m_uiLabelCount;

        [SerializeField, Tooltip("碰撞点击")]
        public GameObject m_objColloder;

        public DelegateOnClickItem EventOnClickItem;

        private ItemBaseData m_aBaseData;

        public ItemBaseData aItemBaseData{get{return m_aBaseData;}}


        /// <summary>
        /// Until this runs, clicks raise nothing and aItemBaseData stays null. The handler is
        /// assigned with =, so calling it again rebinds and replaces any earlier click handler on
        /// the collider.
        /// </summary>
        public void OnClickItem(ItemBaseData aData)
        {
            if (m_objColloder != null)
            {
                UIEventListener.Get(m_objColloder.gameObject).onClick = this.OpenItemTips;
            }
            m_aBaseData = aData;
        }

        private void OpenItemTips(GameObject go)
        {
            if (EventOnClickItem != null)
            {
                EventOnClickItem(this);
            }
        }



        /// <summary>
        /// Only the icon and count objects are toggled; the collider stays active, so clicks still
        /// reach EventOnClickItem while hidden.
        /// </summary>
        public void SetDefault(bool bIsShow)
        {
            if (m_uiSpriteIcon != null)
            {
                m_uiSpriteIcon.gameObject.SetActive(bIsShow);
            }

            if (m_uiLabelCount != null)
            {
                m_uiLabelCount.gameObject.SetActive(bIsShow);
            }
        }


    }
}
