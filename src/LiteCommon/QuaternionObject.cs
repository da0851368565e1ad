/*
 * Component holding a single Quaternion through the generic value holder.
 */
using UnityEngine;

namespace LiteCommon
{
    public class QuaternionObject : AVarObject<Quaternion>
    {
    }
}
