/*
 * Shows one escort status effect, chosen by the logic's EffectType, and closes the overlay when a
 * timer started in Init fires. Init clears all five effect nodes and starts that timer,
 * ShowFinished loads and shows the single node for the current type, and CloseEffect asks the
 * logic to close. Each node has a fixed effect id and its own key flag, which ResetEffect and
 * Release use to remove what was loaded. Release also stops the timer before the base release.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Short overlay that plays one escort status effect and then closes itself after m_nCloseTime.
    /// </summary>
    public class UiUnionEscortEffectDesigner : NGUIDesignerBase
	{
        /// <summary>
        /// One node per EscortEffectType other than None; an unassigned node only skips its effect
        /// load in ShowFinished and its removal in ResetEffect.
        /// </summary>
        [SerializeField][Tooltip("开始押镖")]	    private GameObject	m_objStartEscort;
        [SerializeField][Tooltip("镖车损坏")]		private GameObject	m_objDartCarBorken;
        [SerializeField][Tooltip("押镖结束")]	    private GameObject	m_objEscortOver;
        [SerializeField][Tooltip("押镖超时")]	    private GameObject	m_objTimeOut;
        [SerializeField][Tooltip("劫镖成功")]    private GameObject m_objRobSuccess;

        /// <summary>
        /// One timer closes the overlay whatever effect plays, so this value has to cover the
        /// longest of the five effects.
        /// </summary>
        [SerializeField][Tooltip("UI关闭时间 填最长的即可")] public int m_nCloseTime;

        /// <summary>
        /// Each node has its own key, passed by ref to both LoadUiEffect and RemoveUiEffect for
        /// that node's effect id, so the five effects are tracked apart.
        /// </summary>
        private bool StartEscortKey;
        private bool DartCarBorkenKey;
        private bool EscortOverKey;
        private bool TimeOutKey;
        private bool RobSuccessKey;
        private UiUnionEscortEffectLogic m_iUiLogic;

        
        public override void Init()
		{
			// Every effect is cleared first so only the one picked in ShowFinished is visible. The
			// close timer starts at Init, so the overlay's lifetime does not depend on which
			// effect plays.
			base.Init();
		    // The cast gives null if the owning logic is another type; ShowFinished and
		    // CloseEffect then do nothing, though the timer is still started.
		    m_iUiLogic = UiLogic as UiUnionEscortEffectLogic;
            ResetEffect();
            TimeCallBack.BeginForNormalCallBack(this, m_nCloseTime, CloseEffect );
		}

        /// <summary>
        /// Timer callback; itarget is not read, and closing goes through the logic rather than this
        /// designer.
        /// </summary>
        void CloseEffect(object itarget)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

		public override void ShowFinished()
		{			
			if(m_iUiLogic != null)
			{
				// NONE shows nothing; the overlay still closes when the timer runs out.
				switch (m_iUiLogic.EffectType )
				{
				   	case EscortEffectType.None:
                    break;
                    case EscortEffectType.StartEscort:
                    if (m_objStartEscort != null)
                    {
                        // Each branch loads its effect into the node before making the node
                        // visible, with an id that ResetEffect removes.
                        LoadUiEffect(91101101, m_objStartEscort.transform, ref StartEscortKey);
                    }
                    CommonDesigner.SetObjectVisable(m_objStartEscort, true);
                    break;
                    case EscortEffectType.DartCarBorken:
                    if (m_objDartCarBorken != null)
                    {
                        LoadUiEffect(91101100, m_objDartCarBorken.transform, ref DartCarBorkenKey);
                    }
                    CommonDesigner.SetObjectVisable(m_objDartCarBorken, true);
                    break;
                    case EscortEffectType.EscortOver:
                    if (m_objEscortOver != null)
                    {
                        LoadUiEffect(91101104, m_objEscortOver.transform, ref EscortOverKey);
                    }
                    CommonDesigner.SetObjectVisable(m_objEscortOver, true);
                    break;
                    case EscortEffectType.TimeOut:
                    if (m_objTimeOut != null)
                    {
                        LoadUiEffect(91101103, m_objTimeOut.transform, ref TimeOutKey);
                    }
                    CommonDesigner.SetObjectVisable(m_objTimeOut, true);
                    break;
                    case EscortEffectType.RobSuccess:
                    if (m_objRobSuccess != null)
                    {
                        LoadUiEffect(91101102, m_objRobSuccess.transform, ref RobSuccessKey);
                    }
                    CommonDesigner.SetObjectVisable(m_objRobSuccess, true);
				    break;
				}
			}
			base.ShowFinished();
		}

	    /// <summary>
	    /// Each Remove uses the same effect id and key as its Load in ShowFinished; a mismatched
	    /// pair would leave an effect loaded.
	    /// </summary>
	    public void ResetEffect()
	    {
            if (m_objDartCarBorken != null)
            {
                RemoveUiEffect(91101100, m_objDartCarBorken.transform, ref DartCarBorkenKey);
            }
            if (m_objStartEscort != null)
            {
                RemoveUiEffect(91101101, m_objStartEscort.transform, ref StartEscortKey);
            }
            if (m_objRobSuccess != null)
            {
                RemoveUiEffect(91101102, m_objRobSuccess.transform, ref RobSuccessKey);
            }
            if (m_objTimeOut != null)
            {
                RemoveUiEffect(91101103, m_objTimeOut.transform, ref TimeOutKey);
            }
            if (m_objEscortOver != null)
            {
                RemoveUiEffect(91101104, m_objEscortOver.transform, ref EscortOverKey);
            }
            // Nodes are hidden after their effects are removed, so all five are hidden again
            // before ShowFinished picks one.
            CommonDesigner.SetObjectVisable(m_objStartEscort, false);
            CommonDesigner.SetObjectVisable(m_objDartCarBorken, false);
            CommonDesigner.SetObjectVisable(m_objEscortOver, false);
            CommonDesigner.SetObjectVisable(m_objTimeOut, false);
            CommonDesigner.SetObjectVisable(m_objRobSuccess, false); 
	    }

        public override void Release()
        {
            // Clearing effects here as well removes a loaded effect when the overlay is released
            // before its timer fires.
            ResetEffect();
            // Stops the pending close timer so CloseEffect cannot run after release.
            TimeCallBack.StopAllSelf(this);
            base.Release();
	    }
    }
}
