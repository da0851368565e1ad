/*
 * Draws one entry in a list of combinable items: icon, quality frame, a shortened quality-colored
 * name, and a lock line that either explains what still blocks combining or tells how many
 * combines remain. Init caches the combine logic and routes clicks on the item object and on the
 * toggle to OnSelectedItem, which hands this panel to whoever subscribed to EventOnSynthesis.
 * Setup records the item, looks up its combine data by nCombineId and passes it to
 * ShowCombineCount, which checks role level, interest and study prerequisites in that order to
 * pick the lock text. SetToggleSelect and IsSelectItem drive the selected look, and Release drops
 * handlers and the subscriber.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Ui combine item panel.合成左侧列表
    /// </summary>
    [BomberUiPanelEditor]
    public class UiCombineItemPanel : UiItemCommonPanelBase
    {


        #region Components
        public UISprite m_uiSynthesisIcon;
        public UISprite m_uiSynthesisQuality;
        public UILabel m_uiSynthesisName;
        public UILabel m_uiSynthesisLock;
        public UILabel m_uiSynthesisLevel;
        public UISprite m_uiSynthesisSelected;
        public GameObject m_uiobjSynthesisItem;
        [SerializeField]
        [Tooltip("toggle")]
        private UIToggle m_uiCombineToggle;

        #endregion

        #region Data

        private UiCombineLogic m_uiCombineLogic;
        /// <summary>
        /// Output slot for the TryGetValue lookup in Setup.
        /// </summary>
        private CombineItemData m_combineData;
        /// <summary>
        /// Combine data last shown; Setup and ShowCombineCount set it, and it is null when the item
        /// has no combine entry.
        /// </summary>
        private CombineItemData m_CombineItemData;
        private UiCommonRedPointPanel m_uiRedPointPanel;
        private ItemBaseData m_aItemData;


        #region Output
        public delegate void DelegateOnClickSynthesis(UiCombineItemPanel panel);
        /// <summary>
        /// A single subscriber slot, raised with this panel on each click; Release clears it.
        /// </summary>
        public DelegateOnClickSynthesis EventOnSynthesis;
        #endregion
        public UiCommonRedPointPanel RedPointPanel
        {
            get
            {
                // GetComponent is retried on each access until a component is found; after that
                // the cached one is returned.
                if (m_uiRedPointPanel == null)
                {
                    m_uiRedPointPanel = this.gameObject.GetComponent<UiCommonRedPointPanel>();
                }
                return m_uiRedPointPanel;
            }
        }
        /// <summary>
        /// Gets the item data.
        /// </summary>
        /// <value>The item data.</value>
        public ItemBaseData ItemData
        {
            get { return m_aItemData; }
        }
        #endregion

        public override void Init()
        {
            base.Init();
            // ShowCombineTerm reads role info through m_uiCombineLogic, so a UiLogic must be
            // present before Setup is called.
            if (UiLogic != null)
            {
                m_uiCombineLogic = (UiCombineLogic)UiLogic;
            }

            if (m_uiSynthesisLevel != null)
            {
                m_uiSynthesisLevel.gameObject.SetActive(false);
            }

            if (m_uiobjSynthesisItem != null)
            {
                UIEventListener.Get(m_uiobjSynthesisItem.gameObject).onClick = OnSelectedItem;
            }

            if (m_uiCombineToggle != null)
            {
                // Allowing none lets Set(false) leave the toggle unselected at start, before any
                // entry is chosen.
                m_uiCombineToggle.optionCanBeNone = true;
                m_uiCombineToggle.Set(false);
                // The toggle and the item object share one handler, so a click on either raises
                // EventOnSynthesis.
                UIEventListener.Get(m_uiCombineToggle.gameObject).onClick = OnSelectedItem;
            }

            if (RedPointPanel != null)
            {
                RedPointPanel.RedPointStateChange(false);
            }
        }

        public void Setup(ItemBaseData aItemBaseCell)
        {
            // Stored even when null, but a null item leaves every widget showing its previous
            // content.
            m_aItemData = aItemBaseCell;
            if (aItemBaseCell != null)
            {

                if (m_uiobjSynthesisItem != null)
                {
                    m_uiobjSynthesisItem.SetActive(true);
                }

                if (m_uiSynthesisIcon != null)
                {
                    SetIcon(m_uiSynthesisIcon, aItemBaseCell.icon.SourcePath);
                }

                if (m_uiSynthesisQuality != null)
                {
                    SetQualityIcon(m_uiSynthesisQuality, aItemBaseCell.quality);
                }

                if (m_uiSynthesisName != null)
                {
                    int nItemQuality = aItemBaseCell.quality;
                    string m_strWorldName = string.Empty;

                    if (aItemBaseCell.name != null)
                    {
                        m_strWorldName = aItemBaseCell.name;
                    }

                    this.m_uiSynthesisName.gameObject.SetActive(true);
                    // The name is shortened with a limit of 6 and an ellipsis suffix; an empty
                    // result leaves the label text unchanged.
                    string strItemName = ToolsForUI.GetTxtByWordMaxNum(m_strWorldName, 6, "…", true);
                    if (!string.IsNullOrEmpty(strItemName))
                    {
                        // The color depends on the item's quality value.
                        this.m_uiSynthesisName.text = TxtData.GetItemNameFormatedByQuality(nItemQuality, strItemName);
                    }
                }

                // Items whose nCombineId has no entry clear the lock text and condition
                // data.
                CombineItemData.Dict.TryGetValue(aItemBaseCell.nCombineId, out m_combineData);
                if (m_combineData != null)
                {
                    m_CombineItemData = m_combineData;
                    ShowCombineCount(m_CombineItemData);
                }
                else
                {
                    m_CombineItemData = null;
                    if (m_uiSynthesisLock != null)
                    {
                        m_uiSynthesisLock.text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the combine count.显示条件
        /// </summary>
        public void ShowCombineCount(CombineItemData aCombineData)
        {
            if (aCombineData != null)
            {
                // Stored even when no item is recorded yet; in that case no lock text is written.
                m_CombineItemData = aCombineData;
                if (m_aItemData == null)
                {
                    return;
                }
                else
                {
                    ShowCombineTerm(aCombineData);
                }
            }
        }

        void ShowCombineTerm(CombineItemData aCombineData)
        {
            // The checks run in a fixed order and the first unmet one sets the text: role level,
            // then interest, then study prerequisite. Example: a role level of 10 against a
            // use_pre_level of 15 shows the level text formatted with 15 and stops there.
            if (m_uiSynthesisLock != null)
            {
                if (m_uiCombineLogic.MoudlePlay.RoleInfo.RoleLevel < aCombineData.use_pre_level)
                {
                    m_uiSynthesisLock.text = string.Format(CTools.GetTextByStrID(90090266), aCombineData.use_pre_level);
                    return;
                }

                if (aCombineData.use_pre_interestId != null && aCombineData.use_pre_interestId.Length > 0)
                {
                    // Only the first interest entry counts; its nItemId serves as the interest
                    // config id and its nItemCount as the required interest level.
                    int nInterestCfgId = aCombineData.use_pre_interestId[0].nItemId;
                    CInterestInfo aInterest = m_uiCombineLogic.MoudlePlay.RoleInfo.GetInterestInfoById(nInterestCfgId);
                    // A missing interest, an interest level below the requirement, or an nState of
                    // zero all show the same interest tip.
                    if (aInterest == null)
                    {
                        m_uiSynthesisLock.text = m_uiCombineLogic.ShowInterestTip(90090267, aCombineData);
                        return;
                    }
                    if (aInterest.nLevel >= aCombineData.use_pre_interestId[0].nItemCount)
                    {
                        if (aInterest.nState != 0)
                        {
                            // A study_pre of 0 skips the study item lookup and uses the same text
                            // as a zero para5 in ShowCombineCountTerm.
                            if (aCombineData.study_pre == 0)
                            {
                                m_uiSynthesisLock.text = CTools.GetTextByStrID(90090264);

                            }
                            else
                            {
                                // study_pre is an item id; that study item's data decides which
                                // remaining-count text appears.
                                ItemBaseData aItemBaseData = ItemBaseData.Dict[aCombineData.study_pre];
                                if (aItemBaseData != null)
                                {
                                    ShowCombineCountTerm(aCombineData, aItemBaseData);
                                }
                            }
                        }
                        else
                        {
                            m_uiSynthesisLock.text = m_uiCombineLogic.ShowInterestTip(90090267, aCombineData);
                        }
                    }
                    else
                    {
                        m_uiSynthesisLock.text = m_uiCombineLogic.ShowInterestTip(90090267, aCombineData);
                    }
                }
                else if (aCombineData.study_pre == 0)
                {
                    m_uiSynthesisLock.text = CTools.GetTextByStrID(90090264);
                }
                else
                {
                    ItemBaseData aStudyItemData = ItemBaseData.Dict[aCombineData.study_pre];
                    if (aStudyItemData != null)
                    {
                        ShowCombineCountTerm(aCombineData, aStudyItemData);
                    }
                }
            }
        }

        void ShowCombineCountTerm(CombineItemData aCombineData, ItemBaseData aItemBaseData)
        {
            if (aItemBaseData == null || aCombineData == null)
            {
                return;
            }

            // A para5 of 0 takes the same text as having no study item; otherwise the remaining
            // count from the combine logic chooses between the exhausted text and the count text.
            int iStudyNum = aItemBaseData.para5;
            //特殊限制物品
            if (iStudyNum == 0)
            {
                m_uiSynthesisLock.text = CTools.GetTextByStrID(90090264);
            }
            else if (m_uiCombineLogic.GetCombineResidueCount(aCombineData.iId) == 0)
            {
                m_uiSynthesisLock.text = CTools.GetTextByStrID(90091342);
            }
            else
            {
                // Example: a remaining count of 3 formats the text with 3; the count is queried a
                // second time to build it.
                m_uiSynthesisLock.text = string.Format(CTools.GetTextByStrID(90090265), m_uiCombineLogic.GetCombineResidueCount(aCombineData.iId));

            }
        }

        public void SetToggleSelect()
        {
            if (m_uiCombineToggle != null)
            {
                m_uiCombineToggle.Set(true);
            }
        }

        public void IsSelectItem(bool IsSelected)
        {
            if (IsSelected)
            {
                // m_uiSynthesisSelected is not null-checked, so it must be assigned in the prefab.
                m_uiSynthesisSelected.gameObject.SetActive(true);
            }
            else
            {
                m_uiSynthesisSelected.gameObject.SetActive(false);
            }
        }

        public override void Release()
        {

            // Handlers and the subscriber are dropped before base.Release, so clicks on a released
            // panel no longer reach the owner.
            if (m_uiobjSynthesisItem != null)
            {
                UIEventListener.Get(m_uiobjSynthesisItem.gameObject).onClick = null;
            }

            if (m_uiCombineToggle != null)
            {
                UIEventListener.Get(m_uiCombineToggle.gameObject).onClick = null;
            }

            if (EventOnSynthesis != null)
            {
                EventOnSynthesis = null;
            }
            base.Release();
        }

        public void OnSelectedItem(GameObject go)
        {
            // The clicked GameObject is ignored; passing the panel lets the subscriber tell which
            // entry was clicked.
            if (EventOnSynthesis != null)
            {
                EventOnSynthesis.Invoke(this);
            }
        }

    }
}
