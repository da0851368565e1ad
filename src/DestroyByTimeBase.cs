/*
 * Base component with a delegate field taking a GameObject, and a stay time of zero unless
 * overridden.
 */
using UnityEngine;

public class DestroyByTimeBase : MonoBehaviour
{
    public delegate void DelegateOnDestory(GameObject objRoot);
    public DelegateOnDestory EventOnDestory = null;

    public virtual float GetStayTime()
    {
        return 0;
    }
}
