/*
 * Draws one comparison row for equipment strengthening: title, current value, next-level value,
 * the gain and an up arrow. SetInfo first replaces attack properties with copies whose single
 * value is the truncated midpoint of their range and whose min and max are zero. It then builds a
 * gain property for the next level. If a property's PropertyData has a non-empty name_rp, all row
 * elements are hidden; a null base property hides the root. SetPropertyInfo and
 * SetPropertyAddedInfo write the label text.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiEquipStrengthenPropPanel
        : NGUIPanelBase
    {
        public GameObject root;
        public UILabel title;
        public UILabel oldProp;
        public UILabel newProp;
        public UILabel addProp;
        public GameObject upArror;

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// A null base goes to the branch that only hides root.
        /// </summary>
        public void Clear()
        {
            SetInfo(null, null, null, null);
        }

        /// <summary>
        /// The next-level part is shown only when both next arguments are non-null; addPropInfo may
        /// be null and then counts as no bonus.
        /// </summary>
        public void SetInfo(CEquipItemPropInfo basePropInfo, CEquipItemPropInfo addPropInfo, CEquipItemPropInfo nextBasePropInfo, CEquipItemPropInfo nextAddPropInfo)
        {
            if (basePropInfo != null)
            {
                if (root != null)
                {
                    root.SetActive(true);
                }

                CEquipItemPropInfo tempBaseProp = null;
                CEquipItemPropInfo tempAddProp = null;

                CEquipItemPropInfo tempNextBaseProp = null;
                CEquipItemPropInfo tempNextAddProp = null;

                CEquipItemPropInfo tempNextAddedProp = null;

                tempBaseProp = basePropInfo;
                tempAddProp = addPropInfo;

                // Example: min 10 and max 15 give (10+15)/2 = 12.5, cast to int 12. Min and max
                // are set to zero on the new copy, and the caller's object is not written.
                if (tempBaseProp is CEquipItemPropAtkInfo)
                {
                    CEquipItemPropAtkInfo tempTargetPropData = (tempBaseProp as CEquipItemPropAtkInfo);
                    CEquipItemPropAtkInfo newEquipItemPropAtkInfo = new CEquipItemPropAtkInfo(tempBaseProp);
                    newEquipItemPropAtkInfo.fPropValue = (int)((tempTargetPropData.fPropValueMin + tempTargetPropData.fPropValueMax) / 2);
                    newEquipItemPropAtkInfo.fPropValueMax = 0;
                    newEquipItemPropAtkInfo.fPropValueMin = 0;
                    tempBaseProp = newEquipItemPropAtkInfo;

                    // The add property is converted only when the base is an attack property; an
                    // add property of another type is used as given.
                    if (tempAddProp != null)
                    {
                        if (tempAddProp is CEquipItemPropAtkInfo)
                        {
                            tempTargetPropData = (tempAddProp as CEquipItemPropAtkInfo);
                            CEquipItemPropAtkInfo newEquipItemPropAtkInfo1 = new CEquipItemPropAtkInfo(tempAddProp);
                            newEquipItemPropAtkInfo1.fPropValue = (int)((tempTargetPropData.fPropValueMin + tempTargetPropData.fPropValueMax) / 2);
                            newEquipItemPropAtkInfo1.fPropValueMax = 0;
                            newEquipItemPropAtkInfo1.fPropValueMin = 0;
                            tempAddProp = newEquipItemPropAtkInfo1;
                        }
                    }
                }

                // If either next argument is null, tempNextAddedProp stays null and the next-level
                // labels are hidden below.
                if ((nextBasePropInfo != null) && (nextAddPropInfo != null))
                {
                    tempNextBaseProp = nextBasePropInfo;
                    tempNextAddProp = nextAddPropInfo;

                    if (tempNextBaseProp is CEquipItemPropAtkInfo)
                    {
                        CEquipItemPropAtkInfo tempTargetPropData = (tempNextBaseProp as CEquipItemPropAtkInfo);
                        CEquipItemPropAtkInfo newEquipItemPropAtkInfo2 = new CEquipItemPropAtkInfo(tempNextBaseProp);
                        newEquipItemPropAtkInfo2.fPropValue = (int)((tempTargetPropData.fPropValueMin + tempTargetPropData.fPropValueMax) / 2);
                        newEquipItemPropAtkInfo2.fPropValueMax = 0;
                        newEquipItemPropAtkInfo2.fPropValueMin = 0;
                        tempNextBaseProp = newEquipItemPropAtkInfo2;

                        // As with the current level, the next add property is converted only
                        // inside the attack branch of the next base.
                        if (tempNextAddProp is CEquipItemPropAtkInfo)
                        {
                            tempTargetPropData = (tempNextAddProp as CEquipItemPropAtkInfo);
                            CEquipItemPropAtkInfo newEquipItemPropAtkInfo3 = new CEquipItemPropAtkInfo(tempNextAddProp);
                            newEquipItemPropAtkInfo3.fPropValue = (int)((tempTargetPropData.fPropValueMin + tempTargetPropData.fPropValueMax) / 2);
                            newEquipItemPropAtkInfo3.fPropValueMax = 0;
                            newEquipItemPropAtkInfo3.fPropValueMin = 0;
                            tempNextAddProp = newEquipItemPropAtkInfo3;
                        }
                    }

                    // The difference row copies the current base and then holds next add minus
                    // current add. Only the added part is compared, so the base is assumed to stay
                    // the same between levels. A null tempAddProp counts as zero.
                    tempNextAddedProp = new CEquipItemPropInfo(tempBaseProp);
                    // Example: a current add of 20 and a next add of 35 give 15; with no current
                    // add the gain is 35.
                    tempNextAddedProp.fPropValue = tempNextAddProp.fPropValue - (tempAddProp != null ? tempAddProp.fPropValue : 0);
                }

                // The lookup uses the id of the base, which may have been converted. For an
                // unknown id aData stays null: the row is still shown but the title text is left
                // as it was.
                PropertyData aData = null;
                if (AData<PropertyData>.Dict.ContainsKey(tempBaseProp.nPropId))
                {
                    aData = AData<PropertyData>.Dict[tempBaseProp.nPropId];
                }

                //不需要显示
                if (aData != null && !string.IsNullOrEmpty(aData.name_rp))
                {
                    // Only the inner elements are cleared or hidden; root stays active as it was
                    // set above.
                    if (title != null)
                        title.text = string.Empty;

                    if (oldProp != null)
                        oldProp.gameObject.SetActive(false);

                    if (newProp != null)
                        newProp.gameObject.SetActive(false);

                    if (addProp != null)
                        addProp.gameObject.SetActive(false);

                    if (upArror != null)
                        upArror.SetActive(false);
                    return;
                }

                //设置属性名
                if (title != null && aData != null && aData.clt_show != null)
                    title.text = ToolsForUI.GetColorByQuality(tempBaseProp.nPropQuility, aData.clt_show);

                //设置当前属性
                if (oldProp != null)
                    oldProp.gameObject.SetActive(true);
                // The current value uses the converted base and add.
                SetPropertyInfo(tempBaseProp, tempAddProp, oldProp);

                if ((nextBasePropInfo != null) && (nextAddPropInfo != null) && (tempNextAddedProp != null))
                {
                    if (newProp != null)
                        newProp.gameObject.SetActive(true);

                    //设置下一级属性
                    SetPropertyInfo(tempNextBaseProp, tempNextAddProp, newProp);

                    if (addProp != null)
                        addProp.gameObject.SetActive(true);

                    //设置下级比当前级别多出的属性值
                    SetPropertyAddedInfo(tempNextAddedProp, addProp);


                    if (upArror != null)
                        upArror.SetActive(true);
                }
                else
                {
                    if (newProp != null)
                        newProp.gameObject.SetActive(false);

                    if (addProp != null)
                        addProp.gameObject.SetActive(false);

                    if (upArror != null)
                        upArror.SetActive(false);
                }
            }
            else
            {
                if (root != null)
                {
                    root.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows base plus add when add is non-zero, otherwise base alone; for example base 100 and
        /// add 25 give 125. For property id 1 of attack type that has a range, it shows "+min~max"
        /// instead. When an attack add is given, the summed range is shown, followed by the add's
        /// own range in brackets if that range is non-zero: base 10~15 with add 2~3 gives
        /// +12~18(+2~3).
        /// </summary>
        private void SetPropertyInfo(CEquipItemPropInfo infoBase, CEquipItemPropInfo infoAdd, UILabel value)
        {
            if (value != null)
            {
                string strValue = string.Empty;

                // An add of zero is handled the same as no add.
                if (infoAdd != null && infoAdd.fPropValue != 0)
                {
                    strValue = (infoBase.fPropValue + infoAdd.fPropValue).ToString();
                }
                else
                {
                    strValue = infoBase.fPropValue.ToString();
                }

                // The range format applies only when id, type tag and runtime class all agree.
                if (infoBase.nPropId == 1 && infoBase.eType == EEquipItemPropType.EE_ItemProp_AtkInfo && infoBase is CEquipItemPropAtkInfo)
                {
                    CEquipItemPropAtkInfo tempInfo = (CEquipItemPropAtkInfo)infoBase;

                    if (tempInfo.HaveMaxValueOrMinValue() == true)
                    {
                        strValue = "+" + tempInfo.fPropValueMin.ToString() + "~" + tempInfo.fPropValueMax.ToString();


                        CEquipItemPropAtkInfo tempAdd = (infoAdd as CEquipItemPropAtkInfo);

                        if (tempAdd != null)
                        {
                            strValue = string.Format("+{0}~{1}", tempInfo.fPropValueMin + tempAdd.fPropValueMin, tempInfo.fPropValueMax + tempAdd.fPropValueMax);
                            if (tempAdd.fPropValueMin != 0 || tempAdd.fPropValueMax != 0)
                            {
                                strValue += string.Format("(+{0}~{1})", tempAdd.fPropValueMin, tempAdd.fPropValueMax);
                            }
                        }
                    }
                }

                value.text = strValue;
            }
        }

        /// <summary>
        /// Writes the gain through text id 90095000 with the value as its only argument. For an
        /// attack-type property id 1 with a range, it shows "+min~max" of that property instead.
        /// </summary>
        private void SetPropertyAddedInfo(CEquipItemPropInfo infoBase, UILabel value)
        {
            if (value != null)
            {
                string strValue = string.Empty;

                //下一级 - 此级别的属性值 = 下一级比此级别属性多的值
                strValue = CTools.GetTextByStrID(90095000, new object[] { infoBase.fPropValue.ToString() });

                if (infoBase.nPropId == 1 && infoBase.eType == EEquipItemPropType.EE_ItemProp_AtkInfo && infoBase is CEquipItemPropAtkInfo)
                {
                    CEquipItemPropAtkInfo temp = (CEquipItemPropAtkInfo)infoBase;

                    if (temp.HaveMaxValueOrMinValue() == true)
                    {
                        strValue = "+" + temp.fPropValueMin.ToString() + "~" + temp.fPropValueMax.ToString();
                    }
                }

                value.text = strValue;
            }
        }
    }
}
