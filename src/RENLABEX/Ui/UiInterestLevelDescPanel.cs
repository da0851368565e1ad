/*
 * Acts as one row in the detail window's level list. Setup stores the level data and description
 * index, shows the level label and the text for arrDesID[nIdx], and shows the goto marker only
 * when arrGoParaBtn has an entry at that index. A click anywhere on the row passes the stored data
 * and index through EventClickGoto, so the handler's result depends on the last Setup.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 功能：详情界面副职业等级相关说明
    /// </summary>
    public class UiInterestLevelDescPanel : NGUIPanelBase
    {

        public UILabel m_uiLabelLevel;

        public UILabel m_uiLabelDesc;

        public GameObject m_objGoto;

        /// <summary>
        /// The owner sets this after Init. The row raises it on click and does not act on the click
        /// itself.
        /// </summary>
        public DelegateClickGoto EventClickGoto;

        RENLABEX.Data.InterestLevelData m_aInterestLevelData;

        int m_nIdx;


        public override void Init()
        {
            base.Init();
            // The click is bound to the row's root object, so the whole row is clickable even when
            // the goto marker is hidden.
            ToolsForUI.AddClickEvent(gameObject, OnClickGoTo);
        }

        void OnClickGoTo(GameObject go)
        {
            if (EventClickGoto != null)
            {
                EventClickGoto(m_aInterestLevelData, m_nIdx);
            }
        }

        public override void Release()
        {
            // Clearing the handler stops a released row from calling back into its owner.
            EventClickGoto = null;
            m_aInterestLevelData = null;
            m_nIdx = 0;
            base.Release();
        }

        public delegate void DelegateClickGoto(RENLABEX.Data.InterestLevelData aInterestLevelData, int nIdx);

        public RENLABEX.Data.InterestLevelData InterestLevelData
        {
            get
            {
                return m_aInterestLevelData;
            }
        }

        public int Idx
        {
            get
            {
                return m_nIdx;
            }
        }

        public void Setup(RENLABEX.Data.InterestLevelData aInterestLevelData, int nIdx)
        {
            m_aInterestLevelData = aInterestLevelData;
            m_nIdx = nIdx;

            if (m_uiLabelLevel != null)
            {
                m_uiLabelLevel.text = CTools.GetTextByStrID(90161069, aInterestLevelData.level);
            }

            if (m_uiLabelDesc != null && aInterestLevelData.arrDesID != null)
            {
                RENLABEX.Data.TxtData aTxtData = null;
                // A missing text entry gives an empty label instead of an error.
                RENLABEX.Data.TxtData.Dict.TryGetValue(aInterestLevelData.arrDesID[nIdx], out aTxtData);

                m_uiLabelDesc.text = aTxtData!=null ? aTxtData.Txt : string.Empty;
            }

            if (m_objGoto != null)
            {
                // Hidden first, so a reused row does not keep the marker from an earlier Setup.
                // For example, with two goto entries, index 2 stays hidden.
                m_objGoto.SetActive(false);
                if (aInterestLevelData.arrGoParaBtn != null && aInterestLevelData.arrGoParaBtn.Length > nIdx)
                {
                    m_objGoto.SetActive(true);
                }
            }
        }
    }
}
