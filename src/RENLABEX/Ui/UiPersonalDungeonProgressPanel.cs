/*
 * Shows the personal dungeon's progress goals: remaining deaths, a progress bar and a list of
 * target tasks with finished or unfinished markers. The panel redraws from the info passed with
 * each EventDungeonInfoUpdate, and on Show from the logic's current PersonalDungeonInfo. Each
 * target uses three parallel arrays that share the same index.
 */
using UnityEngine;
using RENLABEX.Game;

 namespace RENLABEX.Ui
{
    /// <summary>
    /// 地宫推进度目标界面
    /// </summary>
    public class UiPersonalDungeonProgressPanel : UiMainWndLeftSubPanel
    {
        #region UI Content
        [SerializeField]
        [Header("剩余死亡次数")]
        private UILabel m_uiRemainDieCount;

        [SerializeField]
        [Header("当前进度")]
        private UIProgressBar m_uiProgress;

        [SerializeField]
        [Header("目标任务数组")]
        private UILabel[] m_uiArrTargetLabels;

        [SerializeField]
        [Header("目标任务完成数组")]
        private GameObject[] m_uiArrTargetFinishObj;

        [SerializeField]
        [Header("目标任务未完成数组")]
        private GameObject[] m_uiArrTargetIngObj;

        #endregion

        /// <summary>
        /// Holds the last info passed to SetUI, including null.
        /// </summary>
        private CPersonalDungeonInfo personalDungeonInfo;

        #region System API
        public override void Init()
        {
            base.Init();

            m_logic.MoudlePlay.LogicPersonalDungeon.EventDungeonInfoUpdate -= SetUI;
            m_logic.MoudlePlay.LogicPersonalDungeon.EventDungeonInfoUpdate += SetUI;
        }

        /// <summary>
        /// Hides the panel before detaching the update handler.
        /// </summary>
        public override void Release()
        {
            Hide();
            m_logic.MoudlePlay.LogicPersonalDungeon.EventDungeonInfoUpdate -= SetUI;

            base.Release();
        }
        #endregion
        #region PrivateFunction
        public override void Show()
        {
            base.Show();

            SetUI(m_logic.MoudlePlay.LogicPersonalDungeon.PersonalDungeonInfo);
        }

        /// <summary>
        /// 根据数值刷新UI
        /// </summary>
        /// <param name="info"></param>
        private void SetUI(CPersonalDungeonInfo info)
        {
            personalDungeonInfo = info;
            if (null == personalDungeonInfo)
                return;

            if (null != m_uiRemainDieCount)
            {

                // Both numbers are offset by one from GetDeathTime. For example, a GetDeathTime of
                // 4 and a DeadNum of 1 give "2/3".
                m_uiRemainDieCount.text = CTools.GetTextByStrID(90175299,(m_logic.MoudlePlay.LogicPersonalDungeon.GetDeathTime() - personalDungeonInfo.DeadNum- 1)
                    + "/" + (m_logic.MoudlePlay.LogicPersonalDungeon.GetDeathTime()-1));
            }

            if (null != m_uiProgress)
            {
                // The bar is set to 1 and then immediately to the real fraction, which is the
                // value it keeps.
                m_uiProgress.value = 1f;
                m_uiProgress.value = personalDungeonInfo.ProgressNum;
            }

            if (null != m_uiArrTargetLabels)
            {
                // All slots are hidden first so that slots beyond the current target count stay
                // hidden. The finish and in-progress arrays must be at least as long as the label
                // array.
                for (int i = 0; i < m_uiArrTargetLabels.Length; i++)
                {
                    m_uiArrTargetLabels[i].FastSetActive(false);
                    m_uiArrTargetFinishObj[i].FastSetActive(false);
                    m_uiArrTargetIngObj[i].FastSetActive(false);
                }

                // The three arrays must hold at least TargetInfo.Count entries.
                for (int j = 0; j < personalDungeonInfo.TargetInfo.Count; j++)
                {
                    m_uiArrTargetLabels[j].FastSetActive(true);
                    m_uiArrTargetLabels[j].text = personalDungeonInfo.TargetInfo[j].GetTargetTaskDes();

                    // A target counts as finished once its progress reaches para2. For example, a
                    // para2 of 5 with a progress of 5 is finished, while a progress of 4 is not.
                    if (personalDungeonInfo.TargetInfo[j].TargetData.para2 <= personalDungeonInfo.TargetInfo[j].ProgressNum)
                    {
                        m_uiArrTargetFinishObj[j].FastSetActive(true);
                        m_uiArrTargetIngObj[j].FastSetActive(false);
                        // The NGUI colour tag is prepended to text just rebuilt from
                        // GetTargetTaskDes, so tags do not pile up across refreshes.
                        m_uiArrTargetLabels[j].text = "[1FF634FF]" + m_uiArrTargetLabels[j].text;
                    }
                    else
                    {
                        m_uiArrTargetFinishObj[j].FastSetActive(false);
                        m_uiArrTargetIngObj[j].FastSetActive(true);
                        m_uiArrTargetLabels[j].text = "[FFAC45FF]" + m_uiArrTargetLabels[j].text;
                    }
                }
            }
        }
        #endregion
    }
}
