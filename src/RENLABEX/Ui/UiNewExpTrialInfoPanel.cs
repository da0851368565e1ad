/*
 * Fills an experience-trial info panel from a TrialData template and the player's NewTrialInfo,
 * and sends button clicks back to the UiNewTrialLogic passed in. SetUpInfo must run first, because
 * it stores the logic and the template in fields that every click handler and the count refresh
 * read. It also subscribes RefreshCurrTrailCount to the trial logic's count event, so the
 * remaining-challenge label updates when counts change. Release removes that subscription. The
 * reward icons are built once from the template's drop list and kept in levelRewardPanels.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 经验试炼信息界面
    /// </summary>
    public class UiNewExpTrialInfoPanel:NGUIPanelBase
    {
        [SerializeField, Tooltip("标题栏")]
        private UILabel titalLabel;

        [SerializeField, Tooltip("等级限制")]
        private UILabel levelLimit;

        [SerializeField, Tooltip("挑战人数限制")]
        private UILabel teamNumLimit;

        [SerializeField, Tooltip("玩法介绍")]
        private UILabel explainLabel;

        [SerializeField, Tooltip("掉落物品列表")]
        private UITable rewardTable;

        [SerializeField, Tooltip("使用经验钥匙按钮")]
        private GameObject uiUseExpKeyBtn;

        [SerializeField, Tooltip("快速组队")]
        private GameObject uiFastTeamBtn;

        [SerializeField, Tooltip("开始")]
        private GameObject uiStartFight;

        [SerializeField, Tooltip("当前可挑战次数")]
        private UILabel uiFightCount;

        /// <summary>
        /// Set by SetUpInfo; the handlers below dereference it, so they rely on SetUpInfo having
        /// run.
        /// </summary>
        private UiNewTrialLogic m_logic;

        /// <summary>
        /// Kept for the start and match handlers and for the total challenge count that
        /// RefreshCurrTrailCount shows.
        /// </summary>
        private TrialData trialData;

        /// <summary>
        /// Reward icons built by SetUpInfo. A non-empty list makes later calls skip rebuilding, so
        /// the icons stay those of the first template shown.
        /// </summary>
        private List<UiCommonSmallItemPanel> levelRewardPanels = new List<UiCommonSmallItemPanel>();
        /// <summary>
        /// Binds the panel to a logic object and a template, then fills the labels, the reward
        /// icons and the challenge count. The info argument may be null, and then the count label
        /// keeps its old text.
        /// </summary>
        public void SetUpInfo(UiNewTrialLogic mUilogic,TrialData TemplateData,NewTrialInfo info)
        {
            m_logic = mUilogic;
            trialData = TemplateData;

            // Removing before adding keeps a single subscription when SetUpInfo runs more than
            // once on the same logic. In C# a removal that matches nothing does nothing.
            m_logic.MoudlePlay.NewTrialLogic.EventRefreshTrialCount -= RefreshCurrTrailCount;
            m_logic.MoudlePlay.NewTrialLogic.EventRefreshTrialCount += RefreshCurrTrailCount;

            ToolsForUI.AddClickEvent(uiStartFight, OnClickEnterInstance);

            ToolsForUI.AddClickEvent(uiFastTeamBtn, OnClickQuickTeam);
            // With a null template only the logic, the event and the two button hooks are set; the
            // labels, the rewards and the key button stay untouched.
            if (TemplateData != null)
            {
                if (titalLabel != null)
                {
                    titalLabel.text = CTools.GetTextByStrID(TemplateData.name_id);
                }
                if (explainLabel != null)
                {
                    // The text is a localized prefix string followed by the template's explanation
                    // text, both looked up by string ID.
                    explainLabel.text = CTools.GetTextByStrID(90174905) + CTools.GetTextByStrID(TemplateData.play_explain);
                }
                if (levelLimit != null)
                {
                    // For example, a level_need of 30 shows the localized prefix followed by "30".
                    levelLimit.text = CTools.GetTextByStrID(90174903) + TemplateData.level_need.ToString();
                }
                if (teamNumLimit != null)
                {
                    teamNumLimit.text = CTools.GetTextByStrID(90174904) + TemplateData.group_num.ToString();
                }
                
                // Icons are built only while the list is empty, so repeated calls don't stack
                // duplicate icons under the table.
                if (rewardTable != null && levelRewardPanels.Count==0)
                {
                    int[] _temp = TemplateData.drop_list;
                    for (int i = 0; i < _temp.Length; i++)
                    {
                        // Each drop entry is an item ID, and one small icon prefab is created
                        // under the reward table for each entry.
                        GameObject aIconObj= m_logic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", rewardTable.transform);
                        UiCommonSmallItemPanel iPanel = aIconObj.GetComponent(typeof(UiCommonSmallItemPanel)) as UiCommonSmallItemPanel;
                        if (iPanel != null)
                        {
                            iPanel.SetLogic(m_logic);
                            ItemBaseData _item;
                            // If the ID has no ItemBaseData, the icon is still kept and clickable
                            // but gets no item data.
                            if (AData<ItemBaseData>.Dict.TryGetValue(_temp[i], out _item))
                            {
                                iPanel.SetItemData(_item);
                            }
                            iPanel.transform.localScale = Vector3.one;
                            iPanel.AddClickEvent(OnClickSelectedItem);
                            levelRewardPanels.Add(iPanel);
                        }
                        else
                        {
                            // An object without the icon component is handed back to the logic for
                            // removal, so it is not left in the table.
                            m_logic.RemovePanel(aIconObj);
                        }
                    }

                    // Repositioning once, after all icons are added, lays them out in table order.
                    rewardTable.Reposition();
                }

                if (uiFightCount != null && info != null)
                {
                    // The format string takes two arguments, today's remaining count and the
                    // template's total, for example 2 and 5.
                    uiFightCount.text = CTools.GetTextByStrID(90174816,info.nTodayLeft, TemplateData.challenge_time);
                }

                // The key button is hooked only when a template is present.
                ToolsForUI.AddClickEvent(uiUseExpKeyBtn, OnClickUseExpKey);
            }
        }

        /// <summary>
        /// 使用经验钥匙
        /// </summary>
        /// <param name="go"></param>
        private void OnClickUseExpKey(GameObject go)
        {
            // The handler does nothing if this item ID has no entry in the item data table.
            int nTrialKeyID = 50000195;
            ItemBaseData _baseData = null;
            if (AData<ItemBaseData>.Dict.TryGetValue(nTrialKeyID, out _baseData))
            {
                // The inventory check runs inside the confirmation callback, so it reflects the
                // count at the moment the player confirms.
                m_logic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90174818), () =>
                    {
                        int nCount = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nTrialKeyID, true);
                        // With at least one key, exactly one is used; with none, a notice string
                        // is shown.
                        if (nCount>0)
                        {
                            // This goes through the global game master's item logic rather than
                            // m_logic.
                            CGameMaster.Instance.MoudlePlay.ItemLogic.UseNormalItem(nTrialKeyID, 1);
                        }
                        else
                        {
                            m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90174925));
                        }
                        
                    });
            }
        }
        /// <summary>
        /// 更新试炼挑战次数
        /// </summary>
        /// <param name="nTrialType"></param>
        private void RefreshCurrTrailCount(int nTrialType)
        {
            // The event fires for every trial type, and only Exp changes update this panel.
            if (nTrialType!=(int)E_NewTrialType.Exp)
            {
                return;
            }
            NewTrialInfo info;
            // The latest info is read from the trial logic's dictionary. If there is no Exp entry,
            // the label keeps its old text.
            if (m_logic.MoudlePlay.NewTrialLogic.newTrialInfos.TryGetValue(E_NewTrialType.Exp, out info))
            {
                if (uiFightCount!=null)
                {
                    // Same format as in SetUpInfo, with the total taken from the stored template.
                    uiFightCount.text = CTools.GetTextByStrID(90174816, info.nTodayLeft, trialData.challenge_time);
                }
            }
        }

        /// <summary>
        /// 开始挑战
        /// </summary>
        /// <param name="go"></param>
        private void OnClickEnterInstance(GameObject go)
        {
            // No match starts if SetUpInfo was given a null template.
            if (trialData != null)
            {
                m_logic.StartMatch(trialData);
            }
        }

        /// <summary>
        /// 快速组队
        /// </summary>
        /// <param name="go"></param>
        private void OnClickQuickTeam(GameObject go)
        {
            m_logic.ClickToTeamMatch(trialData);
        }

        /// <summary>
        /// 显示奖励物品Tips
        /// </summary>
        private void OnClickSelectedItem(UiCommonSmallItemPanel panel)
        {
            // Passes the clicked icon's ItemData, which is unset for drop IDs missing from the
            // item table.
            m_logic.OnClickItem(panel.ItemData);
        }

        public override void Release()
        {
            // Unsubscribes before the base release, so the trial logic's event no longer
            // references this panel.
            m_logic.MoudlePlay.NewTrialLogic.EventRefreshTrialCount -= RefreshCurrTrailCount;
            base.Release();
        }
    }
}
