/*
 * Fills one rules-list row from a tier's reward data and the event state passed in by its caller.
 * SetUp caches the tier, stops on null, then picks a badge sprite or a numbered label for the
 * tier. It sets the two captions by state and writes the diamond amount and winner count.
 * Visibility is reset on every call, so a reused row can be set up again with a different tier.
 */
using LiteCommon;
using UnityEngine;
using UnityEngine.UI;

using RENLABEX.Game;
#region Error
//tolua.tolua_export
//tolua.tolua_end
#endregion

namespace RENLABEX.Ui
{
    /// <summary>
    /// Row for one prize tier in the rules list: the tier badge, the wording for the current state,
    /// the diamond amount and the winner count.
    /// </summary>
    public class UiYlylcdRewardItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// Each text label is null-checked before use, so a prefab may leave any of them
        /// unassigned.
        /// </summary>
        [SerializeField]
        [Header("奖金描述(最低奖金)")]
        UILabel m_rewardDesL = null;
        [SerializeField]
        [Header("奖励人数描述(最低人数)")]
        UILabel m_numPeopleDesL = null;
        [SerializeField]
        [Header("奖励钻石数量")]
        UILabel m_rewardL = null;
        [SerializeField]
        [Header("获奖人数")]
        UILabel m_numPeople = null;
        [SerializeField]
        [Header("奖励等级 图片(一等奖 二等奖)")]
        UISprite m_rewardLevelTex = null;
        [SerializeField]
        [Header("奖励等级 文字")]
        UILabel m_rewardLevelL = null;
        /// <summary>
        /// 当前的item奖励数据
        /// </summary>
        CLogicOperateActivity.CYlylcdRewardInfo theCurInfo;
        /// <summary>
        /// 传入当前各个等级的排名
        /// </summary>
        public void SetUp(CLogicOperateActivity.CYlylcdRewardInfo info, CLogicOperateActivity.CYlylcdInfo.E_YlylcdState state)
        {
            // Stored before the null check, so a null call still clears the cached tier even
            // though the widgets keep their old values.
            theCurInfo = info;
            // A null tier is logged and leaves the row's widgets as they were.
            if (theCurInfo == null)
            {
                BLog.E("当前奖励数据为空!!");
                return;
            }
            //显示设置
            ToolsForUI.FastSetActive(m_rewardLevelTex, true);
            // Resetting both to badge-shown and text-hidden first lets a reused row that last
            // showed tier 5 as text switch back to the badge when given tier 1.
            ToolsForUI.FastSetActive(m_rewardLevelL, false);
            {
                // Only Index 1, 2 and 3 have a sprite id here; every other value, including 0 or
                // negative ones, falls through to the text branch.
                if (info.Index == 1)
                {
                    SetIcon(m_rewardLevelTex, 91205849);
                }
                else if (info.Index == 2)
                {
                    SetIcon(m_rewardLevelTex, 91205850);
                }
                else if (info.Index == 3)
                {
                    SetIcon(m_rewardLevelTex, 91205851);
                }
                else
                {
                    // Tiers with no badge sprite show the numbered tier text instead.
                    ToolsForUI.FastSetActive(m_rewardLevelTex, false);
                    ToolsForUI.FastSetActive(m_rewardLevelL, true);
                    if (null != m_rewardLevelL)
                    {
                        // The format text takes the tier number, so tier 4 passes 4; the result
                        // window uses the same text id for its tier label.
                        m_rewardLevelL.text = CTools.GetTextByStrID(90174182, info.Index);
                    }
                }

                // Running and Stop use different caption texts; other states keep the previous
                // captions.
                switch (state)
                {
                    case CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Running:
                        {
                            if (null != m_rewardDesL)
                            {
                                m_rewardDesL.text = CTools.GetTextByStrID(90174164);
                            }
                            if (null != m_numPeopleDesL)
                            {
                                m_numPeopleDesL.text = CTools.GetTextByStrID(90174165);
                            }
                        }
                        break;
                    case CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Stop:
                        {
                            if (null != m_rewardDesL)
                            {
                                m_rewardDesL.text = CTools.GetTextByStrID(90174166);
                            }
                            if (null != m_numPeopleDesL)
                            {
                                m_numPeopleDesL.text = CTools.GetTextByStrID(90174167);
                            }
                        }
                        break;
                }
                //奖励钻石数量
                if (m_rewardL != null)
                {
                    // The amount is written raw with no format text, unlike the winner count
                    // below.
                    m_rewardL.text = info.Reward.ToString();
                }
                //奖励需求人数
                if (m_numPeople != null)
                {
                    m_numPeople.text = CTools.GetTextByStrID(90174168, info.Num);
                }
            }

        }
    }
}
