/*
 * Shows one union log entry as a time label and an event label. SetData turns the entry's
 * CreateTime, counted in seconds from 1970-01-01, into a local "yyyy/MM/dd HH:mm" string. It then
 * maps the entry's Type to a text id and fills the event text with the entry's Infoparams as
 * arguments. Init and Release only call the base class.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 帮派事件记录
    /// </summary>
    public class UiUnionReviewReviewMpdelPanle : NGUIPanelBase
    {
        /// <summary>
        /// 时间显示
        /// </summary>
        [SerializeField]
        [Tooltip("时间显示")]
        public UILabel m_uiTime;
        /// <summary>
        /// 信息显示
        /// </summary>
        [SerializeField]
        [Tooltip("信息显示")]
        public UILabel m_uiEvent;

        /// <summary>
        /// Fills both labels from one log entry. m_uiTime and m_uiEvent must be assigned, because
        /// neither is null-checked before use.
        /// </summary>
        public void SetData(CUnionLogInfo m_aUnionLogInfo)
        {
            // The epoch DateTime has Kind Unspecified, and ToLocalTime treats Unspecified as UTC.
            // So CreateTime 86400 becomes 1970/01/02 00:00 UTC, which is then shifted to the
            // device's time zone.
            System.DateTime dateStart = new DateTime(1970, 1, 1);
            dateStart = dateStart.AddSeconds(m_aUnionLogInfo.CreateTime);
            dateStart = dateStart.ToLocalTime();
            m_uiTime.text = dateStart.ToString("yyyy/MM/dd HH:mm");
            // id stays 0 for None and for any Type value the switch does not list. That 0 is still
            // passed to GetTextByStrID.
            int id = 0;
            switch ((E_UnionEventMsg)m_aUnionLogInfo.Type)
            {
                case E_UnionEventMsg.None:
                    break;
                // CreateLoc has its own text id, separate from ClearUnionPwd.
                case E_UnionEventMsg.CreateLoc:
                    id = 90091437;
                    break;
                case E_UnionEventMsg.KickMember:
                    id = 90091431;
                    break;
                case E_UnionEventMsg.ChangeUnionLeader:
                    id = 90091432;
                    break;
                case E_UnionEventMsg.ChangeUnionJob:
                    id = 90091433;
                    break;
                case E_UnionEventMsg.Agree:
                    id = 90091434;
                    break;
                case E_UnionEventMsg.SetUnionPwd:
                    id = 90091435;
                    break;
                case E_UnionEventMsg.ClearUnionPwd:
                    id = 90091436;
                    break;
                case E_UnionEventMsg.DismissUnion:
                    id = 90091438;
                    break;
                case E_UnionEventMsg.ReceiveGift:
                    id = 90095691;
                    break;
                case E_UnionEventMsg.CreateSkill:
                    id = 90095692;
                    break;
                case E_UnionEventMsg.LearnSkill:
                    id = 90095693;
                    break;
                case E_UnionEventMsg.BuyExperience:
                    id = 90095694;
                    break;
                case E_UnionEventMsg.BuyResource:
                    id = 90090681;
                    break;
                case E_UnionEventMsg.Union_LevelUp:
                    id = 90096473;
                    break;
                case E_UnionEventMsg.UnionRename:
                    id = 90096503;
                    break;
                case E_UnionEventMsg.UnionTeach:
                    id = 90172565;
                    break;
                default:
                    break;
            }
            // Infoparams is turned into an array so its items fill the text's placeholders in
            // order.
            m_uiEvent.text = CTools.GetTextByStrID(id, m_aUnionLogInfo.Infoparams.ToArray());
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
