/*
 * Drives the honor upgrade details panel. SetUp stores the honor model and the main logic and
 * subscribes to coin, bag and opened-article events. It then fills the article slots, buttons,
 * current and next title textures, power preview, energy cost, conditions and required items. At
 * max level (no next template) only the slots and buttons are set up and only the max-level switch
 * is shown. Later events refresh the energy text, item counts and the promotion button's gray
 * state, while Release unsubscribes and stops timers; PlayAnimate and UpdateOpenArticle share
 * arrPlayEffect so unlock effects that arrive while hidden are replayed after the show animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using System.Xml.Serialization;
using Debug = UnityEngine.Debug;



namespace RENLABEX.Ui
{
    public class UiHonorDetailsPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("本等级的头衔名字")]
        UITexture m_uiCurHonorText;

        [SerializeField]
        [Tooltip("下一级的头衔名字")]
        UITexture m_uiNextHonorText;

        [SerializeField]
        [Tooltip("需要消耗的煞气值")]
        UILabel m_uiNeedEnergy;

        /// <summary>
        /// Slot i in this list is set up as article type (i + 1) by InitArrNeedArticle, so the
        /// inspector order decides which article each slot shows.
        /// </summary>
        [Header("右侧的3个东西")]

        [SerializeField]
        List<UiHonorNeedArticlePanel> m_uiArrNeedArticle;

        /// <summary>
        /// Delay in seconds before PlayAnimate runs its callback, reveals names and replays pending
        /// unlock effects.
        /// </summary>
        [SerializeField]
        [Tooltip("物件出现特效的播放时间")]
        float m_fArticleShowEffectTimer = 1f;

        [Header("挂点")]
        [SerializeField]
        [Tooltip("开启条件的挂点")]
        UITable m_uiUpLevelConditionTable;

        [SerializeField]
        [Tooltip("开启需要消耗的物品挂点")]
        UITable m_uiNeedItemTable;

        [Header("按钮")]

        [SerializeField]
        [Tooltip("查看详情的按钮")]
        GameObject m_btnDetails;

        [SerializeField]
        [Tooltip("消耗煞气的感叹号按钮")]
        GameObject m_btnEnergyDetails;

        [SerializeField]
        [Tooltip("晋级的按钮")]
        UiButtonStateManageModel m_btnPromotion;

        [Header("战力预览")]
        [SerializeField]
        [Tooltip("战力预览")]
        UILabel m_labelGsPreview;

        [SerializeField]
        [Tooltip("战力预览自适应")]
        UITable m_tableAutoAdpt;

        [Header("开关")]
        [SerializeField]
        [Tooltip("满级的开关")]
        GameObject m_objMaxLevelSwitch;

        [SerializeField]
        [Tooltip("未满级的开关")]
        GameObject m_objUnMaxLevelSwitch;

        /// <summary>
        /// Condition rows and item panels are rebuilt from scratch by InitCondition and
        /// InitNeedItem; UpdateBagUpdate matches m_arrNeedItem to the next template's item needs by
        /// index.
        /// </summary>
        List<UiHonorConditionDetailsPanel> m_arrConditionDetailsPanel;
        List<UiCommonSmallItemPanel> m_arrNeedItem;
        private UiHonorMainLogic m_iUiLogic;

        private HonorModel m_aHonorParamModel;

        /// <summary>
        /// Unlock effects received while the panel was inactive; replayed and cleared by
        /// UpdateOpenArticle(null) at the end of a forward PlayAnimate.
        /// </summary>
        private  List<EHonorArticleType> arrPlayEffect;
        /// <summary>
        /// Saved parent and local position that RestorePanelPos puts back on aSelectPanel before
        /// clearing it.
        /// </summary>
        Vector3 v3ArticlePos = Vector3.zero;

        Transform traPar;
        UiHonorNeedArticlePanel aSelectPanel;

        public void SetUp(HonorModel honorParamModel, UiHonorMainLogic aUiLogic)
        {
            
            m_iUiLogic = aUiLogic;
            m_aHonorParamModel = honorParamModel;
            // Exactly one of the two switches is visible, chosen by whether a next honor level
            // exists.
            CommonDesigner.SetObjectVisable(m_objUnMaxLevelSwitch, aUiLogic.HonorNextTemplate != null);
            CommonDesigner.SetObjectVisable(m_objMaxLevelSwitch, aUiLogic.HonorNextTemplate == null);

            // 数据初始化
            if (m_iUiLogic != null)
            {
                // Removing before adding keeps one subscription per handler when SetUp runs again
                // on the same logic; removing a handler that is not attached does nothing.
                m_iUiLogic.MoudlePlay.EventCoinNumChanged -= UpdateCoinNum;
                m_iUiLogic.MoudlePlay.EventCoinNumChanged += UpdateCoinNum;

                m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= UpdateBagUpdate;
                m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += UpdateBagUpdate;
            }

            if (m_aHonorParamModel != null)
            {
                m_aHonorParamModel.EventUpdateOpenArticle -= UpdateOpenArticle;
                m_aHonorParamModel.EventUpdateOpenArticle += UpdateOpenArticle;
            }

            // 头衔框
            InitArrNeedArticle(false);

            // 按钮
            InitBtn();

            // 名字
            if (m_iUiLogic.HonorNextTemplate == null)
            {
                // At max level the names, power preview, cost, conditions and items are skipped;
                // InitNeedItem reads HonorNextTemplate without a null check and relies on this
                // return.
                return;
            }
            // 名字
            if (m_iUiLogic.HonorParamModel != null && m_iUiLogic.HonorParamModel.HonorTempLate != null)
            {
                if (m_uiCurHonorText != null)
                {
                    // The title icon is picked by the role's career type from the current
                    // template, and from the next template just below.
                    SetTexture(m_uiCurHonorText, m_iUiLogic.HonorParamModel.HonorTempLate.GetParamByCareerType(m_iUiLogic.nRoleCareerType, HonorData.EHonorParamType.ICON_ID));
                }
            }
            if (m_uiNextHonorText != null)
            {
                SetTexture(m_uiNextHonorText, aUiLogic.HonorNextTemplate.GetParamByCareerType(m_iUiLogic.nRoleCareerType, HonorData.EHonorParamType.ICON_ID));
            }
            // 战力预览
            if (m_labelGsPreview != null)
            {
                m_labelGsPreview.text = m_iUiLogic.NextGsPreview.ToString();
            }
            if (m_tableAutoAdpt != null)
            {
                // Re-layout the table after the preview text changes its width.
                m_tableAutoAdpt.Reposition();
            }
            // 消耗
            UpdateNeedEnergy();

            // 条件
            InitCondition();

            // 物品
            InitNeedItem();

            UpdateRedPoint();
        }

        void UpdateBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Nothing to refresh when no item panels were built or there is no next level.
            if (m_arrNeedItem == null || m_arrNeedItem.Count == 0 || m_iUiLogic.HonorNextTemplate == null)
            {
                return;
            }
            ItemNeed[] arrItemNeed = m_iUiLogic.HonorNextTemplate.arrUpLevelNeedItem;
            for (int i = 0; i < m_arrNeedItem.Count; i++)
            {
                // The length check covers the case where InitNeedItem stopped early and built
                // fewer panels than needs, or the needs changed.
                if (m_arrNeedItem[i]!= null && arrItemNeed != null && arrItemNeed.Length > i && arrItemNeed[i] != null)
                {
                    m_arrNeedItem[i].SetItemCount(m_iUiLogic.MoudlePlay, arrItemNeed[i].nItemDataID, arrItemNeed[i].nNumber);
                }
            }
            UpdateRedPoint();
        }
        public override void Release()
        {
            // Stops the delayed callback from PlayAnimate so it cannot run on a released panel.
            TimeCallBack.StopAllSelf(this);
            // 数据初始化
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= UpdateBagUpdate;
                m_iUiLogic.MoudlePlay.EventCoinNumChanged -= UpdateCoinNum;
            }

            if (m_aHonorParamModel != null)
            {
                m_aHonorParamModel.EventUpdateOpenArticle -= UpdateOpenArticle;
            }
            base.Release();
        }

        /// <summary>
        /// A call made while the panel is inactive only stores the list. Effects play on a call
        /// while active, and a null argument replays the stored list. The stored list is cleared
        /// after playing.
        /// </summary>
        void UpdateOpenArticle(List<EHonorArticleType> arrOpenArticle)
        {
            if (gameObject.activeSelf == false)
            {
                // A null argument keeps the earlier pending list instead of erasing it.
                arrPlayEffect = arrOpenArticle ?? arrPlayEffect;
                return;
            }
            if (arrOpenArticle == null && arrPlayEffect == null)
            {
                return;
            }
            if (arrOpenArticle == null)
            {
                arrOpenArticle = arrPlayEffect;
            }
            // Each opened type plays the effect on every slot whose m_eType matches, so duplicate
            // types play it more than once.
            for (int i = 0; i < arrOpenArticle.Count; i++)
            {
                for (int j = 0; j < m_uiArrNeedArticle.Count; j++)
                {
                    if (m_uiArrNeedArticle[j] != null && m_uiArrNeedArticle[j].m_eType == arrOpenArticle[i])
                    {
                        m_uiArrNeedArticle[j].PlayDeblockingEffect();
                    }
                }
            }
            arrPlayEffect = null;
        }


        /// <summary>
        /// 更新金钱显示
        /// </summary>
        /// <param name="coinType"></param>
        /// <param name="lastValue"></param>
        /// <param name="newValue"></param>
        void UpdateCoinNum(E_CoinType coinType, int lastValue, int newValue)
        {
            if (coinType == E_CoinType.Assets_BreakChance)
            {
                UpdateNeedEnergy();
                // Energy is counted as this coin type, so both the cost label and the item counts
                // are refreshed; the arguments are ignored by UpdateBagUpdate. UpdateRedPoint then
                // runs a second time below.
                UpdateBagUpdate(null, 0);
            }
            UpdateRedPoint();
        }

        /// <summary>
        /// 需要消耗的煞气显示和煞气头衔更新逻辑
        /// </summary>
        void UpdateNeedEnergy()
        {
            if (m_iUiLogic.HonorNextTemplate == null)
            {
                return;
            }
            if (m_uiNeedEnergy != null)
            {
                int nRoleEnergy = m_iUiLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Assets_BreakChance);
                int nNeedEnergy = m_iUiLogic.HonorNextTemplate.nNeedEnergy;
                // Above 100000 the amount is divided by 10000 with integer division and formatted
                // through a text table entry, e.g. 250000 gives 25; smaller amounts show as plain
                // digits.
                string strEnergy = nRoleEnergy > 100000 ? CTools.GetTextByStrID(90097433, nRoleEnergy / 10000) : nRoleEnergy.ToString();
                // NGUI color tags: green when the owned amount covers the cost, red otherwise,
                // then "[-]" ends that color before the "/cost" part. Example: owning 300 with a
                // cost of 500 gives red "300" followed by "/500".
                m_uiNeedEnergy.text =(nRoleEnergy >= nNeedEnergy ? "[00ff00]" : "[ff0000]") + strEnergy + "[-][65B2D6]/" + nNeedEnergy;
            }
        }

        /// <summary>
        /// 按钮初始化
        /// </summary>
        void InitBtn()
        {
            if (m_btnDetails != null)
            {
                UIEventListener.Get(m_btnDetails).onClick = OnClickDetails;
            }
            if (m_btnEnergyDetails != null)
            {
                UIEventListener.Get(m_btnEnergyDetails).onClick = OnClickEnergyDetails;
            }

            // 晋级按钮
            if (m_btnPromotion != null)
            {
                // SetUp leaves the red point hidden and the button not gray; SetUpRedPoint then
                // hands the red point object to a red point component tied to the honor upgrade
                // function.
                m_btnPromotion.SetUp(OnClickPromotion);
                m_btnPromotion.SetUpRedPoint(RedPointFunctionType.RF_HONOR_UP_WINDOW);
            }
        }

        /// <summary>
        /// 更新底部红点
        /// </summary>
        public void UpdateRedPoint()
        {
            if (m_btnPromotion != null)
            {
                // The promotion button is grayed whenever the model reports the Honor article
                // cannot be upgraded; it stays clickable because only the background changes.
                m_btnPromotion.SetGray(!m_aHonorParamModel.IsCanUpgrade(EHonorArticleType.Honor));
            }
        }

        void OnClickPromotion(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickHonorUpLevel();
            }
        }

        void OnClickEnergyDetails(GameObject go)
        {
            if (m_iUiLogic != null && m_btnEnergyDetails != null)
            {
                m_iUiLogic.OnClickEnergy(m_btnEnergyDetails.transform);
            }
        }

        /// <summary>
        /// 详情按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickDetails(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickHonorDetails();
            }
        }

        /// <summary>
        /// 物品初始化
        /// </summary>
        void InitNeedItem()
        {
            if (m_uiNeedItemTable == null || m_iUiLogic.HonorNextTemplate.arrUpLevelNeedItem == null || m_iUiLogic.HonorNextTemplate.arrUpLevelNeedItem.Length == 0)
            {
                return;
            }
            // The list is passed by ref so the helper can reset it; a null result is replaced with
            // a fresh list before rebuilding.
            ToolsForUI.ClearPanelList(ref m_arrNeedItem, m_iUiLogic);
            if (m_arrNeedItem == null)
            {
                m_arrNeedItem = new List<UiCommonSmallItemPanel>();
            }
            GameObject aGo = null;
            UiCommonSmallItemPanel aPanel = null;
            ItemNeed[] arrNeedItem = m_iUiLogic.HonorNextTemplate.arrUpLevelNeedItem;
            for (int i = 0; i < arrNeedItem.Length; i++)
            {
                aGo = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", m_uiNeedItemTable.transform);
                if (aGo == null)
                {
                    m_iUiLogic.RemovePanel(aGo);
                    // Stops at the first prefab that fails to load, leaving fewer panels than
                    // needs.
                    break;
                }
                aPanel = aGo.GetComponent<UiCommonSmallItemPanel>();
                if (aPanel == null)
                {
                    break;
                }
                aPanel.UiLogic = UiLogic;
                // Each panel shows the item ID, the required number and the owned count read with
                // GetItemCountIgnoreBind.
                aPanel.SetData(new UiMessageBoxWithItemLogic.ItemDisplayInfo(arrNeedItem[i].nItemDataID, arrNeedItem[i].nNumber, m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arrNeedItem[i].nItemDataID, true), UiMessageBoxWithItemLogic.EItemShowType.CAREER_HONOR, true));
                aPanel.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic);
                // Panels are added in need order, which UpdateBagUpdate depends on when matching
                // by index.
                m_arrNeedItem.Add(aPanel);
            }
            m_uiNeedItemTable.Reposition();
        }

        /// <summary>
        /// 开启条件初始化
        /// </summary>
        void InitCondition()
        {
            if(m_uiUpLevelConditionTable == null || m_iUiLogic.HonorNextTemplate == null)
            {
                return;
            }

            ToolsForUI.ClearPanelList(ref m_arrConditionDetailsPanel, m_iUiLogic);
            if (m_arrConditionDetailsPanel == null)
            {
                m_arrConditionDetailsPanel = new List<UiHonorConditionDetailsPanel>();
            }
            ItemNeed[] arrUpLevelNeedArticle = m_iUiLogic.HonorNextTemplate.arrNeedArtcle;
            GameObject aGo = null;
            UiHonorConditionDetailsPanel aPanel = null;
            string strConditionDepict = null;
            string strDescription = null;
            int nOpenConditionCount = 0;
            // Only these two condition types are shown, in this order; each yields at most one
            // row.
            EHonorUpgradeCondition[] arrCondition = new EHonorUpgradeCondition[] { EHonorUpgradeCondition.COMPLETE_ACHIEVEMENT, EHonorUpgradeCondition.COMPLETE_TARGET };

            for (int i = 0; i < arrCondition.Length; i++)
            {
                // The two strings are filled by ref and reused for the next type, so they are only
                // read when the call returns true.
                if(m_aHonorParamModel.GetNextOpenConditionByType(arrCondition[i], ref strConditionDepict, ref strDescription))
                {
                    aGo = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_PropertyModel.prefab", m_uiUpLevelConditionTable.transform);
                    if (aGo != null)
                    {
                        aPanel = aGo.GetComponent<UiHonorConditionDetailsPanel>();
                        if (aPanel != null)
                        {
                            aPanel.SetUpConditionDetails(strConditionDepict, strDescription);
                            m_arrConditionDetailsPanel.Add(aPanel);
                        }
                        else
                        {
                            // A row without the expected component is removed instead of being
                            // left empty in the table.
                            m_iUiLogic.RemovePanel(aGo);
                        }
                    }
                }
            }
            m_uiUpLevelConditionTable.Reposition();

        }

        /// <summary>
        /// 提升等级
        /// </summary>
        public void UpArticleLevel()
        {
            // Rebuilds conditions and refreshes slots with names shown after a level change, then
            // regrays the button.
            InitCondition();
            InitArrNeedArticle(true);
            UpdateRedPoint();
        }
        /// <summary>
        /// 头衔框格子初始化
        /// </summary>
        void InitArrNeedArticle(bool bShowName = false)
        {
            for (int i = 0; i < m_uiArrNeedArticle.Count; i++)
            {
                if (m_uiArrNeedArticle[i] == null)
                {
                    continue;
                }
                m_uiArrNeedArticle[i].UiLogic = UiLogic;
                m_uiArrNeedArticle[i].Init();
                m_uiArrNeedArticle[i].SetUp((EHonorArticleType)(i + 1), m_aHonorParamModel, m_iUiLogic.nRoleCareerType, OnClickArticle, bShowName);
            }
        }

        public void PlayAnimate(bool forward,System.Action _callback = null)
        {
            // Stopping earlier timers means only the latest call's callback and effects run.
            SetHideSceneTween(forward);
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, m_fArticleShowEffectTimer, (obj) =>
            {
                if (_callback != null)
                {
                    _callback(); 
                }
                // A backward animation only runs the callback; a forward one also shows names and
                // replays pending unlock effects.
                if (forward)
                {
                    if (m_uiArrNeedArticle != null)
                    {
                        for (int i = 0; i < m_uiArrNeedArticle.Count; i++)
                        {
                            if (m_uiArrNeedArticle[i] != null)
                            {
                                m_uiArrNeedArticle[i].SetNameActive(true);
                            }
                        }
                    }
                    UpdateOpenArticle(null);
                }
            }, TimeCallBack.E_Style.E_Style_Once);
        }

        void OnClickArticle( UiHonorNeedArticlePanel panel)
        {
            if (panel == null)
            {
                return;
            }
            m_iUiLogic.OnClickArticle(panel.m_eType);
        }

        void PlayTweenFinish()
        {
            if (aSelectPanel == null || m_iUiLogic == null)
            {
                RestorePanelPos();
                return;
            }
            // The logic opens the selected article and is given RestorePanelPos to call back;
            // without a selection the position is restored right away.
            m_iUiLogic.OnClickArticle(aSelectPanel.m_eType, RestorePanelPos);
        }


        void RestorePanelPos()
        {
            if (aSelectPanel == null)
            {
                return;
            }
            aSelectPanel.transform.parent = traPar;
            aSelectPanel.transform.localPosition = v3ArticlePos;
            // Clearing the selection makes a second restore call do nothing.
            aSelectPanel = null;
        }

    }

    /// <summary>
    ///  按钮状态管理模块，背景是否能置灰  是否展示红点
    /// </summary>
    [Serializable]
    public class UiButtonStateManageModel
    {
        /// <summary>
        /// Serialized inside its owner panel; the collider object carries the click listener and
        /// the red point component.
        /// </summary>
        [SerializeField]
        [Tooltip("按钮的背景 用于置灰背景图")]
        RenlabexUISprite m_uiBtnBg;

        [SerializeField]
        [Tooltip("按钮的碰撞")]
        GameObject m_btnCollider;

        [SerializeField]
        [Tooltip("按钮的红点")]
        GameObject m_uiRedPointSwitch;

        UiCommonRedPointPanel m_uiRedPoint;

        public  void InitEvent( UIEventListener.VoidDelegate _callback)
        {
            if(m_btnCollider != null)
            {
                UIEventListener.Get(m_btnCollider).onClick = _callback;
            }
        }
        public void SetUpRedPoint(RedPointFunctionType eRedPoint)
        {
            if (m_btnCollider != null)
            {
                if (m_uiRedPoint == null)
                {
                    // Reuses an existing red point component on the collider, adding one only when
                    // absent, so repeated calls do not stack components.
                    m_uiRedPoint =  m_btnCollider.GetComponent<UiCommonRedPointPanel>();
                    if (m_uiRedPoint == null)
                    {
                        m_uiRedPoint = m_btnCollider.AddComponent<UiCommonRedPointPanel>();
                    }
                }
                m_uiRedPoint.m_uiRedPoint = m_uiRedPointSwitch;
                m_uiRedPoint.Init(CGameMaster.Instance.MoudlePlay, eRedPoint);
            }
        }

        public void SetRedPoint(bool bRedPoint)
        {
            CommonDesigner.SetObjectVisable(m_uiRedPointSwitch, bRedPoint);
        }

        /// <summary>
        /// Applied in order: click handler, red point visibility, then gray background.
        /// </summary>
        public void SetUp(UIEventListener.VoidDelegate _callback,bool bRedPoint = false , bool bGray = false)
        {
            InitEvent(_callback);
            SetRedPoint(bRedPoint);
            SetGray(bGray);
        }

        public void SetActive(bool bActive)
        {
            // Hides or shows the whole collider object, unlike SetGray which leaves clicks
            // working.
            CommonDesigner.SetObjectVisable(m_btnCollider, bActive);
        }

        public void SetGray(bool bGray)
        {
            if(m_uiBtnBg != null)
            {
                m_uiBtnBg.gray = bGray;
            }
        }
    }
}
