/*
 * Keeps the client's mail list in step with the server. Create registers handlers for the list,
 * new-mail, pick and remove replies, and Release unregisters them and clears the list and its
 * listeners, so the two calls must be paired. Each handler builds or updates MailInfoData entries.
 * NotifyMailList then sorts the list newest first, raises EventReceiveMailInfo and refreshes the
 * red point. GetMailInfos only sends the request, and its result arrives through the list handler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LiteExtra;
using message;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    /// <summary>
    /// The mailbox: the mail list the server sends (255), new mails (256), picked attachments (259)
    /// and removed mails (261); the mail red point follows the unread mails.
    /// </summary>
    public class CLogicMail
    {
        public delegate void DelegateReceiveMailInfo(List<MailInfoData> mailInfoList);
        public delegate void DelegateShowMailContentInfo(string id, MailInfoData mailInfo);

        /// <summary>
        /// Listeners get the live list, not a copy, so a listener that changes it changes the
        /// mailbox.
        /// </summary>
        public event DelegateReceiveMailInfo EventReceiveMailInfo;
        /// <summary>
        /// Raised only by ShowMailContentInfo, with the id and mail passed there.
        /// </summary>
        public event DelegateShowMailContentInfo EventShowMailContentInfo;

        /// <summary>
        /// One mail, with its texts built and its attachments turned into item infos.
        /// </summary>
        public class MailInfoData
        {
            public string mailId;
            public int sender;
            public string mailTitle = "";
            public string mailContent = "";
            public int mailCreateTime;
            public int mailDeadTime;
            public bool bIsHasAttachment;
            public bool bIsMailPicked;
            public bool bIsMailReaded;
            public List<CNormalItemInfo> itemInfoList = new List<CNormalItemInfo>();
            public List<CEquipItemInfo> equipItemList = new List<CEquipItemInfo>();
            public List<CAntiqueItemInfo> CAntiqueItemInfoList = new List<CAntiqueItemInfo>();
            public List<CMountPartItemInfo> MountPartItemInfoList = new List<CMountPartItemInfo>();
            public List<CMountSpiritStonePartItemInfo> MountSpiritStonePartItemInfoList = new List<CMountSpiritStonePartItemInfo>();
            public List<CEightDiagramEquipInfo> EightDiagramEquipInfoList = new List<CEightDiagramEquipInfo>();

            public MailInfoData(MailInfo info)
            {
                mailId = info.mailId;
                sender = info.sender;
                mailCreateTime = info.mailCreateTime;
                mailDeadTime = info.mailDeadTime;
                // The message holds these flags as ints, and any nonzero value counts as set.
                bIsHasAttachment = info.hasAttachment != 0;
                bIsMailPicked = info.mailPickState != 0;
                bIsMailReaded = info.mailReadState != 0;
                // A literal title wins. Otherwise the title text id is filled with its parameters.
                mailTitle = !string.IsNullOrEmpty(info.mailNormalTitle) ? info.mailNormalTitle : CTools.GetTextByStrID(info.mailTitleId, info.mailTitleParam);
                mailContent = BuildContent(info);
                // Normal items and equipment go through SetItems so that a pick reply can replace
                // them later. The other attachment kinds below are built once here, and a missing
                // list leaves its kind empty.
                SetItems(info.itemInfo, info.equipItem);
                if (info.antiqueItem != null)
                {
                    for (int i = 0; i < info.antiqueItem.Count; i++)
                    {
                        CAntiqueItemInfoList.Add(new CAntiqueItemInfo(info.antiqueItem[i]));
                    }
                }
                if (info.mountEquipItem != null)
                {
                    for (int i = 0; i < info.mountEquipItem.Count; i++)
                    {
                        MountPartItemInfoList.Add(new CMountPartItemInfo(info.mountEquipItem[i]));
                    }
                }
                if (info.spiritStoneEquip != null)
                {
                    for (int i = 0; i < info.spiritStoneEquip.Count; i++)
                    {
                        MountSpiritStonePartItemInfoList.Add(new CMountSpiritStonePartItemInfo(info.spiritStoneEquip[i]));
                    }
                }
                if (info.diagramEquip != null)
                {
                    for (int i = 0; i < info.diagramEquip.Count; i++)
                    {
                        EightDiagramEquipInfoList.Add(new CEightDiagramEquipInfo(info.diagramEquip[i]));
                    }
                }
            }

            public void setMailReaded()
            {
                bIsMailReaded = true;
            }

            /// <summary>
            /// Replaces the lists rather than appending to them: both are cleared first, and a null
            /// argument leaves that kind empty.
            /// </summary>
            public void SetItems(List<NormalItemInfo> ltItem, List<EquipItemInfo> ltEquip)
            {
                itemInfoList.Clear();
                equipItemList.Clear();
                if (ltItem != null)
                {
                    for (int i = 0; i < ltItem.Count; i++)
                    {
                        itemInfoList.Add(new CNormalItemInfo(ltItem[i]));
                    }
                }
                if (ltEquip != null)
                {
                    for (int i = 0; i < ltEquip.Count; i++)
                    {
                        equipItemList.Add(new CEquipItemInfo(ltEquip[i]));
                    }
                }
            }

            /// <summary>
            /// Literal mail text wins; otherwise the template with its parameters in index order,
            /// followed by the text in the player's language.
            /// </summary>
            static string BuildContent(MailInfo info)
            {
                if (!string.IsNullOrEmpty(info.mailNormalContent))
                {
                    return info.mailNormalContent;
                }
                StringBuilder content = new StringBuilder();
                // The template part needs both a known TxtData id and a parameter list. If either
                // is missing, that part is skipped and only the language text, if any, remains.
                if (AData<TxtData>.Dict.ContainsKey(info.mailContentId) && info.mailContentParm != null)
                {
                    // Sorts the message's own list in place by index, so the parameters fill the
                    // template slots in order. For example, indexes 2, 0, 1 end up as slot 0, 1,
                    // 2.
                    info.mailContentParm.Sort((a, b) => { return a.index.CompareTo(b.index); });
                    object[] conParms = new object[info.mailContentParm.Count];
                    for (int i = 0; i < info.mailContentParm.Count; i++)
                    {
                        conParms[i] = CTools.GetStringByTxtParamData(info.mailContentParm[i]);
                    }
                    content.Append(CTools.GetTextByStrID(info.mailContentId, conParms));
                }
                if (info.mailContentStr != null)
                {
                    // The language text is appended after the filled template, not in place of it.
                    content.Append(CTools.GetMailContentByLanguage(info.mailContentStr));
                }
                // The text carries line breaks as a backslash followed by n, and this turns them
                // into real newlines.
                content.Replace("\\n", "\n");
                return content.ToString();
            }
        }

        /// <summary>
        /// The owning module, which supplies the network connection for requests and the red point
        /// logic.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Holds at most one entry per mail id as long as it is filled only by the handlers below,
        /// and is sorted newest first after each NotifyMailList.
        /// </summary>
        private List<MailInfoData> m_ltMailInfo = new List<MailInfoData>();

        public List<MailInfoData> MailInfoList
        {
            get { return m_ltMailInfo; }
        }

        public CLogicMail(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// Must run before the server replies are expected, or they are not handled here.
        /// </summary>
        public void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SSendMailListMsg255>((int)ProtocolId.Server.SSendMailListMsg255, HandleSSendMailListMsg);
            ATPackage.Instance.RegistResponseCallback<SAddMailMsg256>((int)ProtocolId.Server.SAddMailMsg256, HandleSAddMailMsg);
            ATPackage.Instance.RegistResponseCallback<SPickMailResultMsg259>((int)ProtocolId.Server.SPickMailResultMsg259, HandleSPickMailResultMsg);
            ATPackage.Instance.RegistResponseCallback<SRemoveMailResultMsg261>((int)ProtocolId.Server.SRemoveMailResultMsg261, HandleSRemoveMailResultMsg);
        }

        public void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SSendMailListMsg255>((int)ProtocolId.Server.SSendMailListMsg255, HandleSSendMailListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SAddMailMsg256>((int)ProtocolId.Server.SAddMailMsg256, HandleSAddMailMsg);
            ATPackage.Instance.UnregistResponseCallBack<SPickMailResultMsg259>((int)ProtocolId.Server.SPickMailResultMsg259, HandleSPickMailResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRemoveMailResultMsg261>((int)ProtocolId.Server.SRemoveMailResultMsg261, HandleSRemoveMailResultMsg);
            m_ltMailInfo.Clear();
            // Drops every listener, so views must subscribe again after the next Create.
            EventReceiveMailInfo = null;
            EventShowMailContentInfo = null;
        }

        /// <summary>
        /// Asks the server for the mail list; the reply raises EventReceiveMailInfo.
        /// </summary>
        public void GetMailInfos()
        {
            CRequestMailListMsg254 sendData = new CRequestMailListMsg254();
            ATPackage.Instance.SendToServer(sendData, m_iMoudlePlay.Master.NetGame);
        }

        public int GetNoReadMailCount()
        {
            int nCount = 0;
            for (int i = 0; i < m_ltMailInfo.Count; i++)
            {
                if (!m_ltMailInfo[i].bIsMailReaded)
                {
                    nCount++;
                }
            }
            return nCount;
        }

        public bool IsHaveUnclaimedMail()
        {
            for (int i = 0; i < m_ltMailInfo.Count; i++)
            {
                // A mail counts as unclaimed only while it has an attachment that has not been
                // picked.
                if (m_ltMailInfo[i].bIsHasAttachment && !m_ltMailInfo[i].bIsMailPicked)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Linear search by id that returns null when the id is absent.
        /// </summary>
        public MailInfoData GetCurMailInfoInList(string strMailId)
        {
            for (int i = 0; i < m_ltMailInfo.Count; i++)
            {
                if (m_ltMailInfo[i].mailId == strMailId)
                {
                    return m_ltMailInfo[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The red point stays on while unread mails remain, whatever is asked.
        /// </summary>
        public void ChangeMailRedPoint(bool bShow)
        {
            // For example, bShow false with 2 unread mails keeps the point on, and bShow false
            // with 0 unread turns it off.
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mail, bShow || GetNoReadMailCount() > 0);
        }

        public void ShowMailContentInfo(string strLastId, MailInfoData aMailInfo)
        {
            if (EventShowMailContentInfo != null)
            {
                EventShowMailContentInfo(strLastId, aMailInfo);
            }
        }

        void NotifyMailList()
        {
            // Newest first.
            m_ltMailInfo.Sort((a, b) => { return b.mailCreateTime.CompareTo(a.mailCreateTime); });
            if (EventReceiveMailInfo != null)
            {
                EventReceiveMailInfo(m_ltMailInfo);
            }
            // Passing false lets the unread count alone decide the red point.
            ChangeMailRedPoint(false);
        }

        void HandleSSendMailListMsg(SSendMailListMsg255 _GameData)
        {
            // A full list reply replaces everything held before.
            m_ltMailInfo.Clear();
            for (int i = 0; i < _GameData.mailinfo.Count; i++)
            {
                m_ltMailInfo.Add(new MailInfoData(_GameData.mailinfo[i]));
            }
            NotifyMailList();
        }

        void HandleSAddMailMsg(SAddMailMsg256 _GameData)
        {
            if (_GameData.mailinfo == null)
            {
                return;
            }
            // A mail already held with the same id is replaced, not duplicated.
            MailInfoData aOld = GetCurMailInfoInList(_GameData.mailinfo.mailId);
            if (aOld != null)
            {
                m_ltMailInfo.Remove(aOld);
            }
            // Appended at the end; the sort in NotifyMailList then places it by create time.
            m_ltMailInfo.Add(new MailInfoData(_GameData.mailinfo));
            NotifyMailList();
        }

        void HandleSPickMailResultMsg(SPickMailResultMsg259 _GameData)
        {
            if (_GameData.info == null)
            {
                return;
            }
            MailInfoData aMail = GetCurMailInfoInList(_GameData.info.mailId);
            if (aMail == null)
            {
                return;
            }
            // Only the pick state and the normal and equipment lists are refreshed. Antiques,
            // mount parts, spirit stones and diagram equipment keep what the mail came with.
            aMail.bIsMailPicked = _GameData.info.mailPickState != 0;
            aMail.SetItems(_GameData.info.itemInfo, _GameData.info.equipItem);
            NotifyMailList();
        }

        void HandleSRemoveMailResultMsg(SRemoveMailResultMsg261 _GameData)
        {
            // Any result other than 1 leaves the list as it is and notifies no one.
            if (_GameData.result != 1)
            {
                return;
            }
            MailInfoData aMail = GetCurMailInfoInList(_GameData.mailId);
            if (aMail != null)
            {
                m_ltMailInfo.Remove(aMail);
            }
            // Listeners are notified even when the removed id was not in the list.
            NotifyMailList();
        }
    }
}
