/*
 * Popup that describes a dungeon room and can offer a go button. Init takes the room explain logic
 * and, unless its room type is ErrorType, loads the world dungeon entry for its WorldId and hooks
 * the go button. ShowFinished fills the icon, name, text and button state from that entry.
 * Clicking go sends a travel request through the public or personal dungeon logic and closes the
 * popup.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDungeonRoomExplainDesigner : NGUIDesignerBase
    {

        [Tooltip("地宫房间图标"), SerializeField] UISprite m_uiSpriteIcon = null;
        [Tooltip("地宫房间名字"), SerializeField] UILabel m_uiLabelName = null;
        [Tooltip("地宫房间介绍"), SerializeField] UILabel m_uiLabelExplain = null;
        [Tooltip("地宫房间前往按钮"), SerializeField] GameObject m_objGOBtn = null;
        [Tooltip("地宫房间不可前往说明"), SerializeField] UILabel m_objNoGoLabel = null;

        private UiDungeonRoomExplainLogic m_oLogic = null;
        private RENLABEX.Data.WorldDungeonData m_oDungeonData = null;

        public override void Init()
        {
            // The fields are set before base.Init runs. With no logic or with ErrorType the entry
            // stays null, so ShowFinished leaves the widgets as they are. The -= in Release is
            // then harmless, because removing a handler that was never added changes nothing.
            m_oLogic = (UiDungeonRoomExplainLogic)UiLogic;
            if (m_oLogic != null
                && E_DungeonRoomType.ErrorType != m_oLogic.DungeonRoomType)
            {
                LiteExtra.AData<RENLABEX.Data.WorldDungeonData>.Dict.TryGetValue(m_oLogic.WorldId, out m_oDungeonData);
                if (null != m_objGOBtn)
                {
                    UIEventListener.Get(m_objGOBtn).onClick += GoDungeon;
                }
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            if (null != m_oDungeonData)
            {
                this.SetIcon(m_oDungeonData.icon);
                this.SetName(m_oDungeonData.strName);
                this.SetExplain(m_oDungeonData.strDes);
                this.SetGoBtnFlag(m_oDungeonData.IsPortal);
            }
        }

        public override void Release()
        {
            if (null != m_objGOBtn)
            {
                UIEventListener.Get(m_objGOBtn).onClick -= GoDungeon;
            }
            base.Release();
        }

        private void GoDungeon(object obj)
        {
            if (null != m_oLogic)
            {
                // Travelling to the world the player is already in is refused with a notice, and
                // the popup stays open.
                if (LiteExtra.AData<RENLABEX.Data.WorldDungeonData>.Dict.ContainsKey(m_oLogic.WorldId)
                    && LiteExtra.AData<RENLABEX.Data.WorldDungeonData>.Dict[m_oLogic.WorldId].nWorldId == CGameMaster.Instance.MoudlePlay.CurWorldId)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90099462, (int)UiMainNoticeLogic.ENoticeType.Normal);
                    return;                
                }

                switch (m_oLogic.DungeonRoomType)
                {
                    case E_DungeonRoomType.PublicType:
                        // Public rooms are refused with a notice while a trial is running;
                        // personal rooms skip this test.
                        if (CGameMaster.Instance.MoudlePlay.TrialLogic.IsTrialing())
                        {
                            CGameMaster.Instance.MoudlePlay.ShowNotice(90100552, (int)UiMainNoticeLogic.ENoticeType.Normal);
                            return;
                        }

                        CGameMaster.Instance.MoudlePlay.LogicDungeon.SendGoToDungeonWolrd(m_oLogic.DungeonInfo);
                        break;
                    case E_DungeonRoomType.PersonType:
                        CGameMaster.Instance.MoudlePlay.LogicPersonalDungeon.SendGoToDungeonWorld(m_oLogic.PersonalDungeonInfo);
                        break;
                    default:
                        break;
                }

                // The popup closes after any room type, including ones that send no request.
                m_oLogic.Close();
            }
        }

        [BomberUiMethodEditor]
        private void OnClickClose()
        {
            if (null != m_oLogic)
            {
                m_oLogic.Close();
            }
        }

        private void SetIcon(int _int)
        {
            this.SetIcon(m_uiSpriteIcon, _int);
        }

        private void SetName(string _str)
        {
            if(null != m_uiLabelName)
            {
                m_uiLabelName.text = _str;
            }
        }

        private void SetExplain(string _str)
        {
            if(null != m_uiLabelExplain)
            {
                m_uiLabelExplain.text = _str;
            }
        }

        /// <summary>
        /// Visibility depends only on the logic's ServerWorldId. The go button shows when it is
        /// nonzero. When it is 0, the no-go label shows instead and takes its text from the text
        /// table if that entry exists.
        /// </summary>
        private void SetGoBtnFlag(bool _bool)
        {
            if(null != m_objGOBtn)
            {
                m_objGOBtn.SetActive(m_oLogic.ServerWorldId != 0);
            }			
            if(null != m_objNoGoLabel)
            {
                ToolsForUI.FastSetActive(m_objNoGoLabel, m_oLogic.ServerWorldId == 0);
                RENLABEX.Data.TxtData tempTxtData = null;
                if (m_oLogic.ServerWorldId == 0
                    && LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.TryGetValue(90095280, out tempTxtData))
                {
                    m_objNoGoLabel.text = tempTxtData.Txt;
                }
            }           
        }
    }
}
