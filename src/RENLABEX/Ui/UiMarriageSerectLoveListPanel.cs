/*
 * Shows the player's secret-love list as a progress label (entries over the configured maximum)
 * and a table of item panels: one per entry, plus one empty slot while the list is below the
 * maximum. A position tween slides the panel out and back. When each direction finishes, its
 * callback swaps which button is visible and asks MarriageLogic for the list again. Favor changes
 * and list-refresh events from MarriageLogic rebuild the table from ltSerectMyFavor. Init
 * subscribes to both events and starts the slide-out at once, and Release unsubscribes and resets
 * the tween.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiMarriageSerectLoveListPanel : NGUIDesignerBase
    {

        #region [unity上自定义的内容]
        [SerializeField, Header("数量进度")]
        UILabel TypeProgressLabel;

        [SerializeField, Header("魅力值")]
        UILabel CharmValueLabel;

        [SerializeField, Header("滚动")]
        UIScrollView ItemScrollView;

        [SerializeField, Header("列表tabel")]
        UITable ItemTable;

        [SerializeField, Header("展开按钮")]
        GameObject SpreadBtn;

        [SerializeField, Header("收缩按钮")]
        GameObject ShirkBtn;

        [SerializeField, Header("位置变化组件")]
        TweenPosition mPosTweener;
        #endregion

        #region [属性字段]

        /// <summary>
        /// Set in Init by casting UiLogic. Every handler reads MarriageLogic through it, so no
        /// event may arrive before Init has run.
        /// </summary>
        private UiMarriageSecretLoveLogic mLogic;
        private List<UiMarriageLoveItemPanel> ltItem;
        /// <summary>
        /// The one finished-callback currently attached to mPosTweener. Each click removes the old
        /// one before adding a new one, so only SpreadEnd or ShirkEnd fires when the tween ends,
        /// never both.
        /// </summary>
        private EventDelegate m_aEventDel;
        #endregion

        #region [UI面板方法]

        public override void Release()
        {
            // Unsubscribes before the item panels are cleared, so a favor change during teardown
            // cannot rebuild panels that are being released.
            mLogic.MarriageLogic.EventOnFavorPlayer -= OnChangeFavorPlayer;

            ToolsForUI.ClearPanelList(ref ltItem, base.UiLogic);

            if (mPosTweener != null)
            {
                mPosTweener.RemoveOnFinished(m_aEventDel);
                // Puts the tween back at its start so the next Init opens from the same position.
                mPosTweener.ResetToBeginning();
            }

            if (m_aEventDel != null)
            {
                m_aEventDel.Clear();
                m_aEventDel = null;
            }

            mLogic.MarriageLogic.EventRefreshMySercetLoveList-=this.ShowList;
            base.Release();
        }

        public override void Init()
        {
            base.Init();
            mLogic = base.UiLogic as UiMarriageSecretLoveLogic;

            if (TypeProgressLabel != null)
            {
                // The count and maximum are joined into one argument. For example, 3 entries with
                // a maximum of 5 pass "3/5" to the text lookup.
                TypeProgressLabel.text = CTools.GetTextByStrID(90161756, 
                    mLogic.MarriageLogic.ltSerectMyFavor.Count + "/" + RENLABEX.Data.MarryConfigData.Get().max_unrequited_love);
            }

            if (CharmValueLabel != null)
            {
                // Nothing else in this class writes the charm label, so it stays empty.
                CharmValueLabel.text = string.Empty;
            }

            ShowList();
            // Both buttons stay hidden while the opening slide plays, and SpreadEnd shows ShirkBtn
            // once it finishes.
            ToolsForUI.FastSetActive(SpreadBtn, false);
            ToolsForUI.FastSetActive(ShirkBtn, false);

            ToolsForUI.AddClickEvent(SpreadBtn, this.ClickSpreadBtn);
            ToolsForUI.AddClickEvent(ShirkBtn, this.ClickShirkBtn);
            mLogic.MarriageLogic.EventOnFavorPlayer += OnChangeFavorPlayer;

            if (mPosTweener != null)
            {
                if (m_aEventDel != null)
                {
                    // Drops a callback left from an earlier use of this panel so it cannot fire on
                    // the next tween.
                    mPosTweener.RemoveOnFinished(m_aEventDel);
                }

                mPosTweener.ResetToBeginning();
            }


            // The panel opens itself on show. ClickSpreadBtn ignores its argument, so passing null
            // is fine.
            ClickSpreadBtn(null);
            // The reply to the request made in SpreadEnd comes back through this event and redraws
            // the list with ShowList.
            mLogic.MarriageLogic.EventRefreshMySercetLoveList+=this.ShowList;

        }

        void ShowList()
        {
            if (ItemTable != null)
            {
                // Adds one empty slot only below the maximum. For example, 2 entries with a
                // maximum of 5 give 3 rows, the last one empty, while 5 of 5 give 5 rows.
                int TotalCount = mLogic.MarriageLogic.ltSerectMyFavor.Count;
                if (TotalCount < RENLABEX.Data.MarryConfigData.Get().max_unrequited_love)
                {
                    TotalCount += 1;
                }

                // AddPanelList sizes ltItem to TotalCount panels built from the prefab under the
                // table and calls SetupItem for each index. Reposition then lays them out.
                ToolsForUI.AddPanelList(ref ltItem, base.UiLogic, TotalCount,
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/SingleMainWindow_listModel.prefab", ItemTable.transform, SetupItem);
                ItemTable.Reposition();
            }
        }

        /// <summary>
        /// Both parameters are ignored, and the whole list is rebuilt from the current
        /// ltSerectMyFavor.
        /// </summary>
        void OnChangeFavorPlayer(int _roleid,bool _state)
        {
            if (ItemTable != null)
            {
                int TotalCount = mLogic.MarriageLogic.ltSerectMyFavor.Count;
                if (TypeProgressLabel != null)
                {
                    TypeProgressLabel.text = CTools.GetTextByStrID(90161756, TotalCount
                        + "/" + RENLABEX.Data.MarryConfigData.Get().max_unrequited_love);
                }
                

                if (TotalCount < RENLABEX.Data.MarryConfigData.Get().max_unrequited_love)
                {
                    TotalCount += 1;
                }

                ToolsForUI.AddPanelList(ref ltItem, base.UiLogic, TotalCount,
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/SingleMainWindow_listModel.prefab", ItemTable.transform, SetupItem);
                ItemTable.Reposition();

                if (ItemScrollView != null)
                {
                    // The row count may have changed, so the scroll position is reset to keep the
                    // view within the content.
                    ItemScrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Indices below the entry count get that entry. Any higher index is the extra empty slot
        /// from ShowList and gets 0 instead of an entry.
        /// </summary>
        void SetupItem(UiMarriageLoveItemPanel _panel, int _index)
        {
            if (_panel != null)
            {
                _panel.UiLogic = base.UiLogic;

                if (_index < mLogic.MarriageLogic.ltSerectMyFavor.Count)
                {
                    _panel.SetData(mLogic.MarriageLogic.ltSerectMyFavor[_index], LoveItemShowType.eSecrectLove);
                }
                else
                {
                    _panel.SetData(0,LoveItemShowType.eSecrectLove);
                }
            }
        }

        /// <summary>
        /// Runs when the forward tween finishes.
        /// </summary>
        void SpreadEnd()
        {
            ToolsForUI.FastSetActive(SpreadBtn,false);
            ToolsForUI.FastSetActive(ShirkBtn, true);
            if (ItemTable != null)
            {
                ItemTable.Reposition();
            }
            // Requests the list again. The reply triggers EventRefreshMySercetLoveList, which
            // calls ShowList.
            mLogic.MarriageLogic.AskForMySecretLoveList();
        }

        void ClickSpreadBtn(GameObject go)
        {
            // Without a tweener the click does nothing, and the buttons keep their current
            // visibility.
            if (mPosTweener != null)
            {
                if (m_aEventDel != null)
                {
                    mPosTweener.RemoveOnFinished(m_aEventDel);
                }

                m_aEventDel = new EventDelegate(SpreadEnd);
                mPosTweener.AddOnFinished(m_aEventDel);
                mPosTweener.PlayForward();
                // Hides the button for the length of the slide so it cannot be pressed again
                // mid-animation.
                ToolsForUI.FastSetActive(SpreadBtn, false);
            }
        }

        /// <summary>
        /// Runs when the reverse tween finishes, with the same list request as SpreadEnd.
        /// </summary>
        void ShirkEnd()
        {
            ToolsForUI.FastSetActive(SpreadBtn, true);
            ToolsForUI.FastSetActive(ShirkBtn, false);
            mLogic.MarriageLogic.AskForMySecretLoveList();
        }

        void ClickShirkBtn(GameObject go)
        {
            if (mPosTweener != null)
            {
                if (m_aEventDel != null)
                {
                    mPosTweener.RemoveOnFinished(m_aEventDel);
                }
                m_aEventDel = new EventDelegate(ShirkEnd);
                mPosTweener.AddOnFinished(m_aEventDel);
                // Plays back toward the start position, the opposite of ClickSpreadBtn.
                mPosTweener.PlayReverse();
                ToolsForUI.FastSetActive(ShirkBtn, false);
            }
        }
        #endregion
    }
}
