/*
 * Runs the panorama map window: Open registers the window and marker prefabs and restores four
 * marker-filter toggles from local settings, and Close saves them back. ClickToggle flips one
 * filter and tells the view through EventClickToggle. Route requests go straight to UiMapCommon.
 * Back-to-city stops the player, runs a transmit loading screen and sends the transmit message
 * only once loading reports it has ended. The divination entry points either send a request or
 * show a notice, depending on the module's divinationInfo, and also compute how far the divination
 * wheels turn.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Net;
using LitJson;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPanoramaMapLogic : BomberUiLogicBase
    {
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PanoramaMapWindow/ui_PanoramaMapWindow.prefab";
        public const string strLinePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PanoramaMapWindow/PanoramaMapWindow_LineListModel.prefab";

        private const string m_constTaskkey = "MapConstTaskKey";
        private const string m_constMonsterkey = "MapConstMonsterkey";
        private const string m_constSameCampPlayerkey = "MapConstSameCampPlayerkey";
        private const string m_constOrganNamekey = "MapConstOrganNamekey";

        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Filter flags default to on and are reloaded from LocalSettingHelper on every Open, so
        /// these initial values only matter before the first Open.
        /// </summary>
        private bool m_bIsSelectTaskToggle = true;
        public bool IsSelectTaskToggle
        {
            get
            {
                return m_bIsSelectTaskToggle;
            }
        }

        private bool m_bIsSelectMonsterToggle = true;
        public bool IsSelectMonsterToggle
        {
            get
            {
                return m_bIsSelectMonsterToggle;
            }
        }

        private bool m_bIsSelectSameCampPlayerToggle = true;
        public bool IsSelectSameCampPlayerToggle
        {
            get
            {
                return m_bIsSelectSameCampPlayerToggle;
            }
        }

        private bool m_bIsSelectOrganNameToggle = true;
        public bool IsSelectOrganNameToggle
        {
            get
            {
                return m_bIsSelectOrganNameToggle;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        private int m_nCurMapId;
        public int CurMapId
        {
            get
            {
                return m_nCurMapId;
            }
            set
            {
                m_nCurMapId = value;
            }
        }

        public UiPanoramaMapLogic(CMoudlePlay moudle)
        {
            m_aMoudlePlay = moudle;
        }

        public override void Open()
        {
            // Only the window prefab is registered as EUi; every other path is a sub-panel model
            // loaded with the window before base.Open runs.
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strLinePath, TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common.prefab", TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_PanoramaMapWindow/BigMapWindow_CityPlaceModel.prefab", TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSprite.prefab", TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Npc.prefab", TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Organ.prefab", TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/PanoramaMapWindow_ZTTX.prefab", TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common2.prefab", TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSpriteHigher.prefab", TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Monster.prefab", TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_UnionWar2.prefab", TUiResourceType.EPanel);

            // Stored values 0 and 1 both read as on, and any other value, including the 2 that
            // Close writes for an unchecked filter, reads as off.
            int nState = LocalSettingHelper.GetInt(m_constTaskkey);
            m_bIsSelectTaskToggle = (nState == 0 || 1 == nState) ? true : false;
            nState = LocalSettingHelper.GetInt(m_constMonsterkey);
            m_bIsSelectMonsterToggle = (nState == 0 || 1 == nState) ? true : false;
            nState = LocalSettingHelper.GetInt(m_constSameCampPlayerkey);
            m_bIsSelectSameCampPlayerToggle = (nState == 0 || 1 == nState) ? true : false;
            nState = LocalSettingHelper.GetInt(m_constOrganNamekey);
            m_bIsSelectOrganNameToggle = (nState == 0 || 1 == nState) ? true : false;

            // Settings are restored before base.Open, so the flags already hold their saved state
            // when the window opens.
            base.Open();
        }

        public override void Close()
        {
            // Close writes 1 for on and 2 for off and never writes 0, so the saved state still
            // reads correctly after the next Open.
            LocalSettingHelper.SetInt(m_constTaskkey, m_bIsSelectTaskToggle ? 1 : 2);
            LocalSettingHelper.SetInt(m_constMonsterkey, m_bIsSelectMonsterToggle ? 1 : 2);
            LocalSettingHelper.SetInt(m_constSameCampPlayerkey, m_bIsSelectSameCampPlayerToggle ? 1 : 2);
            LocalSettingHelper.SetInt(m_constOrganNamekey, m_bIsSelectOrganNameToggle ? 1 : 2);
            base.Close();
        }

        /*此wordId为小地图所需的Id
         */
        public void AutoFindPathByTargetPosition(int nWorldId, Vector2 v2ServerTarget)
        {
            // nWorldId is the small-map world ID, as the Chinese note says, and is passed on
            // unchanged.
            UiMapCommon.AutoFindPathByTargetPosition(nWorldId, v2ServerTarget);
        }

        /*此wordId为小地图所需的Id
         */
        public void AutoFindPathByTargetRange(int nWorldId, Vector2 v2ServerTarget, int nRange = 10)
        {
            // nRange defaults to 10 and is handed to UiMapCommon as the distance around the target
            // that counts as arriving.
            UiMapCommon.AutoFindPathByTargetRange(nWorldId, v2ServerTarget, nRange);
        }

        /// <summary>
        /// Raised after every ClickToggle call so the view can redraw its markers from the
        /// Is...Toggle properties.
        /// </summary>
        public delegate void DelegateClickToggle();
        public DelegateClickToggle EventClickToggle;

        public enum E_MapToggleType
        {
            None,
            Task,
            Monster,
            SameCampPlayer,
            OrganName,
        }

        /// <summary>
        /// Flips the flag that matches type; None, or any other value, flips nothing, but the event
        /// below still fires.
        /// </summary>
        public void ClickToggle(E_MapToggleType type)
        {
            if (E_MapToggleType.Task == type)
            {
                if (m_bIsSelectTaskToggle)
                    m_bIsSelectTaskToggle = false;
                else
                    m_bIsSelectTaskToggle = true;
            }
            else if (E_MapToggleType.Monster == type)
            {
                if (m_bIsSelectMonsterToggle)
                    m_bIsSelectMonsterToggle = false;
                else
                    m_bIsSelectMonsterToggle = true;
            }
            else if (E_MapToggleType.SameCampPlayer == type)
            {
                if (m_bIsSelectSameCampPlayerToggle)
                    m_bIsSelectSameCampPlayerToggle = false;
                else
                    m_bIsSelectSameCampPlayerToggle = true;
            }
            else if (E_MapToggleType.OrganName == type)
            {
                if (m_bIsSelectOrganNameToggle)
                    m_bIsSelectOrganNameToggle = false;
                else
                    m_bIsSelectOrganNameToggle = true;
            }

            if (EventClickToggle != null)
                EventClickToggle();
        }

        /// <summary>
        /// Back to city: auto-pathing is stopped first so the character does not keep walking
        /// during the transmit.
        /// </summary>
        public void ClickBackCity()
        {
            // 回城
            if (MoudlePlay.World != null && MoudlePlay.World.SelfController != null)
            {
                // 回城时先取消自动寻路
                MoudlePlay.World.Self.Stop();
            }

            // The loading screen is opened with -1 and E_LoadType.Transmit; the transmit message
            // goes out only if the callback gets bEndLoad true.
            MoudlePlay.UIMainWndTransmitButton.OpenLoading(-1, E_LoadType.Transmit, (bool bEndLoad) =>
            {
                if (bEndLoad)
                {
                    MoudlePlay.SendTransmitToWorldMsg(-1);
                }
            });

            // The map window closes right away and does not wait for the loading callback.
            Close();
        }

        /// <summary>
        /// 点击 占卜
        /// </summary>
        public void InitDivinationMessage()
        {
            // A new divination request (message 312) is sent only when there is no divination info
            // yet or the current one has ended; otherwise the player gets a notice built from text
            // entry 90090572 with the cooldown from GetDivinationCDTime, shown only if that text
            // entry exists.
            if (m_aMoudlePlay.LogicUi.divinationInfo == null || m_aMoudlePlay.LogicUi.divinationInfo.IsEnd)
            {
                CClickDivinationMsg312 middleMsg = new CClickDivinationMsg312();
                ATPackage.Instance.SendToServer(middleMsg, m_aMoudlePlay.Master.NetGame);
            }
            else
            {
                if (AData<TxtData>.Dict.ContainsKey(90090572))
                    m_aMoudlePlay.UICommonNotice.ShowNotice(
                        string.Format(AData<TxtData>.Dict[90090572].Txt,
                    m_aMoudlePlay.LogicUi.divinationInfo.GetDivinationCDTime()));
            }
        }

        /// <summary>
        /// Returns the rotation for the host wheel (isMainDiv) or the guest wheel, or 0 if
        /// divination info or its DivinationData row is missing. Integer division snaps
        /// initRotation to 45-degree steps. Example, host: initRotation 90 gives initDiv 2+8=10;
        /// host_div 5 maps to 6; (6-10)*45-360 = -540. Guest: initRotation 90 gives 2; guest_div 2
        /// maps to 2; (2-2)*45+360 = 360.
        /// </summary>
        public int GetDivinationRotationCount(bool isMainDiv, int initRotation)
        {
            if (m_aMoudlePlay.LogicUi.divinationInfo == null)
                return 0;
            if (!AData<DivinationData>.Dict.ContainsKey(m_aMoudlePlay.LogicUi.divinationInfo.divinationId))
                return 0;
            DivinationData divData = AData<DivinationData>.Dict[m_aMoudlePlay.LogicUi.divinationInfo.divinationId];
            if (divData == null)
                return 0;
            if (isMainDiv)
            {
                int initDiv = initRotation / 45 + 8;
                return (GetDivCricrlCount(divData.host_div) - initDiv) * 45 - 360;
            }
            else
            {
                int initDiv = initRotation / 45;
                return (GetDivCricrlCount(divData.guest_div) - initDiv) * 45 + 360;
            }
        }

        /// <summary>
        /// Values up to 3 pass through unchanged, and larger values are mirrored as 11-nDiv, for
        /// example 4 gives 7 and 7 gives 4.
        /// </summary>
        private int GetDivCricrlCount(int nDiv)
        {
            if (nDiv > 3)
                return 11 - nDiv;
            else
                return nDiv;
        }

        public void OpenDivinationInfo()
        {
            // The divination detail window opens only when info exists and IsHave is true;
            // otherwise text entry 90090970 is shown as a notice, if it exists.
            if (m_aMoudlePlay.LogicUi.divinationInfo == null || !m_aMoudlePlay.LogicUi.divinationInfo.IsHave)
            {
                if (AData<TxtData>.Dict.ContainsKey(90090970))
                    m_aMoudlePlay.UICommonNotice.ShowNotice(AData<TxtData>.Dict[90090970].Txt);
            }
            else
            {
				m_aMoudlePlay.UiDivinationLogic.Open();
            }
        }
    }
}
