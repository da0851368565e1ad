/*
 * A plain serializable holder, not a component, that groups an item's object, icon and count so it
 * can be edited inline inside arrays.
 */
using UnityEngine;
using System;

namespace RENLABEX.Ui
{
    [Serializable]
    public class UiExpeditionHonorItemPanel
    {
        [SerializeField, Tooltip("物品obj")]
        public GameObject objItem;
        [SerializeField, Tooltip("物品Icon")]
        public UISprite uiItemSprite;
        [SerializeField, Tooltip("物品数量")]
        public UILabel uiItemNum;

        /// <summary>
        /// Toggles only objItem; the icon and count references are left as they are.
        /// </summary>
        public void SetActive(bool isActive)
        {
            CTools.SetActive(objItem, isActive);
        }
    }
}
