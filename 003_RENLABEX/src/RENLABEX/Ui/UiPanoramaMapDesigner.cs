using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Panorama map of a world (the world its logic is given as its first parameter): the map with
    /// its four overlay toggles, the return to town, and the divination's two dials and result.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiPanoramaMapDesigner : NGUIDesignerBase
    {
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

        private UiPanoramaMapLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiPanoramaMapLogic)UiLogic;
            m_iUiLogic.EventClickToggle += RefreshToggle;
            m_iUiLogic.MoudlePlay.LogicUi.EventRefreshDivinationtInfo += StartDivinationRotation;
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
            m_iUiLogic.EventClickToggle -= RefreshToggle;
            m_iUiLogic.MoudlePlay.LogicUi.EventRefreshDivinationtInfo -= StartDivinationRotation;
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
            m_iUiLogic.CurMapId = (UiLogic.Paras != null && UiLogic.Paras.Length > 0) ? (int)UiLogic.Paras[0] : m_iUiLogic.MoudlePlay.CurWorldId;
            RefreshToggle();
            RefreshDivinationInfo();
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
            m_aUiMap.InitScale = (world == null || world.small_scaling_small <= 0) ? 0.6f : world.small_scaling_small;
            m_aUiMap.IsShowTask = m_iUiLogic.IsSelectTaskToggle;
            m_aUiMap.IsShowMonster = m_iUiLogic.IsSelectMonsterToggle;
            m_aUiMap.IsShowSameCampPlayer = m_iUiLogic.IsSelectSameCampPlayerToggle;
            m_aUiMap.IsShowOrganName = m_iUiLogic.IsSelectOrganNameToggle;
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
                RefreshDivinationInfo();
                return;
            }
            TweenRotation tween = Rotate(m_aMainDivinationObj, true);
            tween.AddOnFinished(RefreshDivinationInfo);
            Rotate(m_aSubDivinationObj, false);
        }

        private TweenRotation Rotate(GameObject dial, bool isMainDiv)
        {
            TweenRotation tween = dial.GetComponent<TweenRotation>();
            if (tween == null)
            {
                tween = dial.AddComponent<TweenRotation>();
            }
            tween.from = dial.transform.localRotation.eulerAngles;
            tween.to = new Vector3(0, 0, m_iUiLogic.GetDivinationRotationCount(isMainDiv, (int)dial.transform.localRotation.eulerAngles.z));
            tween.ResetToBeginning();
            tween.duration = 2.0f;
            tween.PlayForward();
            return tween;
        }

        private void OnClickPos(int nWorldId, Vector2 v2ScenePos)
        {
            m_iUiLogic.AutoFindPathByTargetRange(nWorldId, v2ScenePos);
        }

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
            m_iUiLogic.ClickBackCity();
        }

        [BomberUiMethodEditor]
        public void ClickDivination()
        {
            m_iUiLogic.InitDivinationMessage();
        }

        [BomberUiMethodEditor]
        public void ClickDivinationLabel()
        {
            m_iUiLogic.OpenDivinationInfo();
        }
    }
}
