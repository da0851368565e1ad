/*
 * Renders one mount part as a list row: icon, quality frame and background, name, power value, an
 * up or down arrow comparing it with a given power, and either an equipped marker with an unequip
 * button or an equip button. Init hides the buttons, arrows and marker and hooks the clicks. Setup
 * is then called for each part and resets those elements before choosing which to show. Clicks
 * pass the stored part to UiMountRefitLogic to equip it, unequip it or open its tips.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 坐骑部件面板脚本
    /// </summary>
    public class UiMountRefitItemPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("坐骑部件icon")]
        RenlabexUISprite m_uiSpirteMountPartIcon;
        [SerializeField]
        [Tooltip("坐骑部件名字")]
        UILabel m_uiLabelMountPartName;
        [SerializeField]
        [Tooltip("坐骑部件战力")]
        UILabel m_uiLabelMountPartGsValue;
        [SerializeField]
        [Tooltip("上升sprite")]
        RenlabexUISprite m_uiSpriteUpArrow;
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
        [Tooltip("坐骑部件品质底图")]
        RenlabexUISprite m_uiSpriteQualityBy;

        /// <summary>
        /// Cast from UiLogic in Init; Setup calls it without a null check, so Init must run with
        /// UiLogic set before Setup.
        /// </summary>
        private UiMountRefitLogic m_iUiLogic;

        /// <summary>
        /// Replaced only when Setup gets a part with model data; the three click handlers act on it
        /// and pass it as it stands, even if it was never set.
        /// </summary>
        private CMountPartItemInfo m_aMountPartInfo;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // A direct cast, so a UiLogic of any other type throws InvalidCastException here.
            m_iUiLogic = (UiMountRefitLogic)UiLogic;
            if (m_uiBtnEquip != null)
            {
                m_uiBtnEquip.gameObject.SetActive(false);
                // Assigning onClick rather than adding means a repeated Init replaces the listener
                // instead of stacking it.
                UIEventListener.Get(m_uiBtnEquip.gameObject).onClick = OnClickEquip;
            }
            if (m_uiSpriteDownArrow != null)
            {
                m_uiSpriteDownArrow.gameObject.SetActive(false);
            }
            if (m_uiSpriteUpArrow != null)
            {
                m_uiSpriteUpArrow.gameObject.SetActive(false);
            }

            if (m_uiLabelMountPartName != null)
            {
                m_uiLabelMountPartName.text = string.Empty;
            }
            if(m_objMountTips != null)
            {
                UIEventListener.Get(m_objMountTips.gameObject).onClick = OcClickMountTips;
            }
            if(m_uiBtnRelease != null)
            {
                m_uiBtnRelease.gameObject.SetActive(false);
                UIEventListener.Get(m_uiBtnRelease.gameObject).onClick = OnClickRelease;
            }
            if(m_traEquiped != null)
            {
                m_traEquiped.gameObject.SetActive(false);
            }

            base.Init();
        }

        /// <summary>
        /// nGSValue is the power to compare with: with a part GS of 620, a value of 500 shows the
        /// up arrow, 700 shows the down arrow, and 620 shows neither.
        /// </summary>
        public void Setup(CMountPartItemInfo aMountPartInfo,int nGSValue)
        {
            // A null part, or one without model data, only clears the tag; icon, labels, arrows
            // and buttons keep what an earlier Setup showed.
            if(aMountPartInfo != null && aMountPartInfo.aModelData != null)
            {
                // Hiding the marker, both buttons and both arrows first lets the branches below
                // switch on only what applies to this part.
                if (m_traEquiped != null)
                {
                    m_traEquiped.gameObject.SetActive(false);
                }
                if (m_uiBtnEquip != null)
                {
                    m_uiBtnEquip.gameObject.SetActive(false);
                }
                if (m_uiBtnRelease != null)
                {
                    m_uiBtnRelease.gameObject.SetActive(false);
                }

                m_aMountPartInfo = aMountPartInfo;

                if (m_uiSpriteDownArrow != null)
                {
                    m_uiSpriteDownArrow.gameObject.SetActive(false);
                }
                if (m_uiSpriteUpArrow != null)
                {
                    m_uiSpriteUpArrow.gameObject.SetActive(false);
                }

                // Without an icon in the model data, the sprite keeps its previous image.
                if (m_uiSpirteMountPartIcon != null && aMountPartInfo.aModelData.icon != null)
                {
                    SetIcon(m_uiSpirteMountPartIcon, aMountPartInfo.aModelData.icon.SourcePath);
                }
                if (m_uiSpriteQuality != null)
                {
                    SetQualityIcon(m_uiSpriteQuality, aMountPartInfo.aModelData.quality);
                }
                if (m_uiSpriteQualityBy != null)
                {
                    SetQualityBgIcon(m_uiSpriteQualityBy, aMountPartInfo.aModelData.quality);
                }   
                if (m_uiLabelMountPartName != null)
                {
                    m_uiLabelMountPartName.text = aMountPartInfo.aModelData.name;
                }
                if (m_uiLabelMountPartGsValue != null)
                {
                    m_uiLabelMountPartGsValue.text = aMountPartInfo.GS.ToString();
                }
                if (nGSValue < aMountPartInfo.GS)
                {
                    if (m_uiSpriteUpArrow != null)
                    {
                        m_uiSpriteUpArrow.gameObject.SetActive(true);
                    }
                }
                else if (nGSValue > aMountPartInfo.GS)
                {
                    if (m_uiSpriteDownArrow != null)
                    {
                        m_uiSpriteDownArrow.gameObject.SetActive(true);
                    }
                }
                // Equipped status is decided by comparing strUid with the part the logic reports
                // as equipped; since both buttons start hidden, exactly one of release or equip
                // ends up visible when its widget exists.
                if(m_iUiLogic.GetEquipedMountPart() != null 
                    && m_iUiLogic.GetEquipedMountPart().strUid 
                    == aMountPartInfo.strUid)
                {
                    if (m_traEquiped != null)
                    {
                        m_traEquiped.gameObject.SetActive(true);
                    }
                    if (m_uiBtnRelease != null)
                    {
                        m_uiBtnRelease.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (m_uiBtnEquip != null)
                    {
                        m_uiBtnEquip.gameObject.SetActive(true);
                    }
                }
                // Tags come from the part's model data and are cleared in the else branch, so a
                // row shows no stale tag.
                SetTag(aMountPartInfo.aModelData);
            }
            else
            {
                SetTag(null);
            }
        }

        /// <summary>
        /// 点击坐骑装备按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickEquip(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.PutOnMountHole(m_aMountPartInfo);
            }
        }

        /// <summary>
        /// 坐骑装备Tips
        /// </summary>
        /// <param name="go"></param>
        private void OcClickMountTips(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // The logic passes itself as the second argument.
                m_iUiLogic.OpenMountEquipTips(m_aMountPartInfo, m_iUiLogic);
            }
        }

        /// <summary>
        /// 卸下部件点击事件
        /// </summary>
        /// <param name="go"></param>
        private void OnClickRelease(GameObject go)
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.PutOffMountHole(m_aMountPartInfo);
            }
        }

        /// <summary>
        /// Clears the equip and tips click listeners and drops the logic reference before the base
        /// release.
        /// </summary>
        public override void Release()
        {
            if(m_uiBtnEquip != null)
            {
                UIEventListener.Get(m_uiBtnEquip.gameObject).onClick = null;
            }
            if(m_objMountTips != null)
            {
                UIEventListener.Get(m_objMountTips.gameObject).onClick = null;
            }
            m_iUiLogic = null;
            base.Release();
        }
    }

}
