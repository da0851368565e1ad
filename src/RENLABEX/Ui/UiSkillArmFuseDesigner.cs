/*
 * Keeps the fuse window's star trays and decompose list in step with the play module. Init wires
 * the tray panels, buttons and toggles and subscribes four MoudlePlay events, which Release
 * removes. ShowFinished then draws both parts from the role's current arm info. A fuse success
 * only sets a flag; the next bag update clears it, opens the success window and rebuilds the list.
 * The list is torn down and rebuilt whole on every refresh, and its panels are tracked in
 * m_ltArmItems so they can be released.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer for the emblem fuse window (UiSkillArmFuseLogic): the role's star trays, one UiSkillArmStarTrayPanel each
    /// in the order of their ids; a tray clicked opens the pay window on it with the cost of lighting every unlit tray.
    /// The fuse button fuses the lit trays (FuseArm), whose emblem the success window shows (EventArmFuseSuccess, then the
    /// bag's update with lastAddArmInfo); the decompose part lists the bag's emblems of the qualities ticked (a toggle a
    /// quality from white, GetAllSellItemsByQuality, an ItemModel panel each), which its button decomposes (EecomposeArm,
    /// EventArmDespose). The exchange button trades the lit trays for essence (ExchangeOfEssence).
    /// </summary>
    public class UiSkillArmFuseDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// RefreshStarTrays matches these panels to ltStarTrayInfo by index, so the order of this
        /// list decides which data each panel shows.
        /// </summary>
        [SerializeField]
        [Header("星盘")]
        private List<UiSkillArmStarTrayPanel> m_ltStarTrays = new List<UiSkillArmStarTrayPanel>();

        [SerializeField]
        [Header("融合按钮")]
        private GameObject m_uiFuseBtn;

        /// <summary>
        /// The toggle at index i stands for quality E_Quality_White + i, so the order of this list
        /// sets which quality each toggle filters.
        /// </summary>
        [SerializeField]
        [Header("分解品质，从白色起")]
        private List<UIToggle> m_ltQualityToggles = new List<UIToggle>();

        [SerializeField]
        [Header("分解列表")]
        private UITable m_uiArmTable;

        [SerializeField]
        [Header("分解按钮")]
        private GameObject m_uiDecomposeBtn;

        [SerializeField]
        [Header("精华兑换按钮")]
        private GameObject m_uiExchangeBtn;

        private UiSkillArmFuseLogic m_iLogic;

        /// <summary>
        /// Holds the item panels of the current decompose list. They are released and removed on
        /// each rebuild and on Release.
        /// </summary>
        private List<UiSkillArmBagItemPanel> m_ltArmItems = new List<UiSkillArmBagItemPanel>();

        // 融合成功后等背包更新再打开成功界面
        private bool m_bFused;

        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiSkillArmFuseLogic;
            // Each tray gets UiLogic before its Init, and its click is routed to OnClickStarTray.
            for (int i = 0; i < m_ltStarTrays.Count; ++i)
            {
                m_ltStarTrays[i].UiLogic = UiLogic;
                m_ltStarTrays[i].Init();
                m_ltStarTrays[i].EventClickStarTray = OnClickStarTray;
            }
            m_iLogic.MoudlePlay.EventStarTrayInfoUpdate += RefreshStarTrays;
            m_iLogic.MoudlePlay.EventArmFuseSuccess += OnArmFuseSuccess;
            m_iLogic.MoudlePlay.EventArmBagInfoUpdate += OnArmBagInfoUpdate;
            // EventArmDespose carries no arguments, since the parameterless RefreshArmList is
            // attached to it directly.
            m_iLogic.MoudlePlay.EventArmDespose += RefreshArmList;
            if (m_uiFuseBtn != null)
            {
                UIEventListener.Get(m_uiFuseBtn).onClick = OnClickFuse;
            }
            if (m_uiDecomposeBtn != null)
            {
                UIEventListener.Get(m_uiDecomposeBtn).onClick = OnClickDecompose;
            }
            if (m_uiExchangeBtn != null)
            {
                UIEventListener.Get(m_uiExchangeBtn).onClick = OnClickExchange;
            }
            for (int i = 0; i < m_ltQualityToggles.Count; ++i)
            {
                // A click on any quality toggle rebuilds the list from the values of all toggles,
                // not only the clicked one.
                UIEventListener.Get(m_ltQualityToggles[i].gameObject).onClick = OnClickQuality;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The first draw reads the role's stored arm info instead of waiting for an update
            // event.
            RefreshStarTrays(m_iLogic.MoudlePlay.RoleInfo.SkillInfo.AllArmInfo.ltStarTrayInfo);
            RefreshArmList();
        }

        public override void Release()
        {
            m_iLogic.MoudlePlay.EventStarTrayInfoUpdate -= RefreshStarTrays;
            m_iLogic.MoudlePlay.EventArmFuseSuccess -= OnArmFuseSuccess;
            m_iLogic.MoudlePlay.EventArmBagInfoUpdate -= OnArmBagInfoUpdate;
            m_iLogic.MoudlePlay.EventArmDespose -= RefreshArmList;
            ClearArmList();
            // The pending fuse flag is dropped, so a later open starts without a success window
            // waiting.
            m_bFused = false;
            for (int i = 0; i < m_ltStarTrays.Count; ++i)
            {
                m_ltStarTrays[i].Release();
            }
            base.Release();
        }

        /// <summary>
        /// 刷新星盘
        /// </summary>
        private void RefreshStarTrays(List<CStarTrayInfo> ltInfo)
        {
            // Trays and infos are paired by index, stopping at the shorter list. For example, 4
            // trays with 3 infos leave the fourth tray as it was.
            for (int i = 0; i < m_ltStarTrays.Count && i < ltInfo.Count; ++i)
            {
                m_ltStarTrays[i].SetUp(ltInfo[i]);
            }
        }

        /// <summary>
        /// 点击星盘：打开点亮界面
        /// </summary>
        private void OnClickStarTray(CStarTrayInfo info)
        {
            int totalCost = 0;
            List<CStarTrayInfo> ltInfo = m_iLogic.MoudlePlay.RoleInfo.SkillInfo.AllArmInfo.ltStarTrayInfo;
            for (int i = 0; i < ltInfo.Count; ++i)
            {
                // Every tray whose starTrayNum is 0 adds its first cost entry, whichever tray was
                // clicked. For example, trays at 0, 2 and 0 with costs 10, 20 and 30 give 40.
                if (ltInfo[i].starTrayNum == 0)
                {
                    totalCost += ltInfo[i].ArmGadAstrolabe.itemCost[0].nValue;
                }
            }
            // The clicked tray and that total go to the pay window together.
            m_iLogic.MoudlePlay.UiSkillArmStarPayLightUpLogic.Open(info, totalCost);
        }

        /// <summary>
        /// 融合点亮的星盘
        /// </summary>
        private void OnClickFuse(GameObject go)
        {
            m_iLogic.FuseArm();
        }

        /// <summary>
        /// 精华兑换
        /// </summary>
        private void OnClickExchange(GameObject go)
        {
            m_iLogic.ExchangeOfEssence();
        }

        private void OnArmFuseSuccess()
        {
            // Only marks the fuse; the success window waits for the bag update and opens with
            // lastAddArmInfo as it is read at that point.
            m_bFused = true;
        }

        /// <summary>
        /// 背包更新：融合后打开成功界面显示融合出的纹章，并刷新分解列表
        /// </summary>
        private void OnArmBagInfoUpdate(List<CArmItemInfo> ltArmItemInfo)
        {
            // The flag is cleared before opening, so only one success window follows each fuse. A
            // bag update without a fuse just rebuilds the list.
            if (m_bFused)
            {
                m_bFused = false;
                m_iLogic.MoudlePlay.UiSkillArmFuseSuccessLogic.Open(m_iLogic.MoudlePlay.RoleInfo.SkillInfo.AllArmInfo.lastAddArmInfo);
            }
            RefreshArmList();
        }

        private void OnClickQuality(GameObject go)
        {
            RefreshArmList();
        }

        /// <summary>
        /// 分解列表：勾选品质的纹章
        /// </summary>
        private void RefreshArmList()
        {
            // The old panels are always released first, so each refresh starts from an empty
            // table.
            ClearArmList();
            List<E_Quality> ltQuality = new List<E_Quality>();
            for (int i = 0; i < m_ltQualityToggles.Count; ++i)
            {
                if (m_ltQualityToggles[i].value)
                {
                    // For example, ticking toggles 0 and 2 gives White and White + 2. With no
                    // toggle ticked, an empty list is passed.
                    ltQuality.Add((E_Quality)(i + (int)E_Quality.E_Quality_White));
                }
            }
            List<CArmItemInfo> ltArm = m_iLogic.GetAllSellItemsByQuality(ltQuality);
            // A null table or a null result builds no panels.
            for (int i = 0; m_uiArmTable != null && ltArm != null && i < ltArm.Count; ++i)
            {
                GameObject obj = m_iLogic.AddPanelWithPathAndLoacalData(UiSkillArmFuseLogic.const_strArmItemPath, m_uiArmTable.transform);
                // A failed load, or a prefab without UiSkillArmBagItemPanel, is skipped and not
                // tracked.
                UiSkillArmBagItemPanel aPanel = obj != null ? obj.GetComponent<UiSkillArmBagItemPanel>() : null;
                if (aPanel != null)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    aPanel.SetItem(ltArm[i]);
                    m_ltArmItems.Add(aPanel);
                }
            }
            if (m_uiArmTable != null)
            {
                // Reposition runs even when the list is empty, so the cleared table is laid out
                // again.
                m_uiArmTable.Reposition();
            }
        }

        private void ClearArmList()
        {
            for (int i = 0; i < m_ltArmItems.Count; ++i)
            {
                m_ltArmItems[i].Release();
                // Each panel is released before its object is handed back to the logic.
                m_iLogic.RemovePanel(m_ltArmItems[i].gameObject);
            }
            m_ltArmItems.Clear();
        }

        /// <summary>
        /// 分解列表中的纹章，每个纹章及其数量
        /// </summary>
        private void OnClickDecompose(GameObject go)
        {
            Dictionary<int, int> dic = new Dictionary<int, int>();
            // The counts come from the logic's ArmList, not from the panels shown.
            List<CArmItemInfo> ltArm = m_iLogic.ArmList;
            for (int i = 0; ltArm != null && i < ltArm.Count; ++i)
            {
                int nCount;
                // TryGetValue leaves nCount at 0 for a new id, so ids 5, 5 and 7 give {5: 2, 7:
                // 1}.
                dic.TryGetValue(ltArm[i].nArmId, out nCount);
                dic[ltArm[i].nArmId] = nCount + 1;
            }
            // A null or empty ArmList sends no request.
            if (dic.Count > 0)
            {
                m_iLogic.EecomposeArm(dic);
            }
        }
    }
}
