/*
 * Every frame resets this object's world rotation to zero, cancelling rotation inherited from its
 * parents.
 */
using UnityEngine;

public class RootBreak : MonoBehaviour {
    private void Update()
    {
        transform.eulerAngles = Vector3.zero;
    }
}
