/*
 * Turns this object's transform to face a given transform or world point on request.
 */
using UnityEngine;

public class TransformLookAtTarget : MonoBehaviour 
{

    public void LookAtTarget(Transform traget)
    {
        transform.LookAt(traget);
    }

    public void LookAtTarget(Vector3 worldPosition)
    {
        transform.LookAt(worldPosition);
    }

}
