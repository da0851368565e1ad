/*
 * A clickable entry for one line in a line-switch list. SetData stores a one-based line number and
 * fills the label and icon from the line's state. Init wires the click. A click asks the line
 * logic to switch to that line unless it is already the current one. Init must run before any
 * click, since the click handler reads the logic reference stored there.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
  public class UiSwitchVLinePanel : NGUIPanelBase
    {
      [SerializeField, HeaderAttribute("线路图标")]
      private RenlabexUISprite m_uiLineIcon = null;
      [SerializeField, HeaderAttribute("线路文字")]
      private UILabel m_uiLineName = null;
      [SerializeField, HeaderAttribute("点击挂点")]
      private GameObject m_uiLineButton = null;

      private UiPanoramaMapLogic m_iUiLogic;

      private int m_nLineIndex = 1;

      /// <summary>
      /// LineIndex is zero-based and is stored one-based, e.g. 0 becomes 1; that number is the one
      /// shown, compared and sent on click.
      /// </summary>
      public void SetData(int LineStates,int LineIndex)
      {
          m_nLineIndex = LineIndex+1;
          
          if ( m_uiLineIcon != null && m_uiLineName != null)
          {

              // Each known state builds the label from three localized texts, with the middle one
              // formatted with the line number, and picks an icon. An unknown state leaves label
              // and icon as they were, and nothing is set when either widget is missing, though
              // the index is still stored.
              switch (LineStates)
              {
                  case (int)E_VLineStates.E_VLineStates_Free:
                      m_uiLineName.text = CTools.GetTextByStrID(90098953)+CTools.GetTextByStrID(90098950,m_nLineIndex)+CTools.GetTextByStrID(90098976);
                      SetIcon(m_uiLineIcon, (int)E_BigMapMonsterIcon.E_BigMapMonster1);
                      break;
                  case (int)E_VLineStates.E_VLineStates_Busy:
                      m_uiLineName.text = CTools.GetTextByStrID(90098952)+CTools.GetTextByStrID(90098950,m_nLineIndex) + CTools.GetTextByStrID(90098977);
                      SetIcon(m_uiLineIcon, (int)E_BigMapMonsterIcon.E_BigMapMonster3);
                      break;
                  case (int)E_VLineStates.E_VLineStates_Full:
                      m_uiLineName.text = CTools.GetTextByStrID(90098951) + CTools.GetTextByStrID(90098950, m_nLineIndex) + CTools.GetTextByStrID(90098978);
                      SetIcon(m_uiLineIcon, (int)E_BigMapMonsterIcon.E_BigMapMonster2);
                      break; 
                  default:
                      break;
              }
          }
      }
      public override void Init()
      {
          // The panel's logic must be a UiPanoramaMapLogic, or this cast throws.
          m_iUiLogic = (UiPanoramaMapLogic)this.UiLogic;

          if (this.m_uiLineButton != null)
          {
              UIEventListener.Get(this.m_uiLineButton).onClick = this.LineButton;
          }
          base.Init();
      }

        private void LineButton(GameObject go)
        {

             // Clicking the line already in use sends nothing; the comparison assumes m_nCurrVLine
             // holds the same one-based numbering.
             if (m_nLineIndex == m_iUiLogic.MoudlePlay.LogicVLine.m_nCurrVLine)
             {
                 return;
             }
             m_iUiLogic.MoudlePlay.LogicVLine.SenCSwitchVLine(m_nLineIndex);
          
        }
        public override void Release()
      {
          base.Release();
      }
     
    }
}
