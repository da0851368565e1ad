/*
 * Shows a left-side progress panel for a dragon-vein battle, with the player's own kill, death,
 * assist and points counts plus health panels for the pillar targets. Init subscribes to six
 * dragon-vein logic events and Release removes the same six. Show caches the battle info, fills
 * the personal stats and calls SetUi. SetUi either builds one panel per small pillar (stages up to
 * firstbattle) or a single boss-pillar panel, and it plays a two-second merge effect once when the
 * drawn stage moves from firstbattle to secondbattle. Hide clears the cache, timers, effect and
 * child panels so the next Show starts fresh.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
    public class UiDragonVeinBattleProgressPanel : UiMainWndLeftSubPanel
    {
        [SerializeField, Tooltip("PanelRoot")]
        GameObject m_aPanelRoot;

		[SerializeField, Tooltip("排行榜")]
        GameObject m_aButtonDragonRank;
		
		[SerializeField, Tooltip("Table物体")]
		private GameObject m_objFirstBattleRoot;

        [SerializeField, Tooltip("击杀数")]
        UILabel m_aKillNum;

        [SerializeField, Tooltip("死亡数")]
        UILabel m_aDeathNum;

        [SerializeField, Tooltip("助攻数")]
        UILabel m_aAssisKillNum;

        [SerializeField, Tooltip("杀戮值")]
        UILabel m_uiPoints;

        [SerializeField, Tooltip("小战场战场说明")]
        UILabel m_uiBattleDes;

        [SerializeField, Tooltip("龙柱融合特效挂点")]
        UiEffectLoadPanel m_pillarMixEffect;

        /// <summary>
        /// Small-pillar panels built by RefreshPillarItems; the list is replaced on every rebuild
        /// and emptied by ReleasePanelItem.
        /// </summary>
        List<UiDragonVeinAimBloodPanel> m_arrAims;
        /// <summary>
        /// Boss-pillar panel, created on demand by RefreshBossPillar and kept until
        /// ReleasePanelItem removes it and nulls the field.
        /// </summary>
        UiDragonVeinAimBloodPanel m_aBossBlood;
        /// <summary>
        /// Battle info cached by Show and cleared by Hide; SetUi hides the panel and SetSelfRank
        /// returns while it is null.
        /// </summary>
        CDragonVeinInfoBattle m_aBattleInfo;

        /// <summary>
        /// Stage last drawn by SetUi; used to detect the firstbattle-to-secondbattle transition and
        /// by OnStageChange to skip redraws when nothing moved.
        /// </summary>
        E_DragonVeinBattleStage m_eShowingStage;

        /// <summary>
        /// True while the merge effect's two-second timer is pending; SetUi returns early then, so
        /// the boss panel is only drawn after the effect ends.
        /// </summary>
        bool m_bIsPlayEffect;

        /// <summary>
        /// True for one specific dragon-vein id; that battle shows the description label and only
        /// the boss pillar, whatever the stage.
        /// </summary>
        bool IsSmallBattle
        {
            get
            {
                return CGameMaster.Instance.MoudlePlay.LogicDragonVein.curDragonVeinId == 68000003;
            }
        }

		public override void Init()
		{
			base.Init();

            m_logic.MoudlePlay.LogicDragonVein.EventDragonVeinChangeTarget += OnTargetChange;
            m_logic.MoudlePlay.LogicDragonVein.EventDragonVeinPreBattleStageChange += OnStageChange;
            m_logic.MoudlePlay.LogicDragonVein.EventDragonVeinPointsRank += OnPointsChange;
            m_logic.MoudlePlay.LogicDragonVein.EventDragonVeinAimsUpdate += OnAimsUpdate;
            m_logic.MoudlePlay.LogicDragonVein.EventDragonVeinSmallBattleCaptureChange += RefreshSmallBattleCaptureChange;
            m_logic.MoudlePlay.LogicDragonVein.EventDangerNoticeRefresh += RefreshDangerNotice;

            ToolsForUI.AddClickEvent(m_aButtonDragonRank, OnClickRank);
		}

		public override void Release()
		{
            Hide();

            m_logic.MoudlePlay.LogicDragonVein.EventDragonVeinChangeTarget -= OnTargetChange;
            m_logic.MoudlePlay.LogicDragonVein.EventDragonVeinPreBattleStageChange -= OnStageChange;
            m_logic.MoudlePlay.LogicDragonVein.EventDragonVeinPointsRank -= OnPointsChange;
            m_logic.MoudlePlay.LogicDragonVein.EventDragonVeinAimsUpdate -= OnAimsUpdate;
            m_logic.MoudlePlay.LogicDragonVein.EventDragonVeinSmallBattleCaptureChange -= RefreshSmallBattleCaptureChange;
            m_logic.MoudlePlay.LogicDragonVein.EventDangerNoticeRefresh -= RefreshDangerNotice;

			base.Release();
		}

        public override void Show()
        {
            base.Show();

            var panel = this.gameObject.GetComponent<UIPanel>();
            
            if(panel != null)
            {
                // Sets the depth two above the owning window's depth so this panel renders over
                // it.
                panel.depth = m_logic.WindowDepth + 2;
            }

            m_aBattleInfo = m_logic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo;
            if (m_aBattleInfo != null)
            {
                // SetUi checks for null battle info itself, so it runs either way and then hides
                // the root.
                SetSelfRank();
            }
            SetUi();
        }

        public override void Hide()
        {
            m_aBattleInfo = null;

            m_bIsPlayEffect = false;
            // Cancels a pending merge-effect callback, which would otherwise call
            // RefreshBossPillar after the child panels were released.
            TimeCallBack.StopAllSelf(this);
            if(m_pillarMixEffect != null)
            {
                m_pillarMixEffect.Release();
            }
            ReleasePanelItem();

            // Resetting to Ready means a later Show that lands directly in secondbattle takes the
            // no-effect branch instead of replaying the merge effect.
            m_eShowingStage = E_DragonVeinBattleStage.Ready;
            base.Hide();
        }

        void SetUi()
        {
            // Stages ordered before final hide the whole panel. SetUi also returns here before
            // updating m_eShowingStage.
            if (m_aBattleInfo == null || m_logic.MoudlePlay.LogicDragonVein.curDragonVeinId == 0 || m_aBattleInfo.Stage < E_DragonVeinBattleStage.final)
            {
                CTools.SetActive(m_aPanelRoot, false);
                return;
            }
            else
            {
                // Removes every child panel, including the boss panel, before rebuilding, so
                // repeated refreshes never stack duplicates.
                ReleasePanelItem();
                CTools.SetActive(m_aPanelRoot, true);
            }
                
            var _worldType = (E_DragonVeinWorldType)m_logic.MoudlePlay.LogicDragonVein.curDragonVeinId;
            
            CommonDesigner.SetObjectVisable(m_uiBattleDes, IsSmallBattle);

            if(IsSmallBattle)
            {
                m_uiBattleDes.text = CTools.GetTextByStrID(90162566);
                RefreshBossPillar();
            }
            else
            {
                // Stages from final up to firstbattle list every small pillar. Later stages show
                // the boss pillar.
                if(m_aBattleInfo.Stage <= E_DragonVeinBattleStage.firstbattle)
                {
                    RefreshPillarItems();
                }
                else
                {
                    if(m_bIsPlayEffect)
                    {
                        // Returning also skips recording the stage, so m_eShowingStage stays at
                        // the value set when the effect started.
                        return;
                    }

                    // Example: last drawn firstbattle, now secondbattle. The effect plays and, two
                    // seconds later, the callback draws the boss pillar. Any other later-stage
                    // call draws the boss pillar at once.
                    if(m_eShowingStage == E_DragonVeinBattleStage.firstbattle && m_aBattleInfo.Stage == E_DragonVeinBattleStage.secondbattle)
                    {
                        if(m_pillarMixEffect != null)
                        {
                            m_bIsPlayEffect = true;
                            // One effect id is used for eAKSR_World1 and the other for every other
                            // world.
                            int _effectId = (_worldType == E_DragonVeinWorldType.eAKSR_World1) ? 91101209 : 91101208;
                            // The effect is reloaded only when the wanted id differs from the
                            // loaded one.
                            if (m_pillarMixEffect.EffectId != _effectId)
                            {
                                m_pillarMixEffect.SetEffectIdAndParent(_effectId, null, true);
                            }
                            m_pillarMixEffect.SetActive(true);
                            // Stops any earlier timer so only one end-of-effect callback is
                            // pending.
                            TimeCallBack.StopAllSelf(this);
                            TimeCallBack.BeginForNormalCallBack(this, 2.0f, delegate (object p)
                            { 
                                m_bIsPlayEffect = false;
                                m_pillarMixEffect.SetActive(false);
                                RefreshBossPillar(); 
                            }, TimeCallBack.E_Style.E_Style_Once);
                        }
                    }
                    else
                    {
                        TimeCallBack.StopAllSelf(this);
                        if (m_pillarMixEffect != null)
                        {
                            m_pillarMixEffect.SetActive(false);
                        }
                        RefreshBossPillar();
                    }
                }
            }

            // Recording secondbattle here makes the next SetUi, after the effect flag clears, take
            // the direct boss-pillar branch.
            m_eShowingStage = m_aBattleInfo.Stage;
        }

        public void RefreshPillarItems()
        {
            if (m_logic.MoudlePlay.LogicDragonVein.GetDragonVeinConfigData == null)
            {
                return;
            }
            // SetUi's ReleasePanelItem has already removed the panels the old list held.
            m_arrAims = new List<UiDragonVeinAimBloodPanel>();
            int _num = m_logic.MoudlePlay.LogicDragonVein.GetDragonVeinConfigData.small_dragonpost.Length;
            // With fewer aims than configured small pillars, no panels are built and the list
            // stays empty.
            if (m_aBattleInfo == null || m_aBattleInfo.Aims == null || m_aBattleInfo.Aims.Count < _num)
            {
                return;
            }
            for (int _index = 0; _index < _num; _index++)
            {
                int _small_dragonpostID = m_logic.MoudlePlay.LogicDragonVein.GetDragonVeinConfigData.small_dragonpost[_index];
                OrganData _organData = null;
                // Pillar ids missing from the OrganData table are skipped without a panel.
                if (AData<OrganData>.Dict.TryGetValue(_small_dragonpostID, out _organData))
                {
                    GameObject _panelObj = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DragonVeinPillarModel.prefab", m_objFirstBattleRoot.transform);
                    if (_panelObj != null)
                    {
                        UiDragonVeinAimBloodPanel _uiPanel = _panelObj.GetComponent<UiDragonVeinAimBloodPanel>();
                        if (_uiPanel == null)
                        {
                            // A loaded object lacking the expected component is removed again and
                            // gets no entry.
                            UiLogic.RemovePanel(_panelObj);
                            continue;
                        }
						
						E_DragonVeinChangeTarget _type = (E_DragonVeinChangeTarget)_organData.para9;
						// The matching live sprite is found by template id. It is null when none
						// matches, and Setup receives that null unchanged.
						COrganSpriteBase _data = m_aBattleInfo.Aims.Find(p => p != null && p.TemplateData != null && p.TemplateData.iId == _small_dragonpostID);
						
						_uiPanel.Setup(_type, _organData, _data);
                        m_arrAims.Add(_uiPanel);
                    }
                }
            }

            if (m_objFirstBattleRoot != null)
            {
                var _table = m_objFirstBattleRoot.GetComponent<UITable>();
                if (_table != null)
                {
                    // Re-lays out the table after children were added so their rows are
                    // positioned.
                    _table.Reposition();
                }
            }
        }

		void RefreshBossPillar()
		{
			if (m_aBossBlood == null)
            {
				// Uses the same prefab and parent as the small pillars.
				GameObject _panelObj = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DragonVeinPillarModel.prefab", m_objFirstBattleRoot.transform);
				if (_panelObj != null)
				{
					UiDragonVeinAimBloodPanel _uiPanel = _panelObj.GetComponent<UiDragonVeinAimBloodPanel>();
					if (_uiPanel == null)
					{
						UiLogic.RemovePanel(_panelObj);
					}
					else
					{
						m_aBossBlood = _panelObj.GetComponent<UiDragonVeinAimBloodPanel>();
					}
				}
			}
			if (m_aBossBlood != null)
			{
				// The boss pillar's id comes from the config's big_dragonpost, and its target type
				// is always BigPillar.
				int _big_dragonpost = m_logic.MoudlePlay.LogicDragonVein.GetDragonVeinConfigData.big_dragonpost;
				OrganData _organData = null;
				if (AData<OrganData>.Dict.TryGetValue(_big_dragonpost, out _organData))
				{
					COrganSpriteBase _data = m_aBattleInfo.Aims.Find(p => p != null && p.TemplateData != null && p.TemplateData.iId == _big_dragonpost);
					
					m_aBossBlood.Setup(E_DragonVeinChangeTarget.BigPillar, _organData, _data);
				}

				if (m_objFirstBattleRoot != null)
				{
					var _table = m_objFirstBattleRoot.GetComponent<UITable>();
					if (_table != null)
					{
						_table.Reposition();
					}
				}
			}
		}

		void OnStageChange(E_DragonVeinBattleStage stage, int cd)
		{
			// Compares the cached info's stage, not the event argument, with the last drawn stage.
			// The over stage never triggers a redraw.
			if(m_aBattleInfo != null && m_eShowingStage != m_aBattleInfo.Stage && stage != E_DragonVeinBattleStage.over)
			{
				SetUi();
			}
        }
        
		void OnTargetChange(  CDragonVeinSelectTargetInfo info ,E_DragonVeinChangeTarget cdType )
		{
            // Forwards the change to every panel so each can update its own target state.
            if (m_arrAims != null)
            {
                foreach (var _panel in m_arrAims)
                {
                    if (_panel != null)
                    {
                        _panel.RefreshTarget();
                    }
                }
            }

			if( m_aBossBlood != null )
			{
				m_aBossBlood.RefreshTarget();
			}
        }

        void OnPointsChange(CDragonVeinPointsRankInfo info)
        {
            SetSelfRank();
        }

		void OnAimsUpdate()
        {
            //刷新Panel
			SetUi();
        }

        void RefreshSmallBattleCaptureChange()
        {
            // These small-battle updates only touch the boss panel, the only pillar panel that
            // battle creates.
            if(!IsSmallBattle)
            {
                return;
            }
            if(m_aBossBlood != null)
            {
                m_aBossBlood.RefreshSmallBattleCaptureChange();
            }
        }

        void RefreshDangerNotice(bool bIsShowDanger)
        {
            if(!IsSmallBattle)
            {
                return;
            }
            if(m_aBossBlood != null)
            {
                m_aBossBlood.SetPillarNotice();
            }
        }

        void SetSelfRank()
        {
            if (m_aBattleInfo == null) 
            {
                return;
            }
            // Fills each label that is assigned from the cached personal rank entry. Unassigned
            // labels are skipped.
            CDragonVeinPointsRankInfo self = m_aBattleInfo.DragonVeinPointsRankInfo;

            if(m_aKillNum != null)
            {
                m_aKillNum.text = self.KillNum.ToString();
            }

            if(m_aDeathNum != null)
            {
                m_aDeathNum.text = self.DeadNum.ToString();
            }

            if(m_aAssisKillNum != null)
            {
                m_aAssisKillNum.text = self.HelpKillNum.ToString();
            }

            if(m_uiPoints != null)
            {
                m_uiPoints.text = self.Points.ToString();
            }
        }

        void OnClickRank(GameObject go)
        {
            if (m_logic != null)
            {
                // Opening the rank view is left to the progress logic.
                m_logic.MoudlePlay.LogicDragonVein.DragonVeinProgressLogic.OpenRank();
            }
        }

		void ReleasePanelItem()
		{
            // The list is passed by ref so the helper can clear it.
            ToolsForUI.ClearPanelList<UiDragonVeinAimBloodPanel>(ref m_arrAims, m_logic);
			if (m_aBossBlood != null)
			{
				m_aBossBlood.Release();
				// After the field is nulled, the next RefreshBossPillar creates a new boss panel.
				m_logic.RemovePanel(m_aBossBlood.gameObject);
				m_aBossBlood = null;
			}
		}
    }
}
