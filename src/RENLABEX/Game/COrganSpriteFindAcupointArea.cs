/*
 * Area organ that raises static events when the player enters or leaves it, so listeners can show
 * a find-acupoint button and learn a target position. Its Paras hold an area name text ID and an
 * aim point in server units. Entering reports the aim point converted to Unity space; leaving
 * reports the organ's own Position. Triggering forwards to the server.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Game
{
    /// <summary>
    /// Paras[0] is a text string ID for the area name, and Paras[1] and Paras[2] are the aim
    /// point's x and z in server units scaled by 10.
    /// </summary>
    public class COrganSpriteFindAcupointArea : COrganSpriteBase
    {
        /// <summary>
        /// Static, so one subscriber list is shared by every area instance.
        /// </summary>
        public static DelegateEnterOrLeaveFindAcupointArea EventEnterOrLeaveFindAcupointArea;
        public static DelegateShowFindAcupointBtn EventShowFindAcupointBtn;
        public COrganSpriteFindAcupointArea(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        { }
        protected override void Init()
        {
            // Set before base.Init so the base sees it during initialisation.
            BShowLoad = false;
            base.Init();
        }
        protected override void BroadcastEnterOperateCollision(bool bShouldOprate)
        {
            // bShouldOprate does not affect this; both events fire on any enter.
            if (EventEnterOrLeaveFindAcupointArea != null)
            {
                EventEnterOrLeaveFindAcupointArea(this, m_iMoudlePlay.World.GetUnityPosByServer(GetAimPoint()));
            }
            if (EventShowFindAcupointBtn != null)
            {
                EventShowFindAcupointBtn(this, true);
            }
        }
        protected override void BroadcastEnterItemCollision(bool bShouldOprate, int itemId, E_SpecialItemUseType type)
        {
            EnterItemCollision(bShouldOprate, itemId, type);
        }
        private Vector3 GetAimPoint()
        {
            // With fewer than three Paras the aim point is the zero vector.
            if (this.Paras.Length >= 3)
            {
                // For example, Paras[1] = 125 and Paras[2] = 40 give (12.5, 0, 4.0).
                return new Vector3(Paras[1] / 10.0f, 0, Paras[2] / 10.0f);
            }
            return new Vector3();
        }
        public string GetAreaName()
        {
            if (this.Paras.Length >= 1)
            {
                return CTools.GetTextByStrID(Paras[0]);
            }
            // With no Paras the name is the empty string.
            return "";
        }

        protected override void BroadcastLeaveCollision()
        {
            if (EventEnterOrLeaveFindAcupointArea != null)
            {
                // The leave event carries the organ's Position rather than the aim point.
                EventEnterOrLeaveFindAcupointArea(this, Position);
            }
            if(EventShowFindAcupointBtn != null)
            {
                EventShowFindAcupointBtn(this, false);
            }
        }
        protected override void WhenTrigger()
        {
            TriggerOrganToServer();
        }
        public override void OnUpdate(float fDeltaTime)
        {

        }

        public Vector3 GetFindAcupointTargetVector3()
        {
            // Gives the converted aim point only while a collision is active; otherwise it gives
            // the organ's Position.
            if (IsCollisioned())
            {
                return m_iMoudlePlay.World.GetUnityPosByServer(GetAimPoint());
            }
            return Position;
        }

        public delegate void DelegateEnterOrLeaveFindAcupointArea(COrganSpriteFindAcupointArea organSprite, Vector3 targetVec);
        public delegate void DelegateShowFindAcupointBtn(COrganSpriteFindAcupointArea sprite, bool isShow);
    }
}
