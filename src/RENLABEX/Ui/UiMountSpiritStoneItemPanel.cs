/*
 * Fills one list entry for a part item and sends its buttons to the panel logic. Init hides the
 * buttons and markers and binds the equip, release and tips clicks; the logic reference it stores
 * is later used by Setup without a null check, so Init must run first. Setup(item, nGSValue)
 * resets every marker, then fills the icon, quality, background, name and up to two property rows.
 * It shows a red point or a down arrow by comparing nGSValue with the item's GS, and shows either
 * the equipped marker and release button or the equip button, depending on whether the item
 * matches the logic's equipped part by strUid.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneItemPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("圣灵石icon")]
        RenlabexUISprite m_uiSpirteMountPartIcon;

        [SerializeField]
        [Tooltip("圣灵石名字")]
        UILabel m_uiLabelMountPartName;

        [SerializeField]
        [Tooltip("圣灵石战力")]
        UILabel m_uiLabelMountPartGsValue;

        [SerializeField]
        [Tooltip("圣灵石属性1")]
        UiEquipmentPropItemPanel m_uiLabelMountPartValue1;

        [SerializeField]
        [Tooltip("圣灵石属性2")]
        UiEquipmentPropItemPanel m_uiLabelMountPartValue2;

        [SerializeField]
        [Tooltip("红点或者推荐")]
        RenlabexUISprite m_uiSpriteRedPoint;

        [SerializeField]
        [Tooltip("下降sprite")]
        RenlabexUISprite m_uiSpriteDownArrow;

        [SerializeField]
        [Tooltip("装备按钮")]
        UIButton m_uiBtnEquip;

        [SerializeField]
        [Tooltip("卸下按钮")]
        UIButton m_uiBtnRelease;

        [SerializeField]
        [Tooltip("坐骑装备tipscollider")]
        GameObject m_objMountTips;

        [SerializeField]
        [Tooltip("已装备的标志")]
        Transform m_traEquiped;

        [SerializeField]
        [Tooltip("品质")]
        RenlabexUISprite m_uiSpriteQuality;

        [SerializeField]
        [Tooltip("圣灵石品质底图")]
        RenlabexUISprite m_uiSpriteQualityBy;

        private UiMountSpiritStoneLogic m_iUiLogic;

        /// <summary>
        /// Item from the last Setup whose model data was present; every click handler forwards this
        /// one.
        /// </summary>
        private CMountSpiritStonePartItemInfo m_aMountPartInfo;

        public override void Init()
        {
            // A direct cast: a non-null UiLogic of another type throws here instead of giving
            // null.
            m_iUiLogic = (UiMountSpiritStoneLogic)UiLogic;
            if (null != m_uiBtnEquip)
            {
                m_uiBtnEquip.gameObject.SetActive(false);
                // Assigning with '=' replaces any earlier click handler on the button, so calling
                // Init again does not stack handlers.
                UIEventListener.Get(m_uiBtnEquip.gameObject).onClick = OnClickEquip;
            }

            if (null != m_uiSpriteDownArrow)
            {
                m_uiSpriteDownArrow.gameObject.SetActive(false);
            }

            if (null != m_uiSpriteRedPoint)
            {
                m_uiSpriteRedPoint.gameObject.SetActive(false);
            }

            if (null != m_uiLabelMountPartName)
            {
                m_uiLabelMountPartName.text = string.Empty;
            }

            if (null != m_objMountTips)
            {
                UIEventListener.Get(m_objMountTips.gameObject).onClick = OcClickMountTips;
            }

            if (null != m_uiBtnRelease)
            {
                m_uiBtnRelease.gameObject.SetActive(false);
                UIEventListener.Get(m_uiBtnRelease.gameObject).onClick = OnClickRelease;
            }

            if (null != m_traEquiped)
            {
                m_traEquiped.gameObject.SetActive(false);
            }
            // base.Init runs last, after this panel's widgets are hidden and bound.
            base.Init();
        }

        public void Setup(CMountSpiritStonePartItemInfo aMountPartInfo, int nGSValue)
        {
            // If the item or its model data is null, only SetTag(null) runs, so the widgets and
            // the stored item keep what the last valid call set.
            if (null != aMountPartInfo && null != aMountPartInfo.aModelData)
            {
                // Everything that shows per state is hidden first, so a reused entry never keeps
                // the markers or buttons of an earlier item.
                if (null != m_traEquiped)
                {
                    m_traEquiped.gameObject.SetActive(false);
                }
                if (null != m_uiBtnEquip)
                {
                    m_uiBtnEquip.gameObject.SetActive(false);
                }
                if (null != m_uiBtnRelease)
                {
                    m_uiBtnRelease.gameObject.SetActive(false);
                }
                m_aMountPartInfo = aMountPartInfo;
                if (null != m_uiSpriteDownArrow)
                {
                    m_uiSpriteDownArrow.gameObject.SetActive(false);
                }

                if (null != m_uiSpriteRedPoint)
                {
                    m_uiSpriteRedPoint.gameObject.SetActive(false);
                }
                
                if (null != m_uiSpirteMountPartIcon && null != aMountPartInfo.aModelData.icon)
                {
                    SetIcon(m_uiSpirteMountPartIcon, aMountPartInfo.aModelData.icon.SourcePath);
                }
                if (null != m_uiSpriteQuality)
                {
                    SetQualityIcon(m_uiSpriteQuality, aMountPartInfo.aModelData.quality);
                }

                if (null != m_uiSpriteQualityBy)
                {
                    SetQualityBgIcon(m_uiSpriteQualityBy, aMountPartInfo.aModelData.quality);
                }
                if (null != m_uiLabelMountPartName)
                {
                    m_uiLabelMountPartName.text = aMountPartInfo.aModelData.name;
                }

                if (null != m_uiLabelMountPartGsValue)
                {
                    m_uiLabelMountPartGsValue.text = aMountPartInfo.GS.ToString();
                    // The GS text is filled, but the label is deactivated here.
                    CTools.SetActive(m_uiLabelMountPartGsValue.gameObject, false);
                }

                // Property rows map to ltPropBase by index: with one entry only the first row is
                // filled and the second is hidden; with none, both are hidden.
                if (null != m_uiLabelMountPartValue1 && aMountPartInfo.ltPropBase.Count > 0)
                {
                    // Each row gets this panel's logic and is initialised before Setup, and Setup
                    // gets no extra arguments beyond the property.
                    m_uiLabelMountPartValue1.UiLogic = m_iUiLogic;
                    m_uiLabelMountPartValue1.Init();
                    CEquipItemPropInfo aEquipItemPropInfo = aMountPartInfo.ltPropBase[0];
                    m_uiLabelMountPartValue1.Setup(aEquipItemPropInfo, null, null);
                }
                else if (null != m_uiLabelMountPartValue1)
                {
                    CTools.SetActive(m_uiLabelMountPartValue1.gameObject, false);
                }

                if (null != m_uiLabelMountPartValue2 && aMountPartInfo.ltPropBase.Count > 1)
                {
                    m_uiLabelMountPartValue2.UiLogic = m_iUiLogic;
                    m_uiLabelMountPartValue2.Init();
                    CEquipItemPropInfo aEquipItemPropInfo = aMountPartInfo.ltPropBase[1];
                    m_uiLabelMountPartValue2.Setup(aEquipItemPropInfo, null, null);
                }
                else if (null != m_uiLabelMountPartValue2)
                {
                    CTools.SetActive(m_uiLabelMountPartValue2.gameObject, false);
                }


                
                // Example: nGSValue 100 and GS 150 show the red point; nGSValue 200 and GS 150
                // show the down arrow; equal values show neither, as both were hidden above.
                if (nGSValue < aMountPartInfo.GS)
                {
                    if (null != m_uiSpriteRedPoint)
                    {
                        m_uiSpriteRedPoint.gameObject.SetActive(true);
                    }
                }
                else if (nGSValue > aMountPartInfo.GS)
                {
                    if (null != m_uiSpriteDownArrow)
                    {
                        m_uiSpriteDownArrow.gameObject.SetActive(true);
                    }
                }
                
		        // Match by strUid against the logic's equipped part: a match shows the equipped
		        // marker and release button, while any other item, or no equipped part, shows the
		        // equip button.
		        if (m_iUiLogic.GetEquipedMountPart() != null && 
		            m_iUiLogic.GetEquipedMountPart().strUid == aMountPartInfo.strUid)
		        {
                    if (null != m_traEquiped)
                    {
                        m_traEquiped.gameObject.SetActive(true);
                    }
		            if (m_uiBtnRelease != null)
		            {
		                m_uiBtnRelease.gameObject.SetActive(true);
		            }
		        }
		        else if (m_uiBtnEquip != null)
		        {
		            m_uiBtnEquip.gameObject.SetActive(true);
		        }
                // Tags follow the model data of the item just shown.
                SetTag(aMountPartInfo.aModelData);
            }
            else
            {
                SetTag(null);
                
            }
        }
        /// <summary>
        /// Asks the logic to put the stored item into a hole; with no logic, for example after
        /// Release, the click does nothing.
        /// </summary>
        void OnClickEquip(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.PutOnMountHole(m_aMountPartInfo);
            }
        }

        /// <summary>
        /// Opens the tips for the stored item, passing the logic along with it.
        /// </summary>
        void OcClickMountTips(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.OpenMountEquipTips(m_aMountPartInfo, m_iUiLogic);
            }
        }

        /// <summary>
        /// Asks the logic to take the stored item off.
        /// </summary>
        void OnClickRelease(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.PutOffMountHole(m_aMountPartInfo);
            }
        }

        /// <summary>
        /// Clears the equip and tips click handlers and the logic reference before the base
        /// release. Any click handler still bound finds m_iUiLogic null and returns.
        /// </summary>
        public override void Release()
        {
            if (null != m_uiBtnEquip)
            {
                UIEventListener.Get(m_uiBtnEquip.gameObject).onClick = null;
            }
            if (null != m_objMountTips)
            {
                UIEventListener.Get(m_objMountTips.gameObject).onClick = null;
            }
            m_iUiLogic = null;
            base.Release();
        }

    }
}
