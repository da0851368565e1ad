/*
 * Fills one row of the luck-wheel ranking from the bracket at the given index in ltRankInfo. A
 * bracket of one rank shows a medal sprite for ranks 1 to 3 and a plain number for any other rank;
 * a wider bracket shows "min-max". The row also shows the bracket's name and minimum score. The
 * reward comes from the entry at the same index in LuckData.ltRankingReward.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiOperateLuckWheelRankItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("排名label")]
        UILabel RankLevel;
        [SerializeField, Header("排名图片")]
        RenlabexUISprite RankLevelSprite;
        [SerializeField, Header("名字label")]
        UILabel RankName;
        [SerializeField, Header("积分值label")]
        UILabel RankScore;
        [SerializeField, Header("奖励物品")]
        UiCommonSmallItemPanel UIItem;

        UiOperateLuckWheelRankLogic mLogic;
        
        public void SetData(int index, UiOperateLuckWheelRankLogic _logic)
        {
            mLogic = _logic;
            UiLogic = _logic;

            // The caller must pass an index inside ltRankInfo; the designer's list count
            // guarantees this when it spawns rows.
            var info = mLogic.ltRankInfo[index];

            //排名数据
            if (info.nMinRank == info.nMaxRank)
            {
                ToolsForUI.FastSetActive(RankLevelSprite, true);
                ToolsForUI.FastSetActive(RankLevel, false);            
                
                if (info.nMinRank == 1)
                {
                    SetIcon(RankLevelSprite, 91202309);
                }
                else if (info.nMinRank == 2)
                {
                    SetIcon(RankLevelSprite, 91202310);
                }
                else if (info.nMinRank == 3)
                {
                    SetIcon(RankLevelSprite, 91202311);
                }
                else
                {
                    ToolsForUI.FastSetActive(RankLevelSprite, false);
                    ToolsForUI.FastSetActive(RankLevel, true);
                    if (RankLevel != null)
                    {
                        RankLevel.text = info.nMinRank.ToString();
                    }
                }
            }
            else
            {
                ToolsForUI.FastSetActive(RankLevelSprite, false);
                ToolsForUI.FastSetActive(RankLevel, true);
                if (RankLevel != null)
                {
                    RankLevel.text = info.nMinRank + "-" + info.nMaxRank;
                }
            }

            if (RankName != null)
            {
                RankName.text = info.strName;
            }
            if (RankScore != null)
            {
                // Shows the bracket's minimum score, not a per-player value.
                RankScore.text = info.nMinScore.ToString();
            }         

            //奖励
            if (UIItem != null)
            {
                UIItem.UiLogic = mLogic;
                var logicdata = mLogic.LuckData;
                // The reward list runs parallel to ltRankInfo by index. An index past its end, or
                // a null entry, leaves the slot unchanged.
                if (logicdata != null && logicdata.ltRankingReward != null && index < logicdata.ltRankingReward.Count)
                {
                    var rewardinfo = logicdata.ltRankingReward[index];
                    if (rewardinfo != null)
                    {
                        UIItem.UiLogic = UiLogic;

                        // The slot is filled only when the reward's item id exists in the item
                        // table.
                        if (AData<ItemBaseData>.Dict.ContainsKey(rewardinfo.itemid))
                        {
                            UIItem.SetData(AData<ItemBaseData>.Dict[rewardinfo.itemid], rewardinfo.itemnum);
                        }
                    }
                }
            }
        }
    }
}
