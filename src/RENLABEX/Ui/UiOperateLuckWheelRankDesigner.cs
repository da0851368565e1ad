/*
 * Runs the luck-wheel ranking window. ShowFinished takes the rank logic and subscribes SetCDTime
 * to the countdown event before the first RefreshUI. It then resets the scroll, wires the close
 * button and subscribes RefreshUI to the refresh event. It also sets the per-draw score text from
 * GameConfigData. RefreshUI rebuilds one row per ltRankInfo entry, fills the player's own name,
 * score, rank and reward, and ends by updating the countdown. Release removes both handlers and
 * clears the rows.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiOperateLuckWheelRankDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("排行榜 ScrollView")]
        UIScrollView RankScrollView;
        [SerializeField, Header("排行榜 Table")]
        UITable RankTable;
        [SerializeField, Header("清算倒计时")]
        UILabel ClearScoreTime;
        [SerializeField, Header("我的排名label")]
        UILabel RankLevel;
        [SerializeField, Header("我的排名图片")]
        RenlabexUISprite RankLevelSprite;
        [SerializeField, Header("我的名字label")]
        UILabel RankName;
        [SerializeField, Header("我的积分值label")]
        UILabel RankScore;
        [SerializeField, Header("我的奖励")]
        UiCommonSmallItemPanel RankAward;
        [SerializeField, Header("关闭按钮")]
        GameObject CloseBtn;
        [SerializeField, Header("抽奖送积分label")]
        UILabel PlayAwardScore;
        [SerializeField, Header("最底下的说明label")]
        UILabel TipLine;

        UiOperateLuckWheelRankLogic mLogic;
        /// <summary>
        /// Spawned row panels, cleared and rebuilt on every refresh and cleared again in Release.
        /// </summary>
        List<UiOperateLuckWheelRankItemPanel> ltRankItem;

        public override void Release()
        {           
            ToolsForUI.ClearPanelList(ref ltRankItem, UiLogic);

            if (mLogic != null)
            {
                mLogic.EventUpdateCDTime -= SetCDTime;
                mLogic.EventRefrehUI -= RefreshUI;
            }
           
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            ToolsForUI.FastSetActive(TipLine, false);

            mLogic = UiLogic as UiOperateLuckWheelRankLogic;
            // Subscribed before RefreshUI, which also calls SetCDTime. The countdown label is
            // therefore filled on the first draw and on each later countdown event.
            mLogic.EventUpdateCDTime += SetCDTime;
            RefreshUI();

            if (RankScrollView != null)
            {
                RankScrollView.ResetPosition();
            }

            ToolsForUI.AddClickEvent(CloseBtn, ClickClose);
            mLogic.EventRefrehUI += RefreshUI;

            SetLabelText(PlayAwardScore, CTools.GetTextByStrID(90161174, RENLABEX.Data.GameConfigData.Get().luck_rank_score));
        }

        void RefreshUI()
        {
            if (RankTable != null)
            {
               
                ToolsForUI.ClearPanelList(ref ltRankItem, UiLogic);
                // One row per ltRankInfo entry. SetRankItem hands each row its index into that
                // list.
                ToolsForUI.AddPanelList(ref ltRankItem, UiLogic, mLogic.ltRankInfo.Count, 
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Operate_LuckWheelWindow/LuckWheelRankWindow_BigRankModel.prefab",
                    RankTable.transform, SetRankItem);  

                RankTable.Reposition();
            }
            if (RankScrollView != null)
            {
                // mLogic is UiLogic under its own type, so this is the same depth that
                // SetWindowDepth uses.
                RankScrollView.panel.depth = mLogic.WindowDepth + 1;
            }

            SetLabelText(RankName, mLogic.LogicOperate.moudlePlay.RoleInfo.RoleName);
            SetLabelText(RankScore, mLogic.MyRankScore.ToString());

            // Players in the ranking get a reward slot and a rank display; players outside it get
            // a fixed text and no reward.
            if(mLogic.bMyInRank)
            {
                if (RankAward != null)
                {
                    ToolsForUI.FastSetActive(RankAward.gameObject, true);
                    RankAward.UiLogic = UiLogic;
                    // The reward is filled only when MyInfo exists and its item id is in the
                    // table. Otherwise the slot is shown with its earlier content.
                    if (mLogic.MyInfo != null && AData<ItemBaseData>.Dict.ContainsKey(mLogic.MyInfo.itemid))
                    {
                        RankAward.SetData(AData<ItemBaseData>.Dict[mLogic.MyInfo.itemid], mLogic.MyInfo.itemnum);
                    }
                }

                // A single-rank bracket (min equal to max) at 1, 2 or 3 shows the matching medal
                // sprite; minlevel 2, for example, picks icon 91202310. Any other bracket shows
                // MyRankLevel as text.
                if (mLogic.MyInfo != null && mLogic.MyInfo.minlevel == mLogic.MyInfo.maxlevel)
                {
                    // The text is cleared so it does not show alongside the medal sprite.
                    SetLabelText(RankLevel, string.Empty);
                    ToolsForUI.FastSetActive(RankLevelSprite, true);
                    if (mLogic.MyInfo.minlevel == 1)
                    {
                        SetIcon(RankLevelSprite, 91202309);
                    }
                    else if (mLogic.MyInfo.minlevel == 2)
                    {
                        SetIcon(RankLevelSprite, 91202310);
                    }
                    else if (mLogic.MyInfo.minlevel == 3)
                    {                
                        SetIcon(RankLevelSprite, 91202311);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(RankLevelSprite, false);
                        SetLabelText(RankLevel, mLogic.MyRankLevel.ToString());
                    }
                }
                else
                {
                    ToolsForUI.FastSetActive(RankLevelSprite, false);
                    SetLabelText(RankLevel, mLogic.MyRankLevel.ToString());
                }
            }
            else
            {
                if (RankAward != null)
                {
                    ToolsForUI.FastSetActive(RankAward.gameObject, false);
                }
                ToolsForUI.FastSetActive(RankLevelSprite, false);
                // Text 90095071 replaces the rank number for players outside the ranking.
                SetLabelText(RankLevel, CTools.GetTextByStrID(90095071));
            }

            // Called at the end so every refresh also redraws the countdown.
            SetCDTime();            
        }

        void SetCDTime()
        {
            // A null or empty countdown string shows text 90161349. Otherwise text 90161188 is
            // shown, formatted with the countdown string.
            if (string.IsNullOrEmpty(mLogic.strCDTime))
            {
                SetLabelText(ClearScoreTime, CTools.GetTextByStrID(90161349));
            }
            else
            {
                SetLabelText(ClearScoreTime, CTools.GetTextByStrID(90161188, mLogic.strCDTime));
            }
        }

        void SetRankItem(UiOperateLuckWheelRankItemPanel _panel, int _index)
        {
            _panel.SetData(_index, mLogic);
        }

        void ClickClose(GameObject go)
        {
            mLogic.Close();
        }

        /// <summary>
        /// Keeps the rank scroll panel one above the window whenever the window depth changes.
        /// </summary>
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            if (RankScrollView != null)
            {
                RankScrollView.panel.depth = UiLogic.WindowDepth + 1;
            }
        }
    }
}
