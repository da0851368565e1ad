/*
 * Base for game logic objects. Create adds an instance to one static list and Release removes it,
 * so the static broadcast methods reach each instance whose Create has run and whose Release has
 * not. ReconnectSuccessAll and RequestBaseInfoAll walk that list. They then ask the play module's
 * talent logic for talent info when a play module exists. By default a reconnect only calls
 * RequestBaseInfo again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Game
{
    // 逻辑基础
    public class CLogicBase
    {
        public virtual void Create() { static_Logics.Add(this); }
        public virtual void Update(float fDeltaTime) { }
        public virtual void LateUpdate() { }
        public virtual void Release() { static_Logics.Remove(this); }
        public virtual void VipLevelUpRefreshInfo() { }

        public static void ReconnectSuccessAll()
        {
            for (int i = 0; i < static_Logics.Count; i++)
            {
                static_Logics[i].ReconnectSuccess();
            }
            if (CGameMaster.Instance.MoudlePlay != null)
            {
                CGameMaster.Instance.MoudlePlay.UiTalentLogic.SendRequestTalentInfo();
            }
        }

        public static void RequestBaseInfoAll()
        {
            for (int i = 0; i < static_Logics.Count; i++)
            {
                static_Logics[i].RequestBaseInfo();
            }
            if (CGameMaster.Instance.MoudlePlay != null)
            {
                CGameMaster.Instance.MoudlePlay.UiTalentLogic.SendRequestTalentInfo();
            }
        }

        public virtual void ReconnectSuccess()
        {
            this.RequestBaseInfo();
        }

        public virtual void RequestBaseInfo()
        {
        }

        static List<CLogicBase> static_Logics = new List<CLogicBase>();
    }
}
