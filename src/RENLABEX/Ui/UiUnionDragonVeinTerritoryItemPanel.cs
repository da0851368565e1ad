/*
 * Shows one cell of the dragon vein territory list. SetUp stores the territory info and fetches
 * the own dragon vein state from the game master. SetUi then fills the icon, name, status icon,
 * background colour and tag, and RefreshClickState sets the button text and background. Both paths
 * read the territory's capture state together with the current activity stage, so the cell follows
 * data changes only when it is set up or refreshed again. Clicks on the cell and on its button
 * pass the stored territory info to the list logic.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiUnionDragonVeinTerritoryItemPanel : NGUIPanelBase
    {
        #region 界面挂点

        [Header("界面挂点"), SerializeField, Tooltip("领地攻防状态")]
        private UISprite m_uiTerritoryStatus;

        [SerializeField, Tooltip("领地背景颜色")]
        private UISprite m_TerritoryBG;

        [SerializeField, Tooltip("报名状态标签")]
        private UISprite m_uiTag;

        [SerializeField, Tooltip("领地图标")]
        private UISprite m_uiTerritoryIcon;

        [SerializeField, Tooltip("领地名称")]
        private UILabel m_TerritoryName;

        [SerializeField, Tooltip("领地点击collider")]
        private GameObject m_objTerritoryClick;
        #endregion

        #region 按键

        [Header("按键"), SerializeField, Tooltip("按键label")]
        private UILabel m_uiBtnLabel;

        [SerializeField, Tooltip("按键背景")]
        private RenlabexUISprite m_uiBtnBg;

        [SerializeField, Tooltip("按键点击collider")]
        private GameObject m_objClick;
        #endregion

        /// <summary>
        /// Territory shown by this cell; SetUp sets it, Release clears it, and every click passes
        /// it back to the list logic.
        /// </summary>
        private CUnionTerritoyInfo m_TerritoyInfo;

        /// <summary>
        /// List logic taken from UiLogic in Init; GetBtnTxtId and both click handlers use it, so
        /// Init must run before them.
        /// </summary>
        private UiUnionDragonVeinTerritoryListLogic m_iUiLogic;

        /// <summary>
        /// Own dragon vein state fetched in SetUp; RefreshClickState reuses this reference rather
        /// than fetching it again.
        /// </summary>
        private COwnDragonVeinInfo _ownDragonVeinInfo;

        public override void Init()
        {
            // The cast throws if the panel was created under a different logic type.
            m_iUiLogic = (UiUnionDragonVeinTerritoryListLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_objClick, OnClickBtn);
            ToolsForUI.AddClickEvent(m_objTerritoryClick, OnClickTerritoryItem);
            base.Init();
        }

        public override void Release()
        {
            m_TerritoyInfo = null;
            _ownDragonVeinInfo = null;
            base.Release();
        }

        public void SetUp(CUnionTerritoyInfo info)
        {
            m_TerritoyInfo = info;
            _ownDragonVeinInfo = CGameMaster.Instance.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo;
            // SetUi runs before RefreshClickState; both need the two fields assigned just above.
            SetUi();
            RefreshClickState();
        }

        private void SetUi()
        {
            // Without both inputs nothing changes, so the cell keeps whatever it last displayed.
            if (m_TerritoyInfo == null || _ownDragonVeinInfo == null)
            {
                return;
            }
            SetIcon(m_uiTerritoryIcon, m_TerritoyInfo.TerritoryData.BigIcon);
            if (m_TerritoryName != null)
            {
                m_TerritoryName.text = CTools.GetTextByStrID(m_TerritoyInfo.TerritoryData.Name);
            }

            // Defaults for any state not listed below: white background, and icon id 0 for both
            // status and tag.
            Color color = Color.white;
            int tagIconId = 0;
            int statusIconId = 0;
            switch (m_TerritoyInfo.state)
            {
                case E_DragonVeinTerritoryCaptureStatus.E_ENEMY:
                    {
                        statusIconId = 91204364;
                        // For an enemy-held territory the tag depends on the stage; in other
                        // stages it stays 0 unless the fight-stage rule below replaces it.
                        if (_ownDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.E_STAGE_SELECTION)
                        {
                            tagIconId = 91204660;
                        }
                        else if (_ownDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.E_STAGE_COUNTDOWN)
                        {
                            tagIconId = 91204358;
                        }
                        color = CTools.HexStringToColor("ebd6a6");
                    }
                    break;
                case E_DragonVeinTerritoryCaptureStatus.E_ENEMY_die:
                    {
                        statusIconId = 91204365;
                        tagIconId = 91204356;
                        color = CTools.HexStringToColor("a45943");
                    }
                    break;
                case E_DragonVeinTerritoryCaptureStatus.E_OURSELF:
                    {
                        statusIconId = 91204366;
                        color = CTools.HexStringToColor("4b936f");
                    }
                    break;
            }

            SetIcon(m_uiTerritoryStatus, statusIconId);
            if (m_TerritoryBG != null)
            {
                m_TerritoryBG.color = color;
            }

            // In the fight stage, the territory this union signed up for gets its own tag icon
            // whatever its capture state, overriding any tag chosen above.
            if (_ownDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.E_STAGE_FIGHT
                && _ownDragonVeinInfo.nSignCaptureId == m_TerritoyInfo.captureId)
            {
                tagIconId = 91204360;
            }

            // The tag is shown only for territories not held by us, and only in the selection or
            // countdown stage, or in the fight stage for the signed-up territory. Example: an
            // E_ENEMY_die territory in the countdown stage shows 91204356, while an E_OURSELF
            // territory never shows a tag, even when signed up.
            bool isShowTag = m_TerritoyInfo.state != E_DragonVeinTerritoryCaptureStatus.E_OURSELF
                && (_ownDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.E_STAGE_SELECTION
                || _ownDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.E_STAGE_COUNTDOWN
                || (_ownDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.E_STAGE_FIGHT
                && _ownDragonVeinInfo.nSignCaptureId == m_TerritoyInfo.captureId));
            CommonDesigner.SetObjectVisable(m_uiTag, isShowTag);
            if (isShowTag)
            {
                SetIcon(m_uiTag, tagIconId, null, false);
                if (m_uiTag != null)
                {
                    // Resizes the widget so it matches whichever tag icon was just set.
                    m_uiTag.MakePixelPerfect();
                }
            }
        }

        /// <summary>
        /// Picks the button text id from the window type that the dragon vein logic derives for
        /// this territory; returns 0 when data is missing or that type is not handled here.
        /// </summary>
        private int GetBtnTxtId()
        {
            if (m_TerritoyInfo == null || _ownDragonVeinInfo == null)
            {
                return 0;
            }

            int txtId = 0;
            switch (m_iUiLogic.MoudlePlay.LogicUnionDragonVein.GetTerritoryDetailWndEnum(m_TerritoyInfo))
            {
                case E_TerritoryDetailWndEnum.TypeTwo:
                case E_TerritoryDetailWndEnum.TypeThree:
                    {
                        //我方占领的领地 敌方占领的领地
                        txtId = 90162249;
                    }
                    break;
                case E_TerritoryDetailWndEnum.TypeFive://报名阶段
                    {
                        //已报名
                        if (_ownDragonVeinInfo.nSignCaptureId == m_TerritoyInfo.captureId)
                        {
                            if (_ownDragonVeinInfo.eSignCaptureType == E_DragonVeinSignUpType.E_signAttack)
                            {
                                txtId = 90162250;
                            }
                            else
                            {
                                txtId = 90162251;
                            }
                        }
                        else  //未报名
                        {
                            txtId = 90162252;
                        }
                    }
                    break;
                case E_TerritoryDetailWndEnum.TypeSix:
                    {
                        //火拼结束领地
                        txtId = 90162253;
                    }
                    break;
                case E_TerritoryDetailWndEnum.TypeSeven:
                    {
                        //火拼领地
                        if (_ownDragonVeinInfo.nSelectEnterCaptureId != m_TerritoyInfo.captureId)
                        {
                            //前往
                            txtId = 90162255;
                        }
                        else
                        {
                            //停止挑战
                            txtId = 90162254;
                        }
                    }
                    break;
            }

            return txtId;
        }

        public void RefreshClickState()
        {
            int txtId = GetBtnTxtId();
            if (m_uiBtnLabel != null)
            {
                m_uiBtnLabel.text = CTools.GetTextByStrID(txtId);
            }

            // Only text id 90162254 counts as normal and gets background 91203068; every other id,
            // including 0, gets 91203067.
            bool isNormal = txtId != 90162254 ? false : true;
            SetIcon(m_uiBtnBg, isNormal ? 91203068 : 91203067, null, false);
        }

        /// <summary>
        /// Both handlers forward the stored info as it is, which is null if SetUp never ran or
        /// Release already cleared it.
        /// </summary>
        private void OnClickTerritoryItem(GameObject go)
        {
            m_iUiLogic.OnClickTerritoryItem(m_TerritoyInfo);
        }

        private void OnClickBtn(GameObject go)
        {
            m_iUiLogic.OnClickTerritoryItemBtn(m_TerritoyInfo);
        }
    }
}
