/*
 * Item panel that shows one description text; SetData writes it to the label unless the label or
 * the text is null.
 */
using RENLABEX.Data;
using RENLABEX.Game;

using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionbuildDesItemPanel : NGUIPanelBase
    {
        #region 属性
        [Header("描述")]
        [SerializeField]
        UILabel theDes;

        #endregion

        //设置描述
        public void SetData( string _txt)
        {
            SetUIlabel(theDes, _txt);
        }

        void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    // A null text keeps whatever the label showed before.
                    m_label.text = _msg;
                }
                else
                {
                }
            }
            else
            {
            }
        }
    }
}
