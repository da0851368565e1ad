/**
 * desc
 * 副本信息
 */

using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Panel that fills in a dungeon's details from the UiDungeonInfoLogic it was opened with and
    /// runs a once-per-second countdown until the dungeon closes.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiDungeonInfoDesigner : NGUIDesignerBase
    {
        public UILabel              m_uiLabelDungeonName           = null;
        public UITexture            m_uiTextureDungeonIcon         = null;
        public UILabel              m_uiLabelDesc                  = null;
        public UILabel              m_uiLaelRPDesc                 = null;
        public UILabel              m_uiLabelOpenTime              = null;
        public UILabel              m_uiLabelProtectTime           = null;
        public UILabel              m_uiLabelEnterPlayerNumber     = null;
        public UISprite[]           m_uiSpriteMonsters             = null;
        public UiCommonSmallItemPanel[] m_aryDropItems             = null;
        public UILabel              m_uiLabelLeftTime              = null;
        public GameObject           m_objLeftTime                  = null;
        public UITable              m_uiTable                      = null;
        public UIScrollView         m_uiScroll                     = null;

        /// <summary>
        /// Typed copy of UiLogic. It stays null unless the panel was opened with a
        /// UiDungeonInfoLogic, and the countdown callback checks it before use.
        /// </summary>
        private UiDungeonInfoLogic  m_iUiLogic                     =null;


        public UiDungeonInfoDesigner()
        {

        }

        public override void Init()
        {
            base.Init();

            // SetupUI runs only when the logic has the expected type. With any other logic the
            // panel keeps whatever its prefab shows.
            if (UiLogic != null && UiLogic is UiDungeonInfoLogic)
            {
                m_iUiLogic = (UiDungeonInfoLogic)this.UiLogic;
                SetupUI();
            }
        }
    
        /// <summary>
        /// Stops the countdown registered in SetupUI before the base release, so the repeating
        /// callback cannot touch this panel's labels afterwards.
        /// </summary>
        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        /// <summary>
        /// Reads DungeonInfo once. Each widget is filled only when both the widget and its source
        /// value are non-null, so a prefab without some widgets still works.
        /// </summary>
        void SetupUI()
        {
            UiDungeonSelectLogic.DungeonData tmpDungeonData = m_iUiLogic.DungeonInfo;
            if (tmpDungeonData != null)
            {
                if (tmpDungeonData.aDungeonData != null)
                {         
                    if (m_uiLabelDungeonName != null && tmpDungeonData.aDungeonData.strName != null)
                    {
                        m_uiLabelDungeonName.text = tmpDungeonData.aDungeonData.strName;
                    }

                    if (m_uiTextureDungeonIcon != null && tmpDungeonData.aDungeonData.pic_id != null)
                    {
                        SetTexture(m_uiTextureDungeonIcon, tmpDungeonData.aDungeonData.pic_id);
                    }

                    if (m_uiLabelDesc != null && tmpDungeonData.aDungeonData.strDes != null)
                    {
                        m_uiLabelDesc.text = tmpDungeonData.aDungeonData.strDes;
                    }

                    if (m_uiLaelRPDesc != null && tmpDungeonData.aDungeonData.strRpdes != null)
                    {
                        m_uiLaelRPDesc.text = tmpDungeonData.aDungeonData.strRpdes;
                    }

                    // Total and protect times go through the same formatter that the countdown
                    // uses for its millisecond value.
                    if (m_uiLabelOpenTime != null)
                    {
                        m_uiLabelOpenTime.text = CTools.Get00TimeFormat(tmpDungeonData.aDungeonData.nTotalTime);
                    } 
                    
                    if (m_uiLabelProtectTime != null)
                    {
                        m_uiLabelProtectTime.text = CTools.Get00TimeFormat(tmpDungeonData.aDungeonData.nProtectTime);
                    }

                    if (m_uiLabelEnterPlayerNumber != null)
                    {
                        m_uiLabelEnterPlayerNumber.text = tmpDungeonData.aDungeonData.nEnterPlayer.ToString();
                    }


                    // Shows one sprite per monster in the dungeon's list and hides the spare
                    // sprites. For example, 4 sprites and 2 monsters leave sprites 0 and 1 active
                    // and hide 2 and 3.
                    if (m_uiSpriteMonsters != null && m_iUiLogic != null)
                    {
                        for (int i = 0; i < m_uiSpriteMonsters.Length; i++)
                        {
                            if (m_uiSpriteMonsters[i] != null)
                            {
                                if (i < tmpDungeonData.aDungeonData.arrMonsterAddList.Length)
                                {
                                    m_uiSpriteMonsters[i].gameObject.SetActive(true);
                                    RENLABEX.Data.MonsterData tmpMonster = null;
                                    // If the monster id is missing from the table, the sprite
                                    // stays active but gets no icon, name or click handler.
                                    RENLABEX.Data.MonsterData.Dict.TryGetValue(tmpDungeonData.aDungeonData.arrMonsterAddList[i], out tmpMonster);

                                    if (tmpMonster != null)
                                    {
                                        SetIcon(m_uiSpriteMonsters[i], tmpMonster.icon, null, false);
                                        // The sprite's GameObject is renamed to its slot index.
                                        m_uiSpriteMonsters[i].name = i.ToString();

                                        // tmpMonster is declared inside the loop body, so each
                                        // handler captures its own monster. Clicking sprite 1
                                        // therefore opens the tip for monster 1, not the last one
                                        // in the loop. The handler does nothing if the logic or
                                        // its MoudlePlay is gone by click time.
                                        UIEventListener.VoidDelegate tmpVoidDelegate = (GameObject go) =>
                                            {
                                                if (m_iUiLogic == null || m_iUiLogic.MoudlePlay == null)
                                                {
                                                    return;
                                                }
                                                m_iUiLogic.MoudlePlay.MonsterTipLogic.OpenWithMonsterData(tmpMonster);
                                            };

                                        UIEventListener.Get(m_uiSpriteMonsters[i].gameObject).onClick = tmpVoidDelegate;
                                    }
                                }
                                else
                                {
                                    m_uiSpriteMonsters[i].gameObject.SetActive(false);
                                }
                            }
                        }
                    }

                    // Drop slots work like the monster slots. When the drop list is null, the loop
                    // is skipped entirely and every slot keeps its previous state.
                    if (m_aryDropItems != null && tmpDungeonData.aDungeonData.arrShowDropsID != null)
                    {
                        for (int i = 0; i < m_aryDropItems.Length; i++)
                        {
                            RENLABEX.Ui.UiCommonSmallItemPanel tmpItem = m_aryDropItems[i];
                            if (tmpItem != null)
                            {
                                // Every non-null slot gets the panel's UiLogic first. Only slots
                                // whose item id is found get the typed dungeon logic, their data
                                // and a click handler.
                                tmpItem.UiLogic = UiLogic;

                                // Slots past the end of the drop list are hidden.
                                if (i < tmpDungeonData.aDungeonData.arrShowDropsID.Length)
                                {
                                    tmpItem.gameObject.SetActive(true);
                                    RENLABEX.Data.ItemBaseData tmpItemData = null;
                                    if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(tmpDungeonData.aDungeonData.arrShowDropsID[i], out tmpItemData) && tmpItemData != null)
                                    {
                                        tmpItem.UiLogic = this.m_iUiLogic;
                                        tmpItem.SetData(tmpItemData);
                                        tmpItem.AddClickEvent(this.m_iUiLogic.MoudlePlay, this.m_iUiLogic);
                                    }
                                }
                                else
                                {
                                    tmpItem.gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                }

                // The countdown runs only when there is a label to show it. Calling delCB first
                // shows the remaining time at once, instead of one second later when the repeating
                // callback first fires.
                if (m_uiLabelLeftTime != null)
                {
                    delCB(this);
                    TimeCallBack.BeginForNormalCallBack(this, 1f, delCB, TimeCallBack.E_Style.E_Style_Repeat);
                }

                // The table is laid out again after slots are shown or hidden, and only then is
                // the scroll view reset, so it fits the new content size.
                if (m_uiTable)
                {
                    m_uiTable.Reposition();
                }

                if (m_uiScroll)
                {
                    m_uiScroll.ResetPosition();
                }
            }
        }


        /// <summary>
        /// Timer callback that recomputes the remaining time on each tick. It stops its own timer
        /// once the time runs out.
        /// </summary>
        void delCB(object iTarget)
        {
            if ( m_iUiLogic == null || m_iUiLogic.DungeonInfo == null) {
                return;
            }

            // nCloseTimer and the tick count divided by 1000 are compared in the same unit. For
            // example, a close value of 3600 and a tick count of 3,000,000 give 3600 - 3000 = 600
            // left.
            int leftTimer = m_iUiLogic.DungeonInfo.nCloseTimer - CTools.TickCount() / 1000;
            // The value is clamped at zero, so after the timer stops the label reads zero and the
            // left-time object is hidden rather than showing a negative time.
            if (leftTimer <= 0)
            {
                TimeCallBack.StopAllSelf(this);
                leftTimer = 0;
            }

            if (m_objLeftTime != null)
            {
                m_objLeftTime.SetActive(leftTimer  > 0);
            }
            // The remaining time is multiplied by 1000 to match the unit the formatter is given
            // for the open and protect times. In the example above, 600 becomes 600000.
            m_uiLabelLeftTime.text = CTools.Get00TimeFormat(leftTimer * 1000);
        }
    }
}
