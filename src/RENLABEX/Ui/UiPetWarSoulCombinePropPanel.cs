/*
 * Fills a panel with one pet war soul: soul and pet names, the detailed description at max level,
 * icons, and either a combine button with its required item or a combined marker. SetupItemInfo
 * stores the soul and module and then fills everything. Init subscribes RefreshItemInfo to the pet
 * logic's combine event, so a matching soul id reruns SetupItemInfo with the stored pair. The
 * combine button does not combine directly; it opens the combine popup for the stored soul through
 * the pet logic.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetWarSoulCombinePropPanel : NGUIPanelBase
    {
        //--所需 Public 可视化属性--
        [SerializeField]
        [Tooltip("战魂背景")]
        UISprite m_uiSoulIconBg = null;

        [SerializeField]
        [Tooltip("战魂Icon")]
        UISprite m_uiSoulIcon = null;

        [SerializeField]
        [Tooltip("战魂品质框")]
        UISprite m_uiSoulIconTrait = null;

        [SerializeField]
        [Tooltip("战魂类型")]
        UISprite m_uiSoulType = null;

        [SerializeField]
        [Tooltip("战魂名字")]
        UILabel m_uiSoulNameLabel = null;

        [SerializeField]
        [Tooltip("鬼宠名字")]
        UILabel m_uiPetNameLabel = null;

        [SerializeField]
        [Tooltip("战魂描述文字")]
        UILabel m_uiDescribeLabel = null;

        [SerializeField]
        [Tooltip("已合成")]
        GameObject m_uiCombinedLabel = null;

        [SerializeField]
        [Tooltip("合成按钮")]
        UIButton m_uiCombineButton = null;

        [SerializeField]
        [Tooltip("消耗物品")]
        UiCommonSmallItemPanel m_uiItem = null;

        /// <summary>
        /// Last soul and module given to SetupItemInfo, stored even when either is null;
        /// RefreshItemInfo and the combine button read them later.
        /// </summary>
        CPetSoulSpriteInfo cPetSoulSpriteInfo;
        CMoudlePlay cMoudlePlay;

        //--Data域--
        private UiPetWarSoulCombineLogic m_uiLogic;

        //--Methods域--
        public override void Init()
        {
            m_uiLogic = UiLogic as UiPetWarSoulCombineLogic;
            // The subscription happens only when UiLogic is a UiPetWarSoulCombineLogic, and it is
            // removed in Release.
            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.PetLogic.EventCombinePetWarSprite += RefreshItemInfo;
            }

            ToolsForUI.AddClickEvent(m_uiCombineButton, OnClickCombineBtn);

            base.Init();
        }

        public override void Release()
        {
            m_uiLogic.MoudlePlay.PetLogic.EventCombinePetWarSprite -= RefreshItemInfo;
            m_uiItem.Release();
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        /// <summary>
        /// Redraws only when the combined id is the stored soul's, using the same info object, so
        /// the panel shows whatever state that object now holds.
        /// </summary>
        private void RefreshItemInfo(int soulID)
        {
            if(cPetSoulSpriteInfo != null)
            {
                if(soulID == cPetSoulSpriteInfo.soulSpriteId)
                {
                    SetupItemInfo(cPetSoulSpriteInfo, cMoudlePlay);
                }
            }
        }

        public void SetupItemInfo(CPetSoulSpriteInfo info , CMoudlePlay moudlePlay)
        {
            cPetSoulSpriteInfo = info;
            cMoudlePlay = moudlePlay;
            // The pair is stored before this check, so a call with a null argument still replaces
            // it and leaves the widgets showing the previous soul.
            if (info == null || moudlePlay == null)
                return;

            m_uiSoulNameLabel.text = CTools.GetTextByStrID(info.PetSoulTempLate.nSoulName);
            m_uiPetNameLabel.text = info.ContactPetName;
            // Always shows the max-level text, taken from nSoulDescDetailed.
            SetDescByLevel(info.PetSoulTempLate.nSoulMaxLevel, m_uiDescribeLabel);
            // A combined soul shows only the combined marker; any other soul shows the button and
            // the required item.
            m_uiCombineButton.gameObject.SetActive(!info.isCompound);
            m_uiCombinedLabel.gameObject.SetActive(info.isCompound);
            m_uiItem.gameObject.SetActive(!info.isCompound);
            //合成进度
            if (!info.isCompound)
            {
                m_uiItem.UiLogic = UiLogic;
                // Init and AddClickEvent run on every uncombined setup, including each refresh
                // from RefreshItemInfo.
                m_uiItem.Init(); ;
                m_uiItem.AddClickEvent(moudlePlay, UiLogic, null, false);
                // If the item id has no row, the item panel keeps whatever data it already had.
                if (ItemBaseData.Dict.TryGetValue(info.CompoundNeedGoods.nID, out ItemBaseData itemData))
                {
                    m_uiItem.SetItemData(itemData, info.CompoundNeedGoods.nValue, true, null);
                }
            }
           //背景框
            SetIcon(m_uiSoulIconBg, info.PetSoulTempLate.nSoulIcon);
            //没有宠物的访问Icon 品质框
            if(PetInfoData.Dict.TryGetValue(info.PetSoulTempLate.nSoulPetId,out PetInfoData petInfoData) && petInfoData != null)
            {
                // A soul whose nSoulPetId matches a pet row takes that pet's quality frame and
                // icon. Otherwise only the soul-colour frame is set, and the icon sprite keeps its
                // previous image.
                SetQualityIcon(m_uiSoulIconTrait, petInfoData.nPetQuality);
                SetIcon(m_uiSoulIcon, petInfoData.nPetIcon);
            }
            else
            {
                SetQualityIcon(m_uiSoulIconTrait, info.PetSoulTempLate.nGeneralSoulColor);
            }
            //合成类型
            SetIcon(m_uiSoulType, info.PetSoulTempLate.nSoulTypeIcon);
        }
        /// <summary>
        /// 设置宠物描述
        /// </summary>
        private void SetDescByLevel(int nLevel, UILabel uiLabelDesc)
        {
            // Uses the same level rule as the popup, but formats nSoulDescDetailed. Level 0 uses
            // the soul template's attribute values, other levels use the upgrade row, and empty
            // values fall back to an expression with caster.petsoullevel. For example, a max level
            // of 10 with a row holding [120] formats the text with 120.
            if (cPetSoulSpriteInfo == null || cPetSoulSpriteInfo.PetSoulTempLate == null)
                return;
            if (nLevel == 0)
            {
                if (cPetSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count > 0)
                {
                    int[] args = new int[cPetSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count];
                    for (int i = 0; i < cPetSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute.Count; i++)
                    {
                        args[i] = cPetSoulSpriteInfo.PetSoulTempLate.arrFortifiedAttribute[i].nValue;
                    }
                    uiLabelDesc.text = CTools.GetTextByIdAndArrParam(cPetSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed, args);
                }
                else
                {
                    ExpressionEnv env = new ExpressionEnv();
                    env.SetupVarible("caster.petsoullevel", nLevel);
                    string szDesc = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(cPetSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed), 1, env);
                    uiLabelDesc.text = szDesc;
                }
            }
            else
            {
                PetSoulUpgradeData addTemp = PetSoulUpgradeData.GetPetSoulCurLevelData(cPetSoulSpriteInfo.soulSpriteId, nLevel);
                if (addTemp != null && addTemp.arrFortifiedAttribute.Count > 0)
                {
                    int[] args = new int[addTemp.arrFortifiedAttribute.Count];
                    for (int i = 0; i < addTemp.arrFortifiedAttribute.Count; i++)
                    {
                        args[i] = addTemp.arrFortifiedAttribute[i].nValue;
                    }
                    uiLabelDesc.text = CTools.GetTextByIdAndArrParam(cPetSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed, args);
                }
                else
                {
                    ExpressionEnv env = new ExpressionEnv();
                    env.SetupVarible("caster.petsoullevel", nLevel);
                    string szDesc = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(cPetSoulSpriteInfo.PetSoulTempLate.nSoulDescDetailed), 1, env);
                    uiLabelDesc.text = szDesc;
                }
            }
        }

        private void OnClickCombineBtn(GameObject go)
        {
            if (cPetSoulSpriteInfo == null || cMoudlePlay == null)
                return;

            // Only opens the popup for the stored soul; the combine request itself is sent from
            // that popup.
            cMoudlePlay.PetLogic.UiPetWarSoulCombinePopupLogic.OpenCombinePopup(cPetSoulSpriteInfo);
        }
    };
}
