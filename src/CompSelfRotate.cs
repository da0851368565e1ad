/*
 * Spins its object about the local Y axis by fSpeed degrees per physics step, starting again from
 * zero rotation each time it is spawned from a pool.
 */
using UnityEngine;

public class CompSelfRotate : MonoBehaviour
{

    private Vector3 currEulerAngles = Vector3.zero;
    public float fSpeed = 10;
    void OnSpawned()
    {
        currEulerAngles = Vector3.zero;
        transform.localRotation = Quaternion.Euler(currEulerAngles);
    }

    void FixedUpdate()
    {
        currEulerAngles.y += fSpeed;
        transform.localRotation = Quaternion.Euler(currEulerAngles);
    }
}
