/*
 * Component holding a single Vector3 through the generic value holder.
 */
using UnityEngine;

namespace LiteCommon
{
    public class Vector3Object : AVarObject<Vector3>
    {
    }
}
