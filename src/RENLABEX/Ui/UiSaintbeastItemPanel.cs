/*
 * Shows one saintbeast entry as a toggle. Init starts it unselected with every marker hidden.
 * SetUp stores the CSaintbeastInfo and a callback, then shows either the activated or the
 * not-activated icon, the in-use marker and the upgrade effect according to that info.
 * SetSkillUseStatus and SetSkillActiveStatus each refresh only one of those parts and keep the
 * newer info. A click selects the toggle and passes the latest stored info to the callback, and
 * Release hides each marker and releases any effect loader on it.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSaintbeastItemPanel : NGUIPanelBase
    {
     
        [Header("Toggle")]
        [SerializeField]
        public UIToggle m_uiToggle;

        [Header("已激活圣兽Icon")]
        [SerializeField]
        public Transform m_uiIcon;

        [Header("未激活圣兽Icon")]
        [SerializeField]
        public Transform m_uiNotActivatedIcon;

        [Header("技能使用中")]
        [SerializeField]
        public Transform m_uiIsUse;

        [Header("可升级特效")]
        [SerializeField]
        public Transform m_uiCanUpgradeEffect;

        public RENLABEX.Game.CSaintbeastInfo m_aInfo;

        private Action<RENLABEX.Game.CSaintbeastInfo> m_aCallBack;

        public override void Init()
        {
            base.Init();

            //注册 toggle
            if (m_uiToggle != null)
            {
                // The toggle is forced off at start, so no entry appears selected until it is
                // clicked or SetSelectToggle is called.
                m_uiToggle.startsActive = false;
                //设置toggle是否选中状态
                m_uiToggle.Set(false);

                // 增加圣兽按钮
                UIEventListener.Get(m_uiToggle.gameObject).onClick = OnClickBtn;
            }

            // All four markers start hidden; SetUp decides which ones appear.
            CommonDesigner.SetObjectVisable(m_uiIcon, false);
            CommonDesigner.SetObjectVisable(m_uiNotActivatedIcon, false);
            CommonDesigner.SetObjectVisable(m_uiIsUse, false);
            CommonDesigner.SetObjectVisable(m_uiCanUpgradeEffect, false);
        }

        public void SetUp(RENLABEX.Game.CSaintbeastInfo aInfo, Action<RENLABEX.Game.CSaintbeastInfo> callBack)
        {
            // aInfo must not be null here, because its fields are read directly.
            m_aInfo = aInfo;
            m_aCallBack = callBack;

            //SaintbeastIcon
            bool isActivated = aInfo.SaintbeastLevel > 0;
            // A level above 0 counts as activated. Level 0 shows only the not-activated icon, and
            // level 3 shows only the activated one.
            CommonDesigner.SetObjectVisable(m_uiIcon, isActivated);
            CommonDesigner.SetObjectVisable(m_uiNotActivatedIcon, !isActivated);

            //SaintbeastSkillUseState
            CommonDesigner.SetObjectVisable(m_uiIsUse, aInfo.SkillUseState == RENLABEX.Game.E_SaintbeastSkillUseState.In_Use ? true : false);

            //ShowRedPoint
            CommonDesigner.SetObjectVisable(m_uiCanUpgradeEffect, aInfo.IsShowRedPoint);
        }

        /// <summary>
        /// 刷新当前圣兽的装备状态
        /// </summary>
        /// <param name="aInfo"></param>
        public void SetSkillUseStatus(RENLABEX.Game.CSaintbeastInfo aInfo)
        {
            if (aInfo != null)
            {
                // Keeps the newer info so that a later click passes it to the callback; a null
                // argument changes nothing.
                m_aInfo = aInfo;

                //SaintbeastSkillUseState
                CommonDesigner.SetObjectVisable(m_uiIsUse, aInfo.SkillUseState == RENLABEX.Game.E_SaintbeastSkillUseState.In_Use ? true : false );
            }
        }

        /// <summary>
        /// 更新圣兽的激活状态
        /// </summary>
        public void SetSkillActiveStatus(RENLABEX.Game.CSaintbeastInfo aInfo)
        {
            if (aInfo != null)
            {
                m_aInfo = aInfo;

                // Uses the same level rule as SetUp and leaves the in-use marker and the upgrade
                // effect as they were.
                bool isActivated = aInfo.SaintbeastLevel > 0;
                CommonDesigner.SetObjectVisable(m_uiIcon, isActivated);
                CommonDesigner.SetObjectVisable(m_uiNotActivatedIcon, !isActivated);
            }

        }

        void OnClickBtn(GameObject go)
        {
            // The toggle is selected before the callback runs. m_aInfo is whichever info SetUp or
            // a refresh method stored last.
            SetSelectToggle();

            if (m_aCallBack != null)
            {
                m_aCallBack(m_aInfo); 
            } 
        }


        /// <summary>
        /// 选中状态
        /// </summary>
        public void SetSelectToggle()
        {
            //设置toggle是否选中状态
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(true);  // 设置toggle
            }
        }

        public void ReleaseEffect()
        {
            // Each marker is hidden first, and then its UiEffectLoadPanel, if it has one, is
            // released. Markers without that component are only hidden.
            CommonDesigner.SetObjectVisable(m_uiIsUse, false);
            if(m_uiIsUse != null && m_uiIsUse.GetComponent<UiEffectLoadPanel>() != null)
            {
                m_uiIsUse.GetComponent<UiEffectLoadPanel>().Release();
            }

            CommonDesigner.SetObjectVisable(m_uiCanUpgradeEffect, false);
            if (m_uiCanUpgradeEffect != null && m_uiCanUpgradeEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                m_uiCanUpgradeEffect.GetComponent<UiEffectLoadPanel>().Release();
            }

            CommonDesigner.SetObjectVisable(m_uiIcon, false);
            if (m_uiIcon != null && m_uiIcon.GetComponent<UiEffectLoadPanel>() != null)
            {
                m_uiIcon.GetComponent<UiEffectLoadPanel>().Release();
            }
            CommonDesigner.SetObjectVisable(m_uiNotActivatedIcon, false);
            if (m_uiNotActivatedIcon != null && m_uiNotActivatedIcon.GetComponent<UiEffectLoadPanel>() != null)
            {
                m_uiNotActivatedIcon.GetComponent<UiEffectLoadPanel>().Release();
            }
        }

        public override void Release()
        {
            ReleaseEffect();

            base.Release();
        }
    }
}
