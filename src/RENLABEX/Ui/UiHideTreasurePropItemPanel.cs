/*
 * Writes one property row of a panel: a name, a current value and the amount it would increase by.
 * Each label is written only if it is assigned, so a prefab may leave any of them out.
 */
using UnityEngine;
using RENLABEX.Game;

//-------------------------------------------------------------------------------------------
//此脚本由NguiMaker程序自动生成
//此类为空的部分逻辑控制类，请自行使用
//-------------------------------------------------------------------------------------------
namespace RENLABEX.Ui
{
public class UiHideTreasurePropItemPanel : NGUIPanelBase
{
    [SerializeField]
    [Tooltip("属性名字")]
    private UILabel m_labelPropName;
    [SerializeField]
    [Tooltip("属性值")]
    private UILabel m_labelPropValue;
    [SerializeField]
    [Tooltip("属性添加值")]
    private UILabel m_labelPropAddValue;

    /// <summary>
    /// 显示本地道具信息
    /// </summary>
    public void SetUpProp(string strName, int nValue, int nAddValue, bool isMaxLevel = false)
    {
        if (null != m_labelPropName)
        {
            m_labelPropName.text = strName;
        }
        if (null != m_labelPropValue)
        {
            m_labelPropValue.text = nValue.ToString();
        }
        if (null != m_labelPropAddValue)
        {
            // At max level the add-value label shows fixed text looked up by string ID instead of
            // a number; otherwise it reads, for example, +15 for nAddValue 15 and +-3 for -3.
            if (isMaxLevel)
            {
                m_labelPropAddValue.text = CTools.GetTextByStrID(90090325);
            }
            else
            {
                m_labelPropAddValue.text = "+" + nAddValue.ToString();
            }
        }
    }
}
}
