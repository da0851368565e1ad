/*
 * Pairs one chat message record with a flag saying whether it is new.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Game;



namespace RENLABEX.Ui
{
    public class CSmallChatInfo
    {
        public bool bIsNew;
        public CLogicSocial.CChatMsgInfo aInfo;
    }
}
