/*
 * Opens the batch appraisal result window, loading its window prefab and an antique item-cell
 * prefab. Callers set ResultAntiqueItemInfos before Open; the setter stores the given list
 * reference as is.
 */
using UnityEngine;
using System.Collections.Generic;

using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class UiAntiqueAllDoAppraisalResultLogic : UiFrameViewLogic
    {
        #region 常量
        public const string const_strAppraisalResultDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_ResultWindow.prefab";
        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CommonMowdel/Antiquecommon_AntiqueModel.prefab";
        #endregion

        #region 成员
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Starts as an empty list, though the setter can replace it with null.
        /// </summary>
        private List<CAntiqueItemInfo> m_ltResultAntiqueItemList = new List<CAntiqueItemInfo>();

        public UiAntiqueAllDoAppraisalResultLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public List<CAntiqueItemInfo> ResultAntiqueItemInfos
        {
            get { return m_ltResultAntiqueItemList; }
            set { m_ltResultAntiqueItemList = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 打开窗口
        /// </summary>
        public override void Open()
        {
            //如果已显示 则重新加载资源
            if (IsShowing)
            {
                // Closing first makes the prefabs reload when the window is opened while it is
                // already showing.
                Close();
            }

            #region 需要加载的资源
            AddNeedResources(const_strAppraisalResultDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel, false);
            #endregion
            //执行Open操作

            base.Open();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            // Close adds nothing to the base close; the result list is kept for the next opening.
            base.Close();
        }
        #endregion
    }
}
