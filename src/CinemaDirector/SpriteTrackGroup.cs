/*
 * A track group whose actor is the transform of the first Animator listed by the
 * AnimatorListControler found under goRoot. That transform is resolved on the first read of Actor
 * and then cached in bodyCtrl.
 */
using UnityEngine;
using LiteCommon;
using LiteExtra;

namespace CinemaDirector
{
    [TrackGroup("Sprite Track Group", TimelineTrackGenre.ActorTrack)]
    public class SpriteTrackGroup : ActorTrackGroup
    {
        [HeaderAttribute("脚本会找到节点下的AnimatorListControler来操作第一个Animator")]
        [SerializeField]
        private Transform goRoot = null;

        private Transform bodyCtrl;

        private bool inited = false;

        /// <summary>
        /// Overrides Actor.
        /// Get the Actor's transform. Will return null if the actor does not have a transform.
        /// </summary>
        /// <value>The actor's transform.</value>
        public override Transform Actor
        {
            get
            {
                // The lookup runs at most once. inited is set even when nothing is found, so a
                // null result stays null. If goRoot is still unset on that first read, inited
                // stays false, and a later read after goRoot is assigned still performs the
                // lookup.
                if (this.inited == false &&
                    this.bodyCtrl == null &&
                    this.goRoot != null)
                {
                    if (this.goRoot != null)
                    {
                        AnimatorListControler aAx = this.goRoot.GetComponentInChildren(typeof(AnimatorListControler)) as AnimatorListControler;
                        if (aAx != null)
                        {
                            Animator[] arr = aAx.GetAnimatorList();
                            // An empty list or a null first entry leaves bodyCtrl null; later
                            // entries are never consulted.
                            if (arr.Length > 0)
                            {
                                if (arr[0] != null)
                                {
                                    this.bodyCtrl = arr[0].transform;
                                }
                            }
                        }
                    }

                    this.inited = true;
                }
                return this.bodyCtrl;
            }
        }
    }
}
