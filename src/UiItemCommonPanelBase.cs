/*
 * Adds an optional corner tag sprite to item panels: SetTag hides it for a null item or a
 * corner_icon_id of zero or less, and otherwise shows it with that icon.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Data;

public class UiItemCommonPanelBase : NGUIPanelBase 
{
    [SerializeField, Tooltip("物品TAG标识")]
    UISprite m_uiSpriteTag = null;

    public void SetTag(ItemBaseData item)
    {
        if (m_uiSpriteTag == null)
        {
            return;
        }

        if (item == null || item.corner_icon_id <= 0)
        {
            CTools.SetActive(m_uiSpriteTag.gameObject , false);
            return;
        }

        CTools.SetActive(m_uiSpriteTag.gameObject, true);
        SetIcon(m_uiSpriteTag, item.corner_icon_id);
    }
}
