/*
 * Drives one selectable entry in a personal-dungeon grade list, built on an NGUI panel. SetData
 * reads lock, open, cleared and reward state for the entry's grade from the personal-dungeon logic
 * and fills the name, recommended level, progress text, background and markers. The toggle click
 * either shows a locked notice or asks the logic to switch to this grade. The logic then raises
 * EventRefreshToggle with the chosen grade id, and every subscribed entry compares that id with
 * its own, so one entry ends up selected. A first-reward callback re-evaluates the red point.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Ui;

namespace GARDETOR.UI
{
    public class UiPersonalDungeonPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("地宫名称")]
        private UILabel m_uiDungeonName;

        [SerializeField]
        [Header("推荐等级")]
        private UILabel m_uiRecommendLevel;

        [SerializeField]
        [Header("已通关")]
        private GameObject m_uiCleared;

        [SerializeField]
        [Header("挑战中")]
        private GameObject m_uiDungeonIngObj;

        [SerializeField]
        [Header("未开启总挂点")]
        private GameObject m_uiUnopenRoot;

        [SerializeField]
        [Header("开启说明")]
        private UILabel m_uiDungeonLock;

        [SerializeField]
        [Header("点击按钮")]
        private UIToggle m_uiToggleButton;

        [SerializeField]
        [Header("背景图")]
        private UITexture m_bg;

        [SerializeField]
        [Header("红点")]
        private GameObject m_uiRedPoint;

        private UiPersonalDungeonLogic m_uiLogic;
        private CPersonalDungeonMainInfo m_aPersonalDungeonGradeData;

        private bool bIsClearance;
        private bool bIsOpen;
        private bool bIsReceive;
        private bool bIsLock;


        #region 方法

        /// <summary>
        /// The cast logic is stored before base.Init runs. Each event is removed and then added, so
        /// calling Init more than once leaves a single handler rather than a duplicate.
        /// </summary>
        public override void Init()
        {
            m_uiLogic = (UiPersonalDungeonLogic)UiLogic;
            base.Init();

            m_uiLogic.EventRefreshToggle -= RefreshToggle;
            m_uiLogic.EventRefreshToggle += RefreshToggle;

            m_uiLogic.MoudlePlay.LogicPersonalDungeon.EventFirestRewardCallBack -= RefreshRedPoint;
            m_uiLogic.MoudlePlay.LogicPersonalDungeon.EventFirestRewardCallBack += RefreshRedPoint;

            ToolsForUI.AddClickEvent(m_uiToggleButton, ToggleButtonDown);
        }

        /// <summary>
        /// Removes the same two handlers Init added. The click handler on the toggle is left as it
        /// is.
        /// </summary>
        public override void Release()
        {
            m_uiLogic.EventRefreshToggle -= RefreshToggle;
            m_uiLogic.MoudlePlay.LogicPersonalDungeon.EventFirestRewardCallBack -= RefreshRedPoint;
            base.Release();
        }
       
        /// <summary>
        /// The grade data is stored even when it is null or the logic is missing. In that case no
        /// UI is touched and the cached flags keep their previous values.
        /// </summary>
        public void SetData(CPersonalDungeonMainInfo aPersonalDungeonGradeData)
        {
            m_aPersonalDungeonGradeData = aPersonalDungeonGradeData;
            if (m_aPersonalDungeonGradeData != null
                && m_uiLogic != null)
            {
                // These four flags are cached for ToggleButtonDown. Until SetData first runs with
                // valid data, bIsLock is false, so a click switches the dungeon.
                bIsClearance = m_uiLogic.MoudlePlay.LogicPersonalDungeon.IsClearance(aPersonalDungeonGradeData.GradeId);
                bIsOpen = m_uiLogic.MoudlePlay.LogicPersonalDungeon.IsOpen(aPersonalDungeonGradeData.GradeId);
                bIsReceive = m_uiLogic.MoudlePlay.LogicPersonalDungeon.IsReceive(aPersonalDungeonGradeData.GradeId);
                bIsLock = m_uiLogic.MoudlePlay.LogicPersonalDungeon.IsLock(aPersonalDungeonGradeData.GradeId);

                if (null != m_uiToggleButton)
                {
                    if (m_uiLogic.CurPersonalDungeonGradeData.GradeId == aPersonalDungeonGradeData.GradeId)
                    {
                        m_uiToggleButton.Set(true);
                    }
                    else
                    {
                        m_uiToggleButton.Set(false);
                    }
                }
                if (null != m_uiRedPoint)
                {
                    // The red point shows when the first reward has not been claimed and the
                    // progress fraction has reached 1.
                    CTools.SetActive(m_uiRedPoint, !aPersonalDungeonGradeData.BFirstReward && aPersonalDungeonGradeData.ProgressNum >= 1f);
                }
                CTools.SetActive(m_uiUnopenRoot, bIsLock);
                CTools.SetActive(m_uiCleared, bIsClearance);
                if(m_bg!=null)
                {
                    SetTexture(m_bg, aPersonalDungeonGradeData.GradeData.pic, false);
                }

                if (null != m_uiDungeonName)
                {
                    m_uiDungeonName.text = CTools.GetTextByStrID(aPersonalDungeonGradeData.GradeData.name);
                }

                if (null != m_uiRecommendLevel)
                {
                    // Levels above 60 have 60 subtracted and use a different text entry. For
                    // example, 75 is shown as "15" with text 90161024, while 60 is shown as "60"
                    // with text 90161023.
                    if (aPersonalDungeonGradeData.GradeData.recommend_level > 60)
                    {
                        m_uiRecommendLevel.text = CTools.GetTextByStrID(90161024,(aPersonalDungeonGradeData.GradeData.recommend_level - 60).ToString());
                    }
                    else
                    {
                        m_uiRecommendLevel.text = CTools.GetTextByStrID(90161023, aPersonalDungeonGradeData.GradeData.recommend_level.ToString());
                    }
                }

                if (null != m_uiDungeonLock)
                {
                    // This label reads the data object's own BIsLock flag, while m_uiUnopenRoot
                    // above follows the logic's IsLock result.
                    if (aPersonalDungeonGradeData.BIsLock)
                    {
                        m_uiDungeonLock.text = CTools.GetTextByStrID(90175298);
                    }
                    else
                    {
                        // ProgressNum is a fraction, scaled to a percentage with one decimal. For
                        // example, 0.456 becomes "当前进度:45.6%".
                        m_uiDungeonLock.text = "当前进度:" + (aPersonalDungeonGradeData.ProgressNum * 100).ToString("0.0") + "%";
                    }
                }

                if (null != m_uiDungeonIngObj)
                {
                    // The in-progress marker needs the grade to be open and not yet cleared.
                    CTools.SetActive(m_uiDungeonIngObj, bIsOpen && !bIsClearance);
                }
            }
        }
        #endregion

        #region 按钮

        private void ToggleButtonDown(GameObject go)
        {
            // When locked, the entry shows the notice and calls SetToggle on the logic instead of
            // switching dungeons.
            if (bIsLock)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90175298);

                m_uiLogic.SetToggle();
                return;
            }
            else if (m_uiLogic != null
                && m_aPersonalDungeonGradeData != null)
            {
                m_uiLogic.SwitchDungeon(m_aPersonalDungeonGradeData);
            }
        }

        /// <summary>
        /// 通过唯一GradeId刷新选中状态
        /// </summary>
        /// <param name="gradeId"></param>
        private void RefreshToggle(int gradeId)
        {
            if (null != m_uiToggleButton)
            {
                if (m_aPersonalDungeonGradeData.GradeId == gradeId)
                {
                    m_uiToggleButton.Set(true);
                }
                else
                {
                    m_uiToggleButton.Set(false);
                }
            }
        }

        /// <summary>
        /// 领奖后相关UI要刷新
        /// </summary>
        private void RefreshRedPoint()
        {
            if (null != m_uiRedPoint)
            {
                CTools.SetActive(m_uiRedPoint, !m_aPersonalDungeonGradeData.BFirstReward && m_aPersonalDungeonGradeData.ProgressNum >= 1f);
            }
        }
        #endregion
    }
}
