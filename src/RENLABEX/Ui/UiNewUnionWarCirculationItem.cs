/*
 * Fills one row of the turret-war union record list from a CNewUnionBattleCreateInfo. It toggles a
 * highlight bar and writes the battle start time as weekday, AM/PM marker and 12-hour clock. Then,
 * depending on whether the player's union matches the battle's right union id, it arranges names,
 * the opponent's server and result icons so that each icon follows the union whose name sits on
 * that side. The result sprites are shown or hidden before the union check; when the player has no
 * union info, no names or icons are set.
 */
using System;
using System.Linq;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 炮塔战公会战绩
    /// </summary>
    public class UiNewUnionWarCirculationItem : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("时间")]
        UILabel m_uiStartTimeLabel;
        [SerializeField]
        [Tooltip("左输赢")]
        UISprite m_uiLeftIsWinSprite;
        [SerializeField]
        [Tooltip("左公会名称")]
        UILabel m_uiLeftUnionName;
        [SerializeField]
        [Tooltip("右公会名称")]
        UILabel m_uiRightUnionName;
        [SerializeField]
        [Tooltip("右公会服务器")]
        UILabel m_uiRightUnionServer;
        [SerializeField]
        [Tooltip("左输赢")]
        UISprite m_uiRightIsWinSprite;
        [SerializeField]
        [Tooltip("高亮条")]
        UISprite m_uiHeightLightLine;


        /// <summary>
        /// aBattleInfo is dereferenced without a null check; isHeightLight affects only the
        /// highlight bar.
        /// </summary>
        public void SetUpInfo(CNewUnionBattleCreateInfo aBattleInfo, bool isHeightLight)
        {
            CommonDesigner.SetObjectVisable(m_uiHeightLightLine, isHeightLight);
            //开战时间
            DateTime dtTimeDetail = CTools.ConvertIntDateTime(aBattleInfo.BattleTime);
            if (this.m_uiStartTimeLabel != null)
            {
                string strTime = StringBuilderEx.Instance
                                       .Append(CTools.GetCurrentDayOfWeek(dtTimeDetail))
                                       .Append(CTools.GetPmOrAmStr(dtTimeDetail))
                                       .Append(dtTimeDetail.ToString("hh:mm"))
                                       .Get();
                m_uiStartTimeLabel.text = strTime;
            }
            //战绩
            CommonDesigner.SetObjectVisable(m_uiLeftIsWinSprite, aBattleInfo.IsWin);
            // Both result sprites follow the same IsWin flag and are shown or hidden together;
            // icons below are assigned only when IsWin is true, otherwise the sprites stay hidden
            // with whatever icon they already had.
            CommonDesigner.SetObjectVisable(m_uiRightIsWinSprite, aBattleInfo.IsWin);
            // Stays 0 when the player has no union info, and then nothing below runs.
            int localUnionId = 0;
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo != null)
            {
                localUnionId = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionId;
                //公会战战绩
                if (localUnionId == aBattleInfo.RightUnionId)
                {
                    if (aBattleInfo.IsWin)
                    {
                        // -1 gives both sprites the same icon, 0 and 1 give the two sprites
                        // different icons, and any other value leaves the icons as they were.
                        if (aBattleInfo.BattleResult == -1)
                        {
                            SetIcon(m_uiRightIsWinSprite, 91204070);
                            SetIcon(m_uiLeftIsWinSprite, 91204070);
                        }
                        else if (aBattleInfo.BattleResult == 0)
                        {
                            // Each icon follows the union named on that side: with BattleResult 0
                            // the battle's right union, shown on the left here, gets 91203743 and
                            // the battle's left union gets 91203744, exactly as in the else
                            // branch.
                            SetIcon(m_uiLeftIsWinSprite, 91203743);
                            SetIcon(m_uiRightIsWinSprite, 91203744);
                        }
                        else if (aBattleInfo.BattleResult == 1)
                        {
                            SetIcon(m_uiRightIsWinSprite, 91203743);
                            SetIcon(m_uiLeftIsWinSprite, 91203744);

                        }
                    }
                    //左侧为对手信息
                    if (this.m_uiLeftUnionName != null)
                    {
                        // The local union's own name, since in this branch it is the battle's
                        // right union.
                        m_uiLeftUnionName.text = aBattleInfo.RightUnionName;

                    }
                    //右侧为自己的信息
                    if (this.m_uiRightUnionName != null)
                    {
                        m_uiRightUnionName.text = aBattleInfo.LeftUnionName;


                    }
                    if (this.m_uiRightUnionServer != null)
                    {
                        // Server of the opponent, which in this branch is the battle's left union.
                        this.m_uiRightUnionServer.text = aBattleInfo.LeftServerName;
                    }
                }
                else //自己是左边
                {
                    // Here the local union is the battle's left union, so sides are used as
                    // stored; with BattleResult 1 the left sprite gets 91203743 and the right
                    // 91203744, the same per-union mapping as the swapped branch.
                    if (aBattleInfo.IsWin)
                    {
                        if (aBattleInfo.BattleResult == -1)
                        {
                            SetIcon(m_uiRightIsWinSprite, 91204070);
                            SetIcon(m_uiLeftIsWinSprite, 91204070);
                        }
                        else if (aBattleInfo.BattleResult == 0)
                        {
                            SetIcon(m_uiRightIsWinSprite, 91203743);
                            SetIcon(m_uiLeftIsWinSprite, 91203744);
                        }
                        else if (aBattleInfo.BattleResult == 1)
                        {
                            SetIcon(m_uiLeftIsWinSprite, 91203743);
                            SetIcon(m_uiRightIsWinSprite, 91203744);

                        }
                    }
                    //左侧为自己信息
                    if (this.m_uiLeftUnionName != null)
                    {
                        m_uiLeftUnionName.text = aBattleInfo.LeftUnionName;
                    }
                    //右侧为对手信息
                    if (this.m_uiRightUnionName != null)
                    {
                        m_uiRightUnionName.text = aBattleInfo.RightUnionName;
                    }
                    if (this.m_uiRightUnionServer != null)
                    {
                        // Only the opponent's server is shown; no label carries the local union's
                        // server.
                        this.m_uiRightUnionServer.text = aBattleInfo.RightServerName;
                    }
                }//公会战战绩 end
            }
        }


    }
}
