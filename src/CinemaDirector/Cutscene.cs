using CinemaDirector.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// EventHandler for OnStart and OnStop of the cutscene.
    /// </summary>
    public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);

    /// <summary>
    /// The type describing the Genre of a TimelineItem
    /// </summary>
    public enum CutsceneItemGenre
    {
        /// <summary>
        /// ActorItem Type
        /// </summary>
        ActorItem,
        /// <summary>
        /// AudioClipItem Type
        /// </summary>
        AudioClipItem,
        /// <summary>
        /// CameraShot Type
        /// </summary>
        CameraShot,
        /// <summary>
        /// CurveClipTimelineItem Type
        /// </summary>
        CurveClipItem,
        /// <summary>
        /// GlobalItem Type
        /// </summary>
        GlobalItem,
        /// <summary>
        /// MecanimTimelineItem Type
        /// </summary>
        MecanimItem,
        /// <summary>
        /// MultiActorCurveClipTimelineItem Type
        /// </summary>
        MultiActorCurveClipItem,
        /// <summary>
        /// TransformTimelineItem Type
        /// </summary>
        TransformItem,
        /// <summary>
        /// ComponentItem Type
        /// </summary>
        ComponentItem,
    };

    /// <summary>
    /// Interface to be used by TimelineItems on tracks which target Actors.
    /// Used by DirectorCamera to link to the Actor.
    /// </summary>
    public interface IActorTrack
    {
        /// <summary>
        /// Gets the Actor transform.
        /// </summary>
        Transform Actor { get; }
    }

    /// <summary>
    /// Interface to be used by TimelineItems on tracks which target Actors.
    /// Used by DirectorCamera to link to the Actor.
    /// </summary>
    public interface IMultiActorTrack
    {
        /// <summary>
        /// Gets the Actors transform.
        /// </summary>
        List<Transform> Actors { get; }
    }

    /// <summary>
    /// Interface for optimizing timeline items which can target several properties
    /// but might only be targeting one such that serialization only needs to concern 
    /// itself with that one target
    /// </summary>
    internal interface IOptimizable
    {
        /// <summary>
        /// Allow the removal of this target during a bake such that 
        /// serialization removes extra items for a lighter save.
        /// </summary>
        bool CanOptimize { get; set; }

        /// <summary>
        /// Remove any unneeded targets and assign the target
        /// </summary>
        void Optimize();
    }

    /// <summary>
    /// The type of Playback mode for a cutscene.
    /// </summary>
    public enum PlaybackMode
    {
        /// <summary>
        /// Playable only from events triggered directly by an item on the cutscene's timeline.
        /// </summary> 
        Disabled = 0,
        /// <summary>
        /// Playble from game code or timeline events at runtime.
        /// </summary>
        Runtime,
        /// <summary>
        /// Playable from within the editor only.
        /// </summary>
        EditMode,
        /// <summary>
        /// Playable from within the editor and also at runtime.
        /// </summary>
        RuntimeAndEdit
    }
    
    /// <summary>
    /// Type of data saved as TargetValues for a RecordingItem.
    /// </summary>
    public enum PropertyTypeInfo
    {
        /// <summary>
        /// Property Type: Color
        /// </summary>
        Color = 0,
        /// <summary>
        /// PropertyType: Double
        /// </summary>
        Double,
        /// <summary>
        /// PropertyType: Float
        /// </summary>
        Float,
        /// <summary>
        /// PropertyType: Int
        /// </summary>
        Int,
        /// <summary>
        /// PropertyType: Long
        /// </summary>
        Long,
        /// <summary>
        /// PropertyType: None
        /// </summary>
        None,
        /// <summary>
        /// PropertyType: Quaternion
        /// </summary>
        Quaternion,
        /// <summary>
        /// PropertyType: Vector2
        /// </summary>
        Vector2,
        /// <summary>
        /// PropertyType: Vector3
        /// </summary>
        Vector3,
        /// <summary>
        /// PropertyType: Vector4
        /// </summary>
        Vector4,
    };

    /// <summary>
    /// Revert type of the cutscene.
    /// </summary>
    public enum RevertMode
    {
        /// <summary>
        /// Cutscenes family must revert to their intial state.
        /// </summary>
        Revert = 0,
        /// <summary>
        /// Cutscenes family must remain in their latest state.
        /// </summary>
        Finalize
    }

    /// <summary>
    /// Event handler for when a shot begins.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">EventArgs.</param>
    public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);

    /// <summary>
    /// Event handler for when a shot ends.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">EventArgs.</param>
    public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);

    /// <summary>
    /// When the cutscene starts in realtime.
    /// </summary>
    public enum StartMethod
    {
        /// <summary>
        /// The cutscene starts when the game does.
        /// </summary>
        OnStart = 0,
        /// <summary>
        /// The cutscene only starts most likely via TimelineItems
        /// </summary>
        OnTrigger,
        /// <summary>
        /// The cutscene starts manually from a script.
        /// </summary>
        None,
    };

    /// <summary>
    /// The Genre of data being held within a Timeline.
    /// </summary>
    public enum TimelineTrackGenre
    {
        /// <summary>
        /// Standard Track with no specific genre.
        /// </summary>
        GlobalTrack = 0,
        /// <summary>
        /// Genre Track who's items target Actor objects.
        /// Usually for Animation or Movement.
        /// </summary>
        ActorTrack,
        /// <summary>
        /// Genre Track who's items target multiple Actor objects.
        /// Usually for Animation or Movement.
        /// </summary>
        MultiActorTrack,
        /// <summary>
        /// Genre track who's items target Character Actor objects.
        /// Usually for expressive options.
        /// </summary>
        CharacterTrack,
        /// <summary>
        /// Genre Track who's items target Shots for the DirectorCamera.
        /// Usually for Camera positions or CameraShaking and the like.
        /// </summary>
        ShotTrack,
    };
}
