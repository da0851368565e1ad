using UnityEngine;


namespace LiteExtra
{
    /// <summary>
    /// Behaviour comes from the base type.
    /// </summary>
    public class CameraMoveAndAnimate : CameraMoveAndAnimateBase
    {

    }
}
