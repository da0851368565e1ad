/*
 * Runs the rename dialog for either a player or a group, as chosen by the logic's eChangeNameType.
 * Init shows the rename card item with the owned count and keeps it current through ItemLogic's
 * EventUpdateMaterial. Each input change strips characters and cuts the name to 12 words. The OK
 * button checks the card count, validates the name, then opens a confirm box whose callback sends
 * the player or group rename message. Release closes the confirm box and removes the input and
 * item handlers that Init added.
 */
using UnityEngine;
using RENLABEX.Game;
using ProtoBuf;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteExtra;

/// <summary>
/// Compared with mLogic.eChangeNameType after a cast; Player is 1, so Group is 2 and Max is 3.
/// </summary>
public enum EChangeNameType
{
    EChangeName_Invalid = -1,

    EChangeName_Player = 1,
    EChangeName_Group,

    EChangeName_Max,
}


public class UIChangeNameDesigner : NGUIDesignerBase
{
    [SerializeField]    [Header("关闭按钮")] GameObject m_CloseBtn;
    [SerializeField]    [Header("取消按钮")] GameObject CancelBtn;
    [SerializeField]    [Header("确定按钮")] GameObject OKBtn;
    [SerializeField]    [Header("输入框")] UIInput NameInput;
    [SerializeField]    [Header("说明label")] UILabel DesLabel;
    [SerializeField]    [Header("物品")] UiCommonSmallItemPanel ItemPanel;

    /// <summary>
    /// The open confirm box; ClickOk closes the old one before opening another, so at most one is
    /// kept.
    /// </summary>
    private UiMessageBoxLogic aLogic;
    private UiChangeNameLogic mLogic;
    /// <summary>
    /// The input value as it was after the last cleanup in OnInputNameLimit.
    /// </summary>
    private string m_strNameValue;

    #region 操作

    public override void Release()
    {
        if (aLogic != null)
        {
            aLogic.Close();
            aLogic = null;
        }

        if (NameInput != null)
        {
            NameInput.value = string.Empty;
            EventDelegate.Remove(NameInput.onChange, OnInputNameLimit);
        }

        var itemlogic = CGameMaster.Instance.MoudlePlay.ItemLogic;
        itemlogic.EventUpdateMaterial -= UpdateItem;

        base.Release();
    }

    public override void Init()
    {
        base.Init();

        // mLogic has to be set before the item lookups below, which read ChangeNameNeedCardId
        // through it.
        mLogic = UiLogic as UiChangeNameLogic;

        ToolsForUI.AddClickEvent(m_CloseBtn, ClickClose);
        ToolsForUI.AddClickEvent(CancelBtn, ClickClose);
        ToolsForUI.AddClickEvent(OKBtn, ClickOk);

        


        if (NameInput != null)
        {
            NameInput.value = string.Empty;
            EventDelegate.Add(NameInput.onChange, OnInputNameLimit);
        }

        // ContainsKey guards the indexer below, so a card id missing from the item table leaves
        // the panel unset instead of throwing.
        if (AData<RENLABEX.Data.ItemBaseData>.Dict.ContainsKey(mLogic.ChangeNameNeedCardId)
            && ItemPanel != null)
        {

            ItemPanel.UiLogic = this.UiLogic;
            int hasnum = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(mLogic.ChangeNameNeedCardId);
            ItemPanel.SetItemData(AData<RENLABEX.Data.ItemBaseData>.Dict[mLogic.ChangeNameNeedCardId], hasnum);
        }


        //item data 更新
        var itemlogic = CGameMaster.Instance.MoudlePlay.ItemLogic;
        // Release removes this handler, pairing with this subscription.
        itemlogic.EventUpdateMaterial += UpdateItem;
    }

    /// <summary>
    /// 数据更新则更新物品
    /// </summary>
    private void UpdateItem(int _itemid)
    {
        // Only changes to the rename card's id refresh the panel.
        if (_itemid == mLogic.ChangeNameNeedCardId
            && AData<RENLABEX.Data.ItemBaseData>.Dict.ContainsKey(mLogic.ChangeNameNeedCardId)
            && ItemPanel != null)
        {

            ItemPanel.UiLogic = this.UiLogic;
            int hasnum = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(mLogic.ChangeNameNeedCardId);
            ItemPanel.SetItemData(AData<RENLABEX.Data.ItemBaseData>.Dict[mLogic.ChangeNameNeedCardId], hasnum);
        }

    }

