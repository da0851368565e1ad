/*
 * Drives the tutorial guide window and a FIFO queue of pending guide scripts. PushGuide either
 * opens a guide at once or queues it while another guide is showing, skipping scripts already
 * queued. OpenGuide splits the comma-separated script into GuideConfig, whose first entry is the
 * GuideToken, and sets the state to Wait. Close clears the config and state, restores touch input,
 * resets the window level and releases any auto-pop hiding. It then runs the m_Back callback and
 * opens the next queued guide, so closing one guide chains straight into the next. Screen touch is
 * disabled while the guide window loads and enabled again after loading finishes or on close.
 */
using UnityEngine;
using System.Collections.Generic;

using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Game.Manager;

namespace RENLABEX.Ui
{
    // 引导界面逻辑
    public class UiGuideLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Raised by both StartSuspend and EndSuspend after m_bIsHide changes, so listeners read
        /// m_bIsHide to tell the two apart. Close sets it to null, so listeners must subscribe
        /// again for each guide.
        /// </summary>
        public DelegateHideGuide EventHideGuide; // 隐藏引导界面通知
        public bool m_bIsHide; // 引导界面是否隐藏

        /// <summary>
        /// When set, it is invoked at the end of every Close. Nothing in this class clears it, so
        /// it stays set until reassigned.
        /// </summary>
        public System.Action m_Back;

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return _level;
        }

        // 指引界面的新手界面路径
        public const string const_strGreenhandWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GreenhandWindow/ui_GreenhandWindow.prefab";
        public const string const_strGuideBorder = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GreenhandWindow/Effect/Prefab/ui_Yindao_Effect.prefab";

        /// <summary>
        /// Built in OpenGuide by splitting the script on commas with empty parts dropped, so "a,,b"
        /// gives ["a","b"]. Close sets it back to null.
        /// </summary>
        private string[] m_arrGuideConfig;
        public string[] GuideConfig
        {
            get { return m_arrGuideConfig; }
        }

        private UiGuideLogic.State _state = State.None;
        public UiGuideLogic.State CurState
        {
            get { return _state; }
        }

        //动态引导类型，决定能否点击屏幕空白区域继续引导
        public E_GuideType m_EGuideType = E_GuideType.SEMICONSTRAINT;

        /// <summary>
        /// Returns the first config entry, or null when no guide config is loaded, for example
        /// after Close.
        /// </summary>
        public string GuideToken
        {
            get
            {
                if (m_arrGuideConfig != null && m_arrGuideConfig.Length >= 1)
                {
                    return m_arrGuideConfig[0];
                }

                return null;
            }
        }

        public RENLABEX.Game.CMoudlePlay m_aMoudlePlay;
        public UiGuideLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        #region 引导信息队列
        private class CGuideInfo
        {
            public string script;
            public E_GuideType type;
        }

        /// <summary>
        /// Pending guides in arrival order; _CheckGuideNext always takes index 0.
        /// </summary>
        private List<CGuideInfo> _infos = new List<CGuideInfo>();
        #endregion


        /// <summary>
        /// Normally MainUIVirtual; ChangeWindowLevelToTop raises it to the guide level, and Close
        /// puts it back.
        /// </summary>
        BomberUiLogicBase.E_UIWindow_Level _level = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUIVirtual;
        internal void StartPopup()
        {
            if (m_iDesigner != null)
            {
                m_iDesigner.gameObject.SetActive(true);
            }
            m_bIsHide = false;
        }
        internal void StartSuspend()
        {
            m_bIsHide = true;
            if (EventHideGuide != null)
            {
                EventHideGuide();
            }
        }
        internal void EndSuspend()
        {
            m_bIsHide = false;
            if (EventHideGuide != null)
            {
                EventHideGuide();
            }
        }

        public override void Open()
        {
            // Opening is skipped when guides are switched off on the master or the player is in
            // the ladder. In that case touch is not disabled and no resources are loaded.
            if (m_aMoudlePlay != null && m_aMoudlePlay.Master != null && m_aMoudlePlay.Master.m_bCloseGuide)
                return;
            if (m_aMoudlePlay.LogicLadder.IsInLadder)
            {
                return;
            }
            if (IsShowing)
                Close();

            if (Main.Instance.NGUIHandler != null)
            {
                // Touch stays off until DesignerLoadFinish or Close turns it back on.
                Main.Instance.NGUIHandler.EnableTouch(false);//如果有引导界面。再显示引导界面时，禁用touch事件
            }

            AddNeedResources(const_strGreenhandWindowPath, TUiResourceType.EUi);
            AddNeedResources(const_strGuideBorder, TUiResourceType.EPanel);

            base.Open();

            // Opening a guide destroys and clears the shared NPC talk audio helper.
            if (UiNpcTalkLogic.m_aAudioHelper != null)
            {
                UiNpcTalkLogic.m_aAudioHelper.Destory();
                UiNpcTalkLogic.m_aAudioHelper = null;
            }
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();

            if (Main.Instance.NGUIHandler != null)
            {
                Main.Instance.NGUIHandler.EnableTouch(true);//加载完毕后，还原touch状态
            }
        }
        /// <summary>
        /// The back action only shows a notice and does not close the guide.
        /// </summary>
        public override void DoBackLogic()
        {
            CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID((int)E_msgbox.THIS_MATTER_MUST_BE_HANDLED_ON_THE_FLOOR), 0, true);
        }

        private void PushBack(string script, E_GuideType type)
        {
            CGuideInfo info = new CGuideInfo();
            info.script = script;
            info.type = type;

            _infos.Add(info);
        }

        //检测在引导队列中是否存在同样的script，如果存在就不添加引导
        private bool CheckSame(string script)
        {
            // Compares only the script text and ignores the guide type. It does not check the
            // guide that is currently showing.
            if (_infos != null)
            {
                for (int i = 0; i < _infos.Count; i++)
                {
                    if (_infos[i] != null && _infos[i].script == script)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 添加引导
        /// </summary>
        /// <param name="script">节点路径就放这里</param>
        /// <param name="type"></param>
        public void PushGuide(string script, E_GuideType type)
        {
            // With an empty queue and no window showing, the guide opens directly; with an empty
            // queue and a window showing, it is queued. With a non-empty queue it is added unless
            // the same script is already queued, and the queue head is opened if nothing is
            // showing. Example: guide A showing, push B, then B again: the queue ends as [B].
            if (m_aMoudlePlay != null && m_aMoudlePlay.Master != null && m_aMoudlePlay.Master.m_bCloseGuide)
                return;

            if (string.IsNullOrEmpty(script)) return;

            if (_infos.Count <= 0)
            {
                if (IsShowing)
                {
                    PushBack(script, type);
                    return;
                }
                OpenGuide(script, type);
            }
            else
            {
                //检测在引导队列中是否存在同样的script，如果存在就不添加引导
                if (!CheckSame(script))
                {
                    PushBack(script, type);
                }
                if (!IsShowing)
                {
                    _CheckGuideNext();
                }
            }
        }

        public void OpenGuide(string script, E_GuideType type)
        {
            // Needs the window closed and a non-empty script; otherwise nothing opens and an error
            // is logged.
            if (!IsShowing && (script != null && script != ""))
            {
                m_EGuideType = type;

                m_arrGuideConfig = script.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

                //判断当前角色是否低于25级，如果低于25级，关闭自动任务战斗
                CRoleInfo roleInfo = CGameMaster.Instance.MoudlePlay.RoleInfo;
                // For roles below level 25, the auto task is removed from the popup manager before
                // the guide opens.
                if (roleInfo != null && roleInfo.RoleLevel < 25)
                {
                    PopupManager.aPopupManager.RemoveAutoTask();
                }

                // Opening leaves the state at Wait; it becomes Runing only through a later
                // ChangeState call.
                _state = State.Wait;

                Open();
            }
            else
            {
                BLog.E("OpenGuide Error:IsShowing:" + IsShowing + "-script:" + (script == null ? "null" : script.ToString()));
            }
        }


        private void _CheckGuideNext()
        {
            // 重新检测
            if (_infos != null && _infos.Count > 0)
            {
                // The head entry is removed even if OpenGuide declines to open it, so a queued
                // guide that cannot open is dropped. Null entries are removed without opening
                // anything.
                CGuideInfo info = _infos[0];

                if (info != null)
                {
                    OpenGuide(info.script, info.type);
                }
                _infos.RemoveAt(0);
            }
        }

        /// <summary>
        /// Makes sure ReleaseAutoPopHidden is called once in Close for each MarkAutoPopHidden.
        /// </summary>
        bool m_bMarkAutoPopHidden = false;
        public void MarkAutoPopHidden()
        {
            m_bMarkAutoPopHidden = true;
            UILogicManager.Instance.MarkAutoPopHidden();
        }
        public override void Close()
        {
            // The state is reset and the config is cleared before base.Close, so GuideToken and
            // CurState already read as closed during the rest of the close.
            ChangeState(State.None);

            m_arrGuideConfig = null;

            if (Main.Instance.NGUIHandler != null)
            {
                Main.Instance.NGUIHandler.EnableTouch(true);//关闭引导界面时，还原touch状态
            }


            base.Close();

            // The level is reset after base.Close, so a guide raised to the top keeps that level
            // until it has closed.
            _level = E_UIWindow_Level.E_UIWindow_Level_MainUIVirtual;

            if (m_bMarkAutoPopHidden)
            {
                UILogicManager.Instance.ReleaseAutoPopHidden();
                m_bMarkAutoPopHidden = false;
            }

            EventHideGuide = null;
            if (m_Back != null)
            {
                m_Back();
            }

            // Runs last, after the callbacks, so the next queued guide opens only when this one is
            // fully torn down.
            _CheckGuideNext();
        }

        public void Release()
        {
            // The queue is emptied first so that the _CheckGuideNext inside Close finds nothing
            // and no further guide opens.
            _infos.Clear();
            Close();
        }

        public void ChangeWindowLevelToTop()
        {
            _level = E_UIWindow_Level.E_UIWindow_Level_Guide;
            RefreshVisible();
        }

        public override int GetUIGroup()
        {
            // Bit 4 is ORed into whatever group bits the base class reports.
            return 4 | base.GetUIGroup();
        }

        public void ChangeState(State state)
        {
            _state = state;
        }

        // 任务追踪后的引导按钮判定使用
        public bool TheGuideIsRuning(params string[] arrStrGuideToken)
        {
            for (int i = 0; i < arrStrGuideToken.Length; i++)
            {
                // True when any non-empty token equals the current GuideToken while the state is
                // Runing. Empty tokens are skipped, so calling with no arguments returns false.
                if (!string.IsNullOrEmpty(arrStrGuideToken[i]) && (GuideToken == arrStrGuideToken[i] && CurState == UiGuideLogic.State.Runing))
                {
                    return true;
                }
            }

            return false;
        }


        //隐藏引导指针
        public delegate void DelegateHideGuide();
        public enum State
        {
            None,
            Wait,
            Runing
        }

        /// <summary>
        /// 删除指定的引导界面
        /// </summary>
        /// <param name="script"></param>
        /// <param name="type"></param>
        public void RemoveThePointGuideInfo(string script, E_GuideType type)
        {
            // Removes only the first queued entry whose script and type both match; any later
            // duplicates stay queued.
            int index = _infos.FindIndex(i => i != null && i.script == script && i.type == type);
            if (index >= 0)
            {
                _infos.RemoveAt(index);
            }
        }
    }
}
