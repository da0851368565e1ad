/*
 * Represents a dropped item that the local player collects by walking near it. Create records
 * ownership, the protection end tick and the bag the item would go into. Becoming active starts a
 * 0.75 display countdown; afterwards Update queues the sprite id once per approach within 3 units.
 * This only happens after the player has moved since Create and when auto-pickup is enabled for
 * the item's quality. LateUpdate sends all queued ids from every drop in one pick message through
 * a static list.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;
using LiteCommon;
using RENLABEX.Net;
using message;
using RENLABEX.UI;

namespace RENLABEX.Game
{
    public class CDropItemSprite : CRoamSprite
    {
        public delegate void DelgateDropSpriteBelongChange();
        /// <summary>
        /// Per-instance event raised by ChangeBelongType.
        /// </summary>
        public DelgateDropSpriteBelongChange EventDropSpriteBelongChange;
        /// <summary>
        /// Pickup radius, measured on the horizontal plane.
        /// </summary>
        const Int32 m_nMaxDistance = 3;

        private E_Sprite_BelongOrUseType m_eBelongType = E_Sprite_BelongOrUseType.NoOne;

        /// <summary>
        /// Set when the id is queued and cleared once the player is more than 3 units away, so
        /// walking back in can queue it again.
        /// </summary>
        private bool m_bEaten;
        /// <summary>
        /// Ensures queuing happens only on entering the radius, not on every frame spent inside it.
        /// </summary>
        private bool m_bInDistance;

        private Int32 m_nBlongValue;
        private Int32 m_nProtectExitTime;
        private Int32 m_nItemCount;

        /// <summary>
        /// Player position at Create; Update waits until the player has moved more than 0.1 from
        /// it, so a drop appearing under a standing player is not picked up until they move.
        /// </summary>
        private Vector3 m_v3PlayerPos = Vector3.zero;
        private bool m_bPlayerMove;

        private RENLABEX.Data.ItemBaseData m_aItemTemplateData;
        public RENLABEX.Data.ItemBaseData TemplateData
        {
            get { return m_aItemTemplateData; }
            set { m_aItemTemplateData = value; }
        }

        public Int32 ItemCount { get { return m_nItemCount; } set { m_nItemCount = value; } }

        private String m_strEquipId;
        public String EquipId { get { return m_strEquipId; } set { m_strEquipId = value; } }
        public bool ItemBind { get { return m_bItemBind; } set { m_bItemBind = value; } }

        /// <summary>
        /// Countdown started by OnActive; when it reaches zero, m_bLockShow clears and m_bFree2Eat
        /// allows pickup.
        /// </summary>
        private float m_fForceShowTime = 0.75f;
        private bool m_bLockShow;
        private bool m_bFree2Eat;
        private bool m_bItemBind;
        public long ExLimitTime { get; set; }

        /// <summary>
        /// Whether the bag reports room for this item. A false value only triggers a notice; the id
        /// is still queued.
        /// </summary>
        private bool m_bCanPickup;
        private CBagInfo m_bOwnBag;
        
        /// <summary>
        /// Shared by all drops, so the bag notice appears at most once per 10000 ticks across every
        /// drop.
        /// </summary>
        private static int static_lastPickTime = 0;

        public override RENLABEX.Game.CSprite.ESpriteType SpriteType
        {
            get { return ESpriteType.DropItem; }
        }

        public override PublicConst.E_Layer SpriteLayer
        {
            get { return PublicConst.E_Layer.Layer_Drop; }
        }

        public bool SelfOwn
        {
            get
            {
                // True only for Personal drops whose belong value equals the local player's sprite
                // id.
                return m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null && m_eBelongType == E_Sprite_BelongOrUseType.Personal && m_nBlongValue == m_iMoudlePlay.World.Self.SpriteId;
            }
        }

        public bool SelfCouldSee
        {
            get
            {
                // Any missing module or local player makes the drop invisible.
                if (m_iMoudlePlay == null)
                {
                    return false;
                }

                if (m_iMoudlePlay.World == null)
                {
                    return false;
                }

                if (m_iMoudlePlay.World.Self == null)
                {
                    return false;
                }

                if (m_iMoudlePlay.LogicUnion == null)
                {
                    return false;
                } 

                if (m_iMoudlePlay.TeamLogic == null)
                {
                    return false;
                }

                // Everybody always sees the drop; ServerControl drops are visible only when the
                // value is 1; NoOne and unlisted types fall through to false.
                switch (m_eBelongType)
                {
                    case E_Sprite_BelongOrUseType.Everybody:
                        return true;
                    case E_Sprite_BelongOrUseType.Camp:
                        if (m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.Camp == m_nBlongValue)
                        {
                            return true;
                        }
                        break;
                    case E_Sprite_BelongOrUseType.Family:
                        if (m_iMoudlePlay.LogicUnion.playerUnionInfo != null && m_nBlongValue == m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId)
                        {
                            return true;
                        }
                        break;
                    case E_Sprite_BelongOrUseType.Team:
                        if (m_iMoudlePlay.TeamLogic.MyTeamInfo != null && m_nBlongValue == m_iMoudlePlay.TeamLogic.MyTeamInfo.nTeamID)
                        {
                            return true;
                        }
                        break;
                    case E_Sprite_BelongOrUseType.Personal:
                        if (m_iMoudlePlay.World.Self.SpriteId == m_nBlongValue)
                        {
                            return true;
                        }
                        break;
                    case E_Sprite_BelongOrUseType.ServerControl:
                        if (m_nBlongValue == 1)
                        {
                            return true;
                        }
                        break;
                }
                return false;
            }
        }

        public E_Sprite_BelongOrUseType BelongType
        {
            get { return m_eBelongType; }
        }

        public Int32 BelongValue
        {
            get { return m_nBlongValue; }
        }

        public bool InProtectTime
        {
            // Example: Create at tick 50000 with 3000 left keeps this true up to tick 53000.
            get { return CTools.TickCount() <= m_nProtectExitTime; }
        }

        public CDropItemSprite(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {
            
        }

        /// <summary>
        /// TemplateData must be set before this call, because the bag lookup reads its bag_type.
        /// </summary>
        public void Create(Int32 nSpriteId, E_Sprite_BelongOrUseType eType, Int32 nBelongValue, Int32 nProtectLeftTime)
        {
            base.Create(nSpriteId);
            m_bPlayerMove = false;
            if (MoudlePlay.World.Self != null)
            {
                m_v3PlayerPos = MoudlePlay.World.Self.Position;
            }

            MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Birth, OnBirth);
            MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, OnActive);

            m_eBelongType = eType;
            m_nBlongValue = nBelongValue;
            // The server sends remaining protection time, which is converted to an absolute tick
            // deadline here.
            m_nProtectExitTime = CTools.TickCount() + nProtectLeftTime;
            m_fForceShowTime = 0.75f;
            m_bLockShow = false;
            m_bFree2Eat = false;
            // The bag is fixed at Create; UpdateBagFullCanPickup later re-queries the same bag.
            m_bOwnBag = m_iMoudlePlay.ItemLogic.GetBagByType(m_aItemTemplateData.bag_type);
            UpdateBagFullCanPickup();

        }

        /// <summary>
        /// Resets every pickup flag and ownership field and removes the two status handlers Create
        /// registered before the base teardown.
        /// </summary>
        public override void Destroy()
        {
            m_fForceShowTime = 0.75f;
            m_bLockShow = false;
            m_bFree2Eat = false;
            m_bEaten = false;
            m_bInDistance = false;
            m_eBelongType = E_Sprite_BelongOrUseType.NoOne;
            m_nBlongValue = 0;
            m_nProtectExitTime = 0;
            m_nItemCount = 0;
            m_aItemTemplateData = null;
            
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Birth, OnBirth);
            MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, OnActive);

            base.Destroy();
        }

        public override void Update(float fDeltaTime, int _UpdateType)
        {
            base.Update(fDeltaTime, _UpdateType);
            // fDeltaTime is subtracted each frame until the countdown reaches zero, for example
            // 0.75 lasts three frames of 0.25.
            if (m_bLockShow)
            {
                m_fForceShowTime -= fDeltaTime;
                if (m_fForceShowTime <= 0)
                {
                    m_bLockShow = false;
                    m_bFree2Eat = true;
                }
                else
                {
                    m_bFree2Eat = false;
                }
            }
            // Movement is detected once; after that the flag stays true.
            if (!m_bPlayerMove)
            {
                if (MoudlePlay.World.Self == null)
                {
                    return;
                }
                if (Vector3.Distance(m_v3PlayerPos, MoudlePlay.World.Self.Position) > 0.1f)
                {
                    m_bPlayerMove = true;
                }
            }

            // Reads Self's position once the player has moved.
            if (m_iMoudlePlay.World.Self == null)
            {
                return;
            }
            Vector3 myPos = m_iMoudlePlay.World.Self.Position;
            myPos.y = 0;
            Vector3 cPos = this.Position;
            cPos.y = 0;

            // Leaving the radius re-arms the drop for another pickup attempt.
            if (m_bEaten && m_iMoudlePlay.World.Self!=null)
            {
                if (Vector3.Distance(myPos, cPos) > 3)
                {
                    m_bEaten = false;
                }
            }

            // All four gates must hold: countdown done, player has moved, not already queued, and
            // the drop is active.
            if (m_bFree2Eat && m_bPlayerMove && !m_bEaten && MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Active)
            {
                if (AutoPickUp())
                {
                    if (m_iMoudlePlay.World.Self == null)
                    {
                        return;
                    }

                    if (m_bOwnBag == null)
                    {
                        return;
                    }

                    // Strictly less than 3 counts as inside.
                    if (Vector3.Distance(myPos, cPos) < m_nMaxDistance)
                    {
                        if (!m_bInDistance)
                        {
                            // The notice shows when the bag has no room and more than 10000 ticks
                            // have passed since the last one.
                            if(!m_bCanPickup && CTools.TickCount() - static_lastPickTime > 10000)
                            {
                                CGameMaster.Instance.MoudlePlay.ShowNotice(90090796);
                                static_lastPickTime = CTools.TickCount();
                            }
                            m_bInDistance = true;
                            WillBeEaten();
                        }
                    }
                    else
                    {
                        m_bInDistance = false;
                    }
                }
            }
        }

        /// <summary>
        /// Static queue shared by all drops, filled by WillBeEaten during Update.
        /// </summary>
        private static List<Int32> _eats = new List<Int32>();

        /// <summary>
        /// Every drop runs this, but the first to see a non-empty queue sends it and clears it, so
        /// the ids go out together in one message.
        /// </summary>
        public override void LateUpdate()
        {
            if (_eats.Count > 0)
            {
                CPickItemMsg133 _msg = new CPickItemMsg133();
                for (int i = 0; i < _eats.Count; i++)
                {
                    _msg.spriteIds.Add(_eats[i]);
                }

                ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
                _eats.Clear();
            }
        }
        /// <summary>
        /// -1 refreshes regardless of bag type; otherwise only a drop whose bag has the given type
        /// recomputes m_bCanPickup.
        /// </summary>
        public void UpdateBagFullCanPickup(Int32 nBagType = -1)
        {
            if (m_bOwnBag != null)
            {
                if (nBagType == -1 || m_bOwnBag.BagType == nBagType)
                {
                    m_bCanPickup = m_bOwnBag.IsAddItem(TemplateData, ItemCount, ItemBind, ExLimitTime);
                }
            }
        }

        private void OnBirth(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
        }

        /// <summary>
        /// Entering the active state starts the display countdown that gates pickup.
        /// </summary>
        private void OnActive(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            m_bLockShow = true;
        }

        /// <summary>
        /// Marks this drop as queued so Update will not add it again until the player leaves the
        /// radius.
        /// </summary>
        private void WillBeEaten()
        {
            this.m_bEaten = true;
            _eats.Add(SpriteId);
        }

        /// <summary>
        /// Lets the server reassign ownership later; subscribers then re-evaluate visibility.
        /// </summary>
        public void ChangeBelongType(E_Sprite_BelongOrUseType eType, Int32 nBelongValue)
        {
            m_eBelongType = eType;
            m_nBlongValue = nBelongValue;
            if (EventDropSpriteBelongChange != null)
            {
                EventDropSpriteBelongChange();
            }
        }

        //是否吃掉dropItemSprite
        private bool AutoPickUp()
        {
            // The item's quality number is cast to E_Quality to look up the player's auto-pickup
            // setting.
            return m_iMoudlePlay.Master.LogicSetting.IsAutoPickUp((E_Quality)TemplateData.quality);
        }
    }
}
