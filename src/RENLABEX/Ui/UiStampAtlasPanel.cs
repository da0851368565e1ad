/*
 * Places stamp panels into fixed slots: each Stamp's template point, counted from 1, selects a
 * slot transform, and a panel loaded from strPath is created there, moved to the slot's origin and
 * configured. SetUp first releases the previously created panels through the logic; Close releases
 * them without creating new ones.
 */
using RENLABEX.Game;
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    //图集集
    public class UiStampAtlasPanel : NGUIPanelBase
    {
        /// <summary>
        /// Slot transforms indexed by the stamp's point minus one.
        /// </summary>
        [Tooltip("图集里的信息")]
        public List<Transform> m_ltStampParam;

        private List<GameObject> m_ltStamp;
        private BomberUiLogicBase m_uiLogic;

        public void SetUp(List<Stamp> stampAtlas, BomberUiLogicBase logic, string strPath)
        {
            m_uiLogic = logic;
            if (m_ltStamp == null)
            {
                m_ltStamp = new List<GameObject>();
            }
            else
            {
                // Existing panels are released through the logic before a fresh list is started.
                ToolsForUI.ClearObjList(ref m_ltStamp, m_uiLogic);
                m_ltStamp = new List<GameObject>();
            }
            if (m_ltStampParam != null && stampAtlas != null && strPath != null)
            {
                GameObject aStampUi = null;
                UiStampParamPanel aStampParam = null;
                int nStampIndex = -1;
                for (int i = 0; i < stampAtlas.Count; i++)
                {
                    // Point 1 maps to slot 0; a point of 0 or greater than the slot count gives an
                    // out-of-range index, and that stamp is skipped.
                    nStampIndex = stampAtlas[i].TemplateData.nPoint - 1;
                    if (nStampIndex < m_ltStampParam.Count && nStampIndex >= 0)
                    {
                        aStampUi = m_uiLogic.AddPanelWithPathAndLoacalData(strPath, m_ltStampParam[nStampIndex]);
                        if (aStampUi != null)
                        {
                            aStampUi.transform.localPosition = Vector2.zero;
                            aStampParam = aStampUi.GetComponent<UiStampParamPanel>();
                            if (aStampParam != null)
                            {
                                // The as cast passes null when the logic is not a UiStampLogic.
                                aStampParam.SetUp(stampAtlas[i], m_uiLogic as UiStampLogic);
                            }
                            m_ltStamp.Add(aStampUi);
                        }
                    }
                }
            }
        }

        public void Close()
        {
            ToolsForUI.ClearObjList(ref m_ltStamp, m_uiLogic);
        }
    }
}
