/*
 * Exposes the threshold, intensity and softness in the sibling BloomPro's BloomParams as float
 * properties. Each getter returns 0 when Target or its BloomParams is null. Each setter writes the
 * value and then calls Target.OnValidate, and does nothing in that case. Start fills Target from
 * the same GameObject when it was left unassigned.
 */
using UnityEngine;

[RequireComponent(typeof(BloomPro))]
[ExecuteInEditMode]
public class BloomProLinker : MonoBehaviour 
{
    public BloomPro Target;

    public float BloomThreshold
    {
        get { return null != Target && null != Target.BloomParams ? Target.BloomParams.BloomThreshold : 0f; }
        set
        {
            if (null != Target && null != Target.BloomParams) {
                Target.BloomParams.BloomThreshold = value;
                Target.OnValidate();
            }
        }
    }

    public float BloomIntensity
    {
        get { return null != Target && null != Target.BloomParams ? Target.BloomParams.BloomIntensity : 0f; }
        set
        {
            if (null != Target && null != Target.BloomParams) {
                Target.BloomParams.BloomIntensity = value;
                Target.OnValidate();
            }
        }
    }

    public float BloomSoftness
    {
        get { return null != Target && null != Target.BloomParams ? Target.BloomParams.BloomSoftness : 0f; }
        set
        {
            if (null != Target && null != Target.BloomParams) {
                Target.BloomParams.BloomSoftness = value;
                Target.OnValidate();
            }
        }
    }

    void Start()
    {
        // This also runs in edit mode. Until Target is set here or by hand, every setter is a
        // no-op.
        if (null == Target) {
            Target = GetComponent(typeof(BloomPro)) as BloomPro;
        }
    }
}
