/*
 * Fills one role slot of a server row. A null role hides the root. Otherwise the slot shows the
 * head icon looked up from job and sex, a normal or peak level text with its matching background,
 * and the role name. It also sets a child panel's depth so the round mask draws at the given
 * depth.
 */
using System;
using UnityEngine;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiServerListItemRolePanelItem : NGUIPanelBase
    {
        #region 与Designer对应的变量
        [Tooltip("控制显隐的root")]
        public UnityEngine.GameObject objRoot;
        [Tooltip("头像Icon")]
        public RenlabexUISprite uiHeadIcon;
        [Tooltip("等级Label")]
        public UILabel uiLevelLabel;
        [Tooltip("名字Label")]
        public UILabel uiNameLabel;
        [Tooltip("普通等级bg")]
        public RenlabexUISprite uiPtLevelBg;
        [Tooltip("巅峰等级bg")]
        public RenlabexUISprite uiPeakLevelBg;
        [Tooltip("头像圆形遮罩")]
        public UIPanel uiPanelMask;
        #endregion

        public void SetUpRoleInfoPanel(CServerRoleInfo aRoleInfo,int nMaskDepth)
        {
            //显隐控制
            if(aRoleInfo == null){
                CommonDesigner.SetObjectVisable(objRoot,false);
                return;
            }else{
                CommonDesigner.SetObjectVisable(objRoot,true);
            }
            #region 设置头像
            string headIconPath = String.Empty;
            // Job 0 skips the lookup and an unknown job leaves the path empty; the icon's
            // visibility follows what SetIcon returns for that path.
            if(aRoleInfo.job!=0)
            {
                RoleBase aRD = null;
                if(LiteExtra.AData<RoleBase>.Dict.TryGetValue(aRoleInfo.job, out aRD))
                {
                    headIconPath = aRD.GetHeadIconBySex((E_Sex)aRoleInfo.sex);
                }
            }
            CommonDesigner.SetObjectVisable(uiHeadIcon,SetIcon(uiHeadIcon,headIconPath));
            #endregion

            #region 设置等级
            // Any peakLevel above zero wins over roleLevel: peakLevel 3 with roleLevel 90 shows
            // the peak text with 3 and the peak background.
            bool bIsPeak = aRoleInfo.peakLevel > 0;
            if (uiLevelLabel != null)
            {
                if (bIsPeak)
                {
                    uiLevelLabel.text = CTools.GetTextByStrID(90162863,aRoleInfo.peakLevel);
                }
                else
                {
                    uiLevelLabel.text = CTools.GetTextByStrID(90162862, aRoleInfo.roleLevel);
                }
            }
            CommonDesigner.SetObjectVisable(uiPtLevelBg,!bIsPeak);
            CommonDesigner.SetObjectVisable(uiPeakLevelBg,bIsPeak);
            #endregion

            #region 设置名字
            if (uiNameLabel != null)
            {
                uiNameLabel.text = aRoleInfo.roleName;
            }
            #endregion

            #region 获取遮罩
            // With no mask assigned, the first UIPanel from GetComponentsInChildren is cached for
            // later calls; that search also includes this object itself.
            if (uiPanelMask == null)
            {
                var masks = GetComponentsInChildren<UIPanel>();
                if (masks != null && masks.Length > 0)
                {
                    uiPanelMask = masks[0];
                }
            }
            if (uiPanelMask != null)
            {
                uiPanelMask.depth = nMaskDepth;
            }
            #endregion
        }
    }
}
