/*
 * Holds one serialized value of any type on a GameObject; Set simply overwrites the public Value
 * field.
 */
using UnityEngine;
using LiteCommon.Coroutine;
using LiteExtra;

namespace LiteCommon
{
    [UnConfuseAll]
    public abstract class AVarObject<TVar> : MonoBehaviour
    {
        public TVar Value = default(TVar);

        public void Set(TVar _NewValue)
        {
            this.Value = _NewValue;
        }
    }
}
