/*
 * Shows one requirement name, optionally inside a color tag fetched by text ID, and forwards
 * clicks on its collider to EventClick.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 成就中的物品选项Panel
    /// </summary>
    public class UiAchievementWantItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("物品名字")]
        UILabel m_uiItemName;

        [SerializeField]
        [Tooltip("碰撞")]
        GameObject m_uiBtnCollider;


        public UIEventListener.VoidDelegate EventClick;

        public void SetUp(int itemID,int colorId = 0)
        {
            ItemBaseData aData = null;

            // An item ID missing from the item table leaves the label and click handler unchanged.
            if(ItemBaseData.Dict.TryGetValue(itemID, out aData))
            {
                SetUp(aData.name, colorId);
            }
        }

        public void SetUp(string name,int colorId = 0)
        {
            if(null != m_uiItemName)
            {
                if (0 != colorId)
                {
                    // A nonzero colorId wraps the name in the text from that ID, closed by [-]; 0
                    // shows the name as given.
                    m_uiItemName.text = string.Format("{0}{1}[-]", CTools.GetTextByStrID(colorId), name);
                }
                else
                {
                    m_uiItemName.text = name;
                }
            }

            if (null != m_uiBtnCollider)
            {
                // Assigning onClick replaces the handler, so repeated SetUp calls do not stack
                // clicks.
                UIEventListener.Get(m_uiBtnCollider).onClick = OnClickItem;
            }
        }


        void OnClickItem(GameObject go)
        {
            if(null != EventClick)
            {
                EventClick(go);
            }
        }
    }
}
