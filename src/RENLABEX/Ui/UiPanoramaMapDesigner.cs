/*
 * Runs the world map window. Init wires the window's logic, the module's divination and line
 * events and the map panel together, and Release removes each of those links. ShowFinished picks
 * the map id from the logic's first parameter or the current world, then draws the toggles,
 * divination text and current line. RefreshToggle looks up the map id, so that id must be set
 * before any refresh. Line rows are rebuilt from the line logic's state list each time it reports
 * all states, and are torn down before each rebuild and on release.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Panorama map of a world (the world its logic is given as its first parameter): the map with
    /// its four overlay toggles, the return to town, the divination's two dials and result, and the
    /// world's lines: the role's line, and the list of lines (a UiSwitchVLinePanel each, the logic's
    /// strLinePath) that the switch button asks for, whose row switches to its line.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiPanoramaMapDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// The map panel. Init gives it this logic and module, marks it as BigMap and turns its
        /// position clicks into path-finding requests.
        /// </summary>
        [Header("地图挂点")]
        [SerializeField]
        private UiMapPanel m_aUiMap;

        [SerializeField]
        private UIToggle m_aTaskToggle;

        [SerializeField]
        private UIToggle m_aMonsterToggle;

        [SerializeField]
        private UIToggle m_aSameCampPlayerToggle;

        [SerializeField]
        private UIToggle m_aOrganNameToggle;

        [SerializeField]
        private GameObject m_aMainDivinationObj;

        [SerializeField]
        private GameObject m_aSubDivinationObj;

        [SerializeField]
        private UILabel m_uiDivinationDesTitle;

        [SerializeField]
        private UILabel m_uiDivinationDes;

        [Header("当前线路")]
        [SerializeField]
        private UILabel m_uiCurLine;

        [Header("切换线路按钮")]
        [SerializeField]
        private GameObject m_uiBtnSwitchLine;

        [Header("线路列表")]
        [SerializeField]
        private GameObject m_objLineList;

        [SerializeField]
        private UITable m_uiTableLine;

        /// <summary>
        /// The window's logic, cast once in Init. Every handler below goes through it, so Init must
        /// run before any event arrives.
        /// </summary>
        private UiPanoramaMapLogic m_iUiLogic;

        /// <summary>
        /// Line rows now built. ClearLineList releases and removes each one before a rebuild.
        /// </summary>
        private System.Collections.Generic.List<UiSwitchVLinePanel> m_ltLinePanel = new System.Collections.Generic.List<UiSwitchVLinePanel>();

        public override void Init()
        {
            base.Init();
            // The explicit cast throws if the logic is not a UiPanoramaMapLogic.
            m_iUiLogic = (UiPanoramaMapLogic)UiLogic;
            m_iUiLogic.EventClickToggle += RefreshToggle;
            m_iUiLogic.MoudlePlay.LogicUi.EventRefreshDivinationtInfo += StartDivinationRotation;
            m_iUiLogic.MoudlePlay.LogicVLine.EventAllLineStatesRefresh += RefreshLineList;
            m_iUiLogic.MoudlePlay.LogicVLine.EventLineStateRefresh += RefreshCurLine;
            if (m_uiBtnSwitchLine != null)
            {
                // Assigning onClick replaces any handler already on the button rather than adding
                // another.
                UIEventListener.Get(m_uiBtnSwitchLine).onClick = OnClickSwitchLine;
            }
            if (m_aUiMap != null)
            {
                m_aUiMap.UiLogic = UiLogic;
                m_aUiMap.MoudlePlay = m_iUiLogic.MoudlePlay;
                m_aUiMap.MapType = UiMapPanel.E_MapType.BigMap;
                m_aUiMap.Init();
                m_aUiMap.EventPosClick += OnClickPos;
            }
        }

        public override void Release()
        {
            // Each subscription made in Init is removed here, so a released window gets no more
            // toggle, divination or line events.
            m_iUiLogic.EventClickToggle -= RefreshToggle;
            m_iUiLogic.MoudlePlay.LogicUi.EventRefreshDivinationtInfo -= StartDivinationRotation;
            m_iUiLogic.MoudlePlay.LogicVLine.EventAllLineStatesRefresh -= RefreshLineList;
            m_iUiLogic.MoudlePlay.LogicVLine.EventLineStateRefresh -= RefreshCurLine;
            // Rows are cleared while the logic is still set, because ClearLineList uses it to
            // remove their objects.
            ClearLineList();
            if (m_aUiMap != null)
            {
                m_aUiMap.EventPosClick -= OnClickPos;
                m_aUiMap.Release();
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // For example, opened with 1005 as its first parameter, the window shows world 1005.
            // Opened with no parameters, it shows the role's current world. The id is set first
            // because RefreshToggle looks up its WorldData.
            m_iUiLogic.CurMapId = (UiLogic.Paras != null && UiLogic.Paras.Length > 0) ? (int)UiLogic.Paras[0] : m_iUiLogic.MoudlePlay.CurWorldId;
            RefreshToggle();
            RefreshDivinationInfo();
            RefreshCurLine();
            // The line list starts hidden, and only the switch button opens it.
            CommonDesigner.SetObjectVisable(m_objLineList, false);
        }

        /// <summary>
        /// 当前线路: the line the role is on, none before the server told one.
        /// </summary>
        private void RefreshCurLine()
        {
            int nLine = m_iUiLogic.MoudlePlay.LogicVLine.m_nCurrVLine;
            if (m_uiCurLine != null)
            {
                m_uiCurLine.text = nLine > 0 ? CTools.GetTextByStrID(90098950, nLine) : string.Empty;
            }
            // Every refresh of the line state also hides the list, so the list closes once a new
            // line is reported.
            CommonDesigner.SetObjectVisable(m_objLineList, false);
        }

        /// <summary>
        /// 切换线路: the list shown asks for the world's lines (none for a world that has none).
        /// </summary>
        private void OnClickSwitchLine(GameObject go)
        {
            // With no list object, bShow is false, so nothing shows and no request is sent. A
            // click while the list is open hides it without asking the server again.
            bool bShow = m_objLineList != null && !m_objLineList.activeSelf;
            CommonDesigner.SetObjectVisable(m_objLineList, bShow);
            if (bShow)
            {
                m_iUiLogic.MoudlePlay.LogicVLine.SendVLineInfo();
            }
        }

        /// <summary>
        /// 线路列表: a row a line of the server's list, in its order (the first is line 1).
        /// </summary>
        private void RefreshLineList()
        {
            // Old rows are removed first, so a repeated refresh never leaves duplicates. With no
            // table, the list stays empty.
            ClearLineList();
            if (m_uiTableLine == null)
            {
                return;
            }
            System.Collections.Generic.List<int> ltStates = m_iUiLogic.MoudlePlay.LogicVLine.m_listLineStates;
            // A null state list yields no rows.
            for (int i = 0; ltStates != null && i < ltStates.Count; i++)
            {
                GameObject obj = m_iUiLogic.AddPanelWithPathAndLoacalData(UiPanoramaMapLogic.strLinePath, m_uiTableLine.transform);
                UiSwitchVLinePanel aPanel = obj != null ? obj.GetComponent<UiSwitchVLinePanel>() : null;
                if (aPanel != null)
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    // Each row gets its state and its position i in the server's list.
                    aPanel.SetData(ltStates[i], i);
                    m_ltLinePanel.Add(aPanel);
                }
            }
            // The table lays out the rows once, after all of them are added.
            m_uiTableLine.Reposition();
        }

        private void ClearLineList()
        {
            for (int i = 0; i < m_ltLinePanel.Count; i++)
            {
                // Each row is released before its object is removed through the logic.
                m_ltLinePanel[i].Release();
                m_iUiLogic.RemovePanel(m_ltLinePanel[i].gameObject);
            }
            m_ltLinePanel.Clear();
        }

        /// <summary>
        /// The toggles show the logic's choices, and the map is set up again with the marks they
        /// keep.
        /// </summary>
        private void RefreshToggle()
        {
            SetToggle(m_aTaskToggle, m_iUiLogic.IsSelectTaskToggle);
            SetToggle(m_aMonsterToggle, m_iUiLogic.IsSelectMonsterToggle);
            SetToggle(m_aSameCampPlayerToggle, m_iUiLogic.IsSelectSameCampPlayerToggle);
            SetToggle(m_aOrganNameToggle, m_iUiLogic.IsSelectOrganNameToggle);
            if (m_aUiMap == null)
            {
                return;
            }
            WorldData world = null;
            AData<WorldData>.Dict.TryGetValue(m_iUiLogic.CurMapId, out world);
            // A world with small_scaling_small 0.8 starts the map at 0.8. A missing world, or a
            // value of 0 or below, falls back to 0.6.
            m_aUiMap.InitScale = (world == null || world.small_scaling_small <= 0) ? 0.6f : world.small_scaling_small;
            m_aUiMap.IsShowTask = m_iUiLogic.IsSelectTaskToggle;
            m_aUiMap.IsShowMonster = m_iUiLogic.IsSelectMonsterToggle;
            m_aUiMap.IsShowSameCampPlayer = m_iUiLogic.IsSelectSameCampPlayerToggle;
            m_aUiMap.IsShowOrganName = m_iUiLogic.IsSelectOrganNameToggle;
            // Setup runs last, after the scale and the four show flags are set.
            m_aUiMap.Setup(m_iUiLogic.CurMapId);
        }

        private void SetToggle(UIToggle toggle, bool bValue)
        {
            if (toggle != null)
            {
                toggle.value = bValue;
            }
        }

        /// <summary>
        /// The title tells whether a reading lasts, and the result is the lasting reading's.
        /// </summary>
        private void RefreshDivinationInfo()
        {
            CDivinationInfo info = m_iUiLogic.MoudlePlay.LogicUi.divinationInfo;
            // A reading counts as lasting only if it exists, has not ended and its id is in
            // DivinationData. That check makes the table index below safe from a missing key.
            bool bLasting = info != null && !info.IsEnd && AData<DivinationData>.Dict.ContainsKey(info.divinationId);
            if (m_uiDivinationDesTitle != null)
            {
                m_uiDivinationDesTitle.text = CTools.GetTextByStrID(bLasting ? 90091043 : 90090571);
            }
            if (m_uiDivinationDes != null)
            {
                m_uiDivinationDes.text = bLasting ? AData<DivinationData>.Dict[info.divinationId].result : string.Empty;
            }
        }

        /// <summary>
        /// Both dials turn to the reading's trigrams over 2 seconds; the main dial's end shows the
        /// result.
        /// </summary>
        private void StartDivinationRotation(CDivinationInfo info)
        {
            if (m_aMainDivinationObj == null || m_aSubDivinationObj == null)
            {
                // Without both dials there is nothing to spin, so the text updates at once.
                RefreshDivinationInfo();
                return;
            }
            TweenRotation tween = Rotate(m_aMainDivinationObj, true);
            // Only the main dial's finish refreshes the text. The sub dial just spins.
            tween.AddOnFinished(RefreshDivinationInfo);
            Rotate(m_aSubDivinationObj, false);
        }

        private TweenRotation Rotate(GameObject dial, bool isMainDiv)
        {
            // The dial's existing tween is reused, and one is added only if the dial has none.
            TweenRotation tween = dial.GetComponent<TweenRotation>();
            if (tween == null)
            {
                tween = dial.AddComponent<TweenRotation>();
            }
            tween.from = dial.transform.localRotation.eulerAngles;
            // The spin starts at the dial's current angle. The logic turns that z angle into the
            // end angle for the main or sub dial.
            tween.to = new Vector3(0, 0, m_iUiLogic.GetDivinationRotationCount(isMainDiv, (int)dial.transform.localRotation.eulerAngles.z));
            // ResetToBeginning puts the tween back at its start, and it then plays forward over 2
            // seconds.
            tween.ResetToBeginning();
            tween.duration = 2.0f;
            tween.PlayForward();
            return tween;
        }

        private void OnClickPos(int nWorldId, Vector2 v2ScenePos)
        {
            // A tap on the map asks the logic to path the role to that scene position in that
            // world.
            m_iUiLogic.AutoFindPathByTargetRange(nWorldId, v2ScenePos);
        }

        /// <summary>
        /// The methods marked BomberUiMethodEditor below only forward to the logic. The toggles
        /// redraw through RefreshToggle when the logic raises EventClickToggle.
        /// </summary>
        [BomberUiMethodEditor]
        public void ClickTaskToggle()
        {
            m_iUiLogic.ClickToggle(UiPanoramaMapLogic.E_MapToggleType.Task);
        }

        [BomberUiMethodEditor]
        public void ClickMonsterToggle()
        {
            m_iUiLogic.ClickToggle(UiPanoramaMapLogic.E_MapToggleType.Monster);
        }

        [BomberUiMethodEditor]
        public void ClickSameCampPlayerToggle()
        {
            m_iUiLogic.ClickToggle(UiPanoramaMapLogic.E_MapToggleType.SameCampPlayer);
        }

        [BomberUiMethodEditor]
        public void ClickOrganNameToggle()
        {
            m_iUiLogic.ClickToggle(UiPanoramaMapLogic.E_MapToggleType.OrganName);
        }

        [BomberUiMethodEditor]
        public void ClickBackCity()
        {
            // The return to town is handled entirely by the logic.
            m_iUiLogic.ClickBackCity();
        }

        [BomberUiMethodEditor]
        public void ClickDivination()
        {
            // Starting a reading goes through the logic. The dials spin when the module raises
            // EventRefreshDivinationtInfo.
            m_iUiLogic.InitDivinationMessage();
        }

        [BomberUiMethodEditor]
        public void ClickDivinationLabel()
        {
            m_iUiLogic.OpenDivinationInfo();
        }
    }
}
