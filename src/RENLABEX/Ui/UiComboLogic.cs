/*
 * Tracks the player's hit combo for the combo window. Open subscribes OnHit to the self entity's
 * hit event and reads the timeout and cap from GameConfigData. OnHit adds hits and raises
 * EventCombo or EventComboEnd, and Update ends the combo once no hit has come within the timeout.
 * OnHit and Update share the combo count and the timer, and OnHit resets the timer on each hit.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using RENLABEX.Net;
    using message;
    using UnityEngine;

    /// <summary>
    /// 连击
    /// </summary>
    public class UiComboLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 界面资源
        /// </summary>
        private const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_multiHitWindow/ui_multiHitWindow.prefab";

        /// <summary>
        /// 逻辑
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// 连击数
        /// </summary>
        private int m_nCombo;

        /// <summary>
        /// 计时
        /// </summary>
        private float m_fTickCount;

        /// <summary>
        /// 连击结束最小时间
        /// </summary>
        private float m_fComboMinTime = 1f;

        /// <summary>
        /// 连击上限
        /// </summary>
        private int m_nComboMax = 999;

        /// <summary>
        /// 连击上限
        /// </summary>
        public int ComboMax
        {
            get
            {
                return m_nComboMax;
            }
        }

        /// <summary>
        /// 连击数
        /// </summary>
        public int Combo
        {
            get
            {
                return m_nCombo;
            }
        }

        /// <summary>
        /// Raised with the running count only while it is above 1 and below the cap.
        /// </summary>
        public DelegateCombo EventCombo;

        /// <summary>
        /// The flag is true when the cap was reached in OnHit and false when Update ends the combo
        /// by timeout.
        /// </summary>
        public DelegateComboEnd EventComboEnd;

        /// <summary>
        /// 连击
        /// </summary>
        /// <param name="aMoudlePlay">逻辑</param>
        public UiComboLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // Closing first removes the OnHit subscription, so reopening does not add a second
            // handler.
            if (IsShowing == true)
            {
                Close();
            }

            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null && m_aMoudlePlay.World.Self != null)
            {
                m_aMoudlePlay.World.Self.EventOnHit += OnHit;
            }
            // The count and timer are reset on each Open, so a combo does not carry over between
            // openings.
            m_nCombo = 0;
            m_fTickCount = 0;

            GameConfigData aGameConfigData = GameConfigData.Get();

            if (aGameConfigData != null)
            {
                // The config value is in milliseconds, for example 1500 gives 1.5 seconds. Without
                // config the defaults of 1 second and 999 hits stay.
                m_fComboMinTime = (float)aGameConfigData.continuous_attack_time / 1000f;

                m_nComboMax = aGameConfigData.continuous_attack_max;
            }

            AddNeedResources(UiComboLogic.const_strUiPath, TUiResourceType.EUi);

            base.Open();
        }

        /// <summary>
        /// 击中
        /// </summary>
        /// <param name="nHitCount">击中个数</param>
        private void OnHit(int nHitCount)
        {
            // Zero or negative hit counts are ignored, and any real hit restarts the timeout.
            if (nHitCount >= 1)
            {
                m_nCombo += nHitCount;
                m_fTickCount = 0f;
                if (m_nCombo >= m_nComboMax)
                {
                    if (EventComboEnd != null)
                    {
                        EventComboEnd(true);
                    }

                    // Hits beyond the cap carry over. For example, with a cap of 999, a count of
                    // 995 plus 7 hits raises EventComboEnd(true) and leaves 3.
                    m_nCombo -= m_nComboMax;
                }
                else
                {
                    // A single hit shows nothing; the combo event starts at 2.
                    if (m_nCombo > 1)
                    {
                        if (EventCombo != null)
                        {
                            EventCombo(m_nCombo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null && m_aMoudlePlay.World.Self != null)
            {
                m_aMoudlePlay.World.Self.EventOnHit -= OnHit;
            }
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="fDeltaTime">时间</param>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            // The timer only runs while a combo exists. With a 1-second timeout and 0.4-second
            // frames, the third frame reaches 1.2 and ends it.
            if (m_nCombo > 0)
            {
                m_fTickCount += fDeltaTime;
                if (m_fTickCount > m_fComboMinTime)
                {
                    // A combo of one hit is reset silently, without an end event.
                    if (m_nCombo > 1 && EventComboEnd != null)
                    {
                        EventComboEnd(false);
                    }

                    m_fTickCount = 0f;
                    m_nCombo = 0;
                }
            }
        }

        #region 回调

        public delegate void DelegateCombo(int nCombo);

        public delegate void DelegateComboEnd(bool bMax);

        #endregion
    }
}
