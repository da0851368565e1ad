/*
 * Renders one pet row in the dispatch pet chooser and passes clicks to its owner. The owner calls
 * SetUp with a pet model and flags. SetUp stores them, wires the click collider and fills the star
 * count and tags. It then calls SetSelectState, UpdateParam and SetIconGray in that order.
 * UpdateParam reads only the stored model, so it can be called again later to refresh values. A
 * click runs OnClickMe and then OnItemClick, and the owner decides the selection and calls
 * SetSelectState.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// <see cref="UiPetDispatchChoose"/> 宠物列表项。
    /// </summary>
    public class UiPetDispatchChoose_ListItemPanel : NGUIPanelBase
    {
        #region UI字段

        [SerializeField]
        [Tooltip("宠物图标模板")]
        private UiPetIconModelPanel m_uiPetIconModel = null;

        [SerializeField]
        [Tooltip("宠物名字")]
        private UILabel m_uiPetName = null;

        [SerializeField]
        [Tooltip("宠物战力")]
        private UILabel m_uiFight = null;

        [SerializeField]
        [Tooltip("宠物的碰撞")]
        private GameObject m_uiPetCollider = null;

        [SerializeField]
        [Tooltip("宠物的碰撞")]
        private UIToggle m_uiPetColliderToggle = null;

        [SerializeField]
        [Tooltip("宠物选中的标志")]
        private GameObject m_uiPetSelect = null;

        [Header("宠物派遣")]
        [SerializeField]
        [Tooltip("宠物派遣-星星数量标签")]
        private UILabel m_starCountLabel;

        [SerializeField]
        [Tooltip("宠物派遣-推荐标识")]
        private GameObject m_recommendTag;

        [SerializeField]
        [Tooltip("宠物派遣-任务中标识")]
        private GameObject m_dispatchingTag;

        [SerializeField]
        [Tooltip("聚魂等级")]
        private UILabel m_formationLabel;

        [SerializeField]
        [Tooltip("阵法Icon")]
        private UISprite m_uiFormationIcon;
        #endregion

        private Action<CPetModel, UiPetDispatchChoose_ListItemPanel> EventCallMe = null;

        /// <summary>
        /// Public model field, set only by SetUp; ItemVO returns the same reference, and
        /// UpdateParam does nothing while it is null.
        /// </summary>
        public CPetModel aPetModel = null;

        private bool m_bSelect = false;

        private bool m_bRecommend = false;

        private bool m_bGray = false;

        private bool m_bIsDispatching = false;

        /// <summary>当鼠标点击条目时进行派发。</summary>
        public Action<UiPetDispatchChoose_ListItemPanel> OnItemClick;

        /// <summary>条目数据。</summary>
        public CPetModel ItemVO
        {
            get { return aPetModel; }
        }

        /// <summary>是否置灰。</summary>
        public bool IsGray
        {
            get { return m_bGray; }
        }

        /// <summary>刷新显示。</summary>
        public void SetUp
        (
            CPetModel aModel,
            bool bSelect = false,
            bool bGray = false,
            bool bRecommend = false,
            bool bIsDispatching = false
        )
        {
            // A null model leaves all earlier fields and displays untouched, so a reused row keeps
            // showing its previous pet.
            if (aModel == null)
            {
                return;
            }
            aPetModel = aModel;

            m_bSelect = bSelect;
            m_bRecommend = bRecommend;
            m_bIsDispatching = bIsDispatching;
            m_bGray = bGray;
            if (m_uiPetCollider != null)
            {
                // Assigning onClick replaces the handler set by an earlier SetUp, so repeated
                // SetUp calls keep a single click handler on the collider.
                UIEventListener.Get(m_uiPetCollider).onClick = OnClickMe;
                if (m_uiPetColliderToggle == null)
                {
                    // The toggle is looked up on the collider only when none was assigned in the
                    // inspector.
                    m_uiPetColliderToggle = m_uiPetCollider.GetComponent<UIToggle>();
                }
            }
            if (m_uiPetColliderToggle != null)
            {
                // The toggle is switched off so a click does not flip it; selection is shown only
                // through m_uiPetSelect via SetSelectState.
                m_uiPetColliderToggle.enabled = false;
            }

            // 派遣信息
            m_starCountLabel.text = aModel.PetStar.ToString();
            ToolsForUI.FastSetActive(m_dispatchingTag, bIsDispatching);
            ToolsForUI.FastSetActive(m_recommendTag, bRecommend);

            SetSelectState(bSelect);
            //刷新显示
            UpdateParam();
            // Gray is applied after UpdateParam has run the icon panel's SetUp, so it acts on the
            // icon just filled for this model.
            SetIconGray(bGray);
        }

        /// <summary>释放。</summary>
        public override void Release()
        {
            if (m_uiPetIconModel != null)
            {
                m_uiPetIconModel.Release();
            }
            base.Release();
        }

        /// <summary>置灰icon。</summary>
        public void SetIconGray(bool bGray)
        {
            if (m_uiPetIconModel != null)
            {
                m_uiPetIconModel.SetIconGray(bGray);
            }
        }

        /// <summary>刷新数值。</summary>
        public void UpdateParam()
        {
            //检查数据
            if (aPetModel == null || aPetModel.PetTempLate == null)
            {
                // Without a template the quality cannot be read, so the whole refresh is skipped,
                // including icon, fight and formation values.
                return;
            }

            // 图标显示
            if (m_uiPetIconModel != null)
            {
                // The icon panel is given this row's UI logic before its SetUp so it runs under
                // the same logic as the row.
                m_uiPetIconModel.UiLogic = UiLogic;
                m_uiPetIconModel.SetUp(aPetModel);
            }


            // 名称, [品质+名字][等级]
            if (m_uiPetName != null)
            {
                // The label is the pet name run through the quality formatter with the template's
                // quality, followed directly by the text for id 90090623 built from PetLevel and
                // run through the same formatter with quality value 2; the two parts are joined
                // with no separator.
                string sNamePart = TxtData.GetItemNameFormatedByQuality(aPetModel.PetTempLate.nPetQuality, aPetModel.PetName);
                string sLvPart = CTools.GetTextByStrID(90090623, aPetModel.PetLevel);
                sLvPart = TxtData.GetItemNameFormatedByQuality(2, sLvPart);
                m_uiPetName.text = sNamePart + sLvPart;
            }

            if (m_uiFight != null)
            {
                m_uiFight.text = aPetModel.PetFight.ToString();
            }

            // 阵法图标
            if (m_uiFormationIcon != null)
            {
                SetIcon(m_uiFormationIcon, aPetModel.PetFormationIcon);
            }

            if (m_formationLabel != null)
            {
                // The formation text is text id 90090624 with PetFormationLevel as its argument.
                m_formationLabel.text = CTools.GetTextByStrID(90090624, aPetModel.PetFormationLevel);
            }
        }

        /// <summary>改变选中显示。</summary>
        public void SetSelectState(bool bSelect)
        {
            m_bSelect = bSelect;
            // The stored flag and the marker object are set together so m_bSelect always matches
            // what is shown.
            ToolsForUI.FastSetActive(m_uiPetSelect, bSelect);
        }

        /// <summary>刷新阵法羁绊的显示状态。</summary>
        public void RefreshFormation(bool bShowFetter)
        {
            // Only forwarded to the icon panel; nothing happens when the row has no icon panel.
            if (m_uiPetIconModel != null)
                m_uiPetIconModel.RefreshFormationFetter(bShowFetter);
        }

        /// <summary>选中事件。</summary>
        private void OnClickMe(GameObject go)
        {
            // Nothing happens when no owner has subscribed to OnItemClick.
            if (OnItemClick != null)
            {
                OnItemClick(this);
            }
        }
    }
}
