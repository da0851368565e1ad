using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// View of the new-function notice (ui_NewFunctionWindow), which UiNewFunctionLogic opens for each function the
    /// role's level opened: the function's name and description (the rows of its construction id, NewMainFuncId). A
    /// click closes it, and the logic's Close shows the next notice.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiNewFunctionDesigner : NGUIDesignerBase
    {
        [Tooltip("功能名称")]
        public UILabel m_uiLabelName;

        [Tooltip("功能描述")]
        public UILabel m_uiLabelDes;

        private UiNewFunctionLogic m_aUiLogic;

        public override void Init()
        {
            base.Init();
            m_aUiLogic = UiLogic as UiNewFunctionLogic;
            MeunButtonData aData = null;
            if (null != m_aUiLogic && MeunButtonData.Dict.TryGetValue(m_aUiLogic.NewMainFuncId, out aData) && null != aData)
            {
                if (null != m_uiLabelName)
                {
                    m_uiLabelName.text = aData.function_Name_id;
                }
                if (null != m_uiLabelDes)
                {
                    m_uiLabelDes.text = aData.function_Des_id;
                }
            }
        }

        public override void Release()
        {
            m_aUiLogic = null;
            base.Release();
        }

        [BomberUiMethodEditor]
        void OnClickClose()
        {
            if (null != m_aUiLogic)
            {
                m_aUiLogic.Close();
            }
        }
    }
}
