/*
 * Shows one title type as a toggle button. Setup stores a TitleName record, writes its text into
 * both labels and hides the red dot. Init connects the toggle's click to OnClickMe, which passes
 * the record's nType to whoever set EventOnClick. Release clears the record and the callback, so
 * Setup must run again before clicks report anything.
 */
using RENLABEX.Data;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 称号聊天框类型界面(ToggleBtn)
    /// </summary>
    public class UiTitleChatPopTypePanel : NGUIPanelBase
    {
        /// <summary>
        /// toggle
        /// </summary>
        [SerializeField]
        [Tooltip("toggle")]
        UIToggle m_uiToggleTitleType;

        /// <summary>
        /// title类型名称
        /// </summary>
        [SerializeField]
        [Tooltip("title类型名称")]
        UILabel m_uiLabelTypeName;

        /// <summary>
        /// title选中名称
        /// </summary>
        [SerializeField]
        [Tooltip("title选中名称")]
        UILabel m_uiLabelTypeSelectName;

        /// <summary>
        /// type红点
        /// </summary>
        [SerializeField]
        [Tooltip("type红点")]
        GameObject m_aRedPoint;

        /// <summary>
        /// TitleName表数据
        /// </summary>
        TitleName m_aTitleName;

        /// <summary>
        /// Title类型Id
        /// </summary>
        public int TypeId
        {
            // Returns 0 before Setup has stored a record or after Release, so callers must not
            // treat 0 as a real type.
            get { return m_aTitleName != null ? m_aTitleName.nType : 0; }
        }

        /// <summary>
        /// 点击
        /// </summary>
        public Action<int> EventOnClick;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_uiToggleTitleType, OnClickMe);
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public override void Release()
        {
            m_aTitleName = null;

            // Dropping the callback stops a released panel from still calling its former owner.
            EventOnClick = null;

            base.Release();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void Setup(TitleName aTitleName)
        {
            // A null argument keeps any earlier record and label text, but the red dot below is
            // still hidden.
            if (aTitleName != null)
            {
                m_aTitleName = aTitleName;

                if (m_uiLabelTypeName != null)
                {
                    m_uiLabelTypeName.text = CTools.GetTextByStrID(aTitleName.nTxtId);
                }

                if (m_uiLabelTypeSelectName != null)
                {
                    // The selected-state label gets the same text as the normal label.
                    m_uiLabelTypeSelectName.text = CTools.GetTextByStrID(aTitleName.nTxtId);
                }
            }

            CTools.SetActive(m_aRedPoint, false);
        }

        /// <summary>
        /// 设置toggle选中
        /// </summary>
        public void SetToggleSelect(bool bIsSelect)
        {
            if (m_uiToggleTitleType != null)
            {
                m_uiToggleTitleType.Set(bIsSelect);
            }
        }

        /// <summary>
        /// 点击
        /// </summary>
        void OnClickMe(GameObject go)
        {
            // Clicks do nothing until a non-null record and a callback are both set.
            if (m_aTitleName != null && EventOnClick != null)
            {
                EventOnClick(m_aTitleName.nType);
            }
        }
    }
}
