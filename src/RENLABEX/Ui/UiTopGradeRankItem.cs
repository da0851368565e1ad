/*
 * Shows one ranking row, with rank number, honor icon, name and formatted time, and reports clicks
 * through OnClickEvent with the stored entry. Release clears both the entry and every handler, so
 * a row taken back from a pool starts with no subscribers and ignores clicks until SetItem runs
 * again.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTopGradeRankItem : UiItemCommonPanelBase
    {
        #region BomberUiDesignerObjEditor
        [SerializeField]
		[Tooltip("排位号")]
		private UILabel noLabel;
		[SerializeField]
		[Tooltip("头衔图标")]
		private UISprite roleHeadIcon;
		[SerializeField]
		[Tooltip("名称文本框")]
		private UILabel nameLabel;
		[SerializeField]
		[Tooltip("时间文本框")]
		private UILabel timeLabel;
		[SerializeField]
		[Tooltip("滚动拖动")]
		private UIDragScrollView dragScrollView;
        #endregion

        /// <summary>
        /// Public delegate field rather than an event, so Release can null it; callers that add
        /// handlers to reused rows must remove the old ones first or reset through Release.
        /// </summary>
        public Action<TopGradeRankInfo> OnClickEvent;

        private TopGradeRankInfo info;

        public void SetItem(TopGradeRankInfo info)
        {
            this.info = info;
            if (noLabel != null)
            {
                noLabel.text = info.rankNo.ToString();
            }
            // The honor icon uses the entry's honorLevel and honor values.
            SetHonorIconByID(roleHeadIcon, info.honorLevel, info.honor);
            if (nameLabel != null)
            {
                nameLabel.text = info.name;
            }
            if (timeLabel != null)
            {
                // time is in seconds; times 10,000,000 gives TimeSpan ticks, e.g. 90061 becomes 1
                // day 1 h 1 min, formatted as "01" hours and "01" minutes.
                TimeSpan span = new TimeSpan(info.time * 10000000L);
                string days;
                string hours;
                string minutes;
                ParseTimeSpanStr(span, out days, out hours, out minutes);
                timeLabel.text = CTools.GetTextByStrID(90098143, days, hours, minutes);
            }
        }

        public override void Release()
        {
            info = null;
            OnClickEvent = null;

            base.Release();
        }

        #region BomberUiMethodEditor
        [BomberUiMethodEditor]
		private void OnClickItem()
		{
		    // Both checks make a click before SetItem or after Release a no-op.
		    if (info != null && OnClickEvent != null)
		    {
		        OnClickEvent(info);
		    }
		}
        #endregion

        /// <summary>
        /// A row without a UIDragScrollView reference just ignores the call.
        /// </summary>
        public void SetDragScrollView(UIScrollView scrollView)
        {
            if (dragScrollView != null)
            {
                dragScrollView.scrollView = scrollView;
            }
        }

        /// <summary>
        /// Returns three pieces, each empty until a larger or equal unit is non-zero; seconds are
        /// dropped, so spans under a minute format as all-empty text.
        /// </summary>
        private void ParseTimeSpanStr(TimeSpan span, out string days, out string hours, out string minutes)
        {
            days = string.Empty;
            hours = string.Empty;
            minutes = string.Empty;
            if (span.Days > 0)
            {
                days = CTools.GetTextByStrID(90090409, span.Days);
            }
            if (span.Hours > 0 || span.Days > 0)
            {
                hours = CTools.GetTextByStrID(90090410, span.Days > 0 ? span.Hours.ToString().PadLeft(2, '0') : span.Hours.ToString());
            }
            if (span.Minutes > 0 || span.Hours > 0 || span.Days > 0)
            {
                minutes = CTools.GetTextByStrID(90090411, span.Days > 0 || span.Hours > 0 ? span.Minutes.ToString().PadLeft(2, '0') : span.Minutes.ToString());
            }
        }
    }
}
