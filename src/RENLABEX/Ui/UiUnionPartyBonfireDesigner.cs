/*
 * Drives the union party bonfire window. Init fills the vitality ranking panel, the gold cost
 * label, a money icon and the bonfire cooldown from UiUnionPartyBonfireLogic, and subscribes to
 * its vitality and cooldown events. SetupBonfireCD compares server time with MinFireTime to decide
 * whether a countdown runs. While it runs, Update rewrites the label only when the remaining value
 * changes and switches to a ready text at zero. A no-data notice shows whenever the current
 * vitality info has no entries, and the buttons forward to AddFire and Close.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using LiteCommon;
using RENLABEX;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionPartyBonfireDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UiUnionPartyVitalityPanel m_aVitalityPanel;

        [SerializeField]
        private UiCurrencyLabelPanel m_uiLabelBonfirCost;

        [SerializeField]
        private UILabel m_uiLabelBonfireCD;

        [SerializeField, Header("无活跃提示文字")]
        private UILabel theNotice_label;

        [SerializeField, Header("无数据显示")]
        private GameObject theNoticeObj;

        [SerializeField, Tooltip("钱币icon")]
        private RenlabexUISprite m_uiSpriteMoneyIcon;

        private UiUnionPartyBonfireLogic m_aLogic;

        /// <summary>
        /// Turns on the countdown in Update; set only by SetupBonfireCD and cleared when the
        /// countdown ends.
        /// </summary>
        private bool m_bBonfireUpdate = false;
        /// <summary>
        /// Last remaining value written to the label, compared each frame so the text is formatted
        /// only on change.
        /// </summary>
        private int m_nLastBonfireTime = 0;
        /// <summary>
        /// Countdown end time, copied from the logic's MinFireTime.
        /// </summary>
        private int m_nBonfireTime = 0;

        /// <summary>
        /// Countdown format text, looked up on the first countdown tick and reused afterwards.
        /// </summary>
        private string strAddfireCD = null;
        #region Ugui Callback

        public override void Init()
        {
            base.Init();

            // With another logic type this is null, and the whole setup, including SetupBonfireCD,
            // is skipped.
            m_aLogic = UiLogic as UiUnionPartyBonfireLogic;
            if (null != m_aLogic)
            {
                if (null != m_aVitalityPanel)
                {
                    m_aVitalityPanel.strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildPartyWindow/testandfire_listModel.prefab";
                    m_aVitalityPanel.UiLogic = UiLogic;
                    m_aVitalityPanel.Init();

                    // Both events are subscribed only when the vitality panel is assigned; Release
                    // unsubscribes whenever the logic exists.
                    m_aLogic.EventVitalityUpdate += OnVitalityUpdate;
                    m_aLogic.EventBonfireCDUpdate += OnBonfireCDUpdate;

                    m_aVitalityPanel.Setup(m_aLogic.CurVitalityInfo);
                }

                if (null != m_uiLabelBonfirCost)
                {
                    m_uiLabelBonfirCost.Init();
                    m_uiLabelBonfirCost.SetCurrencyType(E_CoinType.Gold);
                    m_uiLabelBonfirCost.Setup(m_aLogic.AddFireCost);
                }

                if (null != m_uiSpriteMoneyIcon)
                {
                    SetIcon(m_uiSpriteMoneyIcon, AData<ItemBaseData>.Dict[50000002].icon);
                }

                // Decides the cooldown text, or the countdown, before the first Update runs.
                SetupBonfireCD();
                SetTheNoDataShow();
            }
        }

        public override void Release()
        {
            if (null != m_aVitalityPanel)
            {
                m_aVitalityPanel.Release();
            }
            if (null != m_uiLabelBonfirCost)
            {
                m_uiLabelBonfirCost.Release();
            }
            if (m_aLogic != null)
            {
                m_aLogic.EventVitalityUpdate -= OnVitalityUpdate;
                m_aLogic.EventBonfireCDUpdate -= OnBonfireCDUpdate;
            }
            base.Release();
        }

        #endregion

        #region Event

        private void OnVitalityUpdate()
        {
            SetTheNoDataShow();
            m_aVitalityPanel.Setup(m_aLogic.CurVitalityInfo);
        }

        private void SetTheNoDataShow()
        {
            // The notice is hidden only when All exists and has at least one entry; a null logic,
            // info or array shows it.
            if (null != m_aLogic && null != m_aLogic.CurVitalityInfo && null != m_aLogic.CurVitalityInfo.All 
                && m_aLogic.CurVitalityInfo.All.Length > 0)
            {
                CTools.SetActive(theNoticeObj, false);
            }
            else
            {
                CTools.SetActive(theNoticeObj, true);

                if (null != AData<TxtData>.Dict[90096506] && null != theNotice_label)
                {
                    theNotice_label.text = AData<TxtData>.Dict[90096506].Txt;
                }
            }
        }

        private void SetupBonfireCD()
        {
            // Reset first, so with no cooldown label the countdown stays off and the label is
            // never touched.
            m_bBonfireUpdate = false;
            if (null != m_uiLabelBonfireCD)
            {
                // Server time 1000 and MinFireTime 1030 start a countdown from 30. At 1030 or
                // later, the ready text is shown at once.
                if (CGameMaster.Instance.CurServerTime < m_aLogic.MinFireTime)
                {
                    m_bBonfireUpdate = true;
                    m_nBonfireTime = m_aLogic.MinFireTime;
                }
                else
                {
                    m_uiLabelBonfireCD.text = CTools.GetTextByStrID(90095441);
                    m_bBonfireUpdate = false;
                }
            }
        }

        private void OnBonfireCDUpdate()
        {
            // Rechecks the cooldown whenever the logic reports a change, restarting or stopping
            // the countdown.
            SetupBonfireCD();
        }

        void Update()
        {
            if (m_bBonfireUpdate)
            {
                // The server time is truncated to int before subtracting, so the value changes in
                // whole units.
                int nTimer = m_nBonfireTime - (int)CGameMaster.Instance.CurServerTime;
                if (nTimer != m_nLastBonfireTime)
                {
                    m_nLastBonfireTime = nTimer;
                    if (strAddfireCD == null)
                    {
                        strAddfireCD = CTools.GetTextByStrID(90090317);
                    }
                    m_uiLabelBonfireCD.text = string.Format(strAddfireCD, m_nLastBonfireTime);
                }

                // On the final frame, the value 0 is formatted first and then replaced by the
                // ready text.
                if (nTimer <= 0)
                {
                    m_uiLabelBonfireCD.text = CTools.GetTextByStrID(90095441);
                    m_bBonfireUpdate = false;
                }
            }
        }
        #endregion

        #region Button Event

        [BomberUiMethodEditor]
        public void AddFire()
        {
            m_aLogic.AddFire();
        }

        [BomberUiMethodEditor]
        public void CloseSelf()
        {
            this.UiLogic.Close();
        }
        #endregion

    }
}
