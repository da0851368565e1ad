/*
 * Builds the selection window's buttons from the window logic, either in Init or through Setup.
 * Init takes the logic object and calls Setup with its SelectType. Setup configures the same
 * designer-assigned button list in one of several ways: as instance difficulties, as quick-match
 * difficulties, or as adventure function entries. Each button carries a UiCommonSelectSpritePanel
 * that raises EventCommonTeamTarget when clicked. Those clicks come back here and are forwarded to
 * the logic, either through OnSelectTeamTarget or through OpenOwnSelf. Release tears down the
 * button panels and red-point panels before the base release.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiCommonSelectWindowDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 显示的Button List
        /// </summary>
        public List<GameObject> m_ltButtonList;

        /// <summary>
        /// In Init, each non-null entry is initialized against the play module with
        /// RedPointFunctionType.None. In Release, each is released with Release(false).
        /// </summary>
        [Tooltip("所有下边的红点Panel")]
        public List<UiCommonRedPointPanel> m_ltRedPointPanels;

        /// <summary>
        /// 返回按钮
        /// </summary>
        public GameObject m_objColse;


        /// <summary>
        /// 逻辑脚本
        /// </summary>
        private UiCommonSelectWindowLogic m_uiCommonSelectWindowLogic;

      
        /// <summary>
        /// Init creates this list fresh each time, and Release hands it to
        /// ToolsForUI.ClearPanelList together with the window logic.
        /// </summary>
        private List<UiCommonSelectSpritePanel> ltCommonSelectSpritePanel;

        private E_TeamTarget eTarget = E_TeamTarget.E_None;

        private TeamTarget m_aTeamTarget;
       

        /// <summary>
        /// Setup must run after m_uiCommonSelectWindowLogic is assigned, because every branch of
        /// Setup reads that logic.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Without a logic object nothing is wired: no buttons, no close handler and no red
            // points.
            if( UiLogic == null )
            {
                return;
            }
            // The cast assumes the logic attached to this designer is a UiCommonSelectWindowLogic.
            m_uiCommonSelectWindowLogic = (UiCommonSelectWindowLogic)UiLogic;

            ltCommonSelectSpritePanel = new List<UiCommonSelectSpritePanel>();
            Setup(m_uiCommonSelectWindowLogic.SelectType);

            if (m_objColse != null)
            {
                // Assigning onClick replaces any earlier handler, so repeated Init calls do not
                // stack close handlers.
                UIEventListener.Get(m_objColse).onClick = OnClickClose;
            }

            if( m_ltRedPointPanels!= null )
            {
                for( int i = 0; i < m_ltRedPointPanels.Count; ++ i )
                {
                    if( m_ltRedPointPanels[i] != null )
                    {
                        m_ltRedPointPanels[i].Init(m_uiCommonSelectWindowLogic.MoudlePlay, RedPointFunctionType.None);
                    }
                }
            }
        }

        /// <summary>
        /// Closing goes through the logic rather than hiding this object directly.
        /// </summary>
        private void OnClickClose( GameObject go )
        {
            UiLogic.Close();
        }


        /// <summary>
        /// 武林冒险-- 按钮点击
        /// </summary>
        /// <param name="uiCommonSelectSpritPanel"></param>
        private void OnClickAdventureGoCallback(UiCommonSelectSpritePanel uiCommonSelectSpritPanel)
        {
            if (uiCommonSelectSpritPanel != null )
            {
                E_AdvantureType eIdx = (E_AdvantureType)uiCommonSelectSpritPanel.SelectId;

                // Equipment refining is intercepted here: the player gets a notice and the logic
                // is never asked to open it.
                if (eIdx == E_AdvantureType.EquipmentRefining)
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice(90091141);
                    return;
                }
                m_uiCommonSelectWindowLogic.OpenOwnSelf(eIdx);
            }
        }


        /// <summary>
        /// Resolves the panel from the clicked object and opens the adventure type stored in its
        /// SelectId, with no lock or refining check.
        /// </summary>
        private void ButtonClick( GameObject go )
        {
            UiCommonSelectSpritePanel uiButtonTarget = go.GetComponent<UiCommonSelectSpritePanel>();
            if( uiButtonTarget != null )
            {
                E_AdvantureType eIdx = (E_AdvantureType)uiButtonTarget.SelectId;

                m_uiCommonSelectWindowLogic.OpenOwnSelf(eIdx);
            }
        }



        /// <summary>
        /// Selects how the button list is filled. A type that is not listed leaves the buttons
        /// exactly as they were authored.
        /// </summary>
        public void Setup( E_SelectType eSelectType )
        {

            switch (eSelectType)
            {
                case E_SelectType.MatchDifficulty:// 副本
                    {
                        SetupMatchDifficultyBySelectType(m_uiCommonSelectWindowLogic.aInStanceGroupData, m_uiCommonSelectWindowLogic.MoudlePlay.InstanceLogic.OpenInstanceDifficultyList);
                    }
                    break;
                case E_SelectType.TeamTarget:// 组队目标
                    break;
                case E_SelectType.GainDifficultyData://一键匹配
                    {
                        SelectQuickMatchBySelectType(GameConfigData.Get().arrMatchDifficulty);
                    }
                    break;
                case E_SelectType.AdventureList:// 冒险
                    {
                        SetupAdventure();
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Null buttons, and buttons without a sprite panel, are skipped and left untouched.
        /// </summary>
        private void SetupAdventure()
        {
            for (int i = 0; i < m_ltButtonList.Count; ++ i )
            {

                if (m_ltButtonList[i] == null)
                {
                    continue;
                }
              
              
                UiCommonSelectSpritePanel uiButtonTarget = m_ltButtonList[i].GetComponent<UiCommonSelectSpritePanel>();
                if( uiButtonTarget == null )
                {
                    continue;
                }
                
                uiButtonTarget.UiLogic = m_uiCommonSelectWindowLogic;
                uiButtonTarget.Init();
                // This uses += rather than assignment, so the panel's Release is what drops the
                // subscription, because it sets EventCommonTeamTarget to null.
                uiButtonTarget.EventCommonTeamTarget += OnClickAdventureGoCallback;

                bool btemp = false;
                // Any SelectId outside the five mapped adventure types keeps UI_Null, and that
                // value is what gets passed to CheckUiOpenState and GetMainFuncinfo.
                E_UIForType eUIType = E_UIForType.UI_Null;
                switch ((E_AdvantureType)uiButtonTarget.SelectId)
                {
                    case E_AdvantureType.AcupointOpen:
                        {
                            eUIType = E_UIForType.unlockAcupoints;
                            break;
                        }
                    case E_AdvantureType.Worldrank:
                        {
                            eUIType = E_UIForType.Ranking;
                            break;
                        }
                    case E_AdvantureType.EquipmentRefining:
                        {
                            eUIType = E_UIForType.EquipmentRefining;
                            break;
                        }
                    case E_AdvantureType.Publicchat:
                        {
                            eUIType = E_UIForType.Publicchat;
                            break;
                        }
                    case E_AdvantureType.VipLevelOpen:
                        {
                            eUIType = E_UIForType.VipLevelOpen;
                            break;
                        }
                }

                // The unlock flag comes from the play module's open-state check for the mapped UI
                // type, not from the panel itself.
                btemp = m_uiCommonSelectWindowLogic.MoudlePlay.CheckUiOpenState(eUIType);
                CMainFuncinfo MainfuncInfo;
                MainfuncInfo = m_uiCommonSelectWindowLogic.MoudlePlay.LogicUi.GetMainFuncinfo(eUIType);
                if (MainfuncInfo != null)
                {
                    uiButtonTarget.SetUp(MainfuncInfo.MainFuncData, btemp);
                }
                else
                {
                    // A null data object makes SetUp blank both labels while still applying the
                    // lock state.
                    uiButtonTarget.SetUp(null, btemp);
                }
            }
        }

        /// <summary>
        /// 组队目标
        /// </summary>
        /// <param name="arrTeamTarget"></param>
        private void SetupTeamTargetBySelectType( TeamTarget[] arrTeamTarget )
        {
        }

        /// <summary>
        /// Buttons are matched to difficulties by index. For example, with 3 buttons and 2
        /// difficulties, buttons 0 and 1 receive those difficulty ids unlocked and subscribed,
        /// while button 2 gets id 0, locked, with no click handler.
        /// </summary>
        private void SelectQuickMatchBySelectType( MatchDifficulty[] arrMathchDifficulty )
        {
            for (int i = 0; i < m_ltButtonList.Count; ++ i )
            {
                UiCommonSelectSpritePanel uiButtonTarget = m_ltButtonList[i].gameObject.GetComponent<UiCommonSelectSpritePanel>();
                if (uiButtonTarget != null)
                {
                    uiButtonTarget.UiLogic = this.UiLogic;
                    uiButtonTarget.Init();
                    // Only buttons that have a matching difficulty subscribe to the click event,
                    // so locked extras never reach OnSelectCommonSprite.
                    if (arrMathchDifficulty.Length > i)
                    {
                        uiButtonTarget.Setup(arrMathchDifficulty[i].nId, true);
                        uiButtonTarget.EventCommonTeamTarget += OnSelectCommonSprite;
                    }
                    else
                    {
                        uiButtonTarget.Setup(0, false);
                    }
                    // The recommended-power block is always hidden in quick-match mode.
                    uiButtonTarget.SetupNeedFightPoint(false);



                }
            }
        }


        /// <summary>
        /// 设置难度结构
        /// </summary>
        /// <param name="aInStanceGroupData"></param>
        /// <param name="ltOpenInsIds"></param>
        private void SetupMatchDifficultyBySelectType(InstanceGroupData aInStanceGroupData, List<CInstanceOpenInfo> ltOpenInsIds)
        {
            // With no open-instance list, the method returns before any button is initialized.
            if (ltOpenInsIds == null)
            {
                return;
            }
            for (int i = 0; i < m_ltButtonList.Count; ++i)
            {
                
                UiCommonSelectSpritePanel uiButtonTarget = m_ltButtonList[i].gameObject.GetComponent<UiCommonSelectSpritePanel>();
                if (uiButtonTarget != null)
                {
                    // Buttons past the group's instance count are skipped. They are neither
                    // initialized nor subscribed.
                    if (aInStanceGroupData.arrInstanceID.Length <= i)
                    {
                        continue;
                    }
                    uiButtonTarget.UiLogic = this.UiLogic;
                    uiButtonTarget.Init();
                    // A button is unlocked when the open list holds an entry with the same
                    // instance id. For example, with ids [101, 102] and only 101 open, button 0 is
                    // unlocked and button 1 is locked.
                    bool isOpen = ltOpenInsIds.Find(p => p.nInstanceId == aInStanceGroupData.arrInstanceID[i]) != null;
                    uiButtonTarget.Setup(aInStanceGroupData.arrInstanceID[i], isOpen);

                    InstanceData aInstanceData = null;
                    // The recommended power (force_recommend) is shown only for open instances
                    // found in the instance table. An id missing from the table hides the block
                    // entirely.
                    if (AData<InstanceData>.Dict.TryGetValue(aInStanceGroupData.arrInstanceID[i], out aInstanceData))
                    {
                        if( aInstanceData != null )
                        {
                            uiButtonTarget.SetupNeedFightPoint(isOpen, aInstanceData.force_recommend);
                        }
                    }
                    else
                    {
                        uiButtonTarget.SetupNeedFightPoint(false);
                    }

                    // Locked buttons subscribe too. OnSelectCommonSprite is where locked clicks
                    // are turned into a notice.
                    uiButtonTarget.EventCommonTeamTarget += OnSelectCommonSprite;

                }
            }
        }


        /// <summary>
        /// 点击一项响应 
        /// </summary>
        /// <param name="uiCommonSelectSpritPanel"></param>
        private void OnSelectCommonSprite(UiCommonSelectSpritePanel uiCommonSelectSpritPanel)
        {
            // A locked item shows the "not unlocked" notice instead of being forwarded. Unlocked
            // items pass their SelectId to the logic.
            if (uiCommonSelectSpritPanel.isLock && m_uiCommonSelectWindowLogic != null && m_uiCommonSelectWindowLogic.MoudlePlay != null)
            {
                m_uiCommonSelectWindowLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094595));// 未解锁
                return;
            }
            m_uiCommonSelectWindowLogic.OnSelectTeamTarget(uiCommonSelectSpritPanel.SelectId);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Release()
        {
            // Child panels are cleared first, and base.Release runs last, after every button and
            // red-point panel has been released.
            if( m_uiCommonSelectWindowLogic!= null )
            {
                ToolsForUI.ClearPanelList(ref ltCommonSelectSpritePanel, m_uiCommonSelectWindowLogic);
            }

            for (int i = 0; i < m_ltButtonList.Count; ++ i )
            {

                if (m_ltButtonList[i] == null)
                {
                    continue;
                }

                // The click handler is cleared only on buttons whose own active flag is set.
                if( m_ltButtonList[i].activeSelf)
                {
                    UIEventListener.Get(m_ltButtonList[i]).onClick = null;
                }
                UiCommonSelectSpritePanel uiButtonTarget = m_ltButtonList[i].GetComponent<UiCommonSelectSpritePanel>();
                if (uiButtonTarget != null)
                {
                    uiButtonTarget.Release();
                }
            }

            if( m_ltRedPointPanels!= null )
            {
                for( int i = 0; i < m_ltRedPointPanels.Count; ++ i )
                {
                    if( m_ltRedPointPanels[i] != null )
                    {
                        m_ltRedPointPanels[i].Release(false);
                    }
                }
            }

            base.Release();
        }
    }
}
