/*
 * Holds the state for the combat power help window: the player's current power and the power table
 * the window shows. A caller passes a StrongFightValueData to Open(data), which stores it and then
 * queues the window prefab before the base class opens the UI. While the window is open,
 * GetCurFightLevelStateByType reads one of five tier values from the stored table. Close drops the
 * table again.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UI变强内部战力帮助界面逻辑类
    /// </summary>
    public class UiBecomeStrongTipsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 变强战力显示路径
        /// </summary>
        private const string const_StrBecombeStrongFightPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/ui_CommonStrongTipsWindow.prefab";

        /// <summary>
        /// 游戏逻辑类
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 战力表
        /// </summary>
        private StrongFightValueData m_aStrongFightValueData;

        #region 只读值

        /// <summary>
        /// 游戏逻辑类
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// 战力表
        /// </summary>
        public StrongFightValueData aStrongFightValueData
        {
            get
            {
                return m_aStrongFightValueData;
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="iMoudlePlay"></param>
        public UiBecomeStrongTipsLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 获取自己当前战力值
        /// </summary>
        public int nMySelfFight
        {
            get
            {
                if (m_iMoudlePlay != null)
                {
                    // GsValue from the role info is reported as the player's current power. With
                    // no module the property gives 0 instead of failing.
                    return m_iMoudlePlay.RoleInfo.GsValue;
                }
                return 0;
            }
        }       

        /// <summary>
        /// 打开战力帮助逻辑类
        /// </summary>
        public override void Open()
        {
            // Because Open returns early while the window is showing, a second Open(data) on a
            // visible window only replaces the stored table and does not queue the prefab again.
            if (IsShowing)
            {
                return;
            }
            
            //加载帮助界面
            AddNeedResources(const_StrBecombeStrongFightPath, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// 根据属性类型判断 玩家战力状况
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public int GetCurFightLevelStateByType(int nIndex)
        {
            int nValue = 0;
            // The index is cast straight to E_FightType. Each of the five named tiers reads its
            // own typeN_fight_value field, and any other index, or having no stored table, gives
            // 0.
            E_FightType eFightType = (E_FightType)nIndex;
            if (m_aStrongFightValueData != null)
            {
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
            }
            return nValue;
        }

        /// <summary>
        /// 打开界面操作
        /// </summary>
        public void Open(StrongFightValueData aStrongFightValueData)
        {
            // The table is stored before Open() runs, so it is in place even when Open() returns
            // early because the window is already showing.
            m_aStrongFightValueData = aStrongFightValueData;        
            Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            // With the table cleared first, GetCurFightLevelStateByType returns 0 after closing
            // until the next Open(data).
            m_aStrongFightValueData = null;
            base.Close();
        }
    }


}
