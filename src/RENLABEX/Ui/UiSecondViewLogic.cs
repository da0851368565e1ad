/*
 * Wraps a child UI logic in a shared background window. The three-argument Open stores the child
 * and background type and can hook the child's EventClose, so that closing the child also closes
 * this window. The parameterless Open picks the tagged or plain background prefab and passes the
 * child to base.Open. After the designer loads, the child is shown inside and its UnVisibleLock
 * lowered. Close resets the type, unhooks the child and closes it before closing itself.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 二级界面UI
	/// </summary>
	public class UiSecondViewLogic:BomberUiLogicBase
	{
		/// <summary>
		/// 二级界面
		/// </summary>
		private const string strSecondViewPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonWindowBG/ui_CommonWindowBG.prefab";
        /// <summary>
        /// 二级界面(页签)
        /// </summary>
        private const string strSecondViewBeTagPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonWindowBG/ui_CommonWindowBG2.prefab";
		/// <summary>
		/// 子逻辑
		/// </summary>
		private BomberUiLogicBase m_uiChildLogic = null;
		/// <summary>
		/// 二级界面类型
		/// </summary>
		private E_SecondViewType m_eSecondViewType = E_SecondViewType.Default;

        public override void Open()
        {
            if (m_eSecondViewType == E_SecondViewType.HasTag)
            {
                AddNeedResources(strSecondViewBeTagPathUi, TUiResourceType.EUi);//prefab
            }
            else
            {
                AddNeedResources(strSecondViewPathUi, TUiResourceType.EUi);//prefab
            }
            base.Open(m_uiChildLogic);
        }
        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="uiChildLogic">子逻辑</param>
		/// <param name="eSecondViewType">二级界面类型</param>
        /// <param name="bEventCloseChildLogic">关闭子逻辑</param>
        public void Open(BomberUiLogicBase uiChildLogic,E_SecondViewType eSecondViewType, bool bEventCloseChildLogic=true)
        {
            m_uiChildLogic = uiChildLogic;
			m_eSecondViewType = eSecondViewType;
            if (m_uiChildLogic != null)
            {
                // With false, the child's close event is left as it was, and closing the child
                // does not close this window.
                if(bEventCloseChildLogic)
                    m_uiChildLogic.EventClose = ECloseChildLogic;
            }
            Open();
        }
        /// <summary>
        /// 将事件传给父类
        /// </summary>
        private void ECloseChildLogic()
        {
            // The child is cleaned up before this window closes.
            CleanupChildLogic();
            Close();
        }
        /// <summary>
        /// 设计器加载完成
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            ShowLogicAsChild(m_uiChildLogic);
            if (m_uiChildLogic!=null)
            {
				// The lock is lowered only after the child has been attached by ShowLogicAsChild.
				--m_uiChildLogic.UnVisibleLock;
            }
        }

        public override void Close()
        {
			// Resetting the type means a later parameterless Open uses the plain background unless
			// the three-argument Open sets the type again.
			m_eSecondViewType = E_SecondViewType.Default;
            if (m_uiChildLogic != null)
            {
                // The hook is removed before CloseChildLogic, so that closing the child cannot
                // route back into this Close through ECloseChildLogic.
                m_uiChildLogic.EventClose = null;
            }
            CloseChildLogic();
            base.Close();
        }
	}
}
