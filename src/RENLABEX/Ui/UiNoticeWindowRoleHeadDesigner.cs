/*
 * Shows a brief notice that fades in, holds, then fades out, using either the safe-area group or
 * the unsafe-area group depending on whether the player is on safe ground. Init caches the child
 * widgets, points the logic's update and reset events at SetUpData and ReSetData, and runs
 * SetUpData once. SetUpData fills the labels, sets every cached widget's alpha to 0 and starts a
 * per-frame fade-in. After 0.5 of elapsed time, the fade-in schedules a one-shot callback with a
 * delay argument of 2. That callback starts the per-frame fade-out, which hides both groups when
 * it finishes. All timers are started and stopped through TimeCallBack keyed on this object, so
 * StopAllSelf cancels whichever stage is running.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNoticeWindowRoleHeadDesigner : NGUIDesignerBase
    {
        [Header("安全区总挂点"), SerializeField]
        private GameObject m_Safearea;

        [Header("安全区名字"), SerializeField]
        private UILabel m_SafeareaName;

        [Header("安全区说明"), SerializeField]
        private UILabel m_SafeareaDescription;
        [Header("安全区掉落"), SerializeField]
        private UILabel m_SafeareaFall;


        [Header("非安全区挂点"), SerializeField]
        private GameObject m_Unsafe;

        [Header("非安全区名字"), SerializeField]
        private UILabel m_UnsafeName;

        [Header("非安全区说明"), SerializeField]
        private UILabel m_UnsafeDescription;
        [Header("非安全区掉落"), SerializeField]
        private UILabel m_UnsafeFall;

        private UiNoticeWindowRoleHeadLogic m_uiLogic;
        private UIWidget[] m_arrUIWidget;
        TimeCallBack.CNormalCallBackInfo aTimeCallBack;

        public override void Init()
        {
            base.Init();
            m_uiLogic = (UiNoticeWindowRoleHeadLogic)UiLogic;
            m_uiLogic.EventUpData = SetUpData;
            m_uiLogic.EventReSetData = ReSetData;
            // GetComponentsInChildren without includeInactive returns only widgets that are active
            // at this moment, and the array is never refreshed, so only these widgets are faded.
            m_arrUIWidget = gameObject.GetComponentsInChildren<UIWidget>();
            SetUpData();
        }

        /// <summary>
        /// Hides the notice at once: alpha drops to 0, any running fade stage is cancelled, and
        /// both groups are switched off.
        /// </summary>
        private void ReSetData() 
        {
            for (int i = 0; i < m_arrUIWidget.Length; i++)
            {
                m_arrUIWidget[i].alpha = 0;
            }
            TimeCallBack.StopAllSelf(this);

            if(m_Safearea != null )
            {
                m_Safearea.SetActive(false);
            }
            if (m_Unsafe != null)
            {
                m_Unsafe.SetActive(false);
            }
        }
        private void SetUpData()
        {
            // Unity's overloaded equality makes this true once the object is destroyed, so an
            // event that arrives late does not touch destroyed widgets.
            if(gameObject == null)
            {
                return;
            }

            // The drop text is written to both groups' labels, so it is correct whichever group
            // ends up shown.
            if (m_uiLogic.MoudlePlay.World.DatWorldTemplate != null)
            {
                if (m_SafeareaFall != null)
                {
                    m_SafeareaFall.text = CTools.GetTextByStrID(m_uiLogic.MoudlePlay.World.DatWorldTemplate.event_showdrop);
                }
                if (m_UnsafeFall != null)
                {
                    m_UnsafeFall.text = CTools.GetTextByStrID(m_uiLogic.MoudlePlay.World.DatWorldTemplate.event_showdrop);
                }
            }


            if (m_uiLogic.MoudlePlay.World.Self.IsOnSafe == true)
            {
                if(m_Safearea != null)
                {
                    m_Safearea.SetActive(true);
                }
                if (m_Unsafe != null)
                {
                    m_Unsafe.SetActive(false);
                }

                if (m_SafeareaDescription != null)
                {
                    m_SafeareaDescription.text = CTools.GetTextByStrID(90097502);
                }
            }
            else
            {
                if (m_Safearea != null)
                {
                    m_Safearea.SetActive(false);
                }
                if (m_Unsafe != null)
                {
                    m_Unsafe.SetActive(true);
                }

                if (m_UnsafeDescription != null)
                {
                    // Picks the alternate unsafe description when the battle stage is at least 5
                    // in that one world, or when the instance is in the Training state; otherwise
                    // the default unsafe description is shown.
                    if(((int)m_uiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.Stage >= 5 && m_uiLogic.MoudlePlay.CurWorldId == 32000021)
                        || m_uiLogic.MoudlePlay.InstanceLogic.InstanceStateType == E_InstanceStateType.Training)
                    {
                        m_UnsafeDescription.text = CTools.GetTextByStrID(90097504);
                    }
                    else
                    {
                        m_UnsafeDescription.text = CTools.GetTextByStrID(90097503);
                    }
                }


            }


            if (m_SafeareaName !=null)
            {
                WorldData worldData = null;
                // TryGetValue leaves worldData null for an unknown world id, and the label then
                // keeps whatever text it had before.
                AData<WorldData>.Dict.TryGetValue(m_uiLogic.MoudlePlay.CurWorldId, out worldData);
                if(worldData !=null)
                {
                    // A type_id of 0 means no suffix; any other value appends the text looked up
                    // by that id to the world name.
                    if(worldData.type_id != 0)
                    {
                        m_SafeareaName.text = worldData.name +
                        CTools.GetTextByStrID(worldData.type_id);
                    }
                    else
                    {
                        m_SafeareaName.text = worldData.name ;
                    }  
                }
            }

            if (m_UnsafeName != null)
            {
                WorldData worldData = null;
                AData<WorldData>.Dict.TryGetValue(m_uiLogic.MoudlePlay.CurWorldId, out worldData);
                if (worldData != null)
                {
                    if (worldData.type_id != 0)
                    {
                        m_UnsafeName.text = worldData.name +
                        CTools.GetTextByStrID(worldData.type_id);
                    }
                    else
                    {
                        m_UnsafeName.text = worldData.name;
                    }
                    
                }
            }


            if (aTimeCallBack != null)
            {
                aTimeCallBack.Stop();
            }
            // Every widget is made invisible before the fade-in begins, so a repeated trigger
            // restarts from alpha 0.
            for (int i = 0; i < m_arrUIWidget.Length; i++)
            {
                m_arrUIWidget[i].alpha = 0;
            }
            // Cancels any stage still running from an earlier trigger, so only one fade chain runs
            // at a time.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForTotalConsumeTimeCallBack(this, OpratingProgressRefresh, TimeCallBack.E_Style.E_Style_EveryFrame);
        }

        /// <summary>
        /// Fade-in: alpha is twice the elapsed time, e.g. 0.25 gives 0.5; once 0.5 is reached the
        /// per-frame timer is stopped and the hold delay is scheduled.
        /// </summary>
        private void OpratingProgressRefresh(TimeCallBack.CCallBackInfo aTime, object iTarget, float fTotalConsumeTime)
        {
            if (fTotalConsumeTime >= 0.5f)
            {
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 2, ForNormalCallBack, TimeCallBack.E_Style.E_Style_Once);
            }
            else
            {
                for (int i = 0; i < m_arrUIWidget.Length; i++)
                {
                    m_arrUIWidget[i].alpha = fTotalConsumeTime * 2;
                }
            }
        }

        private void ForNormalCallBack(object iTarget)
        {
            TimeCallBack.BeginForTotalConsumeTimeCallBack(this, OpratingProgressRefresh2, TimeCallBack.E_Style.E_Style_EveryFrame);
        }
        /// <summary>
        /// Fade-out: alpha is 1 minus twice the progress, e.g. 0.25 gives 0.5; at 0.5 the timer
        /// stops and both groups are deactivated instead of being left at alpha 0.
        /// </summary>
        private void OpratingProgressRefresh2(TimeCallBack.CCallBackInfo aTime, object iTarget, float fProgress)
        {
            if (fProgress >= 0.5f)
            {
                TimeCallBack.StopAllSelf(this);
                if (m_Safearea != null)
                {
                    m_Safearea.SetActive(false);
                }
                if (m_Unsafe != null)
                {
                    m_Unsafe.SetActive(false);
                }

            }
            else
            {
                for (int i = 0; i < m_arrUIWidget.Length; i++)
                {
                    m_arrUIWidget[i].alpha = 1- fProgress * 2;
                }
            }
        
        }
        /// <summary>
        /// Cancels all fade timers, hides both groups and detaches the update handler so the logic
        /// no longer calls SetUpData on this designer.
        /// </summary>
        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            if(m_Safearea != null)
            {
                m_Safearea.SetActive(false);
            }
            if (m_Unsafe != null)
            {
                m_Unsafe.SetActive(false);
            }
          
            m_uiLogic.EventUpData = null;
            base.Release();
        }

    }

}
