/*
 * Shows a buff tooltip. SetData looks up the buff template by id, and MakeShowInfo fills the icon,
 * name and description, then re-lays out the table. Each widget is optional and is skipped when
 * unassigned.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiCompassBuffTipsPanel : NGUIPanelBase
    {

        // 图标
        public UISprite m_aSpriteIcon;

        // 名字
        public UILabel m_aLabelName;

        // 描述
        public UILabel m_aLabelDes;

        // Table
        public UITable m_aTable;

        private BuffTemplate m_aBuffData;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            // The panel removes itself from its logic's panel list before the base release.
            if( UiLogic != null )
            {
                UiLogic.RemovePanel(gameObject);
            }
            base.Release();
        }

        /// <summary>
        /// The template is reset first, so an unknown id leaves the widgets showing whatever was
        /// displayed before and does nothing else.
        /// </summary>
        public void SetData(int nBuffID)
        {
            m_aBuffData = null;
            AData<BuffTemplate>.Dict.TryGetValue(nBuffID, out m_aBuffData);
            if( m_aBuffData == null )
            {
                return;
            }
            // 显示
            MakeShowInfo();
        }

        private void MakeShowInfo()
        {
            if( m_aBuffData == null )
            {
                return;
            }
            // 图标
            if( m_aSpriteIcon != null )
            {
                SetIcon(m_aSpriteIcon, m_aBuffData.icon);
            }

            // 名字
            if ( m_aLabelName != null )
            {
                m_aLabelName.text = m_aBuffData.namei18nByLanguage;
            }

            // 描述
            if (m_aLabelDes != null && m_aBuffData.desci18n != null )
            {
                // A null description leaves the previous label text in place rather than clearing
                // it.
                m_aLabelDes.text = m_aBuffData.desci18n;
            }

            if( m_aTable != null )
            {
                // Repositioning runs after the text changes so the table lays out its rows around
                // the new label sizes.
                m_aTable.Reposition();
            }
        }


    }
}
