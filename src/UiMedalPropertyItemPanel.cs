/*
 * Shows one property row by looking up the id's display name in PropertyData.Dict and writing the
 * value with a leading plus sign.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 圣印属性颗粒界面
/// </summary>
public class UiMedalPropertyItemPanel : UiItemCommonPanelBase {

    [SerializeField][Header("属性名字")]
    private UILabel mPropertyName;
    [SerializeField][Header("属性数值")]
    private UILabel mPropertyNum;

    public void SetData(int _proid, int _num) {

        PropertyData mPropertyData;
        // An unknown id leaves the name label unchanged, but the value is still written.
        if (PropertyData.Dict.TryGetValue(_proid, out mPropertyData)) {
            if (mPropertyName != null) {
                mPropertyName.text = mPropertyData.clt_show;
            }
        }

        if (mPropertyNum != null) {
            // For _num 12 the label reads "+12".
            mPropertyNum.text = "+"+_num.ToString();
        }
    }
}
