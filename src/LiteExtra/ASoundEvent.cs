using UnityEngine;

namespace LiteExtra
{
    /// <summary>
    /// Base of the sound event scripts that play clips on their own schedule.
    /// </summary>
    public abstract class ASoundEvent : MonoBehaviour
    {
    }
}
