// Stand-in of the game's servers: the role's mailbox.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The role's mails, oldest first (lock it to read or change it).</summary>
        public readonly List<MailInfo> Mails = new List<MailInfo>();
        /// <summary>The gifts of an item given to the role, as gift mails, until it takes them (lock it to read or change it).</summary>
        public readonly List<MailInfo> GiftMails = new List<MailInfo>();
        /// <summary>Whether the role got the welcome mail that a new role gets.</summary>
        public bool WelcomeMailSent;
    }
}
