/*
 * One entry in the dragon-team activity list: SetUp stores the entry's index and binds a click on
 * the first child transform, which raises EventOnOpenDetail with that index so the owner can open
 * the matching detail.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 寻龙团活动详情中的单项
    /// </summary>
    public class UiDragonTeamActivityItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// 打开系统详情
        /// </summary>
        /// <param name="nIndex"></param>
        public delegate void DelegateOnOpenDetail(int nIndex);

       
        [SerializeField]
        [Header("活动名称")]
        private UILabel m_uiActivityName;
        [SerializeField]
        [Header("活动图标")]
        private UISprite m_uiIcon;
        [SerializeField]
        [Header("活动简要描述")]
        private UILabel m_uiDescription;
        [SerializeField]
        [Header("点击事件")]
        private GameObject m_objOpenDetails;
        [SerializeField]
        [Header("开启状态的背景板")]
        private GameObject m_objOpenBG;
        [SerializeField]
        [Header("没开启状态的背景板")]
        private GameObject m_objUnOpenBG;

        /// <summary>
        /// 活动详情内容
        /// </summary>
        public DelegateOnOpenDetail EventOnOpenDetail;
        /// <summary>
        /// Stays -1 until SetUp runs, so a click before SetUp raises the event with -1.
        /// </summary>
        private int m_nIdx = -1;
 

        #region 公共方法

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="nIndex"></param>
        public void SetUp(int nIndex)
        {
            m_nIdx = nIndex;

            //单击事件绑定需求
            ToolsForUI.AddClickEvent(base.transform.GetChild(0).gameObject, OnOpenDetails);

            
        }

      

        #endregion

        #region 私有方法

        //打开详情
        private void OnOpenDetails(GameObject obj)
        {
            // Raises nothing when no handler is subscribed.
            if (EventOnOpenDetail != null)
            {
                EventOnOpenDetail(m_nIdx);
            }
        }

        /// <summary>
        /// 刷新UIToggle开启状态
        /// </summary>
        public void SetToggleRefrash()
        {
            // Expects the first child to carry a UIToggle; startsActive marks that toggle as the
            // one that starts selected.
            base.transform.GetChild(0).gameObject.GetComponent<UIToggle>().startsActive = true;
        }
        #endregion
    }
}
