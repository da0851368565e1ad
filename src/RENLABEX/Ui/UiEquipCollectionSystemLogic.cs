/*
 * Backs the suit upgrade window of the equipment collection system: it loads its main window and
 * panel prefabs and keeps track of the selected suit. The selection rule matches the suit list
 * window. An id from AnalyseParas is consumed once by GetCurSuitInfo; otherwise the previous
 * selection stays if it is still listed, else the first suit is used. OpenCollectionSystemBag
 * resolves the current suit this way and passes it to the devour bag logic held by the collection
 * system, which then lists items for that suit.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 装备图纸吞噬界面：套装升星、重铸，从这里打开吞噬背包
    /// </summary>
    public class UiEquipCollectionSystemLogic : UiFrameViewLogic
    {
        private const string strMainPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/ui_Collect_DevourWindow.prefab";
        private const string strSuitLevelPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_MainWindow_SiutLevelModel.prefab";
        private const string strDownPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_Main_DownModel.prefab";
        private const string strSmallItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        public delegate void DelegateChangeSelectSuit();
        public DelegateChangeSelectSuit EventChangeSelectSuit;

        private CMoudlePlay m_iMoudlePlay;
        private CCollectionSystemSuitItem m_curSuitInfo;
        // 打开时要定位的套装
        private int m_nOpenSuitId;

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiEquipCollectionSystemLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// 装备收集系统
        /// </summary>
        public CCollectionSystem SystemInfo
        {
            // Evaluated on every access, so the suit list is always the collection system's
            // current one.
            get { return m_iMoudlePlay.LogicCollectionSystem.EquipSystemInfo; }
        }

        /// <summary>
        /// 当前选中的套装，改变时通知各套装项
        /// </summary>
        public CCollectionSystemSuitItem CurSuitInfo
        {
            get { return m_curSuitInfo; }
            set
            {
                // GetCurSuitInfo writes the field directly, so only assignments through this
                // property raise the event.
                m_curSuitInfo = value;
                if (EventChangeSelectSuit != null)
                {
                    EventChangeSelectSuit();
                }
            }
        }

        /// <summary>
        /// 打开时定位的套装，其次是上次选中的套装，否则第一个套装
        /// </summary>
        public CCollectionSystemSuitItem GetCurSuitInfo()
        {
            if (SystemInfo == null || SystemInfo.CollectionSystemSuitList == null || SystemInfo.CollectionSystemSuitList.Count == 0)
            {
                return null;
            }
            List<CCollectionSystemSuitItem> ltSuit = SystemInfo.CollectionSystemSuitList;
            if (m_nOpenSuitId > 0)
            {
                CCollectionSystemSuitItem aOpenSuit = ltSuit.Find(item => item.SuitId == m_nOpenSuitId);
                // Cleared even when no suit matches, so a stale id is not applied on a later call.
                m_nOpenSuitId = 0;
                if (aOpenSuit != null)
                {
                    m_curSuitInfo = aOpenSuit;
                }
            }
            if (m_curSuitInfo == null || !ltSuit.Contains(m_curSuitInfo))
            {
                // For example, with two suits listed and a remembered suit that is not among them,
                // the suit at index 0 is chosen.
                m_curSuitInfo = ltSuit[0];
            }
            return m_curSuitInfo;
        }

        /// <summary>
        /// 打开吞噬背包，吞噬当前选中的套装
        /// </summary>
        public void OpenCollectionSystemBag()
        {
            // Going through GetCurSuitInfo also consumes a pending open id and sets a selection if
            // none was made yet.
            CCollectionSystemSuitItem aSuitInfo = GetCurSuitInfo();
            if (aSuitInfo == null)
            {
                // With no suits the bag is not opened.
                return;
            }
            m_iMoudlePlay.LogicCollectionSystem.UiEquipCollectionSystemBagLogic.Open(aSuitInfo);
        }

        /// <summary>
        /// 第一个参数是要定位的套装ID
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            // The second parameter is passed only to the base class.
            m_nOpenSuitId = nPara1;
        }

        public override void Open()
        {
            // The main window is loaded as a UI resource; the suit level, bottom and small item
            // prefabs are loaded as panels.
            AddNeedResources(strMainPath, TUiResourceType.EUi, false);
            AddNeedResources(strSuitLevelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strDownPath, TUiResourceType.EPanel, false);
            AddNeedResources(strSmallItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_EquipCollectionDevourWnd;
        }
    }
}
