/*
 * Drives one territory tile on the union dragon-vein map. SetUp caches the territory record and
 * its occupant, offsets the sprite root and arrow anchor, and fills the icon, name, border, union
 * name and declared-war mark. It then calls the color, sign-up, state and union-name refresh
 * methods, which can also be called again later and read the cached record plus the map logic's
 * flags. Init must run first, because it fetches the map logic that every later step reads and
 * hooks long-press and click on the collider. A long press marks the tile pressed so the click
 * that follows is swallowed, while a plain click opens the territory's window.
 */
using System;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinTerritoryMapItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// Signature of the long-press callback: it receives the tile's current territory record,
        /// with true when the hold starts and false when it ends.
        /// </summary>
        public delegate void PressTerritoryItem(CUnionTerritoyInfo TerritoyInfo, bool bPress);

        [SerializeField, Header("点击区域")]
        public GameObject m_uiBoxCollider;

        [SerializeField, Header("城里信息总挂点")]
        public GameObject m_uiAllSpriteRoot;

        [SerializeField, Header("领地图标")]
        public UISprite m_uiTerritoryIcon;

        [SerializeField, Header("领地名字")]
        public UILabel m_uiTerritoryName;

        [SerializeField, Header("公会旗帜")]
        public UiUnionIconPanel m_uiUnionIcon;

        [SerializeField, Header("染色领地图")]
        public UISprite m_uiTerritotyBgColor;

        [SerializeField, Header("领地边框")]
        public UISprite m_uiTerritoryBorder;

        [SerializeField, Header("领地状态")]
        public UISprite m_uiTerritoryStage;

        [SerializeField, Header("箭头基准点")]
        public GameObject m_uiArrowhead;

        [SerializeField, Header("已报名标签")]
        public RenlabexUISprite m_uiSignUp;

        [SerializeField, Header("公会名字")]
        public UILabel m_uiUnionName;

        [SerializeField, Header("被宣战标识")]
        public RenlabexUISprite m_uiBeDeclareWar;

        /// <summary>
        /// Single subscriber slot set from outside the tile; Release clears it, and OnPressItem
        /// checks it for null before calling.
        /// </summary>
        public PressTerritoryItem OnPressTerritoryItem;

        private UiUnionDragonVeinTerritoryMapLogic m_uiLogic;

        /// <summary>
        /// Occupant union taken from the record in SetUp; the union name label and the area tint
        /// read it, and it is null for an unoccupied territory.
        /// </summary>
        private CUnionDragonVeinUnionInfo m_aOccupantUnionInfo;

        private int m_nTerritoryId;

        private bool m_bIsPress;

        /// <summary>
        /// Set once the union flag panel has been built, so ShowUnionIcon builds it only once and
        /// afterwards just toggles its visibility; Release clears it.
        /// </summary>
        private bool m_bSetIconInfo;

        public int TerritoryId
        {
            get
            {
                return m_nTerritoryId;
            }
        }

        public CUnionTerritoyInfo m_aTerritoyInfo { get; set; }

        public override void Init()
        {
            m_uiLogic = UiLogic as UiUnionDragonVeinTerritoryMapLogic;
            // Both handlers sit on the same collider, and the press flag set by OnPressItem is
            // what lets OnClickItem tell a hold from a plain click.
            ToolsForUI.AddLongPressEventListener(m_uiBoxCollider, OnPressItem, 0.2f);
            ToolsForUI.AddClickEvent(m_uiBoxCollider, OnClickItem);
            base.Init();
        }

        public override void Release()
        {
            // Clearing the subscriber, both flags and this tile's timers also cancels a pending
            // LateReset, so the tile starts from a cleared state if it is set up again.
            OnPressTerritoryItem = null;
            m_bSetIconInfo = false;
            m_bIsPress = false;
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        /// <summary>
        /// 点击领地
        /// </summary>
        /// <param name="bPress">是否按住</param>
        void OnPressItem(bool bPress)
        {
            // Only the start of a hold sets the flag directly. On release it is cleared one frame
            // later, so a click raised in the same frame as the release still sees it set and is
            // ignored.
            if (bPress)
            {
                m_bIsPress = bPress;
            }
            else
            {
                TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 1, LateReset);
            }

            // The subscriber hears about both the start and the end of the hold.
            if (OnPressTerritoryItem != null)
            {
                OnPressTerritoryItem(m_aTerritoyInfo, bPress);
            }
        }

        void LateReset(object itarget)
        {
            m_bIsPress = false;
        }

        void OnClickItem(GameObject go)
        {
            // A click that ends a long press does nothing further.
            if (m_bIsPress)
            {
                return;
            }

            // If the player's union fails the attendance level check, a notice built from the
            // configured attend_guild_level is shown instead of the window.
            if (!m_uiLogic.MoudlePlay.LogicUnionDragonVein.AttendUnionLevelCondition())
            {
                m_uiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162523, RENLABEX.Data.DragonVeinWarConfigData.GetData().attend_guild_level), 0, true, false);
                return;
            }

            m_uiLogic.MoudlePlay.LogicUnionDragonVein.OpenUiByTerritoryInfo(m_aTerritoyInfo);
        }

        /// <summary>
        /// Replaces only the record: TerritoryId and the cached occupant keep their values from the
        /// last SetUp, and nothing is redrawn until a refresh method is called.
        /// </summary>
        public void RefreshTerritoryInfo(CUnionTerritoyInfo cUnionTerritoyInfo)
        {
            m_aTerritoyInfo = cUnionTerritoyInfo;
        }

        public void SetUp(CUnionTerritoyInfo cUnionTerritoyInfo)
        {
            // A null record is logged and leaves the tile showing whatever it showed before.
            if (cUnionTerritoyInfo == null)
            {
                LiteCommon.BLog.E("一个空城信息 检查错误！！");
                return;
            }

            m_aTerritoyInfo = cUnionTerritoyInfo;
            m_nTerritoryId = cUnionTerritoyInfo.captureId;
            m_aOccupantUnionInfo = cUnionTerritoyInfo.captureUnionInfo;

            // The sprite root and the arrow anchor get the same MapDeviation offset, so both stay
            // aligned with each other.
            if (m_uiAllSpriteRoot != null)
            {
                m_uiAllSpriteRoot.transform.localPosition = cUnionTerritoyInfo.TerritoryData.MapDeviation;
            }

            if (m_uiArrowhead != null)
            {
                m_uiArrowhead.transform.localPosition = cUnionTerritoyInfo.TerritoryData.MapDeviation;
            }

            bool isOwnTerritory = m_aTerritoyInfo.IsOwnTerritory();

            if (m_uiTerritoryIcon != null)
            {
                SetIcon(m_uiTerritoryIcon, cUnionTerritoyInfo.TerritoryData.MiniIcon);
            }

            if (m_uiTerritoryName != null)
            {
                m_uiTerritoryName.text = CTools.GetTextByStrID(cUnionTerritoyInfo.TerritoryData.Name);
                // The name starts visible only on the player's own territory;
                // RefreshTerrtoryState, called at the end of SetUp, can show it again by level or
                // state.
                CTools.SetActive(m_uiTerritoryName.gameObject, m_aTerritoyInfo.IsOwnTerritory());
            }

            if (m_uiTerritoryBorder != null)
            {
                SetIcon(m_uiTerritoryBorder, m_aTerritoyInfo.TerritoryData.ColorFrameId);
                CTools.SetActive(m_uiTerritoryBorder.gameObject, isOwnTerritory);
                m_uiTerritoryBorder.MakePixelPerfect();
            }

            if (m_uiUnionName != null)
            {
                m_uiUnionName.text = (m_aOccupantUnionInfo == null) ? string.Empty : m_aOccupantUnionInfo.unionName;
            }

            if (m_uiBeDeclareWar != null)
            {
                CTools.SetActive(m_uiBeDeclareWar.gameObject, cUnionTerritoyInfo.BeDeclareWar);
            }

            // Own territories are always tinted; others are tinted only while the map logic's
            // ShowColorArea flag is on.
            ShowTerritoryColor(isOwnTerritory || m_uiLogic.ShowColorArea);
            RefreshSignUpState();
            // ShowSelf is the starting mode, and the union name label starts hidden until
            // ShowUnionName(true) is called.
            RefreshTerrtoryState(MapInfoState.ShowSelf);
            ShowUnionName(false);
        }

        public void RefreshSignUpState()
        {
            if (m_uiSignUp != null)
            {
                // Without own dragon-vein info the tag is hidden and its sprite is left unchanged.
                COwnDragonVeinInfo ownDragonVeinInfo = m_uiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo;
                if (ownDragonVeinInfo == null)
                {
                    CTools.SetActive(m_uiSignUp.gameObject, false);
                    return;
                }

                bool bShowSignUpTag = false;
                // The activity stage picks both the sprite and the visibility. In SignUp and
                // Deploy the tag marks territories in Declare state. In Enlist it marks every
                // territory that CanSignUp, using one sprite for the territory this union signed
                // (captureId equal to nSignCaptureId) and another for the rest. In Excitation only
                // the signed territory is tagged, and any other stage leaves the tag hidden.
                switch (ownDragonVeinInfo.eActivityStage)
                {
                    case E_DragonVeinActivityStage.SignUp:
                        {
                            bShowSignUpTag = (m_aTerritoyInfo.state == E_DragonVeinTerritoryCaptureStatus.Declare);
                            SetIcon(m_uiSignUp, 91204663);
                        }
                        break;
                    case E_DragonVeinActivityStage.Deploy:
                        {
                            bShowSignUpTag = (m_aTerritoyInfo.state == E_DragonVeinTerritoryCaptureStatus.Declare);
                            SetIcon(m_uiSignUp, 91204662);
                        }
                        break;
                    case E_DragonVeinActivityStage.Enlist:
                        {
                            if (m_aTerritoyInfo.CanSignUp())
                            {
                                if (m_aTerritoyInfo.captureId == ownDragonVeinInfo.nSignCaptureId)
                                {
                                    SetIcon(m_uiSignUp, 91204661);
                                }
                                else
                                {
                                    SetIcon(m_uiSignUp, 91204689);
                                }

                                bShowSignUpTag = true;
                            }
                        }
                        break;
                    case E_DragonVeinActivityStage.Excitation:
                        {
                            if (m_aTerritoyInfo.captureId == ownDragonVeinInfo.nSignCaptureId)
                            {
                                SetIcon(m_uiSignUp, 91204661);
                                bShowSignUpTag = true;
                            }
                        }
                        break;
                }

                // The tag is resized to its current sprite even when it ends up hidden.
                m_uiSignUp.MakePixelPerfect();
                CTools.SetActive(m_uiSignUp.gameObject, bShowSignUpTag);
            }
        }

        public void ShowUnionIcon(MapInfoState state)
        {
            if (m_uiUnionIcon == null)
            {
                return;
            }

            // An unoccupied territory hides the flag whatever the state.
            if (m_aTerritoyInfo.captureUnionInfo != null)
            {
                if (!m_bSetIconInfo)
                {
                    // The flag panel is wired to this tile's logic and filled from the occupant
                    // only once; it is not rebuilt from a changed occupant until Release resets
                    // the flag.
                    m_uiUnionIcon.UiLogic = UiLogic;
                    m_uiUnionIcon.Init();
                    CUnionIconInfo cUnionIconInfo = new CUnionIconInfo(m_aTerritoyInfo.captureUnionInfo);
                    m_uiUnionIcon.SetUp(cUnionIconInfo);
                    m_bSetIconInfo = true;
                }
            }
            else
            {
                CTools.SetActive(m_uiUnionIcon.gameObject, false);
                return;
            }

            // None leaves the current visibility as it is, ShowSelf shows the flag only on the
            // player's own territory, and ShowAllInfo shows it on every occupied territory.
            switch (state)
            {
                case MapInfoState.None:
                    break;
                case MapInfoState.ShowSelf:
                    CTools.SetActive(m_uiUnionIcon.gameObject, m_aTerritoyInfo.IsOwnTerritory());
                    break;
                case MapInfoState.ShowAllInfo:
                    CTools.SetActive(m_uiUnionIcon.gameObject, true);
                    break;
                default:
                    CTools.SetActive(m_uiUnionIcon.gameObject, false);
                    break;
            }
        }

        public void ShowTerritoryColor(bool bshow, float alpha = 0.64f)
        {
            if (m_uiTerritotyBgColor == null)
            {
                return;
            }

            // The area sprite is assigned on every call. Showing tints it with the occupant's
            // color at the given alpha (0.64 by default), or white when there is no occupant or no
            // color data. Hiding sets alpha to 0 instead of deactivating the object.
            SetIcon(m_uiTerritotyBgColor, m_aTerritoyInfo.TerritoryData.ColorArea);
            m_uiTerritotyBgColor.MakePixelPerfect();

            if (bshow)
            {
                m_uiTerritotyBgColor.color = (m_aOccupantUnionInfo == null || m_aOccupantUnionInfo.m_aColorData == null) ? Color.white : m_aOccupantUnionInfo.m_aColorData.color;
                m_uiTerritotyBgColor.alpha = alpha;
            }
            else
            {
                m_uiTerritotyBgColor.alpha = 0;
            }
        }

        public void SetTerritoryStage()
        {
            if (m_uiTerritoryStage == null)
            {
                return;
            }

            // Checks run in priority order, and the first match sets the sprite and returns. First
            // comes the declared-war mark during Deploy or SignUp. Next is one shared sprite for
            // the union's signed territory, or, during Excitation or Enlist, for a territory with
            // battle notices. Then come a claimable reward and the territory chosen to enter. With
            // no match the marker is hidden.
            CTools.SetActive(m_uiTerritoryStage.gameObject, true);
            if (m_uiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.Deploy
                || m_uiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.SignUp)
            {
                if (m_aTerritoyInfo.BeDeclareWar)
                {
                    SetIcon(m_uiTerritoryStage, 91204707);
                    return;
                }
            }

            if (m_aTerritoyInfo.captureId == m_uiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.nSignCaptureId)
            {
                SetIcon(m_uiTerritoryStage, 91204439);
                return;
            }

            if (m_uiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.Excitation
                || m_uiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.Enlist)
            {
                if (m_aTerritoyInfo.HaveBattleNotices())
                {
                    SetIcon(m_uiTerritoryStage, 91204439);
                    return;
                }
            }

            if (m_aTerritoyInfo.CanGetReward)
            {
                SetIcon(m_uiTerritoryStage, 91204438);
                return;
            }

            if (m_aTerritoyInfo.captureId == m_uiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.nSelectEnterCaptureId)
            {
                SetIcon(m_uiTerritoryStage, 91204437);
                return;
            }

            CTools.SetActive(m_uiTerritoryStage.gameObject, false);
        }


        /// <summary>
        /// 刷新领地状态
        /// </summary>
        public void RefreshTerrtoryState(MapInfoState state)
        {
            bool isOwnTerritory = m_aTerritoyInfo.IsOwnTerritory();
            if (m_uiAllSpriteRoot != null)
            {
                // When the map logic hides building state, a foreign territory hides its whole
                // sprite group and returns early, so its stage marker and union flag are not
                // refreshed.
                CTools.SetActive(m_uiAllSpriteRoot, m_uiLogic.ShowBuildingState || isOwnTerritory);
                if (!m_uiLogic.ShowBuildingState && !isOwnTerritory)
                {
                    return;
                }
            }

            switch (state)
            {
                case MapInfoState.None:
                    break;
                case MapInfoState.ShowSelf:
                    // In ShowSelf the name shows on the own territory and on territories of level
                    // 2 or 3.
                    bool showTerritoryName = (isOwnTerritory || m_aTerritoyInfo.TerritoryData.level == 2 || m_aTerritoyInfo.TerritoryData.level == 3);
                    CTools.SetActive(m_uiTerritoryName.gameObject, showTerritoryName);
                    break;
                case MapInfoState.ShowAllInfo: // 所有领地
                    CTools.SetActive(m_uiTerritoryName.gameObject, true);
                    break;
                default:
                    // Any state other than the three handled above throws.
                    throw new ArgumentOutOfRangeException("state", state, null);
            }

            SetTerritoryStage();

            // The flag follows the same state passed in here.
            ShowUnionIcon(state);
        }

        /// <summary>
        /// 显示公会名字
        /// </summary>
        public void ShowUnionName(bool show)
        {
            if (m_uiUnionName != null)
            {
                CTools.SetActive(m_uiUnionName.gameObject, show);
            }
        }
    }
}
