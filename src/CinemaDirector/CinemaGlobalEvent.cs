// Stands in for the Cinema Director library: an event a cutscene fires once at its fire time.
using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// A global timeline item that the cutscene triggers when its time reaches Firetime.
    /// </summary>
    public abstract class CinemaGlobalEvent : MonoBehaviour
    {
        /// <summary>
        /// Time in seconds from the start of the cutscene.
        /// </summary>
        public float Firetime = 0f;

        /// <summary>
        /// Triggers the Cinema Director Event
        /// </summary>
        public abstract void Trigger();
    }
}
