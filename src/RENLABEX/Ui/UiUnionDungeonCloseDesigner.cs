/*
 * Builds the end-of-dungeon result screen from the dungeon data reached through
 * m_uiLogic.MoudlePlay.LogicDungeon: own rank, bonus, exploration percentage, personal reward rows
 * and union pickup rows, plus a ranking tab whose rows the list control requests through SetUpObj.
 * Init clears and rebuilds the reward rows, selects the reward tab and starts a repeating
 * countdown. TimeCallDown counts that down and closes the screen at zero. The reward and rank tab
 * handlers swap which root is active, and the rank tab also sets the ranking list's cell count.
 * Release stops the timer and removes the reward rows Init created.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;
using System;

namespace RENLABEX.Ui {

    public class UiUnionDungeonCloseDesigner : NGUIDesignerBase {

        [Header ( "奖励总挂点")]
        [SerializeField]
        public GameObject m_uiRewardRoot;

        [Header ( "排行总挂点")]
        [SerializeField]
        public GameObject m_uiRankRoot;

        [Header ( "探索度")]
        [SerializeField]
        public UILabel m_uiExplore;

        [Header ( "我的排名")]
        [SerializeField]
        public UILabel m_uiMySelfRank;

        [Header ( "我的加成")]
        [SerializeField]
        public UILabel m_uiMySelfAddition;

        [Header ( "我的奖励挂点")]
        [SerializeField]
        public UITable m_uiMySelfReward;

        [Header ( "工会拾取")]
        [SerializeField]
        public UITable m_uiAdventureUnion;

        [Header ( "没有奖励显示")]
        [SerializeField]
        public GameObject m_uiNoAdventureUnion;

        [Header ("工会拾取ScrollView")]
        [SerializeField]
        public UIScrollView m_uiAdventureUnionScrollView;

        [Header ( "排行榜挂点")]
        [SerializeField]
        public RENLABEXListControl m_uiRankingList;

        [Header ( "排行榜我自己的排行")]
        [SerializeField]
        public UiUnionDungeonCloseRankPanel m_uiRankingListMySelf;

        [Header ( "前往拍卖行")]
        [SerializeField]
        public GameObject GotoAuction;

        [Header ( "前往排行")]
        [SerializeField]
        public UIToggle GotoRank;

        [Header ( "前往奖励")]
        [SerializeField]
        public UIToggle GotoReward;

        [Header ( "离开")]
        [SerializeField]
        public GameObject GotoClose;

        [Header ( "离开倒计时")]
        [SerializeField]
        public UILabel m_uiTimeDownClose;

        //回调组件
        UiUnionDungeonCloseLogic m_uiLogic;
        /// <summary>
        /// Handle of the repeating countdown, non-null only while it runs. TimeCallDown,
        /// GotoCloseButton and Release each stop it and set it back to null, so the two close paths
        /// guarded by it fire only once between them.
        /// </summary>
        TimeCallBack.CNormalCallBackInfo aCNormalCallBackInfo;
        //当前奖励列表
        List<UiUnionDungeonRewardPanel> m_arrUnionDungeonRewardPanel = new List<UiUnionDungeonRewardPanel>();
        //临时物品列表
        List<UiCommonSmallItemPanel> m_arrCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
        //倒计时60秒
        float TimeDown = 60;

        public override void Init()
        {
            // The dungeon data is reached through the typed logic. This cast throws if the
            // screen's logic is not a UiUnionDungeonCloseLogic.
            m_uiLogic = (UiUnionDungeonCloseLogic)UiLogic;
            if (GotoRank != null)
            {
                UIEventListener.Get(GotoRank.gameObject).onClick = GotoRankButton;
            }
            if (GotoReward != null)
            {
                UIEventListener.Get(GotoReward.gameObject).onClick = GotoRewardButton;
            }
            if (GotoClose != null)
            {
                UIEventListener.Get(GotoClose.gameObject).onClick = GotoCloseButton;
            }
            if (GotoAuction != null)
            {
                UIEventListener.Get(GotoAuction.gameObject).onClick = GotoAuctionButton;
            }
            //我的排名数据显示
            if (m_uiMySelfRank != null) {
                // Without an own-rank entry the label shows 999 in place of a rank.
                if (m_uiLogic.MoudlePlay.LogicDungeon.m_DungeonRankMySelf != null)
                {
                    m_uiMySelfRank.text = m_uiLogic.MoudlePlay.LogicDungeon.m_DungeonRankMySelf.m_Rank.ToString();
                }
                else
                {
                    m_uiMySelfRank.text = "999";
                }
            }
            if (m_uiMySelfAddition != null) {
                // The ratio is scaled by 100 and rounded to a whole number, e.g. 0.25 * 100 = 25
                // shows "25%".
                m_uiMySelfAddition.text = (m_uiLogic.MoudlePlay.LogicDungeon.m_fRewardRatio * 100).ToString("0") + "%";
            }

            //我的奖励列表
            if (m_arrUnionDungeonRewardPanel != null)
            {
                //清空之前的数据
                for (int i = 0; i < m_arrUnionDungeonRewardPanel.Count; i++)
                {
                    // Rows from an earlier Init are removed first, so calling Init again does not
                    // stack duplicate rows.
                    UiLogic.RemovePanel(m_arrUnionDungeonRewardPanel[i].gameObject);
                }
                m_arrUnionDungeonRewardPanel.Clear();
            }
            else
            {
                m_arrUnionDungeonRewardPanel = new List<UiUnionDungeonRewardPanel>();
            }
            if (m_uiExplore != null)
            {
                // Exploration is Progress over the dungeon's score_totle as a rounded percent,
                // e.g. 45 / 60 * 100 = 75 shows "75%". Both are cast to float so the division
                // keeps its fraction.
                m_uiExplore.text = ((float)m_uiLogic.MoudlePlay.LogicDungeon.Progress / (float)m_uiLogic.MoudlePlay.LogicDungeon.DungeonInfo.aDungeonData.score_totle * 100).ToString("0") + "%";
            }
            if (m_uiMySelfReward != null) {
                if (m_uiLogic.MoudlePlay.LogicDungeon.m_arrDungeonEndMySelfAward != null) {
                    for (int i = 0; i < m_uiLogic.MoudlePlay.LogicDungeon.m_arrDungeonEndMySelfAward.Count; i++)
                    {
                        // One award prefab instance is made per personal award and parented under
                        // the table. Position and scale are reset so the table lays it out from a
                        // clean transform.
                        GameObject aGameObject = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_Over/DigongOverWindow_AwardModel.prefab", m_uiMySelfReward.transform);
                        if (aGameObject != null)
                        {
                            aGameObject.transform.localPosition = Vector3.zero;
                            aGameObject.transform.localScale = Vector3.one;
                            UiUnionDungeonRewardPanel aUiUnionDungeonRewardPanel = aGameObject.GetComponent<UiUnionDungeonRewardPanel>();
                            if (aUiUnionDungeonRewardPanel != null)
                            {
								// Init runs before SetData on each row. Only rows carrying the
								// panel component are tracked, so only those are removed later.
								aUiUnionDungeonRewardPanel.Init();
                                aUiUnionDungeonRewardPanel.SetData(m_uiLogic.MoudlePlay.LogicDungeon.m_arrDungeonEndMySelfAward[i]);
                                m_arrUnionDungeonRewardPanel.Add(aUiUnionDungeonRewardPanel);
                            }
                        }
                    }
                }
                // Reposition lays out the new rows, and it runs even when there are no awards.
                m_uiMySelfReward.Reposition();
            }
            //工会奖励列表
            if (m_arrCommonSmallItemPanel != null) {
                //清空之前的数据
                for (int i = 0; i < m_arrCommonSmallItemPanel.Count; i++)
                {
                    UiLogic.RemovePanel(m_arrCommonSmallItemPanel[i].gameObject);
                }
                m_arrCommonSmallItemPanel.Clear();
            }
            else
            {
                m_arrCommonSmallItemPanel = new List<UiCommonSmallItemPanel>();
            }
            if (m_uiAdventureUnion != null)
            {
                // The no-reward object is hidden only when at least one union award exists. The
                // check after this block shows it for a null or empty list.
                if (m_uiLogic.MoudlePlay.LogicDungeon.m_arrDungeonEndUnionAward != null && m_uiLogic.MoudlePlay.LogicDungeon.m_arrDungeonEndUnionAward.Count>0) {
                    for (int i = 0; i < m_uiLogic.MoudlePlay.LogicDungeon.m_arrDungeonEndUnionAward.Count; i++)
                    {
                        GameObject aGameObject = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAdventureUnion.transform);
                        if (aGameObject != null)
                        {
                            aGameObject.transform.localPosition = Vector3.zero;
                            aGameObject.transform.localScale = Vector3.one;
                            UiCommonSmallItemPanel aUiCommonSmallItemPanel = aGameObject.GetComponent<UiCommonSmallItemPanel>();
                            if (aUiCommonSmallItemPanel != null)
                            {
                                aUiCommonSmallItemPanel.Init();
                                // Each union row gets the item id and its amount.
                                aUiCommonSmallItemPanel.SetData(m_uiLogic.MoudlePlay.LogicDungeon.m_arrDungeonEndUnionAward[i].m_itemID, m_uiLogic.MoudlePlay.LogicDungeon.m_arrDungeonEndUnionAward[i].m_value);
                                m_arrCommonSmallItemPanel.Add(aUiCommonSmallItemPanel);
                            }
                        }
                    }
                    if (m_uiNoAdventureUnion != null)
                    {
                        m_uiNoAdventureUnion.SetActive(false);
                    }
                }
                m_uiAdventureUnion.Reposition();
                if (m_uiAdventureUnionScrollView != null) {
                    // After the table reflows, the scroll view is reset so it starts at the
                    // beginning of the new content.
                    m_uiAdventureUnionScrollView.ResetPosition();
                }

            }

			//没有奖励显示
            if(m_uiLogic.MoudlePlay.LogicDungeon.m_arrDungeonEndUnionAward == null || m_uiLogic.MoudlePlay.LogicDungeon.m_arrDungeonEndUnionAward.Count == 0) {
                if (m_uiNoAdventureUnion != null) {
                    m_uiNoAdventureUnion.SetActive(true);
                }
            }
            //排行榜
            if (m_uiRankingList != null) {
                // The ranking list asks SetUpObj for each cell it needs. Cells are requested only
                // after GotoRankButton sets the cell count.
                m_uiRankingList.EventSetupObj = SetUpObj;
            }
            // The screen opens on the reward tab. Passing null works because the handler ignores
            // its argument.
            GotoRewardButton(null);
            //倒计时
            if (m_uiTimeDownClose != null)
            {
                // The countdown restarts from 60 on every Init. Any running timer is stopped first
                // so two timers never decrement the same counter.
                TimeDown = 60;
                if (aCNormalCallBackInfo != null)
                {
                    aCNormalCallBackInfo.Stop();
                    aCNormalCallBackInfo = null;
                }
                // This is a repeating callback with interval 1, and each call subtracts 1, so from
                // 60 the screen closes on the 60th call. The timer starts only when the label
                // exists, which TimeCallDown relies on when it writes to it.
                aCNormalCallBackInfo = TimeCallBack.BeginForNormalCallBack(this, 1, TimeCallDown, TimeCallBack.E_Style.E_Style_Repeat);
            }
            base.Init();
        }
        //倒计时
        void TimeCallDown(object iTarget)
        {
            // Ticks arriving after the handle was cleared do nothing.
            if (aCNormalCallBackInfo != null)
            {
                TimeDown--;
                // The label is written before the zero check, so the last value shown is 0.
                m_uiTimeDownClose.text = CTools.GetTextByStrID(90099650,TimeDown.ToString());
                if (TimeDown <= 0)
                {
                    aCNormalCallBackInfo.Stop();
                    aCNormalCallBackInfo = null;
                    // The handle is cleared before closing, so neither a later tick nor the close
                    // button closes the screen again.
                    m_uiLogic.Close();
                }
            }
        }

        private GameObject SetUpObj(int nIndex)
        {
            GameObject aGameObject = null;
            // Cells queued by the list control are reused before a new prefab instance is loaded.
            if (m_uiRankingList != null && m_uiRankingList.CellQueue.Count > 0)
            {
                aGameObject = m_uiRankingList.CellQueue.Dequeue();
            }
            if (aGameObject == null)
            {
                aGameObject = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_Over/DigongOverWindow_RankModel.prefab", m_uiRankingList.transform);
            }
            if (aGameObject != null)
            {
                UiUnionDungeonCloseRankPanel aUiCommonSmallItemPanel = aGameObject.GetComponent<UiUnionDungeonCloseRankPanel>();
                // UiLogic is handed to the row before its Init. nIndex picks the entry of
                // m_arrUnionDungeonFoundInfo and ranges below the count set in GotoRankButton.
                aUiCommonSmallItemPanel.UiLogic = UiLogic;
                aUiCommonSmallItemPanel.Init();
                aUiCommonSmallItemPanel.SetData(m_uiLogic.MoudlePlay.LogicDungeon.m_arrUnionDungeonFoundInfo[nIndex]);
            }
            return aGameObject;
        }

        void GotoAuctionButton(GameObject go)
        {
            // Opens the UI_DragonVein screen with zero and empty arguments.
            m_uiLogic.MoudlePlay.OpenUiForType(E_UIForType.UI_DragonVein, 0, 0, string.Empty);
        }

        void GotoCloseButton(GameObject go) {
            // The button acts only while the countdown is active. Stopping the timer first keeps
            // TimeCallDown from closing the screen a second time.
            if(aCNormalCallBackInfo != null)
            {
                aCNormalCallBackInfo.Stop();
                aCNormalCallBackInfo = null;
                UiLogic.Close();

                m_uiLogic.MoudlePlay.SendTransmitToWorldMsg(32000026);
            }
        }

        void GotoRewardButton(GameObject go) {
            // Forcing the toggle on keeps the tab state right when this runs from Init rather than
            // from a click.
            GotoReward.Set(true);
            if(m_uiRewardRoot!=null)
            {
                m_uiRewardRoot.SetActive(true);
            }
            if(m_uiRankRoot!=null)
            {
                m_uiRankRoot.SetActive(false);
            }
        }

        void GotoRankButton(GameObject go){
            GotoRank.Set ( true );      //强制把自己设置为当前的Toggle 避免不产生点击事件的情况下 拿不到正确的索引
            if(m_uiRewardRoot!=null)
            {
                m_uiRewardRoot.SetActive(false);
            }
            if(m_uiRankRoot!=null)
            {
                m_uiRankRoot.SetActive(true);
            }
            // The rank list is sized only here, so rank rows are first built when the rank tab
            // opens. Without found info the list is not resized.
            if (m_uiLogic.MoudlePlay.LogicDungeon.m_arrUnionDungeonFoundInfo != null)
            {
                m_uiRankingList.RefreshCellCount(m_uiLogic.MoudlePlay.LogicDungeon.m_arrUnionDungeonFoundInfo.Count, true, true);
            }
            if (m_uiRankingListMySelf != null) {
                // When m_DungeonRankMySelf is null, the row falls back to the player's own name
                // and a 0% bonus.
                m_uiRankingListMySelf.SetData(m_uiLogic.MoudlePlay.LogicDungeon.m_DungeonRankMySelf);
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished ();
        }

        /// <summary>
        /// Removes the rows this screen created and stops the countdown timer.
        /// </summary>
        public override void Release()
        {
            // The timer is stopped before rows are removed, so a later tick cannot write to a
            // released screen.
            if (aCNormalCallBackInfo != null)
            {
                aCNormalCallBackInfo.Stop();
                aCNormalCallBackInfo = null;
            }
            // Rows built by SetUpObj are not in these lists and are not removed here.
            if (m_arrUnionDungeonRewardPanel != null)
            {
                //清空之前的数据
                for (int i = 0; i < m_arrUnionDungeonRewardPanel.Count; i++)
                {
                    UiLogic.RemovePanel(m_arrUnionDungeonRewardPanel[i].gameObject);
                }
                m_arrUnionDungeonRewardPanel.Clear();
            }
            if (m_arrCommonSmallItemPanel != null)
            {
                //清空之前的数据
                for (int i = 0; i < m_arrCommonSmallItemPanel.Count; i++)
                {
                    UiLogic.RemovePanel(m_arrCommonSmallItemPanel[i].gameObject);
                }
                m_arrCommonSmallItemPanel.Clear();
            }
            base.Release ();
        }
    }
}
