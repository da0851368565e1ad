/*
 * One toggle in the reward type table. SetData stores a CSelectWheelSelectType and writes its
 * localized name to both the selected and the unselected label. SetToggle lets the owning panel
 * set the check state, and a click on the toggle reports the stored type through EventOnClickType.
 * TypeInfo exposes the same object, so the owner can compare it by reference against its current
 * type.
 */
using System;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSelfSelectWheelSelectTypePanel : NGUIPanelBase
    {
        public CSelectWheelSelectType TypeInfo
        {
            get
            {
                return this.m_info;
            }
        }

        public Action<CSelectWheelSelectType> EventOnClickType;

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(this.m_uiToggle, new UIEventListener.VoidDelegate(this.OnClickType));
        }

        public override void Release()
        {
            this.m_info = null;
            // Dropping the handler stops a released panel from calling back into the panel that
            // owns it.
            this.EventOnClickType = null;
            base.Release();
        }

        public void SetData(CSelectWheelSelectType info)
        {
            this.m_info = info;
            if (this.m_uiName != null)
            {
                this.m_uiName.text = CTools.GetTextByStrID(this.m_info.nTxtId, new object[0]);
            }
            if (this.m_uiNameNot != null)
            {
                this.m_uiNameNot.text = CTools.GetTextByStrID(this.m_info.nTxtId, new object[0]);
            }
        }

        /// <summary>
        /// Only the owner sets the check state, through a reference comparison with its current
        /// type.
        /// </summary>
        public void SetToggle(bool bIsSelect)
        {
            if (this.m_uiToggle != null)
            {
                this.m_uiToggle.Set(bIsSelect);
            }
        }

        private void OnClickType(GameObject go)
        {
            if (this.EventOnClickType != null)
            {
                this.EventOnClickType(this.m_info);
            }
        }

        [SerializeField]
        [Header("选中Toggle")]
        private UIToggle m_uiToggle;

        [SerializeField]
        [Header("名字选中")]
        private UILabel m_uiName;

        [SerializeField]
        [Header("名字未选中")]
        private UILabel m_uiNameNot;

        private CSelectWheelSelectType m_info;
    }
}
