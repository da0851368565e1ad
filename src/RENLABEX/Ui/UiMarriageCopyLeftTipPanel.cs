/*
 * Shows kill progress for the marriage instance in a side panel, as a count label and a slider,
 * and opens the reward preview when the chest is clicked. Show subscribes SetKillCount to the
 * social logic's kill-count event and Release unsubscribes it, so the display refreshes while the
 * panel is shown.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 婚恋副本左侧提示面板
    /// </summary>
    [BomberUiPanelEditor]
    public class UiMarriageCopyLeftTipPanel : UiMainWndLeftSubPanel
    {
        [SerializeField, Tooltip("宝箱")]
        public GameObject m_objShowReward;

        [SerializeField, Tooltip("怪物数目")]
        public UILabel m_labCount;

        [SerializeField, Tooltip("进度条")]
        public UISlider m_Slider;

        /// <summary>
        /// Read from the social logic on every access; each use checks it for null.
        /// </summary>
        CLogicSocial.UiMarriageLeftInfo Leftinfo
        {
            get
            {
                return m_logic.MoudlePlay.SocialLogic.MarriageLeftInfo;
            }
        }

        public override void Show()
        {
            m_logic.MoudlePlay.SocialLogic.EventRefreshKillCount += SetKillCount;

            ToolsForUI.AddClickEvent(m_objShowReward, OnClickReward);
            // 设置怪物个数
            SetKillCount(0);
            base.Show();
        }

        public override void Release()
        {
            m_logic.MoudlePlay.SocialLogic.EventRefreshKillCount -= SetKillCount;

            base.Release();
        }

        /// <summary>
        /// Counts come from Leftinfo rather than the argument. With 3 killed of 10 needed, the
        /// label reads 3/10 and the float division sets the slider to 0.3, where integer division
        /// would give 0.
        /// </summary>
        void SetKillCount(int count)
        {
            if (Leftinfo != null)
            {
                if (m_labCount != null)
                {
                    m_labCount.text = Leftinfo.KillMosterCount + "/" + Leftinfo.KillMonsterNeed;
                }

                if (m_Slider != null)
                {
                    m_Slider.value = (float)Leftinfo.KillMosterCount / (float)Leftinfo.KillMonsterNeed;
                }
            }
            else
            {
                // Without instance info, the label shows 0 and the slider is emptied.
                if (m_labCount != null)
                {
                    m_labCount.text = 0.ToString();
                }

                if (m_Slider != null)
                {
                    m_Slider.value = 0;
                }
            }
        }

        void OnClickReward(GameObject go)
        {
            if (Leftinfo != null)
            {
                Leftinfo.OnClickGoodShow();
            }
        }
    }
}
