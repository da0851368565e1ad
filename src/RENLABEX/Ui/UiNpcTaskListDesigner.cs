/*
 * Lists the sprites in the logic's arrNpcSprite as buttons. Init builds one UiNpcTaskListPanle per
 * sprite under the table, passes each its sprite and this designer, lays out the table and sets a
 * title from eSpriteType. An 8-second timer closes the list automatically. CloseUI reverses the
 * scene tween, and 0.3 seconds later Close stops this designer's timers and closes the logic. Rows
 * call SetHideSceneTween the same way before closing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using RENLABEX.Game;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiNpcTaskListDesigner : NGUIDesignerBase
    {
        [SerializeField][Tooltip("npc对话列表ScrollView")] 
        public UIScrollView m_uiScrollView;

        [SerializeField][Tooltip("npc对话列表UITable")]
        public UITable m_uiUITable;

        [SerializeField][Tooltip("title")]
        private UILabel m_uiLabelTitle;

        private UiNpcTaskListLogic m_Logic;
        private TimeCallBack.CNormalCallBackInfo aInfo;
        /// <summary>
        /// Filled by ToolsForUI.AddPanelList through ref, one entry per sprite.
        /// </summary>
        private List<UiNpcTaskListPanle> arrNpcTaskListPanle = new List<UiNpcTaskListPanle>();
        public override void Init()
        {
            base.Init();
            m_Logic = (UiNpcTaskListLogic)UiLogic;
            base.Init();
            // The scene tween is set to true on open and back to false just before each close
            // path.
            SetHideSceneTween(true);
            if (m_Logic != null && m_uiUITable != null)
            {
                ToolsForUI.AddPanelList(
                    ref arrNpcTaskListPanle,
                    m_Logic,
                    m_Logic.arrNpcSprite.Count,
                    UiNpcTaskListLogic.const_StrbuttonPath,
                    m_uiUITable.transform,
                    AddNpcTaskListPanle);
            }
            if (m_uiUITable != null)
            {
                // Repositions after the panels are added, and then resets the scroll view, so the
                // first row is in view.
                m_uiUITable.Reposition();
            }
            if (m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }

            if (m_uiLabelTitle != null)
            {
                // Sprite types other than Monster and Player leave the prefab's title text.
                switch (m_Logic.eSpriteType)
                {
                    case CSprite.ESpriteType.Monster:
                        m_uiLabelTitle.text = CTools.GetTextByStrID(90097068);
                        break;
                    case CSprite.ESpriteType.Player:
                        m_uiLabelTitle.text = CTools.GetTextByStrID(90097069);
                        break;
                    default:
                        break;
                }
            }
            // Owned by this designer, so StopAllSelf(this) in Close and Release cancels it.
            TimeCallBack.BeginForNormalCallBack(this, 8f, CloseUI);
        }

        public void CloseUI(object iTarget)
        {
            SetHideSceneTween(false);
            // Closing waits 0.3 seconds after the tween is reversed; aInfo records that pending
            // callback.
            aInfo = TimeCallBack.BeginForNormalCallBack(this, 0.3f, Close);
        }

        public void Close(object iTarget)
        {
            if (aInfo != null)
            {
                // Cancels every timer owned by this designer, including the 8-second one.
                TimeCallBack.StopAllSelf(this);
                aInfo = null;
            }
            m_Logic.Close();
        }

        private void AddNpcTaskListPanle(UiNpcTaskListPanle aPanel, int nIndex)
        {
            // nIndex runs over the count passed from arrNpcSprite.Count, so it stays within that
            // list.
            aPanel.SetData(m_Logic.arrNpcSprite[nIndex], this);
        }



        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            aInfo = null;
            base.Release();
        }


    }

}
