/*
 * Shows one property row: the name comes from the PropertyData entry for _proid, and the value
 * gets a plus sign, so 25 becomes "+25". An unknown id leaves the name label unchanged.
 */
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiChangeCareerSkillPropertyItemPanel : UiItemCommonPanelBase
    {
        [Header(@"属性名字")]
        [SerializeField] UILabel mPropertyName = null;

        [Header(@"属性数值")]
        [SerializeField] UILabel mPropertyNum = null;

        public void SetData(int _proid, int _num)
        {
            Data.PropertyData PropertyDataT;
            if (AData<Data.PropertyData>.Dict.TryGetValue(_proid, out PropertyDataT) && mPropertyName != null)
            {
                mPropertyName.text = PropertyDataT.clt_show;
            }

            if (mPropertyNum != null)
            {
                mPropertyNum.text = "+"+_num.ToString();
            }
        }

    }
}
