/*
 * Fills one achievement row from an AchievementModel. The model's nId looks up AchievementData for
 * the icon and name, and the finish time string goes through CTools.GetBJNowRealTime. Clicks on
 * the collider object are forwarded to the combat-log window logic with the stored model. Init
 * must run first: it casts UiLogic into m_Logic, and if that cast fails, clicks do nothing.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    //成就的显示
   public class UiLadderAchievementModelPanle : NGUIPanelBase
    {
        [SerializeField, Tooltip("成就名字")]
        public UILabel m_aAchievementName;
        [SerializeField, Tooltip("成就图标")]
        public RenlabexUISprite m_aAchievementIcon;
        [SerializeField, Tooltip("成就获得的时间")]
        public UILabel m_aOvertime;
        [SerializeField, Tooltip("成就点击")]
        private GameObject m_objCollider;

        public UiLadderCombatLogWindowLogic m_Logic;
        AchievementModel m_aAchievementModel;
        /// <summary>
        /// 设置界面数据
        /// </summary>
        public void SetData(AchievementModel iAchievementModeld)
        {
            
            // The model is stored before the null check, so a null argument clears the stored
            // model and leaves the labels, icon and click handler as they were.
            m_aAchievementModel = iAchievementModeld;
            if (m_aAchievementModel == null)
            {
                return;
            }
            AchievementData achievementData;
            // An id that is missing from AchievementData.Dict skips only the icon and name; the
            // finish time and click handler are still set.
            if (AchievementData.Dict.TryGetValue(m_aAchievementModel.nId, out achievementData))
            {
                if (m_aAchievementIcon != null) SetIcon(m_aAchievementIcon, achievementData.icon);
                if (m_aAchievementName != null) m_aAchievementName.text = achievementData.name;
            }
            if (m_aOvertime != null) m_aOvertime.text = CTools.GetBJNowRealTime(m_aAchievementModel.strFinishTime);
            // Assigning onClick rather than adding to it keeps a single handler however many times
            // SetData is called.
            if (m_objCollider != null) UIEventListener.Get(m_objCollider).onClick = OnClickAchievement;

        }

        /// <summary>
        /// 点击
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAchievement(GameObject go)
        {
            if( m_Logic != null )
            {
                m_Logic.OnRecentItemClick(m_aAchievementModel);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // The as-cast yields null when UiLogic is another type, which OnClickAchievement then
            // tolerates.
            m_Logic = UiLogic as UiLadderCombatLogWindowLogic;
             base.Init();
            
        }
        public override void Release()
        {
            base.Release();
        }
    }
}
