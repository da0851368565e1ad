/*
 * A single mount part row in the list: it shows the part's icon, quality frame, quality-formatted
 * name and GS, and overlays for equipped, new, checked and grayed states. Init must run first,
 * because it sets up the logic reference and the click handlers; Setup then fills the row from a
 * part. Clicks on the toggle report the part and the toggle value through EventSelectMountPart,
 * while clicks on the tips area open the part's tips through the logic. Release removes the
 * handlers.
 */
using UnityEngine;

using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMountCombineItemPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("坐骑部件icon")]
        private RenlabexUISprite m_uiSpirteMountPartIcon;

        [SerializeField]
        [Tooltip("坐骑部件名字")]
        private UILabel m_uiLabelMountPartName;

        [SerializeField]
        [Tooltip("坐骑部件战力")]
        private UILabel m_uiLabelMountPartGsValue;

        [SerializeField]
        [Tooltip("勾选toggle")]
        private UIToggle m_uiToggleSelect;

        [SerializeField]
        [Tooltip("坐骑装备tipscollider")]
        private GameObject m_objMountTips;

        [SerializeField]
        [Tooltip("已装备")]
        private GameObject m_objMountEequiped;

        [SerializeField]
        [Tooltip("item压黑")]
        private Transform m_uiSpriteItemGray;

        [SerializeField]
        [Tooltip("新获得的标志")]
        private Transform m_uiNewSpriteItem;

        [SerializeField]
        [Tooltip("品质框")]
        private RenlabexUISprite m_uiSpriteQuality;

        private UiMountCombineLogic m_iUiLogic;

        private CMountPartItemInfo m_aMountPartInfo;

        public CMountPartItemInfo aMountPartInfo
        {
            get
            {
                return m_aMountPartInfo;
            }
        }
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiMountCombineLogic;
            if (m_uiToggleSelect != null)
            {
                // The toggle may be off, starts unchecked and is always shown; its click is routed
                // to OnClickSelectPart.
                m_uiToggleSelect.optionCanBeNone = true;
                m_uiToggleSelect.value = false;
                m_uiToggleSelect.gameObject.SetActive(true);
                UIEventListener.Get(m_uiToggleSelect.gameObject).onClick = OnClickSelectPart;
            }
            if (m_objMountTips != null)
            {
                UIEventListener.Get(m_objMountTips.gameObject).onClick = OcClickMountTips;
            }



            if (m_uiSpriteItemGray != null)
            {
                m_uiSpriteItemGray.gameObject.SetActive(false);
            }
            if (m_objMountEequiped != null)
            {
                m_objMountEequiped.gameObject.SetActive(false);
            }
            SetNewSign(false);
            base.Init();
        }

        /// <summary>
        /// Both overlays are hidden before being set again, so a reused row carries no state from
        /// an earlier part. Without model data only SetTag(null) runs, and the row keeps any part
        /// it held before.
        /// </summary>
        public void Setup(CMountPartItemInfo aMountPartInfo, bool IsNew = false, bool IsSelect = false)
        {
            if (aMountPartInfo != null && aMountPartInfo.aModelData != null)
            {
                m_aMountPartInfo = aMountPartInfo;

                // 已装备标志

                if (m_objMountEequiped != null)
                {
                    m_objMountEequiped.gameObject.SetActive(false);
                }

                // 压黑
                if (m_uiSpriteItemGray != null)
                {
                    m_uiSpriteItemGray.gameObject.SetActive(false);
                }

                if (m_uiSpirteMountPartIcon != null && aMountPartInfo.aModelData.icon != null)
                {
                    SetIcon(m_uiSpirteMountPartIcon, aMountPartInfo.aModelData.icon.SourcePath);
                }

                if (m_uiSpriteQuality != null)
                {
                    SetQualityIcon(m_uiSpriteQuality, aMountPartInfo.aModelData.quality);
                }

                if (m_uiLabelMountPartName != null)
                {
                    m_uiLabelMountPartName.text = TxtData.GetItemNameFormatedByQuality(aMountPartInfo.aModelData.quality, aMountPartInfo.aModelData.name);
                }

                if (m_uiLabelMountPartGsValue != null)
                {
                    m_uiLabelMountPartGsValue.text = aMountPartInfo.GS.ToString();
                }

                // Uses the logic reference from Init, so Setup must come after Init.
                if (m_iUiLogic.IsEquip(aMountPartInfo) && m_objMountEequiped != null)
                {
                    m_objMountEequiped.gameObject.SetActive(true);
                }

                SetNewSign(IsNew);
                SetToggleSelect(IsSelect);
                SetTag(aMountPartInfo.aModelData);
            }
            else
            {
                SetTag(null);
            }
        }

        private void OnClickSelectPart(GameObject go)
        {
            // Reports the toggle's value as it is read at click time; nothing is sent until Setup
            // has stored a part and a handler is attached.
            if (m_aMountPartInfo != null && m_uiToggleSelect != null && EventSelectMountPart != null)
            {
                EventSelectMountPart(this, m_aMountPartInfo, m_uiToggleSelect.value);
            }
        }
        public delegate void DelegateSelectMountPart(UiMountCombineItemPanel panel, CMountPartItemInfo aMountPartInfo, bool bIsSelect = false);
        public DelegateSelectMountPart EventSelectMountPart;

        private void OcClickMountTips(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Passes the stored part, which is still null if Setup never succeeded.
                m_iUiLogic.OpenMountEquipTips(m_aMountPartInfo, m_iUiLogic);
            }
        }
        public bool GetToggleState()
        {
            if (m_uiToggleSelect != null)
            {
                return m_uiToggleSelect.value;
            }

            return false;
        }
        /// <summary>
        /// When IsTrue is false the gray cover is shown. When IsTrue is true and IsMax is false it
        /// is hidden. When both are true it is shown only if the toggle is unchecked and is
        /// otherwise left as it was. That branch reads the toggle without checking it for null, so
        /// it needs the toggle assigned.
        /// </summary>
        public void SetItemGray(bool IsTrue,bool IsMax = false)
        {
            if (m_uiSpriteItemGray != null)
            {
                if (IsTrue)
                {
                    if (IsMax)
                    {
                        if (!m_uiToggleSelect.value)
                        {
                            m_uiSpriteItemGray.gameObject.SetActive(IsMax);
                        }
                    }
                    else
                    {
                        m_uiSpriteItemGray.gameObject.SetActive(IsMax);
                    }
                }
                else
                {
                    m_uiSpriteItemGray.gameObject.SetActive(!IsTrue);
                }
                
            }
        }
        /// <summary>
        /// 设置是否新获得 或者 替换得标志
        /// </summary>
        public void SetNewSign(bool IsTrue)
        {
            if (m_uiNewSpriteItem != null)
            {
                m_uiNewSpriteItem.gameObject.SetActive(IsTrue);
            }
        }

        /// <summary>
        /// 是否选择
        /// </summary>
        /// <param name="IsSelect"></param>
        public void SetToggleSelect(bool IsSelect = false)
        {
            if (m_uiToggleSelect != null)
            {
                m_uiToggleSelect.value = IsSelect;
            }            
        }

        public override void Release()
        {
            // Clearing the click handlers and the event keeps a released row from calling back
            // into its owner.
            if (m_uiToggleSelect != null)
            {
                UIEventListener.Get(m_uiToggleSelect.gameObject).onClick = null;
            }

            if (m_objMountTips != null)
            {
                UIEventListener.Get(m_objMountTips.gameObject).onClick = null;
            }
            EventSelectMountPart = null;
            m_iUiLogic = null;
            base.Release();
        }

    }
}
