// Stands in for the Cinema Director library: the attribute naming a track group.
using System;

namespace CinemaDirector
{
    /// <summary>
    /// Names a track group: its label and the genre of the tracks it holds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class TrackGroupAttribute : Attribute
    {
        public readonly string Label;
        public readonly TimelineTrackGenre Genre;

        public TrackGroupAttribute(string label, TimelineTrackGenre genre)
        {
            this.Label = label;
            this.Genre = genre;
        }
    }
}
