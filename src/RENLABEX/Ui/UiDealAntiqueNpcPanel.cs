/*
 * Fills one dealer card from an NpcServiceWindow entry and static NPC, service, item and trait
 * tables. It also keeps a once-per-second countdown of the dealer's remaining time running. SetUp
 * stops any earlier timer and then binds the model and logic. It writes the icon, name, assigned
 * antique and recommended count, money labels and countdown, and builds the trait rows through
 * SetUpTrait. The route button asks the logic to path to the NPC and closes the parent window.
 * Release stops the timer and removes the spawned trait rows before the base release.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using static RENLABEX.Game.CNpcServiceWindowControl;

namespace RENLABEX.Ui
{
    /// <summary>
    /// NGUI设计
    /// </summary>
    public class UiDealAntiqueNpcPanel : NGUIPanelBase
    {
        #region SerializeField
        

        [SerializeField]
        [Tooltip("NPC图标")]
        UISprite m_uiNpcIcon = null;

        [SerializeField]
        [Tooltip("NPC名字")]
        UILabel m_uiNpcName = null;

        [SerializeField]
        [Tooltip("NPC等级")]
        UILabel m_uiNpcGrade = null;

        [SerializeField]
        [Tooltip("金币数量")]
        UILabel m_uiGoldMoney = null;

        [SerializeField]
        [Tooltip("银币数量")]
        UILabel m_uiSilaryMoney = null;

        [SerializeField]
        [Tooltip("剩余时间")]
        UILabel m_uiResidueTime = null;

        [SerializeField]
        [Tooltip("购买数量显示开关")]
        GameObject m_uiObjBuy = null;

        [SerializeField]
        [Tooltip("购买数量的文本")]
        UILabel m_uiBuyLabel = null;

        [SerializeField]
        [Tooltip("寻路按钮")]
        GameObject m_uiBtnWayClick = null;

        [SerializeField]
        [Tooltip("NPC属性挂点")]
        UITable m_uiNpcTraitTable = null;

        [SerializeField]
        [Tooltip("今日高价收购古董名称")]
        UILabel m_uiLabelAntiqueName = null;

        [SerializeField]
        [Tooltip("资金情况")]
        UILabel m_uiLabelMoneyState = null;

        [SerializeField]
        [Tooltip("推荐数量")]
        UILabel m_uiLabelRecommend = null;

        [SerializeField]
        [Tooltip("今日高价收购root")]
        Transform m_traAntiqueAssignRoot = null;

        [SerializeField]
        [Tooltip("推荐root")]
        Transform m_traRecommedRoot = null;
        #endregion

        #region Private
        /// <summary>
        /// Logic passed in by SetUp; used for money text, recommendations, route-finding and
        /// clearing trait rows.
        /// </summary>
        UiDealAntiqueLogic m_aUilogic;
        /// <summary>
        /// Current entry; UpdateTime and OnClickWay read it after SetUp, so it must be set before
        /// the timer starts.
        /// </summary>
        NpcServiceWindow m_aModel;

        /// <summary>
        /// Trait rows spawned by SetUpTrait, kept so the next SetUp or Release can remove them.
        /// </summary>
        List<GameObject> m_ltNpcTrait;
        #endregion
        /// <summary>
        /// UI初始化
        /// </summary>
        public void SetUp(NpcServiceWindow model, UiDealAntiqueLogic aUilogic)
        {
            // The countdown text is blanked and this card's timers are stopped before rebinding,
            // so a reused card never keeps ticking for a previous entry.
            if(null!=m_uiResidueTime)
            {
                m_uiResidueTime.text = string.Empty;
            }
            TimeCallBack.StopAllSelf(this);
            m_aUilogic = aUilogic;
            m_aModel = model;

            if (null!=m_aModel)
            {
                NpcData aNpcData = null;
                // If the NPC id isn't in the table, the icon, name and assigned-antique parts are
                // left untouched, but the money, time and trait parts below are still filled.
                if (AData<NpcData>.Dict.TryGetValue(model.nNpcId, out aNpcData))
                {
                    if (null!=m_uiNpcIcon)
                    {
                        SetIcon(m_uiNpcIcon,aNpcData.npc_icon,null,false);
                    }
                    if (null!=m_uiNpcName)
                    {
                        m_uiNpcName.text = aNpcData.name;
                    }
                    // Only the NPC's first service id is looked up, and the assigned-antique
                    // section runs only when that service has a non-empty para4.
                    if (null!=m_traAntiqueAssignRoot&&aNpcData.ltService!=null&&aNpcData.ltService.Length>0)
                    {
                        NpcServiceData npcServiceData = null;
                        AData<NpcServiceData>.Dict.TryGetValue(aNpcData.ltService[0], out npcServiceData);
                        if (null!=npcServiceData&&null!=m_uiLabelAntiqueName&&npcServiceData.para4.Length>0)
                        {
                            int nItemid = m_aModel.nAssignAntique;
                            ItemBaseData antiqueBaseData = null;
                            AData<ItemBaseData>.Dict.TryGetValue(nItemid, out antiqueBaseData);
                            // An assigned item id missing from the item table hides the
                            // assigned-antique root instead of showing a stale name.
                            if (null!=antiqueBaseData)
                            {
                                m_traAntiqueAssignRoot.gameObject.SetActive(true);
                                m_uiLabelAntiqueName.text = antiqueBaseData.name;
                            }
                            else
                            {
                                m_traAntiqueAssignRoot.gameObject.SetActive(false);
                            }
                            if (null!=m_uiLabelRecommend)
                            {
                                // When the count is 0 the label keeps its old text, but its root
                                // is hidden, so nothing stale shows.
                                int nCount = m_aUilogic.GetRecommonedCount(m_aModel.ltBuyTraitInfo, nItemid);
                                if (nCount>0)
                                {
                                    m_uiLabelRecommend.text = nCount.ToString();
                                }
                                if(null!=m_traRecommedRoot)
                                {
                                    m_traRecommedRoot.gameObject.SetActive(nCount > 0);
                                }
                            }
                        }
                    }
                }
                // The grade label is hidden first and only re-shown by SetUpTrait when a type-6
                // trait exists, so this must run before SetUpTrait.
                if (null!=m_uiNpcGrade)
                {
                    m_uiNpcGrade.gameObject.SetActive(false);
                }
                if (null!=m_uiGoldMoney)
                {
                    m_uiGoldMoney.text = m_aUilogic.GetNpcTraderMoneyInfo(m_aModel.nGoldMoney); 
                }
                if (null != m_uiSilaryMoney)
                {
                    m_uiSilaryMoney.text = m_aModel.nSilaryMoney.ToString();
                }
                if (null!=m_uiResidueTime)
                {
                    // Remaining seconds are the end time minus the server time truncated to int,
                    // e.g. end 1000 and server time 940.7 give 1000 - 940 = 60.
                    int nYuTime = m_aModel.nExistEndTime - (int)CGameMaster.Instance.CurServerTime;
                    m_uiResidueTime.text = CTools.Get00_00TimeFormatBySeconds(nYuTime);
                    // Looping one-second timer owned by this card; StopAllSelf in SetUp,
                    // UpdateTime and Release is what ends it.
                    TimeCallBack.BeginForNormalCallBack(this, 1.0f, UpdateTime, TimeCallBack.E_Style.Loop);
                }
                if (null!=m_uiObjBuy)
                {
                    // The buy block stays hidden even though its label is filled just below.
                    m_uiObjBuy.SetActive(false);
                }
                if (null!=m_uiBuyLabel)
                {
                    m_uiBuyLabel.text = m_aModel.nBuyNum.ToString();
                }
                if (null!=m_uiBtnWayClick)
                {
                    // Assigning onClick replaces any earlier handler, so rebinding the card
                    // doesn't stack clicks.
                    UIEventListener.Get(m_uiBtnWayClick).onClick = OnClickWay;
                }
                if (null!=m_uiLabelMoneyState)
                {
                    m_uiLabelMoneyState.text = m_aUilogic.GetNpcTraderMoneyInfo(m_aModel.nGoldMoney);
                }
                SetUpTrait(m_aModel.ltBuyTraitInfo);
            }

        }

        /// <summary>
        /// The timer is stopped before the base release so UpdateTime can't fire on a released
        /// card.
        /// </summary>
        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            ToolsForUI.ClearObjList(ref m_ltNpcTrait, m_aUilogic);
            base.Release();
        }

        /// <summary>
        /// Clamps the remaining time to zero and stops the loop once it has passed, e.g. -3 seconds
        /// shows the formatted zero and ends ticking.
        /// </summary>
        void UpdateTime(object iTarget)
        {
            int nYuTime = m_aModel.nExistEndTime - (int)CGameMaster.Instance.CurServerTime;
            if (nYuTime<0)
            {
                nYuTime = 0;
                TimeCallBack.StopAllSelf(this);
            }
            m_uiResidueTime.text = CTools.Get00_00TimeFormatBySeconds(nYuTime);
        }

        /// <summary>
        /// Each trait id found in the trait table either spawns a trait row or, for type 6, sets
        /// the grade label instead; ids not in the table are skipped.
        /// </summary>
        void SetUpTrait(int[] ltTraitId)
        {
            if (null==m_uiNpcTraitTable)
            {
                return;
            }
            GameObject aObj = null;

            UiDealAntiqueBuyTrait iBuyTrait = null;

            AntiqueBuyTraitData antiqueBuyTraitData = null;

            // Rows from any earlier SetUp are removed first, so the table only holds this entry's
            // traits.
            ToolsForUI.ClearObjList(ref m_ltNpcTrait, m_aUilogic);
            m_ltNpcTrait = new List<GameObject>();

            for (int i = 0; i < ltTraitId.Length; i++)
            {
                if (AData<AntiqueBuyTraitData>.Dict.TryGetValue(ltTraitId[i], out antiqueBuyTraitData))
                {
                    if (antiqueBuyTraitData.nType != 6)
                    {
                        aObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TradingMarketWindow/AntiqueSell_DealerCard_DelerModel.prefab", m_uiNpcTraitTable.transform);
                        if (null != aObj)
                        {
                            iBuyTrait = aObj.GetComponent<UiDealAntiqueBuyTrait>();
                            if (null != iBuyTrait)
                            {
                                iBuyTrait.SetUp(antiqueBuyTraitData);
                            }
                            // The row is tracked even without its component so later clearing
                            // still removes it.
                            m_ltNpcTrait.Add(aObj);
                        }
                    }
                    else
                    {
                        if (null!=m_uiNpcGrade)
                        {
                            m_uiNpcGrade.gameObject.SetActive(true);
                            // With several type-6 traits, the last one in the array sets the grade
                            // text.
                            m_uiNpcGrade.text = antiqueBuyTraitData.nName;
                        }
                    }
                }
            }
            // Relayout right away after the rows change.
            m_uiNpcTraitTable.Reposition();
        }

        /// <summary>
        /// Does nothing until SetUp has supplied both the logic and the model; otherwise it starts
        /// route-finding to this NPC and then closes the parent window.
        /// </summary>
        void OnClickWay(GameObject go)
        {
            if (null!=m_aUilogic&&null!=m_aModel)
            {
                m_aUilogic.SearchNpc(m_aModel);
                m_aUilogic.ParentLogic.Close();
            }
        }

    }
}
