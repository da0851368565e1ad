/*
 * Keeps the id of the acupoint that a window is opened for, and loads the window prefab and its
 * item prefab before the base class opens it. Open(int) stores the id and then calls Open(), so
 * the id is set before the base open runs. Close sets the id back to 0 before the base close.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAcupointAddPropLogic : BomberUiLogicBase
    {
        private const string const_StrAcupointPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/ui_TransferTotalAttributesWindow.prefab";
        /// <summary>
        /// This item prefab path is public, so code outside this class can refer to it, while the
        /// window path stays private.
        /// </summary>
        public const string const_StrAcupointPropItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/ui_TransferTotalAttributesWindow_Model.prefab";
        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// 获得 数据管理者
        /// </summary>
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        private int m_acupointId;
        //当前穴位点的id
        public int CurrentAcupointId
        {
            get
            {
                return m_acupointId;
            }
        }
        public UiAcupointAddPropLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// Call this overload rather than the parameterless Open when the id matters, because
        /// Open() alone keeps whatever id is stored.
        /// </summary>
        public void Open(int currentAcupointId)
        {
            m_acupointId = currentAcupointId;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(const_StrAcupointPropPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrAcupointPropItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            // Reset before base.Close, so the closed window reports no current acupoint.
            m_acupointId = 0;
            base.Close();
        }
    }

}
