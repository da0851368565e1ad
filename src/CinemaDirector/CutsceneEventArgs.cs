// Stands in for the Cinema Director library: the arguments of the cutscene events.
using System;

namespace CinemaDirector
{
    /// <summary>
    /// Arguments of CutsceneHandler events.
    /// </summary>
    public class CutsceneEventArgs : EventArgs
    {
    }
}
