/*
 * Fills one row of the dragon-vein entry list from a CUnionDragonVeinPlayerInfo: head icon by
 * career and sex, level, name, union position, battle power, a progress bar for time since
 * entering, and the realm icon. The cancel-entry button is shown only when the local player is
 * president or vice president. SetData keeps roleId for the button. A click checks the role again,
 * then shows either a notice or a confirm box whose confirm sends a message with the current
 * capture id and that roleId. Init must run before SetData, because SetData reads m_iLogic.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionEnterPeopleItemPanel : NGUIPanelBase
    {
        #region OUT EXPORT VAR

        [SerializeField] [Header("头像")] private UISprite headIcon;
        [SerializeField] [Header("等级")] private UILabel level_Label;
        [SerializeField] [Header("等级背景")] private RenlabexUISprite level_BG;
        [SerializeField] [Header("境界图")] private UISprite realmIcon;
        [SerializeField] [Header("名字")] private UILabel theName_label;
        [SerializeField] [Header("职位")] private UILabel theCareer_label;
        [SerializeField] [Tooltip("战力")] private UILabel theBattlePower_label;
        [SerializeField] [Tooltip("进度条")] private UISlider theProgress_slider;
        [SerializeField] [Tooltip("进度条数字")] private UILabel thePercent_label;
        [SerializeField] [Tooltip("取消入驻按钮")] private GameObject theCancleEnter_button;

        #endregion

        /// <summary>
        /// Role id from the most recent SetData, read by the cancel confirmation.
        /// </summary>
        private int roleId;
        private UiUnionDragonVeinEnterPeopleLogic m_iLogic;

        public override void Init()
        {
            m_iLogic = UiLogic as UiUnionDragonVeinEnterPeopleLogic;
            theCancleEnter_button.AddClickEvent(OnCancleEnterBtnClick);
            
            base.Init();
        }

        public override void Release()
        {

            base.Release();
        }

        public void SetData(CUnionDragonVeinPlayerInfo aUnionDragonVeinPlayerInfo)
        {
            roleId = aUnionDragonVeinPlayerInfo.roleId;
            // When the career has no RoleBase row, the head icon is not touched and keeps whatever
            // it showed before.
            if (AData<RoleBase>.Dict.ContainsKey(aUnionDragonVeinPlayerInfo.career))
            {
                if (AData<RoleBase>.Dict.TryGetValue(aUnionDragonVeinPlayerInfo.career, out var aRoleBaseData))
                {
                    SetUISprite(headIcon, aRoleBaseData.GetHeadIconBySex((E_Sex) aUnionDragonVeinPlayerInfo.sex));
                }
            }

            //角色等级
            SetUIlabel(level_Label, aUnionDragonVeinPlayerInfo.level, aUnionDragonVeinPlayerInfo.peaklevel);
            //等级背景
            if (level_BG != null)
            {
                // The level background is shown only at or above the configured maximum player
                // level.
                CTools.SetActive(level_BG.gameObject, aUnionDragonVeinPlayerInfo.level >= GameConfigData.Get().player_max_level);
            }

            if (theName_label != null)
            {
                theName_label.text = aUnionDragonVeinPlayerInfo.name;
            }

            if (theCareer_label != null)
            {
                theCareer_label.text = m_iLogic.MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType) aUnionDragonVeinPlayerInfo.unionJob);
            }

            if (theBattlePower_label != null)
            {
                theBattlePower_label.text = aUnionDragonVeinPlayerInfo.battlePower.ToString();
            }

            //设置时间进度条
            if (theProgress_slider != null)
            {
                // Elapsed seconds since entering, divided by settled_hour converted to seconds.
                // For example, settled_hour 2 gives 7200 s, and entering 1800 s ago gives 0.25.
                float aCurCaptureTime = CGameMaster.Instance.CurServerTime - aUnionDragonVeinPlayerInfo.enterCaptureTime;
                theProgress_slider.value = aCurCaptureTime / (m_iLogic.MoudlePlay.LogicUnionDragonVein.UnionTerritoyInfo.TerritoryData.settled_hour * 3600);
            }

            if (thePercent_label!=null)
            {
                // Truncates to a whole percent, so a value of 0.257 shows "25%".
                thePercent_label.text = ((int)(theProgress_slider.value * 100)).ToString()+"%";
            }

            if (realmIcon!=null)
            {
                //设置境界
                SetHonorIconByID(realmIcon,aUnionDragonVeinPlayerInfo.rankPowerLevel,aUnionDragonVeinPlayerInfo.career);
            }
            //自己是不是会长副会长
            bool isShow = m_iLogic.MoudlePlay.LogicUnion.IsPresident() ||
                          m_iLogic.MoudlePlay.LogicUnion.IsSubpresident();
            // Visibility reflects the local player's role at the time of SetData only.
            CTools.SetActive(theCancleEnter_button, isShow);
        }

        /// <summary>
        /// Sets the icon only when both the sprite and the path are non-null.
        /// </summary>
        void SetUISprite(UISprite m_sprite, string sourcePath)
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
        /// Looks up the SourceData row for sourceID and sets its SourcePath as the icon when it is
        /// present.
        /// </summary>
        void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (AData<SourceData>.Dict[sourceID]!=null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath!=null)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }
        }
        /// <summary>
        /// From level 60 up, the peak level is shown instead. Lv 59 shows "59"; Lv 60 with PeakLv 3
        /// shows "3".
        /// </summary>
        void SetUIlabel(UILabel m_label, int Lv, int PeakLv)
        {
            if (m_label != null)
            {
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
        /// 根据攻防等级和职业设置境界图标
        /// </summary>
        /// <param name="aUiSprite">设置的境界图片</param>
        /// <param name="nHonorLevel">军衔等级</param>
        /// <param name="nCareerID">职业ID</param>
        /// <returns>是否设置成功</returns>
        public bool SetHonorIconByID(UISprite aUiSprite, int nHonorLevel, int nCareerID)
        {
            if (aUiSprite == null)
            {
                return false;
            }
            HonorData aHonorData = null;
            // Honor ids start at 45000001 for level 1, so level 3 maps to 45000003.
            int nHonorID = nHonorLevel + 45000001 - 1;
            if (AData<HonorData>.Dict.TryGetValue(nHonorID, out aHonorData))
            {
                if (aHonorData != null)
                {
                    // Returns SetIcon's result for the image id matching this career.
                    return SetIcon(aUiSprite, aHonorData.GetParamByCareerID(nCareerID, HonorData.EHonorParamType.Honor_ImageId));
                }
            }
            // With no honor row, the sprite is blanked and false is returned.
            aUiSprite.spriteName = string.Empty;
            return false;
        }
        

        public void OnCancleEnterBtnClick(GameObject go)
        {
            // The role is checked again at click time, because the button's visibility was set
            // earlier in SetData.
            if (!m_iLogic.MoudlePlay.LogicUnion.IsPresident() && !m_iLogic.MoudlePlay.LogicUnion.IsSubpresident())
            {
                m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162453), 0, true);
            }
            else
            {
                m_iLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90162300),
                    () =>
                    {
                        // captureId comes from the current enter info shared by all rows; roleId
                        // is this row's stored value.
                        m_iLogic.SendCLeaderSetEnterDragonCaptureListMsgToServer(
                            m_iLogic.MoudlePlay.LogicUnionDragonVein.UnionDragonVeinCurrentEnterInfo.captureId, 1,
                            roleId);
                    }, string.Empty);
            }
        }
    }
}
