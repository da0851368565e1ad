/*
 * Fills one row of the ranking-activity reward table from a CRankActivityRewardInfo and the
 * activity type. SetData gets the reward's rank range from GetRankString and then takes one of two
 * branches. RewardType -1 rows show a rank (an icon for a single place of 3 or less, a number or
 * range otherwise) and the ranked player's name or an empty-slot marker. Other rows show a
 * claim-state text and a reward format instead. SetData then writes the server name and a
 * condition text built from RewardCondition, and rebuilds one small item panel per reward item;
 * Init must run first because it creates that panel list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using LiteExtra;
using LitJson;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiRankActivityMainRankItemPanel : NGUIPanelBase
    {
        #region UI
        [SerializeField]
        [Header("排名")]
        private UILabel m_uiRankLabel;

        [SerializeField]
        [Header("排名Icon")]
        private UISprite m_uiRankObj;

        [SerializeField]
        [Header("排名Icon底")]
        private UISprite m_uiRankGroundObj;

        [SerializeField]
        [Header("奖励Table")]
        private UITable m_uiRewardTable;

        [SerializeField]
        [Header("玩家名字")]
        private UILabel m_uiPlayerNameLabel;

        [SerializeField]
        [Header("玩家服务器")]
        private UILabel m_uiServerNameLabel;

        [SerializeField]
        [Header("条件")]
        private UILabel m_uiConditionLabel;
        [SerializeField]
        [Header("虚位以待")]
        private GameObject m_uiNoneObj;
        [SerializeField]
        [Header("达标奖励")]
        private UILabel m_uiCanGetLabel;
        #endregion

        #region 逻辑数据
        /// <summary>
        /// Item panels for the reward icons; created in Init, cleared before each refill and in
        /// Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltItemPanel;
        #endregion

        #region 生命周期
        public override void Init()
        {
            m_ltItemPanel = new List<UiCommonSmallItemPanel>();
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        /// <summary>
        /// 析构释放
        /// </summary>
        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltItemPanel, UiLogic);
            base.Release();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// A null rewardInfo leaves the row unchanged. activityRankType selects the claim, format
        /// and effect lookups and decides how the condition text is built.
        /// </summary>
        public void SetData(CRankActivityRewardInfo rewardInfo, int activityRankType)
        {
            if(rewardInfo!=null)
            {
                //排名
                int startRank = 0;
                int endRank = 0;
                int rankType = 0;
                // GetRankString splits rewardInfo.Rank into a start and end place; equal values
                // mean a single place.
                CGameMaster.Instance.MoudlePlay.LogicRankActivity.CUiRankActivityMainLogic.GetRankString(
                    rewardInfo.Rank, out startRank, out endRank);
                //首先判断达标奖励
                if (rewardInfo.RewardType == -1)
                {
                    // A single place of 3 or less shows the icon and its background instead of the
                    // number; places 1, 2 and 3 each get their own pair of sprites.
                    if (startRank == endRank)
                    {
                        if (startRank <= 3)
                        {
                            CommonDesigner.SetObjectVisable(m_uiRankLabel, false);
                            CommonDesigner.SetObjectVisable(m_uiRankObj, true);
                            CommonDesigner.SetObjectVisable(m_uiRankGroundObj, true);
                            if (m_uiRankObj != null)
                            {
                                if (startRank == 1)
                                {
                                    rankType = 1;
                                    SetIcon(m_uiRankObj, 91207825);
                                    SetIcon(m_uiRankGroundObj, 91207828);
                                }
                                if (startRank == 2)
                                {
                                    rankType = 2;
                                    SetIcon(m_uiRankObj, 91207826);
                                    SetIcon(m_uiRankGroundObj, 91207829);
                                }
                                if (startRank == 3)
                                {
                                    rankType = 3;
                                    SetIcon(m_uiRankObj, 91207827);
                                    SetIcon(m_uiRankGroundObj, 91207830);
                                }
                            }
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_uiRankLabel, true);
                            CommonDesigner.SetObjectVisable(m_uiRankObj, false);
                            CommonDesigner.SetObjectVisable(m_uiRankGroundObj,false);
                            if (m_uiRankLabel != null)
                            {
                                m_uiRankLabel.text = startRank.ToString();
                            }
                        }
                    }
                    else
                    {
                        // A range is printed as start-end, e.g. places 4 to 10 give 4-10.
                        CommonDesigner.SetObjectVisable(m_uiRankLabel, true);
                        CommonDesigner.SetObjectVisable(m_uiRankObj, false);
                        CommonDesigner.SetObjectVisable(m_uiRankGroundObj, false);
                        if (m_uiRankLabel != null)
                        {
                            m_uiRankLabel.text = startRank.ToString() + "-" + endRank.ToString();
                        }
                    }
                    // Ranked rows hide the reward-format label; with no RankInfo the empty-slot
                    // object shows and the name is blank. These visibility changes happen only
                    // when the name label exists.
                    if (m_uiPlayerNameLabel != null)
                    {
                        CommonDesigner.SetObjectVisable(m_uiCanGetLabel,false);
                        if (rewardInfo.RankInfo != null)
                        {
                            CommonDesigner.SetObjectVisable(m_uiNoneObj, false);
                            m_uiPlayerNameLabel.text = rewardInfo.RankInfo.RoleName;
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_uiNoneObj, true);
                            m_uiPlayerNameLabel.text = string.Empty;
                        }
                    }
                }
                else
                {
                    // Any RewardType other than -1 is handled as a threshold reward: the rank
                    // label holds the claim-state text chosen by the CanGetReward result.
                    CommonDesigner.SetObjectVisable(m_uiRankLabel, true);
                    CommonDesigner.SetObjectVisable(m_uiRankObj, false);
                    CommonDesigner.SetObjectVisable(m_uiRankGroundObj, false);

                    bool flag = CGameMaster.Instance.MoudlePlay.LogicRankActivity.CanGetReward(
                        activityRankType, rewardInfo.RewardId);
                    if (m_uiRankLabel != null)
                    {
                        //特殊情况判断,如果领过了
                        m_uiRankLabel.text = flag ? CTools.GetTextByStrID(90301051) : CTools.GetTextByStrID(90301052);

                    }

                    if (m_uiPlayerNameLabel != null)
                    {
                        // Threshold rows show the reward-format label and hide the empty-slot
                        // marker, and the player name stays blank.
                        CommonDesigner.SetObjectVisable(m_uiCanGetLabel, true);
                        CommonDesigner.SetObjectVisable(m_uiNoneObj, false);
                        m_uiPlayerNameLabel.text = string.Empty;
                        if (m_uiCanGetLabel != null)
                        {
                            m_uiCanGetLabel.text = CGameMaster.Instance.MoudlePlay.LogicRankActivity.GetRewardFormat(activityRankType, rewardInfo.RewardId);
                        }
                    }

                }


                // RankInfo may be null in either branch, and the server name is then left blank.
                if (m_uiServerNameLabel != null)
                {
                    if (rewardInfo.RankInfo != null)
                    {
                        m_uiServerNameLabel.text = rewardInfo.RankInfo.ServerName;
                    }
                    else
                    {
                        m_uiServerNameLabel.text = string.Empty;
                    }
                }
                if (m_uiConditionLabel != null)
                {
                    // For recharge, RewardDesc is split on ':' and the amount goes between the
                    // first two parts. Conditions of 10000 or more use the text template with the
                    // amount divided by 10000, e.g. 25000 gives 2, while 9000 is inserted as 9000.
                    // With fewer than two parts the label keeps its previous text.
                    if (activityRankType == (int)EActivityRankType.EART_HighestReCharge)
                    {
                        string tempStr = rewardInfo.RewardDesc;
                        int tempValue = rewardInfo.RewardCondition;
                        int num = tempValue/10000;
                        // RemoveEmptyEntries drops empty parts, so a description that starts with
                        // ':' moves its first text into xx[0].
                        string[] xx = tempStr.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (xx != null && xx.Length > 1)
                        {
                            if (num > 0)
                            {
                                m_uiConditionLabel.text = xx[0] + CTools.GetTextByStrID(90301018, num) + xx[1];
                            }
                            else
                            {
                                m_uiConditionLabel.text = xx[0] + tempValue + xx[1];
                            }
                        }
                    }
                    else
                    {
                        // Other types append the amount to the whole RewardDesc, using the same
                        // 10000 rule, e.g. 30000 gives the template with 3.
                        string tempStr = rewardInfo.RewardDesc;
                        int tempValue = rewardInfo.RewardCondition;
                        int num = tempValue / 10000;
                        if (num > 0)
                        {
                            m_uiConditionLabel.text = tempStr + CTools.GetTextByStrID(90301018, num);
                        }
                        else
                        {
                            m_uiConditionLabel.text = tempStr + tempValue;
                        }
                    }

                }

                //奖励
                if (m_uiRewardTable != null)
                {
                    // The panel list is cleared and rebuilt only when the reward has at least one
                    // item.
                    if (rewardInfo.LtRewardItems != null && rewardInfo.LtRewardItems.Count > 0)
                    {
                        ToolsForUI.ClearPanelList(ref m_ltItemPanel, UiLogic);
                        int count = rewardInfo.LtRewardItems.Count;
                        bool isEff = false;
                        int effId = 0;
                        ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltItemPanel, UiLogic,
                            count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
                            m_uiRewardTable.transform, (item, idx) =>
                            {
                                ItemBaseData itemBaseData = null;
                                int tempId = rewardInfo.LtRewardItems[idx].nID;
                                int value = rewardInfo.LtRewardItems[idx].nValue;
                                // An id with no ItemBaseData entry leaves that panel without Init
                                // or SetData.
                                if (AData<ItemBaseData>.Dict.TryGetValue(tempId, out itemBaseData))
                                {
                                    item.UiLogic = UiLogic;
                                    item.Init();
                                    // The effect id comes from the recharge or the cost lookup,
                                    // chosen by type; any positive id turns the item effect on.
                                    effId = activityRankType == (int)EActivityRankType.EART_HighestReCharge
                                        ? CGameMaster.Instance.MoudlePlay.LogicRankActivity.GetRechargeEffId(tempId)
                                        : CGameMaster.Instance.MoudlePlay.LogicRankActivity.GetCostEffId(tempId);
                                    item.SetData(tempId,
                                        rewardInfo.LtRewardItems[idx].nValue, effId > 0, effId);
                                }
                                
                            });
                    }

                    // Lays out the item icons again after the list has changed.
                    m_uiRewardTable.Reposition();
                }
            }
        }
        #endregion
    }

}
