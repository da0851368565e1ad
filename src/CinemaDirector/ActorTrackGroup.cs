// Stands in for the Cinema Director library: a track group whose tracks act on one actor.
using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// A track group of a cutscene that targets one actor.
    /// </summary>
    public abstract class ActorTrackGroup : MonoBehaviour, IActorTrack
    {
        /// <summary>
        /// Gets the Actor's transform.
        /// </summary>
        public abstract Transform Actor { get; }
    }
}
