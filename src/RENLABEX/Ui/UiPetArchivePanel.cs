/*
 * Draws one archive group: a quality header and a grid of small item icons, one per archive entry,
 * with the background stretched to fit the grid. SetUp stores the group and shows one of two
 * header slots, chosen by archive type, then builds the grid. RefreshPetList rebuilds the grid
 * from the same stored group, and Release clears the icons. PetArchiveModel is one header slot; it
 * shows or hides the quality switch and fills in the group name and quality icon.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiPetArchivePanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("宠物的图集模型挂点")]
        private PetArchiveModel m_PetModelArchive;

        [SerializeField]
        [Tooltip("不是宠物的图集模型挂点")]
        private PetArchiveModel m_petOtherArchive;

        [SerializeField]
        [Tooltip("挂点的刷新")]
        private UITable m_uiTable;

        [SerializeField]
        [Tooltip("刷新锚点")]
        private UIWidget[] m_uiRefreshAnchor;

        [SerializeField]
        [Tooltip("背景大小")]
        private UIWidget m_uiBgWidget;

        //品质
        public ArchiveGroup m_ArchiveGroup;

        private List<UiCommonSmallItemPanel> m_arrPetArchivePanel;

        public void SetUp(ArchiveGroup archiveGroup, PetArchiveType eType)
        {
            m_ArchiveGroup = archiveGroup;

            // Pets and eggs show the header in m_PetModelArchive and hide m_petOtherArchive, while
            // helpers and rides do the opposite. Any other type configures neither slot but still
            // builds the grid.
            switch(eType)
            {
                case PetArchiveType.E_PET:
                case PetArchiveType.E_DRAGON_SNAKE_EGG:
                    m_petOtherArchive.SetUp(archiveGroup, false, this);
                    m_PetModelArchive.SetUp(archiveGroup, true, this);
                    break;
                case PetArchiveType.E_HELPER:
                case PetArchiveType.E_RIDE:
                    m_PetModelArchive.SetUp(archiveGroup, false, this);
                    m_petOtherArchive.SetUp(archiveGroup, true, this);
                    break;
            }

            InitPetList();
        }

        public override void Release()
        {
            global::ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrPetArchivePanel, this.UiLogic);
            base.Release();
        }

        public void RefreshPetList()
        {
            // Rebuilds the whole grid rather than adding a single icon, so the icons follow the
            // stored group's current entries.
            InitPetList();
        }

        private void InitPetList()
        {
            //宠物获得图片
            if (m_uiTable == null)
            {
                return;
            }

            //刚开始收集的时候还没有，后期抽取宠物时，会出现需要添加新的挂点的情况
            global::ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_arrPetArchivePanel, this.UiLogic);
            // Every call clears the old icons and makes a new list, so calling it again never
            // leaves duplicates.
            m_arrPetArchivePanel = new List<UiCommonSmallItemPanel>();

            GameObject objLoad = null;
            UiCommonSmallItemPanel aPanel = null;

            for (int i = 0; i < m_ArchiveGroup.arrArchive.Count; i++)
            {
                objLoad = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", m_uiTable.transform);
                if (objLoad == null)
                {
                    // If a load fails, the loop stops and the grid keeps only the icons made so
                    // far.
                    break;
                }

                aPanel = objLoad.GetComponent<UiCommonSmallItemPanel>();
                if (aPanel == null)
                {
                    this.UiLogic.RemovePanel(objLoad);
                    break;
                }

                aPanel.UiLogic = this.UiLogic;
                aPanel.Init();

                aPanel.SetData(m_ArchiveGroup.arrArchive[i]);

                m_arrPetArchivePanel.Add(aPanel);
            }

            m_uiTable.Reposition();

            // The bounds are measured after Reposition, so they reflect the new layout.
            Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(m_uiTable.transform);
            if (m_uiBgWidget != null)
            {
                // Height is the grid's height plus the table's local y plus a 5-unit margin,
                // truncated to an int. For example, a grid 200 tall at local y -30.4 gives
                // (int)174.6 = 174.
                m_uiBgWidget.height = (int)(bound.size.y + m_uiTable.transform.localPosition.y + 5);
            }
        }
    }

    /// <summary>
    /// 左边的模型图
    /// </summary>
    [System.Serializable]
    public class PetArchiveModel
    {
        [SerializeField]
        [Tooltip("品质的开关")]
        private GameObject m_uiQualitySwitch;

        [SerializeField]
        [Tooltip("品质的图片")]
        private UISprite m_uiQualityIcon;

        [SerializeField]
        [Tooltip("品质的文字")]
        private UILabel m_uiQualityText;

        public void SetUp(ArchiveGroup archiveGroup, bool IsShow, NGUIPanelBase panel)
        {
            // The quality switch is toggled every time, so a hidden slot also hides whatever it
            // showed before.
            CommonDesigner.SetObjectVisable(m_uiQualitySwitch, IsShow);

            if(IsShow)
            {
                if (m_uiQualityText != null)
                {
                    m_uiQualityText.text = archiveGroup.StrName;
                }

                // The icon id comes from GetQualityIcon, which returns 0 for some qualities.
                panel.SetIcon(m_uiQualityIcon, GetQualityIcon(archiveGroup.nQuality));
            }
        }

        /// <summary>
        /// 根据品质获取icon
        /// </summary>
        /// <param name="nQuality"></param>
        /// <returns></returns>
        private int GetQualityIcon(int nQuality)
        {
            // Gold, rainbow and iron share one icon id. White, red, max and any value not listed
            // all return 0.
            switch((E_Quality)nQuality)
            {
                case global::E_Quality.E_Quality_White:
                    return 0;

                case global::E_Quality.E_Quality_Green:
                    return 91203776;

                case global::E_Quality.E_Quality_Blue:
                    return 91203501;

                case global::E_Quality.E_Quality_Purple:
                    return 91203500;

                case global::E_Quality.E_Quality_Orange:
                    return 91203499;

                case global::E_Quality.E_Quality_Gold:
                    return 91203498;

                case global::E_Quality.E_RAINBOW:
                    return 91203498;

                case global::E_Quality.E_IRON:
                    return 91203498;

                case global::E_Quality.E_Quality_Red:
                    return 0;

                case global::E_Quality.E_Quality_Max:
                    return 0;
            }

            return 0;
        }
    }
}
