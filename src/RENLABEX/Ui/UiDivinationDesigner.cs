/*
 * Fills a divination detail panel from the play module's current divination info and the
 * DivinationData table. Init caches the panel logic. Each time the panel finishes showing,
 * RefreshDivinationInfo looks up the table row by the info's divinationId. It then writes the text
 * labels and the two sprites and repositions the layout table. Widgets are written through
 * null-checked helpers, so any designer-bound widget may be left unassigned.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDivinationDesigner : NGUIDesignerBase
    {
        [BomberUiDesignable]
        [SerializeField]
        private UISprite m_aMainDivinationSprite;

        [BomberUiDesignable]
        [SerializeField]
        private UISprite m_aSubDivinationSprite;

        [BomberUiDesignable]
        [SerializeField]
        private UITable m_table;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_name;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_element;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_countdown;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_startData;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_startTime;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_startPos;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_startHour;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_words;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_business;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_trade;

        [BomberUiDesignable]
        [SerializeField]
        private UILabel m_decision;

        /// <summary>
        /// Stays null until Init runs, and while it is null RefreshDivinationInfo does nothing.
        /// </summary>
        private UiDivinationLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            // This is a direct cast, so a UiLogic of another type throws InvalidCastException,
            // while a null UiLogic stays null.
            m_iUiLogic = (UiDivinationLogic)base.UiLogic;
        }

        public override void Release()
        {
            base.Release();
        }

        public override void ShowFinished()
        {
            // Content is rebuilt on every show, so it follows whatever divination info is current
            // at that moment.
            RefreshDivinationInfo();
        }

        public void RefreshDivinationInfo()
        {
            // With no logic or no current divination info, the method exits and the widgets keep
            // what the previous show wrote.
            if(m_iUiLogic == null || m_iUiLogic.MoudlePlay.LogicUi.divinationInfo == null)
            {
                return;
            }

            // Checking the key before using the indexer avoids a KeyNotFoundException. An id
            // missing from the table leaves the panel unchanged.
            if(!AData<DivinationData>.Dict.ContainsKey(m_iUiLogic.MoudlePlay.LogicUi.divinationInfo.divinationId))
            {
                return;
            }

            DivinationData data = AData<DivinationData>.Dict[m_iUiLogic.MoudlePlay.LogicUi.divinationInfo.divinationId];
            if(data == null)
            {
                return;
            }

            // host_div drives the main sprite and guest_div drives the sub sprite, both through
            // the same value-to-icon mapping.
            SetDivinationSprite(m_aMainDivinationSprite, data.host_div);
            SetDivinationSprite(m_aSubDivinationSprite, data.guest_div);
            Set(m_name, data.name);
            Set(m_element, data.element);
            // The four start fields are formatted by divinationInfo itself, not read from the
            // table row.
            Set(m_startData, m_iUiLogic.MoudlePlay.LogicUi.divinationInfo.GetDivinationChineseCalendarStr());
            Set(m_startTime, m_iUiLogic.MoudlePlay.LogicUi.divinationInfo.GetDivinationStartTime());
            Set(m_startPos, m_iUiLogic.MoudlePlay.LogicUi.divinationInfo.GetDivinationStartPosition());
            Set(m_startHour, m_iUiLogic.MoudlePlay.LogicUi.divinationInfo.GetDivinationChineseHour());
            Set(m_words,data.words);
            Set(m_business, data.commentate_business);
            Set(m_trade, data.commentate_trade);
            Set(m_decision, data.commentate_decision);

            // Labels may have changed size after the new text, so the table re-lays out its
            // children to match.
            if(null != m_table)
            {
                m_table.Reposition();
            }
        }

        /// <summary>
        /// Maps each div value from 0 to 7 to one fixed SourceData id. A value outside that range,
        /// or an id missing from the table, leaves the sprite showing its previous icon.
        /// </summary>
        private void SetDivinationSprite(UISprite uiSprite, int nDiv)
        {
            if(null != uiSprite)
            {
                if(nDiv == 0 && AData<SourceData>.Dict.ContainsKey(91201555))
                {
                    SetIcon(uiSprite, AData<SourceData>.Dict[91201555]);
                }
                else if(nDiv == 1 && AData<SourceData>.Dict.ContainsKey(91201557))
                {
                    SetIcon(uiSprite, AData<SourceData>.Dict[91201557]);
                }
                else if(nDiv == 2 && AData<SourceData>.Dict.ContainsKey(91201559))
                {
                    SetIcon(uiSprite, AData<SourceData>.Dict[91201559]);
                }
                else if(nDiv == 3 && AData<SourceData>.Dict.ContainsKey(91201561))
                {
                    SetIcon(uiSprite, AData<SourceData>.Dict[91201561]);
                }
                else if(nDiv == 4 && AData<SourceData>.Dict.ContainsKey(91201562))
                {
                    SetIcon(uiSprite, AData<SourceData>.Dict[91201562]);
                }
                else if(nDiv == 5 && AData<SourceData>.Dict.ContainsKey(91201560))
                {
                    SetIcon(uiSprite, AData<SourceData>.Dict[91201560]);
                }
                else if(nDiv == 6 && AData<SourceData>.Dict.ContainsKey(91201558))
                {
                    SetIcon(uiSprite, AData<SourceData>.Dict[91201558]);
                }
                else if(nDiv == 7 && AData<SourceData>.Dict.ContainsKey(91201556))
                {
                    SetIcon(uiSprite, AData<SourceData>.Dict[91201556]);
                }
            }
        }

        /// <summary>
        /// Skips a missing label. The string is assigned as given, so a null value is passed
        /// straight to the label.
        /// </summary>
        private void Set(UILabel lblTarget, string strTarget)
        {
            if(lblTarget != null)
            {
                lblTarget.text = strTarget;
            }
        }
    }
}
