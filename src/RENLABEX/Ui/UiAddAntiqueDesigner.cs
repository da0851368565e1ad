/*
 * Shows a sliding side window that lists antique items as clickable cells, each built from a
 * prefab under a UITable. Init activates the object and caches the logic. ShowFinished fills the
 * list and then calls PlayTweedPos, which switches on m_IsTweenPos between sliding the window open
 * and sliding it back. Closing waits for the animation: the reverse slide registers TweenPosEnd on
 * the tween's onFinished. TweenPosEnd closes the logic and runs Release, which detaches that
 * callback, hides the object and frees the cells.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiAddAntiqueDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UITable m_aListControl;       // 古董列表table
        [SerializeField]
        private TweenPosition m_tweenPos; // 右侧界面 掌宽打开的效果
        private UiAddAntiqueLogic m_uiLogic;
        private List<UiAddAntiquePanel> m_antiqueList;

        /// <summary>
        /// True while the window is open. PlayTweedPos flips it on each call, so the first call
        /// opens the window and the next one closes it.
        /// </summary>
        private bool m_IsTweenPos = false;// 是否展开窗口  

        private EventDelegate m_aEventDelegate;// 动画关闭回调
        public override void Init()
        {
            this.gameObject.SetActive(true);
            m_IsTweenPos = false;
            m_uiLogic = (UiAddAntiqueLogic)base.UiLogic;
            base.Init();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
            List<CItemBaseInfo> m_antique = null;
            AddAntiqueModel(m_antique);
            PlayTweedPos();
        }

        public override void Release()
        {
            // Detaching the close callback here stops a later finish of the tween from calling
            // TweenPosEnd again after the panel is released.
            m_tweenPos.RemoveOnFinished(m_aEventDelegate);
            m_aEventDelegate = null;
            base.Release();
            this.gameObject.SetActive(false);
            ToolsForUI.ClearPanelList<UiAddAntiquePanel>(ref m_antiqueList, m_uiLogic);
        }
        public void TweenPosEnd()
        {
            UiLogic.Close();
            this.Release();
        }
        public void PlayTweedPos()
        {
            if (m_tweenPos == null)
            {
                return;
            }

            if (!m_IsTweenPos)
            {
                // A close callback left over from an earlier reverse slide is removed before
                // opening. Otherwise the end of the forward slide would close the window.
                if (m_aEventDelegate != null)
                {
                    m_tweenPos.RemoveOnFinished(m_aEventDelegate);
                    m_aEventDelegate = null;
                }
                m_tweenPos.PlayForward();
                m_IsTweenPos = true;
            }
            else
            {
                // The callback is added before PlayReverse so that it is in place when the reverse
                // slide reaches its end.
                m_aEventDelegate = EventDelegate.Add(m_tweenPos.onFinished, TweenPosEnd);
                m_IsTweenPos = false;
                m_tweenPos.PlayReverse();
            }
        }
        public void OnClickAntique(CItemBaseInfo date)
        {
            if (m_IsTweenPos && date != null && date is CAntiqueItemInfo)
            {
            }
        }
        public void AddAntiqueModel(List<CItemBaseInfo> m_antique)
        {
            // A null list leaves the existing cells untouched. Only a non-null list replaces them.
            if (m_aListControl == null || m_antique == null)
            {
                return;
            }

            if (m_antique != null)
            {
                ToolsForUI.ClearPanelList<UiAddAntiquePanel>(ref m_antiqueList, m_uiLogic);
            }

            m_antiqueList = new List<UiAddAntiquePanel>();

            for (int i = 0; i < m_antique.Count; i++)
            {
                GameObject aGameObject = null;

                // If the load or the component lookup fails, the loop stops at that item. Cells
                // built so far stay in m_antiqueList, and the table is not repositioned.
                aGameObject = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_EnshrineWindow/Antique_SelectcWindow_AntiqueModel.prefab", m_aListControl.transform);
                if (aGameObject == null)
                {
                    return;
                }

                var cellPanel = aGameObject.GetComponent<UiAddAntiquePanel>();

                if (cellPanel == null)
                {
                    UiLogic.RemovePanel(aGameObject);
                    return;
                }
                cellPanel.UiLogic = UiLogic;
                cellPanel.Setup(m_antique[i]);
                cellPanel.Init();

                // Assigning this after Init works because the cell reads m_eventAntique only when
                // its box is clicked.
                cellPanel.m_eventAntique = this.OnClickAntique;

                m_antiqueList.Add(cellPanel);
            }

            m_aListControl.Reposition();
        }
    }
}
