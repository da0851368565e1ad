/*
 * Internal contracts: one for baking, and one for caching state as RevertInfo with separate editor
 * and runtime revert modes.
 */
using UnityEngine;

namespace CinemaDirector.Helpers
{
    internal interface IBakeable
    {
        void Bake();
    }

    internal interface IRevertable
    {
        RevertMode EditorRevertMode { get; set; }
        RevertMode RuntimeRevertMode { get; set; }
        RevertInfo[] CacheState();
    }
}
