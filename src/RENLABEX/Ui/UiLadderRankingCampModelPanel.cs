/*
 * Extends the shared ladder ranking row with camp-specific parts: it hides the grade UI when the
 * entry has no ladder grade, and shows the weekly points only when the entry is a camp ranking
 * model.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiLadderRankingCampModelPanel : UiLadderRankingModelParent
    {
        #region 事件
        #endregion

        #region 序列化变量
        [SerializeField, Tooltip("周积分")]
        public UILabel m_uiWeekPoint;

        [SerializeField, Header("当没有段位的时候需要隐藏的Ui")]
        public GameObject m_objLadderLevelSwitch;
        #endregion

        #region 成员属性
        #endregion

        #region 方法
        public override void SetData(LadderRankInfoModel RankInfo)
        {
            base.SetData(RankInfo);
            // The as-cast gives null for a plain LadderRankInfoModel, and that null hides the
            // weekly points label below.
            LadderRankInfoCampModel model = RankInfo as LadderRankInfoCampModel;
            if (null != m_objLadderLevelSwitch)
            {
                // A grade of 0 counts as having no grade, so the grade-related UI is hidden; any
                // other value shows it.
                m_objLadderLevelSwitch.SetActive(RankInfo.nLadderGrade != 0);
            }

            // The label is explicitly shown here because the null-model branch below may have
            // hidden it on an earlier call.
            if (null != m_uiWeekPoint && null != model)
            {
                m_uiWeekPoint.gameObject.SetActive(true);
                m_uiWeekPoint.text = model.nLadderWeekPoint.ToString();
            }
            else if (null != m_uiWeekPoint)
            {
                m_uiWeekPoint.gameObject.SetActive(false);
            }

            
        }
        #endregion

        #region 回调函数
        #endregion

        #region 消息处理
        #endregion
    }
} 
