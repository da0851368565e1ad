/*
 * Shows a GM gift-exchange panel: the GM's name, optional chat and QQ contact rows with copy
 * buttons, the gift item's reward list, and a code input that only keeps ASCII letters and digits,
 * cut to 18 characters. Init wires the buttons and the input handler, and ShowFinished then fills
 * everything from m_iLogic.CurGMGiftInfo through SetUIInfo. The claim button sends the code with
 * the gift item id to the server, and the input is emptied after every click. The reward panels in
 * ltItemPanels are rebuilt on each fill and cleared by Init and Release.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
////// 这个类由ui编辑器自动生成，请勿手动改动
//////

using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiGMGiftExchangeDesigner : NGUIDesignerBase
    {
        #region 新功能增加
        [Header("标题label")]
        [SerializeField] private UILabel m_uiTitle;

        [Header("GM名字label")]
        [SerializeField] private UILabel m_uiGMNameLabel;

        [Header("QQ微信Table")]
        [SerializeField] private UITable m_uiChatTable;

        [Header("左右滑动Scrollview")]
        [SerializeField] private UIScrollView m_uiScrollview;

        [Header("物品Table")]
        [SerializeField] private UITable m_uiRewardTable;

        [Header("激活码输入框")]
        [SerializeField] private UIInput m_uiInputKey;

        [Header("领取按钮")]
        [SerializeField] private GameObject m_uiGetBtn;

        [Header("QQ信息")]
        [SerializeField] private CConnectNumber m_uiQQInfo;

        [Header("Chat信息")]
        [SerializeField] private CConnectNumber m_uiChatInfo;

        //self logic 
        private UiGMGiftExchangeLogic m_iLogic;
        /// <summary>
        /// Reward item panels created under m_uiRewardTable; SetUIInfo rebuilds them, and Init and
        /// Release clear them through ToolsForUI.
        /// </summary>
        List<UiCommonSmallItemPanel> ltItemPanels;
        #endregion

        /// <summary>
        /// Matches one or more ASCII letters or digits and nothing else; an empty string does not
        /// match, so empty text takes the no-match branch in SetInput.
        /// </summary>
        private Regex reg = new Regex("^[A-Za-z0-9]+$");

        #region 新功能的增加
        [System.Serializable]
        class CConnectNumber
        {
            [Header("号码")]
            [SerializeField] public UILabel m_uiNum;

            [Header("复制按钮")]
            [SerializeField] public GameObject m_uiCopyBtn;

            [Header("根节点")]
            [SerializeField] public GameObject m_uiRoot;
        }
        #endregion

        #region InterfaceRegion
        public override void Init()
        {
            // An "as" cast gives null when UiLogic is another logic type; every later member reads
            // CurGMGiftInfo and MoudlePlay through this field.
            m_iLogic = UiLogic as UiGMGiftExchangeLogic;

            if (m_uiChatInfo != null && m_uiChatInfo.m_uiCopyBtn != null)
            {
                ToolsForUI.AddClickEvent(m_uiChatInfo.m_uiCopyBtn, OnClickChatCopy);
            }
            if (m_uiQQInfo != null && m_uiQQInfo.m_uiCopyBtn != null)
            {
                ToolsForUI.AddClickEvent(m_uiQQInfo.m_uiCopyBtn, OnClickQQCopy);
            }

            ToolsForUI.AddClickEvent(m_uiGetBtn, OnClickGetBtn);
            ToolsForUI.ClearPanelList(ref ltItemPanels, m_iLogic);

            if (m_uiInputKey != null)
            {
                // Removing before adding keeps a single registration if Init runs more than once
                // on the same input.
                EventDelegate.Remove(m_uiInputKey.onChange, NeedAncientJadeInput);
                EventDelegate.Add(m_uiInputKey.onChange, NeedAncientJadeInput);
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            SetUIInfo();
            base.ShowFinished();
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref ltItemPanels, m_iLogic);
            base.Release();
        }

        #endregion


        #region Fuction
        void NeedAncientJadeInput()
        {
            if (m_uiInputKey != null)
            {
                SetInput(m_uiInputKey.value);
            }
        }

        /// <summary>
        /// Checks the input's current text, not str. When that text is alphanumeric, str is written
        /// back cut to 18 characters, so a 20-character code keeps its first 18. Otherwise, for
        /// example with "AB-12", the input is emptied. NeedAncientJadeInput passes that same text,
        /// so both checks see the same string there.
        /// </summary>
        public void SetInput(string str)
        {
            if (reg.IsMatch(m_uiInputKey.value))
            {
                if (m_uiInputKey != null)
                {
                    if (str.Length > 18)
                    {
                        m_uiInputKey.value = str.Substring(0, 18);
                    }
                    else
                    {
                        m_uiInputKey.value = str;
                    }
                }
            }
            else
            {
                m_uiInputKey.value = string.Empty;
            }
        }

        public void SetUIInfo()
        {
            if (m_iLogic.CurGMGiftInfo != null)
            {
                if (m_uiGMNameLabel != null)
                {
                    m_uiGMNameLabel.text = m_iLogic.CurGMGiftInfo.GMName;
                }
                //chat非空，则显示，为空则隐藏,同样QQ，chat或QQ为空则隐藏控件，Table会包含显示QQ、Chat
                if (m_iLogic.CurGMGiftInfo.GMChat != null && m_iLogic.CurGMGiftInfo.GMChat != string.Empty && m_uiChatInfo != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiChatInfo.m_uiRoot, true);
                    if (m_uiChatInfo.m_uiNum != null)
                    {
                        m_uiChatInfo.m_uiNum.text = m_iLogic.CurGMGiftInfo.GMChat;
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiChatInfo.m_uiRoot, false);
                }

                if (m_iLogic.CurGMGiftInfo.GMQQ != 0 && m_uiQQInfo != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiQQInfo.m_uiRoot, true);
                    if (m_uiQQInfo.m_uiNum != null)
                    {
                        m_uiQQInfo.m_uiNum.text = m_iLogic.CurGMGiftInfo.GMQQ.ToString();
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiQQInfo.m_uiRoot, false);
                }

                // Repositioning after the visibility changes lets the table close the gap a hidden
                // contact row leaves.
                if (m_uiChatTable != null)
                {
                    m_uiChatTable.Reposition();
                }


                if (m_uiRewardTable != null)
                {
                    // Old panels are cleared first so a refill never stacks a second set of
                    // rewards.
                    ToolsForUI.ClearPanelList(ref ltItemPanels, m_iLogic);
                    ItemBaseData itemData;
                    if (!ItemBaseData.Dict.TryGetValue(m_iLogic.CurGMGiftInfo.ItemId, out itemData))
                    {
                        // Without a matching item row the method stops here, leaving the title,
                        // the reward list and the scroll position unchanged.
                        return;
                    }
                    if (m_uiTitle != null)
                    {
                        m_uiTitle.text = itemData.name;
                    }

                    // Creates one panel per reward entry under the reward table; the callback gets
                    // each new panel and its index, and the index selects that reward's item id
                    // and count.
                    ToolsForUI.AddPanelList(ref ltItemPanels, m_iLogic, m_iLogic.CurGMGiftInfo.LtRewardItems.Count, 
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_VipgiftbagWindow/VipgiftbagWindow_Model.prefab", m_uiRewardTable.gameObject.transform, (item, index) =>
                    {
                        item.UiLogic = m_iLogic;
                        item.Init();
                        item.SetData(m_iLogic.CurGMGiftInfo.LtRewardItems[index].nItemID, m_iLogic.CurGMGiftInfo.LtRewardItems[index].nItemNum);
                    });
                    m_uiRewardTable.Reposition();
                }

                if (m_uiScrollview != null)
                {
                    // Resetting after the table is repositioned moves the view back to the start
                    // of the new contents.
                    m_uiScrollview.ResetPosition();
                }
            }
        }
        #endregion

        #region UIEvent
        //点击领取按钮
        public void OnClickGetBtn(GameObject go)
        {
            //激活码输入编辑框是否符合要求，只能包含字母数字
            if (string.IsNullOrEmpty(m_uiInputKey.value) || reg.IsMatch(m_uiInputKey.value))
            {
                //激活码不为空则发送请求，为空则提示
                if (string.IsNullOrEmpty(m_uiInputKey.value) == false && m_iLogic.CurGMGiftInfo != null)
                {
                    // Reached only for a non-empty alphanumeric code while gift info is present;
                    // itemId ties the code to the gift on show.
                    var msg = new message.CUseCDKMsg1267();
                    msg.cdkcode = m_uiInputKey.value;
                    msg.itemId = m_iLogic.CurGMGiftInfo.ItemId;

                    ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);

                }
                else
                {
                    // An empty code, or missing gift info, ends here; the notice shown depends on
                    // whether the player is on the battle server.
                    if (m_iLogic.MoudlePlay.bInBattleServer)
                    {
                        m_iLogic.MoudlePlay.ShowNotice(90098564);
                    }
                    else
                    {
                        m_iLogic.MoudlePlay.ShowNotice(90098561);
                    }
                }
            }
            else
            {
                // Reached when the code holds any character other than an ASCII letter or digit.
                m_iLogic.MoudlePlay.ShowNotice(90172958);
            }
            //清空输入框
            m_uiInputKey.value = string.Empty;
        }
        //Chat复制
        public void OnClickChatCopy(GameObject go)
        {
            // Empty text is copied when there is no chat contact, so the clipboard is still
            // overwritten.
            string str = string.Empty;
            if ((m_iLogic.CurGMGiftInfo != null) && m_iLogic.CurGMGiftInfo.GMChat != string.Empty && m_iLogic.CurGMGiftInfo.GMChat != null)
            {
                str = m_iLogic.CurGMGiftInfo.GMChat;
            }

            // The copy only happens when the Android linker instance exists, but the notice below
            // is shown in either case.
            if (AndroidFunctionLinker.Instance != null)
            {
                AndroidFunctionLinker.Instance.CopyTextToClipboard(str);
            }

            CGameMaster.Instance.MoudlePlay.ShowNotice(90160997);
        }
        //QQ复制
        public void OnClickQQCopy(GameObject go)
        {
            string str = string.Empty;
            // A QQ value of 0 counts as no contact, the same test SetUIInfo uses to hide the row.
            if ((m_iLogic.CurGMGiftInfo != null) && (m_iLogic.CurGMGiftInfo.GMQQ != 0))
            {
                str = m_iLogic.CurGMGiftInfo.GMQQ.ToString();
            }
            if (AndroidFunctionLinker.Instance != null)
            {
                AndroidFunctionLinker.Instance.CopyTextToClipboard(str);
            }

            CGameMaster.Instance.MoudlePlay.ShowNotice(90160997);
        }

        #endregion
    }
}
