/*
 * Shows one soul entry in a backpack list. SetUp stores the bag info, resolves the soul's own pet
 * and the pet it is fitted to from PetInfoData.Dict, resets and wires the click toggle, then calls
 * UpdateParam to fill the sprites and labels. A click sets the toggle from the selection flag
 * given to SetUp and passes the bag info to the caller's callback. SetPlayLevelUpEffect replays
 * the level-up effect, and Release tears that effect down before the base release.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    //战魂的item
    public class  UiPetWarSoulBackPackItemPanel : NGUIPanelBase
    {
        #region 属性

        [SerializeField]
        [Tooltip("战魂的碰撞")]
        private UIToggle m_uiSoulColliderToggle;
        [SerializeField]
        [Tooltip("战魂背景")]
        private UISprite m_uiSoulBg;
        [SerializeField]
        [Tooltip("战魂品质")]
        private UISprite m_uiSoulQuality;
        [SerializeField]
        [Tooltip("战魂Icon")]
        private UISprite m_uiSoulQualityBg;
        [SerializeField]
        [Tooltip("战魂类型")]
        private UISprite m_uiSoulTypeSprite;
        [SerializeField]
        [Tooltip("战魂名字")]
        private UILabel m_uiSoulName;
        [SerializeField]
        [Tooltip("战魂等级")]
        private UILabel m_uiSoulLevel;
        [SerializeField]
        [Tooltip("战魂装配宠物名字")]
        private UILabel m_uiSoulPetName;
        [SerializeField]
        [Tooltip("升级特效挂点")]
        private UiEffectLoadPanel m_uiEffectRoot;

        private bool m_bSelect = false;
        public CPetSoulSpriteBagInfo m_aSoulSpriteInfo;

        private PetSoulData m_aPetSoulData;
        private PetInfoData m_aPetData;
        private PetInfoData m_aTargetPetData;

        private UiPetWarSoulBackPackLogic m_UiLogic;

        System.Action<CPetSoulSpriteBagInfo> m_EventCallMe;

        #endregion

        #region 方法
        /// <summary>
        /// SetUp must run before UpdateParam, SetUpSelectItemShow or a click mean anything. A null
        /// argument returns at once and leaves all fields from the previous setup in place.
        /// </summary>
        public void SetUp(CPetSoulSpriteBagInfo aSoulSpriteInfo, System.Action<CPetSoulSpriteBagInfo> callBack, bool bSelect = false)
        {
            if (aSoulSpriteInfo == null)
                return;

            m_UiLogic = UiLogic as UiPetWarSoulBackPackLogic;

            m_aSoulSpriteInfo = aSoulSpriteInfo;
            m_EventCallMe = callBack;
            m_bSelect = bSelect;
            m_aPetSoulData = m_aSoulSpriteInfo.PetSoulTempLate;

            // An id of 0 means the soul has no linked pet. A missed TryGetValue also leaves temp
            // null, so in both cases m_aPetData is null and UpdateParam falls back to the generic
            // soul colour and icon.
            if (m_aPetSoulData.nSoulPetId != 0)
            {
                PetInfoData temp;
                PetInfoData.Dict.TryGetValue(m_aPetSoulData.nSoulPetId, out temp);
                m_aPetData = temp;
            }
            else
                m_aPetData = null;

            // The same rule applies to the pet the soul is fitted to. When the lookup misses,
            // UpdateParam still shows TargetPetName, only without quality formatting.
            if (m_aSoulSpriteInfo.targetPetId != 0)
            {
                PetInfoData temp;
                PetInfoData.Dict.TryGetValue(m_aSoulSpriteInfo.targetPetId, out temp);
                m_aTargetPetData = temp;
            }
            else
                m_aTargetPetData = null;

            // Clearing startsActive and the current state removes any highlight left from an
            // earlier setup of this reused item. Assigning onClick, rather than adding to it,
            // keeps repeated SetUp calls from stacking handlers.
            if (m_uiSoulColliderToggle != null)
            {
                m_uiSoulColliderToggle.startsActive = false;
                m_uiSoulColliderToggle.Set(false);
                UIEventListener.Get(m_uiSoulColliderToggle.gameObject).onClick = OnClickMe;
            }
            UpdateParam();
        }

        /// <summary>
        /// The toggle turns on only when SetUp received bSelect true; otherwise it stays off. The
        /// callback fires with the stored bag info either way.
        /// </summary>
        void OnClickMe(GameObject go)
        {
            if (m_uiSoulColliderToggle != null)
                m_uiSoulColliderToggle.Set(true && m_bSelect);

            if (m_EventCallMe != null)
                m_EventCallMe(m_aSoulSpriteInfo);
        }

        //清除
        public override void Release()
        {
            // The effect is released and hidden before the base release, so it does not stay
            // visible on a recycled item.
            if (m_uiEffectRoot != null)
            {
                m_uiEffectRoot.Release();
                m_uiEffectRoot.SetActive(false);
            }

            base.Release();
        }

        //更新数字
        public void UpdateParam()
        {
            // Both fields are set only by a SetUp call that got a non-null argument, so before
            // that nothing is drawn.
            if (m_aSoulSpriteInfo == null || m_aPetSoulData == null)
                return;

            // 战魂背景
            SetIcon(m_uiSoulBg, m_aPetSoulData.nSoulIcon);

            // 战魂icon以及品质磕碜
            if (m_aPetData != null)
            {
                // A linked pet supplies the quality frame and the icon. Without one, the soul
                // template's generic colour and icon are used.
                SetQualityIcon(m_uiSoulQuality, m_aPetData.nPetQuality);
                SetIcon(m_uiSoulQualityBg, m_aPetData.nPetIcon);
            }
            else
            {
                SetQualityIcon(m_uiSoulQuality, m_aPetSoulData.nGeneralSoulColor);
                SetIcon(m_uiSoulQualityBg, m_aPetSoulData.nGeneralSoulIcon);
            }

            // 战魂类型
            SetIcon(m_uiSoulTypeSprite, m_aPetSoulData.nSoulTypeIcon); 

            // 战魂名字
            if (m_uiSoulName != null)
                m_uiSoulName.text = CTools.GetTextByStrID(m_aPetSoulData.nSoulName);

            // 战魂等级
            if (m_uiSoulLevel != null)
                m_uiSoulLevel.text = m_aSoulSpriteInfo.soulLevel.ToString();

            // 战魂装配名字
            if (m_aSoulSpriteInfo.targetPetId != 0)
            {
                // When the fitted pet resolves, its quality decides how the name is formatted.
                // Otherwise the raw name is shown.
                if(m_uiSoulPetName != null)
                    m_uiSoulPetName.text = m_aTargetPetData != null ? TxtData.GetItemNameFormatedByQuality(m_aTargetPetData.nPetQuality, m_aSoulSpriteInfo.TargetPetName) : m_aSoulSpriteInfo.TargetPetName; 
            }
            else
            {
                if (m_uiSoulPetName != null)
                    m_uiSoulPetName.text = string.Empty;
            }
        }

        /// <summary>
        /// Applies the same toggle rule as a click but does not invoke the callback. This lets the
        /// owner restore the highlight without a selection event.
        /// </summary>
        public void SetUpSelectItemShow()
        {
            if (m_uiSoulColliderToggle != null)
                m_uiSoulColliderToggle.Set(true && m_bSelect);
        }

        public void SetPlayLevelUpEffect()
        {
            if (m_uiEffectRoot != null)
            {
                // Hiding first and then showing makes a second call replay the effect instead of
                // leaving it in its already-active state.
                m_uiEffectRoot.SetActive(false);
                m_uiEffectRoot.SetActive(true);
            }
        }
        #endregion
    }
}
