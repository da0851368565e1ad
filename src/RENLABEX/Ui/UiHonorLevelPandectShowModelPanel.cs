/*
 * Fills one honor detail cell. SetUp writes the career-specific title and icons and the
 * description, and shows either the unlock-conditions switch or the obtained switch. It then
 * rebuilds two lists of UiHonorConditionDetailsPanel rows, all made from the same prefab.
 * InitHonorDeblocking fills the unlock table according to the honor state, and
 * InitHonorPeculiarity fills the property table from the honor's promotion properties. Rows from
 * an earlier honor stay in the two lists until ToolsForUI.ClearPanelList is called on them before
 * new rows are added; SetUp reads the HonorData fields without a null check.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui {
    public class UiHonorLevelPandectShowModelPanel : NGUIPanelBase {
        /// <summary>
        /// 头衔的名字
        /// </summary>
        [SerializeField]
        [Tooltip("头衔的名字")]
        private UILabel m_uiHonorName = null;

        /// <summary>
        /// 头衔左侧图标
        /// </summary>
        [SerializeField]
        [Tooltip("头衔左侧图标")]
        private UITexture m_uiHonorLeftIcon = null;

        /// <summary>
        /// 头衔右侧图标
        /// </summary>
        [SerializeField]
        [Tooltip("头衔右侧图标")]
        private UITexture m_uiHonorRightIcon = null;

        /// <summary>
        /// 头衔的详情
        /// </summary>
        [SerializeField]
        [Tooltip("头衔的详情")]
        private UILabel m_uiHonorDetails = null;

        /// <summary>
        /// 头像的特性和解锁条件的Table
        /// </summary>
        [Header("挂点")]
        [SerializeField]
        [Tooltip("头像的特性和解锁条件的Table")]
        private UITable m_uiHonorTable = null;

        /// <summary>
        /// 头衔特性的挂点
        /// </summary>
        [SerializeField]
        [Tooltip("头衔特性的挂点")]
        private UITable m_uiHonorPeculiarityTable = null;

        /// <summary>
        /// 头衔解锁条件的挂点
        /// </summary>
        [SerializeField]
        [Tooltip("头衔解锁条件的挂点")]
        private UITable m_uiHonorDeblockingTable = null;

        /// <summary>
        /// 设置解锁条件显示的开关
        /// </summary>
        [Header("开关")]
        [SerializeField]
        [Tooltip("设置解锁条件显示的开关")]
        private GameObject m_uiHonorDeblockingSwitch = null;

        /// <summary>
        /// 已获得的东西开关
        /// </summary>
        [SerializeField]
        [Tooltip("已获得的东西开关")]
        private GameObject m_uiHonorHasBeen = null;

        /// <summary>
        /// Property rows under the property table, kept by this cell between setups.
        /// </summary>
        List<UiHonorConditionDetailsPanel> m_arrPropertyPanel;
        /// <summary>
        /// Unlock-condition rows; rows are added only in the Available and NotReached states.
        /// </summary>
        List<UiHonorConditionDetailsPanel> m_arrConditionDetailsPanel;

        UiHonorLevelPandectLogic m_iUiLogic = null;

        /// <summary>
        /// Career used to pick the previous honor's title in the NotReached row.
        /// </summary>
        int nCareerType = -1;

        public void SetUp(UiHonorLevelPandectLogic aUiLogic,HonorData m_aSelectHonorData, HonorLevelPandectState eType, int _nCareerType)
        {
            m_iUiLogic = aUiLogic;
            nCareerType = _nCareerType;
            if (m_uiHonorName != null)
            {
                // The title and both icons come from the per-career parameters, while the
                // description text id is the same for every career.
                m_uiHonorName.text = CTools.GetTextByStrID(m_aSelectHonorData.GetParamByCareerType(_nCareerType, HonorData.EHonorParamType.Title));
            }
            SetTexture(m_uiHonorLeftIcon, m_aSelectHonorData.GetParamByCareerType(_nCareerType, HonorData.EHonorParamType.TimeLeft), true);
            SetTexture(m_uiHonorRightIcon, m_aSelectHonorData.GetParamByCareerType(_nCareerType, HonorData.EHonorParamType.TimeRight), true);
            if (m_uiHonorDetails != null)
            {
                m_uiHonorDetails.text = CTools.GetTextByStrID(m_aSelectHonorData.nDepict);
            }
            // Exactly one of the two switches is visible: the obtained marker in the Award state,
            // the unlock conditions otherwise.
            CommonDesigner.SetObjectVisable(m_uiHonorDeblockingSwitch,eType != HonorLevelPandectState.Award);
            CommonDesigner.SetObjectVisable(m_uiHonorHasBeen, eType == HonorLevelPandectState.Award);
            if(m_uiHonorTable != null)
            {
                // Each direct child of the outer table is moved to its local origin, and the table
                // is flagged to lay out again.
                m_uiHonorTable.repositionNow = true;
                Transform t = null;
                for (int i = 0; i < m_uiHonorTable.transform.childCount; i ++)
                {
                    t = m_uiHonorTable.transform.GetChild(i);
                    if(t != null)
                    {
                        t.localPosition = Vector3.zero;
                    }
                }
            }
            InitHonorDeblocking(m_aSelectHonorData, eType);
            InitHonorPeculiarity(m_aSelectHonorData);
        }

        void InitHonorDeblocking(HonorData aData, HonorLevelPandectState eType)
        {
            // In the Locked state, or when there are no required items, the old condition panels
            // of a reused cell are cleared and none are added.
            if (m_uiHonorDeblockingTable == null || aData.arrNeedArtcle == null || eType == HonorLevelPandectState.Locked)
            {
                ToolsForUI.ClearPanelList(ref m_arrConditionDetailsPanel, m_iUiLogic);
                return;
            }
            ToolsForUI.ClearPanelList(ref m_arrConditionDetailsPanel, m_iUiLogic);
            if (m_arrConditionDetailsPanel == null)
            {
                m_arrConditionDetailsPanel = new List<UiHonorConditionDetailsPanel>();
            }

            // Award matches no case, so the cleared table stays empty and is only repositioned.
            switch (eType)
            {
                case HonorLevelPandectState.Available:
                    {
                        string strDetails;
                        string strNowJobContent;
                        ItemNeed[] aItemNeed = aData.arrNeedArtcle;
                        GameObject aGameObject = null;
                        UiHonorConditionDetailsPanel aPanel = null;

                        for (int i = 0; i < aItemNeed.Length; i++)
                        {
                            // Each need's nItemDataID is read as an upgrade condition; a null
                            // need, or a condition whose details cannot be fetched, is skipped and
                            // gets no row.
                            if (aItemNeed[i] == null || !m_iUiLogic.HonorParamModel.GetHonorUpgradeConditionDetails((EHonorUpgradeCondition)aItemNeed[i].nItemDataID, out strDetails, out strNowJobContent))
                                continue;

                            aGameObject = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_PropertyModel.prefab", m_uiHonorDeblockingTable.transform);
                            if (aGameObject == null)
                            {
                                // A load failure stops adding rows; rows already added stay in the
                                // list.
                                break;
                            }
                            aPanel = aGameObject.GetComponent<UiHonorConditionDetailsPanel>();
                            if (aPanel == null)
                            {
                                m_iUiLogic.RemovePanel(aGameObject);
                                break;
                            }
                            // The row gets this panel's own UiLogic, while the prefab is loaded
                            // through m_iUiLogic.
                            aPanel.UiLogic = UiLogic;
                            aPanel.Init();
                            // Progress is shown as current/required, e.g. current content 3 and
                            // nNumber 5 give 3/5; for RoleSkillLvUp only the current content is
                            // shown.
                            aPanel.SetUpConditionDetails(strDetails, (int)EHonorUpgradeCondition.RoleSkillLvUp == aItemNeed[i].nItemDataID ? strNowJobContent : string.Format("{0}/{1}", strNowJobContent, aItemNeed[i].nNumber));
                            aPanel.transform.localPosition = Vector3.zero;
                            m_arrConditionDetailsPanel.Add(aPanel);
                        }
                    }
                    break;
                case HonorLevelPandectState.NotReached:
                    HonorLevelPandectState eState = HonorLevelPandectState.Locked;
                    // The requirement is the previous honor, whose data id is one less, e.g.
                    // nHonorDataStartId + 4 points to nHonorDataStartId + 3; its state is fetched
                    // but not used.
                    HonorData aHonorData = m_iUiLogic.GetHonorData(aData.iId - 1, ref eState);
                    if (aHonorData == null)
                    {
                        CommonDesigner.SetObjectVisable(this.m_uiHonorDeblockingSwitch, false);
                        // Without a previous honor, the unlock switch is hidden and the method
                        // returns before the table reposition.
                        return;
                    }
                    {
                        GameObject aGameObject = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_PropertyModel.prefab", m_uiHonorDeblockingTable.transform);
                        if (aGameObject == null)
                        {
                            return;
                        }
                        UiHonorConditionDetailsPanel aPanel = aGameObject.GetComponent<UiHonorConditionDetailsPanel>();
                        if (aPanel == null)
                        {
                            m_iUiLogic.RemovePanel(aGameObject);
                            return;
                        }
                        // The single row is a formatted text that takes the previous honor's title
                        // for this career and has no progress text.
                        string strDetails = CTools.GetTextByStrID(90060902, CTools.GetTextByStrID(aHonorData.GetParamByCareerType(nCareerType, HonorData.EHonorParamType.Title)));
                        aPanel.SetUpConditionDetails(strDetails, string.Empty);
                        aPanel.transform.localPosition = Vector3.zero;
                        m_arrConditionDetailsPanel.Add(aPanel);
                    }
                    break;
            }
            m_uiHonorDeblockingTable.repositionNow = true;
        }

        /// <summary>
        /// Adds one row per non-null promotion property; when the table or the property array is
        /// null, it returns at once without touching the existing rows.
        /// </summary>
        void InitHonorPeculiarity(HonorData aData)
        {
            if (m_uiHonorPeculiarityTable == null || aData.arrPromotionProperty == null)
            {
                return;
            }
            GameObject aGameObject = null;
            UiHonorConditionDetailsPanel aUiPanel = null;
            ToolsForUI.ClearPanelList(ref m_arrPropertyPanel, m_iUiLogic);
            if (m_arrPropertyPanel == null)
            {
                m_arrPropertyPanel = new List<UiHonorConditionDetailsPanel>();
            }
            for (int i = 0; i < aData.arrPromotionProperty.Length; i++)
            {
                if (aData.arrPromotionProperty[i] == null)
                {
                    continue;
                }
                aGameObject = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_PropertyModel.prefab", m_uiHonorPeculiarityTable.transform);
                if (aGameObject == null)
                {
                    // A failed load ends the loop, and the rows already added are kept.
                    break;
                }
                aUiPanel = aGameObject.GetComponent<UiHonorConditionDetailsPanel>();
                if (aUiPanel == null)
                {
                    m_iUiLogic.RemovePanel(aGameObject);
                    break;
                }
                aUiPanel.UiLogic = this.UiLogic;
                aUiPanel.Init();
                aUiPanel.SetProperty(aData.arrPromotionProperty[i]);
                aUiPanel.transform.localPosition = Vector3.zero;
                m_arrPropertyPanel.Add(aUiPanel);
            }
            // The property table is flagged to lay out again even when no row was added.
            m_uiHonorPeculiarityTable.repositionNow = true;
        }
    }
}
