/*
 * Shows the details of one trial and its entry buttons. Init casts the logic, subscribes to team
 * info updates and wires the enter, quick-team and close buttons before the base init.
 * ShowFinished fills the title, level, times and explanation labels and the background from the
 * template of m_logic.trialInfo. It builds the drop item panels only while its list is empty, then
 * sets the team-count text. Each team update refreshes that text again. Release unsubscribes,
 * releases and removes each panel, and empties the list.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTrialInfoDesigner : NGUIDesignerBase
    {
        #region 文本

        [SerializeField, Tooltip("标题栏")]
        private UILabel titalLabel;

        [SerializeField, Tooltip("大图")]
        private UITexture bgTexture;

        [SerializeField, Tooltip("等级限制")]
        private UILabel levelLimit;

        [SerializeField, Tooltip("挑战人数限制")]
        private UILabel teamNumLimit;

        [SerializeField, Tooltip("次数限制")]
        private UILabel timesLimit;

        [SerializeField, Tooltip("玩法介绍")]
        private UILabel explainLabel;

        [SerializeField, Tooltip("玩法介绍滚动条")]
        private UIScrollView explainScrollView;

        [SerializeField, Tooltip("掉落物品列表")]
        private UITable rewardTable;

        #endregion

        #region 点击事件挂点

        [Header("点击事件挂点")] [SerializeField, Tooltip("进入副本按钮")]
        private GameObject enterInstanceBtn;

        [SerializeField, Tooltip("快速组队按钮")]
        private GameObject quickTeamBtn;

        [SerializeField, Tooltip("关闭按钮")]
        private GameObject closeBtn;

        #endregion

        private UiTrialInfoLogic m_logic;

        private List<UiCommonSmallItemPanel> levelRewardPanels = new List<UiCommonSmallItemPanel>();

        public override void Init()
        {
            // An as-cast returns null for a different logic type, and the next line dereferences
            // m_logic, so UiLogic must be a UiTrialInfoLogic.
            m_logic = UiLogic as UiTrialInfoLogic;
            // Release removes this same handler, so the handler does not stay attached to
            // TeamLogic after the window closes.
            m_logic.MoudlePlay.TeamLogic.EventTeamInfoUpdate += OnTeamInfoUpdate;
            AddClickEvent(enterInstanceBtn, OnClickEnterInstance);
            AddClickEvent(quickTeamBtn, OnClickQuickTeam);
            AddClickEvent(closeBtn, OnClickClose);
            base.Init();
        }

        /// <summary>
        /// Any team info update re-runs UpdateTeamNum.
        /// </summary>
        private void OnTeamInfoUpdate(CTeamInfo aTeamInfo)
        {
            UpdateTeamNum();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // When trialInfo is null, nothing is filled, not even the team count.
            if (m_logic.trialInfo != null)
            {
                if (titalLabel != null)
                {
                    titalLabel.text = CTools.GetTextByStrID(m_logic.trialInfo.TemplateData.name_id);
                }

                if (levelLimit != null)
                {
                    levelLimit.text = m_logic.trialInfo.TemplateData.level_need.ToString();
                }

                if (timesLimit != null)
                {
                    // Formats a localized string from the remaining times and the template's
                    // challenge_time.
                    timesLimit.text = CTools.GetTextByStrID(90098343, m_logic.trialInfo.lastTimes,
                        m_logic.trialInfo.TemplateData.challenge_time);
                }

                if (explainLabel != null)
                {
                    explainLabel.text = CTools.GetTextByStrID(m_logic.trialInfo.TemplateData.play_explain);
                }

                if (explainScrollView != null)
                {
                    // Scrolls the explanation back to its start each time the window is shown.
                    explainScrollView.ResetPosition();
                }

                SetTexture(bgTexture, m_logic.trialInfo.TemplateData.window_background, false);
                // Reward panels are built only while the list is empty, so later shows reuse the
                // panels from the first one. Release empties the list, so the next show rebuilds
                // them.
                if (rewardTable != null && levelRewardPanels.Count == 0)
                {
                    var rewards = m_logic.trialInfo.TemplateData.drop_list;
                    for (int i = 0; i < rewards.Length; i++)
                    {
                        GameObject obj =
                            UiLogic.AddPanelWithPath(
                                "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",
                                rewardTable.transform);
                        UiCommonSmallItemPanel panel = obj.GetComponent(typeof(UiCommonSmallItemPanel)) as UiCommonSmallItemPanel;
                        if (panel != null)
                        {
                            panel.SetLogic(UiLogic);
                            ItemBaseData itemData;
                            // An unknown drop ID leaves the panel without item data, but the panel
                            // still gets its scale, its click handler and its place in the list.
                            if (ItemBaseData.Dict.TryGetValue(rewards[i], out itemData))
                            {
                                panel.SetItemData(itemData);
                            }

                            panel.transform.localScale = Vector3.one;
                            panel.AddClickEvent(OnClickSelectedItem);
                            levelRewardPanels.Add(panel);
                        }
                        else
                        {
                            // Objects without the panel component are removed at once rather than
                            // left under the table.
                            UiLogic.RemovePanel(obj);
                        }
                    }

                    rewardTable.Reposition();
                }

                UpdateTeamNum();
            }
        }

        private void UpdateTeamNum()
        {
            if (teamNumLimit != null)
            {
                // The text is formatted from the template's group_num.
                teamNumLimit.text = CTools.GetTextByStrID(90100412, m_logic.trialInfo.TemplateData.group_num);
            }
        }

        private void OnClickSelectedItem(UiCommonSmallItemPanel panel)
        {
            // Hands the clicked panel's item data to the logic.
            m_logic.OnClickItem(panel.ItemData);
        }


        public override void Release()
        {
            m_logic.MoudlePlay.TeamLogic.EventTeamInfoUpdate -= OnTeamInfoUpdate;
            // Each panel is released before its game object is removed.
            for (int i = 0; i < levelRewardPanels.Count; i++)
            {
                levelRewardPanels[i].Release();
                UiLogic.RemovePanel(levelRewardPanels[i].gameObject);
            }

            // Emptying the list lets the next ShowFinished rebuild the reward panels.
            levelRewardPanels.Clear();
            base.Release();
        }

        private void OnClickEnterInstance(GameObject go)
        {
            m_logic.StartMatch();
        }

        private void OnClickQuickTeam(GameObject go)
        {
            m_logic.ClickToTeamMatch();
        }

        private void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }
    }
}
