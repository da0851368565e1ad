/*
 * Binds the union war advertisement window to its UiUnionWarADWndLogic. Init takes the logic from
 * UiLogic and sends the close and view-details clicks to its Close and OpenDetails. When the show
 * finishes, the union name root is shown or hidden by the player's union membership, and the two
 * name labels are filled from the logic's ADInfo. The window keeps no state of its own beyond the
 * logic reference.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionWarADWndDesigner : NGUIDesignerBase
    {
        [Header("时间label")] 
        public UILabel m_uiTime;

        [Header("公会名的Root点")] 
        public GameObject m_uiUnionRoot;

        [Header("左边公会名")] 
        public UILabel m_uiLeftUnionName;

        [Header("右边公会名")]
        public UILabel m_uiRightUnionName;

        [Header("关闭按钮")]
        public GameObject m_uiCloseBtn;

        [Header("查看详情")]
        public GameObject m_uiViewDetails;

        private UiUnionWarADWndLogic m_uiLogic;
        public override void Init()
        {
            // If UiLogic is not a UiUnionWarADWndLogic this is null; the click handlers then
            // throw, while ShowFinished returns early.
            m_uiLogic = UiLogic as UiUnionWarADWndLogic;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            
            ToolsForUI.AddClickEvent(m_uiViewDetails, OnClickViewDetails);
            base.Init();
        }

        void OnClickClose(GameObject go)
        {
            m_uiLogic.Close();
        }

        void OnClickViewDetails(GameObject go)
        {
            m_uiLogic.OpenDetails();
        }
        
        public override void ShowFinished()
        {
            // Returning here also skips base.ShowFinished.
            if (m_uiLogic == null)
            {
                return;
            }

            // Union names are shown only while the player is in a union; otherwise their root is
            // hidden.
            if (m_uiLogic.MoudlePlay.LogicUnion.InUnion())
            {
                CommonDesigner.SetObjectVisable(m_uiUnionRoot, true);
                if (m_uiLeftUnionName != null)
                {
                    // ADInfo is read without a null check, so the logic must fill it before the
                    // show finishes.
                    m_uiLeftUnionName.text = m_uiLogic.ADInfo.m_StrOwnerName;
                }

                if (m_uiRightUnionName != null)
                {
                    m_uiRightUnionName.text = m_uiLogic.ADInfo.m_StrEnemyName;
                }
            }
            else
            {
                if (m_uiUnionRoot != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiUnionRoot, false);
                }
            }
            
            base.ShowFinished();
        }
        
        public override void Release()
        {
            base.Release();
        }
    }
}
