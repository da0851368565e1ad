/*
 * Shows a second-level rank entry that, when clicked, makes its rank the active one in the shared
 * list logic and requests that rank's list. The request goes through the designer when SetData
 * supplied one and straight to the logic otherwise. The designer is then refreshed and the toggle
 * forced on.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiRankBookMarkTwoPanel : NGUIPanelBase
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

        UiCommonRankListDesigner m_aCommonRankListDesigner;

        string sName = string.Empty;

        E_Rank m_ERank = E_Rank.E_LEVEL;



        public override void Init()
        {
            m_Logic = (UiCommonRankListLogic)UiLogic;

            base.Init();
        }

        /// <summary>
        /// Toggle按钮
        /// </summary>
        public void BoxToggle(GameObject go)
        {
            // The rank is set before the request, so the fetched list and the row formatting both
            // use this entry's rank.
            m_Logic.rank = m_ERank;

            if (m_aCommonRankListDesigner == null)
            {
                m_Logic.SendToRequestRankList();
            }
            else
            {
                m_aCommonRankListDesigner.SetCampAndSendToRequestRankList();
            }
            if (m_aCommonRankListDesigner != null)
            {
                m_aCommonRankListDesigner.SetRefresh();
            }

            m_uiBoxToggle.Set(true);
        }

        public void SetData(int Name, E_Rank ERank, UiCommonRankListDesigner aCommonRankListDesigner)
        {
            // When the text ID is missing, sName keeps its earlier value, which is empty on a new
            // panel.
            if (AData<TxtData>.Dict.ContainsKey(Name))
            {
                sName = AData<TxtData>.Dict[Name].Txt;
            }
            if (m_uiBoxToggle != null)
            {
                m_uiBoxToggle.startsActive = false;
            }
            this.m_uiLabel.text = sName;
            this.m_uiSelectlabel.text = sName;
            this.m_ERank = ERank;
            this.m_aCommonRankListDesigner = aCommonRankListDesigner;

            // The click handler is hooked here rather than in Init, so an entry only responds once
            // it has data.
            UIEventListener.Get(m_uiBoxToggle.gameObject).onClick = BoxToggle;
        }

        public override void Release()
        {
            UIEventListener.Get(m_uiBoxToggle.gameObject).onClick = null;
            // Clearing the toggle on release lets a reused entry start unselected.
            m_uiBoxToggle.Set(false);
            base.Release();
        }
    }
}
