// Stands in for the Cinema Director library: the arguments of the shot events.
using System;

namespace CinemaDirector
{
    /// <summary>
    /// Arguments of ShotBeginsEventHandler and ShotEndsEventHandler events.
    /// </summary>
    public class ShotEventArgs : EventArgs
    {
    }
}
