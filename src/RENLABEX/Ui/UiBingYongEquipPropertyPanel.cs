/*
 * Fills one row of a property table; UiBingYongEquipPanel uses it for both equipment property rows
 * and suit description rows. Each numeric SetItem overload shows the name and value labels, hides
 * the suffix label, takes the name from the PropertyData row for the id's nID and writes the value
 * as a whole number. The string overload shows only the suffix label with the given text.
 */
using RENLABEX.Data;
using UnityEngine;
using LiteExtra;

/// <summary>
/// Ui_兵佣属性Panel
/// </summary>

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiBingYongEquipPropertyPanel : NGUIDesignerBase
    {
        [SerializeField][Tooltip("属性名称")]
        public UILabel propertyName;

        [SerializeField][Tooltip("当前阶属性值")]
        public UILabel currPropertyValue;

        [SerializeField][Tooltip("后缀")]
        public UILabel currPropertyText;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// The float value is truncated toward zero, e.g. 12.9 shows "12". When no PropertyData row
        /// matches, the name label keeps its previous text.
        /// </summary>
        public void SetItem(IdAndFloatValue idValue)
        {
            CTools.SetActive(currPropertyText.gameObject, false);
            CTools.SetActive(propertyName.gameObject, true);
            CTools.SetActive(currPropertyValue.gameObject, true);
            if (propertyName != null)
            {
                PropertyData data = null;
                if (AData<PropertyData>.Dict.TryGetValue(idValue.nID, out data))
                {
                    propertyName.text = data.clt_show;
                }
            }

            if (currPropertyValue != null)
            {
                currPropertyValue.text = ((int)idValue.fValue).ToString();
            }
        }

        /// <summary>
        /// Shows the integer value unchanged; UiBingYongEquipPanel fills its merged equipment
        /// property rows with this overload.
        /// </summary>
        public void SetItem(IdAndIntValue idValue)
        {
            CTools.SetActive(currPropertyText.gameObject, false);
            CTools.SetActive(propertyName.gameObject, true);
            CTools.SetActive(currPropertyValue.gameObject, true);
            if (propertyName != null)
            {
                PropertyData data = null;
                if (AData<PropertyData>.Dict.TryGetValue(idValue.nID, out data))
                {
                    propertyName.text = data.clt_show;
                }
            }

            if (currPropertyValue != null)
            {
                currPropertyValue.text = idValue.nValue.ToString();
            }
        }

        /// <summary>
        /// The shown value adds the level and grade values, counting a null one as 0, e.g. 5 and 3
        /// show "8"; the name comes from the level entry's id.
        /// </summary>
        public void SetItem(IdAndIntValue levelIdValue, IdAndIntValue gradeIdValue)
        {
            CTools.SetActive(currPropertyText.gameObject, false);
            CTools.SetActive(propertyName.gameObject, true);
            CTools.SetActive(currPropertyValue.gameObject, true);
            if (propertyName != null)
            {
                PropertyData data = null;
                if (AData<PropertyData>.Dict.TryGetValue(levelIdValue.nID, out data))
                {
                    propertyName.text = data.clt_show;
                }
            }

            if (currPropertyValue != null)
            {
                int value = ((levelIdValue != null ? levelIdValue.nValue : 0)  + (gradeIdValue != null ? gradeIdValue.nValue : 0));
                currPropertyValue.text = value.ToString();
            }
        }

        /// <summary>
        /// Scales the value by fAddition and truncates, e.g. 10 × 1.25 = 12.5 shows "12".
        /// </summary>
        public void SetItem(IdAndIntValue idValue, float fAddition)
        {
            CTools.SetActive(currPropertyText.gameObject, false);
            CTools.SetActive(propertyName.gameObject, true);
            CTools.SetActive(currPropertyValue.gameObject, true);
            if (propertyName != null)
            {
                PropertyData data = null;
                if (AData<PropertyData>.Dict.TryGetValue(idValue.nID, out data))
                {
                    propertyName.text = data.clt_show;
                }
            }

            if (currPropertyValue != null)
            {
                currPropertyValue.text = ((int)(idValue.nValue * fAddition)).ToString();
            }
        }

        /// <summary>
        /// UiBingYongEquipPanel passes suit descriptions here, whose text may carry an NGUI color
        /// tag.
        /// </summary>
        public void SetItem(string strValue) {
            CTools.SetActive(currPropertyText.gameObject, true);
            CTools.SetActive(propertyName.gameObject, false);
            CTools.SetActive(currPropertyValue.gameObject, false);
            currPropertyText.text = strValue;
        }
    }
}
