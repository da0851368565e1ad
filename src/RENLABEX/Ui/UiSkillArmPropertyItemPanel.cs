/*
 * One row in the arm property list: SetData looks up the property id in the PropertyData table for
 * its display name and shows the value with a plus sign.
 */
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSkillArmPropertyItemPanel : UiItemCommonPanelBase
    {
        //--------属性名字--------
        [Header("属性名字")]
        [SerializeField]
        UILabel mPropertyName = null;

        //--------属性数值--------
        [Header("属性数值")]
        [SerializeField]
        UILabel mPropertyNum = null;

        public void SetData(int _proid, int _num)
        {
            PropertyData propertyData;
            // An unknown id leaves the name label unchanged, but the number is still written, so
            // 25 shows as +25.
            if (AData<PropertyData>.Dict.TryGetValue(_proid, out propertyData))
            {
                if (mPropertyName != null)
                {
                    mPropertyName.text = propertyData.clt_show;
                }
            }

            if (mPropertyNum != null)
            {
                mPropertyNum.text = "+" + _num.ToString();
            }
        }
    }
}
