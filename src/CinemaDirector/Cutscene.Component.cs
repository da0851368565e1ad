// Stands in for the Cinema Director library: the cutscene component, which plays its timeline for its duration on the frame loop.
using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// A cutscene: once played, its time advances each frame; the global events and actions below it
    /// run at their times, and CutsceneFinished is raised when the time reaches Duration.
    /// </summary>
    public class Cutscene : MonoBehaviour
    {
        public enum CutsceneState
        {
            Inactive,
            Playing,
            Paused,
        }

        /// <summary>
        /// The actors a cutscene is played with.
        /// </summary>
        public enum CutsceneActorType
        {
            SelfActor,
            WeddingActor,
        }

        /// <summary>
        /// Length of the cutscene in seconds.
        /// </summary>
        public float Duration = 0f;

        /// <summary>
        /// Raised when the time of a playing cutscene reaches Duration.
        /// </summary>
        public event CutsceneHandler CutsceneFinished;

        /// <summary>
        /// Raised when Play starts a cutscene that was not paused, once its items are initialised.
        /// </summary>
        public event CutsceneHandler CutsceneInitFinished;

        private CutsceneState state = CutsceneState.Inactive;
        private float runningTime = 0f;
        private CinemaGlobalEvent[] globalEvents;
        private CinemaGlobalAction[] globalActions;
        private bool[] actionRunning;

        public CutsceneState State
        {
            get { return this.state; }
        }

        /// <summary>
        /// Starts the cutscene from the beginning, or resumes it when paused.
        /// </summary>
        public void Play()
        {
            if (this.state == CutsceneState.Playing)
            {
                return;
            }
            if (this.state == CutsceneState.Paused)
            {
                this.state = CutsceneState.Playing;
                return;
            }

            this.runningTime = 0f;
            this.globalEvents = GetComponentsInChildren<CinemaGlobalEvent>(true);
            this.globalActions = GetComponentsInChildren<CinemaGlobalAction>(true);
            this.actionRunning = new bool[this.globalActions.Length];
            for (int i = 0; i < this.globalActions.Length; i++)
            {
                this.globalActions[i].Initialize();
            }
            this.state = CutsceneState.Playing;
            if (this.CutsceneInitFinished != null)
            {
                this.CutsceneInitFinished(this, new CutsceneEventArgs());
            }
        }

        public void Pause()
        {
            if (this.state == CutsceneState.Playing)
            {
                this.state = CutsceneState.Paused;
            }
        }

        /// <summary>
        /// Ends the running actions and rewinds the cutscene, without raising CutsceneFinished.
        /// </summary>
        public void Stop()
        {
            if (this.state == CutsceneState.Inactive)
            {
                return;
            }
            this.EndActions();
            this.state = CutsceneState.Inactive;
            this.runningTime = 0f;
        }

        private void Update()
        {
            if (this.state != CutsceneState.Playing)
            {
                return;
            }

            float deltaTime = Time.deltaTime;
            float previousTime = this.runningTime;
            this.runningTime = Mathf.Min(this.runningTime + deltaTime, this.Duration);

            for (int i = 0; i < this.globalEvents.Length; i++)
            {
                CinemaGlobalEvent globalEvent = this.globalEvents[i];
                if (globalEvent != null && globalEvent.Firetime >= previousTime && globalEvent.Firetime < this.runningTime)
                {
                    globalEvent.Trigger();
                }
            }

            for (int i = 0; i < this.globalActions.Length; i++)
            {
                CinemaGlobalAction action = this.globalActions[i];
                if (action == null)
                {
                    continue;
                }
                if (!this.actionRunning[i] && action.Firetime >= previousTime && action.Firetime < this.runningTime)
                {
                    this.actionRunning[i] = true;
                    action.Trigger();
                }
                if (this.actionRunning[i])
                {
                    if (this.runningTime < action.Firetime + action.Duration)
                    {
                        action.UpdateTime(this.runningTime - action.Firetime, deltaTime);
                    }
                    else
                    {
                        this.actionRunning[i] = false;
                        action.End();
                    }
                }
            }

            if (this.runningTime >= this.Duration)
            {
                this.EndActions();
                this.state = CutsceneState.Inactive;
                if (this.CutsceneFinished != null)
                {
                    this.CutsceneFinished(this, new CutsceneEventArgs());
                }
            }
        }

        private void EndActions()
        {
            if (this.globalActions == null)
            {
                return;
            }
            for (int i = 0; i < this.globalActions.Length; i++)
            {
                if (this.actionRunning[i])
                {
                    this.actionRunning[i] = false;
                    if (this.globalActions[i] != null)
                    {
                        this.globalActions[i].End();
                    }
                }
            }
        }
    }
}
