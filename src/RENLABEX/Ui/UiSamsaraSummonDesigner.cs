/*
 * Drives the summon window: once shown with a template available, it fills the team name, the
 * selected/allowed count text, the stamina cost, an award item list and a list of summonable team
 * members, then wires the four buttons. Member panels report clicks to OnClickSummon, which keeps
 * the chosen role ids in m_arrSelectSummon, caps them at the template's nHelpNum and tells every
 * member panel when the cap is reached or left. Start challenge sends the chosen ids to the logic,
 * and Release destroys the created panels and clears the selection.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiSamsaraSummonDesigner : NGUIDesignerBase
    {
        [Header("正常UI（m_uiSamsaraSunmonText 是关卡名字和召唤人数的文本）")]
        [SerializeField, Tooltip("寻龙团名字")]
        UILabel m_uiDragonTeamName;

        [SerializeField, Tooltip("关卡名字和召唤人数的文本")]
        UILabel m_uiSamsaraSunmonText;

        [SerializeField, Tooltip("消耗体力")]
        UILabel m_uiConsume;

        [SerializeField, Tooltip("奖励物品的挂点")]
        UITable m_uiAwardTable;

        [SerializeField, Tooltip("寻龙团的人物挂点")]
        UITable m_uiSummonRoleTable;

        [SerializeField, Tooltip("寻龙团的人物ScrollView挂点")]
        UIScrollView m_uiSummonRoleScrollView;

        [SerializeField, Tooltip("需要刷新锚点的UI")]
        List<UIWidget> m_arrRefreshAnchors;

        [Header("开关")]
        [SerializeField, Tooltip("没有寻龙团的挂点")]
        GameObject m_objNoHasDragonTeamSwitch;

        [Header("按钮")]
        [SerializeField, Tooltip("加入寻龙团的按钮")]
        GameObject m_btnAddDragonTeam;

        [SerializeField, Tooltip("关闭按钮")]
        GameObject m_btnClose;

        [SerializeField, Tooltip("开始挑战的按钮")]
        GameObject m_btnStartChallenge;

        [SerializeField, Tooltip("帮助按钮")]
        GameObject m_btnHelp;

        /// <summary>
        /// Typed view of UiLogic, set in Init; it is null when the logic is another type, which
        /// ShowFinished and the click handlers check.
        /// </summary>
        UiSamsaraSummonLogic m_iUiLogic = null;

        /// <summary>
        /// Panels created for the current display; InitAwardAndRole rebuilds them and
        /// ToolsForUI.ClearPanelList removes them.
        /// </summary>
        List<UiCommonSmallItemPanel> m_arrItemAward;
        List<UiSamsaraSummonPanel> m_arrSamsaraSummon;
        /// <summary>
        /// Role ids chosen by the player, in click order and never more than Template.nHelpNum;
        /// only Release empties it.
        /// </summary>
        List<int> m_arrSelectSummon = new List<int>();


        public override void Init()
        {
            m_iUiLogic = UiLogic as UiSamsaraSummonLogic;
            base.Init();
        }

        /// <summary>
        /// InitUI dereferences m_iUiLogic and its Template without checks, so it runs only when
        /// both exist.
        /// </summary>
        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                if (m_iUiLogic.Template != null)
                {
                    InitUI();
                }
            }

            base.ShowFinished();
        }

        /// <summary>
        /// onClick is assigned rather than added, so running this on every InitUI leaves one
        /// handler per button.
        /// </summary>
        void InitBtn()
        {
            if (m_btnAddDragonTeam != null)
            {
                UIEventListener.Get(m_btnAddDragonTeam).onClick = addDragonTeam;
            }

            if (m_btnClose != null)
            {
                UIEventListener.Get(m_btnClose).onClick = OnClickClose;
            }

            if (m_btnStartChallenge != null)
            {
                UIEventListener.Get(m_btnStartChallenge).onClick = OnClickStartChallenge;
            }

            if (m_btnHelp != null)
            {
                UIEventListener.Get(m_btnHelp).onClick = OnClickHelp;
            }
        }

        private void addDragonTeam(GameObject go)
        {
            if (  m_iUiLogic != null  )
            {
                m_iUiLogic.addDragonTeam();
            }
        }

        /// <summary>
        /// 点击开始挑战
        /// </summary>
        /// <param name="go"></param>
        void OnClickStartChallenge(GameObject go)
        {
            if (m_iUiLogic != null)
            {

                // Copies the selection into an array in the order the roles were picked; an empty
                // selection sends an empty array.
                int[] arrId = new int[m_arrSelectSummon.Count];
                for (int i = 0; i < arrId.Length; i++)
                {
                    arrId[i] = m_arrSelectSummon[i];
                }

                m_iUiLogic.OnClickStartChallenge(arrId);
            }
        }

        /// <summary>
        /// 点击寻龙团帮助
        /// </summary>
        /// <param name="go"></param>
        void OnClickHelp(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickHelp();
            }
        }

        /// <summary>
        /// 关闭并回到副本界面
        /// </summary>
        /// <param name="go"></param>
        void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        void InitUI()
        {
            if (m_uiDragonTeamName != null)
            {
                //寻龙团名字
                m_uiDragonTeamName.text = m_iUiLogic.StrDragonTeamName;
            }

            for (int i = 0; i < m_arrRefreshAnchors.Count; i++)
            {
                if (m_arrRefreshAnchors[i] != null)
                {
                    m_arrRefreshAnchors[i].ResetAnchors();
                }
            }

            //人物召唤人数
            UpdateHelpRoleNum();

            //消耗大量
            if (m_uiConsume != null)
            {
                // Uses the colour tag [65B2D6] when stamina covers the cost and [ff0000]
                // otherwise; for example, Physical 8 and nNeedCost 10 give "[ff0000]8/10".
                m_uiConsume.text = (m_iUiLogic.MoudlePlay.RoleInfo.Physical >= m_iUiLogic.Template.nNeedCost ? "[65B2D6]" : "[ff0000]") + m_iUiLogic.MoudlePlay.RoleInfo.Physical + "/" + m_iUiLogic.Template.nNeedCost;
            }

            InitAwardAndRole();
            InitBtn();
        }

        void InitAwardAndRole()
        {
            //初始化 奖励物品
            if (m_uiAwardTable != null)
            {
                // Destroys panels from an earlier display before a fresh list is made, so
                // reopening the window does not stack items.
                ToolsForUI.ClearPanelList(ref m_arrItemAward, m_iUiLogic);
                m_arrItemAward = new List<UiCommonSmallItemPanel>();

                GameObject goPanel = null;
                UiCommonSmallItemPanel iPanel = null;

                for (int i = 0; i < m_iUiLogic.Template.arrHelpAward.Length; i++)
                {
                    goPanel = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwardTable.transform);

                    // A failed load leaves the whole method, which skips the remaining awards, the
                    // award table layout and the entire member section.
                    if (goPanel == null)
                    {
                        return;
                    }
                    iPanel = goPanel.GetComponent<UiCommonSmallItemPanel>();

                    // A prefab without the component stays under the table but is not tracked in
                    // m_arrItemAward.
                    if (iPanel == null)
                        continue;

                    iPanel.SetData(m_iUiLogic.Template.arrHelpAward[i].aItemData, m_iUiLogic.Template.arrHelpAward[i].nNumber,false,false);

                    m_arrItemAward.Add(iPanel);

                }

                m_uiAwardTable.Reposition();

            }

            //设置是否有寻龙团
            CommonDesigner.SetObjectVisable(m_objNoHasDragonTeamSwitch, m_iUiLogic.m_arrSamsaraSummon.Count == 0);

            //初始化召唤寻龙团人员
            if (m_uiSummonRoleTable != null)
            {
                ToolsForUI.ClearPanelList(ref m_arrSamsaraSummon, m_iUiLogic);
                m_arrSamsaraSummon = new List<UiSamsaraSummonPanel>();

                GameObject goPanel = null;
                UiSamsaraSummonPanel iPanel = null;

                for (int i = 0; i < m_iUiLogic.m_arrSamsaraSummon.Count; i++)
                {
                    //local data
                    goPanel = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/SamsaraTeam_ListModel.prefab", m_uiSummonRoleTable.transform);

                    // As with awards, a failed load returns at once and skips the scroll reset and
                    // the table layout.
                    if (goPanel == null)
                    {
                        return;
                    }
                    iPanel = goPanel.GetComponent<UiSamsaraSummonPanel>();

                    if (iPanel == null)
                        continue;

                    iPanel.SetUp(m_iUiLogic.m_arrSamsaraSummon[i], OnClickSummon);

                    m_arrSamsaraSummon.Add(iPanel);
                }

                // When no scroll view is assigned, the table's parent is tried and the result is
                // kept for later calls.
                if (m_uiSummonRoleScrollView == null)
                {
                    m_uiSummonRoleScrollView = m_uiSummonRoleTable.transform.parent.GetComponent<UIScrollView>();
                }

                if (m_uiSummonRoleScrollView != null)
                {
                    // The scroll position is reset before Reposition lays out the new rows.
                    m_uiSummonRoleScrollView.ResetPosition();
                }

                m_uiSummonRoleTable.Reposition();

            }


        }

        /// <summary>
        /// 点击召唤
        /// </summary>
        /// <param name="nRoleId"></param>
        /// <param name="bSummon"></param>
        void OnClickSummon(int nRoleId,bool bSummon)
        {
            //召唤是否已满
            bool  bFullSummon = (m_arrSelectSummon.Count == m_iUiLogic.Template.nHelpNum);

            // bFullSummon holds the state before this click. Example with nHelpNum 2: picking A
            // gives 1 selected; picking B gives 2, so every member panel gets
            // SetUpFullSummon(true); cancelling B removes it from a full list, so every panel gets
            // SetUpFullSummon(false).
            if (bSummon)
            {
                // A role that is already selected is ignored; when the list is already full the id
                // is not added, but the panels are told again that it is full.
                if (m_arrSelectSummon.IndexOf(nRoleId) == -1)
                {
                    if (!bFullSummon)
                        m_arrSelectSummon.Add(nRoleId);

                    bFullSummon = (m_arrSelectSummon.Count == m_iUiLogic.Template.nHelpNum);
                    //人数已满
                    if (bFullSummon)
                        RefrshSamsaraSummon(true);
                }
            }
            else if (!bSummon)
            {
                // Remove returns false for an id that is not in the list, and then no refresh is
                // sent.
                bool bSuccess = m_arrSelectSummon.Remove(nRoleId);

                if (bFullSummon && bSuccess)
                {
                    //人数从已满变为没满
                    RefrshSamsaraSummon(false);
                }
            }

            // The count text is refreshed after every click, whether or not the selection changed.
            UpdateHelpRoleNum();
        }

        /// <summary>
        /// Tells every member panel whether the cap is reached; a null list does nothing.
        /// </summary>
        private void RefrshSamsaraSummon(bool bFullSummon)
        {
            if (m_arrSamsaraSummon != null  )
            {
                for (int i = 0; i < m_arrSamsaraSummon.Count; i++)
                {
                    m_arrSamsaraSummon[i].SetUpFullSummon(bFullSummon);
                }
            }
        }

        private void UpdateHelpRoleNum()
        {
            if (m_uiSamsaraSunmonText != null)
            {
                // Text id 90100218 is formatted with the level name, the selected count and
                // nHelpNum.
                m_uiSamsaraSunmonText.text =
                   CTools.GetTextByStrID(90100218,
                                        CTools.GetTextByStrID(m_iUiLogic.Template.nName),
                                         m_arrSelectSummon.Count,
                                         m_iUiLogic.Template.nHelpNum);
            }
        }

        /// <summary>
        /// Panels are cleared only when the typed logic exists; the selection is cleared in every
        /// case before base.Release.
        /// </summary>
        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_arrItemAward, m_iUiLogic);
                ToolsForUI.ClearPanelList(ref m_arrSamsaraSummon, m_iUiLogic);
            }

            m_arrSelectSummon.Clear();
            base.Release();     
        }
    }
}
