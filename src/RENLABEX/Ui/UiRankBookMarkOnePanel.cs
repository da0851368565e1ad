/*
 * Shows a first-level rank category that expands into a column of second-level entries. A toggle
 * click releases and removes the current children, then flips selection through SetSelect. On
 * selecting, ToolsForUI.AddPanelList builds one child per text ID, and RankBookMarkTwoPanelCall
 * places and fills each one. SetData must run before any click, since it supplies the child list
 * and the designer. Every change in selection is reported through the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiRankBookMarkOnePanel : NGUIPanelBase
    {

        [SerializeField]
		[Tooltip("Toggle按钮")]
		UIToggle m_uiBoxToggle;

		[SerializeField]
		[Tooltip("名字1")]
		UILabel m_uiLabel;

        [SerializeField]
        [Tooltip("名字2")]
        UILabel m_uiSelectlabel;

        UiCommonRankListLogic m_Logic;

        bool m_bSelectFlag;

        /// <summary>
        /// Setting SelectFlag only changes the stored flag; unlike SetSelect it leaves the toggle,
        /// the children and the callback untouched.
        /// </summary>
        public bool SelectFlag
        {
            get { return m_bSelectFlag; }
            set { m_bSelectFlag = value; }
        }

        string sName = string.Empty;

        /// <summary>
        /// Index of the child that is auto-clicked on the next expansion; once it fires it returns
        /// to 0, so later expansions select the first child.
        /// </summary>
        public int nSelectIndex = 0;

        /// <summary>
        /// Parallel lists: text ID i pairs with rank i, so both need an entry for every child that
        /// is built.
        /// </summary>
        List<int> arrTipsName = new List<int>();
        List<E_Rank> arrTipsRank = new List<E_Rank>();

        List<UiRankBookMarkTwoPanel> m_arrRankBookMarkTwoPanel = new List<UiRankBookMarkTwoPanel>();

        public delegate void DelegateBack(GameObject go);

        DelegateBack m_Back;

        UiCommonRankListDesigner m_aCommonRankListDesigner;


        public override void Init()
        {
            UIEventListener.Get(m_uiBoxToggle.gameObject).onClick = BoxToggle;
            
            m_Logic = (UiCommonRankListLogic)UiLogic;

            base.Init();
        }

        public void BoxToggle(GameObject go)
        {
            for (int i = 0; i < m_arrRankBookMarkTwoPanel.Count; i++)
            {
                m_arrRankBookMarkTwoPanel[i].Release();
                m_Logic.RemovePanel(m_arrRankBookMarkTwoPanel[i].gameObject);
            }
            m_arrRankBookMarkTwoPanel.Clear();

            SetSelect(!m_bSelectFlag);
            // The parameter is overwritten, so the clicked object is ignored; the position reset
            // runs only when the toggle ends up deselected.
            go = m_uiBoxToggle.gameObject;
            if (go && !m_bSelectFlag)
            {
                m_aCommonRankListDesigner.RestPositionTwo();
            }
        }

        void RankBookMarkTwoPanelCall(UiRankBookMarkTwoPanel aPanel, int nIndex)
        {
            // Children stack downward 60 units apart below this entry: index 0 sits at y -60 and
            // index 2 at y -180.
            aPanel.transform.localPosition = new Vector3(0, -(float)(nIndex + 1) * 60, 0);
            aPanel.SetData(arrTipsName[nIndex], arrTipsRank[nIndex],m_aCommonRankListDesigner);
            if (nIndex == nSelectIndex)
            {
                aPanel.BoxToggle(null);
                nSelectIndex = 0;
            }
        }
        public void SetData(string Name,
            List<int> TipsName,
            List<E_Rank> TipsRank,
            ref List<UiRankBookMarkTwoPanel> RankBookMarkTwoPanel,
            DelegateBack back,
            UiCommonRankListDesigner aCommonRankListDesigner
            )
        {
            this.sName = Name;
            this.arrTipsName = TipsName;
            this.m_uiLabel.text = sName;
            this.m_uiSelectlabel.text = sName;
            this.m_arrRankBookMarkTwoPanel = RankBookMarkTwoPanel;
            this.m_Back = back;
            this.m_aCommonRankListDesigner = aCommonRankListDesigner;
            this.arrTipsRank = TipsRank;

            SetSelect(false);
        }

        public override void Release()
        {
            UIEventListener.Get(m_uiBoxToggle.gameObject).onClick = null;
            base.Release();
        }

        public void SetSelect(bool _select)
        {
            m_uiBoxToggle.Set(_select);

            // The toggle is always set visually, but an unchanged flag builds no children and
            // fires no callback, so SetData on a fresh panel stays silent.
            if (m_bSelectFlag == _select)
            {
                return;
            }
            m_bSelectFlag = _select;
            if (m_bSelectFlag)
            {
                ToolsForUI.AddPanelList<UiRankBookMarkTwoPanel>(ref m_arrRankBookMarkTwoPanel, m_Logic, arrTipsName.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/CommonRankList_ClassifyList2.prefab",
                    transform.transform,
                    RankBookMarkTwoPanelCall);
            }
            if (m_Back != null)
            {
                m_Back(gameObject);
            }

        }
    }
}
