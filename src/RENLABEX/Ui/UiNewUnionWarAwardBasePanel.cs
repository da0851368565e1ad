/*
 * Base class for the reward window's tab panels. Each instance carries a reward type set in the
 * Inspector, shows or hides its own game object, and asks the shared window logic for the rewards
 * of that type. Init must run after UiLogic is assigned, because it casts UiLogic to the reward
 * window logic that GetRewardList reads.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarAwardBasePanel : NGUIPanelBase
    {
        #region 显示控件
        [SerializeField]
        [Header("奖励的类型")]
        private E_NewUnionWarRewardType m_ERewardType;   
        #endregion

        /// <summary>
        /// 获得类型
        /// </summary>
        public E_NewUnionWarRewardType RewardType
        {
            get { return m_ERewardType; }
        }

        /// <summary>
        /// 逻辑
        /// </summary>
        public UiNewUnionWarRewardWndLogic m_aUiLogic;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            // The explicit cast throws if UiLogic holds a different logic type. Subclasses read
            // m_aUiLogic only after calling base.Init.
            m_aUiLogic = (UiNewUnionWarRewardWndLogic)UiLogic;
        }

        /// <summary>
        /// 显示
        /// </summary>
        public virtual void Show()
        {
            CTools.SetActive(gameObject, true);
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public virtual void Hide()
        {
            CTools.SetActive(gameObject, false);
        }

        /// <summary>
        /// 获得奖励列表
        /// </summary>
        /// <returns></returns>
        public List<UnionWardSeasonRewardModle> GetRewardList()
        {
            // Before Init has run, the logic is null, so callers get null rather than an empty
            // list and must check for it.
            if (m_aUiLogic == null)
            {
                return null;
            }
            return m_aUiLogic.GetRewardListByType(m_ERewardType);
        }
    }
}
