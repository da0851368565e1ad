/*
 * Shows a token-exchange dialog with the current token, the token it becomes, a text naming both
 * with the title the new token grants, and the money cost, then requests the exchange. ShowRing
 * fills everything when the show finishes and stores the cost in needMoney. OnClickOkBtn checks
 * needMoney against the player's commonRecharge balance before sending the request.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 信物置换界面
    /// </summary>
    public class UiMarriageChangeLetterDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("返回按钮")]
        GameObject m_CloseBtn;

        [SerializeField, Header("确定按钮")]
        GameObject m_OkBtn;

        [SerializeField, Header("文本内容")]
        UILabel m_ContentLabel;

        [SerializeField, Header("当前信物")]
        UiCommonSmallItemPanel m_curLetterPanel;

        [SerializeField, Header("置换后的信物")]
        UiCommonSmallItemPanel m_NowLetterPanel;

        [SerializeField, Header("置换所需金钱数量")]
        UILabel m_MoneyLabel;

        UiMarriageChangeLetterLogic m_iLogic = null;

        /// <summary>
        /// Cost taken from the first entry of the exchange's cost list in ShowRing; it stays 0 when
        /// there is no cost entry, so any balance of zero or more passes the check.
        /// </summary>
        int needMoney = 0;

        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiMarriageChangeLetterLogic;

            ToolsForUI.AddClickEvent(m_CloseBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(m_OkBtn, OnClickOkBtn);
        }

        public override void Release()
        {
            // Releases the two item panels that ShowRing initialised, then the base designer.
            m_curLetterPanel.Release();
            m_NowLetterPanel.Release();
            base.Release();
        }

        public override void ShowFinished()
        {
            ShowRing();
        }

        #region 事件回调

        void ShowRing()
        {
            // Nothing is shown unless both token ids are positive. The text also needs both items
            // and the title entry, while the panels and the cost are filled whether or not the
            // text is set.
            if (m_iLogic.CurLetterId > 0 && m_iLogic.NewLetterId > 0)
            {
                if (m_ContentLabel != null)
                {
                    //变化前的信物道具
                    ItemBaseData item1 = null;
                    AData<ItemBaseData>.Dict.TryGetValue(m_iLogic.CurLetterId, out item1);
                    //变化后的信物道具
                    ItemBaseData item2 = null;
                    AData<ItemBaseData>.Dict.TryGetValue(m_iLogic.NewLetterId, out item2);
                    if (item1 != null && item2 != null)
                    {
                        //前一个信物道具
                        string str1 = TxtData.GetItemNameFormatedByQuality(item1.quality, CTools.GetTextByStrID(item1.name_id));
                        //后一个信物道具
                        string str2 = TxtData.GetItemNameFormatedByQuality(item2.quality, CTools.GetTextByStrID(item2.name_id));

                        // The title is looked up from the new token, not the current one.
                        int TitleId = m_iLogic.GetMarryTitleByLetterId(m_iLogic.NewLetterId);

                        TitleData titleData = null;
                        AData<TitleData>.Dict.TryGetValue(TitleId, out titleData);

                        if (titleData != null)
                        {
                            // title_name holds a text id as a string; int.Parse throws if it is
                            // not numeric.
                            int nameId = int.Parse(titleData.title_name);
                            string titleName = TxtData.GetItemNameFormatedByChatItemQuality(titleData.title_color, CTools.GetTextByStrID(nameId));
                            m_ContentLabel.text = CTools.GetTextByStrID(90200870, str1, str2, titleName);
                        }
                    }
                }

                //当前信物
                if (m_curLetterPanel != null)
                {
                    m_curLetterPanel.gameObject.SetActive(true);

                    // Each panel is given this dialog's logic before Init, then only the item id
                    // to display.
                    m_curLetterPanel.UiLogic = m_iLogic;
                    m_curLetterPanel.Init();
                    m_curLetterPanel.SetupData(m_iLogic.CurLetterId);
                }

                //置换后的信物
                if (m_NowLetterPanel != null)
                {
                    m_NowLetterPanel.gameObject.SetActive(true);

                    m_NowLetterPanel.UiLogic = m_iLogic;
                    m_NowLetterPanel.Init();
                    m_NowLetterPanel.SetupData(m_iLogic.NewLetterId);
                }

                MarryEquipData marryEquipData = m_iLogic.GetMarryEquipDataByLetterId(m_iLogic.CurLetterId,m_iLogic.NewLetterId);
                if (marryEquipData != null && marryEquipData.ltSubstirution_cost.Count > 0)
                {
                    // Only the first cost entry is used; for example, a value of 500 makes the
                    // label read 500 and sets needMoney to 500.
                    int n = marryEquipData.ltSubstirution_cost[0].nValue;

                    needMoney = n;
                    m_MoneyLabel.text = n.ToString();
                }

            }
        }


        void OnClickCloseBtn(GameObject go)
        {
            m_iLogic.Close();
        }

        void OnClickOkBtn(GameObject go)
        {
            // With needMoney 500 and a balance of 300, the exchange-or-recharge dialog opens for
            // 500 and this dialog stays open. Otherwise the exchange request is sent and the
            // dialog closes.
            if (CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.commonRecharge) < needMoney)
            {
                CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.commonRecharge, needMoney);
                return;
            }

            CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.ReqMarryRingExchange();

            m_iLogic.Close();
        }
        #endregion
    }
}
