/*
 * Supplies the equipment enchant window. It loads the window prefab and two row prefabs.
 * GetAllEquip collects the player's equipment that passes CanFumo and orders it with Compare for
 * display. GetAllEquip returns null when the module or its item logic is missing.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiRoleEquipFumoLogic : UiFrameViewLogic 
	{

        private const string const_strWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/ui_Equip_EnchantWindow.prefab";

        public const string const_strEquipItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/Equip_EnchantWindow_equipModel.prefab";
        public const string const_strPropItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/EnchantWindow_Enchant_Left_Model.prefab";
 
        public  CMoudlePlay MoudlePlay
        {
            get;
            private set;
        }
        public UiRoleEquipFumoLogic(CMoudlePlay iMoudleplay)
        {
            MoudlePlay = iMoudleplay;
        }

        public override void Open()
        {         
            AddNeedResources(const_strWindow, BomberUiLogicBase.TUiResourceType.EUi);
            AddNeedResources(const_strEquipItem, BomberUiLogicBase.TUiResourceType.EPanel);
            AddNeedResources(const_strPropItem, BomberUiLogicBase.TUiResourceType.EPanel);
            base.Open();
        }
      

        /// <summary>
        /// 返回可以附魔的装备
        /// </summary>
        public List<CEquipItemInfo> GetAllEquip()
        {
            if (MoudlePlay != null && MoudlePlay.ItemLogic != null)
            {
                CItemBaseCell[] equips = this.MoudlePlay.ItemLogic.GetAllEquip();

                CItemBaseInfo item = null;
                List<CEquipItemInfo> listQualify = new List<CEquipItemInfo>();
                // Null cells and cells without meta data are skipped.
                for (int i = 0; i < equips.Length; i++)
                {
                    if (equips[i] != null)
                    {
                        item = equips[i].Meta;
                        if (item != null)
                        {
                            CEquipItemInfo equipItem = item as CEquipItemInfo;
                            if (equipItem.CanFumo()) //装备是否可以附魔
                            {
                                listQualify.Add(equipItem);
                            }
                        }
                    }
                }
                // Sort order from Compare: equipped items first, then ascending subtype, then
                // descending equip weight, then ascending item id, then unbound before bound.
                listQualify.Sort(Compare);
                return listQualify;
            }
            return null;
        }
        public int Compare(CEquipItemInfo x,CEquipItemInfo y)
        {
            // Null items, the same item, or missing model data compare as equal. For example, two
            // unequipped items of the same subtype with weights 30 and 10 give -1 for the 30 item,
            // so it comes first. At equal weight and id, a bound item sorts after an unbound one.
            if (x == null || y == null)
            {
                return 0;
            }
            if (x == y)
            {
                return 0;
            }
            ItemBaseData xData = x.aModelData;
            ItemBaseData yData = y.aModelData;
            if(xData ==null ||yData ==null)
            {
                return 0;
            }

            // Both items share the same equip state, so the data fields decide the order.
            if ((x.bIsEquiped && y.bIsEquiped) ||(!x.bIsEquiped&&!y.bIsEquiped))//都穿上或都没穿上
            {
                if (xData.subtype != yData.subtype)
                {
                    if (xData.subtype > yData.subtype)
                        return 1;
                    else
                        return -1;
                }
                else if (xData.equip.weight != yData.equip.weight)
                {
                    if (xData.equip.weight > yData.equip.weight)
                        return -1;
                    else
                        return 1;
                }
                else if (xData.iId != yData.iId)
                {
                    if (xData.iId > yData.iId)
                        return 1;
                    else
                        return -1;
                }
                else
                {
                    // Only bind state remains to compare, and a bound item sorts later.
                    if (x.bIsBind && y.bIsBind)
                        return 0;
                    else if (x.bIsBind)
                        return 1;
                    else if (y.bIsBind)
                        return -1;
                    else
                        return 0;
                }
            }
            else if (x.bIsEquiped)//穿上的排在更前面
            {
                // When equip states differ, the equipped item goes first whatever its other fields
                // are.
                return -1;
            }
            else if (y.bIsEquiped)
            {
                return 1;
            }
            return 0;
        }
    } 
}
