// Stand-in of the game's servers: the mailbox. A new role gets one system mail with an item attached; the client
// asks for the list, reads, takes the attachment into the bag and deletes, one mail at a time or all at one key.
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The welcome mail's texts (txtdata ids): the sender, its title and its content.</summary>
        const int MailSenderTxt = 90218001;
        const int WelcomeTitleTxt = 90218002;
        const int WelcomeContentTxt = 90218003;
        /// <summary>The item attached to the welcome mail, and how many.</summary>
        const int WelcomeItemId = 30100001;
        const int WelcomeItemCount = 5;
        /// <summary>The days a mail is kept.</summary>
        const int MailDays = 7;
        /// <summary>The notices of an attachment taken before and of a bag with no room for it (the code's own bag-full text).</summary>
        const int AttachmentTakenTxt = 90218005;
        const int BagFullTxt = 90090796;
        /// <summary>The code's own notice of a mail kept for its attachment not taken.</summary>
        const int TakeBeforeDeleteTxt = 90090447;

        /// <summary>A role new to the world finds the welcome mail: it arrives as a new mail.</summary>
        void EnteredMail()
        {
            MailInfo mail;
            lock (Role.Mails)
            {
                if (Role.WelcomeMailSent)
                {
                    return;
                }
                Role.WelcomeMailSent = true;
                mail = new MailInfo();
                mail.mailId = Guid.NewGuid().ToString("N");
                mail.sender = MailSenderTxt;
                mail.mailTitleId = WelcomeTitleTxt;
                mail.mailContentId = WelcomeContentTxt;
                mail.mailCreateTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                mail.mailDeadTime = MailDays;
                mail.hasAttachment = 1;
                var item = new NormalItemInfo();
                item.itemModelId = WelcomeItemId;
                item.itemCount = WelcomeItemCount;
                mail.itemInfo.Add(item);
                Role.Mails.Add(mail);
            }
            var ret = new SAddMailMsg256();
            ret.mailinfo = mail;
            Send(256, ret);
        }

        MailInfo FindMail(string mailId)
        {
            return Role.Mails.Find(m => m.mailId == mailId);
        }

        void OnRequestMailList(CRequestMailListMsg254 msg)
        {
            var ret = new SSendMailListMsg255();
            if (Role != null)
            {
                lock (Role.Mails)
                {
                    ret.mailinfo.AddRange(Role.Mails);
                }
            }
            Send(255, ret);
        }

        void OnReadOneMail(CReadOneMailMsg257 msg)
        {
            if (Role == null)
            {
                return;
            }
            lock (Role.Mails)
            {
                MailInfo mail = FindMail(msg.mailId);
                if (mail != null)
                {
                    mail.mailReadState = 1;
                }
            }
        }

        void OnPickOneMail(CPickOneMailMsg258 msg)
        {
            if (Role == null)
            {
                return;
            }
            MailInfo mail;
            lock (Role.Mails)
            {
                mail = FindMail(msg.mailId);
            }
            if (mail != null && mail.hasAttachment != 0)
            {
                PickMail(mail);
            }
        }

        /// <summary>The one-key take: each attachment not taken yet, as the take of each mail, until one the bag has no room for.</summary>
        void OnOneKeyPickMail(COneKeyPickMail699 msg)
        {
            if (Role == null)
            {
                return;
            }
            List<MailInfo> mails;
            lock (Role.Mails)
            {
                mails = Role.Mails.FindAll(m => m.hasAttachment != 0 && m.mailPickState == 0);
            }
            foreach (MailInfo mail in mails)
            {
                if (!PickMail(mail))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The attachment goes into the bag; taken once, a second try gets the notice of a taken attachment, and one that
        /// the bag has no room for gets the bag-full notice (false).
        /// </summary>
        bool PickMail(MailInfo mail)
        {
            lock (Role.Mails)
            {
                int alert = mail.mailPickState != 0 ? AttachmentTakenTxt : (BagRoomFor(mail.itemInfo.ConvertAll(item => item.itemModelId)) ? 0 : BagFullTxt);
                if (alert != 0)
                {
                    var notice = new SAlertMsg41();
                    notice.txtData = new TxtDataMsg();
                    notice.txtData.txtId = alert;
                    Send(41, notice);
                    return false;
                }
                mail.mailPickState = 1;
            }
            foreach (NormalItemInfo item in mail.itemInfo)
            {
                GiveItem(item.itemModelId, item.itemCount);
            }
            var ret = new SPickMailResultMsg259();
            ret.info = new MailPickInfo();
            ret.info.mailId = mail.mailId;
            ret.info.mailPickState = mail.mailPickState;
            ret.info.itemInfo.AddRange(mail.itemInfo);
            Send(259, ret);
            return true;
        }

        /// <summary>Each bag holds BagSize kinds of items: a kind it lacks needs a free cell in the bag of its kind.</summary>
        bool BagRoomFor(List<int> items)
        {
            var kinds = new List<int>(Role.Items.Keys);
            kinds.AddRange(items.FindAll(item => !Role.Items.ContainsKey(item)));
            return kinds.GroupBy(RoleState.BagOf).All(bag => bag.Count() <= RoleState.BagSize);
        }

        void OnRemoveOneMail(CRemoveOneMailMsg260 msg)
        {
            var ret = new SRemoveMailResultMsg261();
            ret.mailId = msg.mailId;
            if (Role != null)
            {
                lock (Role.Mails)
                {
                    ret.result = Role.Mails.RemoveAll(m => m.mailId == msg.mailId) > 0 ? 1 : 0;
                }
            }
            Send(261, ret);
        }

        /// <summary>The one-key delete: every mail but one whose attachment is still there, which stays, as the client keeps it, with its notice.</summary>
        void OnOneKeyDeleteMail(COneKeyDeleteMail700 msg)
        {
            if (Role == null)
            {
                return;
            }
            List<MailInfo> removed;
            bool kept;
            lock (Role.Mails)
            {
                removed = Role.Mails.FindAll(m => m.hasAttachment == 0 || m.mailPickState != 0);
                kept = removed.Count < Role.Mails.Count;
                Role.Mails.RemoveAll(removed.Contains);
            }
            foreach (MailInfo mail in removed)
            {
                Send(261, new SRemoveMailResultMsg261 { mailId = mail.mailId, result = 1 });
            }
            if (kept)
            {
                Send(41, new SAlertMsg41 { txtData = new TxtDataMsg { txtId = TakeBeforeDeleteTxt } });
            }
        }
    }
}
