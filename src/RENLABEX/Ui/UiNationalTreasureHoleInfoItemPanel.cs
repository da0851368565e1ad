/*
 * Shows one five-element slot of a hole: its icon, a selected marker and, only while selected, its
 * attribute text built from the hole data. SetItem fills the slot and SetSelectState toggles it.
 * Clicks go to the callback from SetEventOnClick only when the hole is unlocked and the slot is
 * not already selected.
 */
using System;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureHoleInfoItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("点击节点")]
        private GameObject m_objBox;

        [SerializeField]
        [Tooltip("五行图标")]
        private UISprite m_sprIcon;

        [SerializeField]
        [Tooltip("选中节点")]
        private GameObject m_objSelect;
        
        [SerializeField]
        [Tooltip("五行属性")]
        private UILabel m_lblProp;
        
        /// <summary>
        /// Holds a single callback, replaced by each SetEventOnClick and cleared in Release.
        /// </summary>
        private Action<UiNationalTreasureHoleInfoItemPanel> EventOnClickItem;
        
        public IdAndIntValue Para
        {
            get
            {
                return m_idValue;
            }
        }

        private IdAndIntValue m_idValue;
        private bool m_bSelect;
        private bool m_bUnlock;
        
        private UiNationalTreasureHoleInfoLogic m_iLogic;

        /// <summary>
        /// Attribute text cached by SetItem and shown by ShowPropByStatus only while selected.
        /// </summary>
        private string m_strProp = string.Empty;

        ///-----------------------------------------------------------
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                // m_iLogic is taken from UiLogic only here; GetTypeProp and OnClick read it.
                m_iLogic = UiLogic as UiNationalTreasureHoleInfoLogic;
            }
            ToolsForUI.AddClickEvent(m_objBox, OnClick);
        }

        ///-----------------------------------------------------------
        public override void Release()
        {
            base.Release();
            EventOnClickItem = null;
            if (m_iLogic != null)
            {
                m_iLogic = null;
            }
        }

        public void SetEventOnClick(Action<UiNationalTreasureHoleInfoItemPanel> eventOnClick)
        {
            EventOnClickItem = eventOnClick;
        }
        
        public void SetItem(IdAndIntValue idValue,bool bSelect,bool bUnlock)
        {
            m_idValue = idValue;
            m_bSelect = bSelect;
            m_bUnlock = bUnlock;

            // Computed before ShowPropByStatus so a slot that starts selected shows its text at
            // once.
            m_strProp = GetTypeProp(idValue);

            ShowPropByStatus(bSelect);
            
            // Both branches set the same icon and marker; they differ only in icon visibility:
            // always shown when unlocked, shown only while selected when locked.
            if (m_bUnlock)
            {
                SetIcon(m_sprIcon,idValue.nValue);
                ToolsForUI.FastSetActive(m_objSelect, bSelect);
                ToolsForUI.FastSetActive(m_sprIcon, m_bUnlock);
            }
            else
            {
                SetIcon(m_sprIcon,idValue.nValue);
                ToolsForUI.FastSetActive(m_objSelect, bSelect);
                ToolsForUI.FastSetActive(m_sprIcon, bSelect);
            }
        }

        public void SetSelectState(bool state)
        {
            ToolsForUI.FastSetActive(m_objSelect, state);
            // Storing the state lets OnClick ignore clicks on the slot that is already selected.
            m_bSelect = state;
            
            ShowPropByStatus(state);
        }

        private string GetTypeProp(IdAndIntValue idValue)
        {
            NationalTreasureChartHoleData startHole;

            // The text is the property's clt_show name, then " +", then the attribute value for
            // this element ID in the hole data; a value of 50 gives the name followed by " +50". A
            // failed lookup at any step gives an empty string.
            if (m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartHoleData(out startHole ,m_iLogic.TreasureID,m_iLogic.HoleIndex))
            {
                if (startHole.dicFiveElementsAttribute.ContainsKey(idValue.nID))
                {
                    var attri = startHole.dicFiveElementsAttribute[idValue.nID];
                    PropertyData data = null;
                    if (PropertyData.Dict.TryGetValue(attri.nID, out data))
                    {
                        return StringBuilderEx.Instance.Append(data.clt_show).Append(" +").Append(attri.nValue.ToString()).Get();
                    }
                }          
            }
            return string.Empty;
        }

        private void ShowPropByStatus(bool bStatus)
        {
            if (bStatus)
            {
                if (m_lblProp != null)
                {
                    m_lblProp.text = m_strProp;
                }
            }
            else
            {
                if (m_lblProp != null)
                {
                    m_lblProp.text = String.Empty;
                }
            }
        }

        private void OnClick(GameObject go)
        {
            if (m_iLogic != null && m_idValue!=null)
            {
                if (m_bSelect)
                {
                    return;
                }

                // Slot clicks on a locked hole are ignored.
                if (!m_iLogic.StarHole.unlocked)
                {
                    return;
                }

                if (EventOnClickItem != null)
                {
                    EventOnClickItem(this);
                }
            }
        }
    }
}
