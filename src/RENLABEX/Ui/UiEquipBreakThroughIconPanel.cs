/*
 * An equipment icon cell for the break-through screen. SetUp fills the icon, quality background,
 * "+N" level and tag from one equipment entry and hooks the click onto a collider object. It then
 * applies the selection state, where selection shows a delete marker and grays the icon. Clicks
 * pass the stored equipment together with this panel to EventOnClickEquip.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiEquipBreakThroughIconPanel : UiItemCommonPanelBase
    {
        [SerializeField][Tooltip("装备头像")]
        RenlabexUISprite m_uiEquipIcon;
        [SerializeField][Tooltip("装备背景")]
        RenlabexUISprite m_uiEquipBg;
        [SerializeField][Tooltip("装备图标的碰撞")]
        GameObject m_uiEquipCollider;
        [SerializeField][Tooltip("装备突破等级")]
        UILabel m_uiEquipBreakThroughLevel;
        [SerializeField][Tooltip("装备删除的标志")]
        GameObject m_uiEquipDeleteIcon;
        [SerializeField][Tooltip("装备战力")]
        GameObject m_uiEquipPowerUp;

        public Action<CEquipItemInfo, UiEquipBreakThroughIconPanel> EventOnClickEquip;
        private CEquipItemInfo aEquipInfo;

        /// <summary>
        /// aEquip and its aModelData are read without null checks. The level label shows "+N" only
        /// when nDevourLevel is above 0; for example 3 gives "+3" and 0 gives empty text.
        /// </summary>
        public void SetUp(CEquipItemInfo aCurrEquip,CEquipItemInfo aEquip, bool bSelect = false)
        {
            aEquipInfo = aEquip;
            if (m_uiEquipIcon != null)
            {
                SetIcon(m_uiEquipIcon, aEquip.aModelData.icon);
            }
            if (m_uiEquipBg != null)
            {
                SetQualityIcon(m_uiEquipBg, aEquip.aModelData.quality);
            }
            if (m_uiEquipBreakThroughLevel != null)
            {
                if (aEquip.nDevourLevel > 0)
                {
                    m_uiEquipBreakThroughLevel.text = "+" + aEquip.nDevourLevel;
                }
                else
                {
                    m_uiEquipBreakThroughLevel.text = string.Empty;
                }
            }
            SetTag(aEquip.aModelData);
            //这里是为了扩大可点击范围
            if (m_uiEquipCollider != null)
            {
                // The handler is replaced on each call, so repeated setups leave one click
                // handler.
                UIEventListener.Get(m_uiEquipCollider).onClick = OnClickMe;
            }
            // Both calls reach SelectThisEquip, so the final state follows bSelect.
            SetUp(false);
            SelectThisEquip(bSelect);
        }

		public void SetUpPower(bool isShow)
		{
			if (m_uiEquipPowerUp != null) {
				if (isShow) {
                    CommonDesigner.SetObjectVisable (m_uiEquipPowerUp , true);
				} else {
                    CommonDesigner.SetObjectVisable (m_uiEquipPowerUp, false);
				}
			}
		}

        public void SetUp(bool bSelect = false)
        {
            SelectThisEquip(bSelect);
        }

        /// <summary>
        /// Selected shows the delete marker and grays the icon; deselected hides the marker and
        /// restores the icon.
        /// </summary>
        public void SelectThisEquip(bool bSelect = false)
        {
            CommonDesigner.SetObjectVisable(m_uiEquipDeleteIcon, bSelect);
            SetIconGray(bSelect);
        }

        public void SetIconGray(bool bGray)
        {
            if (m_uiEquipIcon != null)
            {
                m_uiEquipIcon.gray = bGray;
            }
        }


        private void OnClickMe(GameObject go)
        {
            if (EventOnClickEquip != null)
            {
                // Passes the equipment stored by the last SetUp, so a reused panel reports its
                // current entry.
                EventOnClickEquip(aEquipInfo, this);
            }

            return;
        }
    }
}
