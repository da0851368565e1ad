/*
 * Collects title stat bonuses into one list grouped by the stat type each property is shown as,
 * then opens a popup tip window over that list, or shows a notice when nothing was collected. Both
 * data-taking Open overloads fill m_ltTitleProp through GetExistPropById, so properties of the
 * same shown type merge into one CTitlePropType. The parameterless Open only queues the three
 * prefabs and opens. GetGsValue reads the same list to sum a score, and Close empties the list and
 * resets the open type so the next open starts fresh.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 称号界面逻辑tip
    /// </summary>
    public class UiTitleTipLogic : BomberUiLogicBase
    {
        ///ui资源路径
        private const string constStrTitleTipsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/ui_DesignationPropertyWindow.prefab";
        /// <summary>
        /// Row panel prefab for one stat type; public so the view can instantiate it, and queued by
        /// Open as a panel resource.
        /// </summary>
        public const string constStrTitleTipsPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationPropertyWindow_Model1.prefab";
        /// <summary>
        /// Prefab for a single property entry inside a row, also queued by Open as a panel
        /// resource.
        /// </summary>
        public const string constStrTitlePropItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationPropertyWindow_Model2.prefab";
        /// <summary>
        /// 游戏逻辑扮演组件
        /// </summary>
        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #region 数据显示
        /// <summary>
        /// 称号属性信息
        /// </summary>
        private List<CTitlePropType> m_ltTitleProp = new List<CTitlePropType>();
        /// <summary>
        /// Set only by the dictionary Open overload; Close resets it to Title.
        /// </summary>
        private E_TitlePanelType m_eOpenType;
        public E_TitlePanelType OpenType
        {
            get { return m_eOpenType; }
        }
        public List<CTitlePropType> ltTitleProp
        {
            get{ return m_ltTitleProp; }
        }
        /// <summary>
        /// Holds the result of the last GetGsValue call and keeps that value until GetGsValue runs
        /// again.
        /// </summary>
        private float m_nGsValue;
        public float nGsValue
        {
            get { return m_nGsValue; }
        }
        #endregion

        /// <summary>
        /// UI逻辑
        /// </summary>
        /// <param name="iMoudlePlay">游戏逻辑对象</param>
        public UiTitleTipLogic( RENLABEX.Game.CMoudlePlay iMoudlePlay )
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(constStrTitleTipsPath, TUiResourceType.EUi);
            AddNeedResources(constStrTitleTipsPropPath, TUiResourceType.EPanel);
            AddNeedResources(constStrTitlePropItemPath, TUiResourceType.EPanel);
            base.Open();
        }
        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="ltRoleTitleInfo">称号信息</param>
        public void Open(List<RENLABEX.Game.CRoleTitleInfo> ltRoleTitleInfo)
        {
            // A null list does nothing: no window and no notice.
            if (ltRoleTitleInfo != null)
            {
                // Closing first empties the list, so stats from an earlier showing are not merged
                // into this one.
                if (IsShowing)
                {
                    Close();
                }
                List<RENLABEX.Data.PropertyData> ltPropData = new List<RENLABEX.Data.PropertyData>();
                for (int i = 0; i < ltRoleTitleInfo.Count; i++)
                {
                    // Titles with no data, or whose title_addition is "-1", add nothing.
                    if (ltRoleTitleInfo[i].aTitleData != null && ltRoleTitleInfo[i].aTitleData.title_addition != "-1")
                    {
                        // An unstrengthened title, or one at level 0 or below, uses its base
                        // addition table; otherwise the stats come from GetProperties for the
                        // title's current level.
                        if (ltRoleTitleInfo[i].aTitleData.strengthen == 0 || ltRoleTitleInfo[i].TittleLv <= 0)
                        {
                            if (ltRoleTitleInfo[i].aTitleData.arrTitleAddition != null)
                            {
                                for (int j = 0; j < ltRoleTitleInfo[i].aTitleData.arrTitleAddition.Length; j++)
                                {
                                    int nPropId = ltRoleTitleInfo[i].aTitleData.arrTitleAddition[j].nPropId;
                                    int nPropValue = ltRoleTitleInfo[i].aTitleData.arrTitleAddition[j].nPropValue;
                                    RENLABEX.Data.PropertyData propertyData = Data.PropertyData.Dict[nPropId];
                                    ltPropData.Add(propertyData);
                                    if (propertyData != null)
                                    {
                                        // Merge by shown stat type: the first property of a type
                                        // creates an entry and later ones append to it, e.g. two
                                        // properties shown as the same type with values 10 and 5
                                        // end as one entry holding both.
                                        var prop = GetExistPropById((RENLABEX.Game.EEquipItemPropType)propertyData.show_in_role);
                                        if (prop == null)
                                        {
                                            m_ltTitleProp.Add(new CTitlePropType((RENLABEX.Game.EEquipItemPropType)propertyData.show_in_role, nPropId, nPropValue));
                                        }
                                        else
                                        {
                                            prop.AddTitleInfo(nPropId, nPropValue);
                                        }
                                    }
                                }
                            }
                                
                        }
                        else
                        {
                            var attris = ltRoleTitleInfo[i].aTitleData.GetProperties(ltRoleTitleInfo[i].TittleLv);
                            if (attris != null && attris.Count > 0)
                            {
                                for (int j = 0; j < attris.Count; j++)
                                {
                                    var attr = attris[j];
                                    int nPropId = attr.nID;
                                    // Fractional values are truncated by the int cast, so 12.9
                                    // becomes 12.
                                    int nPropValue = (int)attr.fValue;
                                    RENLABEX.Data.PropertyData propertyData = Data.PropertyData.Dict[nPropId];
                                    if (propertyData != null)
                                    {
                                        var prop = GetExistPropById((RENLABEX.Game.EEquipItemPropType)propertyData.show_in_role);
                                        if (prop == null)
                                        {
                                            m_ltTitleProp.Add(new CTitlePropType((RENLABEX.Game.EEquipItemPropType)propertyData.show_in_role, nPropId, nPropValue));
                                        }
                                        else
                                        {
                                            prop.AddTitleInfo(nPropId, nPropValue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                }
                // The parameterless Open runs only when at least one stat was collected; it queues
                // resources and shows the window without touching the list.
                if (m_ltTitleProp != null && m_ltTitleProp.Count > 0)
                {
                    Open();
                }
                else
                {
                    m_iMoudlePlay.ShowNotice(90190211);
                }
            }
        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="dicProps">属性及数值</param>
        /// <param name="openType">打开类型</param>
        public void Open(Dictionary<int, float> dicProps, E_TitlePanelType openType)
        {
            if (IsShowing)
            {
                Close();
            }
            m_eOpenType = openType;
            // Emptied here even when the window is not showing, so only this call's dictionary
            // fills the list.
            m_ltTitleProp.Clear();
            foreach (var aProp in dicProps)
            {
                RENLABEX.Data.PropertyData propertyData = null;
                // Ids missing from the property table are skipped instead of throwing.
                if (RENLABEX.Data.PropertyData.Dict.TryGetValue(aProp.Key, out propertyData))
                {
                    if (propertyData != null)
                    {
                        var prop = GetExistPropById((RENLABEX.Game.EEquipItemPropType)propertyData.show_in_role);
                        if (prop != null)
                        {
                            // Float values are truncated to int, so 7.8 is stored as 7.
                            prop.AddTitleInfo(aProp.Key, (int)aProp.Value);
                        }
                        else
                        {
                            prop = new CTitlePropType((RENLABEX.Game.EEquipItemPropType)propertyData.show_in_role, aProp.Key, (int)aProp.Value);
                            m_ltTitleProp.Add(prop);
                        }
                    }
                }
            }
            if (m_ltTitleProp != null && m_ltTitleProp.Count > 0)
            {
                Open();
            }
            else
            {
                m_iMoudlePlay.ShowNotice(90201131);
            }
        }

        /// <summary>
        /// Linear search that returns the first entry whose shown type matches, or null; the merge
        /// in both Open overloads keeps at most one entry per type.
        /// </summary>
        private CTitlePropType GetExistPropById(RENLABEX.Game.EEquipItemPropType type)
        {
            if (m_ltTitleProp != null)
            {
                for (int i = 0; i < m_ltTitleProp.Count; i++)
                {
                    if (m_ltTitleProp[i].EquipPropType == type)
                    {
                        return m_ltTitleProp[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// GS值计算
        /// </summary>
        /// <returns></returns>
        public float GetGsValue()
        {
            // Reset on each call so the sum is rebuilt from the current list; e.g. a career value
            // of 1.5 and a property value of 3 add floor(4.5) = 4.
            m_nGsValue = 0;
            if (m_ltTitleProp != null && m_ltTitleProp.Count > 0)
            {
                for (int i = 0; i < m_ltTitleProp.Count; i++)
                {
                    for (int j = 0; j < m_ltTitleProp[i].m_ltTitlePropInfo.Count; j++)
                    {
                        RENLABEX.Data.PropertyData aData = null;
                        RENLABEX.Data.PropertyData.Dict.TryGetValue(m_ltTitleProp[i].m_ltTitlePropInfo[j].nPropId, out aData);
                        // Entries with an unknown id add nothing, and nothing is added while the
                        // player or its role data is missing.
                        if (aData != null && m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.DataRoleBase != null)
                        {
                            m_nGsValue += Mathf.Floor(((float)aData.GetValueByCareer(m_iMoudlePlay.World.Self.DataRoleBase.career)) * m_ltTitleProp[i].m_ltTitlePropInfo[j].nPropValue);
                        }
                    }
                }
            }
            return m_nGsValue;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override void Close()
        {
            // Open type and list are reset before the base close, so they do not carry into the
            // next open.
            m_eOpenType = E_TitlePanelType.Title;
            if (m_ltTitleProp != null)
            {
                m_ltTitleProp.Clear();
            }
            base.Close();
        }

        /// <summary>
        /// UI窗口所处层级
        /// </summary>
        /// <returns>层级</returns>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }

}
