/*
 * Displays one NPC's antique-buying offer. SetUp stores the service model and the logic object,
 * fills the NPC icon and name from the NpcData table, and starts a one-second countdown to the
 * model's liveEndTime. It then refreshes the money and buy-count labels through UpdateParam and
 * builds the trait list. Each trait becomes a prefab instance under the trait table, except a
 * type-6 trait, whose name goes to the grade label instead. The created trait objects are kept in
 * m_ltTrait so that the next SetUp or Release can clear them through the logic object, and Release
 * also stops the countdown.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using UnityEngine;
    using LiteExtra;
    using RENLABEX.Game;
    using RENLABEX.Data;

    public class UiSellAntiqueNpcPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("NPC图标")]
        private UISprite m_uiNpcIcon;

        [SerializeField]
        [Tooltip("NPC名字")]
        private UILabel m_uiNpcName;

        [SerializeField]
        [Tooltip("NPC等级")]
        private UILabel m_uiNpcGrade;

        [SerializeField]
        [Tooltip("金币数量")]
        private UILabel m_uiGoldMoney;

        [SerializeField]
        [Tooltip("银币数量")]
        private UILabel m_uiSilaryMoney;

        [SerializeField]
        [Tooltip("剩余时间")]
        private UILabel m_uiResidueTime;

        [SerializeField]
        [Tooltip("购买数量显示开关")]
        private GameObject m_uiObjBuy;

        [SerializeField]
        [Tooltip("购买数量的文本")]
        private UILabel m_uiBuyLabel;

        [SerializeField]
        [Tooltip("NPC属性挂点")]
        private UITable m_uiNpcTraitTable;

        // 属性UI对象列表
        private List<GameObject> m_ltTrait;

        /// <summary>
        /// Creates and clears the trait prefabs, and answers GetArrTraits.
        /// </summary>
        private UiSellAntiqueLogic m_aUilogic;

        /// <summary>
        /// When SetUp receives null, only the logic is stored and the timers are stopped; the
        /// labels and trait objects keep their earlier content.
        /// </summary>
        private CNpcSellAntiqueService m_aModel;

        public UiSellAntiqueNpcPanel()
        {
        }

        public CNpcSellAntiqueService ModelAntiqueService
        {
            get
            {
                return m_aModel;
            }
        }

        public void SetUp(CNpcSellAntiqueService model, UiSellAntiqueLogic aUilogic)
        {
            m_aUilogic = aUilogic;
            // Stopping the callbacks first means a panel reused for another model never runs two
            // countdowns at once.
            TimeCallBack.StopAllSelf(this);
            m_aModel = model;
            if (m_aModel != null)
            {
                NpcData npc;
                if (AData<NpcData>.Dict.TryGetValue(model.NpcId, out npc))
                {
                    if (m_uiNpcIcon != null)
                    {
                        this.SetIcon(m_uiNpcIcon, npc.npc_icon, null, false);
                    }

                    if (m_uiNpcName != null)
                    {
                        m_uiNpcName.text = npc.name;
                    }
                }

                // 隐藏评级文本
                if (m_uiNpcGrade != null)
                {
                    // The grade is hidden by default so a reused panel does not keep an old grade;
                    // SetUpTrait shows it again only if a type-6 trait is present.
                    m_uiNpcGrade.gameObject.SetActive(false);
                }

                // 剩余时间
                if (m_uiResidueTime != null)
                {
                    // The time difference is scaled by 1000 before formatting, so a difference of
                    // 90 becomes 90000.
                    m_uiResidueTime.text = CTools.Get00_00TimeFormat((m_aModel.liveEndTime - (int)CGameMaster.Instance.CurServerTime) * 1000);
                    // Ticks every second with no end count; it stops only when the time runs out
                    // in UpdateTime or when SetUp or Release stops all callbacks owned by this panel.
                    TimeCallBack.BeginForNormalCallBack(this, 1, this.UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
                }

                if (m_uiObjBuy != null)
                {
                    m_uiObjBuy.SetActive(true);
                }

                this.UpdateParam();
                this.SetUpTrait(m_aModel.AntiqueButTraitList);
            }
        }

        public void UpdateParam()
        {
            if (m_uiGoldMoney != null)
            {
                // A value of -1 shows the localized text for that string ID instead of a number;
                // the silver label below follows the same rule.
                m_uiGoldMoney.text = m_aModel.GoldMoney == -1 ? CTools.GetTextByStrID(90094685) : m_aModel.GoldMoney.ToString();
            }

            if (m_uiSilaryMoney != null)
            {
                m_uiSilaryMoney.text = m_aModel.SilaryMoney == -1 ? CTools.GetTextByStrID(90094685) : m_aModel.SilaryMoney.ToString();
            }

            if (m_uiBuyLabel != null)
            {
                m_uiBuyLabel.text = m_aModel.BuyNum.ToString();
            }
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            // Trait objects are returned through the logic object before the base release runs.
            ToolsForUI.ClearObjList(ref m_ltTrait, m_aUilogic);
            base.Release();
        }

        private void UpdateTime(object iTarget)
        {
            int iValue = m_aModel.liveEndTime - (int)CGameMaster.Instance.CurServerTime;
            iValue *= 1000;
            // Worked example: liveEndTime 100 and server time 101 give -1000, which is clamped to
            // 0, and the repeating callback stops. A difference of exactly 0 keeps ticking until
            // the next tick turns negative.
            if (iValue < 0)
            {
                iValue = 0;
                TimeCallBack.StopAllSelf(this);
            }

            m_uiResidueTime.text = CTools.Get00_00TimeFormat(iValue);
        }

        private void SetUpTrait(List<CNpcSellAntiqueService.AntiqueBuyTrait> ltTrait)
        {
            if (m_uiNpcTraitTable == null)
            {
                return;
            }

            GameObject traitObj = null;
            UiDealAntiqueBuyTrait buyTraitUi = null;

            // Clearing the earlier objects first stops repeated SetUp calls from stacking trait
            // cards.
            ToolsForUI.ClearObjList(ref m_ltTrait, m_aUilogic);
            m_ltTrait = new List<GameObject>();
            int nTemp = ltTrait.Count;
            for (int i = 0; i < nTemp; ++i)
            {
                // Entries with a null Template are skipped entirely.
                if (ltTrait[i].Template != null)
                {
                    // 评定词条处理
                    if (ltTrait[i].Template.nType != 6)
                    {
                        traitObj = m_aUilogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TradingMarketWindow/AntiqueSell_DealerCard_DelerModel.prefab", m_uiNpcTraitTable.transform);
                        // When the prefab fails to load, nothing is tracked for that trait.
                        if (traitObj != null)
                        {
                            buyTraitUi = traitObj.GetComponent<UiDealAntiqueBuyTrait>();
                            if (buyTraitUi != null)
                            {
                                buyTraitUi.SetUp(ltTrait[i].Template);
                            }

                            m_ltTrait.Add(traitObj);
                        }
                    }
                    else
                    {
                        if (m_uiNpcGrade != null)
                        {
                            m_uiNpcGrade.gameObject.SetActive(true);
                            // If several type-6 traits exist, the last one's name is the one
                            // shown.
                            m_uiNpcGrade.text = ltTrait[i].Template.nName;
                        }
                    }
                }
            }

            // Asks the UITable to lay out the newly added children again.
            m_uiNpcTraitTable.repositionNow = true;
        }

        public int[] GetArrTraits()
        {
            // Returns null before SetUp has supplied a logic object.
            if (m_aUilogic != null)
            {
                return m_aUilogic.GetArrTraits();
            }

            return null;
        }
    }
}
