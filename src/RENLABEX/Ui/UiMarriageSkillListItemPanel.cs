/*
 * One row of the marriage skill list, built from a MarriageSkillStateInfo. It shows the row's
 * icon, name and description, one state widget, and a highlight when the skill is the one in use
 * at the current position. SetData stores the info and the engrave callback, then draws the state
 * and the highlight. SetState, SetSelectState and the engrave click all read the stored info, so
 * SetData must come first. The engrave button reports this row's m_SkillID to the callback.
 */
using UnityEngine;
using System;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiMarriageSkillListItemPanel : NGUIPanelBase
	{
        [SerializeField, Header("每一个技能")]
        [Tooltip("图片")]
        UISprite m_SprSkill;
        [SerializeField]
        [Tooltip("技能名字")]
        UILabel m_labSkillName;
        [SerializeField]
        [Tooltip("属性介绍")]
        UILabel m_labSkillPro;
        [SerializeField]
        [Tooltip("技能已镌刻")]
        UILabel m_labHadUse;
        [SerializeField]
        [Tooltip("镌刻按钮")]
        GameObject m_objCanUse;
        [SerializeField]
        [Tooltip("镌刻条件")]
        UILabel m_labCanNotUse;
        [SerializeField]
        [Tooltip("选中特效")]
        GameObject m_objSelectEffect;

        /// <summary>
        /// 技能信息
        /// </summary>
        MarriageSkillStateInfo m_stateInfo;
        /// <summary>
        /// 点击镌刻
        /// </summary>
        Action<int> EventSkillUse;
        public override void Init()
        {
            // The click handler is registered once. SetData can then be called again and again
            // with new info without adding handlers.
            ToolsForUI.AddClickEvent(m_objCanUse, OnClickUse);
            base.Init();
        }

        public override void Release()
        {
            // Drops the callback and info so a reused row cannot report a click to its previous
            // owner.
            EventSkillUse = null;
            m_stateInfo = null;
            base.Release();
        }

        /// <summary>
        /// 设置技能状态信息
        /// </summary>
        /// <param name="_info"></param>
        public void SetData(MarriageSkillStateInfo _info, Action<int> _action)
        {
            m_stateInfo = _info;
            // On null info or null skillStateData the method returns before the callback and
            // widgets are touched, so they keep their previous values.
            if (m_stateInfo == null || m_stateInfo.skillStateData == null) { return; }
            EventSkillUse = _action;

            if (m_SprSkill != null)
            {
                SetIcon(m_SprSkill, m_stateInfo.skillStateData.icon);
            }

            if (m_labSkillName != null)
            {
                m_labSkillName.text = CTools.GetTextByStrID(m_stateInfo.skillStateData.name);
            }

            if (m_labSkillPro != null)
            {
                m_labSkillPro.text = CTools.GetTextByStrID(m_stateInfo.skillStateData.des);
            }

            SetState();

            SetSelectState();
        }

        /// <summary>
        /// 设置状态信息
        /// </summary>
        public void SetState()
        {
            
            // Exactly one of the three state widgets is shown for Used, CanUse or Locking. Any
            // other state hides all three.
            CommonDesigner.SetObjectVisable(m_labHadUse, m_stateInfo.skillState == MarriageSkillState.Used);
            CommonDesigner.SetObjectVisable(m_objCanUse, m_stateInfo.skillState == MarriageSkillState.CanUse);

            ToolsForUI.FastSetActive(m_labCanNotUse, m_stateInfo.skillState == MarriageSkillState.Locking);
            // Only the locked state fills the condition text, formatted with the skill's
            // unlock_level.
            if (m_stateInfo.skillState == MarriageSkillState.Locking && m_labCanNotUse != null)
            {
                m_labCanNotUse.text = CTools.GetTextByStrID(90200880, m_stateInfo.skillStateData.unlock_level);
            }
        }

        void OnClickUse(GameObject go)
        {
            if (EventSkillUse != null)
            {
                // Only the skill ID is passed. The callback's owner pairs it with the current
                // position.
                EventSkillUse(m_stateInfo.m_SkillID);
            }
        }

        public void SetSelectState()
        {
            if (m_objSelectEffect != null && m_stateInfo != null)
            {
                // Compares against UseSkillId of CurSkillInfo, read from the global marry skill
                // logic through CGameMaster rather than from this row's UiLogic.
                bool IsCheck = m_stateInfo.m_SkillID == CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.UiMarriageSkillMainLogic.CurSkillInfo.UseSkillId;
                CommonDesigner.SetObjectVisable(m_objSelectEffect, IsCheck);
            }
        }
	}
}
