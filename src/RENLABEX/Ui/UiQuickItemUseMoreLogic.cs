/*
 * Backs the quick batch-use popup opened from an item tips window. It decides whether an item
 * qualifies for multi-use, reports how many units can be used and passes the chosen count to the
 * parent tips logic. Callers go through an OpenByItemId overload, which stores the item, puts its
 * id in Paras and calls Open. Open looks the id up in ItemBaseData and loads the prefab only when
 * IsOpen passes; otherwise it returns without opening. Close clears the item data and info but
 * keeps the parent transform.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Data;
using message;
using RENLABEX.Game;
using RENLABEX.Net;
using System;

namespace RENLABEX.Ui
{
    public class UiQuickItemUseMoreLogic : BomberUiLogicBase
    {
        public UiQuickItemUseMoreLogic(CMoudlePlay aMoudlePlay, BomberUiLogicBase parentLogic)
        {
            m_aMoudlePlay = aMoudlePlay;
            // Holds null when the parent is not a UiItemTipsLogic.
            m_ParentLogic = parentLogic as UiItemTipsLogic;
        }

        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/ui_CommonItemQuickuseTipsWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;
        private UiItemTipsLogic m_ParentLogic;
        private Vector3 m_vectPos;

        public Vector3 VectPos
        {
            get { return m_vectPos; }
        }

        private Transform m_transPar;

        public Transform TransPar
        {
            get { return m_transPar; }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Units available for batch use. For normal lucky-bag items it is the smaller of the bag
        /// count and the current cost-stage count: 10 held with a stage count of 3 gives 3. Other
        /// normal items use the bag count, and non-normal items use their own nCount.
        /// </summary>
        public int ItemCount
        {
            get
            {
                if (ItemInfo is CNormalItemInfo)
                {
                    if(ItemInfo.aModelData != null &&ItemInfo.aModelData.type == (int)E_TYPE.E_TYPE_OPENLUCKYBBAG)
                    {
                        var itemInBagCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(ItemInfo.nModelId, true);
                        var LuckyBagCount = MoudlePlay.ItemLogic.GetLuckyBagCurCostStageCount(ItemInfo.aModelData);
                        return Math.Min(itemInBagCount,LuckyBagCount);
                    }
                    return MoudlePlay.ItemLogic.GetItemCountIgnoreBind(ItemInfo.nModelId, true);
                }

                return ItemInfo.nCount;
            }
        }

        private CItemBaseInfo m_itemInfo;

        public CItemBaseInfo ItemInfo
        {
            get { return m_itemInfo; }
            private set { m_itemInfo = value; }
        }

        private ItemBaseData m_aItemData;

        public ItemBaseData ItemData
        {
            get { return m_aItemData; }
        }

        public override void Open()
        {
            // Paras[0] is unboxed as an int item id; with no parameters the window stays closed.
            if (Paras == null || Paras.Length < 1)
            {
                return;
            }

            var itemId = (int)Paras[0];
            // Replaces m_aItemData with the table entry for that id; an unknown id leaves the
            // window closed.
            if (!AData<ItemBaseData>.Dict.TryGetValue(itemId, out m_aItemData))
            {
                return;
            }

            //当物品数量为1或者配置表中不配置这个属性或者property属性为2的时候不调用物品批量使用
            if (!IsOpen())
            {
                return;
            }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        private bool IsOpen()
        {
            // Requires ItemInfo, so the ItemBaseData overload of OpenByItemId, which clears it,
            // never opens the popup: the parent uses only its own item info.
            return ItemInfo != null && ItemInfo.aModelData != null 
                && ItemInfo.aModelData.AllowMoreUse && ItemInfo is CNormalItemInfo && 
                MoudlePlay.ItemLogic.GetItemCountIgnoreBind(ItemInfo.nModelId, true) > 1;
        }

        public void OpenByItemId(ItemBaseData ItemBase, Transform transPar = null)
        {
            m_transPar = transPar;

            this.ItemInfo = null;

            m_aItemData = ItemBase;

            SetupParas(new object[] { m_aItemData.iId });

            this.Open();
        }

        /// <summary>
        /// ItemInfo.aModelData must be non-null, since its iId becomes the parameter Open reads.
        /// </summary>
        public void OpenByItemId(CItemBaseInfo ItemInfo, Transform transPar = null)
        {
            m_transPar = transPar;

            this.ItemInfo = ItemInfo;

            m_aItemData = ItemInfo.aModelData;

            SetupParas(new object[] { m_aItemData.iId });

            this.Open();
        }

        public override void Close()
        {
            // m_transPar is not reset, so it stays until the next OpenByItemId sets it.
            m_aItemData = null;
            m_itemInfo = null;
            base.Close();
        }

        /// <summary>
        /// Passes the chosen count to the parent tips logic together with the flag true.
        /// </summary>
        public void UseNormalItems(int count)
        {
            m_ParentLogic.UseItem(count, true);
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
