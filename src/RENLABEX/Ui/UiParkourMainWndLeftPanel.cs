/*
 * Left-side panel of the main window during a parkour run, showing laps done and time spent. Init
 * subscribes SetUI to the parkour info update event, and Show draws once from the current info.
 * Each update stores the info, rewrites the lap text, and starts a single repeating one-second
 * timer the first time the run has started. Release stops the timer, clears the flag, hides the
 * panel and unsubscribes.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    public class UiParkourMainWndLeftPanel : UiMainWndLeftSubPanel
    {
        #region o InspectorSet
        //o ======================= Inspector Set =======================
        [SerializeField]
        [Header("已完成圈数")]
        UILabel m_uiFinishCircleLabel = default;
        [SerializeField]
        [Header("已消耗时间")]
        UILabel m_uiConsumeTimeLabel = default;
        #endregion

        CParkourInfo parkourInfo = default;
        bool bStartTimeCount = default;

        public override void Init()
        {
            base.Init();

            // Removing the handler before adding it keeps a repeated Init from registering SetUI
            // twice.
            m_logic.MoudlePlay.LogicParkour.EventParkourInfoUpdate -= SetUI;
            m_logic.MoudlePlay.LogicParkour.EventParkourInfoUpdate += SetUI;
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            bStartTimeCount = false;
            Hide();
            m_logic.MoudlePlay.LogicParkour.EventParkourInfoUpdate -= SetUI;
            base.Release();
        }

        public override void Show()
        {
            base.Show();

            SetUI(m_logic.MoudlePlay.LogicParkour.ParkourInfo);
        }

        void SetUI(CParkourInfo info)
        {
            if (info == null)
            {
                return;
            }
            // Stored so that the timer's UpdateTime reads the latest info. UpdateTime depends on
            // SetUI having run first.
            parkourInfo = info;

            if (m_uiFinishCircleLabel != null)
            {
                // Shows laps as current/total, for example 2/5.
                m_uiFinishCircleLabel.text = parkourInfo.CurCircleNum + "/" + parkourInfo.CurRunData.circle;
            }

            UpdateTime(null);
            // The flag keeps later updates from starting a second one-second timer. Release resets
            // it.
            if (!bStartTimeCount && info.BStartParkour)
            {
                bStartTimeCount = true;
                TimeCallBack.BeginForNormalCallBack(this, 1, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        void UpdateTime(object obj)
        {
            if(m_uiConsumeTimeLabel != null)
            {
                if (parkourInfo.BStartParkour)
                {
                    // LastingTime is split into whole minutes and leftover seconds, so 125 gives 2
                    // and 5. Before the run starts, both values are 0.
                    m_uiConsumeTimeLabel.text = CTools.GetTextByStrID(90178799, parkourInfo.LastingTime / 60, parkourInfo.LastingTime % 60);
                }
                else
                {
                    m_uiConsumeTimeLabel.text = CTools.GetTextByStrID(90178799, 0, 0);
                }  
            }
        }
    }
}
