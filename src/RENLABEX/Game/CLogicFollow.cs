/*
 * Forwards follow commands and server follow messages to a single FollowModel and ticks it each
 * frame. FollowCaptain builds the model on first use, pushes the stored follow distance into it
 * and starts following. CancelFollowCaptain stops the model and, unless the cancel is for a map
 * change, discards it. While no model exists, every other call does nothing and the queries return
 * false.
 */
namespace RENLABEX.Game
{
    using UnityEngine;
    using RENLABEX.Ui;
    using LiteExtra;
    using RENLABEX.Net;
    using RENLABEX.Data;
    using message;

    /// <summary>
    /// Owns at most one FollowModel. A model exists only between FollowCaptain and a
    /// CancelFollowCaptain that is not a map change, and IsFollowing reports exactly that.
    /// </summary>
    public class CLogicFollow : CLogicBase
    {
        private FollowModel aFollowModel;
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay iMoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        /// <summary>
        /// Default follow distance. It is copied into the model on each FollowCaptain call, so a
        /// SetFollowingDistance call only reaches the model at the next FollowCaptain.
        /// </summary>
        private float nFollowingDis = 2.5f;

        public CLogicFollow(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Create()
        {
            base.Create();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Ticks the model only while one exists. The base update runs in every case.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            if (aFollowModel != null)
            {
                aFollowModel.Update(fDeltaTime);
            }
            base.Update(fDeltaTime);
        }

        /// <summary>
        /// Passes the leader's map-entry message to the model, which may suspend following for some
        /// world types.
        /// </summary>
        private void HandleTeamLeaderEnterMap(STeamLeaderEnterMapMsg696 msg)
        {
            if (aFollowModel != null)
            {
                aFollowModel.HandleTeamLeaderEnterMap(msg);
            }
        }

        public void HandleTeamLeaderPosMsg(int nWorldId, Vector3 v3TargetPos)
        {
            if (aFollowModel != null)
            {
                aFollowModel.HandleTeamLeaderPosMsg(nWorldId, v3TargetPos);
            }
        }

        public void CancelFollowCaptain(bool bChangeMap = false)
        {
            if (aFollowModel != null)
            {
                aFollowModel._CancelFollowCaptain(bChangeMap);
            }
            // A map-change cancel keeps the model, whose follow state lets following resume after
            // loading. Any other cancel drops it, and the next FollowCaptain builds a fresh model.
            if (!bChangeMap)
            {
                aFollowModel = null;
            }
        }


        public void SetFollowingDistance(float dis)
        {
            nFollowingDis = dis;
        }

        public void FollowCaptain(int nSelfId, int nTargetSpriteID, CSprite.ESpriteType eSpriteType, int nSelfIndex = 1)
        {
            // Uses a zero offset that is relative to the leader, not to the world, so the follow
            // point is the leader's own position.
            FollowCaptain(nSelfId, nTargetSpriteID, eSpriteType, nSelfIndex, Vector2.zero, false);
        }

        public void FollowCaptain(int nSelfId, int nTargetSpriteID, CSprite.ESpriteType eSpriteType, int nSelfIndex, Vector2 followOffset, bool isWorld)
        {
            // An existing model is reused, so the ids, type, index and offset passed here are
            // ignored when a model survived a map-change cancel or an earlier FollowCaptain.
            if (aFollowModel == null)
            {
                aFollowModel = new FollowModel(nSelfId, nTargetSpriteID, eSpriteType, nSelfIndex, followOffset, isWorld);
            }

            if (aFollowModel != null)
            {
                aFollowModel.FollowingDistance = nFollowingDis;
                aFollowModel.FollowCaptain();
            }
        }

        public void SetUpFollowPlayControl(CPlayerSpriteBase aCsprite, bool bControl)
        {
            // Forwards only when the sprite is the model's own following sprite. Control changes
            // for any other sprite are ignored.
            if (aFollowModel != null && aCsprite.SpriteId == aFollowModel.m_nSelfSpriteId)
            {
                aFollowModel.SetUpFollowPlayControl(bControl);
            }
        }

        public bool IsFollowedState(E_FollowedState eTeamFollowed)
        {
            // Returns false whenever there is no model, whatever state is asked for.
            return aFollowModel != null && aFollowModel.IsFollowedState(eTeamFollowed);
        }

        public void CheckTeamFollowed()
        {
            if (aFollowModel != null)
            {
                aFollowModel.CheckTeamFollowed();
            }
        }

        public bool IsFollowing()
        {
            return aFollowModel != null;
        }
    }
}
