/*
 * Backs the union instance damage ranking window. Open takes the instance id from the first open
 * parameter, requests that instance's damage list from the union logic and loads the window.
 * GetSelfRank then finds the player's own entry in the list that UnionInstance holds.
 */
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 伤害排行界面的逻辑
    /// </summary>
    public class UiUnionInstanceHurtRankLogic : BomberUiLogicBase
    {

        #region 成员变量
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/ui_unioncopy_RankWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/unioncopy_RankWindowList.prefab";


        private Game.CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// 模块
        /// </summary>
        public Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        private int InstanceId;

        #endregion

        #region 逻辑方法

        public UiUnionInstanceHurtRankLogic(Game.CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// 窗口打开
        /// </summary>
        public override void Open()
        {
            InstanceId = 0;
            // Paras[0] is unboxed as int, so it has to be passed as a boxed int; without
            // parameters the id stays 0 and is still requested.
            if (Paras.Length >= 1 )
            {
                InstanceId = (int)Paras[0];
            }
            if (IsShowing)
                Close();

            //ui.
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);

            RequestHurtRankInfo(InstanceId); 
            base.Open();
        }


        public void RequestHurtRankInfo(int insId)
        {
            MoudlePlay.LogicUnion.UnionInstance.ReqUnionInstanceHurtList(insId);
        }

        CUnionInstanceMemberInfo selfInfo = null;
        public CUnionInstanceMemberInfo GetSelfRank()
        {
            // Reset on every call. The loop does not stop at the first match, so with duplicate
            // role ids the last one wins. When the list is null or lacks the player, a new entry
            // built from RoleInfo is returned and kept in selfInfo.
            selfInfo = null;
            List<CUnionInstanceMemberInfo> rankList = MoudlePlay.LogicUnion.UnionInstance.UnionInstanceHurtList;
            if (rankList != null)
            {
                for (int i = 0; i < rankList.Count; i++)
                {
                    if (rankList[i].RoleId == m_iMoudlePlay.RoleInfo.RoleId)
                    {
                        selfInfo = rankList[i];
                    }
                }
            }
            if(selfInfo == null )
            {
                selfInfo = new CUnionInstanceMemberInfo(m_iMoudlePlay.RoleInfo);
            }
            return selfInfo;
        }

        #region   重写函数

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            base.Close();

        }

        /// <summary>
        /// 结构 层级
        /// </summary>
        /// <returns></returns>
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            //300
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        #endregion

        #endregion
    }
}
