/*
 * Base component whose virtual ClearEffect does nothing unless overridden.
 */
using UnityEngine;

public class AniEventProxyBase : MonoBehaviour
{
    public virtual void ClearEffect()
    {
    }
}
