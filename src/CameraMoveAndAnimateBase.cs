/*
 * Component exposing a serialized Transform and Animator for inspector assignment.
 */
using UnityEngine;



public class CameraMoveAndAnimateBase : MonoBehaviour
{
    [SerializeField]
    public Transform transMove;

    [SerializeField]
    public Animator aniAnimator;
}
