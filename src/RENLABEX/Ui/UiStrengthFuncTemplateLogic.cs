/*
 * Strengthen function-template window that, once base Open has resolved the template data, caches
 * four sub-view resource paths from arrUiPath at the indices given by E_StrengthenUiData.
 */
using UnityEngine;

using LiteCommon;
using LiteExtra;

using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiStrengthFuncTemplateLogic : UiFuncTemplateBase
    {
        public string strCompModelPath="";
        public string strPropModelPath= "";
        public string strSkillModelPath= "";
        public string strConsumeItemModelPath= "" ;
        public override void Open()
        {
            // Must come first because FuncTemplateDat is only set by base.Open.
            base.Open();
            strCompModelPath = FuncTemplateDat.arrUiPath[(int)E_StrengthenUiData.ECompSlot].strValue;
            strPropModelPath = FuncTemplateDat.arrUiPath[(int)E_StrengthenUiData.EPropAward].strValue;
            strSkillModelPath = FuncTemplateDat.arrUiPath[(int)E_StrengthenUiData.ESkillAward].strValue;
            strConsumeItemModelPath = FuncTemplateDat.arrUiPath[(int)E_StrengthenUiData.EItemConsume].strValue;
        }       
    }
}
