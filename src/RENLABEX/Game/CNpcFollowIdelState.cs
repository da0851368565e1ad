using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// CNpcFollowIdelState
    /// </summary>
    public class CNpcFollowIdelState : StateBase
    {

    }
}
