/*
 * Drives an NGUI panel of battle buttons: two fixed panels (call gather and direct) plus a row of
 * extra item panels that slide out to the left when expanded. Init caches the logic and battle
 * info, subscribes to stage changes and the function table window's interactive event, then builds
 * the extras. Release drops those subscriptions and clears the list. InitSpecialItemPanelList
 * rebuilds the extras on each stage change and calls SetupUi, which binds each panel to a change
 * target and icon. OnClickExpand flips m_bIsExpand and starts AniUpdate, which moves the
 * background width, the toggle button and the extras over m_fAniTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDragonVeinBattleProgressDesigner : NGUIDesignerBase
    {
        [SerializeField(), Tooltip("按钮root移入移出动画")]
        TweenPosition m_objNormalItemTweenPos;

        [SerializeField(), Tooltip("龙王专属按钮root")]
        GameObject m_uiButtonsRoot;

        [SerializeField(), Tooltip("按钮的背景")]
        UISprite uiSpriteItemsBackground;

        [SerializeField(), Tooltip("打开或关闭按键")]
        GameObject m_aButton;

        [SerializeField(), Tooltip("点击会打开的小三角")]
        UISprite m_aOpenSpite;

        [SerializeField(), Tooltip("点击会关闭的小三角")]
        UISprite m_aCloseSpite;

        [SerializeField(), Tooltip("常驻的召集按钮")]
        UiDragonVeinDirectItemPanel m_uiCallItemPanel;

        [SerializeField(), Tooltip("常驻的指挥按钮")]
        UiDragonVeinDirectItemPanel m_uiDirectItemPanel;

        [SerializeField(), Tooltip("DirectItem的父物体")]
        Transform trsListParent;

        /// <summary>
        /// Whether the extra panels are shown. OnClickExpand flips it, and stage change and Release
        /// reset it to false; SetupUi and AniUpdate read it to choose layout and direction.
        /// </summary>
        bool m_bIsExpand = false;

        UiDragonVeinProgressLogic m_iUiLogic;

        /// <summary>
        /// Cached battle info. It is null when the dragon vein logic had none at Init, and
        /// InitSpecialItemPanelList then does nothing.
        /// </summary>
        Game.CDragonVeinInfoBattle m_aBattleInfo;

        /// <summary>
        /// Length of the slide animation, in the same units as the elapsed time AniUpdate receives.
        /// </summary>
        float m_fAniTime = 0.2f;

        /// <summary>
        /// Extra panels instantiated from the button prefab; index i lines up with
        /// small_dragonpost[i] and Aims[i] in SetupUi.
        /// </summary>
        List<UiDragonVeinDirectItemPanel> m_ltSpecialItemPanelList = new List<UiDragonVeinDirectItemPanel>();

        /// <summary>
        /// With true, hooks the window interactive event and the click handlers of the toggle
        /// button, the direct panel collider (which also toggles expansion) and the call panel
        /// collider; with false, only the window event handler is detached.
        /// </summary>
        void RegistAction(bool _bool)
        {
            if (_bool)
            {
                if (null != m_iUiLogic && null != m_iUiLogic.MoudlePlay && null != m_iUiLogic.MoudlePlay.FunctiontableWindow)
                {
                    m_iUiLogic.MoudlePlay.FunctiontableWindow.EventWndInteractive += HideOrShowBtnBy_MainWndMenuBtn;
                }
                ToolsForUI.AddClickEvent(m_aButton.gameObject, OnClickExpand);
                ToolsForUI.AddClickEvent(m_uiDirectItemPanel.m_objCollider, OnClickExpand);
                ToolsForUI.AddClickEvent(m_uiCallItemPanel.m_objCollider, OnClickCallGather);    
            }
            else
            {
                if (null != m_iUiLogic && null != m_iUiLogic.MoudlePlay && null != m_iUiLogic.MoudlePlay.FunctiontableWindow)
                {
                    m_iUiLogic.MoudlePlay.FunctiontableWindow.EventWndInteractive -= HideOrShowBtnBy_MainWndMenuBtn;
                }
            }
        }

        /// <summary>
        /// 此接口将在panel完成初始化后被调用，可以进行访问 m_uiLogic
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiDragonVeinProgressLogic)UiLogic;
            // m_aBattleInfo must be set here before InitSpecialItemPanelList runs, since that
            // method returns at once when it is null.
            if (null != m_iUiLogic.MoudlePlay.LogicDragonVein && null != m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo)
            {
                m_aBattleInfo = m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo;
                m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.EventStageChange += OnBattleStageChange;
            }
     
            RegistAction(true);
            InitSpecialItemPanelList();
        }
        /// <summary>
        /// 断线重连的时候的刷新函数
        /// </summary>
        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
        }

        /// <summary>
        /// 阶段改变
        /// </summary>
        void OnBattleStageChange()
        {
            //收回所有小按钮
            m_bIsExpand = false;
            // Rebuilds the extras for the new stage, because both their count and their targets
            // depend on Stage.
            InitSpecialItemPanelList();
        }

        public override void Release()
        {
            RegistAction(false);
            
            // ClearPanelList takes the list by ref, so the field itself may be replaced by the
            // call.
            ToolsForUI.ClearPanelList(ref m_ltSpecialItemPanelList, m_iUiLogic);
            m_bIsExpand = false;
            if (null != m_iUiLogic.MoudlePlay.LogicDragonVein)
            {
                if (null != m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo)
                {
                    m_iUiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.EventStageChange -= OnBattleStageChange;
                }
                m_aBattleInfo = null;
            }
            base.Release();
        }

        /// <summary>
        /// 当展示完成时，也即OnShow执行完后
        /// </summary>
        public override void ShowFinished()
        {
            
        }

        /// <summary>
        /// 菜单隐藏显示
        /// </summary>
        void HideOrShowBtnBy_MainWndMenuBtn(bool _bool)
        {
            // Collapses an open row first; OnClickExpand toggles, so it is only called when
            // expanded. Then the whole button root slides: true plays the tween forward, false
            // plays it in reverse.
            if (m_bIsExpand)
            {
                OnClickExpand(null);
            }
            if (_bool == false)
            {
                m_objNormalItemTweenPos.PlayReverse();
            }
            else
            {
                m_objNormalItemTweenPos.PlayForward();
            }
        }

        void OnClickExpand(GameObject go)
        {
            // Stops any running AniUpdate so that only one callback drives the layout at a time.
            TimeCallBack.StopAllSelf(this);
            if (m_bIsExpand == true)
            {
                m_bIsExpand = false; 
            }
            else
            {
                // Expanding activates and binds the panels through SetupUi first. Collapsing
                // leaves them visible so they can slide back, and AniUpdate hides them at the end.
                m_bIsExpand = true;
                SetupUi();
            }
            if (null != m_aOpenSpite)
            {
                m_aOpenSpite.gameObject.SetActive(!m_bIsExpand);
            }
            if (null != m_aCloseSpite)
            {
                m_aCloseSpite.gameObject.SetActive(m_bIsExpand);
            }
            // AniUpdate is registered as a repeating callback. It reads its third argument as
            // elapsed time and stops itself once that reaches m_fAniTime.
            TimeCallBack.BeginForTotalConsumeTimeCallBack(this, AniUpdate, TimeCallBack.E_Style.E_Style_Repeat);
        }
        /// <summary>
        /// 召集行军按钮点击事件
        /// </summary>
        void OnClickCallGather(GameObject go)
        {
            m_iUiLogic.MoudlePlay.LogicDragonVein.SendCLeaderCallGatherMsg();
        }

        void SetupUi()
        {
            if (null == m_iUiLogic)
            {
                return;
            }
            if (null != m_uiCallItemPanel)
            {
                 m_uiCallItemPanel.gameObject.SetActive(true);
                 // Both fixed panels are rebound on every call at depth 50, above the extras,
                 // which get 40, 30 and 20.
                 SetupOne(m_uiCallItemPanel, Game.E_DragonVeinChangeTarget.CallGather, 91203480, null);
                 m_uiCallItemPanel.SetDepth(50);
            }

            if (m_uiDirectItemPanel != null)
            {
                m_uiDirectItemPanel.gameObject.SetActive(true);
                SetupOne(m_uiDirectItemPanel, Game.E_DragonVeinChangeTarget.Direct, 91203481, null);
                m_uiDirectItemPanel.SetDepth(50);
               
            }

            if (m_bIsExpand)
            {
                for (int i = 0; i < m_ltSpecialItemPanelList.Count; i++)
                {
                    UiDragonVeinDirectItemPanel panel01 = m_ltSpecialItemPanelList[i];
                    if (null != panel01)
                    {
                        CommonDesigner.SetObjectVisable(panel01, true);
                        // Up to and including the Caiji stage, and unless the vein id equals this
                        // value, each panel's target and icon come from config.
                        // small_dragonpost[i] is an organ key whose OrganData gives the target in
                        // para9 and the icon in para8, with Aims[i] as the sprite. An index past
                        // the array or an unknown key leaves that panel unbound.
                        if ((int)m_aBattleInfo.Stage <= (int)Game.E_DragonVeinBattleStage.Caiji && m_iUiLogic.MoudlePlay.LogicDragonVein.curDragonVeinId != 68000003)
                        {
                            if (i < m_iUiLogic.MoudlePlay.LogicDragonVein.GetDragonVeinConfigData.small_dragonpost.Length)
                            {
                                int organKey = m_iUiLogic.MoudlePlay.LogicDragonVein.GetDragonVeinConfigData.small_dragonpost[i];
                                Data.OrganData organdata = null;
                                if (LiteExtra.AData<Data.OrganData>.Dict.TryGetValue(organKey, out organdata))
                                {
                                   Game.E_DragonVeinChangeTarget target = (Game.E_DragonVeinChangeTarget)organdata.para9;
                                    SetupOne(panel01, target, organdata.para8, m_aBattleInfo.Aims[i]);
                                }
                            }
                        }
                        else
                        {
                            // Other cases use a fixed mapping by position: 0 is Candy, 1 is Speed
                            // and 2 is LuckMenbers. Any further panel stays unbound.
                            switch (i)
                            {
                                case 0:
                                    {
                                        SetupOne(panel01, Game.E_DragonVeinChangeTarget.Candy, 91203479);
                                    }
                                    break;

                                case 1:
                                    {
                                        SetupOne(panel01, Game.E_DragonVeinChangeTarget.Speed, 91203482);
                                    }
                                    break;

                                case 2:
                                    {
                                        SetupOne(panel01, Game.E_DragonVeinChangeTarget.LuckMenbers, 91203483);
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                        // Depth falls by 10 per index, so three panels get 40, 30 and 20.
                        panel01.SetDepth(40 - i * 10);
                    }
                }
                if (null != uiSpriteItemsBackground)
                {
                    uiSpriteItemsBackground.width = 310;
                }
                if (null != m_aButton)
                {
                    // Final toggle position: with three panels x = -70*3+10 = -200, and with two
                    // it is -130. AniUpdate scales this same value by progress.
                    m_aButton.transform.localPosition = new Vector3(-70 * m_ltSpecialItemPanelList.Count + 10, 0f, 0f);
                }
            }
            else
            {
                for (int i = 0; i < m_ltSpecialItemPanelList.Count; i++)
                {
                    UiDragonVeinDirectItemPanel panel01 = m_ltSpecialItemPanelList[i];
                    if (null != panel01)
                    {
                        // Collapsed layout: the extras are hidden, the background has zero width
                        // and the toggle sits at the origin.
                        panel01.gameObject.SetActive(false);
                    }
                }
                if (null != uiSpriteItemsBackground)
                {
                    uiSpriteItemsBackground.width = 0;
                }
                if (null != m_aButton)
                {
                    m_aButton.transform.localPosition = new Vector3(0, 0, 0);
                }
            }
            

            // The arrow sprites mirror the state: the open arrow shows while collapsed and the
            // close arrow while expanded.
            if (null != m_aOpenSpite)
            {
                m_aOpenSpite.gameObject.SetActive(!m_bIsExpand);
            }
            if (null != m_aCloseSpite)
            {
                m_aCloseSpite.gameObject.SetActive(m_bIsExpand);
            }
        }

        void SetupOne(UiDragonVeinDirectItemPanel panel, Game.E_DragonVeinChangeTarget nTargetId, int nIconId, Game.COrganSpriteBase aSprite = null)
        {
            panel.Init(m_iUiLogic, nTargetId);
            panel.SetUp(aSprite,nIconId);
           
        }

        void InitSpecialItemPanelList()
        {
            if (null == m_aBattleInfo) 
            {
                return;
            }
            
            // The buttons root is shown only to the president and only from the KaiKuang stage
            // onward. Otherwise it is hidden and the current extras are left as they are.
            if (m_aBattleInfo.IsSelfPresident == false || m_aBattleInfo.Stage < Game.E_DragonVeinBattleStage.KaiKuang)
            {
                CTools.SetActive(m_uiButtonsRoot, false);
                return;
            }
            else
            {
                CTools.SetActive(m_uiButtonsRoot, true);
            }

            if (null != m_aButton)
            {
                m_aButton.transform.localPosition = new Vector3(0, 0, 0);
            }

            // Old panels are cleared before a fresh list is made, so repeated stage changes do not
            // stack extra panels.
            ToolsForUI.ClearPanelList(ref m_ltSpecialItemPanelList, m_iUiLogic);
            m_ltSpecialItemPanelList = new List<UiDragonVeinDirectItemPanel>();
            // Two panels when the current vein id equals this value and the stage is at or before
            // Caiji; otherwise three.
            int nCount = m_iUiLogic.MoudlePlay.LogicDragonVein.curDragonVeinId == 68000002 && (int)m_aBattleInfo.Stage <= (int)Game.E_DragonVeinBattleStage.Caiji ? 2 : 3;
            for (int i = 0; i < nCount; i++)
            {
                GameObject childPanel = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_CourseWindow/DragonVeinCourseWindow_ButtonModel.prefab", trsListParent);

                if (childPanel == null)
                {
                    // A failed instantiation ends the loop and skips SetupUi, which leaves the
                    // list with the panels made so far.
                    return;
                }
                // Resets the instance's scale and position under the parent; AniUpdate later sets
                // its x.
                childPanel.transform.localScale = Vector3.one;
                childPanel.transform.localPosition = Vector3.zero;
                UiDragonVeinDirectItemPanel panel = childPanel.GetComponent<UiDragonVeinDirectItemPanel>();
                if (null != panel)
                {
                    m_ltSpecialItemPanelList.Add(panel);
                }
            }
            SetupUi();
        }

        /// <summary>
        /// 动画控制
        /// </summary>
        void AniUpdate(TimeCallBack.CCallBackInfo aTime, object iTarget, float fTotalConsumeTime)
        {
            // Progress runs from 0 to 1 over m_fAniTime and is clamped at 1; when collapsing it
            // runs from 1 to 0 instead. For example, elapsed 0.1 gives 0.5.
            float alpha = (fTotalConsumeTime / m_fAniTime);
            alpha = alpha > 1 ? 1 : alpha;

            if (m_bIsExpand == false)
            {
                alpha = 1 - alpha;
            }
            // Progress is rounded to two decimals through a string for the width and the toggle
            // position, while the panel lerp below uses the unrounded value. At 0.5 with three
            // panels, the width is 155 and the toggle x is -100.
            string data = Convert.ToDecimal(alpha).ToString("f2");
            if (null != uiSpriteItemsBackground)
            {
                uiSpriteItemsBackground.width = (int)(310 * float.Parse(data));
            }
            if (null != m_aButton)
            {
                m_aButton.transform.localPosition = new Vector3((-70 * m_ltSpecialItemPanelList.Count + 10) * float.Parse(data), 0, 0);
            }
            for (int i = 0; i < m_ltSpecialItemPanelList.Count; i++)
            {
                UiDragonVeinDirectItemPanel panel = m_ltSpecialItemPanelList[i];
                if (null != panel)
                {
                    // Each panel slides from the direct panel's position to a slot (Count - i) *
                    // 70 to its left, with y and z set to 0. With three panels, index 0 ends 210
                    // to the left and index 2 ends 70 to the left.
                    panel.gameObject.transform.localPosition = Vector3.Lerp(m_uiDirectItemPanel.transform.localPosition, new Vector3(m_uiDirectItemPanel.transform.localPosition.x - (m_ltSpecialItemPanelList.Count - i) * 70, 0, 0), alpha);
                }
            }

            // At the end of a collapse the extras are hidden and the toggle snaps to the origin.
            // The repeating callback is then stopped in either direction.
            if (fTotalConsumeTime >= m_fAniTime)
            {
                if (m_bIsExpand == false)
                {
                    for (int i = 0; i < m_ltSpecialItemPanelList.Count; i++)
                    {
                        UiDragonVeinDirectItemPanel panel01 = m_ltSpecialItemPanelList[i];
                        if (null != panel01)
                        {
                            panel01.gameObject.SetActive(false);
                        }
                    }
                    if (null != m_aButton)
                    {
                        m_aButton.transform.localPosition = new Vector3(0f, 0f, 0f);
                    }
                }
                TimeCallBack.StopAllSelf(this);
            }
        }
    }
}
