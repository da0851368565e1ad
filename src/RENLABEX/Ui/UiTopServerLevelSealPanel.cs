/*
 * Shows the top-bar level-seal indicator bound to a CServerLevelModel. On the LevelSeal view it
 * shows the maximum level and a countdown to removal that refreshes every 0.1 s. On PeakLevelSeal
 * it shows the peak node, and for any other view type it hides the root. Setup runs after a model
 * is set and on every OnUpdate, stopping the previous timer first. Clicking either node opens the
 * matching window.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTopServerLevelSealPanel : UiDataModelBasePanel<UiMainWndLogic.CServerLevelModel>
    {
        [SerializeField]
        [Header("根节点")]
        private GameObject m_objRoot;

        [SerializeField]
        [Header("等级限制根节点")]
        private GameObject m_obRootLevelSeal;

        [SerializeField]
        [Header("等级限制最大等级")]
        private UILabel m_labelLevelMax;

        [SerializeField]
        [Header("等级限制解除时间")]
        private UILabel m_labelLevelRemoveTime;

        [SerializeField]
        [Header("巅峰等级限制根节点")]
        private GameObject m_obRootPeakLevelSeal;

        public override void Init()
        {
            base.Init();
            // Click handlers are registered once here; Setup only toggles which node is visible.
            ToolsForUI.AddClickEvent(m_obRootLevelSeal, OnClickLevelSeal);
            ToolsForUI.AddClickEvent(m_obRootPeakLevelSeal, OnClickPeakLevelSeal);
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            Setup();
        }

        /// <summary>
        /// Rebuilds the view from the current Model. The timer is always stopped first, so the
        /// countdown only runs while the view is LevelSeal.
        /// </summary>
        private void Setup()
        {
            TimeCallBack.StopAllSelf(this);
            // The root is re-activated on each call because the fallback branch may have hidden it
            // earlier.
            m_objRoot.SetActive(true);
            if (Model.ViewType == UiMainWndLogic.CServerLevelModel.E_SelfSeverLevelViewType.LevelSeal)
            {
                if (m_obRootLevelSeal != null)
                {
                    m_obRootLevelSeal.SetActive(true);
                }
                if (m_obRootPeakLevelSeal != null)
                {
                    m_obRootPeakLevelSeal.SetActive(false);
                }
                if (m_labelLevelMax != null)
                {
                    m_labelLevelMax.text = Model.SealLevel.ToString();
                }
                // Repeats every 0.1 s until the next Setup or Release stops it.
                TimeCallBack.BeginForNormalCallBack(this, 0.1f, _FreshTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else if (Model.ViewType == UiMainWndLogic.CServerLevelModel.E_SelfSeverLevelViewType.PeakLevelSeal)
            {
                if (m_obRootLevelSeal != null)
                {
                    m_obRootLevelSeal.SetActive(false);
                }
                if (m_obRootPeakLevelSeal != null)
                {
                    m_obRootPeakLevelSeal.SetActive(true);
                }
            }
            else
            {
                m_objRoot.SetActive(false);
            }
        }

        private void _FreshTime(System.Object iTarget)
        {
            // The millisecond difference is kept as a long, so a removal weeks away keeps its hours.
            // After the removal time it shows 00:00:00.
            long nTimeLeft = Model.RemoveSealTime - CGameMaster.Instance.CurServerTimeMS;
            if (m_labelLevelRemoveTime != null)
            {
                m_labelLevelRemoveTime.text = CTools.Get00_00_00TimeFormat(nTimeLeft);
            }
        }

        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);
            Setup();
        }

        private void OnClickPeakLevelSeal(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.TopGradeLogic.uiTopGradeLogic.Open();
        }

        private void OnClickLevelSeal(GameObject go)
        {
            // A new UiLevelSealLogic is created on every click.
            UiLevelSealLogic aLevelSealLogic = new UiLevelSealLogic();
            aLevelSealLogic.Open();
        }
    }
}
