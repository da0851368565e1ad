/*
 * Drives the national treasure main window and relays its animation and selection signals between
 * the view and the details window held by MoudlePlay.NationalTreasureLogic. The view hooks the
 * public delegate fields and the two events, and the trigger methods call them only when a handler
 * is attached, so with nothing hooked they do nothing. Opening the details window makes this
 * object its parent, closing this window closes the details window too, and the current container
 * position index lives here until Close resets it.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureLogic : BomberUiLogicBase
    {
        private const string strNationalTreasureMainWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_MainWindow.prefab";
        //国宝容器Up播放动画来源
        public enum ETreasureAniState
        {
            State_ConatinerIdle = 0,     //容器开启到待机
            State_ContainerCloseto = 1,  //关闭容器
            State_Check = 2,             //展示选中的国宝界面
            State_Strength = 3,          //增幅
            State_Inlay = 4,             //镶嵌
            State_ChartIdle = 5,         //角色待机
            /// <summary>
            /// These aliases share the values 0 to 5 with the State_ names, so a switch on this
            /// enum cannot list an alias and its State_ twin as separate case labels, because the
            /// constants are equal.
            /// </summary>
            eTreasureIdle = State_ConatinerIdle,
            eTreasureChecking = State_Check,
            eTreasureInlay = State_Inlay,
            eTreasureCloseToContainer = State_ContainerCloseto,
            eTreasureKeyEngrave = State_Strength,
            eTreasureChart = State_ChartIdle,
            /// <summary>
            /// This is the only member whose value falls outside the range 0 to 5.
            /// </summary>
            TreasureSummonEnterState = 12,
            TreasureTrainState = State_Strength,
            TreasureInlayState = State_Inlay,
            TreasureChartState = State_ChartIdle,
        }

        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// This index is written only by SetCurShowContanierPosIndex and is set back to 0 in Close.
        /// </summary>
        public int nContanierPosIndex { get; private set; }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiNationalTreasureLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_NationalTreasure;
        }

        public override void Open()
        {
            // The prefab is queued before base.Open() runs, which is the same order every window
            // below uses.
            AddNeedResources(strNationalTreasureMainWindow, TUiResourceType.EUi);
            base.Open();
        }

        public void OpenDetailsUI()
        {
            MoudlePlay.NationalTreasureLogic.UINationalTreasureDetailsLogic.Open();
            // The parent is assigned after Open() returns, so code that runs inside that Open call
            // still sees any earlier parent.
            MoudlePlay.NationalTreasureLogic.UINationalTreasureDetailsLogic.SetParentLogic(this);
        }

        public override void Close()
        {
            // The details window is closed before this window, and the index is reset last, so the
            // next opening starts at position 0.
            MoudlePlay.NationalTreasureLogic.UINationalTreasureDetailsLogic.Close();
            base.Close();
            nContanierPosIndex = 0;
        }

        public void TreasureContainerAniPlayToEndBySelectOneTreasure()
        {}

        //back
        public delegate void DelegateBackToConatiner();
        /// <summary>
        /// This is a plain delegate field rather than an event, so assigning it replaces any
        /// handler already there, and outside code can also call it or clear it.
        /// </summary>
        public DelegateBackToConatiner delegateBackToContainer;

        public void BackToContainer()
        {
            if (delegateBackToContainer != null)
            {
                delegateBackToContainer();
            }
        }

        //select
        public delegate void DelegateSelectedNationalTreasureItem(int nIdx);
        /// <summary>
        /// Only this class can raise the event, and it does so through SelectedNationalTreasure.
        /// </summary>
        public event DelegateSelectedNationalTreasureItem EventSelectedNationalTreasureItem;

        /// <summary>
        /// The container-close animation is requested before the details window shows its check
        /// button, so the button appears after the animation has been asked for.
        /// </summary>
        public void SelectedNationalTreasureAniPlayFinish()
        {
            SelectNationalTreasurePlayAni(ETreasureAniState.State_ContainerCloseto);
            MoudlePlay.NationalTreasureLogic.UINationalTreasureDetailsLogic.ShowCheckNationalTreasureButton();
        }

        //boxAni
        public delegate void DelegateTreasurePlayAni(ETreasureAniState eState);
        public DelegateTreasurePlayAni delegateTreasurePlayAni;

        public void SelectNationalTreasurePlayAni(ETreasureAniState eState)
        {
            if (delegateTreasurePlayAni != null)
            {
                delegateTreasurePlayAni(eState);
            }
        }

        /// <summary>
        /// The index is passed on unchecked, so the handlers must treat an index that is out of
        /// range.
        /// </summary>
        public void SelectedNationalTreasure(int nIdx)
        {
            if (EventSelectedNationalTreasureItem != null)
            {
                EventSelectedNationalTreasureItem(nIdx);
            }
        }

        //check
        public delegate void DelegateCheckNationalTreasure(int nIdx);
        public event DelegateCheckNationalTreasure EventCheckNationalTreasure;

        /// <summary>
        /// The index goes unchanged to every subscriber of EventCheckNationalTreasure.
        /// </summary>
        public void CheckNationalTreasure(int nIdx)
        {
            if (EventCheckNationalTreasure != null)
            {
                EventCheckNationalTreasure(nIdx);
            }
        }

        //Inlay
        public delegate void DelegateTreasureShowInlayEffect(int nFiveElementType);
        public DelegateTreasureShowInlayEffect delegateTreasureShowInlayEffect;

        /// <summary>
        /// The element type is forwarded as a raw int, and its meaning is left to the handler.
        /// </summary>
        public void ShowTreasureInlayEffect(int nFiveElementType)
        {
            if (delegateTreasureShowInlayEffect != null)
            {
                delegateTreasureShowInlayEffect(nFiveElementType);
            }
        }

        public void TreasureInlayEffectAniPlayFinished(int nIndex)
        {
            // The finish signal from the view is passed down to the details window with the same
            // index.
            MoudlePlay.NationalTreasureLogic.UINationalTreasureDetailsLogic.TreasureInlayEffectAniPlayFinished(nIndex);
        }

        public void SetCurShowContanierPosIndex(int ContanierPosIndex)
        {
            nContanierPosIndex = ContanierPosIndex;
        }

        public override bool FullScene()
        {
            return true;
        }

        public override bool FullScreenHideCamera()
        {
            return true;
        }
    }
}
