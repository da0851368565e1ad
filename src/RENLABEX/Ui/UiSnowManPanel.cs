/*
 * Shows one snowman option: a localized description, a row of reward icons, the item that must be
 * handed in, and a button that starts the hand-in flow. The owning window calls SetData to bind
 * the logic and snow type, and that call also draws the required item. The window then calls
 * ShowCurNeedItem again whenever the status or the bag contents change. The stored snow type is
 * what the hand-in button later uses, and Release clears it back to None.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 雪人 实例的Script.
    /// <para>  ==EntityPrefab的路径为：Source_Prefab/package_ui_snowman/snowman_MainUi.prefab ==</para>
    /// <para>Created by AutoMaker.exe, please don't modify it by yourself!</para>
    /// </summary>
    public class UiSnowManPanel : NGUIDesignerBase
    {
        /// <summary>
        /// 文字描述.
        /// </summary>
        [Header("文字描述")]
        [SerializeField]
        private UILabel m_UiDesLabel = null;

        /// <summary>
        /// 奖励Table.
        /// </summary>
        [Header("奖励Table")]
        [SerializeField]
        private UITable m_UiAwardTable = null;

        /// <summary>
        /// 消耗品.
        /// </summary>
        [Header("消耗品")]
        [SerializeField]
        private UiCommonSmallItemPanel m_UiItemPanel = null;
        /// <summary>
        /// 上缴.
        /// </summary>
        [Header("上缴")]
        [SerializeField]
        private GameObject m_UiOkBtn = null;

        /// <summary>
        /// Set by SetData so that OnClickOk knows which type to hand in, and None means the panel
        /// is not bound.
        /// </summary>
        private ESnowType curSnowType = ESnowType.None;

        /// <summary>
        /// UiPanel的列表.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_SmallItemPanel;

        /// <summary>
        /// UiLogic的引用
        /// </summary>
        private UiSnowManMainLogic m_iLogic;

        #region 继承类的逻辑


        /// <summary>
        /// 释放回调.
        /// </summary>
        public override void Release()
        {
            // Resetting the type means a released panel no longer points at a snow type until
            // SetData binds it again.
            curSnowType = ESnowType.None;
            base.Release();
        }

        #endregion

        public void SetData(UiSnowManMainLogic m_Logic, ESnowType snowType)
        {
            m_iLogic = m_Logic;
            curSnowType = snowType;

            string strText = string.Empty;
            List<IdAndIntValue> ltAward = null;
            // Only Type1, Type2 and Type3 are handled. Any other value leaves the text empty and
            // the reward list null, so the description is blanked and the reward table is left
            // untouched.
            switch (snowType)
            {
                case ESnowType.Type1:
                    strText = CTools.GetTextByStrID(90178083);
                    ltAward = ExchangeActiveDayData.Get().ltExchange1;
                    break;
                case ESnowType.Type2:
                    strText = CTools.GetTextByStrID(90178084);
                    ltAward = ExchangeActiveDayData.Get().ltExchange2;
                    break;
                case ESnowType.Type3:
                    strText = CTools.GetTextByStrID(90178085);
                    ltAward = ExchangeActiveDayData.Get().ltExchange3;
                    break;
            }

            if (m_UiDesLabel != null)
            {
                m_UiDesLabel.text = strText;
            }

            if (m_UiAwardTable != null && null != ltAward && ltAward.Count > 0)
            {
                // AddPanelList receives the panel list by reference and the reward count. It runs
                // the callback once per index, so each reward panel is bound to the logic,
                // initialized, and set to that reward's ID and amount from ltAward.
                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_SmallItemPanel, m_iLogic,
                 ltAward.Count,
                 "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",
                 m_UiAwardTable.transform,
                 (item, index) =>
                 {
                     item.UiLogic = m_iLogic;
                     item.Init();
                     item.SetData(ltAward[index].nID, ltAward[index].nValue);
                 });

                // Reposition lays the table out again after its child panels were added or
                // changed.
                m_UiAwardTable.Reposition();
            }

            // The required item is drawn as part of binding, so the panel is complete even before
            // any status or bag event arrives.
            ShowCurNeedItem(m_Logic, snowType);

            ToolsForUI.AddClickEvent(m_UiOkBtn, OnClickOk);

        }

        public void ShowCurNeedItem(UiSnowManMainLogic m_Logic, ESnowType snowType)
        {
            if (null != m_UiItemPanel)
            {
                m_UiItemPanel.UiLogic = m_Logic;
                // The item panel is initialized on every refresh, since the owning window calls
                // this method repeatedly.
                m_UiItemPanel.Init();

                int needItemID = CGameMaster.Instance.MoudlePlay.LogicSnowMan.NeedItemIDByESnowType(snowType);

                // An ID of 0 means no item is configured for the type, and the panel is left as it
                // was. An ID missing from ItemBaseData.Dict is handled the same way.
                if (needItemID != 0)
                {
                    ItemBaseData data = null;
                    if (ItemBaseData.Dict.TryGetValue(needItemID, out data))
                    {
                        // The count comes from the bag through GetItemCountIgnoreBind, with the
                        // true flag passed as given, and is shown together with the item's base
                        // data.
                        int itemCount = m_Logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(needItemID, true);
                        m_UiItemPanel.SetData(data, itemCount, false, false);
                    }
                }
            }
        }

        #region 点击事件

        private void OnClickOk(GameObject go)
        {
            int needItemID = CGameMaster.Instance.MoudlePlay.LogicSnowMan.NeedItemIDByESnowType(this.curSnowType);
            // Only a positive required item ID opens the quick item flow, and 0 or a negative ID
            // does nothing.
            if (needItemID > 0)
            {
                CGameMaster.Instance.MoudlePlay.LogicSnowMan.OpenQuickItemLogic(this.curSnowType, needItemID);
            }
        }

        #endregion



    }


}
