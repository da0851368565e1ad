/// <summary>
/// UiPetWarSoulFieldGuideDesigner.cs
/// 战魂图鉴界面
/// </summary>

using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Field guide window for war souls. Init subscribes to the logic's refresh event and the pet
    /// logic's combine event, and ShowFinished wires the close button and the three filter toggles.
    /// Each filter click stores the chosen type on the logic and rebuilds the recycled soul list
    /// from the logic's filtered info list. Release undoes both subscriptions and resets the
    /// logic's filter to All.
    /// </summary>
    public class UiPetWarSoulFieldGuideDesigner : NGUIDesignerBase
    {
        #region Toggle

        [Header("Toggle"), Tooltip("总览按钮"), SerializeField]
        private UIToggle m_uiBtnAllType;

        [Tooltip("全局按钮"), SerializeField]
        private UIToggle m_uiBtnGlobalType;

        [Tooltip("技能按钮"), SerializeField]
        private UIToggle m_uiBtnSkillType;

        [Tooltip("战魂列表ScrollView"), SerializeField]
        private UIScrollView m_uiScrollView;

        [Tooltip("战魂无限列表"), SerializeField]
        private RENLABEXListControl m_uiSoulList;


        [Tooltip("关闭按钮")]
        [SerializeField]
        private UIButton m_uiBtnClose;
        #endregion



        List<UiPetWarSoulItemPanel> m_arrPetWarSoulItemPanel;

        private UiPetWarSoulFieldGuideLogic m_aUiLogic;
        /// <summary>
        /// Filtered info list that the list cells index into. SetUpObj reads element nIndex, so its
        /// count must match the cell count given to RefreshCellCount.
        /// </summary>
        private List<CPetSoulSpriteInfo> arrFieldGuideSpriteInfoList;

        /// <summary>
        /// Filter last passed to RefreshUi. RefreshItemState queries with it again after a combine.
        /// </summary>
        private E_PetSoulFieldGuideType m_fgType;


        public override void Init()
        {
            // The cast gives null when the attached logic is of another type. In that case no
            // events are hooked and ShowFinished skips InitUi, so the buttons are never wired.
            m_aUiLogic = UiLogic as UiPetWarSoulFieldGuideLogic;
            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventRefreshUi += RefreshUi;
                m_aUiLogic.MoudlePlay.PetLogic.EventCombinePetWarSprite += CompoundResult;
            }
            base.Init();
        }


        public override void ShowFinished()
        {
            if (m_aUiLogic != null)
            {
                InitUi();
            }
            base.ShowFinished();
        }

        private void InitUi()
        {
            // onClick is assigned, not added, so calling InitUi again replaces the handlers
            // instead of stacking them.
            if (m_uiBtnClose != null)
                UIEventListener.Get(m_uiBtnClose.gameObject).onClick = OnClickColse;
            if (m_uiBtnAllType != null)
                UIEventListener.Get(m_uiBtnAllType.gameObject).onClick = OnClickAllType;
            if (m_uiBtnGlobalType != null)
                UIEventListener.Get(m_uiBtnGlobalType.gameObject).onClick = OnClickGlobalType;
            if (m_uiBtnSkillType != null)
                UIEventListener.Get(m_uiBtnSkillType.gameObject).onClick = OnClickSkillType;
        }

        private void OnClickColse(GameObject go)
        {
            UiLogic.Close();
        }

        private void OnClickAllType(GameObject go)
        {
            // Writing the type onto the logic keeps its state in step with the toggles. Release
            // later puts it back to All.
            m_aUiLogic.m_ePetSoulFieldGuideType = E_PetSoulFieldGuideType.ePetSoulFieldGuideType_All;
            RefreshUi(m_aUiLogic.m_ePetSoulFieldGuideType);
        }
        private void OnClickGlobalType(GameObject go)
        {
            m_aUiLogic.m_ePetSoulFieldGuideType = E_PetSoulFieldGuideType.ePetSoulFieldGuideType_global;
            RefreshUi(m_aUiLogic.m_ePetSoulFieldGuideType);
        }
        private void OnClickSkillType(GameObject go)
        {
            m_aUiLogic.m_ePetSoulFieldGuideType = E_PetSoulFieldGuideType.ePetSoulFieldGuideType_skill;
            RefreshUi(m_aUiLogic.m_ePetSoulFieldGuideType);
        }

        /// <summary>
        /// Handler for the pet logic's combine event. It receives the id of the soul that was just
        /// combined.
        /// </summary>
        private void CompoundResult(int compoundSoulId)
        {
            RefreshItemState(compoundSoulId);
        }

        private void RefreshItemState(int compoundSoulId)
        {
            // Fetches the list for the current filter again, but does not call InitSoulList. The
            // cells already in the list are patched in place instead of being rebuilt.
            arrFieldGuideSpriteInfoList = m_aUiLogic.GetPetSoulFieldGuideSpriteListByType(m_fgType);
            if (m_uiSoulList != null)
            {
                UiPetWarSoulItemPanel soulListItem = null;
                // Only cells in LtUsed are visited. Queued cells get fresh data when SetUpObj runs
                // SetUp on them again.
                for (var i = 0; i < m_uiSoulList.LtUsed.Count; i++)
                {
                    if (m_uiSoulList.LtUsed[i] != null)
                    {
                        soulListItem = m_uiSoulList.LtUsed[i].GetComponent<UiPetWarSoulItemPanel>();
                        if (soulListItem != null && soulListItem.m_aSoulSpriteInfo != null && soulListItem.m_aSoulSpriteInfo.soulSpriteId == compoundSoulId)
                        {
                            // The matching soul is flagged as combined on its shared info object
                            // and then redrawn in full, which clears its grey icons. Other cells
                            // only recheck the combine hint, because that hint depends on the
                            // player's item counts.
                            soulListItem.m_aSoulSpriteInfo.isCompound = true;
                            soulListItem.SetUp(soulListItem.m_aSoulSpriteInfo);
                        }
                        else if (soulListItem != null && soulListItem.m_aSoulSpriteInfo != null)
                        {
                            // Cells without the item panel or without info are skipped.
                            soulListItem.RefreshCompoundHint();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The default of All lets this method serve as the logic's EventRefreshUi handler. It
        /// turns on the toggle for the type; a type outside the three cases leaves the toggles
        /// untouched. It then fetches that type's list and rebuilds the soul list.
        /// </summary>
        private void RefreshUi(E_PetSoulFieldGuideType fgType = E_PetSoulFieldGuideType.ePetSoulFieldGuideType_All)
        {
            m_fgType = fgType;
            switch (fgType)
            {
                case E_PetSoulFieldGuideType.ePetSoulFieldGuideType_All:
                    if (m_uiBtnAllType != null)
                    {
                        m_uiBtnAllType.Set(true);
                    }
                    break;
                case E_PetSoulFieldGuideType.ePetSoulFieldGuideType_global:
                    if (m_uiBtnGlobalType != null)
                    {
                        m_uiBtnGlobalType.Set(true);
                    }
                    break;
                case E_PetSoulFieldGuideType.ePetSoulFieldGuideType_skill:
                    if (m_uiBtnSkillType != null)
                    {
                        m_uiBtnSkillType.Set(true);
                    }
                    break;
            }
            arrFieldGuideSpriteInfoList = m_aUiLogic.GetPetSoulFieldGuideSpriteListByType(fgType);
            InitSoulList();
        }

        /// <summary>
        /// With bRefresh false (the default, and what RefreshUi uses), true is passed for both of
        /// RefreshCellCount's flags; with bRefresh true, false is passed for both. EventSetupObj is
        /// set before the count, so every cell built for the new count goes through SetUpObj.
        /// </summary>
        public void InitSoulList(bool bRefresh = false)
        {
            if (m_uiSoulList != null)
            {
                m_uiSoulList.EventSetupObj = SetUpObj;
                m_uiSoulList.RefreshCellCount(arrFieldGuideSpriteInfoList.Count, !bRefresh, !bRefresh);
                m_uiSoulList.Refresh(true);
            }
        }

        /// <summary>
        /// Cell factory the list calls for each index. It reuses a queued cell if one exists,
        /// otherwise it loads the prefab under the list's transform, and then binds info nIndex to
        /// it. It returns null when no object could be had, or when the object lacks the item
        /// panel.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject retUiObj = null;
            try
            {
                if (m_uiSoulList.CellQueue.Count > 0)
                {
                    retUiObj = m_uiSoulList.CellQueue.Dequeue();
                }
                else
                {
                    var path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostBookWindow_Model.prefab";
                    retUiObj = UiLogic.AddPanelWithPathAndLoacalData(path, m_uiSoulList.transform);
                }
                if (retUiObj == null)
                {
                    return null;
                }

                var logic = retUiObj.GetComponent<UiPetWarSoulItemPanel>();
                if (logic == null)
                {
                    // A loaded object without the item panel is removed so it is not left under
                    // the list.
                    UiLogic.RemovePanel(retUiObj);
                    return null;
                }

                logic.UiLogic = UiLogic;
                logic.Init();
                logic.SetUp(arrFieldGuideSpriteInfoList[nIndex]);
                // The local position is zeroed for both reused and newly loaded cells.
                logic.transform.localPosition = Vector3.zero;
            }
            catch (System.Exception)
            {
                // Any exception, such as nIndex past the end of the list when the cell count and
                // the list are out of step, is logged with both numbers. Whatever object was
                // obtained before the exception is still returned.
                Debug.LogError("  nIndex: " + nIndex + "  arrFieldGuideSpriteInfoList.count:" + arrFieldGuideSpriteInfoList.Count);
            }
            return retUiObj;
        }

        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                // The stored filter goes back to All before the handlers are unsubscribed.
                m_aUiLogic.m_ePetSoulFieldGuideType = E_PetSoulFieldGuideType.ePetSoulFieldGuideType_All;
                m_aUiLogic.EventRefreshUi -= RefreshUi;
                m_aUiLogic.MoudlePlay.PetLogic.EventCombinePetWarSprite -= CompoundResult;
                if (m_uiSoulList != null)
                {
                    // Every cell the list hands back goes through ReleaseListControl.
                    m_uiSoulList.Release(ReleaseListControl);
                }
            }
            base.Release();
        }

        /// <summary>
        /// Releases the cell's item panel if it has one, then removes the object through the logic
        /// in every case.
        /// </summary>
        private void ReleaseListControl(GameObject aObj)
        {
            var skillItem = aObj.GetComponent<UiPetWarSoulItemPanel>();
            if (skillItem != null)
            {
                skillItem.Release();
            }
            m_aUiLogic.RemovePanel(aObj);
        }
    }
}
