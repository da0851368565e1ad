// Stands in for the Cinema Director library: an action a cutscene runs from its fire time for its duration.
using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// A global timeline item covering [Firetime, Firetime + Duration]: the cutscene calls Trigger
    /// when it enters, UpdateTime while inside and End when it leaves.
    /// </summary>
    public abstract class CinemaGlobalAction : MonoBehaviour
    {
        /// <summary>
        /// Time in seconds from the start of the cutscene.
        /// </summary>
        public float Firetime = 0f;

        /// <summary>
        /// Length of the action in seconds.
        /// </summary>
        public float Duration = 0f;

        /// <summary>
        /// Called once before the cutscene plays.
        /// </summary>
        public virtual void Initialize()
        {
        }

        public abstract void Trigger();

        /// <summary>
        /// Called each frame while the action runs, with time counted from Firetime.
        /// </summary>
        public virtual void UpdateTime(float time, float deltaTime)
        {
        }

        public abstract void End();
    }
}
