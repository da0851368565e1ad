/*
 * Shows one mount hole's spirit stone state and the stones that can go into it, using
 * UiMountSpiritStoneLogic for data and for the two action buttons. SetNoEquipTips and
 * SetHasEquipTips store the hole in m_aMountHoleInfo and switch between the empty-hole tips, the
 * lock text and the equipped-stone panel. They then resize spiritStoneListControl, whose cell
 * callback SetMountPartList reads candidates for the stored hole, so the hole must be set before a
 * refresh. Init must run first, since it sets the logic, the button handlers and that callback.
 */
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine.UI;
using UnityEngine;

namespace RENLABEX.Ui 
{
    public class UiMountSpiritStonePartItemInfoPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("无镶嵌提示节点")]
        private GameObject noSpiritStoneTipsRoot;

        [SerializeField]
        [Header("有装备节点")]
        private UiMountSpiritStoneItemPanel hasSpiritStoneRoot;

        [SerializeField]
        [Header("装备无限列表")]
        private RENLABEXListControl spiritStoneListControl;

        [SerializeField]
        [Header("合成按钮")]
        private GameObject hechengBtn;

        [SerializeField]
        [Header("精炼按钮")]
        private GameObject jinglianBtn;

        [SerializeField]
        [Header("未解锁节点")]
        private GameObject unLockRoot;

        [SerializeField]
        [Header("未解锁文字")]
        private UILabel unLockLabel;

        [SerializeField]
        [Header("背包无装备节点")]
        private GameObject noHasSpiritStoneRoot;

        /// <summary>
        /// Hole currently shown; SetMountPartList reads it for both the candidate list and the
        /// equipped stone's GS.
        /// </summary>
        private CMountSpiritStoneHoleInfo m_aMountHoleInfo;

        private UiMountSpiritStoneLogic m_aMountRefitLogic;

        private List<UiEquipmentPropItemPanel> m_ltEquipPropItemPanel;

        /// <summary>
        /// Every item panel SetMountPartList has set up, each listed once; it is exposed through
        /// ltMountRefitItemPanel.
        /// </summary>
        private List<UiMountSpiritStoneItemPanel> m_ltMountRefitItemPanel;

        public override void Init()
        {
            base.Init();
            m_aMountRefitLogic = UiLogic as UiMountSpiritStoneLogic;
            if (hasSpiritStoneRoot != null)
            {
                hasSpiritStoneRoot.UiLogic = m_aMountRefitLogic;
                hasSpiritStoneRoot.Init();
            }
            UIEventListener.Get(hechengBtn).onClick = OnClickHeCheng;
            UIEventListener.Get(jinglianBtn).onClick = OnClickJingLian;


            if (spiritStoneListControl != null)
            {
                spiritStoneListControl.EventSetupObj = SetMountPartList;
            }

            m_ltMountRefitItemPanel = new List<UiMountSpiritStoneItemPanel>();
        }

        public override void Release()
        {
            UIEventListener.Get(hechengBtn).onClick = null;
            UIEventListener.Get(jinglianBtn).onClick = null;

            if (spiritStoneListControl != null)
            {
                spiritStoneListControl.Release(ReleaseListObj);
            }
            base.Release();
        }

        /// <summary>
        /// Stores the hole only when it carries a part item with model data; otherwise the earlier
        /// hole stays. No node is shown or hidden here.
        /// </summary>
        public void Setup(CMountSpiritStoneHoleInfo aHole)
        {
            CMountSpiritStonePartItemInfo partItem = aHole.PartItem;
            if (partItem == null || partItem.aModelData == null)
            {
                return;
            }
            m_aMountHoleInfo = aHole;
        }

        /// <summary>
        /// An open hole shows the empty tips. A closed hole shows the lock node with UnLockStr from
        /// the MountSpiritStoneData row keyed by HoleId; the Dict indexer throws
        /// KeyNotFoundException when no such row exists. noHasSpiritStoneRoot is shown only when
        /// the hole has no candidates.
        /// </summary>
        public void SetNoEquipTips(CMountSpiritStoneHoleInfo aHole)
        {
            m_aMountHoleInfo = aHole;

            if(m_aMountHoleInfo != null && m_aMountHoleInfo.Open)
            {
                CTools.SetActive(noSpiritStoneTipsRoot, true);
                CTools.SetActive(unLockRoot, false);
            }
            else
            {
                CTools.SetActive(noSpiritStoneTipsRoot, false);
                CTools.SetActive(unLockRoot, true);

                if(unLockLabel != null)
                {
                    MountSpiritStoneData data = AData<MountSpiritStoneData>.Dict[m_aMountHoleInfo.HoleId];
                    unLockLabel.text = data.UnLockStr;
                }
            }

            CTools.SetActive(hasSpiritStoneRoot.gameObject, false);

            int count = 0;

            if (m_aMountRefitLogic.GetMountSpiritStone(m_aMountHoleInfo.HoleId)!=null)
            {
                count = m_aMountRefitLogic.GetMountSpiritStone(m_aMountHoleInfo.HoleId).Count;
            }

            if (noHasSpiritStoneRoot != null)
            {
                CTools.SetActive(noHasSpiritStoneRoot, count == 0);
            }

            spiritStoneListControl.RefreshCellCount(count, true, true);
            spiritStoneListControl.Refresh();
        }

        /// <summary>
        /// Uses the stored hole only to pick between the tips and the lock node. The count is fixed
        /// at 0, so the list is emptied and noHasSpiritStoneRoot is shown when present.
        /// </summary>
        public void SetNoEquipTips()
        {
            if (m_aMountHoleInfo != null && m_aMountHoleInfo.Open)
            {
                CTools.SetActive(noSpiritStoneTipsRoot, true);
                CTools.SetActive(unLockRoot, false);
            }
            else if(m_aMountHoleInfo != null)
            {
                CTools.SetActive(noSpiritStoneTipsRoot, false);
                CTools.SetActive(unLockRoot, true);

                if (unLockLabel != null)
                {
                    MountSpiritStoneData data = AData<MountSpiritStoneData>.Dict[m_aMountHoleInfo.HoleId];
                    unLockLabel.text = data.UnLockStr;
                }
            }
            else
            {
                CTools.SetActive(noSpiritStoneTipsRoot, true);
                CTools.SetActive(unLockRoot, false);
            }

            CTools.SetActive(hasSpiritStoneRoot.gameObject, false);

            int count = 0;

            if (noHasSpiritStoneRoot != null)
            {
                CTools.SetActive(noHasSpiritStoneRoot, count == 0);
            }

            spiritStoneListControl.RefreshCellCount(count, true, true);
            spiritStoneListControl.Refresh();
        }

        /// <summary>
        /// Shows the equipped stone with its GS. When the hole has no part item it hands off to
        /// SetNoEquipTips(aHole) and returns, which hides the equipped panel again.
        /// </summary>
        public void SetHasEquipTips(CMountSpiritStoneHoleInfo aHole)
        {
            m_aMountHoleInfo = aHole;

            CTools.SetActive(noSpiritStoneTipsRoot, false);
            CTools.SetActive(hasSpiritStoneRoot.gameObject, true);

            if(aHole.PartItem != null)
            {
                hasSpiritStoneRoot.Setup(aHole.PartItem, aHole.PartItem.GS);
            }
            else
            {
                SetNoEquipTips(aHole);
                return;
            }


            int count = 0;

            if (m_aMountRefitLogic.GetMountSpiritStone(aHole.HoleId) != null)
            {
                count = m_aMountRefitLogic.GetMountSpiritStone(aHole.HoleId).Count;
            }

            if(noHasSpiritStoneRoot != null)
            {
                CTools.SetActive(noHasSpiritStoneRoot, count == 0);
            }

            spiritStoneListControl.RefreshCellCount(count, true, true);
            spiritStoneListControl.Refresh();
        }

        public List<UiMountSpiritStoneItemPanel> ltMountRefitItemPanel
        {
            get { return m_ltMountRefitItemPanel; }
        }

        /// <summary>
        /// Takes a pooled object or loads the prefab, runs Init on the panel every time, and sets
        /// it up with the candidate at nIndex plus the equipped stone's GS, or 0 for an empty hole.
        /// GetMountSpiritStone is indexed directly, so nIndex must stay below the count passed to
        /// RefreshCellCount.
        /// </summary>
        private GameObject SetMountPartList(int nIndex)
        {
            GameObject newObj = null;
            if (spiritStoneListControl != null && spiritStoneListControl.CellQueue.Count > 0)
            {
                newObj = spiritStoneListControl.CellQueue.Dequeue();
            }
            if (newObj == null)
            {
                newObj = m_aMountRefitLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_ConflictWindow/ConflictWindow_RightModel.prefab", spiritStoneListControl.transform);
            }
            if (newObj != null)
            {
                UiMountSpiritStoneItemPanel newPanel = newObj.GetComponent<UiMountSpiritStoneItemPanel>();

                newPanel.UiLogic = m_aMountRefitLogic;
                newPanel.Init();

                CMountSpiritStonePartItemInfo newPartItem = m_aMountRefitLogic.GetMountSpiritStone(m_aMountHoleInfo.HoleId)[nIndex] as CMountSpiritStonePartItemInfo;

                int aGs = 0;
                if (m_aMountHoleInfo.PartItem != null)
                {
                    aGs = m_aMountHoleInfo.PartItem.GS;
                }

                newPanel.Setup(newPartItem, aGs);
                // Each panel is added to this list once. Reused cells are already in it.
                if (!m_ltMountRefitItemPanel.Contains(newPanel))
                {
                    m_ltMountRefitItemPanel.Add(newPanel);
                }
            }
            return newObj;
        }

        private void RemoveMountList()
        {
            // ToolsForUI.ClearPanelList is reached only when both the panel list and UiLogic
            // exist.
            if (m_ltMountRefitItemPanel != null && UiLogic != null)
                ToolsForUI.ClearPanelList(ref m_ltMountRefitItemPanel, UiLogic);
        }

        public void SetShow(bool bShow)
        {
            this.gameObject.SetActive(bShow);
        }

        /// <summary>
        /// Both buttons only forward to the logic; no hole or stone is passed along.
        /// </summary>
        private void OnClickHeCheng(GameObject go)
        {
            m_aMountRefitLogic.OnClickHeCheng();
        }

        private void OnClickJingLian(GameObject go)
        {
            m_aMountRefitLogic.OnClickJingLian();
        }

        /// <summary>
        /// Gives a released cell back to the logic, matching AddPanelWithPathAndLoacalData in
        /// SetMountPartList.
        /// </summary>
        private void ReleaseListObj(GameObject obj)
        {
            m_aMountRefitLogic.RemovePanel(obj);
        }
    }
}
