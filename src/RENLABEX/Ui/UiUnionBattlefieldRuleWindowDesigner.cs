/*
 * Runs a paged rule window whose close button stays grey and unclickable for m_nCountDown seconds
 * of server time after each show. Reaching the last page ends that wait early. Update redraws the
 * countdown once per change of the whole-second remainder and unlocks the button at zero.
 * IsJumpPage receives page changes from the scroll view, clamps them, updates the page dots and
 * can cut the countdown short. The arrow buttons ask the scroll view to step one page either way,
 * and Release detaches the page event.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionBattlefieldRuleWindowDesigner : NGUIDesignerBase
    {
        [Header("关闭按钮")]
        public GameObject m_objCloseBtn;

        [Header("关闭按钮背景图")]
        public RenlabexUISprite CloseBtnSprite;

        [Header("关闭按钮上面的字")]
        public UILabel CloseBtnLabel;

        [Header("向左按钮")]
        public GameObject m_objLeftBtn;
        
        [Header("向右按钮")]
        public GameObject m_objRightBtn;

        [Header("UIScrollView")]
        public UIScrollView m_uiScrollView;

        /// <summary>
        /// Number of pages, used by IsJumpPage to clamp indices: with 3, valid page indices are 0
        /// to 2.
        /// </summary>
        [Header("图片资源数量")] 
        public int m_uiTextureCount = 3;

        /// <summary>
        /// One dot per page index; RefreshPagePoint shows only the dot whose list index equals the
        /// current page.
        /// </summary>
        [Header("下方点点的前景图")]
        public List<GameObject> m_uiPagePoint;

        private BoxCollider m_uiCloseBoxCollider;

        /// <summary>
        /// Set once the countdown has finished; Update returns at once while it is true, and
        /// ShowFinished clears it again.
        /// </summary>
        private bool m_bCanClose = false;

        private int m_nCountDown = 5;
        /// <summary>
        /// End moment in whole seconds of server time; m_nLastTime holds the last remainder drawn,
        /// so the label is only rewritten when that remainder changes.
        /// </summary>
        private int m_nEndCountTime;
        private int m_nLastTime;
        
        private UiUnionBattlefieldRuleWindowLogic m_uiLogic;
        public override void Init()
        {
            m_uiLogic = UiLogic as UiUnionBattlefieldRuleWindowLogic;
            ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClose);

            ToolsForUI.AddClickEvent(m_objLeftBtn, OnClickPreviousPage);
            ToolsForUI.AddClickEvent(m_objRightBtn, OnClickNextPage);

            if (m_objCloseBtn != null)
            {
                m_uiCloseBoxCollider = m_objCloseBtn.GetComponent<BoxCollider>();
            }

            if (m_uiScrollView != null)
            {
                m_uiScrollView.EventIsJumpPages += IsJumpPage;
            }
            
            // Shows the first page's dot before the scroll view reports any page.
            RefreshPagePoint( 0 );
            
            base.Init();
        }
        
        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }
            
            m_bCanClose = false;
            // Example: shown at server time 1000 with m_nCountDown 5 gives an end time of 1005, so
            // the button unlocks when the server time reaches 1005.
            m_nEndCountTime = (int)CGameMaster.Instance.CurServerTime + m_nCountDown;
        }

        void Update()
        {   
            if(m_bCanClose)
            {
                return;
            }

            int nRemainderSeconds = m_nEndCountTime - (int) CGameMaster.Instance.CurServerTime;

            // When the remainder changes, for example from 3 to 2, the label gets the close text
            // plus the number, and the button is kept grey with its collider off.
            if (m_nLastTime != nRemainderSeconds)
            {
                m_nLastTime = nRemainderSeconds;
                
                if (CloseBtnLabel != null)
                {
                    CloseBtnLabel.text = string.Format("{0} ({1})", CTools.GetTextByStrID(90090825),
                        nRemainderSeconds.ToString("D"));
                }

                if (CloseBtnSprite != null)
                {
                    CloseBtnSprite.gray = true;
                }

                if (m_uiCloseBoxCollider != null)
                {
                    m_uiCloseBoxCollider.enabled = false;
                }
            }
            
            // When the remainder first reaches zero or below, this runs in the same frame as the
            // block above, so the button ends that frame enabled with the plain close text rather
            // than locked.
            if (nRemainderSeconds <= 0)
            {
                m_bCanClose = true;
                
                if (CloseBtnLabel != null)
                {
                    CloseBtnLabel.text = CTools.GetTextByStrID(90090825);
                }
                
                if (CloseBtnSprite != null)
                {
                    CloseBtnSprite.gray = false;
                }

                if (m_uiCloseBoxCollider != null)
                {
                    m_uiCloseBoxCollider.enabled = true;
                }
            }
        }

        private int IsJumpPage(int npagesnum)
        {
            int ilastindex = npagesnum;
            // Clamps to the page range: with 3 pages, an input of 5 becomes 2 and an input of -1
            // becomes 0.
            if (ilastindex >= m_uiTextureCount - 1)
            {
                ilastindex = m_uiTextureCount - 1;
                // Setting the end time to one second before now makes the next Update see a
                // remainder of -1 and unlock the close button, so reaching the last page skips the
                // rest of the wait.
                m_nEndCountTime = (int)CGameMaster.Instance.CurServerTime - 1;
            }

            if (ilastindex <= 0)
            {
                ilastindex = 0;
            }
            
            RefreshPagePoint( ilastindex );
            // The clamped index goes back to the scroll view as the event's return value.
            return ilastindex;
        }

        void RefreshPagePoint( int pageIndex )
        {
            if (m_uiPagePoint != null)
            {
                int ipointcount = m_uiPagePoint.Count;
                for (int ii = 0; ii < ipointcount; ii++)
                {
                    if (m_uiPagePoint[ii] != null)
                    {
                        CommonDesigner.SetObjectVisable(m_uiPagePoint[ii], pageIndex == ii);
                    }
                }
            }
        }
        
        void OnClickNextPage(GameObject go)
        {
            if (m_uiScrollView != null)
            {
                // Moves one page from the current page; OnClickPreviousPage does the same with -1.
                m_uiScrollView.ChangePageByNowPage(1, false);
            }
        }

        void OnClickPreviousPage(GameObject go)
        {
            if (m_uiScrollView != null)
            {
                m_uiScrollView.ChangePageByNowPage(-1, false);
            }
        }

        void OnClickClose(GameObject go)
        {
           m_uiLogic.Close();
        }

        public override void Release()
        {
            if (m_uiScrollView != null)
            {
                // Detaches the page handler so the scroll view stops calling IsJumpPage after
                // release.
                m_uiScrollView.EventIsJumpPages -= IsJumpPage;
            }
            
            base.Release();
        }
    }
}
