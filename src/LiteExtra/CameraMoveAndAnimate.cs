/*
 * Adds no members of its own; all behavior comes from CameraMoveAndAnimateBase.
 */
using UnityEngine;

using static UnConfuse;

namespace LiteExtra
{
    public class CameraMoveAndAnimate : CameraMoveAndAnimateBase
    {

    }
}
