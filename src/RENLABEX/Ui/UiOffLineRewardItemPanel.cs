/*
 * Shows one reward slot. With an item it turns on the quality frame, icon and count label and
 * fills them through the base SetData; with null it hides those three and leaves m_spriteBg
 * untouched.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiOffLineRewardItemPanel : UiCommonSmallItemPanel
    {
        [SerializeField, Tooltip("底框")]
        public UISprite m_spriteBg;

        public void SetItem(ItemNeed item)
        {
            if(item != null)
            {
                SetItemShow(true);
                SetData(item.nItemDataID, item.nNumber);
            }
            else
            {
                SetItemShow(false);
            }
        }

        private void SetItemShow(bool bIsHaveItem)
        {
            CommonDesigner.SetObjectVisable(m_aSpriteQuality, bIsHaveItem);
            CommonDesigner.SetObjectVisable(m_aSpriteIcon, bIsHaveItem);
            CommonDesigner.SetObjectVisable(m_LabelNumber, bIsHaveItem);
        }
    }
}
