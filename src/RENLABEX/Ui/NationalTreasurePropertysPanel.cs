/*
 * Builds a treasure property detail window from three stacked tables of name/value rows. The
 * designer's Init resolves its logic object, wires the close button and runs LoadUI. LoadUI first
 * caches static and server data for the logic's TreasureID in LoadData, then fills the basic,
 * training and chart tables in turn and repositions the root table. Each row is a
 * UiNationalTreasurePropertyItemPanel created from a shared prefab through
 * ToolsForUI.AddPanelList, given the same logic object, initialised and filled through one of its
 * SetItem overloads. Release clears the row lists and drops every cached reference.
 */
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Data;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 属性面板Item(只放名字和数值)
    /// </summary>
    [BomberUiPanelEditor]
    public class UiNationalTreasurePropertyItemPanel : NGUIPanelBase
    {
        #region 基础属性

        [TooltipAttribute("属性名称"), SerializeField]
        public UILabel propertyName = null;

        [TooltipAttribute("当前阶属性值"), SerializeField]
        public UILabel currPropertyValue = null;

        #endregion 基础属性

        #region

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }


        /// <summary>
        /// 设置列表中单个item
        /// </summary>
        public void SetItem(IdAndFloatValue idValue)
        {
            // Float variant, used for chart properties.
            if (null != propertyName)
            {
                PropertyData pD = null;
                // When the id has no PropertyData entry, the label keeps whatever text it already
                // had, either the prefab's or an earlier call's.
                if (AData<PropertyData>.Dict.TryGetValue(idValue.nID, out pD))
                {
                    propertyName.text = pD.clt_show;
                }
            }

            if (null != currPropertyValue)
            {
                // The cast truncates toward zero, so 12.7 shows as 12 and -3.5 as -3.
                currPropertyValue.text = ((int)idValue.fValue).ToString();
            }
        }

        /// <summary>
        /// Integer variant that shows the value unchanged, used for training rows.
        /// </summary>
        public void SetItem(IdAndIntValue idValue)
        {
            if (null != propertyName)
            {
                PropertyData pD = null;
                if (AData<PropertyData>.Dict.TryGetValue(idValue.nID, out pD))
                {
                    propertyName.text = pD.clt_show;
                }
            }

            if (null != currPropertyValue)
            {
                currPropertyValue.text = idValue.nValue.ToString();
            }
        }

        /// <summary>
        /// Shows the sum of a level value and a grade value in one row, with the name taken from
        /// the level entry's id. A null entry counts as 0 in the sum, so level 40 and grade 15 show
        /// 55, and level 40 with no grade shows 40.
        /// </summary>
        public void SetItem(IdAndIntValue levelIdValue, IdAndIntValue gradeIdValue)
        {
            if (null != propertyName)
            {
                PropertyData pD = null;
                if (AData<PropertyData>.Dict.TryGetValue(levelIdValue.nID, out pD))
                {
                    propertyName.text = pD.clt_show;
                }
            }

            if (null != currPropertyValue)
            {
                int totleValue = ((levelIdValue != null) ? levelIdValue.nValue : 0) + ((gradeIdValue != null) ? gradeIdValue.nValue : 0);
                currPropertyValue.text = totleValue.ToString();
            }
        }

        /// <summary>
        /// Scales an integer value by a multiplier and truncates the result. LoadBasicProperty
        /// passes the chart level-up percentage here, so 150 with 1.2 shows 180, and 150 with 1.25
        /// shows 187 because 187.5 is truncated.
        /// </summary>
        public void SetItem(IdAndIntValue idValue, float fAddition)
        {
            if (null != propertyName)
            {
                PropertyData pD = null;
                if (AData<PropertyData>.Dict.TryGetValue(idValue.nID, out pD))
                {
                    propertyName.text = pD.clt_show;
                }
            }

            if (null != currPropertyValue)
            {
                currPropertyValue.text = ((int)(idValue.nValue * fAddition)).ToString();
            }
        }

        #endregion
    }

    /// <summary>
    /// 图鉴属性详情页面
    /// </summary>
    [BomberUiPanelEditor]
    public class UiNationalTreasurePropertysDesigner : NGUIDesignerBase
    {
        #region 基础属性

        [TooltipAttribute("关闭按钮"), SerializeField]
        private GameObject m_objClose = null;

        /// <summary>
        /// Parent table of the three section tables; LoadUI repositions it last, so its layout uses
        /// the section sizes after they have been filled.
        /// </summary>
        [TooltipAttribute("整体Table"), SerializeField]
        private UITable m_iTableRoot = null;

        [TooltipAttribute("基础属性Table"), SerializeField]
        private UITable m_iTableBasicProperty = null;

        /// <summary>
        /// Section title for training properties, shown only when that table gets rows.
        /// </summary>
        [HeaderAttribute("培养属性名"), SerializeField]
        private GameObject m_objTrainName = null;

        [HeaderAttribute("培养属性Table"), SerializeField]
        private UITable m_iTableTrainProperty = null;

        /// <summary>
        /// Section title for chart properties, shown only when there are chart rows and the
        /// treasure grade is at least 1.
        /// </summary>
        [HeaderAttribute("星盘属性名"), SerializeField]
        private GameObject m_objChartName = null;

        [HeaderAttribute("星盘属性Table"), SerializeField]
        private UITable m_iTableChartProperty = null;

        /// <summary>
        /// Row panels owned by each section; ClearPanelList empties a list before its section
        /// reloads and again on Release.
        /// </summary>
        private List<UiNationalTreasurePropertyItemPanel> m_ltPropertyBasicPanel = null;
        private List<UiNationalTreasurePropertyItemPanel> m_ltPropertyTrainPanel = null;
        private List<UiNationalTreasurePropertyItemPanel> m_ltPropertyChartPanel = null;

        private List<IdAndFloatValue> m_ltChartProperty = null;//当前星盘等级的属性
        /// <summary>
        /// Chart properties keyed by int and filled by NationalTreasureLogic; the list above copies
        /// its values so rows can be read by index.
        /// </summary>
        private Dictionary<int, IdAndFloatValue> m_dicChartProperty = null;
        private NationalTreasureData m_iTreasureData = null;
        /// <summary>
        /// Server-side state of the treasure; its level, grade and chartInfo.level select the
        /// strengthen, advanced and chart level-up records.
        /// </summary>
        private Treasure m_iTreasure = null;
        private NationalTreasureChartLevelUpData m_iChartLevelUpData = null;//当前星盘等级提升数据
        private NationalTreasureStrengthenData m_iStrengthenData = null;//当前强化等级
        private NationalTreasureAdvancedData m_iAdvancedData = null;//当前进阶等级
        /// <summary>
        /// Set by casting UiLogic, and null if UiLogic is some other type.
        /// </summary>
        private UiNationalTreasurePropsLogic m_iLogic = null;

        #endregion 基础属性

        #region 继承

        /// <summary>
        /// The logic object must be resolved before LoadUI, because every load step reads
        /// TreasureID and NationalTreasureLogic through it.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (null != UiLogic)
            {
                m_iLogic = UiLogic as UiNationalTreasurePropsLogic;
            }

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);

            LoadUI();
        }

        /// <summary>
        /// Row panels are cleared only when UiLogic is set, because ClearPanelList is given the
        /// logic object. Cached data is dropped either way.
        /// </summary>
        public override void Release()
        {
            base.Release();

            if (null != UiLogic)
            {
                ToolsForUI.ClearPanelList(ref m_ltPropertyBasicPanel, m_iLogic);
                ToolsForUI.ClearPanelList(ref m_ltPropertyTrainPanel, m_iLogic);
                ToolsForUI.ClearPanelList(ref m_ltPropertyChartPanel, m_iLogic);
                m_iLogic = null;
            }

            if (null != m_ltChartProperty)
            {
                m_ltChartProperty.Clear();
                m_ltChartProperty = null;
            }

            if (null != m_dicChartProperty)
            {
                m_dicChartProperty.Clear();
                m_dicChartProperty = null;
            }
            
            m_iTreasureData = null;
            m_iTreasure = null;
            m_iChartLevelUpData = null;
            m_iStrengthenData = null;
            m_iAdvancedData = null;
        }

        #endregion 继承

        #region 逻辑

        /// <summary>
        /// LoadData must run first because each table loader reads the fields it fills. A loader
        /// whose data is missing either leaves its table alone or hides its title.
        /// </summary>
        private void LoadUI()
        {
            //1.获取国宝数据
            LoadData();

            //2.加载基础属性Table
            LoadBasicProperty();

            //3.加载培养属性Table
            LoadTrainProperty();

            //4.加载星盘属性Table
            LoadChartProperty();

            //5.刷新界面
            if (null != m_iTableRoot)
            {
                m_iTableRoot.Reposition();
            }
        }

        /// <summary>
        /// Missing static or server data logs an error and returns early, leaving the later fields
        /// null, and the loaders check for that. Missing strengthen or advanced data only logs and
        /// the load continues.
        /// </summary>
        private void LoadData()
        {
            //1.获取国宝数据
            m_iTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByID(m_iLogic.TreasureID);
            if (null == m_iTreasureData)
            {
                LiteCommon.BLog.E(" Get NationalTreasureData is Error, error id:" + m_iLogic.TreasureID);
                return;
            }

            //2.获取国宝服务器数据
            m_iTreasure = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(m_iLogic.TreasureID);
            if (null == m_iTreasure)
            {
                LiteCommon.BLog.E(" Get message.Treasure is Error, error id:" + m_iLogic.TreasureID);
                return;
            }
            
            //3. 获取国宝星盘提升数据
            if (null != m_iTreasure.chartInfo)
            {
                // Without chartInfo the level-up data is not fetched, so it stays null on a first
                // load and LoadBasicProperty then uses a multiplier of 1.
                m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartLevelUpData(out m_iChartLevelUpData, m_iLogic.TreasureID, m_iTreasure.chartInfo.level);
            }

            //4. 强化升级属性，进阶属性
            if (!m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureStrengthenData(out m_iStrengthenData, m_iLogic.TreasureID, m_iTreasure.level))
            {
                LiteCommon.BLog.E(" Get NationalTreasureStrengthenData is Error, error id:" + m_iLogic.TreasureID);
            }

            if (!m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureAdvancedData(out m_iAdvancedData, m_iLogic.TreasureID, m_iTreasure.grade))
            {
                LiteCommon.BLog.E(" Get NationalTreasureAdvancedData is Error, error id:" + m_iLogic.TreasureID + " grade:" + m_iTreasure.grade);
            }

            //5. 获取星盘属性
            if (null == m_dicChartProperty)
            {
                // Created only once and passed by ref, so the callee can fill or replace it on
                // each load.
                m_dicChartProperty = new Dictionary<int, IdAndFloatValue>();
            }

            m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartPropertyByID(m_iLogic.TreasureID, ref m_dicChartProperty);
            // The old list is discarded and rebuilt from the dictionary values. It stays null when
            // the dictionary is empty, and LoadChartProperty then hides the chart section.
            if (null != m_ltChartProperty)
            {
                m_ltChartProperty.Clear();
                m_ltChartProperty = null;
            }

            if (null != m_dicChartProperty && m_dicChartProperty.Count > 0)
            {
                m_ltChartProperty = new List<IdAndFloatValue>(m_dicChartProperty.Values);
            }
        }

        //基础属性
        private void LoadBasicProperty()
        {
            if (null != m_iTableBasicProperty
                && null != m_iTreasureData && null != m_iTreasureData.ltBasicAttributes)
            {

                // Multiplier applied to every basic value: the chart level-up percentage when that
                // data exists, otherwise 1 so values show unscaled.
                float fAddition = null != m_iChartLevelUpData ? m_iChartLevelUpData.fAttributesErcentage : 1f;
                int count = m_iTreasureData.ltBasicAttributes.Count;
                // Clearing before adding keeps the row count equal to the attribute count across
                // reloads.
                ToolsForUI.ClearPanelList(ref m_ltPropertyBasicPanel, m_iLogic);
                ToolsForUI.AddPanelList(ref m_ltPropertyBasicPanel, m_iLogic, count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_PropertyModel.prefab", m_iTableBasicProperty.transform,
                    delegate(UiNationalTreasurePropertyItemPanel item, int idx)
                    {
                        // Runs once for each new row with its index. It hands over the logic
                        // object and calls Init before SetItem fills row idx from the matching
                        // attribute.
                        item.UiLogic = m_iLogic;
                        item.Init();
                        item.SetItem(m_iTreasureData.ltBasicAttributes[idx], fAddition);
                    });

                m_iTableBasicProperty.Reposition();
            }
        }

        //培养属性
        private void LoadTrainProperty()
        {
            // Runs even when strengthen or advanced data is missing, in which case null is passed
            // for that source.
            if (null != m_iTableTrainProperty)
            {
                ToolsForUI.ClearPanelList(ref m_ltPropertyTrainPanel, m_iLogic);

                List<IdAndIntValue> ltUpgradeProp = null;
                List<IdAndIntValue> ltAdvanceProp = null;
                if (null != m_iStrengthenData && null != m_iStrengthenData.ltTreasureAttribute)
                {
                    ltUpgradeProp = m_iStrengthenData.ltTreasureAttribute;
                }

                if (null != m_iAdvancedData && null != m_iAdvancedData.ltTreasureAttribute)
                {
                    ltAdvanceProp = m_iAdvancedData.ltTreasureAttribute;
                }

                // Gets the training rows from the strengthen and advanced attribute lists,
                // whichever are present.
                List<IdAndIntValue> ltTrainProp = m_iLogic.MoudlePlay.NationalTreasureLogic.GetTreasureUpgradeAndAdvanceProp(ltUpgradeProp, ltAdvanceProp);
                if (null != ltTrainProp && ltTrainProp.Count > 0)
                {
                    ToolsForUI.AddPanelList(ref m_ltPropertyTrainPanel, m_iLogic, ltTrainProp.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_PropertyModel.prefab", m_iTableTrainProperty.transform,
                        delegate(UiNationalTreasurePropertyItemPanel item, int idx)
                        {
                            item.UiLogic = m_iLogic;
                            item.Init();
                            item.SetItem(ltTrainProp[idx]);
                        });
                    m_iTableTrainProperty.Reposition();

                    ToolsForUI.FastSetActive(m_objTrainName, true);
                }
                else
                {
                    // No rows: the title is hidden and the table stays empty after the clear
                    // above.
                    ToolsForUI.FastSetActive(m_objTrainName, false);
                }
            }
        }

        //星盘属性
        private void LoadChartProperty()
        {
            // Server data is needed for the grade check below; without it the chart table is left
            // untouched.
            if (null == m_iTreasure)
            {
                return;
            }

            if (null != m_iTableChartProperty)
            {
                ToolsForUI.ClearPanelList(ref m_ltPropertyChartPanel, m_iLogic);
                // Chart rows appear only from grade 1 upward. At grade 0, or with no chart
                // properties, the table is emptied and its title hidden.
                if (null != m_ltChartProperty && m_ltChartProperty.Count > 0 && m_iTreasure.grade >= 1)
                {
                    int count = m_ltChartProperty.Count;
                    ToolsForUI.AddPanelList(ref m_ltPropertyChartPanel, m_iLogic, count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_PropertyModel.prefab", m_iTableChartProperty.transform,
                        delegate(UiNationalTreasurePropertyItemPanel item, int idx)
                        {
                            item.UiLogic = m_iLogic;
                            item.Init();
                            // Chart values are floats, so the float overload truncates them for
                            // display.
                            item.SetItem(m_ltChartProperty[idx]);
                        });
                    m_iTableChartProperty.Reposition();

                    ToolsForUI.FastSetActive(m_objChartName, true);
                }
                else
                {
                    ToolsForUI.FastSetActive(m_objChartName, false);
                }
            }
        }

        #endregion 逻辑

        #region UI事件

        /// <summary>
        /// Closing goes through the logic object and does nothing if that object is unset.
        /// </summary>
        private void OnClickClose(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.Close();
            }
        }

        #endregion
    }
}
