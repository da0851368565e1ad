/*
 * Shows one buff as an icon with an optional countdown and stack count, and reports clicks to a
 * handler supplied by the caller. SetBuffData stores the display mode and click handler, hooks the
 * click, then hands the data to UpdateBuffData, which can be called again later to refresh the
 * same widget. In the timed mode UpdateBuffData writes the remaining time once and starts a
 * one-second looping timer on the time label that drives UpdateTime. Release stops that timer. A
 * click lights the selection frame and passes OnBuffTipsClose along, so whoever opens the tips can
 * turn the frame off again.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiBuffIconPanel : NGUIPanelBase
    {
        public DelegateOnClickBuff      EventClickBuff;
        public UISprite                 m_aSpIcon;//buff的图标
        public UILabel                  m_aLaTime;//buff的时间
        public UILabel                  m_aLaCount;//buff的层数
        public GameObject               m_aBuffSelectObj;//buffTips的选中框
        public Transform                m_traBuff;
        /// <summary>
        /// 显示类型
        /// </summary>
        public enum E_ShowType
        {
            ShowOnlyIcon,
            ShowIconTimeCount
        }
        private CBuffData                m_aBuffData;
        private E_ShowType               m_eType;
        /// <summary>
        /// Absolute finish tick taken from the buff data; the countdown subtracts
        /// CTools.TickCount() from it and reads the difference as milliseconds.
        /// </summary>
        private int                      m_nFinishTime;
        /// <summary>
        /// 获取BufferID
        /// </summary>
        public int BuffID
        {
            get 
            {
                // Returns 0 until UpdateBuffData has stored buff data, and again after Release has
                // cleared it.
                if(m_aBuffData == null)
                {
                    return 0;
                }
                return m_aBuffData.nBuffID; 
            }
        }
        
        public override void Init()
        {
            base.Init();
        }
        public override void Release()
        {
            // Data and timer are cleared only while UiLogic is set. The timer is stopped on the
            // time label because that label is the target it was started on.
            if(UiLogic!=null)
            {
                m_aBuffData = null;

                if(null != m_aLaTime)
                {
                    TimeCallBack.StopAllSelf(m_aLaTime);
                }
            }
           
            base.Release();
        }
        /// <summary>
        /// 设置buff数据
        /// </summary>
        /// <param name="aData">Buff数据.</param>
        public void SetBuffData(CBuffData aData, E_ShowType  eType, DelegateOnClickBuff OnClickCallBack)
        {
            m_eType =eType;
            EventClickBuff = OnClickCallBack;
            //点击buff事件
            ToolsForUI.AddClickEvent(gameObject, OnClickBuff);
            UpdateBuffData(aData);
        }
        /// <summary>
        /// 更新buff数据
        /// </summary>
        /// <param name="aData"></param>
        public void UpdateBuffData(CBuffData aData)
        {
            // Null data leaves the buff that is already shown untouched.
            if (aData == null)
            {
                return;
            }

            m_aBuffData = aData;
            // Data with no template is still stored, so BuffID reflects it, but no widget is
            // updated.
            if (m_aBuffData.Template == null)
            {
                return;
            }
            if (null != m_aBuffSelectObj)
            {
                m_aBuffSelectObj.SetActive(false);
            }

            if (m_aSpIcon != null)
            {
                m_aSpIcon.gameObject.SetActive(SetIcon(m_aSpIcon, m_aBuffData.Template.icon, null, false));
            }
            //显示时间和层数，则需要走时间更新
            if(m_aLaTime!=null)
            {
                m_aLaTime.gameObject.SetActive (m_eType == E_ShowType.ShowIconTimeCount);
                if(m_eType == E_ShowType.ShowIconTimeCount && (m_aLaTime!=null))
                {
                    //buff有效期
                    if (m_aBuffData.Template.ttype == 2)
                    {
                        m_aLaTime.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_aLaTime.gameObject.SetActive(true);
                        m_nFinishTime= m_aBuffData.GetFinishTime();
                        // Example: a finish time 95,000 ms after the current tick gives 1 min 35
                        // s, shown as 01:35.
                        System.TimeSpan ts = System.TimeSpan.FromMilliseconds((m_nFinishTime - CTools.TickCount()));
                        m_aLaTime.text = ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
                        TimeCallBack.BeginForNormalCallBack(m_aLaTime,1.0f,UpdateTime,TimeCallBack.E_Style.Loop);
                    }

                }
            }

            if(m_aLaCount!=null)
            {
                // The count shows only in the timed mode and only for more than one layer; three
                // layers give the text X3. The text is written even when the label is hidden.
                m_aLaCount.gameObject.SetActive(m_eType==E_ShowType.ShowIconTimeCount && m_aBuffData.nBuffLayerNum >1);
                m_aLaCount.text = "X"+m_aBuffData.nBuffLayerNum.ToString ();
            }
            if(m_traBuff !=null)
            {
                m_traBuff.gameObject.SetActive(true);
            }            
        }
        /// <summary>
        /// 更新buff时间
        /// </summary>
        /// <param name="iTarget"></param>
        private void UpdateTime(object iTarget)
        {
            if (m_aLaTime != null)
            {
                if(m_eType == E_ShowType.ShowIconTimeCount)
                {
                    // Adding 500 ms rounds to the nearest second: 1,400 ms left shows 00:01 and
                    // 1,600 ms shows 00:02. Once nTime reaches zero the label keeps its last text
                    // while the loop keeps calling.
                    int  nTime =m_nFinishTime - CTools.TickCount()+500;
                    if(nTime>0)
                    {
                        System.TimeSpan ts = System.TimeSpan.FromMilliseconds((m_nFinishTime - CTools.TickCount()+500));
                        m_aLaTime.text = ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
                    }

                }
            }
        }
        /// <summary>
        /// 点击buff
        /// </summary>
        /// <param name="aSender"></param>
        private void OnClickBuff(GameObject aSender)
        {
            if(EventClickBuff!=null)
			{
                if (null != m_aBuffSelectObj)
                {
                    m_aBuffSelectObj.SetActive(true);
                }
                // OnBuffTipsClose is passed so the receiver can hide the selection frame when it
                // closes its tips.
                EventClickBuff(m_aBuffData,m_eType, OnBuffTipsClose);
			}
        }

        private void OnBuffTipsClose()
        {
            if (null != m_aBuffSelectObj)
            {
                m_aBuffSelectObj.SetActive(false);
            }
        }
        #region 委托定义
        public delegate void DelegateOnClickBuff(CBuffData aData, E_ShowType eType, UiBuffTipsLogic.DelegateBuffTipsClose evtCallBack);
        #endregion
    }
}
