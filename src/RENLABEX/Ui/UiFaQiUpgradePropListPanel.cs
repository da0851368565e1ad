/*
 * Fills one property row: the name from PropertyData, the current value, and an optional colored
 * increment. SetData reads the increment from LogicFaQi.GetUpdateAddValueByID, while
 * SetFiveElementData takes it from the caller. Both hide the increment when isShow is false or the
 * increment is 0, and then reposition the row's table.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 属性
    /// </summary>
    public class UiFaQiUpgradePropListPanel: NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("属性名字")]
        private UILabel m_lab_title;

        [SerializeField]
        [Tooltip("属性值")]
        private UILabel m_lab_value;

        [SerializeField]
        [Tooltip("属性增值")]
        private UILabel m_lab_addValue;

        [SerializeField]
        [Tooltip("属性table")]
        private UITable m_tab_prop;

        /// <summary>
        /// Set in Init. SetData with isShow true reads through it, so Init must run before SetData.
        /// </summary>
        private UiFaQiMainLogic m_uiLogic;

        public override void Init()
        {
            m_uiLogic = UiLogic as UiFaQiMainLogic;
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetData(int propId, int value, bool isShow =false)
        {
            if (this.m_lab_title != null)
            {
                PropertyData p = null;
                // An unknown propId leaves the title unchanged.
                if (PropertyData.Dict.TryGetValue(propId, out p))
                {
                    this.m_lab_title.text = p.clt_show;
                }
            }
            if (this.m_lab_value != null)
            {
                this.m_lab_value.text = value.ToString();
            }

            if(isShow)
            {
                //数值变化
                int iv = m_uiLogic.LogicFaQi.GetUpdateAddValueByID(propId);
                if (this.m_lab_addValue != null)
                {
                    // Wraps the increment in an NGUI color tag, so an increment of 12 displays as
                    // (+12).
                    this.m_lab_addValue.text = "[4ace69](+" + iv + ")[-]";
                }
                CommonDesigner.SetObjectVisable(m_lab_addValue, iv == 0 ? false : true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_lab_addValue, false);
            }
            

            // Repositions because the label contents, and so their sizes, may have changed.
            if (this.m_tab_prop != null)
            {
                this.m_tab_prop.Reposition();
            }
        }

        public void SetFiveElementData(int propId, int value, int MoreValue,bool isShow)
        {
            if (this.m_lab_title != null)
            {
                PropertyData p = null;
                if (PropertyData.Dict.TryGetValue(propId, out p))
                {
                    this.m_lab_title.text = p.clt_show;
                }
            }
            if (this.m_lab_value != null)
            {
                this.m_lab_value.text = value.ToString();
            }

            if (isShow)
            {
                // The increment comes straight from MoreValue, so this path does not read
                // m_uiLogic.
                int iv = MoreValue;
                if (this.m_lab_addValue != null)
                {
                    this.m_lab_addValue.text = "[4ace69](+" + iv + ")[-]";
                }
                CommonDesigner.SetObjectVisable(m_lab_addValue, iv == 0 ? false : true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_lab_addValue, false);
            }
            

            if (this.m_tab_prop != null)
            {
                this.m_tab_prop.Reposition();
            }
        }
    }
}
