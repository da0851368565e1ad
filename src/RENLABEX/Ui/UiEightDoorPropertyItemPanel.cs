/*
 * Fills one eight-door property row, with icon, name and value, from an IdAndIntValue pair: nID
 * selects the door config and nValue is used as the door's level.
 */
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiEightDoorPropertyItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("属性Icon")]
        public UISprite propertyIcon;

        [SerializeField]
        [Tooltip("属性名称")]
        public UILabel propertyName;

        [SerializeField]
        [Tooltip("属性值")]
        public UILabel propertyValue;

        public void SetItem(IdAndIntValue info)
        {
            EightDoorData doorNode;
            // Door configs are keyed by 97000000 plus the door number, e.g. nID 3 looks up
            // 97000003. An unknown key leaves the whole row unchanged.
            int id = 97000000 + info.nID;

            if (AData<EightDoorData>.Dict.TryGetValue(id, out doorNode))
            {
                PropertyData propertyDataNode = null;
                // If the property entry is missing, the icon and name keep their previous
                // contents, but the value is still set.
                if (AData<PropertyData>.Dict.TryGetValue(doorNode.nPropID, out propertyDataNode))
                {
                    SetIcon(propertyIcon, propertyDataNode.n_icon_id);
                    propertyName.text = propertyDataNode.clt_show;
                }

                // Levels 0 to Length-1 of the addition table get a computed value, and any higher
                // level shows a fixed text instead.
                if (info.nValue < doorNode.m_arrPropAddition.Length)
                {
                    propertyValue.text = doorNode.CalCurrPropValueWithLevel(info.nValue).ToString();
                }
                else
                {
                    propertyValue.text = CTools.GetTextByStrID(90161917);
                }
            }
        }
    }

}
