/*
 * Window logic for the union war season reward screen. Open(int) records which season table row to
 * show, and the override Open loads the main prefab plus two panel prefabs, reopening the window
 * if it is already visible. CurSeasonData looks the row up lazily from the AData table by that id
 * and caches it until Close, which clears both the id and the cache. GetRewardListByType then
 * picks the participation, weekly or monthly list from that row.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 军团战第一季奖励信息展示界面
    /// </summary>
    public class UiNewUnionWarRewardWndLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 策划勾选资源
        /// </summary>
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefieldBattleAwardWindow.prefab";

        /// <summary>
        /// 玩法图资源路径
        /// </summary>
        public const string const_strPanelItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldBattleAwardWindow_Model.prefab";

        /// <summary>
        /// 金钱图标
        /// </summary>
        public const string const_strPanleSmallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        /// <summary>
        /// 玩法图逻辑
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 当前打开的数据ID
        /// </summary>
        private int m_nSeasonDataId;

        /// <summary>
        /// 当前打开的奖励数据
        /// </summary>
        private NewUnionWarSeasonData m_aCurSeasonData = null;

        /// <summary>
        /// 玩法图属性
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="aMoudlePlay"></param>
        public UiNewUnionWarRewardWndLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Looks the row up only while the cache is null; if the id has no row, TryGetValue leaves
        /// null and the lookup is retried on the next access.
        /// </summary>
        public NewUnionWarSeasonData CurSeasonData
        {
            get
            {
                if (null == m_aCurSeasonData)
                {
                    AData<NewUnionWarSeasonData>.Dict.TryGetValue(m_nSeasonDataId, out m_aCurSeasonData);
                }

                return m_aCurSeasonData;
            }
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public void Open(int nSeasonDataId)
        {
            // The id must be stored before Open, because the view reads CurSeasonData once the
            // window opens.
            m_nSeasonDataId = nSeasonDataId;
            Open();
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        public override void Open()
        {
            // Close resets the season id, so it is saved and restored around the close to let a
            // reopen show the newly requested season.
            if (IsShowing)
            {
                int nSeasonDataId = m_nSeasonDataId;
                Close();
                m_nSeasonDataId = nSeasonDataId;
            }

            // One window prefab and two panel prefabs are registered; the panel types are
            // presumably instantiated per reward entry and per currency icon.
            AddNeedResources(const_strDesignerPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(const_strPanelItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_strPanleSmallItem, BomberUiLogicBase.TUiResourceType.EPanel, false);

            base.Open();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            // Clearing the cache here forces the next opening to look up its own season row
            // instead of reusing the previous one.
            m_nSeasonDataId = 0;
            m_aCurSeasonData = null;
            base.Close();
        }

        /// <summary>
        /// 根据奖励类型获取奖励列表
        /// </summary>
        /// <param name="eRewardType"></param>
        /// <returns></returns>
        public List<UnionWardSeasonRewardModle> GetRewardListByType(E_NewUnionWarRewardType eRewardType)
        {
            // Returns null when no season row is found or the type is none of the three handled
            // values.
            if (CurSeasonData != null)
            {
                if (eRewardType == E_NewUnionWarRewardType.Participate)
                {
                    return CurSeasonData.ltParticipateReward;
                }
                else if (eRewardType == E_NewUnionWarRewardType.Week)
                {
                    return CurSeasonData.ltWeekReward;
                }
                else if (eRewardType == E_NewUnionWarRewardType.Month)
                {
                    return CurSeasonData.ltMonthReward;
                }
            }

            return null;
        }
    }
}
