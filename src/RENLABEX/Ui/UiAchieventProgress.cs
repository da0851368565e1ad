/*
 * Shows one achievement's progress: a "progress/max" label, a progress bar filled to progress
 * divided by max, a completion marker and the completion date. SetUp reads a CAchievementBase and
 * fills each assigned widget; any widget left unassigned is skipped. The detail label is built by
 * GetTextStr from the achievement's sub-entries, colored by whether each one is finished.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using System.Text;
using LiteExtra;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 正在完成的成就框
    /// </summary>
	public class UiAchieventProgress : UiItemCommonPanelBase
	{
		[SerializeField, Tooltip("进度条显示文字")]
		private UILabel m_uiProgressLabel = null;

		[SerializeField, Tooltip("进度条")]
		private UIProgressBar m_uiprogressSlider = null;

		[SerializeField, Tooltip("成就介绍")]
		private UILabel m_uiAchDetails = null;

		[SerializeField, Tooltip("完成的OBJ")]
		private GameObject m_uiObjFinish = null;

		[SerializeField, Tooltip("完成的时间")]
		private UILabel m_uiFinishTime = null;

		private bool m_bSetPlayTween = false;
		/// <summary>
		/// 设置数据
		/// </summary>
		/// <param name="_model"></param>
		public void SetUp (CAchievementBase _model)
		{
			if (m_uiProgressLabel != null) {
					m_uiProgressLabel.text = _model.nProgress + "/" + _model.nMaxProgress;
			}
			if (m_uiprogressSlider != null) {
					// Both counts are cast to float before dividing, so 3 of 4 gives 0.75 rather
					// than the integer result 0.
					m_uiprogressSlider.value = (float)_model.nProgress / (float)_model.nMaxProgress;
			}
			if (m_uiAchDetails != null) {
				m_uiAchDetails.text = GetTextStr(_model);
			}
			if (m_uiObjFinish != null) {
				m_uiObjFinish.SetActive (_model.bFinish);
			}
            // The date label is only written for finished achievements, so an unfinished one keeps
            // whatever text the label already had.
            if (m_uiFinishTime != null && _model.bFinish)
            {
                m_uiFinishTime.text = ToGameTime(_model.nFinishTime);
            }
		}

		/// <summary>
		/// 时间转化
		/// </summary>
		/// <param name="time"></param>
		/// <returns></returns>
		public string ToGameTime(long time) {
			// The DateTime built here has unspecified kind, which ToLocalTime treats as UTC, so
			// the seconds are read as a Unix timestamp and shown as a local calendar date.
			DateTime dateStart = new DateTime(1970, 1, 1);
			dateStart = dateStart.AddSeconds(time);
			dateStart = dateStart.ToLocalTime();
			return dateStart.ToString("yyyy-MM-dd");
		}

		/// <summary>
		/// 拼接字符
		/// </summary>
		/// <param name="_model"></param>
		/// <returns></returns>
		public string GetTextStr(CAchievementBase _model)
		{
			StringBuilder sb = new StringBuilder();
			// Output is empty unless there are at least two entries. Each name is wrapped in an
			// NGUI color tag, white when unfinished and a second color when finished, and closed
			// by "[-]". Entries pair up two per line: even indices are followed by three spaces
			// and odd ones by a newline, so three entries give "A   B\nC   ".
			if (_model.AnalysisLt !=null && _model.AnalysisLt.Count >1){
				for (int i =0; i < _model.AnalysisLt.Count;i ++) {
					if (!_model.AnalysisLt[i].bFinish)
						sb.Append ("[ffffff]");
					else
						sb.Append ("[ffcd7f]");
					sb.Append (_model.AnalysisLt[i].strName);
					sb.Append ("[-]");
					if (i %2 ==1 ){
						sb.Append ("\n");
					}
					else {
						sb.Append ("   ");
					}
					
				}
			}
			return sb.ToString ();
		}

	}
}
