/*
 * Shows a countdown label for a UiReBirthCDLabelLogic and closes the panel when the countdown
 * ends. ShowFinished resets the counter, shows cdTime and starts a one-second repeating callback
 * that counts up and shows the remaining seconds.
 */
using System;
using UnityEngine;


using RENLABEX.Data;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiReBirthCDLabelDesigner : NGUIDesignerBase
    {
        [SerializeField]
        UILabel m_aLabel;

        UiReBirthCDLabelLogic m_iUiLogic;
        /// <summary>
        /// Seconds elapsed since ShowFinished. For example, cdTime 3 shows 3, then 2, then 1, and
        /// the third tick closes the panel. With cdTime 0 or less, the first tick closes it.
        /// </summary>
        int curCd = 0;
        public override void Init()
        {
            base.Init();

            m_iUiLogic = (UiReBirthCDLabelLogic)UiLogic;
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public override void ShowFinished()
        {
            curCd = 0;
            if (null != m_aLabel)
            {
                m_aLabel.text = m_iUiLogic.cdTime.ToString();
            }

            // This repeats every second until Close, whose Release stops it.
            TimeCallBack.BeginForNormalCallBack(this, 1.0f, DelegateNormalCallBack, TimeCallBack.E_Style.E_Style_Repeat);
        }

        void DelegateNormalCallBack(System.Object iTarget)
        {
            curCd++;

            if (curCd >= m_iUiLogic.cdTime)
            {
                UiLogic.Close();
            }
            else
            {
                if (null != m_aLabel)
                {
                    m_aLabel.text = (m_iUiLogic.cdTime - curCd).ToString();
                }
            }
        }

    }
}
