/*
 * Shows one selectable position in a list. SetItemInfo stores a UnionPositionData and writes its
 * map's WorldData name onto both the selected and the unselected label. A click on the toggle
 * hands that stored data to whoever assigned EventOnItemClick. Init must run first to hook the
 * click.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.DataTemplate;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 公会地点选择Item界面 逻辑
    /// </summary>
    public class UiUnionSiteSelectionItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("选中状态地点label")]
        public UILabel m_uiPlaceSelectLabel;

        [SerializeField]
        [Tooltip("未选中状态地点label")]
        public UILabel m_uiPlaceDefaultLabel;

        [SerializeField]
        [Tooltip("Toggle")]
        public UIToggle m_uiToggle;



        #region main

        public delegate void DelegateOnItemClick(UnionPositionData positionData);

        /// <summary>
        /// Assigned by the owning list; while it is null, clicks do nothing.
        /// </summary>
        public DelegateOnItemClick EventOnItemClick;

        private UnionPositionData _positionData; 

        public override void Init()
        {
            ToolsForUI.AddClickEvent(m_uiToggle.gameObject, OnPlaceItemClick);
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }
        #endregion

        private void OnPlaceItemClick(GameObject go)
        {
            if (EventOnItemClick != null)
            {
                // Passes whatever SetItemInfo last stored, which is null if SetItemInfo has not
                // been called yet.
                EventOnItemClick(_positionData);
            }
        }

        public void SetItemInfo(UnionPositionData _data)
        {
            _positionData = _data;
            WorldData _worldData;
            // When the map id has no WorldData entry, both labels keep their previous text, but
            // the new data is still stored for clicks.
            if (WorldData.Dict.TryGetValue(_data.mapid, out _worldData))
            {
                if (m_uiPlaceSelectLabel != null)
                {
                    m_uiPlaceSelectLabel.text = _worldData.name;
                }
                if (m_uiPlaceDefaultLabel != null)
                {
                    m_uiPlaceDefaultLabel.text = _worldData.name;
                }
            }
        }

        public void SetupItemIsSelected(bool state)
        {
            // This changes the toggle directly and does not pass through OnPlaceItemClick, which
            // is hooked only to clicks.
            m_uiToggle.Set(state);
        }
    }
}
