/*
 * Shows one reward as an icon looked up by source id and a count label, filled once through
 * InitItem.
 */
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiRewardItemPanel : NGUIDesignerBase
    {
        [SerializeField, Header("奖励物品图片")]
        private UISprite item_sprite;
        [SerializeField, Header("奖励物品个数")]
        private UILabel itemNums;
        public void InitItem(int _num,int _spriteSourceID)
        {
            SetUISprite(item_sprite, _spriteSourceID);
            SetUIlabel(itemNums, _num.ToString());
        }
        public void RevertItem()
        {

        }

        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }
        /// <summary>
        /// The icon path comes from the SourceData entry for the id. A null entry or a null
        /// SourcePath leaves the sprite as it was, and an unassigned sprite skips the lookup
        /// entirely.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }
        }
    }
}
