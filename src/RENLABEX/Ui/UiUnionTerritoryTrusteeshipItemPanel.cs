/*
 * Fills one row of a union territory trusteeship list from a CUnionDragonVeinPlayerInfo record:
 * the avatar is grayed by online state, and the row shows the level or peak level, a realm icon,
 * the name, a sex icon placed after the name, and a state text with matching trusteeship and
 * cancel buttons. Init must run first: it takes the shared
 * UiUnionDragonVeinTerritoryTrusteeshipLogic and wires the two buttons. SetData then stores the
 * row's roleId, which both click handlers later send to the server with the current capture ID.
 * SetData hides the button table, so RefreshPosition must follow to show it and lay out the
 * buttons left active.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /** 
     * 公会领地：托管界面物品
     */
    public class UiUnionTerritoryTrusteeshipItemPanel : NGUIPanelBase
    {
        [Header("头像")]
        [SerializeField] RenlabexUISprite headIcon;

        [Header("等级")]
        [SerializeField] UILabel level_Label;

        [Header("等级背景")]
        [SerializeField] RenlabexUISprite level_BG;

        [Header("离线")]
        [SerializeField] UILabel OffLineLabel;

        [Header("境界图")]
        [SerializeField] UISprite realmIcon;

        [Header("名字")]
        [SerializeField] UILabel theName_label;

        [Header("性别")]
        [SerializeField] UISprite theSex;
  
        [Header("状态信息")]
        [SerializeField] UILabel theStateInfo;

        [Tooltip("按钮UITable")]
        [SerializeField] UITable theTable;

        [Header("托管按钮")]
        [SerializeField] GameObject trusteeshipBtn;
        //撤销按钮
        [Header("撤销按钮")]
        [SerializeField] GameObject cancelBtn;

        //逻辑
        UiUnionDragonVeinTerritoryTrusteeshipLogic m_iLogic;
        /// <summary>
        /// Overwritten by each SetData call; the confirm callbacks read it when they run, so a
        /// click always acts on the most recently bound record.
        /// </summary>
        int roleId = 0;

        /// <summary>
        /// Init
        /// </summary>
		public override void Init()
		{
            // SetData and both click handlers use this logic without a null check, so UiLogic is
            // expected to be a UiUnionDragonVeinTerritoryTrusteeshipLogic by the time Init runs.
            m_iLogic = UiLogic as UiUnionDragonVeinTerritoryTrusteeshipLogic;

            ToolsForUI.AddClickEvent(trusteeshipBtn, OnTrusteeshipBtnClick);
            ToolsForUI.AddClickEvent(cancelBtn, OnCancelBtnClick);

            base.Init();
        }

        /// <summary>
        /// Release
        /// </summary>
		public override void Release()
		{
		    base.Release();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="aUnionDragonVeinPlayerInfo"></param>
        public void SetData(CUnionDragonVeinPlayerInfo aUnionDragonVeinPlayerInfo)
        {
            // Both buttons start hidden and only the signType branches below turn them back on, so
            // a reused row never keeps buttons from an earlier record.
            CTools.SetActive(trusteeshipBtn, false);
            CTools.SetActive(cancelBtn, false);

            // The table stays hidden until RefreshPosition shows it and repositions its children.
            if (theTable != null) ToolsForUI.FastSetActive(theTable, false);

            this.roleId = aUnionDragonVeinPlayerInfo.roleId;

            if (headIcon != null)
            {
                // If the career has no RoleBase entry, the head icon keeps whatever sprite it had
                // before.
                if (AData<RoleBase>.Dict.ContainsKey(aUnionDragonVeinPlayerInfo.career) == true)
                {
                    RoleBase aRoleBase = null;

                    if (AData<RoleBase>.Dict.TryGetValue(aUnionDragonVeinPlayerInfo.career, out aRoleBase) == true)
                    {
                        SetIcon(headIcon, aRoleBase.GetHeadIconBySex((E_Sex)aUnionDragonVeinPlayerInfo.sex));
                    }
                }

                // Only 0 grays the avatar and only 1 clears the gray; any other value leaves the
                // previous gray state.
                if (aUnionDragonVeinPlayerInfo.isOnline == 0)
                {
                    headIcon.gray = true;
                }

                if (aUnionDragonVeinPlayerInfo.isOnline == 1)
                {
                    headIcon.gray = false;
                }
            }

            SetUIlabel(level_Label, aUnionDragonVeinPlayerInfo.level, aUnionDragonVeinPlayerInfo.peaklevel);

            // The background shows only once level reaches the configured player_max_level; lower
            // levels hide it.
            if (level_BG != null)
            {
                CTools.SetActive(level_BG.gameObject, (aUnionDragonVeinPlayerInfo.level >= GameConfigData.Get().player_max_level));
            }

            if (theName_label != null)
            {
                theName_label.text = aUnionDragonVeinPlayerInfo.name;
            }

            if (OffLineLabel != null)
            {
                // Hidden first so that an online player never keeps the offline label from an
                // earlier record; it reappears with its text only for isOnline 0.
                CTools.SetActive(OffLineLabel.gameObject, false);

                if (aUnionDragonVeinPlayerInfo.isOnline == 0)
                {
                    CTools.SetActive(OffLineLabel.gameObject, true);

                    OffLineLabel.text = CTools.GetTextByStrID(90090446);
                }
            }

            // Only 0 takes the first sprite ID; every other sex value takes the second.
            if (aUnionDragonVeinPlayerInfo.sex == 0)//男
            {
                SetUISprite(theSex, 91202386);
            }
            else//女
            {
                SetUISprite(theSex, 91202387);
            }

            if (theSex != null && theName_label != null)
            {
                // Runs after the name text is set. x = name x + name width + 20, so a name at x
                // 100 with width 80 puts the icon at 200; y is kept and z reset to 0.
                theSex.transform.localPosition = new Vector3(theName_label.transform.localPosition.x + theName_label.width + 20.0f, theSex.transform.localPosition.y, 0.0f);
            }

            //境界
            if (realmIcon != null)
            {
                // The player level is passed as the honor level, so each level maps to its own
                // HonorData row.
                SetHonorIconByID(realmIcon, aUnionDragonVeinPlayerInfo.level, aUnionDragonVeinPlayerInfo.career);
            }

            //"1 未托管 2 已托管 3 已托管"
            //"你尚未托管"
            //"已设置托管"
            //"对方已设置托管"
            if (theStateInfo != null)
            {
                // signType 1 shows both buttons, 2 only cancel, 3 only trusteeship; any other
                // value leaves the text unchanged and both buttons hidden.
                if (aUnionDragonVeinPlayerInfo.signType == 1)
                {
                    theStateInfo.text = CTools.GetTextByStrID(90162307);
                    CTools.SetActive(trusteeshipBtn, true);
                    CTools.SetActive(cancelBtn, true);
                }

                if (aUnionDragonVeinPlayerInfo.signType == 2)
                {
                    theStateInfo.text = CTools.GetTextByStrID(90162340);
                    CTools.SetActive(cancelBtn, true);
                }

                if (aUnionDragonVeinPlayerInfo.signType == 3)
                {
                    theStateInfo.text = CTools.GetTextByStrID(90162341);
                    CTools.SetActive(trusteeshipBtn, true);
                }

                // Non-leaders never see either button whatever the signType. Because this check
                // sits inside the theStateInfo block, a row without that label keeps both buttons
                // hidden from the start of SetData.
                if (m_iLogic.MoudlePlay.LogicUnion.IsPresident() == false && m_iLogic.MoudlePlay.LogicUnion.IsSubpresident() == false)
                {
                    CTools.SetActive(trusteeshipBtn, false);
                    CTools.SetActive(cancelBtn, false);
                }
            }
        }

        /// <summary>
        /// Does nothing when the sprite or the path is null.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath != null)
                {
                    SetIcon(m_sprite, sourcePath);
                }
            }
        }

        /// <summary>
        /// Looks up the SourceData entry for the ID and applies its SourcePath; a null entry or
        /// null path leaves the sprite unchanged.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }
        }

        /// <summary>
        /// At level 60 or above the peak level is shown instead, e.g. Lv 60 with PeakLv 12 shows
        /// "12", while Lv 59 shows "59".
        /// </summary>
        private void SetUIlabel(UILabel m_label, int Lv, int PeakLv)
        {
            if (m_label != null)
            {
                //满60级了
                if (Lv >= 60)
                {
                    m_label.text = PeakLv.ToString();
                }
                else
                {
                    m_label.text = Lv.ToString();
                }
            }
        }

        /// <summary>
        /// 根据境界等级和职业ID设置境界图标
        /// </summary>
        /// <param name="aUiSprite"></param>
        /// <param name="nHonorLevel"></param>
        /// <param name="nCareerID"></param>
        /// <returns></returns>
        public bool SetHonorIconByID(UISprite aUiSprite, int nHonorLevel, int nCareerID)
        {
            if (aUiSprite == null) return false;

            HonorData hd = null;

            // The key is nHonorLevel + 45000000, so level 1 looks up 45000001 and level 10 looks
            // up 45000010.
            if (AData<HonorData>.Dict.TryGetValue(nHonorLevel + 45000001 - 1, out hd))
            {
                if (hd != null)
                {
                    // Returns SetIcon's result for the career's hut picture parameter.
                    return SetIcon(aUiSprite, hd.GetParamByCareerID(nCareerID, HonorData.EHonorParamType.EHutPicture));
                }
            }

            // A missing or null entry clears the sprite name and reports false.
            aUiSprite.spriteName = "";

            return false;
        }

        /// <summary>
        /// OnTrusteeshipBtnClick
        /// </summary>
        /// <param name="go"></param>
        public void OnTrusteeshipBtnClick(GameObject go)
        {
            // Nothing is sent unless the player confirms; the capture ID is read from the current
            // sign info at confirm time, and 2 is sent with this row's roleId.
            m_iLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90162301), delegate()
            {
                //点击确定
                m_iLogic.SendLeaderSetSignDragonCaptureToServer(m_iLogic.MoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentSignInfo.captureId, 2, roleId);
            });
        }

        /// <summary>
        /// OnCancelBtnClick
        /// </summary>
        /// <param name="go"></param>
        public void OnCancelBtnClick(GameObject go)
        {
            // Same flow as trusteeship but sends 1 for this row's roleId.
            m_iLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90162302), delegate ()
            {
                //点击确定
                m_iLogic.SendLeaderSetSignDragonCaptureToServer(m_iLogic.MoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentSignInfo.captureId, 1, roleId);
            });
        }

        /// <summary>
        /// 刷新位置
        /// </summary>
        public void RefreshPosition()
        {
            if (theTable != null)
            {
                ToolsForUI.FastSetActive(theTable, true);
                // Reposition runs after activation so the layout counts only the buttons SetData
                // left active.
                theTable.Reposition();
            }
        }
    }
}
