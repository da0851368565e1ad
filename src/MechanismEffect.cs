/*
 * Plays the child Animator's leave state on request and, once that state's length has passed,
 * hands the effect's transform to EventAfterLeave. OnDespawned clears the leave flag and the
 * listener and calls TimeCallBack.StopAllSelf for this component.
 */
using UnityEngine;

public class MechanismEffect : MonoBehaviour
{
    private Animator m_aAnimator = null;
    public DelegateAfterLeave EventAfterLeave = null;

    private bool m_bLeaveState = false;
    public void Start()
    {
        if (m_aAnimator == null)
        {
            m_aAnimator = this.GetComponentInChildren<Animator>();
        }
    }

    public bool LeaveState
    {
        get
        {
            return m_bLeaveState;
        }
    }
    public bool EnterLeaveState()
    {
        // Returns false until Start has found an Animator among the children, and also when none
        // exists.
        if (m_aAnimator == null)
            return false;

        m_bLeaveState = true;
        m_aAnimator.Play(m_nLeaveStateNameHash);
        m_aAnimator.Update(0f);

        // The animator is updated right after Play so the length reported is that of the leave
        // state.
        AnimatorStateInfo stateLeave = m_aAnimator.GetCurrentAnimatorStateInfo(0);

        // Uses the leave state's length in seconds as the delay for the one-time OnLeaveFinish
        // call.
        TimeCallBack.BeginForNormalCallBack(this, stateLeave.length, OnLeaveFinish, TimeCallBack.E_Style.E_Style_Once); 

        return true;
    }

    private void OnLeaveFinish(object iTarget)
    {
        if (EventAfterLeave != null)
        {
            EventAfterLeave(transform);
        }
    }

    private void OnDespawned()
    {
        m_bLeaveState = false;
        EventAfterLeave = null;
        TimeCallBack.StopAllSelf(this);
    }

    int m_nLeaveStateNameHash = Animator.StringToHash("leave"); 
    public delegate void DelegateAfterLeave(Transform trsEffect);    
}
