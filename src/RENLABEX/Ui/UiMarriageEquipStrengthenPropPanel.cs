/*
 * Fills one row comparing a property's current and next values for strengthening. The display name
 * comes from the PropertyData table keyed by curProp.nID; when no entry exists, visibility still
 * changes but no label text is written.
 */
using UnityEngine;
namespace RENLABEX.Ui
{

    public class UiMarriageEquipStrengthenPropPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("Root")]
        public GameObject root;
        [SerializeField, Tooltip("名字")]
        public UILabel title;
        [SerializeField, Tooltip("旧属性")]
        public UILabel oldProp;
        [SerializeField, Tooltip("新属性")]
        public UILabel newProp;
        [SerializeField, Tooltip("加的属性")]
        public UILabel addProp;
        [SerializeField, Tooltip("右箭头")]
        public GameObject upArror;

        public void SetProp(RENLABEX.Data.IdAndIntValue curProp, RENLABEX.Data.IdAndIntValue nextProp)
        {
            // The new value, increase and arrow are hidden, leaving only the name and current
            // value.
            if (nextProp == null) //最高级
            {
                CommonDesigner.SetObjectVisable(newProp, false);
                CommonDesigner.SetObjectVisable(addProp, false);
                CommonDesigner.SetObjectVisable(upArror, false);
                RENLABEX.Data.PropertyData propData = null;
                // curProp must be non-null in both branches, since its nID is read before any
                // check.
                if (LiteExtra.AData<RENLABEX.Data.PropertyData>.Dict.TryGetValue(curProp.nID, out propData))
                {
                    if (title != null)
                        title.text = propData.clt_show;
                    if (oldProp != null)
                        oldProp.text = curProp.nValue.ToString();
                }
            }
            else
            {
                // Shown again because the same row may have been set up as top level before.
                CommonDesigner.SetObjectVisable(newProp, true);
                CommonDesigner.SetObjectVisable(addProp, true);
                CommonDesigner.SetObjectVisable(upArror, true);
                RENLABEX.Data.PropertyData propData = null;
                if (LiteExtra.AData<RENLABEX.Data.PropertyData>.Dict.TryGetValue(curProp.nID, out propData))
                {
                    if (title != null)
                        title.text = propData.clt_show;
                    if (oldProp != null)
                        oldProp.text = curProp.nValue.ToString();
                    if (newProp != null)
                        newProp.text = nextProp.nValue.ToString();
                    // The increase is the difference of the two values, so current 120 and next
                    // 150 shows 30.
                    if (addProp != null)
                        addProp.text = (nextProp.nValue - curProp.nValue).ToString();
                }
            }
        }
    }
}
