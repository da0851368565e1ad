/*
 * Drives one icon for a dragon-vein target or action: gray with a disabled collider when the
 * target is dead, plus a cooldown mask and seconds label. Init(logic, id) stores both values and
 * calls Init, which adds the click handler only for target values below 100. It subscribes to
 * pillar destruction, to leader-call results only for ComeOn, and to target changes only for None
 * < id <= ThirdPillar. Release repeats those tests to unsubscribe, so the target id must stay
 * unchanged between the two calls. Both cooldown starts feed a per-frame RefreshCd timer that runs
 * until the elapsed time reaches cdTime.
 */
using UnityEngine;
using RENLABEX.Game;
using System;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiDragonVeinDirectItemPanel : NGUIPanelBase
	{
		[SerializeField, Tooltip("Item的Icon")]
		private RenlabexUISprite uiSpriteIcon;
		[SerializeField, Tooltip("Item的IconBG")]
		private UISprite uiSpriteIconBg;
		[SerializeField, Tooltip("CD遮罩Icon")]
		private UISprite uiSpriteIconCD;		
		[SerializeField, Tooltip("CD时间label")]
		private UILabel m_CDTime;
		[SerializeField, Tooltip("点击Collider")]
		public UnityEngine.GameObject m_objCollider;

		/// <summary>
		/// None until Init; Release sets it back to None after unsubscribing.
		/// </summary>
		private E_DragonVeinChangeTarget m_nDefaultTagetId = E_DragonVeinChangeTarget.None;
		public UiDragonVeinProgressLogic m_uiLogic;
		/// <summary>
		/// Seconds left when the current countdown started; 0 when none is running.
		/// </summary>
		private float cdTime;
        /// <summary>
        /// Full cooldown length in seconds, taken from the config's comeon_cd milliseconds; used as
        /// the fill divisor.
        /// </summary>
        private float comeon_cd;
		#region 显示/隐藏

		public void Init(UiDragonVeinProgressLogic uiLogic ,E_DragonVeinChangeTarget TagetId)
		{
			m_uiLogic = uiLogic;
			m_nDefaultTagetId = TagetId;
            Init();
		}
		public void Init()
        {
            if((int)m_nDefaultTagetId < 100)
            {
                ToolsForUI.AddClickEvent(m_objCollider, OnClickBtn);
            }
           
            if(m_uiLogic != null)
			{
				m_uiLogic.EventDragonVeinDestroyPillar += OnPillarDestroyed;

                if(m_nDefaultTagetId == E_DragonVeinChangeTarget.ComeOn)
                {
                    m_uiLogic.MoudlePlay.LogicDragonVein.EventDragonVeinLeaderCallResulte += CDCounting;
                }
                if (m_nDefaultTagetId > E_DragonVeinChangeTarget.None && m_nDefaultTagetId <= E_DragonVeinChangeTarget.ThirdPillar)
                {
                    m_uiLogic.MoudlePlay.LogicDragonVein.EventDragonVeinChangeTarget += OnTargetChange;
                }
            }
            base.Init();
		}

		public override void Release()
		{
            
			// Stops the countdown timer before the handlers are removed.
			TimeCallBack.StopAllSelf(this);

			// Leaves the icon un-grayed and its collider enabled.
			SetAliveOrDead(false);

			if (m_uiLogic != null)
			{
				m_uiLogic.EventDragonVeinDestroyPillar -= OnPillarDestroyed;
                // Unsubscribes only when the event currently has handlers.
                if (m_nDefaultTagetId == E_DragonVeinChangeTarget.ComeOn && m_uiLogic.MoudlePlay.LogicDragonVein.EventDragonVeinLeaderCallResulte != null)
                    m_uiLogic.MoudlePlay.LogicDragonVein.EventDragonVeinLeaderCallResulte -= CDCounting;
                if (m_nDefaultTagetId > E_DragonVeinChangeTarget.None && m_nDefaultTagetId <= E_DragonVeinChangeTarget.ThirdPillar)
                {
                    m_uiLogic.MoudlePlay.LogicDragonVein.EventDragonVeinChangeTarget -= OnTargetChange;
                }
            }

			m_nDefaultTagetId = E_DragonVeinChangeTarget.None;

			base.Release();
        }
        #endregion

        #region 功能性函数

        /// <summary>
        /// 活着的或者死的设置不同的图片
        /// </summary>
		public void SetUp(COrganSpriteBase aSprite, int iconId)
        {
			// Only target values 3 or below switch between alive and dead. A null sprite or an HP0
			// status counts as dead.
			if ((int)m_nDefaultTagetId <= 3)
            {
				//没有设置死亡图片，主要目的是为了两种图片的切换
				if (aSprite != null && aSprite.MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.HP0)
					SetAliveOrDead(false);
				else
					SetAliveOrDead(true);
            }

			base.SetIcon(uiSpriteIcon, iconId);
			base.SetIcon(uiSpriteIconCD, iconId);

			// With no countdown running, the mask and label are hidden.
			if (cdTime <= 0)
			{
				if (uiSpriteIconCD != null)
				{
					uiSpriteIconCD.gameObject.FastSetActive(false);
				}
				m_CDTime.FastSetActive(false);
			}

			// Passing its own target id gets past OnTargetChange's filter, so a cooldown already
			// running on the server side is picked up.
			OnTargetChange(null, m_nDefaultTagetId);
        }

        void OnClickBtn( GameObject go )
        {
            if ((int)m_nDefaultTagetId < 100)
            {
                m_uiLogic.MoudlePlay.LogicDragonVein.SendCSelectChangeTargetMsg(m_nDefaultTagetId);
		    }
        }

        void OnPillarDestroyed(E_DragonVeinChangeTarget destroyTargetType)
        {
            // A None destruction never grays an item.
            if (destroyTargetType != E_DragonVeinChangeTarget.None  && m_nDefaultTagetId == destroyTargetType)
            {
                SetAliveOrDead(true);
            }
        }

		/// <summary>
		/// Layers the parts from back to front: background at depth-1, icon at depth, mask at +1,
		/// label at +2.
		/// </summary>
		public void SetDepth( int nDepth )
		{
			if (null != uiSpriteIcon)
			{
				uiSpriteIcon.depth = nDepth;
			}

			if (null != uiSpriteIconCD)
			{
				uiSpriteIconCD.depth = nDepth + 1;
			}
			if(m_CDTime != null)
			{
				m_CDTime.depth = nDepth + 2;
			}
			if (null != uiSpriteIconBg)
			{
				uiSpriteIconBg.depth = nDepth - 1;
			}
		}
		#endregion

		#region 私有方法
		private void SetAliveOrDead(bool isDead)
		{
			if (uiSpriteIcon != null)
			{
				uiSpriteIcon.gray = isDead;
			}

			if (m_objCollider != null && m_objCollider.GetComponent<BoxCollider>() != null)
            {
                // A disabled collider stops clicks on a dead target.
                m_objCollider.GetComponent<BoxCollider>().enabled = !isDead;
            }
		}

        private void CDCounting(int _cdtimeMS)
        {
            if (_cdtimeMS >= 0)
            {
                // Milliseconds to seconds, e.g. 5000 becomes 5. Negative values start nothing.
                cdTime = _cdtimeMS  / 1000F;
				if (uiSpriteIconCD != null)
				{
					uiSpriteIconCD.gameObject.FastSetActive(true);
				}
				m_CDTime.FastSetActive(true);

                comeon_cd = m_uiLogic.MoudlePlay.LogicDragonVein.GetDragonVeinConfigData.comeon_cd/ 1000F;
                TimeCallBack.StopAllSelf(this);
                // The timer's total elapsed time, counted from this start, reaches RefreshCd as
                // ftotalconsumetime.
                TimeCallBack.BeginForTotalConsumeTimeCallBack(this, RefreshCd, TimeCallBack.E_Style.E_Style_EveryFrame);
            }
        }
		private void OnTargetChange(CDragonVeinSelectTargetInfo info, E_DragonVeinChangeTarget cdType)
        {
            // Ignores changes meant for other targets.
            if (m_nDefaultTagetId != cdType)
                return;
            if (m_uiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo != null && m_uiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo != null)
            {
                var cfgList = m_uiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.DragonVeinPresidentConfigInfo;
                int count = cfgList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (cfgList[i].TragetWayType == cdType)
                    {
						// Remaining time is the end tick minus the current tick, in seconds. If no
						// entry matches, cdTime keeps its previous value.
						cdTime = (cfgList[i].EndCDTime - CTools.TickCount()) / 1000F;
						break;
					}
				}
                // A negative remainder, such as a cooldown that ended 2 s ago, starts nothing.
                // Exactly 0 starts the timer, which stops on its first frame.
                if (cdTime >= 0)
                {
                    if (uiSpriteIconCD != null)
                    {
                        uiSpriteIconCD.gameObject.FastSetActive(true);
                    }
                    m_CDTime.FastSetActive(true);

                    comeon_cd = m_uiLogic.MoudlePlay.LogicDragonVein.GetDragonVeinConfigData.comeon_cd / 1000F;
                    TimeCallBack.StopAllSelf(this);
                    TimeCallBack.BeginForTotalConsumeTimeCallBack(this, RefreshCd, TimeCallBack.E_Style.E_Style_EveryFrame);
                }
            }
        }
        private void RefreshCd(TimeCallBack.CCallBackInfo atime, object itarget, float ftotalconsumetime)
        {
            if (uiSpriteIconCD != null && cdTime > 0)
            {
                // Example: cdTime 30, comeon_cd 60, 10 s elapsed gives a fill of 20/60, about
                // 0.33.
                uiSpriteIconCD.fillAmount = (cdTime - ftotalconsumetime) / comeon_cd;
            }

            if (m_CDTime != null && uiSpriteIconCD != null)
            {
                float _leftTime = cdTime - ftotalconsumetime;
				// Math.Round rounds midpoints to even by default, so 2.5 shows as 2.
				double _lefttime = Math.Round(_leftTime);
				m_CDTime.text = _lefttime.ToString();
			}

            // Once the elapsed time reaches the start value, the countdown resets and the mask,
            // label and timer stop.
            if (ftotalconsumetime >= cdTime)
            {
                cdTime = 0;
                if (uiSpriteIconCD != null)
                {
                    uiSpriteIconCD.gameObject.FastSetActive(false);
                }
                m_CDTime.FastSetActive(false);
                TimeCallBack.StopAllSelf(this);
            }
        }
        #endregion
    }
}
