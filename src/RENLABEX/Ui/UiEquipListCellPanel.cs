/*
 * Draws one cell of an equipment list: icon, tag, quality frame, quality-coloured name and
 * equipped marker, plus a quality background that marks selection. The owner calls Setup with the
 * cell's index and a callback. A click shows the background and reports the index back through
 * EventOnSelect, and Release drops the callback. While the cell was set up as selected, Update
 * forces the background on every frame.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiEquipListCellPanel : NGUIPanelBase
    {
        [SerializeField, Header("装备icon")]
        private UISprite m_spriteIcon;
        [SerializeField, Header("装备品质框")]
        private UISprite m_spriteQuality;
        [SerializeField, Header("装备Tag")]
        private RenlabexUISprite m_sprTagIcon;
        [SerializeField, Header("装备品质背景")]
        private UISprite m_spriteQualityBg;
        [SerializeField, Header("装备或部位名称")]
        private UILabel m_labelName;
        [SerializeField, Header("已装备标记")]
        private GameObject m_objEquiped;
        [SerializeField, Header("点击碰撞")]
        private GameObject m_objClick;

        public delegate void DelegateOnSelect(int nIndex);
        public event DelegateOnSelect EventOnSelect;
        /// <summary>
        /// Quality cached by Setup, so a later click can colour the background without the
        /// equipment object.
        /// </summary>
        int _quality;
        int m_nIndex;
        /// <summary>
        /// Written only by Setup and never by a click, so the per-frame forcing in Update follows
        /// the last Setup call.
        /// </summary>
        bool m_bSelected;

        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_objClick, OnClickSelect);

            if (m_spriteQualityBg)
            {
                m_spriteQualityBg.gameObject.SetActive(true);
            }
        }

        public override void Release()
        {
            EventOnSelect = null;

            base.Release();
        }

        private void OnClickSelect(GameObject go)
        {
            //if select then show the bg
            if (m_spriteQualityBg)
            {
                ToolsForUI.FastSetActive(m_spriteQualityBg, true);
                // Nothing here hides the background of other cells. A cell's background is hidden
                // only when Setup runs again with selected false.
                SetQualityBgIcon(m_spriteQualityBg, _quality);
            }

            //quick feedback
            if (EventOnSelect != null)
            {
                EventOnSelect(m_nIndex);
            }
        }

        public void Setup(int nIndex, CEquipItemInfo equip, bool selected, DelegateOnSelect dl)
        {
            m_nIndex = nIndex;
            EventOnSelect = dl;
            m_bSelected = selected;

            // The display fields are filled only when the equipment and its model data both exist,
            // because the assertion's result gates the block.
            if (CTools.Assert(equip != null && equip.aModelData != null))
            {
                _quality = equip.aModelData.quality;

                //装备icon
                SetIcon(m_spriteIcon, equip.aModelData.icon);

                SetEquipTag(m_sprTagIcon, equip.aModelData);

                SetQualityIcon(m_spriteQuality, _quality);

                if (m_labelName)
                {
                    m_labelName.text = RENLABEX.Data.TxtData.GetItemNameFormatedByQuality(_quality, equip.aModelData.name);
                }

                //已装备标签
                if (m_objEquiped)
                {
                    m_objEquiped.SetActive(equip.bIsEquiped);
                }                
            }
     
            // Selection drives only the background: true shows it tinted by quality, and false
            // hides it.
            if (selected)
            {
                ToolsForUI.FastSetActive(m_spriteQualityBg, true);
                SetQualityBgIcon(m_spriteQualityBg, equip.aModelData.quality);
            }
            else
            {
                ToolsForUI.FastSetActive(m_spriteQualityBg, false);
            }
        }

        /// <summary>
        /// Runs every frame and keeps the background object active while the cell was set up as selected.
        /// </summary>
        private void Update()
        {        
            if (m_spriteQualityBg && m_bSelected)
            {
                m_spriteQualityBg.gameObject.SetActive(true);
            }
        }
    }
}
