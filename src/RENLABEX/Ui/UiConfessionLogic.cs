/*
 * Opens the confession theme window and gives its view the current confession wall template, the
 * text entries for that template's subject ids, and hooks to pick friends and send a confession.
 * The text list is built on first use and dropped on Close, so each opening reads the template
 * again.
 */
using System.Collections.Generic;
using RENLABEX.Engine;
using UnityEngine;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Net;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiConfessionLogic : BomberUiLogicBase
    {
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ConfessionWallWindow/ui_ConfessionWall_ThemeWindow.prefab";
        
        public CMoudlePlay MoudlePlay { get; private set; }
        public ConfessionWallData TemplateData
        {
            get
            {
                if (MoudlePlay != null)
                {
                    return MoudlePlay.LogicOperateActivity.ConfessionWallInfo.TemplateData;
                }
                return null;
            }
        }
        private List<ConfessionWallTxtData> m_LtConfessionWallTxtData = null;
        public List<ConfessionWallTxtData> LtConfessionWallTxtData
        {
            get
            {
                if (m_LtConfessionWallTxtData == null)
                {
                    m_LtConfessionWallTxtData = new List<ConfessionWallTxtData>();
                    // Needs a module and a template to be present; one entry is added per subject
                    // id, in order.
                    for (int i = 0; i < TemplateData.subject_id.Length; i++)
                    {
                        ConfessionWallTxtData iTxtData = null;
                        // An id with no text data adds null instead of being skipped, so index i
                        // always matches subject_id[i].
                        LiteExtra.AData<ConfessionWallTxtData>.Dict.TryGetValue(TemplateData.subject_id[i], out iTxtData);
                        m_LtConfessionWallTxtData.Add(iTxtData);
                    }
                }
                return m_LtConfessionWallTxtData;
            }
        }

        public UiConfessionLogic(CMoudlePlay aMoudlePlay)
        {
            this.MoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // Opening again while showing is ignored, so the cached list and the view stay as they
            // are.
            if (IsShowing)
            {
                return;
            }
            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            // Dropping the cache makes the next read rebuild the list from whatever template is
            // current at that time.
            m_LtConfessionWallTxtData = null;
            base.Close();
        }
        public void OpenAtFriendUI(System.Action<List<CLogicOperateActivity.CAtRoleInfo>> eventSelectAtRole)
        {
            if (MoudlePlay != null)
            {
                // Opens the picker in SendConfessionTag mode; the callback receives the chosen
                // roles only if at least one role was picked.
                this.MoudlePlay.LogicOperateActivity.ConfessionWallAtFriendUiLogic.Open(E_AtType.SendConfessionTag, eventSelectAtRole);
            }
        }
        public void SendConfession(int txtId, List<CLogicOperateActivity.CAtRoleInfo> arrAtFriend = null)
        {
            if (MoudlePlay != null)
            {
                // arrAtFriend stays null when no friends are tagged, and both values are forwarded
                // unchanged.
                MoudlePlay.LogicOperateActivity.SendCLoveWallJoinMsg20126(txtId, arrAtFriend);
            }
        }
    }
}
