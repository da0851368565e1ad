/*
 * Shows an NPC info card built from the NpcData held by UiNpcInfoLogic. Init only stores the
 * logic. ShowFinished fills the labels, the title, the description, the icon and, for North or
 * South camp players, the name of the favor relationship. Filling also starts a half-second timer
 * whose callback plays the card's alpha tween forward. Release stops that timer, so the tween
 * cannot start after the panel is gone.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui 
{
	public class UiNpcInfoDesigner : NGUIDesignerBase 
	{
          [SerializeField] [Tooltip("npc名字")]				private UILabel m_uiLabelNpcName;            
          [SerializeField] [Tooltip("名字npc名字")]			private UILabel m_uiLabelNpcName2;            
          [SerializeField] [Tooltip("npc职业")]             private UILabel m_uiLabelNpcCareer;
          [SerializeField] [Tooltip("npc介绍")]				private UILabel m_uiLabelNpcDes;
          [SerializeField] [Tooltip("npc icon")]			private RenlabexUISprite m_uiSpriteNpcIcon;
          [SerializeField] [Tooltip("名片")]				private UITweener m_TweenAlphaCard;
          [SerializeField] [Tooltip("友好度")]				private UILabel m_uiLabelNpcFavor;

          private UiNpcInfoLogic m_uiNpcInfoLogic;
          /// <summary>
          /// Each designer gets its own timer object, used as the owner key, so StopAllSelf stops
          /// only this card's delay.
          /// </summary>
          private TimeCallBack.Timer m_uiNpcTimer = new TimeCallBack.Timer();
        
		public override void Init() 
		{
			base.Init();
            if (UiLogic != null)
            {
                m_uiNpcInfoLogic = UiLogic as UiNpcInfoLogic;
            }
		}

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_uiNpcInfoLogic != null)
            {
                // Filling waits until ShowFinished, so labels change and the delay starts only
                // after the show has completed.
                SetupNpcInfo(m_uiNpcInfoLogic.aNpcData);
            }
        }

        private void SetupNpcInfo(NpcData aNpcData)
        {
            if (aNpcData != null)
            {
                if (m_uiLabelNpcName != null && !String.IsNullOrEmpty(aNpcData.name))
                {
                    // The localized format string takes the name as its argument; an empty name
                    // skips this and keeps the prefab text.
                    m_uiLabelNpcName.text = String.Format(CTools.GetTextByStrID(90091333), aNpcData.name);
                }
                if (aNpcData != null)
                {
                    if (m_uiLabelNpcName2 != null)
                    {
                        m_uiLabelNpcName2.text = aNpcData.name;
                    }
                    if (m_uiLabelNpcCareer != null && !String.IsNullOrEmpty(aNpcData.title))
                    {
                        m_uiLabelNpcCareer.text = aNpcData.title;
                    }
                    if (m_uiLabelNpcDes != null)
                    {
                        m_uiLabelNpcDes.text = aNpcData.rpdes;
                    }
                    if (m_uiSpriteNpcIcon != null)
                    {
                        SetIcon(m_uiSpriteNpcIcon, aNpcData.npc_icon, null, false);
                    }
                    // Needs the local player, a relationship group and default favor values; if
                    // any is missing the favor label keeps its text.
                    if (m_uiLabelNpcFavor != null && m_uiNpcInfoLogic.MoudlePlay.World.Self!=null&&aNpcData.aRelationshipGroup!=null&&aNpcData.aDefaultFavor!=null )
					{
						Relationship relationship=null;
						int camp=m_uiNpcInfoLogic.MoudlePlay.World.Self.Camp;
						
						// Camp picks which default favor value is looked up, e.g. North uses
						// nNorthFavor; any other camp leaves relationship null and the label
						// unchanged.
						switch (camp)
						{
						case (int)E_Camp.North:
							relationship=aNpcData.aRelationshipGroup.GetCurrentRelationship(aNpcData.aDefaultFavor.nNorthFavor);
							break;
						case (int)E_Camp.South:
							relationship=aNpcData.aRelationshipGroup.GetCurrentRelationship(aNpcData.aDefaultFavor.nSourthFavor);
							break;
						default:
							break;
						}
						
						if (relationship!=null)
						{
							m_uiLabelNpcFavor.text=relationship.strName;
						}
					}
                }
                // The timer starts whenever aNpcData is non-null, even if every label was skipped.
                TimeCallBack.BeginForNormalCallBack(m_uiNpcTimer, 0.5f, ShowNpcCard);
            }
        }

        /// <summary>
        /// Timer callback; stopping the timer first makes the tween play once rather than on each
        /// tick.
        /// </summary>
        void ShowNpcCard(object iTarget)
        {
            TimeCallBack.StopAllSelf(m_uiNpcTimer);
            ShowNpcCard();
        }

        void ShowNpcCard()
        {
            if (m_TweenAlphaCard != null)
            {                
                m_TweenAlphaCard.PlayForward();                
            }
        }

        public override void Release()
        {
            // The timer is stopped before base release so ShowNpcCard cannot run on a released
            // panel.
            TimeCallBack.StopAllSelf(m_uiNpcTimer);
            m_uiNpcInfoLogic = null;
            base.Release();
        }
	}
}
