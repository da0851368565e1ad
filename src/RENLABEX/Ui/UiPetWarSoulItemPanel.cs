/*
 * Draws one soul cell of the field guide from a CPetSoulSpriteInfo and opens the combine popup
 * when the cell is clicked. SetUp caches the soul template and looks up the source pet and, if the
 * soul is equipped, the target pet in the PetInfoData table. UpdateParam then fills in the icons,
 * the name and the equipped pet's name. RefreshCompoundHint shows the combinable marker based on
 * item counts and pet ownership, and SetSoulIconGrey greys the icons until the soul is combined.
 * The info object is public and held by reference, so the field guide designer can set isCompound
 * on it and call SetUp again.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiPetWarSoulItemPanel : NGUIPanelBase
    {
        #region UI元素

        [Tooltip("战魂的碰撞"), SerializeField]
        private UIToggle m_uiSoulColliderToggle;

        [Tooltip("战魂背景"), SerializeField]
        private RenlabexUISprite m_uiSoulBg;
        [Tooltip("战魂品质"), SerializeField]
        private RenlabexUISprite m_uiSoulQuality;
        [Tooltip("战魂Icon"), SerializeField]
        private RenlabexUISprite m_uiSoulQualityBg;
        [Tooltip("战魂类型"), SerializeField]
        private UISprite m_uiSoulTypeSprite;
        [Tooltip("战魂名字"), SerializeField]
        private UILabel m_uiSoulName;
        [Tooltip("战魂等级"), SerializeField]
        private UILabel m_uiSoulLevel;
        [Tooltip("战魂装配宠物名字"), SerializeField]
        private UILabel m_uiSoulPetName;
        [Tooltip("可合成"), SerializeField]
        public GameObject m_uiIsCanCompound;
        #endregion

        /// <summary>
        /// Stored by SetUp. OnClickMe sets the toggle to this value, so with the default of false a
        /// click leaves the cell unselected.
        /// </summary>
        private bool m_bSelect;
        public CPetSoulSpriteInfo m_aSoulSpriteInfo;
        private PetSoulData m_aPetSoulData;
        private PetInfoData m_aPetData;
        private PetInfoData m_aTargetPetData;

        private UiPetWarSoulFieldGuideLogic m_UiLogic;
        public void SetUp(CPetSoulSpriteInfo aSoulSpriteInfo, bool bSelect = false)
        {
            if (aSoulSpriteInfo == null)
                return;
            m_UiLogic = UiLogic as UiPetWarSoulFieldGuideLogic;

            m_aSoulSpriteInfo = aSoulSpriteInfo;
            m_bSelect = bSelect;
            m_aPetSoulData = m_aSoulSpriteInfo.PetSoulTempLate;
            // A source pet id of 0 means there is no source pet. m_aPetData is then null, and
            // UpdateParam falls back to the template's general soul colour and icon.
            if (m_aPetSoulData.nSoulPetId != 0)
            {
                // TryGetValue leaves m_aPetData null when the id is not in the table, which gives
                // the same fallback as an id of 0.
                AData<PetInfoData>.Dict.TryGetValue(m_aPetSoulData.nSoulPetId, out m_aPetData);
            }
            else
            {
                m_aPetData = null;
            }
            // A targetPetId of 0 means the soul is not equipped. The target pet record is only
            // used to colour the pet name by quality.
            if (m_aSoulSpriteInfo.targetPetId != 0)
            {
                AData<PetInfoData>.Dict.TryGetValue(m_aSoulSpriteInfo.targetPetId, out m_aTargetPetData);
            }
            else
            {
                m_aTargetPetData = null;
            }

            if (m_uiSoulColliderToggle != null)
            {
                // The toggle is reset to off on every SetUp, because a reused cell may still show
                // an earlier state. onClick is replaced, not added.
                m_uiSoulColliderToggle.startsActive = false;
                m_uiSoulColliderToggle.Set(false);
                UIEventListener.Get(m_uiSoulColliderToggle.gameObject).onClick = OnClickMe;
            }

            UpdateParam();
        }

        private void OnClickMe(GameObject go)
        {
            if (m_uiSoulColliderToggle != null)
            {
                m_uiSoulColliderToggle.Set(true && m_bSelect);
            }
            // Opens the combine popup through the pet logic with this cell's info. m_UiLogic comes
            // from SetUp, so SetUp must already have run with a field guide logic.
            m_UiLogic.MoudlePlay.PetLogic.UiPetWarSoulCombinePopupLogic.OpenCombinePopup(m_aSoulSpriteInfo);
        }

        public override void Release()
        {
            base.Release();
        }

        public void UpdateParam()
        {
            // Guards a cell that never got data, since SetUp returns early on null info.
            if (m_aSoulSpriteInfo == null || m_aPetSoulData == null)
                return;

            SetIcon(m_uiSoulBg, m_aPetSoulData.nSoulIcon);
            if (m_aPetData != null)
            {
                SetQualityIcon(m_uiSoulQuality, m_aPetData.nPetQuality);
                SetIcon(m_uiSoulQualityBg, m_aPetData.nPetIcon);
            }
            else
            {
                SetQualityIcon(m_uiSoulQuality, m_aPetSoulData.nGeneralSoulColor);
                SetIcon(m_uiSoulQualityBg, m_aPetSoulData.nGeneralSoulIcon);
            }

            SetIcon(m_uiSoulTypeSprite, m_aPetSoulData.nSoulTypeIcon);
            if (m_uiSoulName != null)
            {
                m_uiSoulName.text = CTools.GetTextByStrID(m_aPetSoulData.nSoulName);
            }

            // The level label is always hidden in the guide.
            CommonDesigner.SetObjectVisable(m_uiSoulLevel, false);

            // 宠物装备了的话显示宠物名称,没有显示空字符
            if (m_aSoulSpriteInfo.targetPetId != 0)
            {
                if (m_uiSoulPetName != null)
                {
                    m_uiSoulPetName.text = m_aTargetPetData != null ? TxtData.GetItemNameFormatedByQuality(m_aTargetPetData.nPetQuality, m_aSoulSpriteInfo.TargetPetName) : m_aSoulSpriteInfo.TargetPetName;
                }
            }
            else
            {
                if (m_uiSoulPetName != null)
                {
                    m_uiSoulPetName.text = string.Empty;
                }
            }
            // The hint and grey state are worked out last, after the name label, because
            // RefreshCompoundHint may write that label again.
            RefreshCompoundHint();
            SetSoulIconGrey();
        }

        /// <summary>
        /// Public so the designer can recheck cells after a combine. The marker is hidden first. It
        /// is shown again only for a soul that is not yet combined, whose first compound cost is
        /// covered by the player's count of that item (bind state ignored). When the soul has a
        /// source pet, isGetPet must also be set. For example, with a cost of 5, owning 5 shows the
        /// marker and owning 4 hides it.
        /// </summary>
        public void RefreshCompoundHint()
        {
            CommonDesigner.SetObjectVisable(m_uiIsCanCompound, false);

            // A combined soul only refreshes the equipped pet's name, the same way UpdateParam
            // does.
            if (m_aSoulSpriteInfo.isCompound)
            {
                if (m_aSoulSpriteInfo.targetPetId != 0)
                {
                    if (m_uiSoulPetName != null)
                    {
                        m_uiSoulPetName.text = m_aTargetPetData != null ? TxtData.GetItemNameFormatedByQuality(m_aTargetPetData.nPetQuality, m_aSoulSpriteInfo.TargetPetName) : m_aSoulSpriteInfo.TargetPetName;
                    }
                }
                else
                {
                    if (m_uiSoulPetName != null)
                    {
                        m_uiSoulPetName.text = string.Empty;
                    }
                }
            }
            else
            {
                if (m_aPetSoulData != null && m_aPetSoulData.arrSoulCompoundExpend != null)
                {
                    // Only the first entry of the compound cost list is checked.
                    var itemID = m_aPetSoulData.arrSoulCompoundExpend[0].nID;
                    var count = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemID, true);
                    if (count >= m_aPetSoulData.arrSoulCompoundExpend[0].nValue)
                    {
                        if (m_aPetData != null)
                        {
                            if (m_aSoulSpriteInfo.isGetPet)
                            {
                                CommonDesigner.SetObjectVisable(m_uiIsCanCompound, true);
                            }
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_uiIsCanCompound, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each icon is grey while isCompound is false, so souls that are not yet combined appear
        /// greyed.
        /// </summary>
        private void SetSoulIconGrey()
        {
            if (m_uiSoulBg != null)
            {
                m_uiSoulBg.gray = !m_aSoulSpriteInfo.isCompound;
            }

            if (m_uiSoulQuality != null)
            {
                m_uiSoulQuality.gray = !m_aSoulSpriteInfo.isCompound;
            }

            if (m_uiSoulQualityBg != null)
            {
                m_uiSoulQualityBg.gray = !m_aSoulSpriteInfo.isCompound;
            }
        }
    }
}
