/*
 * Holds a mount part item and an effect flag for a window, then queues the window's resources and
 * opens it. Open(info, flag) stores both values and calls the parameterless Open, which queues one
 * window prefab and two panel prefabs before base.Open; Close resets both fields before
 * base.Close. Other code reads the stored values through the two read-only properties.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 合成成功属性加成界面
    /// </summary>
    public class UiMountCombineSuccessLogic : BomberUiLogicBase
    {
        const string const_StrMountCombbineSuccessPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_FabricatedWindow/ui_Mounts_FebricatedCompleteWindow.prefab";

        public const string const_StrMountCombinePropitemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_FabricatedWindow/Mounts_FabricatedWindow_attributeModel3.prefab";

        /// <summary>
        /// Null while the window is closed; only Open(info, flag) sets it, and only to a non-null
        /// part.
        /// </summary>
        RENLABEX.Game.CMountPartItemInfo m_aMountPartInfo;
        public RENLABEX.Game.CMountPartItemInfo aMountPartInfo
        {
            get { return m_aMountPartInfo; }
        }

        bool m_bIsShowEffect;
        public bool IsShowEffect
        {
            get { return m_bIsShowEffect;} 
        }

        public override void Open()
        {
            // Closing a window already on screen clears the stored part and flag; Open(info, flag)
            // sets them before this runs, so they are kept across the close.
            if (IsShowing)
            {
                var aKeepInfo = m_aMountPartInfo;
                bool bKeepEffect = m_bIsShowEffect;
                Close();
                m_aMountPartInfo = aKeepInfo;
                m_bIsShowEffect = bKeepEffect;
            }

            // Only this prefab is queued as the window (EUi); the other two are queued as panels.
            AddNeedResources(const_StrMountCombbineSuccessPath, TUiResourceType.EUi, false);

            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab", TUiResourceType.EPanel, false);
            AddNeedResources(const_StrMountCombinePropitemPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        /// <summary>
        /// A null part is ignored: nothing opens and the stored part and flag stay as they were.
        /// </summary>
        public void Open(RENLABEX.Game.CMountPartItemInfo aMountInfo,bool bIsShowEffect = false)
        {
            if(aMountInfo != null)
            {
                m_bIsShowEffect = bIsShowEffect;
                m_aMountPartInfo = aMountInfo;
                Open();
            }
        }

        /// <summary>
        /// Both fields reset even when the window was not showing.
        /// </summary>
        public override void Close()
        {
            m_aMountPartInfo = null;
            m_bIsShowEffect = false;
            base.Close();
        }
    }
}
