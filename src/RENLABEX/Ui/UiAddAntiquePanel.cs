/*
 * Displays a single antique cell. Setup stores the item and fills the name label and the icon from
 * the item's model data; the name is quality-coloured and is set only for CAntiqueItemInfo. Init
 * hooks clicks on the box area, and each click forwards the stored item through m_eventAntique to
 * whoever assigned it. Release clears the item, the callback and the box listener.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiAddAntiquePanel : NGUIPanelBase
    {
        [SerializeField]
        private UISprite m_Icon;           // 列表显示的古董图标
        [SerializeField]
        private UILabel m_NameLabel;                    // 列表显示的古董名字


        [SerializeField]
        private GameObject m_Box;                       // 古董点击区域
        private CItemBaseInfo m_ItemInfo;               // 古董数据

        public EventAntique m_eventAntique;

        /// <summary>
        /// Receives the clicked cell's item, or null if Setup was given null.
        /// </summary>
        public delegate void EventAntique(CItemBaseInfo date);

        public override void Init()
        {
            UIEventListener.Get(this.m_Box).onClick = OnClickAntique;
            base.Init();
        }

        public void Setup(CItemBaseInfo aItemCell)
        {
            m_ItemInfo = aItemCell;// 获取数据 更新面板方法
            // Items without model data leave the cell's previous name and icon in place.
            if (m_ItemInfo != null && m_ItemInfo.aModelData != null)
            {
                if (m_NameLabel != null && m_ItemInfo is CAntiqueItemInfo)
                {
                    var quality = m_ItemInfo.aModelData.quality; // 品质色
                    var name = (m_ItemInfo as CAntiqueItemInfo).GetName();
                    m_NameLabel.text = TxtData.GetItemNameFormatedByQuality(quality, name);
                }
                // The icon is set only when the model data has an icon entry, and its SourcePath
                // is passed to SetIcon.
                if (m_Icon != null && m_ItemInfo.aModelData.icon != null)
                {
                    SetIcon(m_Icon, m_ItemInfo.aModelData.icon.SourcePath);
                }
               
            }
        }

        public override void Release()
        {
            m_ItemInfo = null;
            m_eventAntique = null;
            UIEventListener.Get(m_Box).onClick = null;
            base.Release();
        }
        private void OnClickAntique(GameObject obj) // 古董点击回调
        {
            m_eventAntique.Invoke(m_ItemInfo);
        }

    }
}
