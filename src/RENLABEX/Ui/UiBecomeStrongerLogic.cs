/*
 * Drives the become-stronger main window: it queues the window and five template prefabs, builds
 * the list of top-level function entries that the player's level allows, and answers the view's
 * questions about combat power. Power figures come from the role info and from a
 * StrongFightValueData row chosen by the player's level. GetCurFightScale divides the current
 * value for one power type by that row's total for the type. ClickGo sends a row's button to a
 * game function or an activity tip window. OpenStrongTips opens the nested help window, which
 * Close shuts.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UI 变强逻辑 类
    /// </summary>
    public class UiBecomeStrongerLogic : BomberUiLogicBase
    {
        #region 成员变量

        /// <summary>
        /// 变强步骤主界面界面路径
        /// </summary>
        private const string const_StrBecomeStrongMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/ui_Strong_StrongMainWindow.prefab";

        /// <summary>
        /// 变强步骤第一行模板路径
        /// </summary>
        public const string const_StrBecomeStrongTopModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/StrongMainWindow_TopModel.prefab";

        /// <summary>
        /// 变强步骤第二行模板路径
        /// </summary>
        public const string const_StrBecomeStrongSmallModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/StrongMainWindow_SmallModel.prefab";

        /// <summary>
        /// 变强步骤第三行除了提升战力的模板路径
        /// </summary>
        public const string const_StrBecomeStrongOtherItemModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/StrongMainWindow_TaskModel.prefab";

        /// <summary>
        /// 变强步骤第三行提升战力的模板路径
        /// </summary>
        public const string const_StrBecomeStrongItemModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/StrongMainWindow_FightingUpModel.prefab";

        /// <summary>
        /// 星星模板路径
        /// </summary>
        public const string const_StrBecomeStrongItemStarPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/TaskStar_Model.prefab";

        /// <summary>
        /// 游戏服务器消息
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 功能表数组
        /// </summary>
        private List<StrongFunctionTypeData> m_ltStrongFunctionTypeData;

        /// <summary>
        /// 文本显示游戏帮助信息
        /// </summary>
        private UiActivtyTipLogic m_uiActivityTipsLogic;

        /// <summary>
        /// 内部战力帮助UI
        /// </summary>
        private UiBecomeStrongTipsLogic m_uiStrongTipsLogic;
        #endregion


        #region 只读值

        /// <summary>
        /// 游戏服务器消息
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// 功能数组
        /// </summary>
        public List<StrongFunctionTypeData> ltStrongFunctionTypeData
        {
            get
            {
                // This list is null until Open builds it, and Close sets it back to null, so
                // readers must allow for null while the window is shut.
                return m_ltStrongFunctionTypeData;
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="iMoudlePlay"></param>
        public UiBecomeStrongerLogic(CMoudlePlay iMoudlePlay)
        {
            // The module is kept for every role lookup below, and most methods use it without
            // checking for null, so it must be set.
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 默认打开显示节点
        /// </summary>
        public int nDefaultShowId
        {
            // Holds the id passed to Open(int). Close resets it to 0, and the plain Open() leaves
            // the current value unchanged.
            get;
            private set;
        }

        /// <summary>
        /// 打开操作
        /// </summary>
        /// <param name="nDataId"></param>
        public void Open(int nDataId)
        {
            if (IsShowing)
            {
                // Close runs before the id is stored because Close resets nDefaultShowId to 0, so
                // storing the id first would lose it.
                Close();
            }
            nDefaultShowId = nDataId;
            Open();
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            //如果是显示的话 先关闭
            if (IsShowing)
            {
                // Closing a visible window first clears the function list, so the rebuild below
                // starts from an empty list and does not append duplicates.
                Close();
            }
            
            //添加资源 等待加载
            //总界面
            AddNeedResources(const_StrBecomeStrongMainPath, TUiResourceType.EUi, false);
            //顶端界面
            AddNeedResources(const_StrBecomeStrongTopModelPath, TUiResourceType.EPanel, false);
            //类型界面
            AddNeedResources(const_StrBecomeStrongItemModelPath, TUiResourceType.EPanel, false);
            //类型界面除了2行1列
            AddNeedResources(const_StrBecomeStrongOtherItemModelPath, TUiResourceType.EPanel, false);
            //加号界面
            AddNeedResources(const_StrBecomeStrongSmallModelPath, TUiResourceType.EPanel, false);
            //星星界面
            AddNeedResources(const_StrBecomeStrongItemStarPath, TUiResourceType.EPanel, false);
            //获取功能列表
            GetBecomeStrongTypeList();
            //打开界面
            base.Open();
        }

        /// <summary>
        /// 获取变强功能列表
        /// </summary>
        private void GetBecomeStrongTypeList()
        {
            // The list is created lazily and entries are only appended, so this relies on Close
            // having cleared the list between openings.
            if (m_ltStrongFunctionTypeData == null)
            {
                m_ltStrongFunctionTypeData = new List<StrongFunctionTypeData>();
            }
            // If the table is missing, the list stays empty and nothing fails.
            if (AData<StrongFunctionTypeData>.Dict != null)
            {
                //这里只取 类型为parent的数据
                foreach (var pair in AData<StrongFunctionTypeData>.Dict.Keys)
                {
                    StrongFunctionTypeData aStrongFunctionTypeData = AData<StrongFunctionTypeData>.Dict[pair];
                    // Only entries flagged IsParent whose subcategory_level is at or below the
                    // role level are kept. For example, at role level 20 an entry with
                    // subcategory_level 25 is skipped. The order follows the dictionary's
                    // enumeration.
                    if (aStrongFunctionTypeData != null && aStrongFunctionTypeData.IsParent && aStrongFunctionTypeData.subcategory_level <= m_iMoudlePlay.RoleInfo.RoleLevel)
                    {
                        m_ltStrongFunctionTypeData.Add(AData<StrongFunctionTypeData>.Dict[pair]);
                    }
                }
            }
        }

        /// <summary>
        /// 根据玩家等级 觉醒阶数获取战力配置文件
        /// </summary>
        /// <returns></returns>
        public StrongFightValueData GetFightValueByLevel()
        {
            int nLevel = 0;
            // Normal levels use the role level directly. Peak levels continue past the configured
            // maximum: player_max_level 100 and peak level 3 give 103. Any other level type leaves
            // nLevel at 0.
            switch (m_iMoudlePlay.RoleInfo.CurrentLevelType)
            {
                case E_LevelType.Normal:
                    nLevel = m_iMoudlePlay.RoleInfo.RoleLevel;
                    break;
                case E_LevelType.Peak:
                    nLevel = GameConfigData.Get().player_max_level + m_iMoudlePlay.RoleInfo.RolePeakLevel;
                    break;
            }
            // Table rows are keyed by a fixed base plus this combined level, so each combined
            // level selects its own row.
            int nID = 96000000 + nLevel;
            if (AData<StrongFightValueData>.Dict.ContainsKey(nID))
            {
                return AData<StrongFightValueData>.Dict[nID];
            }
            else
            {
                // A missing row is logged as an error and the method returns null.
                BLog.E("检查战力等级表计算公式");
            }
            return null;
        }

        /// <summary>
        /// 根据属性类型判断 玩家战力状况
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="m_aStrongFightValueData"></param>
        /// <returns></returns>
        public int GetCurFightLevelStateByType(int nIndex, StrongFightValueData m_aStrongFightValueData)
        {
            int nValue = 0;
            // Uses the same mapping as UiBecomeStrongTipsLogic.GetCurFightLevelStateByType, but
            // here the table is passed in and is not checked for null, so the caller must supply
            // one. Unknown indexes return 0.
            E_FightType eFightType = (E_FightType)nIndex;
            switch (eFightType)
            {
                case E_FightType.SlightlySmall:
                    nValue = m_aStrongFightValueData.type1_fight_value;
                    break;
                case E_FightType.GettingBetterAndBetter:
                    nValue = m_aStrongFightValueData.type2_fight_value;
                    break;
                case E_FightType.OutOfClass:
                    nValue = m_aStrongFightValueData.type3_fight_value;
                    break;
                case E_FightType.TheCulminationOfThePeak:
                    nValue = m_aStrongFightValueData.type4_fight_value;
                    break;
                case E_FightType.ZhenGuShuoToday:
                    nValue = m_aStrongFightValueData.type5_fight_value;
                    break;
                default:
                    break;
            }
            return nValue;
        }

        /// <summary>
        /// 根据属性类型获取玩家当前角色战力
        /// </summary>
        /// <param name="eGsType"></param>
        /// <returns></returns>
        public int GetCurFightValueByType(CRoleInfo.EGSType eGsType)
        {
            // Returns nFightValue from the first entry whose eGsType matches. A null list or no
            // match gives 0.
            List<CRoleFightInfo> aCRoleFightInfo = m_iMoudlePlay.RoleInfo.ltRoleFightInfo;
            if (aCRoleFightInfo != null)
            {
                for(int nIndex = 0;nIndex < aCRoleFightInfo.Count;nIndex++)
                {
                    if(aCRoleFightInfo[nIndex].eGsType == eGsType)
                    {
                        return aCRoleFightInfo[nIndex].nFightValue;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 根据类型获取战力总值
        /// </summary>
        /// <param name="aStrongFightValueData"></param>
        /// <param name="eGsType"></param>
        /// <returns></returns>
        public int GetTotalFightValueByType(StrongFightValueData aStrongFightValueData, CRoleInfo.EGSType eGsType)
        {
            if (aStrongFightValueData != null)
            {
                StrongFightValue[] arrStrongFightValue = aStrongFightValueData.arrStrongFightValue;
                if (arrStrongFightValue != null)
                {
                    for (int nIndex = 0; nIndex < arrStrongFightValue.Length; nIndex++)
                    {
                        // The power type is compared with nTypeId by its integer value, and
                        // nTypaTotal of the first match is returned. A null table, a null array or
                        // no match gives 0.
                        if (arrStrongFightValue[nIndex].nTypeId == (int)eGsType)
                        {
                            return arrStrongFightValue[nIndex].nTypaTotal;
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// 根据属性类型获取当前战力占比
        /// </summary>
        /// <returns></returns>
        public float GetCurFightScale(CRoleInfo.EGSType eGsType)
        {
            StrongFightValueData aStrongFightValueData = GetFightValueByLevel();
            int nValue = GetCurFightValueByType(eGsType);
            // If the current value is 0, the method returns 0 before the total is read from the
            // row.
            if (nValue == 0)
            {
                return 0f;
            }
            int nTotalValue = GetTotalFightValueByType(aStrongFightValueData, eGsType);
            // Both values are cast to float so the ratio keeps its fraction: 3000 current against
            // a 6000 total gives 0.5, not the integer result 0.
            return (float)nValue / (float)nTotalValue;
        }

        /// <summary>
        /// 当前战力百分比 用于处理活动数据
        /// </summary>
        /// <param name="floValue"></param>
        /// <returns></returns>
        public E_CurFightState GetCurFightState(float floValue)
        {
            // The thresholds must be in ascending order. A value in [t[i], t[i+1]) maps to state
            // i+1, and a value at or above the last threshold maps to state Length. With
            // thresholds {0.5, 0.8, 1.0}, 0.9 gives state 2 and 1.2 gives state 3. Values below
            // the first threshold give None.
            float[] arrRecommendPromoteValue = GameConfigData.Get().arrRecommendPromoteValue;
            if (arrRecommendPromoteValue != null)
            {
                for (int nIndex = 0; nIndex < arrRecommendPromoteValue.Length; nIndex++)
                {
                    // Every index except the last tests the half-open range up to the next
                    // threshold. The last index tests only its lower bound.
                    if (arrRecommendPromoteValue.Length > nIndex + 1)
                    {
                        if (floValue >= arrRecommendPromoteValue[nIndex] && floValue < arrRecommendPromoteValue[nIndex + 1])
                        {
                            return (E_CurFightState)nIndex + 1;
                        }
                    }
                    else if (nIndex == arrRecommendPromoteValue.Length - 1 && floValue >= arrRecommendPromoteValue[nIndex])
                    {
                        return (E_CurFightState)nIndex + 1;
                    }
                }
            }
            // A null or empty threshold array also ends here with None.
            return E_CurFightState.None;
        }

        /// <summary>
        /// 点击GO 跳转
        /// </summary>
        /// <param name="nFunctionIdOrActivityId"></param>
        /// <param name="StrongFunctionType"></param>
        public void ClickGo(int nFunctionIdOrActivityId, E_StrongFunctionType StrongFunctionType)
        {
            // The integer means different things by type: a function id cast to E_UIForType, an
            // activity id, or an E_ActivityFunctionType value. Any other type does nothing.
            switch (StrongFunctionType)
            {
                case E_StrongFunctionType.Function:
                    if (m_iMoudlePlay != null)
                    { 
                        m_iMoudlePlay.OpenFunction((E_UIForType)nFunctionIdOrActivityId);
                    }
                    break;
                case E_StrongFunctionType.Activity:
                    // An unknown activity id gives null, and nothing opens.
                    CActivityInfo aCActivityInfo = m_iMoudlePlay.LogicActivity.GetActivityInfo(nFunctionIdOrActivityId);
                    if (aCActivityInfo != null)
                    {
                        if (m_uiActivityTipsLogic == null)
                        {
                            // The tip window logic is created on first use and then reused by both
                            // activity branches.
                            m_uiActivityTipsLogic = new UiActivtyTipLogic(m_iMoudlePlay);
                        }
                        m_uiActivityTipsLogic.Open(aCActivityInfo, false);
                    }
                    break;
                case E_StrongFunctionType.ActivityFunctionType:
                    // The activity is looked up by its function type rather than by id, then shown
                    // in the same tip window.
                    CActivityInfo aCActivityInfoForType = m_iMoudlePlay.LogicActivity.GetActivityInfoByActicityType((E_ActivityFunctionType)nFunctionIdOrActivityId);
                    if (aCActivityInfoForType != null)
                    {
                        if (m_uiActivityTipsLogic == null)
                        {
                            m_uiActivityTipsLogic = new UiActivtyTipLogic(m_iMoudlePlay);
                        }
                        m_uiActivityTipsLogic.Open(aCActivityInfoForType, false);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 打开战力帮助界面
        /// </summary>
        public void OpenStrongTips(StrongFightValueData aStrongFightValueData)
        {
            // The help logic is created once and reused. Close releases it, so the next opening
            // builds a new one.
            if (m_uiStrongTipsLogic == null)
            {
                m_uiStrongTipsLogic = new UiBecomeStrongTipsLogic(m_iMoudlePlay);
            }
            // Open(data) stores the table before opening, so the help window reads the row passed
            // in here.
            m_uiStrongTipsLogic.Open(aStrongFightValueData);
        }

        /// <summary>
        /// 关闭操作
        /// </summary>
        public override void Close()
        {
            // Close shuts the nested help window before releasing it. It also clears the function
            // list, so a later Open rebuilds the list with the role level current at that time.
            nDefaultShowId = 0;
            if (m_uiStrongTipsLogic != null)
            {
                m_uiStrongTipsLogic.Close();
                m_uiStrongTipsLogic = null;
            }
            if (m_ltStrongFunctionTypeData != null)
            {
                m_ltStrongFunctionTypeData.Clear();
                m_ltStrongFunctionTypeData = null;
            }
            base.Close();
        }
    }
}
