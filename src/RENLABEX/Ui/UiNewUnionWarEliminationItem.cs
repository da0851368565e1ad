/*
 * Fills one knockout bracket entry from a CNewUnionBattleCreateInfo in SetUpInfo, choosing among
 * three states. An empty entry shows placeholder text in the time labels. An entry whose two guild
 * ids are both 0 shows only the scheduled time in the result slot. Any other entry shows both
 * guilds, mirrored when isReversingPosition is false, and highlights the side that matches the
 * player's own guild id, read from the game master; its result slot shows the winner once IsWin is
 * set, or the battle date and time before that. Visibility is set per branch rather than reset at
 * the start, so the undecided branch leaves most objects as an earlier call left them.
 */
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// One bracket entry of the knockout stage: two guild slots, a winner slot and highlights for
    /// the player's own guild.
    /// </summary>
    public class UiNewUnionWarEliminationItem : NGUIDesignerBase
    {
        /// <summary>
        /// 左侧时间
        /// </summary>
        [SerializeField, Tooltip("时间")]
        private UILabel m_uiLeftTimeLabel;
        /// <summary>
        /// 左侧战斗结果
        /// </summary>
        [SerializeField, Tooltip("结果根节点")]

        private GameObject m_uiLeftResultRoot;
        /// <summary>
        /// 左侧公会名称
        /// </summary>
        [SerializeField, Tooltip("左公会名称")]
        private UILabel m_uiLeftUnionName;
        /// <summary>
        /// 左侧公会服务器名称
        /// </summary>
        [SerializeField, Tooltip("左公会服务器名称")]
        private UILabel m_uiLeftUnionServer;


        /// <summary>
        /// 右侧时间
        /// </summary>
        [SerializeField, Tooltip("时间")]
        private UILabel m_uiRightTimeLabel;
        /// <summary>
        /// 右侧战斗结果
        /// </summary>
        [SerializeField, Tooltip("结果根节点")]

        private GameObject m_uiRightResultRoot;
        /// <summary>
        /// 右侧公会名称
        /// </summary>
        [SerializeField, Tooltip("右公会名称")]

        private UILabel m_uiRightUnionName;
        /// <summary>
        /// 右侧公会服务器名称
        /// </summary>
        [SerializeField, Tooltip("右公会服务器名称")]

        private UILabel m_uiRightUnionServer;


        /// <summary>
        /// 结果节点
        /// </summary>
        [SerializeField, Tooltip("结果根节点")]
        private GameObject m_uiResultRoot;
        /// <summary>
        /// 结果时间
        /// </summary>
        [SerializeField, Tooltip("时间")]
        private UILabel m_uiResultTimeLabel;
        /// <summary>
        /// 结果公会名称
        /// </summary>
        [SerializeField, Tooltip("结果公会名称")]
        private UILabel m_uiResultUnionName;
        /// <summary>
        /// 结果公会服务器名称
        /// </summary>
        [SerializeField, Tooltip("结果公会服务器名称")]

        private UILabel m_uiResultUnionServer;


        /// <summary>
        /// 左侧高亮显示
        /// </summary>
        [SerializeField, Tooltip("左高亮显示")]
        private GameObject m_uiLeftHeightLight;
        /// <summary>
        /// 右侧高亮显示
        /// </summary>
        [SerializeField, Tooltip("右高亮显示")]
        private GameObject m_uiRightHeightLight;
        /// <summary>
        /// 结果高亮显示
        /// </summary>
        [SerializeField, Tooltip("结果高亮显示")]
        private GameObject m_uiResultHeightLight;

        /// <summary>
        /// 对象设置方法，传入的数据，是否是反向排列的位置
        /// </summary>
        /// <param name="aBattleInfo"></param>
        public void SetUpInfo(CNewUnionBattleCreateInfo aBattleInfo, bool isReversingPosition = false)
        {
            // An empty entry shows placeholder text in all three time labels and hides every
            // result and highlight.
            if (aBattleInfo.IsNull)//当是空数据的时候，显示时间
            {
                //结果数据不显示
                CommonDesigner.SetObjectVisable(m_uiLeftResultRoot, false);
                CommonDesigner.SetObjectVisable(m_uiRightResultRoot, false);
                CommonDesigner.SetObjectVisable(m_uiResultRoot, false);
                //左右时间显示
                CommonDesigner.SetObjectVisable(m_uiLeftTimeLabel, true);
                // The side time labels are shown only for empty entries; the decided branch hides
                // them, and the undecided branch does not touch them.
                CommonDesigner.SetObjectVisable(m_uiRightTimeLabel, true);
                CommonDesigner.SetObjectVisable(m_uiResultTimeLabel, true);
                //高亮显示不显示
                CommonDesigner.SetObjectVisable(m_uiLeftHeightLight, false);
                CommonDesigner.SetObjectVisable(m_uiRightHeightLight, false);
                CommonDesigner.SetObjectVisable(m_uiResultHeightLight, false);
                if (m_uiLeftTimeLabel != null)
                {
                    m_uiLeftTimeLabel.text = CTools.GetTextByStrID(90173520);
                }
                if (m_uiRightTimeLabel != null)
                {
                    m_uiRightTimeLabel.text = CTools.GetTextByStrID(90173520);
                }
                if (m_uiResultTimeLabel != null)
                {
                    m_uiResultTimeLabel.text = CTools.GetTextByStrID(90173520);
                }

            }
            else
            {
                // With both ids 0 the pairing is not decided yet, so only the scheduled battle
                // time is shown in the result slot.
                if (aBattleInfo.LeftUnionId == 0 && aBattleInfo.RightUnionId == 0)//左边右边公会Id都为0显示时间
                {
                    // Only the result root is hidden here. The side roots, side time labels,
                    // highlights and the result time label's own visibility are not set, so
                    // whether this time shows depends on the state an earlier call or the prefab
                    // left behind.
                    CommonDesigner.SetObjectVisable(m_uiResultRoot, false);
                    if (m_uiResultTimeLabel != null)
                    {
                        // The time is cast to long for the formatter; unlike the unfinished-battle
                        // case below, no AM or PM line is added here.
                        m_uiResultTimeLabel.text = CTools.GetBJNowRealTime((long)aBattleInfo.BattleTime);
                    }
                }
                else
                {
                    //结果数据显示
                    CommonDesigner.SetObjectVisable(m_uiLeftResultRoot, true);
                    CommonDesigner.SetObjectVisable(m_uiRightResultRoot, true);
                    // Shown here whatever the outcome, then decided again below: it is shown when
                    // IsWin is true and hidden for a battle not yet finished.
                    CommonDesigner.SetObjectVisable(m_uiResultRoot, true);
                    //左右时间不显示
                    CommonDesigner.SetObjectVisable(m_uiLeftTimeLabel, false);
                    CommonDesigner.SetObjectVisable(m_uiRightTimeLabel, false);
                    // The result time label is hidden here and shown again only in the
                    // not-finished branch further down.
                    CommonDesigner.SetObjectVisable(m_uiResultTimeLabel, false);
                    //高亮显示不显示
                    CommonDesigner.SetObjectVisable(m_uiLeftHeightLight, false);
                    CommonDesigner.SetObjectVisable(m_uiRightHeightLight, false);
                    // All highlights start off, so that at most one side highlight and the result
                    // highlight are turned on below for the current entry.
                    CommonDesigner.SetObjectVisable(m_uiResultHeightLight, false);
                    // Stays 0 when the player has no guild; a 0 id is never highlighted, so an
                    // empty side shows no highlight.
                    int playingUnionId = 0;
                    // The player's guild is read from the global game master on every call, not
                    // cached in this item.
                    var data = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
                    if (data != null)
                    {
                        playingUnionId = data.UnionId;
                    }
                    // When true, the server's left guild is drawn on the left; otherwise the sides
                    // are swapped for display.
                    if (isReversingPosition)
                    {
                        // Names and server names are copied only when non-null, so a null value
                        // keeps whatever text the label already had.
                        if (m_uiLeftUnionName != null && aBattleInfo.LeftUnionName != null)
                        {
                            m_uiLeftUnionName.text = aBattleInfo.LeftUnionName;
                        }
                        if (m_uiLeftUnionServer != null && aBattleInfo.LeftServerName != null)
                        {
                            m_uiLeftUnionServer.text = aBattleInfo.LeftServerName;
                        }
                        if (m_uiRightUnionName != null && aBattleInfo.RightUnionName != null)
                        {
                            m_uiRightUnionName.text = aBattleInfo.RightUnionName;
                        }
                        if (m_uiRightUnionServer != null && aBattleInfo.RightServerName != null)
                        {
                            m_uiRightUnionServer.text = aBattleInfo.RightServerName;
                        }
                        // Because of the else-if, only one side can light. Example: with player
                        // guild 500, LeftUnionId 500 and RightUnionId 720, only the left highlight
                        // turns on.
                        if (playingUnionId != 0 && playingUnionId == aBattleInfo.LeftUnionId)
                        {
                            CommonDesigner.SetObjectVisable(m_uiLeftHeightLight, true);
                        }
                        else if (playingUnionId != 0 && playingUnionId == aBattleInfo.RightUnionId)
                        {
                            CommonDesigner.SetObjectVisable(m_uiRightHeightLight, true);
                        }
                    }
                    else
                    {
                        //结果对象，左右对象的数据反向设置
                        if (m_uiLeftUnionName != null && aBattleInfo.LeftUnionName != null)
                        {
                            // Null checks still test the original side's field while the swapped
                            // field is written.
                            m_uiLeftUnionName.text = aBattleInfo.RightUnionName;
                        }
                        if (m_uiLeftUnionServer != null && aBattleInfo.LeftServerName != null)
                        {
                            m_uiLeftUnionServer.text = aBattleInfo.RightServerName;
                        }
                        if (m_uiRightUnionName != null && aBattleInfo.RightUnionName != null)
                        {
                            m_uiRightUnionName.text = aBattleInfo.LeftUnionName;
                        }
                        if (m_uiRightUnionServer != null && aBattleInfo.RightServerName != null)
                        {
                            m_uiRightUnionServer.text = aBattleInfo.LeftServerName;
                        }
                        //服务器传来的playingUnionId还是左侧的id，判断逻辑依然和默认位置相同
                        if (playingUnionId != 0 && playingUnionId == aBattleInfo.LeftUnionId)
                        {
                            // The highlight follows the guild, not the slot. With the sides
                            // swapped, the server's left guild sits in the right slot, so player
                            // guild 500 matching LeftUnionId 500 lights the right highlight here.
                            CommonDesigner.SetObjectVisable(m_uiRightHeightLight, true);
                        }
                        else if (playingUnionId != 0 && playingUnionId == aBattleInfo.RightUnionId)
                        {
                            CommonDesigner.SetObjectVisable(m_uiLeftHeightLight, true);
                        }

                    }
                    //战斗胜利流程
                    if (aBattleInfo.IsWin)
                    {
                        // The result root is shown again even though the block above already
                        // showed it, and the result time label gives way to the winner's name.
                        CommonDesigner.SetObjectVisable(m_uiResultRoot, true);
                        CommonDesigner.SetObjectVisable(m_uiResultTimeLabel, false);
                        // BattleResult 1 means the server's left guild won and 0 means the right
                        // guild won. Any other value leaves the winner labels with their previous
                        // text and the result highlight off, as set above.
                        if (aBattleInfo.BattleResult == 1)
                        {
                            // The winner is read from the server's sides directly, because the
                            // result slot is not mirrored by isReversingPosition.
                            m_uiResultUnionName.text = aBattleInfo.LeftUnionName;
                            m_uiResultUnionServer.text = aBattleInfo.LeftServerName;
                            if (playingUnionId != 0 && playingUnionId == aBattleInfo.LeftUnionId)
                            {
                                CommonDesigner.SetObjectVisable(m_uiResultHeightLight, true);
                            }
                            else
                            {
                                CommonDesigner.SetObjectVisable(m_uiResultHeightLight, false);
                            }
                        }
                        else if (aBattleInfo.BattleResult == 0)
                        {
                            // For a right-side winner, the name, server and highlight test all
                            // read the server's right fields, again without regard to
                            // isReversingPosition.
                            m_uiResultUnionName.text = aBattleInfo.RightUnionName;
                            m_uiResultUnionServer.text = aBattleInfo.RightServerName;
                            if (playingUnionId != 0 && playingUnionId == aBattleInfo.RightUnionId)
                            {
                                CommonDesigner.SetObjectVisable(m_uiResultHeightLight, true);
                            }
                            else
                            {
                                CommonDesigner.SetObjectVisable(m_uiResultHeightLight, false);
                            }
                        }
                    }
                    else
                    {
                        //战斗未开始流程,增加时间显示
                        CommonDesigner.SetObjectVisable(m_uiResultRoot, false);
                        // The result time label is shown again after being hidden above, while the
                        // result root stays hidden.
                        CommonDesigner.SetObjectVisable(m_uiResultTimeLabel, true);
                        // Not finished yet: the result slot shows the date on one line and the AM
                        // or PM marker with hour and minute on the next.
                        DateTime date = CTools.ConvertIntDateTime(aBattleInfo.BattleTime);
                        // The hour part uses the "hh:mm" format, a 12-hour clock, so a battle at
                        // 14:05 appears as 02:05 after the marker; the undecided-pairing branch
                        // above shows the same time through GetBJNowRealTime alone.
                        string timeStr = StringBuilderEx.Instance.Append(CTools.GetBJNowRealTime((long)aBattleInfo.BattleTime))
                                                                 .Append("\n")
                                                                 .Append(CTools.GetPmOrAmStr(date))
                                                                 .Append(date.ToString("hh:mm"))
                                                                 .Get();
                        m_uiResultTimeLabel.text = timeStr;
                    }


                }


            }
        }
    }
}
