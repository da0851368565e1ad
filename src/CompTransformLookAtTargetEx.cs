using UnityEngine;
using LiteCommon;

// 看向目标的方向组件，加强版
public class CompTransformLookAtTargetEx : TransformLookAtTarget
{

}
