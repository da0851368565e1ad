/*
 * Runs an appearance window: tabs on the left choose an item category, a scrollable list of
 * UiItemCommonPanel instances is built from the matching list in ModelAppearanceLogic or
 * LogicWing, and the picked item is tried on a 3D copy of the player's own avatar. Init casts the
 * base UiLogic and subscribes to logic events, ShowFinished loads the model and builds the first
 * list, and Release unsubscribes and frees everything before m_UILogic is cleared. A selection
 * runs through OnClickExterialItem, which stores the panel in m_uiLastItemCommonPanel, fills the
 * detail or dyeing sub-panel (created on first use), rewires the use button and calls
 * ChangeAppearance. The model's finish event then reapplies fashion colours and plays the show
 * animation, while activation, replacement, colour and item events from the logic layer refresh
 * list panels, red points and effects in place.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using LiteExtra;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 外观面板基类
    /// </summary>
    public class ModeAppearanceDesigner : NGUIDesignerBase
    {
        #region inspector变量

        /// <summary>
        /// Typed view of the base UiLogic, set in Init and set to null at the end of Release. Many
        /// handlers check it for null, and the resource callback in PlayModelEffect treats a null
        /// value as the sign that the window was released while a load was pending.
        /// </summary>
        private ModelAppearanceLogic m_UILogic;

        /// <summary>
        /// Category tabs. Each non-null entry is initialised in Init, has its OnClickEvt pointed at
        /// OnToggleAppearanceType, gets its toggle value from SetTypeSelected and is released in
        /// Release; null slots are skipped in every loop over the array.
        /// </summary>
        [HeaderAttribute("左侧类型组件数组（新修改）")]
        public ModeAppearanceTypeItem[] typeItemList;

        /// <summary>
        /// Shown only when LogicBackWing reports the fashion wing as not open; Init makes exactly
        /// one of this and fashionWingOpen visible, from the same flag.
        /// </summary>
        [HeaderAttribute("外观魂器未开启时的toggle")]
        public ModeAppearanceTypeItem fashionWingNotOpen;

        /// <summary>
        /// Counterpart of fashionWingNotOpen, visible when bIsFashionWingOpen is true at Init time;
        /// this class does not change the visibility again afterwards.
        /// </summary>
        [HeaderAttribute("外观魂器开启时的toggle")]
        public ModeAppearanceTypeItem fashionWingOpen;

        [HeaderAttribute("右侧背饰列表")]
        [SpaceAttribute(10)]

        #region public属性
        public UIScrollView scrollView;//滚动区域
        /// <summary>
        /// Parent of every list panel built by the Show*List methods. SetupAppearanceList returns
        /// at once when it is null, so no category can be listed without it.
        /// </summary>
        public UITable scrollTable;//滚动区域的Table
        #endregion

        /// <summary>
        /// Property tab. Init turns it off; InitClickProp and OnClickProp turn it on.
        /// OnClickExterialItem reads its value first, so while it is on the detail panel is shown
        /// and filled and the dyeing branch is not taken.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("属性toggle")]
        private UIToggle m_uiToggleProp;

        /// <summary>
        /// Dyeing tab, visible only while the fashion category is selected. When it reads on and
        /// the property tab reads off, OnClickExterialItem creates or refreshes the colour panel
        /// through SetColorPanel.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("染色toggle")]
        private UIToggle m_uiToggleDyeing;

        /// <summary>
        /// Attach point of the preview model. StartRot turns it around its Y axis and touchSpin
        /// drags it, so both rotations act on this same transform.
        /// </summary>
        [HeaderAttribute("3D模型挂点")]
        [SpaceAttribute(10)]
        public Transform modelParentTrans;

        #region  public 属性
        /// <summary>
        /// Drag-to-rotate control; SetRoleModel points its target at modelParentTrans each time a
        /// model is loaded.
        /// </summary>
        public UITouchSpinNew touchSpin;
        #endregion

        /// <summary>
        /// Restore button, wired in Init to OnClickRecover.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("还原按钮")]
        private UIButton m_uiBackBtn;

        /// <summary>
        /// Action button under the model. SetUseBtn clears its onClick and attaches one handler
        /// (take-off, save or get-more) each time a selection or activation changes, setting the
        /// text of m_uiLabelUse to match.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("使用按钮")]
        private UIButton m_uiBuyBtn;

        [SerializeField]
        [TooltipAttribute("使用按钮label")]
        private UILabel m_uiLabelUse;

        /// <summary>
        /// Shared parent for both sub-panels; the detail and dyeing prefabs are instantiated under
        /// it the first time they are needed and afterwards only hidden or shown.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("详情界面/染色信息位置root")]
        private GameObject m_objDetailRoot;

        [SerializeField]
        [TooltipAttribute("返回按钮")]
        private UIButton m_uiReturnBtn;

        /// <summary>
        /// Selection marker. It is moved under the m_objSelected child of whichever panel becomes
        /// current, with local position zero and scale one, and is hidden while it is reparented.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("选中状态")]
        private GameObject m_objSelectState;

        /// <summary>
        /// Only this object's localPosition is used: PlayModelEffect copies it onto the effect
        /// instance, which is parented to the top 2D camera rather than to this root, so the value
        /// is read in the camera's local space.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("模型特效")]
        private GameObject m_objModelEffectRoot;

        /// <summary>
        /// Shown for every category except fashion, the inverse of the two tab toggles;
        /// ShowFinished and OnToggleAppearanceType both apply this rule.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("属性挂点")]
        private Transform m_traPropGua;

        /// <summary>
        /// Camera given a replacement shader in Init.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("影子相机")]
        private Camera m_cShadow;

        /// <summary>
        /// Table holding the preview-mode buttons built by SetUpPreviewBtns; without it the buttons
        /// are neither built nor repositioned.
        /// </summary>
        [SerializeField]
        [HeaderAttribute("预览按键列表Table")]
        private UITable m_previewTable;

        #endregion

        #region 组件参数
        /// <summary>
        /// 箭头容器
        /// </summary>
        private Transform m_traSlectStateRoot;
        /// <summary>
        /// 模型
        /// </summary>
        private CSpriteModel m_aRoleModel;
        // 角度
        const int BACKEQUIP_DEGREE = 300;
        /// <summary>
        /// Target Y angles for StartRot, in degrees: back equipment turns the model to 300, while
        /// the fashion, weapon and real-wing categories all use 180 (see SetRotation).
        /// </summary>
        const int FASHION_DEGREE = 180;
        #endregion

        UiModelApperianceDetailPanel m_uiModelApprianceDetailPanel;
        UiModelAppranceColorPanel m_uiModelApprianceColorPanel;
        /// <summary>
        /// True for one second after a put-on or take-off request, during which further clicks are
        /// ignored; a once-style timer keyed by takeOnOffTimer sets it back to false, and Release
        /// also clears it.
        /// </summary>
        bool takeOnOffCD = false;
        /// <summary>
        /// Panels of the list currently shown, in the order of the category's source list.
        /// SetupAppearanceList empties and refills it, so references into it, including
        /// m_uiLastItemCommonPanel, belong to one build only.
        /// </summary>
        List<UiItemCommonPanel> m_ltItemCommonPanel = new List<UiItemCommonPanel>();
        /// <summary>
        /// Timer key passed to TimeCallBack; SetListPos and Release stop every callback registered
        /// under it.
        /// </summary>
        TimeCallBack.Timer m_uiTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Key for the model rotation lerp; StartRot stops callbacks under this key before starting
        /// a new one, so at most one rotation runs at a time.
        /// </summary>
        TimeCallBack.Timer m_uiModelRot = new TimeCallBack.Timer();
        /// <summary>
        /// Plain object used only as the identity key for the put-on/take-off cooldown timer.
        /// </summary>
        object takeOnOffTimer = new object();
        /// <summary>
        /// Instance of the model effect currently shown, paired with theEfferctPath below;
        /// RemoveEffect destroys the instance and unloads that path together.
        /// </summary>
        Transform m_objModelEffect;
        string theEfferctPath;
        const int ACTIVE_NONE_LAYER = 0;
        /// <summary>
        /// Panel of the item currently selected. OnClickExterialItem, initClickExterialItem and the
        /// two replace handlers set it, and it becomes null when the category changes so that the
        /// next selection falls back to SetDefaultItem.
        /// </summary>
        UiItemCommonPanel m_uiLastItemCommonPanel;
        /// <summary>
        /// Last fashion entry selected; OnModelChangingFinish reapplies the upper and lower dye
        /// colours with it once the model has rebuilt.
        /// </summary>
        ModelAppearanceLogic.FashionListItem aAppearanceFashionListItem;
        /// <summary>
        /// Set to true just before ChangeAvatar and back to false in OnModelChangingFinish, so it
        /// marks a model change in progress.
        /// </summary>
        bool ModelChanging = false;
        /// <summary>
        /// Timer key stopped in Release.
        /// </summary>
        object changingModelTimer = new object();
        /// <summary>
        /// Out value from GetOutlookPath in ChangeAppearance; when fashion is selected and it is
        /// not null, OnModelChangingFinish adds it to the model as an art effect.
        /// </summary>
        string theBodyEffertPath;

        /// <summary>
        /// 当前选中类型的 换装点
        /// </summary>
        private RENLABEX.Data.E_AvatarChangeType m_eFashionShowType = RENLABEX.Data.E_AvatarChangeType.UnLoad;
        /// <summary>
        /// Preview modes for fashion (field above) and weapon (this one). ChangeAppearance passes
        /// the matching one to GetOutlookPath. Each goes back to UnLoad when a different item of
        /// its kind is tried, when an activation event for its item arrives, and in Release.
        /// </summary>
        private RENLABEX.Data.E_AvatarChangeType m_eWeaponShowType = RENLABEX.Data.E_AvatarChangeType.UnLoad;

        /// <summary>
        /// Preview-mode buttons for the current item; SetUpPreviewBtns rebuilds them on each
        /// selection and frees the old ones through ToolsForUI.ClearPanelList.
        /// </summary>
        List<UiAppearancePreviewItemPanel> m_ltPreviewBtns;
        public ModeAppearanceDesigner()
        {

        }

        /// <summary>
        /// Runs before ShowFinished. It wires tabs, buttons and logic events and leaves the tab
        /// toggles and the property hang point off or hidden; ShowFinished then decides what
        /// becomes visible.
        /// </summary>
        public override void Init()
        {
            // Cast before RegisterEvent runs, because RegisterEvent skips all logic-event
            // subscriptions while m_UILogic is null.
            m_UILogic = (ModelAppearanceLogic)UiLogic;

            base.Init();

            RegisterEvent();

            if (m_objSelectState != null)
            {
                // Caches the marker's original parent.
                m_traSlectStateRoot = m_objSelectState.transform.parent;
            }

            for (int i = 0; i < typeItemList.Length; ++i)
            {
                if (typeItemList[i] != null)
                {
                    typeItemList[i].Init();
                }
            }

            if (m_uiBackBtn != null)
            {
                ToolsForUI.AddClickEvent(m_uiBackBtn.gameObject, OnClickRecover);
            }

            if (m_uiReturnBtn != null)
            {
                ToolsForUI.AddClickEvent(m_uiReturnBtn.gameObject, OnClickClose);
            }

            if (m_uiToggleProp != null)
            {
                ToolsForUI.AddClickEvent(m_uiToggleProp.gameObject, OnClickProp);
                // Both tabs start off; InitClickProp turns the property tab on once the window has
                // finished showing.
                m_uiToggleProp.Set(false);
            }

            if (m_uiToggleDyeing != null)
            {
                ToolsForUI.AddClickEvent(m_uiToggleDyeing.gameObject, OnClickRaise);
                m_uiToggleDyeing.Set(false);
            }

            if (m_traPropGua != null)
            {
                CommonDesigner.SetObjectVisable(m_traPropGua.gameObject, false);
            }

            if (m_cShadow != null)
            {
                // Unity draws this camera's view with the replacement shader, matching its
                // subshaders to objects by their RenderType tag; objects whose tag finds no match
                // are not drawn by this camera.
                Shader shadowShader = Resources.Load("Shadow/ReplaceShdow") as Shader;
                m_cShadow.SetReplacementShader(shadowShader, "RenderType");
            }

            // Exactly one of the two wing toggles is shown, chosen by the same flag.
            CommonDesigner.SetObjectVisable(fashionWingOpen, m_UILogic.MoudlePlay.LogicBackWing.bIsFashionWingOpen);
            CommonDesigner.SetObjectVisable(fashionWingNotOpen, !m_UILogic.MoudlePlay.LogicBackWing.bIsFashionWingOpen);
        }

        /// <summary>
        /// Close handler. The dye index comes from the colour panel when that panel has been
        /// created and is 0 otherwise, and is handed to SureReturn.
        /// </summary>
        void OnClickClose(GameObject go)
        {
            if (m_UILogic != null)
            {
                int nIndex = 0;
                if (m_uiModelApprianceColorPanel != null)
                {
                    nIndex = m_uiModelApprianceColorPanel.nIndex;
                }

                m_UILogic.SureReturn(nIndex);
            }
        }

        /// <summary>
        /// Restore handler. RevertFashion receives the colour panel's index, or 0 without that
        /// panel. On success a notice is shown, the current panel loses its try mark and the
        /// default item is reselected; on failure only a different notice is shown.
        /// </summary>
        void OnClickRecover(GameObject go)
        {
            if (m_UILogic != null)
            {
                int nIndex = 0;
                if (m_uiModelApprianceColorPanel != null)
                {
                    nIndex = m_uiModelApprianceColorPanel.nIndex;
                }

                bool bSucc = m_UILogic.RevertFashion(nIndex);
                if (bSucc)
                {
                    m_UILogic.MoudlePlay.ShowNotice(90098231, 0);
                    if (m_uiLastItemCommonPanel != null)
                    {
                        m_uiLastItemCommonPanel.SetTryState(false);
                    }

                    // Passing null skips the previous-item comparison inside OnClickExterialItem,
                    // so once the detail panel exists the item named by GetSelectItemId (or the
                    // first one) is selected and the model redressed, even when it is the same
                    // item.
                    OnClickExterialItem(null);
                }
                else
                {
                    m_UILogic.MoudlePlay.ShowNotice(90098232, 0);
                }
            }
        }


        /// <summary>
        /// Order matters: the model is loaded first, the list is built next so that SetDefaultItem
        /// has panels to choose from, and only then does InitClickProp select an item and fill the
        /// detail panel.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            SetRoleModel();

            // The dyeing and property tabs show only for fashion; the hang point shows for the
            // other categories.
            if (m_uiToggleDyeing != null)
            {
                CommonDesigner.SetObjectVisable(m_uiToggleDyeing.gameObject, m_UILogic.CurSelectedType == eModelAppearanceType.E_FASHION);
            }

            if (m_uiToggleProp != null)
            {
                CommonDesigner.SetObjectVisable(m_uiToggleProp.gameObject, m_UILogic.CurSelectedType == eModelAppearanceType.E_FASHION);
            }

            if (m_traPropGua != null)
            {
                CommonDesigner.SetObjectVisable(m_traPropGua.gameObject, m_UILogic.CurSelectedType != eModelAppearanceType.E_FASHION);
            }

            SetupAppearanceList();

            // InitClickProp goes through initClickExterialItem, which fills the panels but does
            // not call ChangeAppearance, so the model first appears as loaded from the player's
            // own avatar.
            InitClickProp();
            SetTypeSelected();
            SetTypeRedPoint();
            SetRotation(m_UILogic.CurSelectedType);
        }

        /// <summary>
        /// Teardown order matters: timers are stopped first, and both event unsubscription and list
        /// clearing need m_UILogic, so they run before it is set to null; sub-panels are released
        /// before being removed through the logic.
        /// </summary>
        public override void Release()
        {
            TimeCallBack.StopAllSelf(m_uiModelRot);
            TimeCallBack.StopAllSelf(changingModelTimer);
            UnregisterEvent();
            ClearAppearanceItemList();
            RemoveEffect();
            if (m_UILogic != null)
            {
                if (m_uiModelApprianceDetailPanel != null)
                {
                    m_uiModelApprianceDetailPanel.Release();
                    m_UILogic.RemovePanel(m_uiModelApprianceDetailPanel.gameObject);
                    m_uiModelApprianceDetailPanel = null;
                }

                if (m_uiModelApprianceColorPanel != null)
                {
                    m_uiModelApprianceColorPanel.Release();
                    m_UILogic.RemovePanel(m_uiModelApprianceColorPanel.gameObject);
                    m_uiModelApprianceColorPanel = null;
                }
            }

            if (m_aRoleModel != null)
            {
                // Unsubscribed before Destroy so OnModelChangingFinish is no longer attached to
                // the destroyed model.
                m_aRoleModel.EventOnModelFinish -= OnModelChangingFinish;
                m_aRoleModel.Destroy();
                m_aRoleModel = null;
            }

            for (int i = 0; i < typeItemList.Length; ++i)
            {
                if (typeItemList[i] != null)
                {
                    typeItemList[i].Release();
                }
            }

            if (m_uiLastItemCommonPanel != null)
            {
                m_uiLastItemCommonPanel.Release();
                m_uiLastItemCommonPanel = null;
            }

            TimeCallBack.StopAllSelf(m_uiTimer);
            aAppearanceFashionListItem = null;
            // Flags are reset so a later show starts with no cooldown and no pending model change.
            takeOnOffCD = false;
            ModelChanging = false;
            m_UILogic = null;

            // Uses the base UiLogic, which is still set after m_UILogic has been cleared.
            ToolsForUI.ClearPanelList(ref m_ltPreviewBtns, UiLogic);
            // Preview modes go back to UnLoad so the next show starts from the default mode.
            m_eFashionShowType = RENLABEX.Data.E_AvatarChangeType.UnLoad;
            m_eWeaponShowType = RENLABEX.Data.E_AvatarChangeType.UnLoad;

            base.Release();
        }

        /// <summary>
        /// Wires tab clicks and six logic events; UnregisterEvent removes the same six. Tab
        /// handlers are assigned with = rather than +=, so calling this again replaces them instead
        /// of stacking them.
        /// </summary>
        void RegisterEvent()
        {
            for (int i = 0; i < typeItemList.Length; ++i)
            {
                if (typeItemList[i] != null)
                {
                    typeItemList[i].OnClickEvt = OnToggleAppearanceType;
                }
            }

            if (m_UILogic != null)
            {
                // Subscribed only when the cast in Init produced a logic object.
                m_UILogic.EvtRefreshAppearance += OnEvtRefreshAppearance;
                m_UILogic.MoudlePlay.LogicBackWing.EventRefreshReplaceAppearance += OnEventRefreshReplaceAppearance;
                m_UILogic.MoudlePlay.LogicBackWing.EventUpdateFashionColorInfo += UpdateAppearanceColorInfo;
                m_UILogic.MoudlePlay.ItemLogic.EventNewItemBase += OnEvtNewItemBase;
                m_UILogic.MoudlePlay.LogicWing.EventWingInfoUpdate += OnEvtRealWingAppearance;
                m_UILogic.MoudlePlay.LogicWing.EventUseWingChange += OnEventRealWingReplace;
            }

        }

        /// <summary>
        /// Handles activation or upgrade of a back equipment, fashion or weapon item. It searches
        /// the current list for the panel with the matching id, refreshes its stars, lock state and
        /// the use button, then refreshes the detail panel, red points, dye costs and the worn
        /// look. An update for a category other than the selected one skips the search but still
        /// runs the common refresh with nLayer 0.
        /// </summary>
        void OnEvtRefreshAppearance(CLogicBackWing.ModelAppearanceInfo appearanceInfo)
        {

            if (appearanceInfo != null && m_ltItemCommonPanel != null)
            {
                // The file's own comments treat layer 1 as activation, so the use mark of the
                // current panel is cleared before the matching panel is updated.
                if (appearanceInfo.activeLayer == 1)
                {
                    if (m_uiLastItemCommonPanel != null)
                    {
                        m_uiLastItemCommonPanel.SetUseState(false);
                    }
                }

                // Stays 0 when no panel matches; the detail panel then gets PlayPropEffect(-1) and
                // RefreshBaseProperty(true).
                int nLayer = 0;
                if (m_UILogic.CurSelectedType == appearanceInfo.type)
                {
                    for (int i = 0; i < m_ltItemCommonPanel.Count; i++)
                    {
                        switch (m_UILogic.CurSelectedType)
                        {
                            case eModelAppearanceType.E_BACKEQUIP:
                                if (m_ltItemCommonPanel[i].aWingInfo.wing.iId == appearanceInfo.id)
                                {
                                    if (m_ltItemCommonPanel[i].aWingInfo.info != null)
                                    {
                                        nLayer = m_ltItemCommonPanel[i].aWingInfo.info.activeLayer;
                                        List<IdAndIntValue> aCostList = null;
                                        {
                                            ModelAppearanceLogic.BackEquipListItem BackEquipListItem = m_ltItemCommonPanel[i].aWingInfo;
                                            if (BackEquipListItem.info != null)
                                            {
                                                // The star cost row for the current layer is
                                                // spend_xing[activeLayer - 2]: layer 3 reads row 1,
                                                // layer 2 reads row 0, and layer 1 gives index -1,
                                                // so aCostList stays null and SetItemStar receives
                                                // null. The fashion and weapon cases below repeat
                                                // this rule.
                                                int nIndex = BackEquipListItem.info.activeLayer - 2;
                                                if (nIndex >= 0 && BackEquipListItem.wing != null && BackEquipListItem.wing.spend_xing != null && BackEquipListItem.wing.spend_xing.Count > nIndex)
                                                {
                                                    aCostList = BackEquipListItem.wing.spend_xing[nIndex];
                                                }
                                            }
                                        }

                                        m_ltItemCommonPanel[i].SetItemStar(aCostList);
                                        m_ltItemCommonPanel[i].PlayEffect(91101049);

                                        //激活背饰（用背饰层数判断激活）
                                        if (nLayer == 1)
                                        {
                                            // First activation: the panel is unlocked and the use
                                            // button switches to an owned state, marked as in use
                                            // when this id equals the current back equipment id.
                                            m_ltItemCommonPanel[i].SetLockState(true);
                                            bool IsUsing = m_ltItemCommonPanel[i].aWingInfo.wing.iId == m_UILogic.MoudlePlay.LogicBackWing.CurBackEquipId;
                                            SetUseBtn(true, IsUsing);
                                        }
                                    }
                                    else
                                    {
                                        // No info means the item is not owned here, so the panel
                                        // is locked and the button offers to obtain it.
                                        m_ltItemCommonPanel[i].SetLockState(false);
                                        SetUseBtn(false, false);
                                    }
                                }
                                break;

                            case eModelAppearanceType.E_FASHION:
                                if (m_ltItemCommonPanel[i].aFashionInfo.fashion.iId == appearanceInfo.id)
                                {
                                    if (m_ltItemCommonPanel[i].aFashionInfo.info != null)
                                    {
                                        // An activation event resets the fashion preview mode to
                                        // UnLoad and selects only the preview buttons of that
                                        // mode.
                                        m_eFashionShowType = E_AvatarChangeType.UnLoad;
                                        SetPreviewItemSelectType(m_eFashionShowType);
                                        nLayer = m_ltItemCommonPanel[i].aFashionInfo.info.activeLayer;
                                        List<IdAndIntValue> aCostList = null;
                                        {
                                            ModelAppearanceLogic.FashionListItem FashionItem = m_ltItemCommonPanel[i].aFashionInfo;

                                            if (FashionItem.info != null)
                                            {
                                                int nIndex = FashionItem.info.activeLayer - 2;
                                                if (nIndex >= 0 && FashionItem.fashion != null && FashionItem.fashion.spend_xing != null && FashionItem.fashion.spend_xing.Count > nIndex)
                                                {
                                                    aCostList = FashionItem.fashion.spend_xing[nIndex];
                                                }
                                            }
                                        }

                                        m_ltItemCommonPanel[i].SetItemStar(aCostList);
                                        m_ltItemCommonPanel[i].PlayEffect(91101049);
                                        //激活背饰（用背饰层数判断激活）
                                        if (nLayer == 1)
                                        {
                                            m_ltItemCommonPanel[i].SetLockState(true);
                                            bool IsUsing = m_ltItemCommonPanel[i].aFashionInfo.fashion.iId == m_UILogic.MoudlePlay.LogicBackWing.CurFashionId;
                                            SetUseBtn(true, IsUsing);
                                        }
                                    }
                                    else
                                    {

                                        m_ltItemCommonPanel[i].SetLockState(false);
                                        SetUseBtn(false, false);
                                    }
                                }

                                break;

                            case eModelAppearanceType.E_WEAPON:
                                if (m_ltItemCommonPanel[i].aWeaponInfo.weapon.iId == appearanceInfo.id)
                                {
                                    if (m_ltItemCommonPanel[i].aWeaponInfo.info != null)
                                    {
                                        m_eWeaponShowType = RENLABEX.Data.E_AvatarChangeType.UnLoad;
                                        SetPreviewItemSelectType(m_eWeaponShowType);
                                        nLayer = m_ltItemCommonPanel[i].aWeaponInfo.info.activeLayer;
                                        List<IdAndIntValue> aCostList = null;
                                        {
                                            ModelAppearanceLogic.WeaponListItem WeaponItem = m_ltItemCommonPanel[i].aWeaponInfo;

                                            if (WeaponItem.info != null)
                                            {
                                                int nIndex = WeaponItem.info.activeLayer - 2;
                                                if (nIndex >= 0 && WeaponItem.weapon != null && WeaponItem.weapon.spend_xing != null && WeaponItem.weapon.spend_xing.Count > nIndex)
                                                {
                                                    aCostList = WeaponItem.weapon.spend_xing[nIndex];
                                                }
                                            }
                                        }

                                        m_ltItemCommonPanel[i].SetItemStar(aCostList);
                                        m_ltItemCommonPanel[i].PlayEffect(91101049);
                                        //激活背饰（用背饰层数判断激活）
                                        if (nLayer == 1)
                                        {
                                            m_ltItemCommonPanel[i].SetLockState(true);
                                            bool IsUsing = m_ltItemCommonPanel[i].aWeaponInfo.weapon.iId == m_UILogic.MoudlePlay.LogicBackWing.CurWeaponId;
                                            SetUseBtn(true, IsUsing);
                                        }
                                    }
                                    else
                                    {

                                        m_ltItemCommonPanel[i].SetLockState(false);
                                        SetUseBtn(false, false);
                                    }
                                }
                                break;

                            // Real-wing updates arrive through OnEvtRealWingAppearance instead, so
                            // that category finds no match here.
                            default:
                                break;
                        }
                    }
                }

                // The detail panel refresh runs whether or not a panel matched.
                if (m_uiModelApprianceDetailPanel != null)
                {
                    m_uiModelApprianceDetailPanel.SetCostItemInfo();
                    m_uiModelApprianceDetailPanel.PlayPropEffect(nLayer - 1);
                    m_uiModelApprianceDetailPanel.RefreshBaseProperty(nLayer == 0);
                }

                SetListItemRedPoint();

                // The model effect plays only at layer 1.
                if (nLayer == 1)
                {
                    PlayModelEffect(91101044);
                }
                if (m_uiModelApprianceColorPanel != null)
                {
                    m_uiModelApprianceColorPanel.RefreshCostMatrials();
                }

                //更新穿戴显示
                RefreshAvatarShow(m_UILogic.CurSelectedType);
            }
        }

        /// <summary>
        /// Shows the effect with the given id over the model, replacing any previous one. The path
        /// is looked up in SourceData.Dict and loaded asynchronously; without a model or an effect
        /// root nothing happens.
        /// </summary>
        void PlayModelEffect(int nEffectId)
        {
            if (m_aRoleModel != null && m_objModelEffectRoot != null)
            {
                RemoveEffect();
                SourceData model = SourceData.Dict[nEffectId];
                if (model != null)
                {
                    theEfferctPath = model.SourcePath;
                    // The callback may run after the window is gone or after another effect
                    // request, hence the checks inside it.
                    ResourceManager.Instance.LoadResource(model.SourcePath, ResourceManager.E_ResourcePersistType.Common, (string thePath, UnityEngine.Object obj) =>
                    {
                        // m_UILogic is null once Release has run, so the loaded resource is
                        // unloaded at once and nothing is instantiated.
                        if (m_UILogic == null)
                        {
                            ResourceManager.Instance.UnLoadResource(thePath);
                            return;
                        }
                        // This second removal covers an effect that another load finished between
                        // the request and this callback, so only one instance stays on screen.
                        RemoveEffect();
                        theEfferctPath = thePath;
                        m_objModelEffect = (GameObject.Instantiate(obj) as GameObject).transform;
                        // Parented to the top 2D camera, not to the model root; the root's
                        // localPosition is copied and the whole hierarchy is moved to the camera's
                        // layer so that camera draws it.
                        m_objModelEffect.parent = BomberUiManager.Instance.Camera2DTop.transform;
                        m_objModelEffect.localPosition = m_objModelEffectRoot.transform.localPosition;
                        CEngineTools.ChangeLayer(m_objModelEffect, BomberUiManager.Instance.Camera2DTop.gameObject.layer);
                    }, null);
                }
            }
        }

        /// <summary>
        /// Forwards a colour update to the dyeing panel only when both the selected panel and the
        /// colour panel exist and the update's id matches the selected item of the given category.
        /// The model effect at the end plays whenever both panels exist, even when the ids did not
        /// match.
        /// </summary>
        void UpdateAppearanceColorInfo(int nId, int nIndex, eModelAppearanceType eType, CLogicBackWing.ModelAppranceColorInfo m_aModelAppranceColorInfo)
        {
            if (m_uiLastItemCommonPanel != null && m_uiModelApprianceColorPanel != null)
            {
                switch (eType)
                {
                    case eModelAppearanceType.E_BACKEQUIP:
                        if (m_uiLastItemCommonPanel.aWingInfo != null && m_uiLastItemCommonPanel.aWingInfo.wing.iId == nId)
                        {
                            m_uiModelApprianceColorPanel.UpdateColorInfo(nIndex, m_aModelAppranceColorInfo);
                        }
                        break;

                    case eModelAppearanceType.E_FASHION:
                        if (m_uiLastItemCommonPanel.aFashionInfo != null && m_uiLastItemCommonPanel.aFashionInfo.fashion.iId == nId)
                        {
                            m_uiModelApprianceColorPanel.UpdateColorInfo(nIndex, m_aModelAppranceColorInfo);
                        }
                        break;

                    case eModelAppearanceType.E_WEAPON:
                        if (m_uiLastItemCommonPanel.aWeaponInfo != null && m_uiLastItemCommonPanel.aWeaponInfo.weapon.iId == nId)
                        {
                            m_uiModelApprianceColorPanel.UpdateColorInfo(nIndex, m_aModelAppranceColorInfo);
                        }
                        break;

                    case eModelAppearanceType.E_REALBACKWING:
                        if (m_uiLastItemCommonPanel.aRealWingInfo != null && m_uiLastItemCommonPanel.aRealWingInfo.Id == nId)
                        {
                            m_uiModelApprianceColorPanel.UpdateColorInfo(nIndex, m_aModelAppranceColorInfo);
                        }
                        break;

                    default:
                        break;
                }
                PlayModelEffect(91101044);
            }
        }

        /// <summary>
        /// Mirrors RegisterEvent. It does nothing once m_UILogic is null, which is why Release
        /// calls it before clearing that field.
        /// </summary>
        void UnregisterEvent()
        {
            if (m_UILogic != null)
            {
                m_UILogic.EvtRefreshAppearance -= OnEvtRefreshAppearance;
                m_UILogic.MoudlePlay.LogicBackWing.EventRefreshReplaceAppearance -= OnEventRefreshReplaceAppearance;
                m_UILogic.MoudlePlay.ItemLogic.EventNewItemBase -= OnEvtNewItemBase;
                m_UILogic.MoudlePlay.LogicBackWing.EventUpdateFashionColorInfo -= UpdateAppearanceColorInfo;
                m_UILogic.MoudlePlay.LogicWing.EventWingInfoUpdate -= OnEvtRealWingAppearance;
                m_UILogic.MoudlePlay.LogicWing.EventUseWingChange -= OnEventRealWingReplace;
            }
        }

        /// <summary>
        /// Switches category. Reselecting the current category does nothing. E_None, back
        /// equipment, and real wing while the fashion wing is closed are refused with a notice, and
        /// SetTypeSelected moves the highlight back to the current tab.
        /// </summary>
        void OnToggleAppearanceType(eModelAppearanceType _Type)
        {
            if (_Type == m_UILogic.CurSelectedType)
            {
                return;
            }

            if (_Type == eModelAppearanceType.E_None || _Type == eModelAppearanceType.E_BACKEQUIP || (_Type == eModelAppearanceType.E_REALBACKWING && !m_UILogic.MoudlePlay.LogicBackWing.bIsFashionWingOpen))
            {
                m_UILogic.MoudlePlay.UICommonNotice.ShowNotice(90091002, 0, true, false);
                SetTypeSelected();
                return;
            }

            // Both tabs are turned off, then their visibility is set for the new category;
            // OnClickProp below turns the property tab back on.
            if (m_uiToggleProp != null)
            {
                m_uiToggleProp.Set(false);
            }
            if (m_uiToggleDyeing != null)
            {
                m_uiToggleDyeing.Set(false);
            }

            if (m_uiToggleDyeing != null)
            {
                CommonDesigner.SetObjectVisable(m_uiToggleDyeing.gameObject, _Type == eModelAppearanceType.E_FASHION);
            }
            if (m_uiToggleProp != null)
            {
                CommonDesigner.SetObjectVisable(m_uiToggleProp.gameObject, _Type == eModelAppearanceType.E_FASHION);
            }
            if (m_traPropGua != null)
            {
                CommonDesigner.SetObjectVisable(m_traPropGua.gameObject, _Type != eModelAppearanceType.E_FASHION);
            }

            // The type is stored before the list is rebuilt, because SetupAppearanceList and the
            // Show*List methods it calls switch on CurSelectedType.
            m_UILogic.CurSelectedType = _Type;
            // Cleared so that OnClickProp, through OnClickExterialItem with a null panel, picks
            // the default panel of the new list instead of comparing against a panel from the old
            // one.
            m_uiLastItemCommonPanel = null;
            SetupAppearanceList();
            OnClickProp(null);

            SetRotation(_Type);
        }
        /// <summary>
        /// Get-more handler. It picks the cost for the selected item's current layer, then either
        /// opens the item tips so the player can obtain the item when too few are held, or sends
        /// the activation request.
        /// </summary>
        void OnClickGetMore(GameObject _Sender)
        {



            SetupParams Params = null;
            //注意此处不符合MVC规范
            if (m_uiModelApprianceDetailPanel == null && m_uiModelApprianceColorPanel == null)
            {
                return;
            }
            // With the property tab on, the parameters already shown in the detail panel are
            // reused; otherwise new ones are built from the selected item id.
            if (m_uiToggleProp != null && m_uiToggleProp.value && m_uiModelApprianceDetailPanel != null)
            {
                Params = m_uiModelApprianceDetailPanel.CurShowParam;
            }
            else
            {
                Params = m_uiModelApprianceDetailPanel.MakeSetupParsms(m_UILogic.GetSelectItemId());
            }

            if (Params == null)
            {
                return;
            }
            // The layer must lie in 0..properties.Length; with three property rows, layers 0 to 3
            // pass and layer 4 returns.
            if (Params.selectedItemActedLayer < 0 || (Params.properties != null && Params.selectedItemActedLayer > Params.properties.Length))
            {
                return;
            }
            ItemBaseData theItemData = null;
            int nNeedCount = 0;
            // Layer 0 uses the main cost with its required count. A higher layer takes
            // propertyCost[layer - 1] (layer 2 reads propertyCost[1]) but leaves nNeedCount at 0.
            if (Params.selectedItemActedLayer == 0 && Params.mainCost != null)
            {
                theItemData = Params.mainCost.itemBase;
                nNeedCount = Params.mainCost.count;
            }
            else if (Params.propertyCost != null && Params.selectedItemActedLayer - 1 < Params.propertyCost.Length)
            {
                theItemData = Params.propertyCost[Params.selectedItemActedLayer - 1].itemBase;
            }


            if (theItemData != null)
            {
                bool IsHave = false;

                int nItemCount = m_UILogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(theItemData.iId, true);
                // With nNeedCount 0, as on the property-cost path, this holds for any count of
                // zero or more.
                IsHave = nItemCount >= nNeedCount;

                if (!IsHave)
                {

                    //快捷购买面板调用，可能进不去商城
                    m_UILogic.MoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(
                        theItemData,
                        m_UILogic,
                        null,
                        false,
                        true,
                        true, false, 1);
                }
                else
                {
                    // Enough items are held, so the activation request is sent for the current
                    // category.
                    m_UILogic.SendActiveAppearance((int)m_UILogic.CurSelectedType, false);
                }




            }
        }
        /// <summary>
        /// 穿
        /// </summary>
        void OnClickPutOn(GameObject _Sender)
        {
            // Put-on handler. Clicks during the one-second cooldown are ignored; otherwise
            // SendRelaceAppearance is sent for the current category and the cooldown starts.
            if (takeOnOffCD)
            {
                return;
            }
            m_UILogic.SendRelaceAppearance(m_UILogic.CurSelectedType);
            takeOnOffCD = true;
            TimeCallBack.DelegateNormalCallBack uCallBack = delegate(System.Object aObj)
            {
                takeOnOffCD = false;
            };
            // A once-style timer under takeOnOffTimer clears the cooldown after 1.0 second.
            TimeCallBack.BeginForNormalCallBack(takeOnOffTimer, 1.0f, uCallBack, TimeCallBack.E_Style.E_Style_Once);
        }
        /// <summary>
        /// 卸
        /// </summary>
        void OnClickTakeOff(GameObject _Sender)
        {
            // Take-off handler; it sends the same SendRelaceAppearance call as put-on and shares
            // its cooldown flag and timer key, so a click on either one blocks both for a second.
            if (takeOnOffCD)
            {
                return;
            }
            m_UILogic.SendRelaceAppearance(m_UILogic.CurSelectedType);
            takeOnOffCD = true;
            TimeCallBack.DelegateNormalCallBack uCallBack = delegate(System.Object aObj)
            {
                takeOnOffCD = false;
            };
            TimeCallBack.BeginForNormalCallBack(takeOnOffTimer, 1.0f, uCallBack, TimeCallBack.E_Style.E_Style_Once);
        }
        /// <summary>
        /// Save handler. The index defaults to GetCurIndex with enough set to true; for fashion
        /// with a colour panel both come from the dyeing panel, so SaveFashion receives the chosen
        /// dye slot and whether its materials suffice.
        /// </summary>
        void OnClickSave(GameObject obj)
        {
            if (m_UILogic != null)
            {
                int nSelectIndex = m_UILogic.GetCurIndex();

                bool IsEnough = true;

                if (m_UILogic.CurSelectedType == eModelAppearanceType.E_FASHION && m_uiModelApprianceColorPanel != null)
                {
                    nSelectIndex = m_uiModelApprianceColorPanel.nIndex;
                    IsEnough = m_uiModelApprianceColorPanel.Enough;
                }

                m_UILogic.SaveFashion(nSelectIndex, IsEnough);

            }
        }

        /// <summary>
        /// Overload taking only an id: it reselects the current panel when the id is the selected
        /// item's, then refreshes the list red points.
        /// </summary>
        void OnEvtRefreshAppearance(int id)
        {
            if (id == m_UILogic.GetSelectItemId())
            {
                SetupSelectedItem();
            }

            SetListItemRedPoint();
        }
        /// <summary>
        /// After a successful replace, the list is resorted and rebuilt without resetting the
        /// scroll, and the panel whose item is in use becomes current and gets the marker. A failed
        /// result changes nothing.
        /// </summary>
        void OnEventRefreshReplaceAppearance(bool result, int id, eModelAppearanceType type)
        {
            if (!result)
            {
                return;
            }
            // Id 0 reloads the model from the player's avatar.
            if (id == 0)
            {
                SetRoleModel();
            }

            m_UILogic.SetListSortByType();

            // Rebuilding releases all old panels; the loop below points m_uiLastItemCommonPanel at
            // a new panel when one of them is in use.
            SetupAppearanceList(false);//刷新显示列表
            if (m_ltItemCommonPanel != null)
            {
                for (int i = 0; i < m_ltItemCommonPanel.Count; i++)
                {
                    UiItemCommonPanel ItemCommonPanel = m_ltItemCommonPanel[i];
                    bool bPickUp = false;
                    // The in-use test depends on the category: info.IsCurUse for back equipment,
                    // fashion and weapon, UseWingId for real wings; panels without info count as
                    // not in use.
                    switch (m_UILogic.CurSelectedType)
                    {
                        case eModelAppearanceType.E_BACKEQUIP:
                            {
                                bPickUp = ItemCommonPanel.aWingInfo.info != null ? ItemCommonPanel.aWingInfo.info.IsCurUse : false;
                            }
                            break;

                        case eModelAppearanceType.E_FASHION:
                            {
                                bPickUp = ItemCommonPanel.aFashionInfo.info != null ? ItemCommonPanel.aFashionInfo.info.IsCurUse : false;
                            }
                            break;

                        case eModelAppearanceType.E_WEAPON:
                            {
                                bPickUp = ItemCommonPanel.aWeaponInfo.info != null ? ItemCommonPanel.aWeaponInfo.info.IsCurUse : false;
                            }
                            break;


                        case eModelAppearanceType.E_REALBACKWING:
                            {
                                bPickUp = ItemCommonPanel.aRealWingInfo != null && ItemCommonPanel.aRealWingInfo.Id == m_UILogic.MoudlePlay.LogicWing.UseWingId;
                            }
                            break;



                    }

                    // The first panel in use wins and the loop stops there.
                    if (bPickUp)
                    {
                        m_uiLastItemCommonPanel = ItemCommonPanel;

                        if (ItemCommonPanel.m_objSelected != null && m_objSelectState != null)
                        {
                            CommonDesigner.SetObjectVisable(m_objSelectState, false);
                            m_objSelectState.transform.parent = ItemCommonPanel.m_objSelected.transform;
                            m_objSelectState.transform.localPosition = Vector3.zero;
                            m_objSelectState.transform.localScale = Vector3.one;
                            CommonDesigner.SetObjectVisable(m_objSelectState, true);
                        }

                        if (m_uiModelApprianceDetailPanel != null)
                        {
                            m_uiModelApprianceDetailPanel.RefreshBaseProperty(false);
                        }

                        break;
                    }
                }
            }

            SetListItemRedPoint();
        }
        void RemoveEffect()
        {

            if (m_objModelEffect != null)
            {
                // Unloads by the stored path, which belongs to the effect currently shown.
                ResourceManager.Instance.UnLoadResource(theEfferctPath);
                GameObject.Destroy(m_objModelEffect.gameObject);
                m_objModelEffect = null;
            }

        }


        /// <summary>
        /// A new item may change what can be activated, so list red points are refreshed for every
        /// item; the sub-panels refresh only when the new item is the cost item they display.
        /// </summary>
        void OnEvtNewItemBase(CItemBaseInfo aitem, bool bisdrop, int count, CLogicItem.EEquipAddType eAddType)
        {
            SetListItemRedPoint();
            if (m_uiModelApprianceDetailPanel != null && m_uiModelApprianceDetailPanel.costItemBase != null && m_uiModelApprianceDetailPanel.costItemBase.iId == aitem.aModelData.iId && m_uiModelApprianceDetailPanel != null)
            {
                m_uiModelApprianceDetailPanel.SetCostItemInfo();
            }
            if (m_uiModelApprianceColorPanel != null && m_uiModelApprianceColorPanel.costItemBase != null && m_uiModelApprianceColorPanel.costItemBase.iId == aitem.aModelData.iId && m_uiModelApprianceColorPanel != null)
            {
                m_uiModelApprianceColorPanel.RefreshTheCostMatrials();
                m_uiModelApprianceColorPanel.RefreshItemBase(aitem.aModelData, count);
            }

        }

        /// <summary>
        /// Reruns selection with the current panel. Because OnClickExterialItem returns early when
        /// the panel's id equals the current one, this refreshes the detail or dyeing panel but
        /// does not redress the model.
        /// </summary>
        void SetupSelectedItem()
        {
            OnClickExterialItem(m_uiLastItemCommonPanel);
        }

        /// <summary>
        /// Picks the cost entry for a layer: layer 0 or below gives mainCost, layer n gives
        /// propertyCost[n - 1] while in range, and anything beyond gives null. With two entries,
        /// layer 2 reads propertyCost[1] and layer 3 returns null; a null param returns null.
        /// </summary>
        PropertyCostTag GetItemCostInfo(SetupParams param)
        {
            if (param == null)
            {
                return null;
            }

            PropertyCostTag theInfo = null;

            if (param.selectedItemActedLayer <= 0)
            {
                theInfo = param.mainCost;
            }
            else if (param.selectedItemActedLayer - 1 < param.propertyCost.Length)
            {
                theInfo = param.propertyCost[param.selectedItemActedLayer - 1];
            }

            return theInfo;
        }

        /// <summary>
        /// 刷新左侧列表
        /// </summary>
        void SetupAppearanceList(bool resetScrollview = true)
        {

            // Clears the list, refreshes dye costs, builds panels for the current category and
            // repositions the table; E_None builds nothing. Passing false keeps the scroll
            // position, as the replace handlers do.
            if (scrollTable == null)
            {
                return;
            }
            ClearAppearanceItemList();

            if (m_uiModelApprianceColorPanel != null)
            {
                m_uiModelApprianceColorPanel.RefreshCostMatrials();
            }

            switch (m_UILogic.CurSelectedType)
            {
                case eModelAppearanceType.E_BACKEQUIP:
                    ShowBackEquipList();
                    break;

                case eModelAppearanceType.E_FASHION:
                    ShowFashionList();
                    break;

                case eModelAppearanceType.E_WEAPON:
                    ShowWeaponList();
                    break;
                case eModelAppearanceType.E_REALBACKWING:
                    ShowWingList();
                    break;
            }

            if (scrollTable != null)
            {
                scrollTable.Reposition();
            }
            if (resetScrollview && scrollView != null)
                scrollView.ResetPosition();
        }

        /// <summary>
        /// Factor-callback signature; it stops the timers under m_uiTimer, then repositions the
        /// table and resets the scroll view.
        /// </summary>
        void SetListPos(System.Object iTarget, float fFactor)
        {
            TimeCallBack.StopAllSelf(m_uiTimer);
            scrollTable.Reposition();
            if (scrollView != null)
                scrollView.ResetPosition();
        }

        #region 背饰相关
        #region 背饰
        /// <summary>
        /// 显示背饰
        /// </summary>
        void ShowBackEquipList()
        {
            // One list prefab per back equipment entry, parented under the table. Each panel gets
            // its red point, its data plus the equipped id used for marking, and a selection
            // handler; prefabs without UiItemCommonPanel are left out of m_ltItemCommonPanel.
            for (int i = 0; i < m_UILogic.BackEquipList.Count; i++)
            {
                GameObject gameObject = m_UILogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_listModel_New.prefab",
                    scrollTable.transform);

                if (null != gameObject)
                {
                    UiItemCommonPanel ItemCommonPanel = gameObject.GetComponent<UiItemCommonPanel>();
                    if (ItemCommonPanel != null)
                    {

                        ItemCommonPanel.SetRedPoint(SetRedPoint(m_UILogic.BackEquipList[i].wing.iId, m_UILogic.BackEquipList[i].info));
                        ItemCommonPanel.SetWingData(m_UILogic.BackEquipList[i], m_UILogic.MoudlePlay.LogicBackWing.CurBackEquipId);
                        ItemCommonPanel.EventOnSelected += OnClickExterialItem;
                        m_ltItemCommonPanel.Add(ItemCommonPanel);



                    }
                }
            }
        }

        /// <summary>
        /// Central selection path. It first shows the property or dyeing panel according to the
        /// tabs, returns early when the new panel shows the same item as the current one, and
        /// otherwise clears the old try mark. A null panel is replaced by SetDefaultItem, and
        /// everything after that runs only once SetDetailPanel has created the detail panel.
        /// </summary>
        void OnClickExterialItem(UiItemCommonPanel panel)
        {
            bool IsInitClick = false;

            if (m_uiToggleProp != null && m_uiToggleProp.value)
            {
                SetDetailPanel();
                IsInitClick = true;
            }
            else if (m_uiToggleDyeing != null && m_uiToggleDyeing.value)
            {
                SetColorPanel();
            }
            //设置上个物品的状态
            if (m_uiLastItemCommonPanel != null && panel != null)
            {
                int nLastItemId = 0;
                int nCurItemId = 0;
                // Ids stay 0 for weapon or real-wing panels without data, and a 0 on either side
                // disables the early return.
                switch (m_UILogic.CurSelectedType)
                {
                    case eModelAppearanceType.E_BACKEQUIP:
                        nCurItemId = panel.aWingInfo.wing.iId;
                        nLastItemId = m_uiLastItemCommonPanel.aWingInfo.wing.iId;
                        break;

                    case eModelAppearanceType.E_FASHION:
                        nCurItemId = panel.aFashionInfo.fashion.iId;
                        nLastItemId = m_uiLastItemCommonPanel.aFashionInfo.fashion.iId;
                        break;

                    case eModelAppearanceType.E_WEAPON:
                        if (panel.aWeaponInfo != null)
                        {
                            nCurItemId = panel.aWeaponInfo.weapon.iId;
                            nLastItemId = m_uiLastItemCommonPanel.aWeaponInfo.weapon.iId;
                        }
                        break;
                    case eModelAppearanceType.E_REALBACKWING:
                        if (panel.aRealWingInfo != null)
                        {
                            nCurItemId = panel.aRealWingInfo.Id;
                            nLastItemId = m_uiLastItemCommonPanel.aRealWingInfo.Id;
                        }
                        break;

                    default:
                        break;
                }

                // Same non-zero id means the item is already current, so nothing below runs;
                // repeated clicks and SetupSelectedItem therefore do not redress the model.
                if (nCurItemId != 0 && nLastItemId != 0)
                {
                    if (nCurItemId == nLastItemId)
                    {
                        return;
                    }
                }

                m_uiLastItemCommonPanel.SetTryState(false);
            }

            if (panel == null)
            {
                panel = SetDefaultItem();
            }
            if (panel != null && m_uiModelApprianceDetailPanel != null)
            {
                // True when the selection moves from one panel to another; used below to show a
                // notice when a usable item that was not already in use gets saved.
                bool IsRefreshFashionColor = false;
                if (m_uiLastItemCommonPanel != null && panel != m_uiLastItemCommonPanel)
                {
                    IsRefreshFashionColor = true;
                }

                m_uiLastItemCommonPanel = panel;
                int nTryItemId = 0;
                switch (panel.eModelApperanceType)
                {
                    case eModelAppearanceType.E_BACKEQUIP:
                        // Back equipment has no preview modes, so passing null just clears the
                        // preview buttons.
                        SetUpPreviewBtns(null, panel.eModelApperanceType);
                        nTryItemId = panel.aWingInfo.wing.iId;
                        m_UILogic.SetTryItemId(nTryItemId);
                        m_uiModelApprianceDetailPanel.Setup(panel.aWingInfo);

                        bool bIsCurBackEquipIdUse = panel.aWingInfo.wing.iId == m_UILogic.MoudlePlay.LogicBackWing.CurBackEquipId;
                        panel.SetTryState(panel.aWingInfo.info == null);
                        SetUseBtn(panel.aWingInfo.info != null, bIsCurBackEquipIdUse);
                        break;

                    case eModelAppearanceType.E_FASHION:
                        nTryItemId = panel.aFashionInfo.fashion.iId;
                        SetUpPreviewBtns(panel.aFashionInfo.fashion.ltAvatarChangeData, panel.eModelApperanceType);
                        // Compared with the logic's nTryFashionItemId before SetTryItemId is
                        // called: a different fashion resets the preview mode to UnLoad, while the
                        // same one keeps the mode chosen earlier.
                        if (nTryItemId != m_UILogic.nTryFashionItemId)
                        {
                            m_eFashionShowType = RENLABEX.Data.E_AvatarChangeType.UnLoad;
                        }
                        SetPreviewItemSelectType(m_eFashionShowType);
                        m_UILogic.SetTryItemId(nTryItemId);
                        m_uiModelApprianceDetailPanel.Setup(panel.aFashionInfo);
                        if (m_uiModelApprianceColorPanel != null)
                        {
                            m_uiModelApprianceColorPanel.SetColorInfo(panel.aFashionInfo);
                        }

                        bool bIsCurFashionIdUse = panel.aFashionInfo.fashion.iId == m_UILogic.MoudlePlay.LogicBackWing.CurFashionId;
                        aAppearanceFashionListItem = panel.aFashionInfo;

                        // Writes the up and down colour ids into the logic, where
                        // OnModelChangingFinish reads them.
                        RefreshFashionColor(panel.aFashionInfo.fashion.iId);

                        // A usable item is saved at once, so selecting it also applies it.
                        if (aAppearanceFashionListItem.IsCanUse())
                        {
                            OnClickSave(null);

                            // The notice appears only when the selection moved from another panel
                            // and this item was not the one already in use.
                            if (IsRefreshFashionColor && !bIsCurFashionIdUse)
                            {
                                CGameMaster.Instance.UICommonNotice.ShowNotice(90160556, 0, false, false);
                            }
                        }
                        else
                        {
                            // Not usable: the panel gets the try mark if unowned, and the button
                            // reflects ownership and use.
                            panel.SetTryState(panel.aFashionInfo.info == null);
                            SetUseBtn(panel.aFashionInfo.info != null, bIsCurFashionIdUse);
                        }

                        break;

                    case eModelAppearanceType.E_WEAPON:

                        // Weapon follows the fashion flow without colours: preview buttons come
                        // from ltAvatarChangeData, the mode resets to UnLoad for a weapon other
                        // than nTryWeaponItemId, and a usable weapon is saved at once.
                        nTryItemId = panel.aWeaponInfo.weapon.iId;
                        SetUpPreviewBtns(panel.aWeaponInfo.weapon.ltAvatarChangeData, panel.eModelApperanceType);
                        if (nTryItemId != m_UILogic.nTryWeaponItemId)
                        {
                            m_eWeaponShowType = RENLABEX.Data.E_AvatarChangeType.UnLoad;
                        }
                        SetPreviewItemSelectType(m_eWeaponShowType);
                        m_UILogic.SetTryItemId(nTryItemId);
                        m_uiModelApprianceDetailPanel.Setup(panel.aWeaponInfo);
                        bool bIsCurWeaponIdUse = panel.aWeaponInfo.weapon.iId == m_UILogic.MoudlePlay.LogicBackWing.CurWeaponId;
                        SetUseBtn(panel.aWeaponInfo.info != null, bIsCurWeaponIdUse);
                        panel.SetTryState(panel.aWeaponInfo.info == null);

                        if (panel.aWeaponInfo != null && panel.aWeaponInfo.IsCanUse())
                        {
                            OnClickSave(null);

                            if (IsRefreshFashionColor && !bIsCurWeaponIdUse)
                            {
                                CGameMaster.Instance.UICommonNotice.ShowNotice(90160556, 0, false, false);
                            }
                        }
                        else
                        {
                            panel.SetTryState(panel.aWeaponInfo.info == null);
                            SetUseBtn(panel.aWeaponInfo.info != null, bIsCurWeaponIdUse);
                        }

                        break;
                    case eModelAppearanceType.E_REALBACKWING:
                        // Real wings use IsOpen as ownership: an open wing gets the owned button
                        // and is saved right away, while a closed one gets the try mark.
                        if (panel.aRealWingInfo != null)
                        {
                            SetUpPreviewBtns(null, panel.eModelApperanceType);
                            nTryItemId = panel.aRealWingInfo.Id;
                            m_UILogic.SetTryItemId(nTryItemId);
                            m_uiModelApprianceDetailPanel.Setup(panel.aRealWingInfo);
                            bool bIsRideIdUse = panel.aRealWingInfo.Id == m_UILogic.MoudlePlay.LogicWing.UseWingId;
                            SetUseBtn(panel.aRealWingInfo.IsOpen, bIsRideIdUse);
                            panel.SetTryState(!panel.aRealWingInfo.IsOpen);
                            if (panel.aRealWingInfo.IsOpen)
                            {
                                OnClickSave(null);
                            }
                        }
                        break;

                    default:
                        break;
                }

                // Moves the marker under the new panel, hidden during the reparent.
                if (panel.m_objSelected != null && m_objSelectState != null)
                {
                    CommonDesigner.SetObjectVisable(m_objSelectState, false);
                    m_objSelectState.transform.parent = panel.m_objSelected.transform;
                    m_objSelectState.transform.localPosition = Vector3.zero;
                    m_objSelectState.transform.localScale = Vector3.one;
                    CommonDesigner.SetObjectVisable(m_objSelectState, true);
                }

                // Redresses the model with the tried id.
                ChangeAppearance(panel.eModelApperanceType, nTryItemId);
            }
        }

        /// <summary>
        /// Variant of OnClickExterialItem used when the window first shows. It keeps the preview
        /// modes as they are, calls SetTryItemId before building the preview buttons, and ends by
        /// playing the show animation for weapons instead of calling ChangeAppearance, so the model
        /// is not redressed.
        /// </summary>
        void initClickExterialItem(UiItemCommonPanel panel)
        {
            bool IsInitClick = false;
            if (m_uiToggleProp != null && m_uiToggleProp.value)
            {
                SetDetailPanel();
                IsInitClick = true;
            }
            else if (m_uiToggleDyeing != null && m_uiToggleDyeing.value)
            {
                SetColorPanel();
            }
            //设置上个物品的状态
            if (m_uiLastItemCommonPanel != null && panel != null)
            {
                int nLastItemId = 0;
                int nCurItemId = 0;
                switch (m_UILogic.CurSelectedType)
                {
                    case eModelAppearanceType.E_BACKEQUIP:
                        nCurItemId = panel.aWingInfo.wing.iId;
                        nLastItemId = m_uiLastItemCommonPanel.aWingInfo.wing.iId;
                        break;

                    case eModelAppearanceType.E_FASHION:
                        nCurItemId = panel.aFashionInfo.fashion.iId;
                        nLastItemId = m_uiLastItemCommonPanel.aFashionInfo.fashion.iId;
                        break;

                    case eModelAppearanceType.E_WEAPON:
                        if (panel.aWeaponInfo != null)
                        {
                            nCurItemId = panel.aWeaponInfo.weapon.iId;
                            nLastItemId = m_uiLastItemCommonPanel.aWeaponInfo.weapon.iId;
                        }
                        break;
                    case eModelAppearanceType.E_REALBACKWING:
                        if (panel.aRealWingInfo != null)
                        {
                            nCurItemId = panel.aRealWingInfo.Id;
                            nLastItemId = m_uiLastItemCommonPanel.aRealWingInfo.Id;
                        }
                        break;

                    default:
                        break;
                }

                if (nCurItemId != 0 && nLastItemId != 0)
                {
                    if (nCurItemId == nLastItemId)
                    {
                        return;
                    }
                }

                m_uiLastItemCommonPanel.SetTryState(false);
            }

            if (panel == null)
            {
                panel = SetDefaultItem();
            }
            // As in OnClickExterialItem, nothing below runs until the detail panel exists.
            if (panel != null && m_uiModelApprianceDetailPanel != null)
            {
                bool IsRefreshFashionColor = false;
                if (m_uiLastItemCommonPanel != null && panel != m_uiLastItemCommonPanel)
                {
                    IsRefreshFashionColor = true;
                }

                m_uiLastItemCommonPanel = panel;
                int nTryItemId = 0;
                switch (panel.eModelApperanceType)
                {
                    case eModelAppearanceType.E_BACKEQUIP:
                        nTryItemId = panel.aWingInfo.wing.iId;
                        m_UILogic.SetTryItemId(nTryItemId);
                        SetUpPreviewBtns(null, panel.eModelApperanceType);
                        m_uiModelApprianceDetailPanel.Setup(panel.aWingInfo);

                        bool bIsCurBackEquipIdUse = panel.aWingInfo.wing.iId == m_UILogic.MoudlePlay.LogicBackWing.CurBackEquipId;
                        panel.SetTryState(panel.aWingInfo.info == null);
                        SetUseBtn(panel.aWingInfo.info != null, bIsCurBackEquipIdUse);
                        break;

                    case eModelAppearanceType.E_FASHION:
                        nTryItemId = panel.aFashionInfo.fashion.iId;
                        m_UILogic.SetTryItemId(nTryItemId);
                        SetUpPreviewBtns(panel.aFashionInfo.fashion.ltAvatarChangeData, panel.eModelApperanceType);
                        SetPreviewItemSelectType(m_eFashionShowType);
                        m_uiModelApprianceDetailPanel.Setup(panel.aFashionInfo);
                        if (m_uiModelApprianceColorPanel != null)
                        {
                            m_uiModelApprianceColorPanel.SetColorInfo(panel.aFashionInfo);
                        }

                        bool bIsCurFashionIdUse = panel.aFashionInfo.fashion.iId == m_UILogic.MoudlePlay.LogicBackWing.CurFashionId;
                        aAppearanceFashionListItem = panel.aFashionInfo;

                        RefreshFashionColor(panel.aFashionInfo.fashion.iId);

                        if (aAppearanceFashionListItem.IsCanUse())
                        {
                            OnClickSave(null);

                            if (IsRefreshFashionColor && !bIsCurFashionIdUse)
                            {
                                CGameMaster.Instance.UICommonNotice.ShowNotice(90160556, 0, false, false);
                            }
                        }
                        else
                        {
                            panel.SetTryState(panel.aFashionInfo.info == null);
                            SetUseBtn(panel.aFashionInfo.info != null, bIsCurFashionIdUse);
                        }

                        break;

                    case eModelAppearanceType.E_WEAPON:

                        nTryItemId = panel.aWeaponInfo.weapon.iId;
                        m_UILogic.SetTryItemId(nTryItemId);
                        SetUpPreviewBtns(panel.aWeaponInfo.weapon.ltAvatarChangeData, panel.eModelApperanceType);
                        SetPreviewItemSelectType(m_eWeaponShowType);
                        m_uiModelApprianceDetailPanel.Setup(panel.aWeaponInfo);
                        bool bIsCurWeaponIdUse = panel.aWeaponInfo.weapon.iId == m_UILogic.MoudlePlay.LogicBackWing.CurWeaponId;
                        SetUseBtn(panel.aWeaponInfo.info != null, bIsCurWeaponIdUse);
                        panel.SetTryState(panel.aWeaponInfo.info == null);

                        if (panel.aWeaponInfo != null && panel.aWeaponInfo.IsCanUse())
                        {
                            OnClickSave(null);

                            if (IsRefreshFashionColor && !bIsCurWeaponIdUse)
                            {
                                CGameMaster.Instance.UICommonNotice.ShowNotice(90160556, 0, false, false);
                            }
                        }
                        else
                        {
                            panel.SetTryState(panel.aWeaponInfo.info == null);
                            SetUseBtn(panel.aWeaponInfo.info != null, bIsCurWeaponIdUse);
                        }

                        break;
                    case eModelAppearanceType.E_REALBACKWING:
                        if (panel.aRealWingInfo != null)
                        {
                            SetUpPreviewBtns(null, panel.eModelApperanceType);
                            nTryItemId = panel.aRealWingInfo.Id;
                            m_UILogic.SetTryItemId(nTryItemId);
                            m_uiModelApprianceDetailPanel.Setup(panel.aRealWingInfo);
                            bool bIsRideIdUse = panel.aRealWingInfo.Id == m_UILogic.MoudlePlay.LogicWing.UseWingId;
                            SetUseBtn(panel.aRealWingInfo.IsOpen, bIsRideIdUse);
                            panel.SetTryState(!panel.aRealWingInfo.IsOpen);
                            if (panel.aRealWingInfo.IsOpen)
                            {
                                OnClickSave(null);
                            }
                        }
                        break;

                    default:
                        break;
                }

                if (panel.m_objSelected != null && m_objSelectState != null)
                {
                    CommonDesigner.SetObjectVisable(m_objSelectState, false);
                    m_objSelectState.transform.parent = panel.m_objSelected.transform;
                    m_objSelectState.transform.localPosition = Vector3.zero;
                    m_objSelectState.transform.localScale = Vector3.one;
                    CommonDesigner.SetObjectVisable(m_objSelectState, true);
                }

                // Only the weapon result is used: E_AvatarType_Weapon triggers PlayAnimator.
                E_AvatarType eChangeType = E_AvatarType.E_AvatarType_None;
                switch (panel.eModelApperanceType)
                {
                    case eModelAppearanceType.E_BACKEQUIP:
                        eChangeType = E_AvatarType.BackEquip;
                        break;
                    case eModelAppearanceType.E_FASHION:
                        eChangeType = E_AvatarType.Fashion;
                        break;
                    case eModelAppearanceType.E_WEAPON:
                        eChangeType = E_AvatarType.E_AvatarType_Weapon;
                        break;
                    case eModelAppearanceType.E_REALBACKWING:
                        eChangeType = E_AvatarType.BackEquip;
                        break;

                    default:
                        break;
                }

                if (eChangeType == E_AvatarType.E_AvatarType_Weapon)
                {
                    PlayAnimator();
                }
            }
        }

        /// <summary>
        /// 刷新选中的服装
        /// </summary>
        /// <param name="nId"></param>
        void RefreshFashionColor(int nId)
        {
            // Computes the up and down dye colour ids for the given fashion and stores them on the
            // logic. Without appearance info the colour state is set to 0 and the fashion's
            // tone_initial pair is used, or 0 and 0 if that array is missing or does not hold
            // exactly two entries.
            CLogicBackWing.ModelAppearanceInfo Info = m_UILogic.MoudlePlay.LogicBackWing.GetCurModelAppranceInfo(eModelAppearanceType.E_FASHION, nId);
            FashionData Fashion = null;
            AData<FashionData>.Dict.TryGetValue(nId, out Fashion);
            if (Info == null)
            {
                if (m_uiModelApprianceColorPanel != null)
                {
                    m_uiModelApprianceColorPanel.SetColorState(0);
                }

                //(color) 取服装中配置的默认色
                int nTryColorId_0 = 0;
                int nTryColorId_1 = 0;
                if (Fashion != null)
                {
                    int[] tone_initial = Fashion.tone_initial;
                    if (tone_initial != null && tone_initial.Length == 2)
                    {
                        nTryColorId_0 = tone_initial[0];
                        nTryColorId_1 = tone_initial[1];
                    }
                }

                m_UILogic.m_nCurUpColorId = nTryColorId_0;
                m_UILogic.m_nCurDowmColorId = nTryColorId_1;
            }
            else
            {
                if (m_uiModelApprianceColorPanel != null)
                {
                    m_uiModelApprianceColorPanel.SetColorState(Info.nCurrColorId);
                }

                // Owned fashion: the cached colours of the current colour slot are used, and -1 in
                // either slot stands for the default and is replaced by the matching tone_initial
                // entry. For example, cached up -1 and down 7 with tone_initial {3, 5} gives up 3
                // and down 7.
                CLogicBackWing.ModelAppranceColorInfo currColorInfo = Info.GetModelAppranceColorInfo(Info.nCurrColorId);
                if (currColorInfo != null)
                {//缓存数据，直接取出

                    int nTryColorId_0 = currColorInfo.nUpColorId;
                    int nTryColorId_1 = currColorInfo.nDownColorId;

                    if (Fashion != null)
                    {
                        int[] tone_initial = Fashion.tone_initial;
                        if (tone_initial != null && tone_initial.Length == 2)
                        {
                            //如果是默认颜色，读取对应服装的配置颜色
                            if (nTryColorId_0 == -1)
                            {
                                nTryColorId_0 = tone_initial[0];
                            }
                            if (nTryColorId_1 == -1)
                            {
                                nTryColorId_1 = tone_initial[1];
                            }
                        }
                    }

                    m_UILogic.m_nCurUpColorId = nTryColorId_0;
                    m_UILogic.m_nCurDowmColorId = nTryColorId_1;
                }
                else
                {//缓存中没有，取服装的配置默认色
                    // No cached colour for the slot, so tone_initial is used as for an unowned
                    // fashion.
                    int nTryColorId_0 = 0;
                    int nTryColorId_1 = 0;
                    if (Fashion != null)
                    {
                        int[] tone_initial = Fashion.tone_initial;
                        if (tone_initial != null && tone_initial.Length == 2)
                        {
                            nTryColorId_0 = tone_initial[0];
                            nTryColorId_1 = tone_initial[1];
                        }
                    }
                    m_UILogic.m_nCurUpColorId = nTryColorId_0;
                    m_UILogic.m_nCurDowmColorId = nTryColorId_1;
                }
            }
        }

        /// <summary>
        /// Chooses the panel whose id equals GetSelectItemId in the current category, else the
        /// first panel, else null for an empty list. The loop does not break, so with duplicate ids
        /// the last match is returned. For fashion it also refreshes the dye colours of the chosen
        /// item.
        /// </summary>
        UiItemCommonPanel SetDefaultItem()
        {
            UiItemCommonPanel ItemCommonPanel = null;
            if (ItemCommonPanel == null && m_ltItemCommonPanel != null)
            {
                for (int i = 0; i < m_ltItemCommonPanel.Count; i++)
                {
                    switch (m_UILogic.CurSelectedType)
                    {
                        case eModelAppearanceType.E_BACKEQUIP:
                            if (m_ltItemCommonPanel[i] != null && m_ltItemCommonPanel[i].aWingInfo.wing.iId == m_UILogic.GetSelectItemId())
                            {
                                ItemCommonPanel = m_ltItemCommonPanel[i];
                            }
                            break;

                        case eModelAppearanceType.E_FASHION:
                            if (m_ltItemCommonPanel[i] != null && m_ltItemCommonPanel[i].aFashionInfo.fashion.iId == m_UILogic.GetSelectItemId())
                            {
                                ItemCommonPanel = m_ltItemCommonPanel[i];
                            }
                            break;

                        case eModelAppearanceType.E_WEAPON:
                            if (m_ltItemCommonPanel[i] != null && m_ltItemCommonPanel[i].aWeaponInfo.weapon.iId == m_UILogic.GetSelectItemId())
                            {
                                ItemCommonPanel = m_ltItemCommonPanel[i];
                            }
                            break;
                        case eModelAppearanceType.E_REALBACKWING:
                            if (m_ltItemCommonPanel[i] != null && m_ltItemCommonPanel[i].aRealWingInfo != null && m_ltItemCommonPanel[i].aRealWingInfo.Id == m_UILogic.GetSelectItemId())
                            {
                                ItemCommonPanel = m_ltItemCommonPanel[i];
                            }
                            break;



                        default:
                            break;
                    }
                }
            }

            // Fallback: the first panel, or null when the list is empty.
            if (ItemCommonPanel == null && m_ltItemCommonPanel != null && m_ltItemCommonPanel.Count > 0)
            {
                ItemCommonPanel = m_ltItemCommonPanel[0];
            }

            if (m_UILogic.CurSelectedType == eModelAppearanceType.E_FASHION && ItemCommonPanel != null)
            {
                //(color)刷新颜色
                RefreshFashionColor(ItemCommonPanel.aFashionInfo.fashion.iId);
            }

            return ItemCommonPanel;
        }
        /// <summary>
        /// Sets the use button from ownership and use. In use: back equipment shows the take-off
        /// text and handler, other categories the save text and handler. Owned but not in use:
        /// save. Not owned: the get-more text and OnClickGetMore. Without the button or its label
        /// nothing changes.
        /// </summary>
        void SetUseBtn(bool IsOwn, bool IsUsing)
        {
            if (m_uiBuyBtn != null && m_uiLabelUse != null)
            {
                // Clearing onClick first drops the handler attached by an earlier call, so only
                // the one added below responds.
                UIEventListener.Get(m_uiBuyBtn.gameObject).onClick = null;

                if (IsUsing)
                {
                    if (m_UILogic.CurSelectedType == eModelAppearanceType.E_BACKEQUIP)
                    {
                        m_uiLabelUse.text = CTools.GetTextByStrID(90094418);
                        ToolsForUI.AddClickEvent(m_uiBuyBtn.gameObject, OnClickTakeOff);
                    }
                    else
                    {
                        m_uiLabelUse.text = CTools.GetTextByStrID(90190178);
                        ToolsForUI.AddClickEvent(m_uiBuyBtn.gameObject, OnClickSave);
                    }
                }
                else if (IsOwn)
                {
                    m_uiLabelUse.text = CTools.GetTextByStrID(90190178);
                    ToolsForUI.AddClickEvent(m_uiBuyBtn.gameObject, OnClickSave);
                }
                else
                {
                    m_uiLabelUse.text = CTools.GetTextByStrID(90094688);
                    ToolsForUI.AddClickEvent(m_uiBuyBtn.gameObject, OnClickGetMore);
                }
            }
        }
        #region 添加属性面板和颜色信息面板
        /// <summary>
        /// Creates the detail panel on first use under m_objDetailRoot, giving it the UiLogic
        /// before Init, then fills it from the current panel; later calls only show it again and
        /// refill it.
        /// </summary>
        void SetDetailPanel()
        {
            if (m_uiModelApprianceDetailPanel == null)
            {
                GameObject gameObject = m_UILogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_shuxingModel_New.prefab",
                    m_objDetailRoot.transform);

                if (gameObject != null)
                {
                    m_uiModelApprianceDetailPanel = gameObject.GetComponent<UiModelApperianceDetailPanel>();
                    if (m_uiModelApprianceDetailPanel != null)
                    {
                        m_uiModelApprianceDetailPanel.UiLogic = UiLogic;
                        m_uiModelApprianceDetailPanel.Init();

                        SetPropInfo();
                    }
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiModelApprianceDetailPanel.gameObject, true);

                SetPropInfo();
            }
        }

        /// <summary>
        /// 设置属性信息界面
        /// </summary>
        void SetPropInfo()
        {
            // Called only after the detail panel exists. Fills it with the current panel's data
            // for the selected category; with no current panel the contents stay as they were.
            if (m_UILogic == null)
            {
                return;
            }

            if (m_uiLastItemCommonPanel != null)
            {
                switch (m_UILogic.CurSelectedType)
                {
                    case eModelAppearanceType.E_BACKEQUIP:
                        m_uiModelApprianceDetailPanel.Setup(m_uiLastItemCommonPanel.aWingInfo);
                        break;

                    case eModelAppearanceType.E_FASHION:
                        m_uiModelApprianceDetailPanel.Setup(m_uiLastItemCommonPanel.aFashionInfo);
                        break;

                    case eModelAppearanceType.E_WEAPON:
                        m_uiModelApprianceDetailPanel.Setup(m_uiLastItemCommonPanel.aWeaponInfo);
                        break;
                    case eModelAppearanceType.E_REALBACKWING:
                        m_uiModelApprianceDetailPanel.Setup(m_uiLastItemCommonPanel.aRealWingInfo);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the dyeing panel on first use, subscribes its part-colour event and loads the
        /// current fashion's colours; later calls show it and reload the colours. Non-fashion
        /// categories leave its colour info unchanged.
        /// </summary>
        void SetColorPanel()
        {
            if (m_uiModelApprianceColorPanel == null)
            {
                GameObject gameObject = m_UILogic.AddPanelWithPathAndLoacalData(
                   "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_ranseModel.prefab",
                    m_objDetailRoot.transform);

                if (gameObject != null)
                {
                    m_uiModelApprianceColorPanel = gameObject.GetComponent<UiModelAppranceColorPanel>();
                    if (m_uiModelApprianceColorPanel != null)
                    {
                        m_uiModelApprianceColorPanel.UiLogic = UiLogic;
                        m_uiModelApprianceColorPanel.Init();
                        // Dye picks made in the panel tint the preview model through this handler.
                        m_uiModelApprianceColorPanel.EventSetPartColor += SetModelAppranceColorInfo;

                        //更新染色界面的信息
                        if (m_uiLastItemCommonPanel != null && m_UILogic.CurSelectedType == eModelAppearanceType.E_FASHION)
                        {
                            m_uiModelApprianceColorPanel.SetColorInfo(m_uiLastItemCommonPanel.aFashionInfo);
                        }

                        // The nested UIPanels of both scroll views and the arrow panel are handed
                        // to the base designer's AddUIPanel.
                        if (m_uiModelApprianceColorPanel.m_uiScrollViewUp != null)
                        {
                            UIPanel panel = m_uiModelApprianceColorPanel.m_uiScrollViewUp.panel;
                            if (panel != null)
                            {
                                AddUIPanel(panel);
                            }
                        }

                        if (m_uiModelApprianceColorPanel.m_uiScrollViewDown != null)
                        {
                            UIPanel panel = m_uiModelApprianceColorPanel.m_uiScrollViewDown.panel;
                            if (panel != null)
                            {
                                AddUIPanel(panel);
                            }
                        }

                        if (m_uiModelApprianceColorPanel.m_uiArrowPanel != null)
                        {
                            UIPanel panel = m_uiModelApprianceColorPanel.m_uiArrowPanel;
                            AddUIPanel(panel);
                        }

                    }
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiModelApprianceColorPanel.gameObject, true);

                //更新染色界面的信息
                if (m_uiLastItemCommonPanel != null && m_UILogic.CurSelectedType == eModelAppearanceType.E_FASHION)
                {
                    m_uiModelApprianceColorPanel.SetColorInfo(m_uiLastItemCommonPanel.aFashionInfo);
                }
            }
        }

        /// <summary>
        /// 设置模型的染色信息
        /// </summary>
        /// <param name="nIndex">上色部位 0为上衣 1为裤子</param>
        /// <param name="aFashionItemInfo">当前物品信息</param>
        /// <param name="nColorId">当前染色Id</param>
        void SetModelAppranceColorInfo(int nIndex, ModelAppearanceLogic.FashionListItem aFashionItemInfo, int nColorId)
        {
            // Tints one part of the fashion on the model; nIndex must lie within A_value. The
            // colour comes from TheColorData.Dict[nColorId], with RGB from tone_model and alpha
            // equal to A_value[nIndex] / 255, so 255 gives 1.0 and 51 gives 0.2.
            if (m_aRoleModel != null && aFashionItemInfo != null && aFashionItemInfo.fashion != null && aFashionItemInfo.fashion.A_value != null && aFashionItemInfo.fashion.A_value.Length > nIndex)
            {
                //设置当前模型的染色信息
                TheColorData aColorData = TheColorData.Dict[nColorId];
                if (aColorData != null)
                {
                    m_aRoleModel.DesignColorAvatar(
                        E_AvatarType.Fashion,
                        nIndex,
                        aColorData.brightness,
                        new Vector4(aColorData.tone_model.r, aColorData.tone_model.g, aColorData.tone_model.b, aFashionItemInfo.fashion.A_value[nIndex] / 255.0f),
                        true
                        );
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region 外观武器
        /// <summary>
        /// 显示外观面板内的服装装饰界面
        /// </summary>
        void ShowFashionList()
        {
            // Same build as the back equipment list, using FashionList and the current fashion id;
            // here the selection handler is attached before the data is set.
            for (int i = 0; i < m_UILogic.FashionList.Count; i++)
            {
                GameObject gameObject = m_UILogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_listModel_New.prefab",
                    scrollTable.transform);

                if (null != gameObject)
                {
                    UiItemCommonPanel ItemCommonPanel = gameObject.GetComponent<UiItemCommonPanel>();
                    if (ItemCommonPanel != null)
                    {
                        ItemCommonPanel.EventOnSelected += OnClickExterialItem;
                        ItemCommonPanel.SetRedPoint(SetRedPoint(m_UILogic.FashionList[i].fashion.iId, m_UILogic.FashionList[i].info));
                        ItemCommonPanel.SetFashionData(m_UILogic.FashionList[i], m_UILogic.MoudlePlay.LogicBackWing.CurFashionId);

                        m_ltItemCommonPanel.Add(ItemCommonPanel);
                    }
                }
            }
        }


        void ShowWeaponList()
        {
            // A null WeaponList leaves the list empty.
            if (m_UILogic.WeaponList != null)
            {
                for (int i = 0; i < m_UILogic.WeaponList.Count; i++)
                {
                    GameObject gameObject = m_UILogic.AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_listModel_New.prefab",
                        scrollTable.transform);

                    if (null != gameObject)
                    {
                        UiItemCommonPanel ItemCommonPanel = gameObject.GetComponent<UiItemCommonPanel>();
                        if (ItemCommonPanel != null)
                        {
                            ItemCommonPanel.SetRedPoint(SetRedPoint(m_UILogic.WeaponList[i].weapon.iId, m_UILogic.WeaponList[i].info));
                            ItemCommonPanel.SetWeaponData(m_UILogic.WeaponList[i], m_UILogic.MoudlePlay.LogicBackWing.CurWeaponId);
                            ItemCommonPanel.EventOnSelected += OnClickExterialItem;
                            m_ltItemCommonPanel.Add(ItemCommonPanel);
                        }
                    }

                }
            }
        }
        #endregion

        /// <summary>
        /// 清除左侧列表
        /// </summary>
        void ClearAppearanceItemList()
        {
            // Each panel is released and removed through the logic before the list is emptied;
            // this needs m_UILogic, so it must run while that field is set.
            if (m_ltItemCommonPanel != null)
            {
                for (int i = 0; i < m_ltItemCommonPanel.Count; i++)
                {
                    m_ltItemCommonPanel[i].Release();

                    m_UILogic.RemovePanel(m_ltItemCommonPanel[i].gameObject);
                }
                m_ltItemCommonPanel.Clear();
            }
        }


        #region 私有函数
        /// <summary>
        /// Dyeing tab handler: it hides the detail panel, turns the dyeing tab on and reruns
        /// selection on the current panel, letting OnClickExterialItem create or refresh the colour
        /// panel.
        /// </summary>
        void OnClickRaise(GameObject go)
        {
            if (m_uiToggleProp != null)
            {
                m_uiToggleProp.Set(true);
            }
            if (m_uiModelApprianceDetailPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiModelApprianceDetailPanel.gameObject, false);
            }
            m_uiToggleDyeing.Set(true);

            OnClickExterialItem(m_uiLastItemCommonPanel);
        }

        /// <summary>
        /// Property tab handler, also called with null by OnToggleAppearanceType: it hides the
        /// dyeing panel, turns the property tab on and reruns selection, which creates or refreshes
        /// the detail panel.
        /// </summary>
        void OnClickProp(GameObject go)
        {
            if (m_uiModelApprianceColorPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiModelApprianceColorPanel.gameObject, false);
            }

            m_uiToggleProp.Set(true);

            OnClickExterialItem(m_uiLastItemCommonPanel);
        }

        /// <summary>
        /// Show-time version of OnClickProp; it goes through initClickExterialItem, so the model
        /// keeps the avatar it was loaded with.
        /// </summary>
        void InitClickProp()
        {
            if (m_uiModelApprianceColorPanel != null)
            {
                CommonDesigner.SetObjectVisable(m_uiModelApprianceColorPanel.gameObject, false);
            }

            m_uiToggleProp.Set(true);

            initClickExterialItem(m_uiLastItemCommonPanel);
        }

        #endregion

        #region 3D模型相关接口
        /// <summary>
        /// 设置3D模型
        /// </summary>
        void SetRoleModel()
        {
            // Loads a fresh preview model from the player's own avatar; without a world self or
            // its role data nothing is loaded and any existing model is kept.
            if (m_UILogic != null && modelParentTrans != null)
            {
                var self = m_UILogic.MoudlePlay.World.Self;
                if (self != null && self.DataRoleBase != null)
                {
                    // The old model is destroyed first, so at most one preview model exists.
                    if (m_aRoleModel != null)
                    {
                        m_aRoleModel.Destroy();
                        m_aRoleModel = null;
                    }

                    m_aRoleModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, self.ModelComponent.Avatar,
                        null,
                        -1,
                        E_Sex.E_Sex_Girl,
                        false);


                    // Removing before adding keeps exactly one copy of the handler attached.
                    m_aRoleModel.EventOnModelFinish -= OnModelChangingFinish;
                    m_aRoleModel.EventOnModelFinish += OnModelChangingFinish;
                    // Attached under modelParentTrans, the same transform that touchSpin drags.
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aRoleModel, modelParentTrans, true);

                    //拖动转式时初始化
                    if (touchSpin != null)
                    {
                        touchSpin.target = modelParentTrans;
                    }
                }
            }
        }

        /// <summary>
        /// Turns the model to nRotY over a duration argument of 1. The start angle is read again on
        /// each tick, so each step covers a fraction of the remaining distance: from 0 toward 180
        /// at factor 0.5 gives 90, and the next tick at factor 0.6 gives 144. Mathf.Lerp does not
        /// wrap angles, so from 10 toward 300 it turns up through 150 rather than down through 0. X
        /// and Z are set to 0.
        /// </summary>
        void StartRot(int nRotY)
        {
            TimeCallBack.StopAllSelf(m_uiModelRot);

            TimeCallBack.DelegateFactorCallBack callBack = (obj, factor) =>
            {
                float fOrigin = modelParentTrans.localEulerAngles.y;
                modelParentTrans.localEulerAngles = new Vector3(0, Mathf.Lerp(fOrigin, nRotY, factor), 0);
            };

            TimeCallBack.BeginForFactorCallBack(m_uiModelRot, 1, callBack, null);
        }

        /// <summary>
        /// Redresses the model with the item's outlook. Back equipment and real wings both use the
        /// BackEquip avatar slot; only fashion and weapon pass a preview mode, and the others pass
        /// UnLoad.
        /// </summary>
        void ChangeAppearance(eModelAppearanceType type, int id)
        {
            if (m_aRoleModel != null)
            {
                E_AvatarType eChangeType = E_AvatarType.E_AvatarType_None;
                RENLABEX.Data.E_AvatarChangeType eShowType = RENLABEX.Data.E_AvatarChangeType.UnLoad;
                switch (type)
                {
                    case eModelAppearanceType.E_BACKEQUIP:
                        eChangeType = E_AvatarType.BackEquip;
                        break;
                    case eModelAppearanceType.E_FASHION:
                        eChangeType = E_AvatarType.Fashion;
                        eShowType = m_eFashionShowType;
                        break;
                    case eModelAppearanceType.E_WEAPON:
                        eChangeType = E_AvatarType.E_AvatarType_Weapon;
                        eShowType = m_eWeaponShowType;
                        break;
                    case eModelAppearanceType.E_REALBACKWING:
                        eChangeType = E_AvatarType.BackEquip;
                        break;

                    default:
                        break;
                }


                // GetOutlookPath returns up to three path strings, and missing ones become empty;
                // a null result leaves the model unchanged but still plays the weapon animation.
                List<string> outlookPar = m_UILogic.GetOutlookPath(id, out theBodyEffertPath, eShowType);
                if (outlookPar != null)
                {
                    string strPar1 = string.Empty;
                    string strPar2 = string.Empty;
                    string strPar3 = string.Empty;
                    if (outlookPar.Count > 0)
                    {
                        strPar1 = outlookPar[0];
                    }
                    if (outlookPar.Count > 1)
                    {
                        strPar2 = outlookPar[1];
                    }
                    if (outlookPar.Count > 2)
                    {
                        strPar3 = outlookPar[2];
                    }

                    //模型加载任务开始
                    ModelChanging = true;
                    // ModelChanging stays true until EventOnModelFinish calls
                    // OnModelChangingFinish.
                    m_aRoleModel.ChangeAvatar(eChangeType, strPar1, strPar2, strPar3);
                }

                // Weapons play the animation at once and again when the model finishes.
                if (eChangeType == E_AvatarType.E_AvatarType_Weapon)
                {
                    PlayAnimator();
                }
            }
        }

        /// <summary>
        /// Runs when the model finishes loading. For fashion it adds the body effect path from the
        /// last ChangeAppearance and applies the up and down dye colours held by the logic, slot 0
        /// then slot 1. For every category it plays the show animation and asks LogicBackWing to
        /// check expired appearances.
        /// </summary>
        void OnModelChangingFinish()
        {
            ModelChanging = false;

            if (m_UILogic.CurSelectedType == eModelAppearanceType.E_FASHION)
            {
                if (theBodyEffertPath != null)
                {
                    m_aRoleModel.AddArtEffect(theBodyEffertPath);
                }

                if (m_uiLastItemCommonPanel != null && aAppearanceFashionListItem != null)
                {
                    SetModelAppranceColorInfo(0, aAppearanceFashionListItem, m_UILogic.m_nCurUpColorId);
                    SetModelAppranceColorInfo(1, aAppearanceFashionListItem, m_UILogic.m_nCurDowmColorId);
                }
            }



            PlayAnimator();

            m_UILogic.MoudlePlay.LogicBackWing.CheckShowOutTimeAppearance();
        }

        void PlayAnimator()
        {
            if (m_aRoleModel != null)
            {
                // Plays the animator state named by this literal.
                m_aRoleModel.AnimatorPlay("zhanshi01");
            }
        }

        /// <summary>
        /// Back equipment turns to BACKEQUIP_DEGREE; fashion, weapon and real wing turn to
        /// FASHION_DEGREE; E_None leaves the rotation alone.
        /// </summary>
        void SetRotation(eModelAppearanceType _Type)
        {
            if (_Type == eModelAppearanceType.E_BACKEQUIP)
            {
                StartRot(BACKEQUIP_DEGREE);
            }
            else if (_Type == eModelAppearanceType.E_FASHION || _Type == eModelAppearanceType.E_WEAPON
                ||_Type== eModelAppearanceType.E_REALBACKWING)
            {
                StartRot(FASHION_DEGREE);
            }
        }

        /// <summary>
        /// Redresses the model with the given id in the current category without changing the
        /// selection.
        /// </summary>
        void SetSelectedById(int id)
        {
            if (m_UILogic != null)
            {
                ChangeAppearance(m_UILogic.CurSelectedType, id);
            }
        }

        /// <summary>
        /// 设置右侧列表左侧类型列表的选中状态
        /// </summary>
        void SetTypeSelected()
        {
            for (int i = 0; i < typeItemList.Length; ++i)
            {
                if (typeItemList[i] != null)
                {
                    // Compares as ints, so the tab's appearanceType values must share
                    // eModelAppearanceType's numbering for the right tab to light.
                    typeItemList[i].toggle.value = (int)typeItemList[i].appearanceType == (int)m_UILogic.CurSelectedType;
                }
            }
        }

        /// <summary>
        /// 该件时装是否过期
        /// </summary>
        public static eModelAppearanceState GetAppearanceState(CLogicBackWing.ModelAppearanceInfo info)
        {
            // Maps a limit time in server milliseconds to a state. Positive: TimeLimit while
            // limitTime is at or after CurServerTimeMS, else TimeLimitEnd, so a limit of 5000 is
            // TimeLimit at time 4000 and TimeLimitEnd at 6000. -1 gives Forever; null, 0 and other
            // negatives fall through to TimeLimitEnd.
            if (info != null)
            {
                if (info.limitTime > 0)
                {
                    if (info.limitTime >= CGameMaster.Instance.CurServerTimeMS)
                    {
                        return eModelAppearanceState.TimeLimit;
                    }
                    else
                    {
                        return eModelAppearanceState.TimeLimitEnd;
                    }
                }
                else if (info.limitTime == -1)
                {
                    return eModelAppearanceState.Forever;
                }
            }

            return eModelAppearanceState.TimeLimitEnd;
        }
        #endregion

        /// <summary>
        /// 设置类别红点
        /// </summary>
        void SetTypeRedPoint()
        {
            // Every tab carrying a UiCommonRedPointPanel is initialised with the same appearance
            // red-point function type.
            for (int i = 0; i < typeItemList.Length; ++i)
            {
                if (typeItemList[i] == null)
                {
                    continue;
                }

                UiCommonRedPointPanel redPoint = typeItemList[i].GetComponent<UiCommonRedPointPanel>();
                if (redPoint != null)
                {
                    redPoint.Init(m_UILogic.MoudlePlay, RedPointFunctionType.RPFuncT_Appearance);
                }
            }
        }

        /// <summary>
        /// 设置列表红点
        /// </summary>
        void SetListItemRedPoint()
        {
            // Recomputes red points for the panels of the current category: real wings use this
            // class's CanActiveItem, the others LogicBackWing.CanActiveItem through SetRedPoint.
            for (int i = 0; i < m_ltItemCommonPanel.Count; ++i )
            {
                if (m_ltItemCommonPanel[i] != null )
                {
                    switch (m_UILogic.CurSelectedType)
                    {
                        case eModelAppearanceType.E_BACKEQUIP:
                            {
                                m_ltItemCommonPanel[i].SetRedPoint(SetRedPoint(m_ltItemCommonPanel[i].aWingInfo.wing.iId, m_ltItemCommonPanel[i].aWingInfo.info));
                            }
                            break;

                        case eModelAppearanceType.E_FASHION:
                            {
                                m_ltItemCommonPanel[i].SetRedPoint(SetRedPoint(m_ltItemCommonPanel[i].aFashionInfo.fashion.iId, m_ltItemCommonPanel[i].aFashionInfo.info));
                            }
                            break;
                        case eModelAppearanceType.E_None:
                            break;
                        case eModelAppearanceType.E_WEAPON:
                            {
                                m_ltItemCommonPanel[i].SetRedPoint(SetRedPoint(m_ltItemCommonPanel[i].aWeaponInfo.weapon.iId, m_ltItemCommonPanel[i].aWeaponInfo.info));
                            }
                            break;
                        case eModelAppearanceType.E_REALBACKWING:
                            {
                                m_ltItemCommonPanel[i].SetRedPoint(CanActiveItem(m_ltItemCommonPanel[i].aRealWingInfo));
                            }
                            break;

                        default:
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// 设置红点
        /// </summary>
        public bool SetRedPoint(int nId, CLogicBackWing.ModelAppearanceInfo info)
        {
            // Despite the name it only returns whether LogicBackWing says the item can be
            // activated, and false without logic.
            if (m_UILogic != null)
            {
                return m_UILogic.MoudlePlay.LogicBackWing.CanActiveItem(nId, info);
            }

            return false;
        }


        /// <summary>
        /// Passes the depth on to the detail panel only.
        /// </summary>
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);

            if (m_uiModelApprianceDetailPanel != null)
            {
                m_uiModelApprianceDetailPanel.SetWindowDepth(nDepth);
            }
        }

        #region 魂车列表

        /// <summary>
        /// 显示魂车
        /// </summary>
        void ShowWingList()
        {
            // Real wings come from LogicWing's LtAppearanceWings, not from ModelAppearanceLogic,
            // and are marked against UseWingId.
            var wingList = m_UILogic.MoudlePlay.LogicWing.LtAppearanceWings;
            if (wingList != null)
            {
                for (int i = 0; i < wingList.Count; i++)
                {
                    GameObject gameObject = m_UILogic.AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_listModel_New.prefab",
                        scrollTable.transform);

                    if (null != gameObject)
                    {
                        UiItemCommonPanel ItemCommonPanel = gameObject.GetComponent<UiItemCommonPanel>();
                        if (ItemCommonPanel != null)
                        {
                            ItemCommonPanel.SetRedPoint(CanActiveItem(wingList[i]));
                            ItemCommonPanel.SetRealWingData(wingList[i], m_UILogic.MoudlePlay.LogicWing.UseWingId);
                            ItemCommonPanel.EventOnSelected += OnClickExterialItem;
                            m_ltItemCommonPanel.Add(ItemCommonPanel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 是否可以激活
        /// </summary>
        public bool CanActiveItem(CLogicWing.CWingInfo info)
        {
            // Red-point rule for real wings. Below the unlock level it returns false. An open wing
            // that can upgrade needs its level items, an open time-limited wing needs its unlock
            // items, any other open wing returns false, and a closed wing needs its unlock items.
            // It is true only when every listed item is held in at least the needed number: needs
            // of 3 A and 1 B with 2 A held give false.
            if (info == null)
            {
                return false;
            }
            var temp = info.GetTemplateData();

            bool unlockLevel = m_UILogic.MoudlePlay.RoleInfo.ComparisonLevel(temp.nUnlockLevelLimit);

            if (!unlockLevel)
            {
                return false;
            }

            ItemNeed[] itemNeeds = null;
            if (info.IsOpen)
            {
                ///已开启
                if (info.IsCurCanUpgrade())
                {
                    ///可升级
                    itemNeeds = info.GetLevelItemNeeds();
                }
                else if (info.IsLimitTimeUse)
                {
                    ///限时使用不能升级
                    itemNeeds = temp.UnlockConsume;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                itemNeeds = temp.UnlockConsume;
            }


            bool enoughItem = true;

            // A null needs array counts as enough and gives true.
            if (itemNeeds != null)
            {
                ///是否消耗道具够
                for (int i = 0; i < itemNeeds.Length; i++)
                {
                    if (itemNeeds[i] != null)
                    {
                        var itemCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemNeeds[i].nItemDataID, true);
                        if (itemCount < itemNeeds[i].nNumber)
                        {
                            enoughItem = false;
                            break;
                        }
                    }
                }
            }

            return enoughItem;
        }

        /// <summary>
        /// 解锁或升级魂车
        /// </summary>
        void OnEvtRealWingAppearance(int id, CLogicWing.E_WingInfoUpdateType type)
        {
            // Real-wing counterpart of the activation handler; it reacts only to level and
            // pile-number updates, and only while the real-wing tab is selected.
            if ((type != CLogicWing.E_WingInfoUpdateType.eUpdateLevel && type != CLogicWing.E_WingInfoUpdateType.eUpdatePileNum)
                || m_UILogic.CurSelectedType != eModelAppearanceType.E_REALBACKWING)
            {
                return;
            }

            if (m_ltItemCommonPanel != null)
            {
                // Level updates clear the use mark on the current panel before the matching panel
                // is refreshed.
                if (type == CLogicWing.E_WingInfoUpdateType.eUpdateLevel)
                {
                    if (m_uiLastItemCommonPanel != null)
                    {
                        m_uiLastItemCommonPanel.SetUseState(false);
                    }
                }

                bool IsOpen = false;
                for (int i = 0; i < m_ltItemCommonPanel.Count; i++)
                {
                    var panel = m_ltItemCommonPanel[i];
                    if (panel.aRealWingInfo != null && panel.aRealWingInfo.Id == id)
                    {
                        // IsOpen ends as the state of the last panel with this id, and stays false
                        // when none matches.
                        IsOpen = panel.aRealWingInfo.IsOpen;
                        panel.SetItemStar(panel.aRealWingInfo.GetCurStarShowData());
                        panel.PlayEffect(91101049);

                        if (panel.aRealWingInfo.IsOpen)
                        {
                            panel.SetLockState(true);
                            bool IsUsing = panel.aRealWingInfo.Id == m_UILogic.MoudlePlay.LogicWing.UseWingId;
                            SetUseBtn(true, IsUsing);
                        }
                        else
                        {
                            panel.SetLockState(false);
                            SetUseBtn(false, false);
                        }
                    }
                }

                if (m_uiModelApprianceDetailPanel != null)
                {
                    m_uiModelApprianceDetailPanel.SetCostItemInfo();
                    m_uiModelApprianceDetailPanel.PlayDetailPanelStarEffect();
                    m_uiModelApprianceDetailPanel.RefreshBaseProperty(!IsOpen);
                }

                SetListItemRedPoint();

                if (IsOpen)
                {
                    PlayModelEffect(91101044);
                }

                // The current selection is saved after each handled update, whether or not the
                // wing is open.
                OnClickSave(null);
            }
        }

        /// <summary>
        /// 出战魂车变化
        /// </summary>
        void OnEventRealWingReplace()
        {
            // Real-wing counterpart of OnEventRefreshReplaceAppearance, run only on the real-wing
            // tab: UseWingId 0 reloads the model, the list is resorted and rebuilt with the scroll
            // kept, and the panel of the wing in use becomes current.
            if (m_UILogic.CurSelectedType != eModelAppearanceType.E_REALBACKWING)
            {
                return;
            }
            if (m_UILogic.MoudlePlay.LogicWing.UseWingId == 0)
            {
                SetRoleModel();
            }

            m_UILogic.SetListSortByType();

            SetupAppearanceList(false);//刷新显示列表
            if (m_ltItemCommonPanel != null)
            {
                for (int i = 0; i < m_ltItemCommonPanel.Count; i++)
                {
                    UiItemCommonPanel ItemCommonPanel = m_ltItemCommonPanel[i];
                    bool bPickUp = false;

                    if(ItemCommonPanel != null && ItemCommonPanel.aRealWingInfo != null)
                    {
                        bPickUp = ItemCommonPanel.aRealWingInfo.Id == m_UILogic.MoudlePlay.LogicWing.UseWingId;
                    }

                    if (bPickUp)
                    {
                        m_uiLastItemCommonPanel = ItemCommonPanel;

                        if (ItemCommonPanel.m_objSelected != null && m_objSelectState != null)
                        {
                            CommonDesigner.SetObjectVisable(m_objSelectState, false);
                            m_objSelectState.transform.parent = ItemCommonPanel.m_objSelected.transform;
                            m_objSelectState.transform.localPosition = Vector3.zero;
                            m_objSelectState.transform.localScale = Vector3.one;
                            CommonDesigner.SetObjectVisable(m_objSelectState, true);
                        }

                        if (m_uiModelApprianceDetailPanel != null)
                        {
                            m_uiModelApprianceDetailPanel.RefreshBaseProperty(false);
                        }

                        break;
                    }
                }
            }

            SetListItemRedPoint();
        }

        #endregion

        #region 时装预览按键

        private void SetUpPreviewBtns(List<RENLABEX.Data.AvatarChangeData> ltChangeDatas, eModelAppearanceType eModelAppearanceType)
        {
            // Old preview buttons are always cleared; new ones are built only with a table and a
            // non-empty change list, one per entry, each initialised with its data, the click
            // handler and the category, and the table is then repositioned.
            ToolsForUI.ClearPanelList(ref m_ltPreviewBtns, UiLogic);
            if (m_previewTable != null && ltChangeDatas != null && ltChangeDatas.Count > 0)
            {
                // Called for each created panel with its index into ltChangeDatas.
                DelegateNGUIDesignerUpdatePanel<UiAppearancePreviewItemPanel> delUpdate = (aPanel, nIndex) =>
                {
                    if (aPanel == null)
                    {
                        return;
                    }
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    aPanel.SetUp(ltChangeDatas[nIndex], OnClickPreviewItemPanel, eModelAppearanceType);
                };

                ToolsForUI.AddPanelList(ref m_ltPreviewBtns, UiLogic,
                    ltChangeDatas.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/Surface_MainWindow2Model_New.prefab",
                    m_previewTable.transform,
                    delUpdate);

                m_previewTable.Reposition();
            }
        }

        /// <summary>
        /// Switches the preview mode for fashion or weapon. Choosing the mode already active does
        /// nothing; a new mode is stored, the model is redressed with it and the buttons are
        /// reselected.
        /// </summary>
        void OnClickPreviewItemPanel(RENLABEX.Data.AvatarChangeData changeData, eModelAppearanceType eModelAppearanceType)
        {
            if (changeData == null)
            {
                return;
            }

            if (eModelAppearanceType == eModelAppearanceType.E_FASHION)
            {
                if (m_eFashionShowType != changeData.nChangeType)
                {
                    m_eFashionShowType = changeData.nChangeType;

                    //更新穿戴显示
                    RefreshAvatarShow(eModelAppearanceType);

                    //选中设置
                    SetPreviewItemSelectType(m_eFashionShowType);
                }
            }
            else if (eModelAppearanceType == eModelAppearanceType.E_WEAPON)
            {
                if (m_eWeaponShowType != changeData.nChangeType)
                {
                    m_eWeaponShowType = changeData.nChangeType;

                    //更新穿戴显示
                    RefreshAvatarShow(eModelAppearanceType);

                    //选中设置
                    SetPreviewItemSelectType(m_eWeaponShowType);
                }
            }
        }

        void RefreshAvatarShow(eModelAppearanceType eModelAppearanceType)
        {
            if (eModelAppearanceType == eModelAppearanceType.E_FASHION ||
                eModelAppearanceType == eModelAppearanceType.E_WEAPON)
            {
                // The id comes from nTryFashionItemId or nTryWeaponItemId, not from the current
                // panel; other categories are ignored.
                int id = eModelAppearanceType == eModelAppearanceType.E_FASHION ? m_UILogic.nTryFashionItemId : m_UILogic.nTryWeaponItemId;
                ChangeAppearance(eModelAppearanceType, id);
            }
        }

        void SetPreviewItemSelectType(RENLABEX.Data.E_AvatarChangeType changeType)
        {
            if(m_ltPreviewBtns != null && m_ltPreviewBtns.Count > 0)
            {
                for (int i = 0; i < m_ltPreviewBtns.Count; ++i)
                {
                    UiAppearancePreviewItemPanel panel = m_ltPreviewBtns[i];
                    // A button is selected when its change type equals the given one; with UnLoad
                    // and no button of that type, none is selected.
                    bool bSelect = panel.aChangeData != null && panel.aChangeData.nChangeType == changeType;
                    panel.SetSelect(bSelect);
                }
            }
        }
        #endregion
    }
}