    #endregion


    #region UI平台操作
    private void ClickClose(GameObject go)
    {
        UiLogic.Close();
    }

    private void ClickOk(GameObject go)
    {
        int hasnum = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(mLogic.ChangeNameNeedCardId);
        // With no card, a notice is shown only for Player and Group, and nothing is sent.
        if (hasnum <= 0)
        {
            if ((EChangeNameType)mLogic.eChangeNameType == EChangeNameType.EChangeName_Player)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90162378, 0);
            }
            else if ((EChangeNameType)mLogic.eChangeNameType == EChangeNameType.EChangeName_Group)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90162379, 0);
            }

            return;
        }


        string newname = string.Empty;

        if (NameInput != null)
        {
            newname = NameInput.value;
        }

        // CheckNewName shows its own notice when it rejects the name.
        if (!CheckNewName(newname))
        {
            return;
        }
        
        // Closing any previous box first keeps a single confirm box open.
        if (aLogic != null)
        {
            aLogic.Close();
            aLogic = null;
        }

        aLogic = new UiMessageBoxLogic();

        // The callback captures newname as read at click time, so later edits to the input do not
        // change what is sent.
        UiMessageBoxLogic.DelegateBtnCallBack cb = delegate()
        {
            if ((EChangeNameType)mLogic.eChangeNameType == EChangeNameType.EChangeName_Player)
            {
                message.CRoleChangeNameMsg1555 msg = new message.CRoleChangeNameMsg1555();
                msg.newName = newname;
                ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
            }
            else if ((EChangeNameType)mLogic.eChangeNameType == EChangeNameType.EChangeName_Group)
            {
                message.CChangeUnionName1754 msg = new message.CChangeUnionName1754();
                msg.name = newname;
                ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
            }
        };

        // Only Player and Group open a box; any other type ends here without sending.
        if ((EChangeNameType)mLogic.eChangeNameType == EChangeNameType.EChangeName_Player)
        {
            aLogic.OpenAskBox(CTools.GetTextByStrID(90020728, newname), cb);
        }
        else if ((EChangeNameType)mLogic.eChangeNameType == EChangeNameType.EChangeName_Group)
        {
            aLogic.OpenAskBox(CTools.GetTextByStrID(90012618, newname), cb);
        }
        
    }

    private bool CheckNewName(string _newname)
    {
        bool bValid = true;

        int msgId = 0;

        // Checks run in order: an empty name first, then, for a player, a name equal to the
        // current role name, then, for a group, a name equal to the current union name. The first
        // rule that matches picks the notice id.
        if (string.IsNullOrEmpty(_newname))
        {
            if ((EChangeNameType)mLogic.eChangeNameType == EChangeNameType.EChangeName_Player)
            {
                msgId = 90091076;
            }
            else if ((EChangeNameType)mLogic.eChangeNameType == EChangeNameType.EChangeName_Group)
            {
                msgId = 90162377;
            }
            bValid = false;
        }
        // player
        else if ((EChangeNameType)mLogic.eChangeNameType == EChangeNameType.EChangeName_Player 
            && _newname.CompareTo(CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName) == 0)
        {
            msgId = 90020729;
            bValid = false;
        }
        //group
        else if ((EChangeNameType)mLogic.eChangeNameType == EChangeNameType.EChangeName_Group
            && _newname.CompareTo(CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionName) == 0)
        {
            msgId = 90012619;
            bValid = false;
        }



        if (!bValid)
        {
            // One notice is shown per rejection.
            CGameMaster.Instance.MoudlePlay.ShowNotice(msgId, 0);
        }

        return bValid;
    }

    private void OnInputNameLimit()
    {
        if (NameInput != null)
        {
            // Each change first passes the value through GetStringValueRemove, then cuts it to 12
            // words.
            NameInput.value = ToolsForUI.GetStringValueRemove(NameInput.value);

            string temp = null;
            //验证字数
            if (ToolsForUI.CutStringByWordNumber(NameInput.value, 12, out temp, false))
            {
                // A cut that returns true but gives no string keeps the cleaned value unchanged.
                if (temp != null)
                {
                    m_strNameValue = temp;
                }
                else
                {
                    m_strNameValue = NameInput.value;
                }
            }
            else
            {
                m_strNameValue = NameInput.value;
            }

            // Writing back replaces the input with the cleaned and cut text.
            NameInput.value = m_strNameValue;
        }
    }


    #endregion
}
