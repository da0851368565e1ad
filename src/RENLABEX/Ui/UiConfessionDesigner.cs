/*
 * A confession window works in two stages. In the theme stage the user picks a theme row. Generate
 * switches to the content stage, which shows a random text of that theme and lets the user re-roll
 * it, go back, attach roles through the at-friend window and send. Init subscribes to the success
 * event and ShowFinished fills the sender name and theme slots. Release unsubscribes and clears
 * the slots. The window closes itself when the confession succeeds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using static RENLABEX.Game.CLogicOperateActivity;

namespace RENLABEX.Ui
{
    public class UiConfessionDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// One theme slot. SetUp binds a table row and shows the slot, a click passes the bound row
        /// to the callback, and a null row leaves the slot unchanged.
        /// </summary>
        [Serializable]
        public class ThemeTypeInfo
        {
            [SerializeField]
            [Header("类型名称")]
            UILabel m_uiThemeTypeNameLabel;
            [SerializeField]
            [Header("类型Toggle")]
            UIToggle m_uiThemeToggle;
            [SerializeField]
            [Header("根节点")]
            GameObject m_uiRoot;

            ConfessionWallTxtData m_TxtData;
            Action<ConfessionWallTxtData> m_EventOnClick;

            public void Init()
            {
                if (m_uiThemeToggle != null)
                {
                    // Starts unticked, which matches m_CurSelectThemeData being null until a theme
                    // is clicked.
                    m_uiThemeToggle.Set(false);
                }
                ToolsForUI.AddClickEvent(m_uiThemeToggle, OnThemeTypeClick);
            }

            public void Release()
            {
                m_TxtData = null;
                m_EventOnClick = null;
            }

            public void SetUp(ConfessionWallTxtData info, Action<ConfessionWallTxtData> eventOnClick)
            {
                if (info == null)
                {
                    return;
                }
                SetActive(true);
                m_TxtData = info;
                m_EventOnClick = eventOnClick;

                if (m_uiThemeTypeNameLabel != null)
                {
                    m_uiThemeTypeNameLabel.text = CTools.GetTextByStrID(info.subject_name);
                }
            }

            public void SetActive(bool bShow)
            {
                CTools.SetActive(m_uiRoot, bShow);
            }

            void OnThemeTypeClick(GameObject go)
            {
                // Before SetUp there is no callback, so a click does nothing.
                if (m_EventOnClick != null)
                {
                    m_EventOnClick.Invoke(m_TxtData);
                }
            }
        }

        /// <summary>
        /// One slot that shows an attached role's name with a cancel button. Init hides it until
        /// SetUp binds a role.
        /// </summary>
        [Serializable]
        public class AtPlayerInfo
        {
            [SerializeField]
            [Header("根节点")]
            GameObject m_uiPlayerInfoRoot;
            [SerializeField]
            [Header("玩家名字")]
            UILabel m_uiPlayerNameLabel;
            [SerializeField]
            [Header("取消按钮")]
            GameObject m_uiBtnCancel;

            Game.CLogicOperateActivity.CAtRoleInfo m_RoleInfo;
            Action<Game.CLogicOperateActivity.CAtRoleInfo> m_EventOnCancelClick;

            public void Init()
            {
                ToolsForUI.AddClickEvent(m_uiBtnCancel, OnCancelBtnClick);
                SetActive(false);
            }

            public void Release()
            {
                m_RoleInfo = null;
                m_EventOnCancelClick = null;
            }

            public void SetUp(Game.CLogicOperateActivity.CAtRoleInfo roleInfo, Action<Game.CLogicOperateActivity.CAtRoleInfo> eventOnCancelClick)
            {
                if (roleInfo == null)
                {
                    return;
                }
                m_RoleInfo = roleInfo;
                m_EventOnCancelClick = eventOnCancelClick;
                if (m_uiPlayerNameLabel != null)
                {
                    m_uiPlayerNameLabel.text = roleInfo.RoleName;
                }
                SetActive(true);
            }

            public void SetActive(bool bShow)
            {
                CTools.SetActive(m_uiPlayerInfoRoot, bShow);
            }

            void OnCancelBtnClick(GameObject go)
            {
                if (m_EventOnCancelClick != null)
                {
                    // Passes the bound role back so the owner can remove it from its list.
                    m_EventOnCancelClick.Invoke(m_RoleInfo);
                }
            }
        }

        [SerializeField]
        [Header("表白玩家角色名")]
        UILabel m_uiPlayerNameLabel;
        [SerializeField]
        [Header("@玩家信息数组")]
        AtPlayerInfo[] m_uiArrAtPlayerInfo;
        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_uiCloseBtn;
        [SerializeField]
        [Header("所有主题列表")]
        ThemeTypeInfo[] m_uiArrThemeType;
        [SerializeField]
        [Header("主题部分根节点")]
        GameObject m_uiRootThemeType;
        [SerializeField]
        [Header("生成按钮")]
        GameObject m_uiBtnGenerate;
        [SerializeField]
        [Header("表白部分根节点")]
        GameObject m_uiRootConfessionType;
        [SerializeField]
        [Header("表白内容")]
        UILabel m_uiConfessionContentLabel;
        [SerializeField]
        [Header("继续生成按钮")]
        GameObject m_uiBtnGoOnGenerate;
        [SerializeField]
        [Header("确定发送按钮")]
        GameObject m_uiBtnSend;
        [SerializeField]
        [Header("返回重选按钮")]
        GameObject m_uiBtnReturn;
        [SerializeField]
        [Header("@按钮")]
        GameObject m_uiBtnAt;

        UiConfessionLogic m_uiLogic;
        /// <summary>
        /// Null until a theme slot is clicked; Generate refuses to proceed while it is null.
        /// </summary>
        ConfessionWallTxtData m_CurSelectThemeData;
        /// <summary>
        /// Null until the at-friend window returns a list, so Send may pass null when no role was
        /// attached.
        /// </summary>
        List<Game.CLogicOperateActivity.CAtRoleInfo> m_LtAtRoleInfo;
        /// <summary>
        /// The text ID of the last generated content, which is what Send transmits. It stays 0
        /// until the first generation.
        /// </summary>
        int m_ContentTxtId;
        public override void Init()
        {
            base.Init();
            m_uiLogic = (UiConfessionLogic)UiLogic;
            // Removing before adding keeps a repeated Init from subscribing the handler twice.
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventConfessionSuccess -= ConfessionSuccessCallBack;
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventConfessionSuccess += ConfessionSuccessCallBack;

            // The window opens on the theme stage.
            ShowThemeUi(true);
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnCloseBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnGenerate, OnGenerateBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnGoOnGenerate, OnGoOnGenerateBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnSend, OnSendBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnReturn, OnReturnBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnAt, OnAtBtnClick);
            for (int i = 0; i < m_uiArrThemeType.Length; i++)
            {
                m_uiArrThemeType[i].Init();
            }
            for (int i = 0; i < m_uiArrAtPlayerInfo.Length; i++)
            {
                m_uiArrAtPlayerInfo[i].Init();
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_uiPlayerNameLabel != null)
            {
                m_uiPlayerNameLabel.text = m_uiLogic.MoudlePlay.RoleInfo.RoleName;
            }
            // Slots and table rows pair by index. With 4 slots and 3 rows, slot 3 is hidden; rows
            // beyond the slot count are never shown.
            for (int i = 0; i < m_uiArrThemeType.Length; i++)
            {
                if (i < m_uiLogic.LtConfessionWallTxtData.Count)
                {
                    m_uiArrThemeType[i].SetUp(m_uiLogic.LtConfessionWallTxtData[i], OnConfessionTypeClick);
                }
                else
                {
                    m_uiArrThemeType[i].SetActive(false);
                }
            }
        }

        public override void Release()
        {
            m_CurSelectThemeData = null;

            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.LogicOperateActivity.EventConfessionSuccess -= ConfessionSuccessCallBack;
            }
            for (int i = 0; i < m_uiArrThemeType.Length; i++)
            {
                m_uiArrThemeType[i].Release();
            }
            for (int i = 0; i < m_uiArrAtPlayerInfo.Length; i++)
            {
                m_uiArrAtPlayerInfo[i].Release();
            }

            base.Release();
        }

        /// <summary>
        /// Success closes the window through the same path as the close button.
        /// </summary>
        void ConfessionSuccessCallBack()
        {
            OnCloseBtnClick(null);
        }
        void OnConfessionTypeClick(ConfessionWallTxtData info)
        {
            m_CurSelectThemeData = info;
        }

        void OnCloseBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }
        void OnGenerateBtnClick(GameObject go)
        {
            // Without a chosen theme, a notice is shown and the window stays on the theme stage.
            if (m_CurSelectThemeData == null)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90300276, 0);
                return;
            }
            ShowThemeUi(false);
            // Reuses the re-roll handler so that the first content appears at once.
            OnGoOnGenerateBtnClick(null);
        }
        void OnGoOnGenerateBtnClick(GameObject go)
        {
            if (m_uiConfessionContentLabel != null)
            {
                // The int overload of Random.Range excludes its maximum, so a theme with 3 text
                // IDs gives an index of 0, 1 or 2. The ID is updated only while the content label
                // exists.
                int randomIndex = UnityEngine.Random.Range(0, m_CurSelectThemeData.txt_id.Length);
                m_ContentTxtId = m_CurSelectThemeData.txt_id[randomIndex];
                m_uiConfessionContentLabel.text = CTools.GetTextByStrID(m_ContentTxtId);
            }
        }

        void OnSendBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.SendConfession(m_ContentTxtId, m_LtAtRoleInfo);
            }
        }

        void OnReturnBtnClick(GameObject go)
        {
            // Only switches the stage back; the chosen theme and the last text ID are kept.
            ShowThemeUi(true);
        }

        void OnAtBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.OpenAtFriendUI(AtFriendCallBack);
            }
        }

        /// <summary>
        /// Keeps the returned list object as the attached set and fills slots by index. Roles
        /// beyond the slot count stay in the list and are sent, but get no slot.
        /// </summary>
        void AtFriendCallBack(List<Game.CLogicOperateActivity.CAtRoleInfo> ltRoleInfo)
        {
            m_LtAtRoleInfo = ltRoleInfo;
            for (int i = 0; i < m_uiArrAtPlayerInfo.Length; i++)
            {
                if (i < ltRoleInfo.Count)
                {
                    m_uiArrAtPlayerInfo[i].SetUp(ltRoleInfo[i], OnCancelAtRoleClick);
                }
                else
                {
                    m_uiArrAtPlayerInfo[i].SetActive(false);
                }
            }
        }

        void OnCancelAtRoleClick(Game.CLogicOperateActivity.CAtRoleInfo roleInfo)
        {
            // Removes the entry from that same list object and lays the slots out again, so later
            // roles shift up. For A, B and C, cancelling B shows A and C and hides the third slot.
            m_LtAtRoleInfo.Remove(roleInfo);
            for (int i = 0; i < m_uiArrAtPlayerInfo.Length; i++)
            {
                if (i < m_LtAtRoleInfo.Count)
                {
                    m_uiArrAtPlayerInfo[i].SetUp(m_LtAtRoleInfo[i], OnCancelAtRoleClick);
                }
                else
                {
                    m_uiArrAtPlayerInfo[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// The two stage roots are always set opposite to each other, so exactly one stage shows.
        /// </summary>
        void ShowThemeUi(bool bShow)
        {
            CTools.SetActive(m_uiRootThemeType, bShow);
            CTools.SetActive(m_uiRootConfessionType, !bShow);
        }
    }
}
