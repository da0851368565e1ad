/*
 * Binds one ladder battle history entry to a record row: the win or loss marker, the icons of the
 * skills used, the score, the MVP badge and the battle time. SetData is the only entry point that
 * changes the row, and it keeps the entry it was given; Init and Release only pass through to the
 * base panel.
 */
using LiteExtra;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiLadderRecordListModelPanle : NGUIPanelBase
    {
        #region 事件

        #endregion

        #region 序列化变量

        [SerializeField, Tooltip("胜利")]
        public GameObject m_aVictory;

        [SerializeField, Tooltip("失败")]
        public GameObject m_aLose;

        [SerializeField, Tooltip("技能图标")]
        public List<RenlabexUISprite> m_Skills = new List<RenlabexUISprite>();
        [SerializeField, Tooltip("得分")]
        public UILabel m_Score;
        [SerializeField, Tooltip("获得日期")]
        public UILabel m_TimeLabe;

        [SerializeField,Tooltip("MVP")]
        public RenlabexUISprite m_MVP;
        #endregion

        #region 成员属性

        LadderHistoryInfoModel m_aLadderHistoryInfoModel;
        #endregion

        #region 方法
        public void SetData(LadderHistoryInfoModel LadderHistoryInfo, ELadderType eLadderType = ELadderType.None)
        {
            // The entry is read throughout without a null check, so callers must pass a non-null
            // entry.
            m_aLadderHistoryInfoModel = LadderHistoryInfo;

            if (null != m_aVictory)
            {
                // Victory and loss objects are driven from the same flag, so exactly one of them
                // is active when both are assigned.
                m_aVictory.SetActive(m_aLadderHistoryInfoModel.bIsWin);
            }

            if (null != m_aLose)
            {
                m_aLose.SetActive(!m_aLadderHistoryInfoModel.bIsWin);
            }

            // When the entry has no skill list the skill slots are left untouched and keep their
            // previous state.
            if (null != m_Skills && m_Skills.Count > 0 && null != m_aLadderHistoryInfoModel.nUseSkills)
            {
                for (int i = 0; i < m_Skills.Count; i++)
                {
                    // Slot i shows the i-th used skill and slots past the number of used skills
                    // are hidden; for example 4 slots with 2 skills leave slots 2 and 3 inactive.
                    if (m_aLadderHistoryInfoModel.nUseSkills.Count > i)
                    {
                        CSkillBase aSkill = new CSkillBase(m_aLadderHistoryInfoModel.nUseSkills[i]);
                        SkillTemplate aSkillData = null;
                        AData<SkillTemplate>.Dict.TryGetValue(m_aLadderHistoryInfoModel.nUseSkills[i], out aSkillData);

                        // A skill ID with no template leaves that slot with whatever active state
                        // and icon it had before.
                        if (null != aSkillData)
                        {
                            m_Skills[i].gameObject.SetActive(true);
                            aSkill.DatSkill = aSkillData;
                            SetIcon(m_Skills[i], aSkill.DatSkill.icon);
                        }
                    }
                    else
                    {
                        m_Skills[i].gameObject.SetActive(false);
                    }
                }
            }

            if (null != m_Score)
            {
                // TCL ladders show the raw battle point; every other type, including the default
                // None, divides by 100, so 1250 is shown as 12.5.
                m_Score.text = eLadderType == ELadderType.TCL ? m_aLadderHistoryInfoModel.nBattlePoint.ToString() : (m_aLadderHistoryInfoModel.nBattlePoint / 100f).ToString();
            }

            if (null != m_MVP)
            {
                if (m_aLadderHistoryInfoModel.bIsMvp)
                {
                    ToolsForUI.FastSetActive(m_MVP, true);
                }
                else
                {
                    ToolsForUI.FastSetActive(m_MVP, false);
                }
            }

            if (null != m_TimeLabe)
            {
                // nBattleTime is cast to long because the formatting helper takes a long time
                // value.
                m_TimeLabe.text = CTools.GetBJNowRealTime((long)m_aLadderHistoryInfoModel.nBattleTime);
            }
        }
        #endregion

        #region 回调函数
        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }
        #endregion

        #region 消息处理

        #endregion


    }
} 
