/*
 * Popup announcing a new skill. ShowFinished looks up the skill template by the logic's
 * NewSkillInfo id and shows its icon and localized name. It then starts two one-shot timers: after
 * 0.5 seconds clicks may close the popup, and after 2 seconds it closes itself through the same
 * click path. Release removes the click handler and stops both timers.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiNewSkillDesigner : NGUIDesignerBase
    {
        //新功能图标
        [SerializeField]
        UISprite m_aNewFunctionSprite;

        //新功能名称
        [SerializeField]
        UILabel m_aNewFunctionName;

        [SerializeField]
        GameObject m_aCloseBox;

        /// <summary>
        /// Ignores clicks for the first 0.5 seconds, so a tap that lands right as the popup opens
        /// does not dismiss it.
        /// </summary>
        bool m_bIsCanClose = false;

        UiNewSkillLogic m_iUiLogic;

        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        private TimeCallBack.Timer m_aClosetimer = new TimeCallBack.Timer();

        public override void Init()
        {
            base.Init();

            m_iUiLogic = (UiNewSkillLogic)UiLogic;

            UIEventListener.Get(m_aCloseBox).onClick += OnClickCloseMe;
        }

        public override void Release()
        {
            UIEventListener.Get(m_aCloseBox).onClick -= OnClickCloseMe;
            TimeCallBack.StopAllSelf(m_timer);
            TimeCallBack.StopAllSelf(m_aClosetimer);
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            SkillTemplate skill = null;
            AData<SkillTemplate>.Dict.TryGetValue(m_iUiLogic.NewSkillInfo.id, out skill);

            // With no template for the id, the method returns before any timer starts, so the
            // popup neither unlocks clicks nor auto-closes.
            if (skill == null)
            {
                return;
            }

            base.SetIcon(m_aNewFunctionSprite, skill.icon);
            if (null != m_aNewFunctionName)
            {
                m_aNewFunctionName.text = skill.namei18nByLanguage;
            }

            m_bIsCanClose = false;

            // Each timer is stopped before it is restarted, so showing the popup again resets both
            // countdowns.
            TimeCallBack.StopAllSelf(m_timer);
            TimeCallBack.BeginForNormalCallBack(m_timer, 0.5f, SetIsCloseMe, TimeCallBack.E_Style.Normal);

            TimeCallBack.StopAllSelf(m_aClosetimer);
            TimeCallBack.BeginForNormalCallBack(m_aClosetimer, 2f, AutoCloseNewSkillDesigner, TimeCallBack.E_Style.Normal);
        }

        void SetIsCloseMe(System.Object iTarget)
        {
            m_bIsCanClose = true;
        }

        void OnClickCloseMe(GameObject go)
        {
            if (m_bIsCanClose && m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        /// <summary>
        /// Reuses the click guard. The 0.5 second timer was started alongside this 2 second one, so
        /// the flag is already set when this fires.
        /// </summary>
        void AutoCloseNewSkillDesigner(System.Object iTarget)
        {
            OnClickCloseMe(null);
        }
    }
}
