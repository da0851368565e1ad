/*
 * One property row comparing an equipment value before and after break-through. SetUp shows the
 * property name from PropertyData, the current value, the later value and their difference.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiEquipBreakThroughProptyItemPanel : NGUIDesignerBase
    {
        [SerializeField] [Tooltip("当前的属性名字")]
        UILabel m_defaultProptyNameLabel;

        [SerializeField] [Tooltip("当前的属性")]
        UILabel m_defaultProptyLabel;

        [SerializeField] [Tooltip("突破后的属性")]
        UILabel m_LaterProptyLabel;

        [SerializeField] [Tooltip("增加的属性")]
        UILabel m_addProptyLabel;


        public void SetUp(int aProptyID, int aDefaultPropty, int aLaterPropty)
        {
            PropertyData aPropty;
            // An id not in PropertyData.Dict leaves the name label with its previous text, while
            // the numbers are still updated.
            if (PropertyData.Dict.TryGetValue(aProptyID, out aPropty))
            {
                if (m_defaultProptyNameLabel != null)
                {
                    m_defaultProptyNameLabel.text = aPropty.clt_show;
                }
            }
            if (m_defaultProptyLabel != null)
            {
                m_defaultProptyLabel.text = aDefaultPropty.ToString();
            }
            if (m_LaterProptyLabel != null)
            {
                m_LaterProptyLabel.text = aLaterPropty.ToString();
            }
            if (m_addProptyLabel != null)
            {
                // Later minus current, e.g. 120 and 150 give "30"; a smaller later value gives a
                // negative number, and no "+" sign is added.
                m_addProptyLabel.text = (aLaterPropty - aDefaultPropty).ToString();
            }
        }
    }
}
