/*
 * Confirmation window for paying to light up star tray slots. ShowFinished reads the first
 * itemCost entry of the tray's ArmGadAstrolabe for the currency icon, then shows the single-light
 * cost on the left and the logic's TotalCost on the right. Both buttons compare the player's held
 * count of that currency with the cost. Lighting the selected slot calls LightUp with the once
 * type directly, while lighting all slots asks for confirmation first. When the count is short,
 * OpenCoinExchangeWindow opens a window chosen by the currency's item id.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiSkillArmStarPayLightUpDesigner : NGUIDesignerBase
    {
        #region Unity属性
        //--------标题--------
        [Header("标题")]
        public UILabel m_uiTitleLable = null;

        //--------详细信息介绍--------
        [Header("详细信息介绍")]
        public UILabel m_uiDetailLable = null;

        //--------点亮消耗金币左--------
        [Header("点亮消耗金币图标左")]
        public UISprite m_uiCostSpriteL = null;

        //--------点亮消耗金币左数量--------
        [Header("点亮消耗金币数量左")]
        public UILabel m_uiCostLabelL = null;

        //--------点亮消耗金币右--------
        [Header("点亮消耗金币图标右")]
        public UISprite m_uiCostSpriteR = null;

        //--------点亮消耗金币右数量--------
        [Header("点亮消耗金币数量右")]
        public UILabel m_uiCostLabelR = null;

        //--------点亮选中--------
        [Header("点亮选中按钮")]
        public GameObject m_uiLightUpSelectBtn = null;

        //--------全部点亮--------
        [Header("全部点亮按钮")]
        public GameObject m_uiLightUpAllBtn = null;
        #endregion

        UiSkillArmStarPayLightUpLogic m_iUiLogic = null;
        //用来实现代币兑换的逻辑
        private UiItemTipsLogic m_aItemTipsLogic = null;
        /// <summary>
        /// Currency item data cached by ShowFinished and cleared in Release.
        /// </summary>
        ItemBaseData data;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiSkillArmStarPayLightUpLogic;

            ToolsForUI.AddClickEvent(m_uiLightUpSelectBtn, LightUpSelectStar);
            ToolsForUI.AddClickEvent(m_uiLightUpAllBtn, LightUpLeftAllStars);

            base.Init();
        }

        public override void ShowFinished()
        {
            // If the currency id is missing from ItemBaseData.Dict, the method returns before any
            // label is written and before base.ShowFinished runs.
            if (ItemBaseData.Dict.TryGetValue(m_iUiLogic.StarTrayInfo.ArmGadAstrolabe.itemCost[0].nID, out data))
            {
                if (m_uiCostSpriteL != null)
                {
                    SetIcon(m_uiCostSpriteL, data.icon.iId);
                }
                
                if (m_uiCostSpriteR != null)
                {
                    SetIcon(m_uiCostSpriteR, data.icon.iId);
                }
            }
            else
            {
                return;
            }

            if (m_uiTitleLable != null)
            {
                m_uiTitleLable.text = CTools.GetTextByStrID(90170851);
            }

            if (m_uiDetailLable != null)
            {
                m_uiDetailLable.text = CTools.GetTextByStrID(90170431, m_iUiLogic.StarTrayInfo.ArmGadAstrolabe.Name);
            }

            if (m_uiCostLabelL != null)
            {
                m_uiCostLabelL.text = m_iUiLogic.StarTrayInfo.ArmGadAstrolabe.itemCost[0].nValue.ToString();
            }

            if (m_uiCostLabelR != null)
            {
                m_uiCostLabelR.text = m_iUiLogic.TotalCost.ToString();
            }

            if (m_uiLightUpSelectBtn != null)
            {
                // The caption is taken from the button's second child, so the prefab must keep a
                // UILabel at child index 1.
                m_uiLightUpSelectBtn.transform.GetChild(1).GetComponent<UILabel>().text = CTools.GetTextByStrID(90170881);
            }

            if (m_uiLightUpAllBtn != null)
            {
                m_uiLightUpAllBtn.transform.GetChild(1).GetComponent<UILabel>().text = CTools.GetTextByStrID(90170882);
            }


            base.ShowFinished();
        }

        public override void Release()
        {
            data = null;
            base.Release();
        }

        #region 点击点亮
        public void LightUpSelectStar(GameObject go)
        {
            //如果这个位置已经点亮了，则给出一个提示
            if (m_iUiLogic.StarTrayInfo.starTrayNum > 0)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90170883);
                return;
            }

            //判断需求货币是否满足，不满足就打开兑换界面
            //购买纹章时需求忽略绑定道具
            int needPay = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_iUiLogic.StarTrayInfo.ArmGadAstrolabe.itemCost[0].nID, true);
            // needPay holds the count the player owns, not a requirement. An equal count is
            // enough: owning 10 with a cost of 10 lights the slot.
            int onceCost = m_iUiLogic.StarTrayInfo.ArmGadAstrolabe.itemCost[0].nValue;
            if (needPay >= onceCost)
            {
                //点亮星盘
                m_iUiLogic.MoudlePlay.UiSkillArmFuseLogic.LightUp(m_iUiLogic.StarTrayInfo.starTrayId,
                    (int)EResonanceType.EK_RESONANCE_TYPE_ONCE);
            }
            else
            {
                OpenCoinExchangeWindow();
            }
        }

        public void LightUpLeftAllStars(GameObject go)
        {
            //判断需求货币是否满足，不满足就打开兑换界面
            //购买纹章需求忽略绑定道具
            int needPay = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_iUiLogic.StarTrayInfo.ArmGadAstrolabe.itemCost[0].nID, true);
            int totalCost = m_iUiLogic.TotalCost;
            // A zero total means nothing is left to light. This check comes before the funds test,
            // so the exchange window is not opened in that case.
            if (totalCost == 0)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90170884);
                return;
            }

            if (needPay >= totalCost)
            {
                // LightUp runs only if the ask box is confirmed, and the lambda reads StarTrayInfo
                // at that moment, not when the box opened.
                m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90170885, totalCost), () =>
                {
                    m_iUiLogic.MoudlePlay.UiSkillArmFuseLogic.LightUp(m_iUiLogic.StarTrayInfo.starTrayId, (int)EResonanceType.EK_RESONANCE_TYPE_TOTAL);
                });
            }
            else
            {
                OpenCoinExchangeWindow();
            }
        }
        #endregion

        public void OpenCoinExchangeWindow()
        {
            // Each currency id is tested on its own against a fixed value; an id that matches none
            // of them opens no window.
            if (m_iUiLogic.StarTrayInfo.ArmGadAstrolabe.itemCost[0].nID == 50000001)
            {
                // The exchange window opens only when both ItemLogic and its ExchangeCoidLogic
                // exist.
                if (CGameMaster.Instance.MoudlePlay.ItemLogic != null && CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
                {
                    CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.SilverCoin);
                }
            }

            if (m_iUiLogic.StarTrayInfo.ArmGadAstrolabe.itemCost[0].nID == 50000032)
            {
                if (CGameMaster.Instance.MoudlePlay.ItemLogic != null && CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
                {
                    //金币-元宝兑换
                    CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.GoldIngot);
                }
            }

            //砂蚀转盘
            if (m_iUiLogic.StarTrayInfo.ArmGadAstrolabe.itemCost[0].nID == 50000002)
            {
                // This local data hides the field of the same name, so the item cached by
                // ShowFinished is not replaced.
                ItemBaseData data;
                if (ItemBaseData.Dict.ContainsKey(50000002))
                {
                    data = ItemBaseData.Dict[50000002];
                    if (data != null)
                    {
                        // The tips logic is created on first use and reused for later shortfalls.
                        if (m_aItemTipsLogic == null)
                        {
                            m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                        }

                        m_aItemTipsLogic.OpenWithItemData(data);
                    }
                }
            }

            //精华兑换
            if (m_iUiLogic.StarTrayInfo.ArmGadAstrolabe.itemCost[0].nID == 50000003)
            {
                // For this currency the arm fuse UI is opened instead of an exchange window.
                CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.EK_UI_FOR_ARM_FUSE);
            }
        }
    }
}
