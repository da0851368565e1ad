/*
 * Holds rows of the enumeration table: each row is a text template with two numbers and a jump
 * target. A row's template is filled for one open condition parsed by
 * HonorCompassData.HonorOpenCondition. GetDepict picks the case by condition type, reads the
 * player's current progress from the play module's logic objects, and passes the formatted values
 * to CTools.GetTextByStrID with nDepict as the template.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;


namespace RENLABEX.Data
{
    [CSVData("enumeration")]

    public class HonorEnumData : AData<HonorEnumData>
    {
        [ADataAttribute.ParamProperty("para1")]
        public int nPara1; //参数1
        [ADataAttribute.ParamProperty("para2")]
        public int nPara2; //参数2
        [ADataAttribute.ParamProperty("txt")]
        public int nDepict; //描述
        [ADataAttribute.ParamProperty("skip")]
        [MeunButtonData.MenuOpenWndSerialConvertProperty]
        public MenuOpenWndSerialInfo go_serial; //跳转

        /// <summary>
        /// A met value is wrapped in a green tag showing the target, and an unmet one in a red tag
        /// showing the current value, each closed by '[-]'. Mount grade 3 against a target of 5
        /// gives '[ff0000]3[-]', while grade 6 gives '[00ff00]5[-]'. Condition types with no case
        /// give an empty string.
        /// </summary>
        public string GetDepict(HonorOpenConditionInfoModel aModel)
        {                      
            CMoudlePlay pMoudlePlay = CGameMaster.Instance.MoudlePlay;
            switch (aModel.eToUiType)
            {       
                //装备强化
                case EHonorArticleConditionType.EquipLevel:
                    // nPara2 is the strengthen level, passed to the star count and to the
                    // stage-and-star text; nPara1 is the target count. A missing ItemLogic counts
                    // as 0.
                    int nEquipStar = null == pMoudlePlay.ItemLogic ? 0 : pMoudlePlay.ItemLogic.GetHaveStrengthenStarsNum(aModel.nPara2);
                    return CTools.GetTextByStrID(nDepict, (nEquipStar >= aModel.nPara1 ? "[00ff00]" + aModel.nPara1 : "[ff0000]" + nEquipStar) + "[-]", aModel.nPara1, CTools.GetTextByStrID(90060907, EquipStrengthData.GetStrengthenStage(aModel.nPara2), EquipStrengthData.GetStrengthenStars(aModel.nPara2)));

                //坐骑等阶
                case EHonorArticleConditionType.MountLevel:
                    int nMountLevel = null == pMoudlePlay.LogicMount ? 0 : pMoudlePlay.LogicMount.GradeLevel;
                    return CTools.GetTextByStrID(nDepict, (nMountLevel >= aModel.nPara1 ? "[00ff00]" + aModel.nPara1 : "[ff0000]" + nMountLevel) + "[-]", aModel.nPara1);

                //收集物品
                case EHonorArticleConditionType.AntiqueCollect:
                    int nCollectPoint = null == pMoudlePlay.LogicAntique ? 0 : pMoudlePlay.LogicAntique.nCollectPoint;
                    return CTools.GetTextByStrID(nDepict, (nCollectPoint >= aModel.nPara1 ? "[00ff00]" + aModel.nPara1 : "[ff0000]" + nCollectPoint) + "[-]", aModel.nPara1);
                // nPara1 is an instance id and nPara2 a time passed to the 00:00 formatter. The
                // last argument shows 1 or 0 for whether HonorLogic reports the condition done. A
                // missing instance or group row breaks out and yields an empty string.
                case EHonorArticleConditionType.InstanceFinshTime:
                    InstanceData dataInstance = null;
                    if (InstanceData.Dict.TryGetValue(aModel.nPara1, out dataInstance) && null != dataInstance)
                    {
                        InstanceGroupData dataInstanceGroup = null;
                        if (InstanceGroupData.Dict.TryGetValue(dataInstance.belong_group_id, out dataInstanceGroup) && null != dataInstanceGroup)
                        {                         
                            bool bFinishNow = pMoudlePlay.HonorLogic != null && pMoudlePlay.HonorLogic.BArticleRedPoint(aModel);
                            return CTools.GetTextByStrID(nDepict,
                                    CTools.GetTextByStrID(dataInstanceGroup.instance_group_name)
                                    , CTools.GetTextByStrID(dataInstance.difficulty_name)
                                    , CTools.Get00_00TimeFormat(aModel.nPara2)
                                    , (bFinishNow ? "[00ff00]" + 1 : "[ff0000]" + 0) + "[-]"
                                    );
                        }
                    }

                    break;
                case EHonorArticleConditionType.RoleLevel:
                    string strTempFromText = "";
                    string strTempToText = "";
                    // Targets of 1000000 and above are peak levels: 1000005 means peak level 5,
                    // which is compared with RolePeakLevel and prefixed with text 90060929.
                    // Smaller targets are compared with RoleLevel.
                    if (1000000 <= aModel.nPara1)
                    {
                        int nFromDataRolePeakLeve = aModel.nPara1 - 1000000;
                        strTempFromText = CTools.GetTextByStrID(90060929)
                                    + nFromDataRolePeakLeve;
                        strTempToText = (pMoudlePlay.RoleInfo.RolePeakLevel >= nFromDataRolePeakLeve ? "[00ff00]" + CTools.GetTextByStrID(90060929) + nFromDataRolePeakLeve : "[ff0000]" + CTools.GetTextByStrID(90060929) + pMoudlePlay.RoleInfo.RolePeakLevel) + "[-]";
                    }
                    else
                    {
                        strTempFromText = ""+aModel.nPara1;
                        strTempToText = (pMoudlePlay.RoleInfo.RoleLevel >= aModel.nPara1 ? "[00ff00]" + aModel.nPara1 : "[ff0000]" + pMoudlePlay.RoleInfo.RoleLevel) + "[-]";
                    }
                    return CTools.GetTextByStrID(nDepict,                           
                            strTempToText
                            , strTempFromText
                            );
            }
            return "";
        }
    }

    /// <summary>
    /// One parsed open condition; what nPara1 and nPara2 mean depends on eToUiType, as GetDepict
    /// reads them.
    /// </summary>
    public class HonorOpenConditionInfoModel
    {
        public EHonorArticleConditionType eToUiType;
        public int nPara1;
        public int nPara2;
    }
}
