/*
 * Shows another union's details in two child frames, buildings and members, and switches between
 * them. Open(id, type, isApply) stores its inputs, then Open rebuilds the frame array and
 * subscribes to EventGetUnionDetailInfo. When that event delivers union info,
 * ShowOtherUnionDetailInfo stores it, raises EventShowUnionInfo and switches to the Building
 * frame. ChangeFrame closes every child, opens the chosen one with the arguments its type needs,
 * then raises EventRefreshUnionShowState. Close resets the current frame to None, closes the
 * children and unsubscribes.
 */
namespace RENLABEX.Ui
{
    using Game;
    using Data;

    /// <summary>
    /// Pairs a frame type with the child view logic that ChangeFrame opens for it.
    /// </summary>
    public class CUnionFramePara
    {
        public E_UIUnionFrameType eUiType;
        public UiFrameViewLogic aFrameView;
    }

    public class UiUnionOtherMainFrameLogic : BomberUiLogicBase
    {
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CheckOtherUnionWindow/ui_CheckOtherUnionWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        private CUnionFramePara[] m_arrFrames;
        public CUnionFramePara[] ArrFrams
        {
            get
            {
                return m_arrFrames;
            }
        }

        private E_UIUnionFrameType m_curUnionFrameType;
        public E_UIUnionFrameType CurUnionFrameType
        {
            get
            {
                return m_curUnionFrameType;
            }
        }

        private int m_nUnionId;
        public int UnionId
        {
            get
            {
                return m_nUnionId;
            }
        }

        private E_UnionListType m_eUnionListType;
        public E_UnionListType UnionListType
        {
            get
            {
                return m_eUnionListType;
            }
        }

        private bool m_bIsApply;
        public bool IsApply
        {
            get
            {
                return m_bIsApply;
            }
        }

        /// <summary>
        /// Set only by ShowOtherUnionDetailInfo, and only for non-null info; Close leaves it
        /// unchanged.
        /// </summary>
        private CUnionInfo m_nUnionInfo;
        public CUnionInfo UnionInfo
        {
            get { return m_nUnionInfo; }
        }
        public UiUnionOtherMainFrameLogic(CMoudlePlay _iMoudlePlay)
        {
            m_iMoudlePlay = _iMoudlePlay;
        }

        public void Open(int UnionId,E_UnionListType type,bool isApply)
        {
            m_nUnionId = UnionId;
            m_eUnionListType = type;
            m_bIsApply = isApply;
            Open();
        }

        public override void Open()
        {
            // Reopening a showing window goes through Close first, which closes the old children
            // and removes the handler before new ones are built and subscribed.
            if (this.IsShowing)
            {
                Close();                
            }

            AddNeedResources(strPathUi, TUiResourceType.EUi, false);
            m_iMoudlePlay.LogicUnion.EventGetUnionDetailInfo += ShowOtherUnionDetailInfo;
            // Every Open builds a fresh array with new child instances: index 0 is Building and
            // index 1 is Member.
            m_arrFrames = new CUnionFramePara[2];
            m_arrFrames[0] = new CUnionFramePara();
            m_arrFrames[0].aFrameView = new UiUnionOtherBuildingLogic(m_iMoudlePlay);
            m_arrFrames[0].eUiType = E_UIUnionFrameType.Building;
            
            m_arrFrames[1] = new CUnionFramePara();
            m_arrFrames[1].aFrameView = new UiUnionOtherMemberLogic(m_iMoudlePlay);
            m_arrFrames[1].eUiType = E_UIUnionFrameType.Member;        


            base.Open();
        }

        public override void Close()
        {
            // Resetting to None lets the first ChangeFrame after the next open pass the same-type
            // check.
            m_curUnionFrameType = E_UIUnionFrameType.None;

            // CloseOtherChildLogic walks m_arrFrames, so Close expects Open to have run at least
            // once.
            CloseOtherChildLogic();

            m_iMoudlePlay.LogicUnion.EventGetUnionDetailInfo -= ShowOtherUnionDetailInfo;
            base.Close();
        }

        public bool ChangeFrame(E_UIUnionFrameType unionFrameType)
        {
            if (m_arrFrames == null)
            {
                return false;
            }

            // Asking for the frame already shown does nothing and returns false.
            if (m_curUnionFrameType == unionFrameType)
            {
                return false;
            }

            m_curUnionFrameType = unionFrameType;

            UiFrameViewLogic targetFrameView = null;
            for (int i = 0; i < m_arrFrames.Length; i++)
            {
                CUnionFramePara para = m_arrFrames[i];
                if (para == null)
                {
                    continue;
                }

                UiFrameViewLogic viewLogic = para.aFrameView;
                // A single entry with no view aborts the whole switch with false, even when that
                // entry is not the target.
                if (viewLogic == null)
                {
                    return false;
                }

                if (para.eUiType == unionFrameType)
                {
                    targetFrameView = viewLogic;
                }
            }
           
            // All children close before the target opens, so at most one frame is open after a
            // switch.
            CloseOtherChildLogic();
            // Building gets this frame, the stored union info, the list type and the apply flag;
            // Member gets only the union id. When no entry matches, nothing opens, yet the method
            // still raises the event and returns true.
            if (targetFrameView is UiUnionOtherBuildingLogic)
            {
                targetFrameView.Open(this, m_nUnionInfo, m_eUnionListType, m_bIsApply);
            }else if (targetFrameView is UiUnionOtherMemberLogic)
            {
                targetFrameView.Open(this, m_nUnionId);
            }

            if (EventRefreshUnionShowState != null)
            {
                EventRefreshUnionShowState(unionFrameType);
            }
            return true;
        }

        public delegate void DelegateRefreshUnionShowState(E_UIUnionFrameType type);
        public DelegateRefreshUnionShowState EventRefreshUnionShowState;

        public delegate void DelegateShowUnionInfo(CUnionInfo unionInfo);
        public DelegateShowUnionInfo EventShowUnionInfo;

        private void ShowOtherUnionDetailInfo(CUnionInfo unionInfo)
        {
            // Null info is ignored and the current frame is left as it is.
            if (unionInfo == null)
            {
                return;
            }

            m_nUnionInfo = unionInfo;
            
            if (EventShowUnionInfo != null)
            {
                EventShowUnionInfo(m_nUnionInfo);
            }
            // Each info update selects Building again; when Building is already current,
            // ChangeFrame returns false and the frame is not reopened.
            ChangeFrame(E_UIUnionFrameType.Building);            
        }

        private void CloseOtherChildLogic()
        {
            for(int i = 0;i < m_arrFrames.Length;i++)
            {
                if(m_arrFrames[i] != null && m_arrFrames[i].aFrameView != null)
                {
                    m_arrFrames[i].aFrameView.Close();
                }
            }
        }
    }
}
