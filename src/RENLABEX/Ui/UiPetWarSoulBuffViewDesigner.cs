/*
 * Shows the list of soul bonuses held in the logic's AllSoulViewListInfo. ShowFinished calls
 * RefreshUI, which switches between the filled root and the empty root and, when there are
 * entries, hands the count to a recycling list control through InitPetList. The list control then
 * calls SetUpObj for each index it needs, and Release returns every cell through
 * ReleaseListControl.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    //战魂加成用面板
    public class  UiPetWarSoulBuffViewDesigner: NGUIDesignerBase
    {
        #region 属性
        [SerializeField]
        [Tooltip("有战魂根节点")]
        private GameObject m_uiHavePetSoulRoot;
        [SerializeField]
        [Tooltip("没有战魂根节点")]
        private GameObject m_uiNoPetSoulRoot;
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_closeBtn;
        [SerializeField]
        [Tooltip("战魂查看无限列表")]
        private RENLABEXListControl m_soulBuffViewTable;

        private UiPetWarSoulBuffViewLogic m_uiLogic;
        #endregion

        #region 方法
        /// <summary>
        /// If UiLogic is not the expected logic type, Init returns before binding the close button
        /// and before base.Init.
        /// </summary>
        public override void Init()
        {
            m_uiLogic = UiLogic as UiPetWarSoulBuffViewLogic;
            if (m_uiLogic == null)
                return;

            ToolsForUI.AddClickEvent(m_closeBtn, Close);

            base.Init();
        }

        public override void ShowFinished()
        {
            RefreshUI();

            base.ShowFinished();
        }

        public void RefreshUI()
        {
            // With zero entries only the empty root is shown and the list control is never filled.
            if(m_uiLogic.AllSoulViewListInfo.Count <= 0)
            {
                CommonDesigner.SetObjectVisable(m_uiHavePetSoulRoot,false);
                CommonDesigner.SetObjectVisable(m_uiNoPetSoulRoot,true);

            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiHavePetSoulRoot,true);
                CommonDesigner.SetObjectVisable(m_uiNoPetSoulRoot,false);

                InitPetList();
            }
        }


        //无限滚动列表
        public void InitPetList(bool bRefresh = false)
        {
            if (m_soulBuffViewTable != null && m_uiLogic.AllSoulViewListInfo.Count > 0)
            {
                m_soulBuffViewTable.EventSetupObj = SetUpObj;
                // Both flags are the inverse of bRefresh. A first build passes true for both, and
                // a refresh passes false for both.
                m_soulBuffViewTable.RefreshCellCount(m_uiLogic.AllSoulViewListInfo.Count, !bRefresh, !bRefresh);

            }
        }
        /// <summary>
        /// Supplies the cell for one list index. A cell queued by the list control is reused first,
        /// and a new one is loaded from the prefab only when the queue is empty.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject aInstance = null;

            try
            {
                if (m_soulBuffViewTable.CellQueue.Count > 0)
                {
                    aInstance = m_soulBuffViewTable.CellQueue.Dequeue();
                }
                else
                {
                    aInstance = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostBuffWindow_GhostModel.prefab",
                        m_soulBuffViewTable.transform);
                }

                if (aInstance == null)
                    return null;

                UiPetWarSoulBuffViewPanel panel = aInstance.GetComponent<UiPetWarSoulBuffViewPanel>();

                // A loaded object without the panel component is removed again, and null is
                // returned so the list gets no half-built cell.
                if (panel == null)
                {
                    UiLogic.RemovePanel(aInstance);
                    return null;
                }
                // UiLogic is assigned before Init and SetUp because both run against it.
                panel.UiLogic = UiLogic;
                panel.Init();

                panel.SetUp(m_uiLogic.AllSoulViewListInfo[nIndex]);
                panel.transform.localPosition = Vector3.zero;
            }
            catch (System.Exception)
            {
                // Any exception is logged with the index and the entry count, and the instance
                // obtained so far is still returned. For example, an index of 5 with a count of 5
                // points to an out-of-range request.
                Debug.LogError("  nIndex: " + nIndex + "  m_uiLogic.AllSoulViewListInfo.length:" + m_uiLogic.AllSoulViewListInfo.Count);
            }
            return aInstance;
        }

        public override void Release()
        {
            if (m_soulBuffViewTable != null)
            {
                m_soulBuffViewTable.Release(ReleaseListControl);
            }
            base.Release();
        }

        /// <summary>
        /// Each cell's panel is released before the object itself is removed through the logic.
        /// </summary>
        void ReleaseListControl(GameObject aObj)
        {
            UiPetWarSoulBuffViewPanel _item = aObj.GetComponent<UiPetWarSoulBuffViewPanel>();
            if (_item != null)
                _item.Release();
            m_uiLogic.RemovePanel(aObj);
        }

        #endregion
    }
}
