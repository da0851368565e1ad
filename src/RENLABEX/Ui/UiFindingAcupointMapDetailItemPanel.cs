/*
 * One row of the map list. SetItem stores a WorldData, shows its name and clears the selection
 * mark; the owner then marks the chosen row through SetSelected. A click raises OnClickEvent with
 * the stored data, and that is how the owner learns which world was picked.
 */
using RENLABEX.Data;
using System;
using UnityEngine;
using RENLABEX;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiFindingAcupointMapDetailItemPanel : NGUIPanelBase
    {
        #region Fields

        [SerializeField]
        [Tooltip("地图名称")]
        private UILabel mapName;

        [SerializeField]
        [Tooltip("选中标记")]
        private GameObject selectedObj;

        [SerializeField]
        [Tooltip("拖动控件")]
        private UIDragScrollView dragScrollView;

        /// <summary>
        /// The owner attaches to this with +=; Release sets it to null, dropping every handler at
        /// once.
        /// </summary>
        public Action<WorldData> OnClickEvent;

        private WorldData data;
        #endregion Fields


        #region Properties
        public WorldData Data
        {
            get { return data; }
        }

        #endregion Properties

        #region Methods
        public void SetItem(WorldData data)
        {
            this.data = data;

            if (mapName != null)
            {
                mapName.text = data.name;
            }

            if (selectedObj != null)
            {
                // Each newly set row starts unselected, and the owner highlights the chosen one
                // afterwards.
                selectedObj.SetActive(false);
            }
        }

        public void SetSelected(bool value)
        {
            if (selectedObj != null)
            {
                selectedObj.SetActive(value);
            }
        }


        [BomberUiMethodEditor]
        private void OnClickItem()
        {
            if (OnClickEvent != null)
            {
                OnClickEvent(data);
            }
        }

        public override void Release()
        {
            OnClickEvent = null;

            data = null;
        }
        #endregion Methods
    }
}
