/*
 * Shows the failure result of an instance and routes its buttons back to the caller. SetUp clears
 * the pass-tips label and starts the failure effect. AddEvent stores a callback and binds the
 * buttons: leave and challenge clicks go straight to caller delegates, while the level, skill,
 * equip and mount buttons go through private handlers. Each of those handlers passes its own fixed
 * E_UIForType to the stored callback, so the caller can open the matching screen. Those four
 * handlers do nothing until AddEvent has stored a callback, and Release frees the effect.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 普通的副本结算界面管理类
    /// </summary>
    public class UiInstanceResultLosePanelBase : NGUIPanelBase
    {
        #region 变量区

        //--------------------------------开关-----------------------------------
        //失败的开关
        [SerializeField, Header("失败的开关")]
        private GameObject m_uiShowSwitch = null;

        //--------------------------------文本-----------------------------------

        //通过提示
        [SerializeField, Header("通过提示"), Header("文本")]
        private UILabel m_uiPassTips = null;

        //--------------------------------按钮-----------------------------------

        //离开的按钮
        [SerializeField, Header("离开的按钮"), Header("按钮")]
        private GameObject m_uiBtnLeave = null;

        //等级的按钮
        [SerializeField, Header("等级的按钮")]
        private GameObject m_uiBtnLevel = null;

        //技能的按钮
        [SerializeField, Header("技能的按钮")]
        private GameObject m_uiBtnSkill = null;

        //装备的按钮
        [SerializeField, Header("装备的按钮")]
        private GameObject m_uiBtnEquip = null;

        //坐骑的按钮
        [SerializeField, Header("坐骑的按钮")]
        private GameObject m_uiBtnMount = null;

        //再次挑战
        [SerializeField, Header("再次挑战")]
        private GameObject m_uiBtnChallenge = null;

        //失败特效挂点
        [SerializeField, Header("失败特效挂点")]
        private UiEffectLoadPanel m_uiLoseEffect = null;
        /// <summary>
        /// 点击不同的按钮时，回传信息到副本管理类，让副本管理类打开对应的ui界面
        /// </summary>
        private System.Action<E_UIForType> EventClickToUi;
        #endregion


        #region 方法区

        /// <summary>
        /// 设置界面显示
        /// </summary>
        /// <param name="aModel">通用结算界面的数据基类</param>
        /// <param name="_callBackResidueTime">剩余时间的回调</param>
        public void SetUp(ResultModelBase aModel, System.Action<UILabel, bool> _callBackResidueTime)
        {
            // Each serialized reference is checked because it may be left unassigned in the
            // inspector; a missing one skips only that step.
            if (m_uiPassTips != null)
            {
                // The label is emptied rather than filled, so no pass text shows on the failure
                // panel.
                m_uiPassTips.text = string.Empty;
            }

            if (m_uiLoseEffect != null)
            {
                // The effect id is fixed here, whereas the win panel takes its effect id from the
                // caller.
                m_uiLoseEffect.SetEffectIdAndParent(91100963, null, true);
                // The effect object is activated only after its id and parent have been set.
                m_uiLoseEffect.SetActive(true);
            } 
        }

        public void AddEvent(UIEventListener.VoidDelegate _callLeave, UIEventListener.VoidDelegate _callChallenge, System.Action<E_UIForType> _callToUi)
        {
            // The callback is stored before any button is bound so the navigation handlers can see
            // it; passing null makes those four handlers do nothing.
            EventClickToUi = _callToUi;

            if (m_uiBtnLeave != null)
            {
                // Assigning onClick replaces any earlier handler, so calling AddEvent again
                // rebinds each button instead of stacking delegates.
                UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
            }

            if (m_uiBtnLevel != null)
            {
                // The level, skill, equip and mount buttons are bound to private handlers that
                // turn the click into a UI type for the stored callback.
                UIEventListener.Get(m_uiBtnLevel).onClick = OnClickLevel;
            }
            if (m_uiBtnSkill != null)
            {
                UIEventListener.Get(m_uiBtnSkill).onClick = OnClickSkill;
            }

            if (m_uiBtnEquip != null)
            {
                UIEventListener.Get(m_uiBtnEquip).onClick = OnClickEquip;
            }
            if (m_uiBtnMount != null)
            {
                UIEventListener.Get(m_uiBtnMount).onClick = OnClickMount;
            }

            if (m_uiBtnChallenge != null)
            {
                // The challenge-again click goes directly to the caller's delegate, like the leave
                // button.
                UIEventListener.Get(m_uiBtnChallenge).onClick = _callChallenge;
            }
        }
        //点击了坐骑
        private void OnClickMount(GameObject go)
        {
            // A click that arrives before AddEvent has run, or after a null callback was stored,
            // is ignored.
            if (EventClickToUi != null)
            {
                EventClickToUi(E_UIForType.PanelHorse);
            }
        }

        //点击了装备
        private void OnClickEquip(GameObject go)
        {
            if (EventClickToUi != null)
            {
                // The equip button maps to E_UIForType.UI_Equip.
                EventClickToUi(E_UIForType.UI_Equip);
            }
        }
        //点击了技能
        private void OnClickSkill(GameObject go)
        {
            if (EventClickToUi != null)
            {
                // The skill button maps to E_UIForType.PanelSkills.
                EventClickToUi(E_UIForType.PanelSkills);
            }
        }

        //点击了等级
        private void OnClickLevel(GameObject go)
        {
            if (EventClickToUi != null)
            {
                // The level button maps to E_UIForType.PanelRoleview.
                EventClickToUi(E_UIForType.PanelRoleview);
            }
        }

        /// <summary>
        /// Only the failure effect is freed here; the button bindings are left in place.
        /// </summary>
        public override void Release()
        {
            if (m_uiLoseEffect != null)
            {
                m_uiLoseEffect.Release();
            }
        }
        #endregion
    }
}
