/*
 * Lists the properties granted at the role's current fengshui level. Init builds a DynamicTable of
 * row prefabs under propTable, hooks the close button and fills the rows once. Rows come from the
 * level's property pairs with zero values dropped. Release clears the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiTreasureFengshuiDetailDesigner : NGUIDesignerBase
    {
        [SerializeField][Tooltip("属性挂点")]private UITable propTable;
        [Header("事件挂点")]
        [SerializeField][Tooltip("点击关闭事件")]private GameObject clickClose;

        private DynamicTable<UiTreasureFengshuiPropPanel> propItems;
        private UiTreasureFengshuiDetailLogic m_logic;

        public override void Init()
        {
            m_logic = UiLogic as UiTreasureFengshuiDetailLogic;
            // propTable.transform is dereferenced here, so propTable must be assigned even though
            // RefreshProps checks it for null.
            propItems = new DynamicTable<UiTreasureFengshuiPropPanel>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/FengShuiTipsWindow_Model_New.prefab", propTable.transform);
            ToolsForUI.AddClickEvent(clickClose, OnClickClose);
            // Rows are filled only here; nothing in this class subscribes to later fengshui
            // updates.
            RefreshProps();
            base.Init();
        }

        private void RefreshProps()
        {
            if (propTable != null)
            {
                List<KeyValuePair<int, int>> propList = new List<KeyValuePair<int, int>>();
                if (m_logic.MoudlePlay.RoleInfo != null)
                {
                    int curExp = m_logic.MoudlePlay.RoleInfo.FengShuiExp;
                    int lev = m_logic.MoudlePlay.RoleInfo.FengShuiLevel;
                    int maxExp = 0;
                    float power = 0;

                    FengShuiData data = FengShuiData.GetFengshuiData(lev);
                    if (data != null)
                    {
                        maxExp = data.exp;
                        for (int i = 0; i < data.prop.Length; i++)
                        {
                            // Zero-valued pairs are dropped, so (1,10), (2,0) and (3,5) give two
                            // rows.
                            if (data.prop[i].Value != 0)
                            {
                                propList.Add(data.prop[i]);
                            }
                        }
                        int carrerId = m_logic.MoudlePlay.RoleInfo.CareerType;
                        // The table is sized to the non-zero entries; propList is never null here.
                        propItems.Resize((propList!=null) ? propList.Count : 0);
                        for (int i = 0; i < propList.Count; i++)
                        {
                            int typeId = propList[i].Key;
                            int valueRatio = propList[i].Value;
                            PropertyData prop;
                            if (PropertyData.Dict.TryGetValue(typeId, out prop))
                            {
                                // The row shows the property's clt_show name and the raw
                                // configured value, not the career-scaled figure the chapter panel
                                // uses for power. A type id missing from PropertyData.Dict leaves
                                // its row without SetProp.
                                propItems[i].SetProp(prop.clt_show, propList[i].Value);
                            }
                        }
                    }
                }

                // The table is relaid after any change in row count, and this runs even when
                // RoleInfo is null.
                propTable.Reposition();
            }
        }

        private void OnClickClose(GameObject go)
        {
            m_logic.Close();
        }

        public override void Release()
        {
            if (propItems != null)
            {
                // The rows are cleared and the table dropped before base release.
                propItems.Clear();
                propItems = null;
            }
            base.Release();
        }
    }
}
