/*
 * Fills one property row of a title. The property id is looked up for its display name, the
 * current value is shown as text, and the added value appears as a green "+value" label only when
 * it is above zero.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Ui;
using RENLABEX.Data;

public class UiNewTittlePropItemPanel : NGUIPanelBase
{
    [SerializeField]
    [Tooltip("当前的属性名字")]
    private UILabel m_defaultProptyNameLabel;
    [SerializeField]
    [Tooltip("当前的属性")]
    private UILabel m_defaultProptyLabel;
    [SerializeField]
    [Tooltip("增加的属性")]
    private UILabel m_addProptyLabel;

    /// <param name="propId"> 属性id</param>
    /// <param name="currPropValue"> 当前属性值</param>
    /// <param name="nAddPropValue"> 增加的属性值</param>
    public void SetUpInfo(int propId, float currPropValue, float nAddPropValue = 0)
    {
        PropertyData pd = null;
        // An unknown property id leaves the name label showing its earlier text.
        if (AData<PropertyData>.Dict.TryGetValue(propId, out pd))
        {
            if (null != m_defaultProptyNameLabel)
            {
                m_defaultProptyNameLabel.text = pd.clt_show;
            }
        }
        if (null != m_defaultProptyLabel)
        {
            m_defaultProptyLabel.text = currPropValue.ToString();
        }

        if (null != m_addProptyLabel && nAddPropValue > 0)
        {
            m_addProptyLabel.gameObject.SetActive(true);
            // NGUI colour tags, e.g. an added value of 5 gives "[4ace69]+5[-]".
            m_addProptyLabel.text = "[4ace69]+" + nAddPropValue.ToString() + "[-]";
        }
        else if (nAddPropValue <= 0 && null != m_addProptyLabel)
        {
            // A zero or negative addition hides the label, so a reused row drops its earlier
            // bonus.
            m_addProptyLabel.gameObject.SetActive(false);
        }
    }
}
