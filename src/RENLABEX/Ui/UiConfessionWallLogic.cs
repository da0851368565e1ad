/*
 * Opens the main confession wall window and forwards its actions to the operate-activity logic.
 * These actions request posts for a tag type, like a post by uuid, and open the theme,
 * friend-selection, explanation and reward windows. The wall info it exposes comes straight from
 * that logic, and the tag data is released when the window closes.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiConfessionWallLogic : BomberUiLogicBase
    {
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ConfessionWallWindow/ui_ConfessionWall_MainWindow.prefab";
        public const string const_strConfessionTagItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ConfessionWallWindow/ConfessionWall_Model.prefab";
        
        public CMoudlePlay MoudlePlay { get; private set; }
        public CLogicOperateActivity.CConfessionWallInfo ConfessionWallInfo
        {
            get
            {
                if (MoudlePlay != null)
                {
                    return MoudlePlay.LogicOperateActivity.ConfessionWallInfo;
                }
                return null;
            }
        }
        public UiConfessionWallLogic(CMoudlePlay aMoudlePlay)
        {
            this.MoudlePlay = aMoudlePlay;
        }
        public override void Open()
        {
            if (IsShowing)
            {
                // Opening again while showing is ignored, so the window's resources are added only
                // once.
                return;
            }
            this.AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            this.AddNeedResources(const_strConfessionTagItemPanel, TUiResourceType.EPanel, false);
            base.Open();
        }
        public override void Close()
        {
            // The wall's tag data is released on every close, before the base close, so tag data
            // fetched during one opening is not kept past it.
            this.ConfessionWallInfo.ReleaseTagInfo();
            base.Close();
        }
        public void RequireConfessionTagData(E_ConfessionWallTagType eConfessionWallTagType)
        {
            if (MoudlePlay != null)
            {
                // Each forwarding method here does nothing when no module is set.
                MoudlePlay.LogicOperateActivity.SendCLoveWallDataMsg20124(eConfessionWallTagType);
            }
        }
        public void GiveALike(string uuid)
        {
            if (MoudlePlay != null)
            {
                MoudlePlay.LogicOperateActivity.SendCLoveWallLikeMsg20128(uuid);
            }
        }
        public void OpenConfessionUI()
        {
            if (MoudlePlay != null)
            {
                MoudlePlay.LogicOperateActivity.ConfessionUiLogic.Open();
            }
        }
        public void OpenAtFriendUI(System.Action<List<CLogicOperateActivity.CAtRoleInfo>> eventSelectAtRole)
        {
            if (MoudlePlay != null)
            {
                // Uses Search mode, whereas the theme window uses SendConfessionTag; both modes
                // allow three roles.
                this.MoudlePlay.LogicOperateActivity.ConfessionWallAtFriendUiLogic.Open(E_AtType.Search, eventSelectAtRole);
            }
        }
        public void OpenExplain()
        {
            if (MoudlePlay != null)
            {
                MoudlePlay.UICommonExplainLogic.Open(0);
            }
        }
        public void OpenConfessionRewardUI()
        {
            if (MoudlePlay != null)
            {
                this.MoudlePlay.LogicOperateActivity.ConfessionRewardUiLogic.Open();
            }
        }
    }
}
