/*
 * Inspector data for one model: the object, its 2D display height and scale, and a legacy flag.
 */
using UnityEngine;


public class Melratra3dTo2dModelCullInfo : MonoBehaviour {
    public GameObject _obj;
    public float f2dModelPosY = -0.7f;// 在新的cullcamera模式下这个无效了
    public float f2dModelScale = 3.0f;
    public bool bLegacy = true;// 是否是legacy模式
}
