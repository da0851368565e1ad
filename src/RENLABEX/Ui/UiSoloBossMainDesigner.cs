/*
 * Drives the solo boss main screen from a UiSoloBossMainLogic, reading the current boss list, the
 * selected boss id and four events from its shared solo boss logic. Init wires the effects, the
 * list callback, five button clicks and the event handlers. ShowFinished fills the list, the
 * remaining count and the selected boss's details. ShowSoloBossInfo is the central redraw: it
 * looks up the selected boss's info, monster and config records, then sets labels, reward icons,
 * buttons by status and a 3D model. The event handlers call the same show methods again, and
 * Release removes the four event subscriptions Init added before freeing the model, reward panels
 * and list.
 */
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX.Engine;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    /// <summary>
    /// Serialized fields are assigned in the inspector, and the labels, effects, list, table and
    /// model root are null-checked before use, so a prefab may leave those unset.
    /// </summary>
    public class UiSoloBossMainDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("返回按钮")]
        private GameObject m_uiReturnBtn;
        [SerializeField, Header("帮助按钮")]
        private GameObject m_uiHelpBtn;
        [SerializeField, Header("挑战按钮")]
        private GameObject m_uiChallengeBtn;
        [SerializeField, Header("解封按钮")]
        private GameObject m_uiUnsealBtn;
        [SerializeField, Header("添加次数按钮")]
        private GameObject m_uiAddBtn;
        [SerializeField, Header("解封等级")]
        private UILabel m_uiUnsealLvLabel;
        [SerializeField, Header("推荐战力")]
        private UILabel m_uiRecommendPowerLabel;
        [SerializeField, Header("描述")]
        private UILabel m_uiDesLabel;
        [SerializeField, Header("剩余次数")]
        private UILabel m_uiRemainCountLabel;
        [SerializeField, Header("Boss名字")]
        private UILabel m_uiBossNameLabel;
        [SerializeField, Header("封印中")]
        private UILabel m_uiBossSealLabel;
        [SerializeField, Header("模型挂点")]
        private GameObject m_uiTransRoot;
        [SerializeField, Header("怪物List")]
        private RENLABEXListControl m_uiRENLABEXList;
        [SerializeField, Header("奖励Table")]
        private UITable m_uiRewardTable;
        [SerializeField, Header("封印特效")]
        private UiEffectLoadPanel m_uiEffseal;
        [SerializeField, Header("解除封印特效")]
        private UiEffectLoadPanel m_uiEffUnseal;
        /// <summary>
        /// Set in Init by an as cast, so it is null when base.UiLogic is another type; every
        /// handler below dereferences it, so Init requires a UiSoloBossMainLogic.
        /// </summary>
        private UiSoloBossMainLogic m_iLogic;
        /// <summary>
        /// Result codes tested in OnBuyRoleBossKeyResult; any code other than 0 and 1, including
        /// ret_resetCount, shows no notice and only refreshes the remaining count.
        /// </summary>
        const int ret_buySuccess = 0;
        const int ret_buyFailed = 1;
        const int ret_resetCount = 3;
        /// <summary>
        /// Boss whose details are drawn; seeded from the logic in Init, replaced through
        /// ShowCurBossInfo, and reset to 0 in Release.
        /// </summary>
        int curSeletBossId;
        /// <summary>
        /// Holds the logic's list object taken once in Init, so the cell count and OnSetUpObj
        /// indices only follow changes made to that same list, not to a list the logic assigns
        /// later.
        /// </summary>
        List<CSoloBossInfo> ltSoloBossInfos;
        /// <summary>
        /// Reward icon panels parented under m_uiRewardTable, filled per boss in ShowSoloBossInfo
        /// and released through ToolsForUI.ClearPanelList.
        /// </summary>
        List<UiCommonSmallItemPanel> ltSmallItemPanels;
        
        // 模型显示相关
        CSpriteModel m_aSpriteModel;

        /// <summary>
        /// Order matters: the effects are initialised and hidden, the selection and list are read
        /// before any show call, and events are hooked last so no handler runs against unset
        /// fields.
        /// </summary>
        public override void Init()
        {
            m_iLogic = base.UiLogic as UiSoloBossMainLogic;
            if(m_uiEffseal != null)
            {
                m_uiEffseal.UiLogic = m_iLogic;
                m_uiEffseal.Init();
                m_uiEffseal.SetActive(false);
            }
            if(m_uiEffUnseal != null)
            {
                m_uiEffUnseal.UiLogic = m_iLogic;
                m_uiEffUnseal.Init();
                m_uiEffUnseal.SetActive(false);
            }
            // The designer copies the selected id here; afterwards it only changes when
            // EventChangeSelect arrives.
            curSeletBossId = m_iLogic.MoudlePlay.LogicSoloBoss.CurSelectBossId;
            ltSoloBossInfos = m_iLogic.MoudlePlay.LogicSoloBoss.LtCurSoloBossInfo;
            ltSmallItemPanels = new List<UiCommonSmallItemPanel>();

            //Init boss list
            if (m_uiRENLABEXList != null)
            {
                // The list calls back into OnSetUpObj to get the cell GameObject for each index it
                // needs.
                m_uiRENLABEXList.EventSetupObj = this.OnSetUpObj;
            }

            ToolsForUI.AddClickEvent(m_uiReturnBtn, OnClickReturnBtn);
            ToolsForUI.AddClickEvent(m_uiHelpBtn, OnClickHelpBtn);
            ToolsForUI.AddClickEvent(m_uiChallengeBtn, OnClickChallengeBtn);
            ToolsForUI.AddClickEvent(m_uiUnsealBtn, OnClickUnsealBtn);
            ToolsForUI.AddClickEvent(m_uiAddBtn, OnClickAddBtn);

            // These four subscriptions are matched one to one by the removals at the top of
            // Release; a missing removal would keep this designer receiving events after it
            // closes.
            m_iLogic.MoudlePlay.LogicSoloBoss.EventBuyRoleBossKeyResult += OnBuyRoleBossKeyResult;
            m_iLogic.MoudlePlay.LogicSoloBoss.EventUpdateData += OnUpdataData;
            m_iLogic.MoudlePlay.LogicSoloBoss.EventChangeSelect += OnChangeSelect;
            m_iLogic.MoudlePlay.LogicSoloBoss.EventUnSealSuccess += OnUnSealSuccess;
            base.Init();
        }

        public override void ShowFinished()
        {
            // Filling waits until the screen has finished showing rather than happening during
            // Init.
            ShowUI();
            base.ShowFinished();
        }


        public override void Release()
        {
            // Events are detached first so no callback can run while the fields below are being
            // cleared.
            m_iLogic.MoudlePlay.LogicSoloBoss.EventBuyRoleBossKeyResult -= OnBuyRoleBossKeyResult;
            m_iLogic.MoudlePlay.LogicSoloBoss.EventUpdateData -= OnUpdataData;
            m_iLogic.MoudlePlay.LogicSoloBoss.EventChangeSelect -= OnChangeSelect;
            m_iLogic.MoudlePlay.LogicSoloBoss.EventUnSealSuccess -= OnUnSealSuccess;
            ReleaseSpriteModel();
            curSeletBossId = 0;
            ltSoloBossInfos = null;
            // Each reward panel is released through the callback before the list is cleared.
            ToolsForUI.ClearPanelList(ref ltSmallItemPanels, m_iLogic, (UiCommonSmallItemPanel panel, int index) => { panel.Release(); });

            if (m_uiRENLABEXList != null)
            {
                // The callback is cleared before releasing so the list cannot ask a designer being
                // torn down for new cells.
                m_uiRENLABEXList.EventSetupObj = null;
                m_uiRENLABEXList.Release(UiLogic);
            }
            base.Release();
        }

        void ShowUI()
        {
            // A missing or empty boss list leaves the list cells as they are, but the count and
            // details below still refresh.
            if(m_uiRENLABEXList != null && ltSoloBossInfos != null && ltSoloBossInfos.Count > 0)
            {
                int nCount = ltSoloBossInfos.Count;
                m_uiRENLABEXList.RefreshCellCount(nCount, true, true);
                m_uiRENLABEXList.Refresh(false);
            }
            ShowRemainCount();
            ShowSoloBossInfo();
            ShowCurBossInfo(curSeletBossId);
        }

        /// <summary>
        /// Returns null when nIndex is past the end of ltSoloBossInfos, when no cell can be made,
        /// or when the prefab lacks UiSoloBossMonsterItemPanel; otherwise the returned cell is
        /// already bound to ltSoloBossInfos[nIndex].
        /// </summary>
        GameObject OnSetUpObj(int nIndex)
        {
            if (ltSoloBossInfos != null && ltSoloBossInfos.Count > nIndex)
            {
                GameObject goPanel = null;
                // A queued cell from the list is reused before a new prefab instance is created
                // under the list transform.
                if (m_uiRENLABEXList.CellQueue.Count > 0)
                {
                    goPanel = m_uiRENLABEXList.CellQueue.Dequeue();
                }
                else
                {
                    goPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_TimeSecretWindow/TimeSecretWindow_BossModel.prefab", m_uiRENLABEXList.transform);
                }
                if (goPanel == null) return null;

                UiSoloBossMonsterItemPanel itemPanel = goPanel.GetComponent<UiSoloBossMonsterItemPanel>();
                if (itemPanel == null)
                {
                    // A cell without the panel component is removed so it is not left under the
                    // list without data.
                    UiLogic.RemovePanel(goPanel);
                    return null;
                }
                itemPanel.UiLogic = UiLogic;
                itemPanel.Init();
                // SetData also applies the selection highlight, so a fresh cell matches the
                // current selection.
                itemPanel.SetData(ltSoloBossInfos[nIndex]);
                return goPanel;
            }
            return null;
        }

        /// <summary>
        /// 显示挑战次数
        /// </summary>
        void ShowRemainCount()
        {
            if (m_uiRemainCountLabel != null)
            {
                int nRemainCount = m_iLogic.MoudlePlay.LogicSoloBoss.RemainCount;
                // Example: RemainCount 2 with personalBossNum 5 gives "2/5", passed as the
                // argument of text 90201168.
                string strCount = nRemainCount.ToString() + "/" + GameConfigData.Get().personalBossNum;
                m_uiRemainCountLabel.text = CTools.GetTextByStrID(90201168, strCount);
            }
        }

        void ShowSoloBossInfo()
        {
            // Nothing changes when the selected id has no info, for instance 0 after Release; a
            // missing monster or config record skips only the parts that need it.
            CSoloBossInfo info = m_iLogic.MoudlePlay.LogicSoloBoss.GetCSoloBossInfoByBossId(curSeletBossId);
            if (info != null)
            {
                MonsterData monsterData = m_iLogic.MoudlePlay.LogicSoloBoss.GetMonsterDataByMonsterId(info.bossId);
                if (monsterData != null && m_uiBossNameLabel != null)
                {
                    m_uiBossNameLabel.text = CTools.GetTextByStrID(monsterData.name_id);
                }

                SoloBossData data = m_iLogic.MoudlePlay.LogicSoloBoss.GetDataById(info.bossId);
                if (data != null)
                {
                    //解封等级
                    if (m_uiUnsealLvLabel != null)
                    {
                        int nCondition = data.unlockLevel;
                        // Values above 1000000 use text 90201170 with the offset removed, so
                        // 1000050 shows 50; 60 stays 60 with text 90201169.
                        if (nCondition > 1000000)
                        {
                            m_uiUnsealLvLabel.text = CTools.GetTextByStrID(90201170, nCondition - 1000000);
                        }else
                        {
                            m_uiUnsealLvLabel.text = CTools.GetTextByStrID(90201169, nCondition);
                        }                      
                    }

                    //推荐战力
                    if (m_uiRecommendPowerLabel != null)
                    {
                        m_uiRecommendPowerLabel.text = CTools.GetTextByStrID(90201171, data.needPower);
                    }

                    //描述
                    if (m_uiDesLabel != null)
                    {
                        m_uiDesLabel.text = CTools.GetTextByStrID(data.bossDes);
                    }
                    
                    //奖励
                    if (m_uiRewardTable != null)
                    {
                        // One small item panel per entry, the panel at index set from
                        // arrReward[index]; the lambda captures this boss's array.
                        int[] arrReward = data.arrDropShow;
                        if (arrReward != null && arrReward.Length>0)
                        {
                            ToolsForUI.AddPanelList(ref  ltSmallItemPanels, m_iLogic, arrReward.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiRewardTable.transform, (item, index) =>
                             {
                                 if (item != null)
                                 {
                                     item.UiLogic = m_iLogic;
                                     item.Init();
                                     item.SetupData(arrReward[index]);
                                 }
                             });
                        }
                        else
                        {
                            // With no drops, the previous boss's panels are released and a new
                            // empty list is made, so the next boss with drops can add panels
                            // again.
                            ToolsForUI.ClearPanelList(ref ltSmallItemPanels, m_iLogic, (UiCommonSmallItemPanel panel, int index) => { panel.Release(); });
                            ltSmallItemPanels = new List<UiCommonSmallItemPanel>();
                        }
                        // Runs whether panels were added or cleared so the table lays out its
                        // current children.
                        m_uiRewardTable.Reposition();
                    }


                    // Waitting shows only the challenge button; Die shows neither button; Seal
                    // hides both, shows the seal label with text 90201162 and the seal effect;
                    // Unseal shows the unseal button and the seal effect; any other status leaves
                    // the previous visibility.
                    switch(info.eSoloBossMonsterStatus)
                    {
                        case ESoloBossMonsterStatus.Waitting:
                            CTools.SetActive(m_uiChallengeBtn, true);
                            CTools.SetActive(m_uiUnsealBtn, false);
                            CommonDesigner.SetObjectVisable(m_uiBossSealLabel, false);
                            if (m_uiEffseal != null)
                            {
                                m_uiEffseal.SetActive(false);
                            }
                            break;
                        case ESoloBossMonsterStatus.Die:
                            CTools.SetActive(m_uiChallengeBtn, false);
                            CTools.SetActive(m_uiUnsealBtn, false);
                            CommonDesigner.SetObjectVisable(m_uiBossSealLabel, false);
                            if (m_uiEffseal != null)
                            {
                                m_uiEffseal.SetActive(false);
                            }
                            break;
                        case ESoloBossMonsterStatus.Seal:
                            CTools.SetActive(m_uiChallengeBtn, false);
                            CTools.SetActive(m_uiUnsealBtn, false);
                            CommonDesigner.SetObjectVisable(m_uiBossSealLabel, true);
                            if (m_uiBossSealLabel != null)
                            {
                                m_uiBossSealLabel.text = CTools.GetTextByStrID(90201162);
                            }
                            if (m_uiEffseal != null)
                            {
                                m_uiEffseal.SetActive(true);
                            }
                            break;
                        case ESoloBossMonsterStatus.Unseal:
                            CTools.SetActive(m_uiChallengeBtn, false);
                            CTools.SetActive(m_uiUnsealBtn, true);
                            CommonDesigner.SetObjectVisable(m_uiBossSealLabel, false);
                            if (m_uiEffseal != null)
                            {
                                m_uiEffseal.SetActive(true);
                            }
                            break;
                        default:
                            break;
                    }

                    //模型展示
                    if (m_uiTransRoot != null)
                    {
                        // The previous boss's model is destroyed first so changing selection never
                        // stacks models under the root.
                        ReleaseSpriteModel();
                        SourceData modelData = null;
                        // An id missing from the SourceData table leaves the root empty, since the
                        // old model was already released.
                        if (AData<SourceData>.Dict.TryGetValue(data.model, out modelData))
                        {
                            // Uniform scale from data.size, so 1.5 gives (1.5, 1.5, 1.5), plus a
                            // 180 degree turn around Y.
                            m_uiTransRoot.transform.localScale = new Vector3(data.size, data.size, data.size);
                            m_uiTransRoot.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                            m_aSpriteModel = new CSpriteModel(null);
                            m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Temp;
                            m_aSpriteModel.EventOnModelFinish += this.OnModelFinish;
                            // Only after Create is the model attached under m_uiTransRoot through
                            // the UI manager.
                            m_aSpriteModel.Create("Boss", modelData.SourcePath, true, 0);
                            BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_uiTransRoot.transform,true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 模型加载完成后的处理
        /// </summary>
        void OnModelFinish()
        {

        }

        /// <summary>
        /// 释放模型
        /// </summary>
        private void ReleaseSpriteModel()
        {
            // The null check makes repeated calls do nothing, and clearing the field lets later
            // calls and Release see that no model remains.
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
        }

        /// <summary>
        /// Stores the new id and redraws; the redraw also happens when the id is unchanged.
        /// </summary>
        void ShowCurBossInfo(int _curSelectBossId)
        {
            if(curSeletBossId != _curSelectBossId)
            {
                curSeletBossId = _curSelectBossId;
            }
            ShowSoloBossInfo();
        }

        void OnClickReturnBtn(GameObject go)
        {
            m_iLogic.Close();
        }

        void OnClickHelpBtn(GameObject go)
        {
            m_iLogic.OnBtnHelpClick();
        }

        void OnClickChallengeBtn(GameObject go)
        {
            // The id is resolved to info at click time; with no info for the current id the click
            // does nothing.
            CSoloBossInfo info = m_iLogic.MoudlePlay.LogicSoloBoss.GetCSoloBossInfoByBossId(curSeletBossId);
            if (info != null)
            {
                m_iLogic.OnChallenge(info.bossId);
            }
        }

        void OnClickUnsealBtn(GameObject go)
        {
            // Same lookup as the challenge click, passing the resolved boss id on to the logic.
            CSoloBossInfo info = m_iLogic.MoudlePlay.LogicSoloBoss.GetCSoloBossInfoByBossId(curSeletBossId);
            if (info != null)
            {
                m_iLogic.OnUnseal(info.bossId); 
            }
        }

        void OnClickAddBtn(GameObject go)
        {
            m_iLogic.OnClickAdd();
        }

        //event
        public void OnBuyRoleBossKeyResult(int ret)
        {
            if (ret == ret_buySuccess)
            {
                m_iLogic.MoudlePlay.ShowNotice(90201234, 0);
            }
            else if (ret == ret_buyFailed)
            {
                m_iLogic.MoudlePlay.ShowNotice(90201208, 0);
            }
            else if (ret == ret_resetCount)
            {

            }
            // Runs for every result code, including ones with no notice.
            ShowRemainCount();
        }

        public void OnUpdataData()
        {
            // Details are redrawn first, then the cell count is refreshed from the same shared
            // list.
            ShowSoloBossInfo();
            if (m_uiRENLABEXList != null && ltSoloBossInfos != null && ltSoloBossInfos.Count > 0)
            {
                int nCount = ltSoloBossInfos.Count;
                m_uiRENLABEXList.RefreshCellCount(nCount, true, true);
                m_uiRENLABEXList.Refresh(false);
            }
        }

        public void OnChangeSelect(int bossId)
        {
            ShowCurBossInfo(bossId);
        }

        public void OnUnSealSuccess(int bossId)
        {
            CSoloBossInfo newBossInfo = null;
            for (int i = 0; i < ltSoloBossInfos.Count; i++)
            {
                if(ltSoloBossInfos[i].bossId == bossId)
                {
                    newBossInfo = ltSoloBossInfos[i];
                    break;
                }
            }
            // The unseal effect is shown, then the details are redrawn from the logic's current
            // state for the selected boss.
            if(m_uiEffUnseal != null)
            {
                m_uiEffUnseal.SetActive(true);
            }
            ShowSoloBossInfo();
        }

    }
}
