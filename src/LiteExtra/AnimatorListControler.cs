/*
 * Hands the base type an inspector-assigned array of Animators so several animators can be driven
 * as one group.
 */
using UnityEngine;

using static UnConfuse;

namespace LiteExtra
{
    /// <summary>
    /// 设计目的主要用于坐骑控制（比如说骑乘模型是由狮子、猎豹、狮子组成，然后整体移动）
    /// 【注意】数组的第一个animator要依附move等根Trans
    /// </summary>
    public class AnimatorListControler : AnimatorListControlerBase
    {
        [SerializeField]
        private Animator[] arrAnimator;
    
        public override Animator[] GetAnimatorList()
        {
            // Returns the stored array itself rather than a copy, so callers that change its
            // elements change this component's array.
            return arrAnimator;
        }
    }
}
