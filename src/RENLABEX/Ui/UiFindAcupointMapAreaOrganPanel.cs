/*
 * Drives one area cell on the acupoint-finding map. Init runs first: it stores the map logic and
 * hooks the box's click. SetInfo is then called with each area's data and picks one of two looks:
 * a revealed look with name, icon and quality effect, or a hidden look with a blank name, a hidden
 * icon and one fixed effect. Every SetInfo removes the effect recorded in nEffectId before loading
 * a new one into the same root, and Release also removes by that field, so it has to name the
 * effect loaded last. A click asks for confirmation and hands the stored area data back to the map
 * logic.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 区域面板
    /// </summary>
    [BomberUiPanelEditor]
    public class UiFindAcupointMapAreaOrganPanel : NGUIPanelBase
    {
        #region Editor

        [SerializeField] GameObject m_lFindAcupointAreaOrganBox;

        [SerializeField] UILabel m_lFindAcupointAreaOrganName;

        [SerializeField]
        [Tooltip("显示图片")]
        UISprite m_icon;

        [SerializeField]
        [Tooltip("品质背景")]
        UISprite m_qualityIcon;

        [SerializeField]
        [Tooltip("模糊挂点")]
        GameObject hideObj;

        [SerializeField]
        [Tooltip("特效挂点")]
        GameObject m_objQaulityEffectRoot;

        #endregion

        #region Members

        /// <summary>
        /// Map logic passed to Init, used both to open the confirm box and to report the chosen
        /// area; while it is null, clicks do nothing.
        /// </summary>
        UiFindAcupointMapLogic m_iUiLogic;

        FindAcupointAreaInfo m_findAcupointAreaInfo;

        /// <summary>
        /// Passed by ref to every LoadUiEffect and RemoveUiEffect call on the quality effect root,
        /// so those base calls read and update it together.
        /// </summary>
        bool m_bQualityEffectKey;
        bool m_bBlurEffectKey;
        bool m_bBlurLeaveEffectKey;

        bool areaActived;
        /// <summary>
        /// Id of the effect last picked for the root; SetInfo and Release remove by this id, so it
        /// is assigned before each load.
        /// </summary>
        int nEffectId;

        /// <summary>
        /// Starts at LockNotShow so the first SetInfo compares the incoming state against it.
        /// </summary>
        FindAcupointAreaState curAreaState = FindAcupointAreaState.LockNotShow;

		#endregion

		#region Functions

		/// <summary>
		/// Hides the effect root until SetInfo decides which effect, if any, to show.
		/// </summary>
		public void Init(UiFindAcupointMapLogic _iLogic)
        {
            base.Init();

            m_iUiLogic = _iLogic;

            // Assignment replaces any earlier click handler rather than adding another.
            UIEventListener.Get(m_lFindAcupointAreaOrganBox).onClick = OnClickFindAcupointArea;

            if (m_objQaulityEffectRoot != null)
            {
                m_objQaulityEffectRoot.SetActive(false);
            }
        }

        /// <summary>
        /// 通过该数据设置面板 并对应表现形式
        /// </summary>
        /// <param name="info">FindAcupointAreaInfo</param>
        public void SetInfo(FindAcupointAreaInfo info, FindAcupointAreaState areaState = default(FindAcupointAreaState))
        {
            // Kept to detect a state change; when the state changes, the effect root is hidden
            // before the effect is reloaded.
            var lastState = curAreaState;
            m_findAcupointAreaInfo = info;
            curAreaState = m_findAcupointAreaInfo.state;

            #region CheckActived

            bool bLastActived = areaActived;
            // The area is revealed only if its state is past LockNotShow and its integer value is
            // no greater than areaState's. For example, values 2 and 3 reveal it, while 4 and 3 do
            // not. With the default argument, only states whose value is at most zero can qualify.
            areaActived = curAreaState != FindAcupointAreaState.LockNotShow
                && (int)curAreaState <= (int)areaState;

            #endregion

            if (curAreaState != lastState)
            {
                if (m_objQaulityEffectRoot != null) m_objQaulityEffectRoot.SetActive(false);
            }

            #region Remove

            if (m_objQaulityEffectRoot != null)
            {
                // Removes using the id from the previous call, before the branches below overwrite
                // nEffectId; doing it afterwards would target the new id and leave the old effect
                // loaded.
                RemoveUiEffect(nEffectId, m_objQaulityEffectRoot.transform, ref m_bQualityEffectKey);
            }


            #endregion

            if (areaActived)
            {
                if (m_qualityIcon != null)
                {
                    // The effect is chosen and loaded only when a quality background is assigned.
                    // For a quality outside these four cases nEffectId keeps its previous id, so
                    // the effect just removed is loaded again.
                    switch ((E_Quality)m_findAcupointAreaInfo.Template.event_quality)
                    {
                        case E_Quality.E_Quality_Blue:
                            {
                                nEffectId = 91101140;
                                if (m_objQaulityEffectRoot != null)
                                {
                                    m_objQaulityEffectRoot.SetActive(true);
                                }
                                break;
                            }

                        case E_Quality.E_Quality_Purple:
                            {
                                nEffectId = 91101141;
                                if (m_objQaulityEffectRoot != null)
                                {
                                    m_objQaulityEffectRoot.SetActive(true);
                                }
                                break;
                            }

                        case E_Quality.E_Quality_Red:
                            {
                                nEffectId = 91101143;
                                if (m_objQaulityEffectRoot != null)
                                {
                                    m_objQaulityEffectRoot.SetActive(true);
                                }
                                break;
                            }

                        case E_Quality.E_Quality_Orange:
                            {
                                nEffectId = 91101142;
                                if (m_objQaulityEffectRoot != null)
                                {
                                    m_objQaulityEffectRoot.SetActive(true);
                                }
                                break;
                            }
                    }
                    
                    if (m_objQaulityEffectRoot != null)
                    {
                        LoadUiEffect(nEffectId, m_objQaulityEffectRoot.transform, ref m_bQualityEffectKey);
                    }
                }

                if (m_lFindAcupointAreaOrganName != null)
                {
                    m_lFindAcupointAreaOrganName.text = m_findAcupointAreaInfo.m_strName;
                }

                if (m_icon != null)
                {
                    ToolsForUI.FastSetActive(m_icon, true);
                }
            }
            else
            {
                // Hidden areas use one fixed effect, whatever their quality.
                nEffectId = 91101144;
                if (m_objQaulityEffectRoot != null)
                {
                    LoadUiEffect(nEffectId, m_objQaulityEffectRoot.transform, ref m_bQualityEffectKey);
                }
                if (m_objQaulityEffectRoot != null)
                {
                    m_objQaulityEffectRoot.SetActive(true);
                }

                if (m_lFindAcupointAreaOrganName != null)
                {
                    m_lFindAcupointAreaOrganName.text = string.Empty;
                }

                if (m_icon != null)
                {
                    ToolsForUI.FastSetActive(m_icon, false);
                }
            }

            if (m_icon != null)
            {
                // The picture is set in both branches; in the hidden branch it goes to a sprite
                // that was just deactivated.
                SetIcon(m_icon, info.Template.event_pic);
            }
        }

        public override void Release()
        {
            if (m_objQaulityEffectRoot != null)
            {
                // Removes by nEffectId, the id used by the last load in SetInfo.
                RemoveUiEffect(nEffectId, m_objQaulityEffectRoot.transform, ref m_bQualityEffectKey);
            }
            
            // This clears the handler on m_lFindAcupointAreaOrganBox,
            // where Init registered the click.
            UIEventListener.Get(m_lFindAcupointAreaOrganBox).onClick = null;

            TimeCallBack.StopAllSelf(this);


            base.Release();
        }

        #region UIEvent

        /// <summary>
        /// Opens a confirm box whose title comes from one text id and whose body is built from
        /// another text id plus this area's name, with OnConfirmChooseArea as its callback.
        /// </summary>
        void OnClickFindAcupointArea(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlPlay.UiMessageBoxLogic.OpenAskBox(
                        CTools.GetTextByStrID(90095928), CTools.GetTextByStrID(90091183, m_findAcupointAreaInfo.m_strName),
                        OnConfirmChooseArea);
            }
        }

        void OnConfirmChooseArea()
        {
            if (m_iUiLogic != null)
            {
                // Sends the info stored by the last SetInfo, so the chosen area is whatever this
                // cell shows at the time of the click.
                m_iUiLogic.ChooseArea(m_findAcupointAreaInfo);
            }
        }

        #endregion

        #endregion
    }
}
