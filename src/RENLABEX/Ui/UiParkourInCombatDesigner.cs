/*
 * Shows the in-run parkour panel: a remaining-time label, a time slider and a row of reward boxes
 * placed along it. Init caches the logic and the personal reward table and sets the highlighted
 * box to -1. ShowFinished then places each box, sets its icon and starts a one-second repeating
 * timer. Each tick rewrites the time text, moves the slider and moves the shake effect to the box
 * whose time threshold the remaining time has reached. Release stops the timer and releases every
 * box's effect.
 */
namespace RENLABEX.Ui
{
    using System;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    /// <summary>
    /// 跑酷战斗内UI designer
    /// </summary>
    public class UiParkourInCombatDesigner : NGUIDesignerBase
    {
        #region o InspectorSet
        //o ======================= Inspector Set =======================
        [SerializeField]
        [Header("时间进度条")]
        UISlider m_uiParkourSlider = default;

        [SerializeField]
        [Header("持续时间")]
        UILabel m_uiLastingTime = default;

        [SerializeField]
        [Header("宝箱集合 金银铜")]
        BoxModel[] m_uiArrBox = default;

        /// <summary>
        /// Local x range of the slider inside the panel. InitUi spreads the boxes between minX and
        /// maxX.
        /// </summary>
        [SerializeField]
        [Header("进度条最左边的x坐标")]
        int minX = default;
        [SerializeField]
        [Header("进度条最右边的x坐标")]
        int maxX = default;
        #endregion

        UiParkourInCombatLogic m_uiLogic = default;
        /// <summary>
        /// Reward thresholds read once in Init. InitUi, UpdateTime and SetBoxEffect all index into
        /// this array, and its second-to-last time is used as the full length of the slider.
        /// </summary>
        ActivityRunData.ParkourPersonalReward[] arrPersonalReawrd = default;
        /// <summary>
        /// 当前宝箱index
        /// </summary>
        int m_CurBoxIndex = default;

        public override void Init()
        {
            m_uiLogic = UiLogic as UiParkourInCombatLogic;
            arrPersonalReawrd = m_uiLogic.ParkourInfo.CurRunData.personal_reward;
            // -1 means no box is highlighted yet, so the first SetBoxEffect call has no previous
            // effect to turn off.
            m_CurBoxIndex = -1;
            base.Init();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);

            for (int i = 0; i < m_uiArrBox.Length; i++)
            {
                m_uiArrBox[i].Release();
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            if (m_uiLogic != null)
            {
                InitUi();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        void InitUi()
        {
            if (arrPersonalReawrd == null || arrPersonalReawrd.Length <= 0)
            {
                return;
            }
            float length = maxX - minX;
            int maxTime = arrPersonalReawrd[arrPersonalReawrd.Length - 2].time;
            for (int i = 0; i < arrPersonalReawrd.Length; i++)
            {
                float x = 0;
                // The first box is pinned to the right end and the last box to the left end. A
                // middle box i is placed by the previous entry's time: with minX 0, maxX 400,
                // maxTime 300 and entry i-1 at 150, x = 0 + (300-150)/300*400 = 200.
                if (i == 0)
                {
                    x = maxX;
                }
                else if (i == arrPersonalReawrd.Length - 1)
                {
                    x = minX;
                }
                else
                {
                    x = minX + (maxTime - arrPersonalReawrd[i - 1].time) / (float)maxTime * length;
                }

                // Only x changes here; y and z keep the values set in the prefab.
                m_uiArrBox[i].m_uiRootObj.transform.localPosition = new Vector3(x, m_uiArrBox[i].m_uiRootObj.transform.localPosition.y, m_uiArrBox[i].m_uiRootObj.transform.localPosition.z);
                SetIcon(m_uiArrBox[i].m_uiBoxIcon, arrPersonalReawrd[i].boxId);
            }

            // Called once before the timer starts, so the label and slider are right at once
            // rather than one second later.
            UpdateTime(null);
            TimeCallBack.BeginForNormalCallBack(this, 1, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
        }

        void UpdateTime(object obj)
        {
            if (m_uiLastingTime != null)
            {
                // At 60000 or below, the NGUI colour tag [ff0000] is put in front so the text
                // shows in red. Above that value the text has no prefix.
                m_uiLastingTime.text = (m_uiLogic.ParkourInfo.LastingTime > 60000 ? string.Empty : "[ff0000]") + CTools.Get00_00TimeFormat(m_uiLogic.ParkourInfo.LastingTime * 1000);
            }

            int maxTime = arrPersonalReawrd[arrPersonalReawrd.Length - 2].time;

            if (arrPersonalReawrd.Length > 0 && m_uiParkourSlider != null)
            {
                // Fills the slider as time runs down. With maxTime 300 and LastingTime 60, the
                // value is (300-60)/300 = 0.8.
                m_uiParkourSlider.value = (maxTime - m_uiLogic.ParkourInfo.LastingTime) / (float)maxTime;
            }
            SetBoxEffect(m_uiLogic.ParkourInfo.LastingTime);
        }

        /// <summary>
        /// 设置即将完成的宝箱光圈
        /// </summary>
        void SetBoxEffect(int lastingTime)
        {
            // Picks the first entry whose time is at least lastingTime. For example, times 100,
            // 200 and 300 with 150 remaining give index 1. When no entry qualifies, the index
            // stays 0.
            int newIndex = 0;
            for (int i = 0; i < arrPersonalReawrd.Length; i++)
            {
                if (lastingTime <= arrPersonalReawrd[i].time)
                {
                    newIndex = i;
                    break;
                }
            }

            // The effect is only switched when the index changes, so a tick does nothing here
            // while the remaining time stays in one box's band.
            if (m_CurBoxIndex != newIndex)
            {
                if (m_CurBoxIndex != -1)
                {
                    m_uiArrBox[m_CurBoxIndex].m_effectShake.SetActive(false);
                }

                m_CurBoxIndex = newIndex;
                m_uiArrBox[m_CurBoxIndex].m_effectShake.SetActive(true);
            }
        }

        /// <summary>
        /// One reward box in the row, serialized so that its root, icon and shake effect can be set
        /// for each element in the Inspector.
        /// </summary>
        [Serializable]
        public class BoxModel
        {
            [SerializeField]
            [Header("根节点")]
            public GameObject m_uiRootObj = default;
            [SerializeField]
            [Header("宝箱Icon")]
            public UISprite m_uiBoxIcon = default;
            [SerializeField]
            [Header("宝箱晃动特效")]
            public UiEffectLoadPanel m_effectShake = default;

            public void Release()
            {
                if (m_effectShake != null)
                {
                    m_effectShake.Release();
                }
            }
        }
    }
}
