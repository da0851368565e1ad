/*
 * Shows a level-seal popup whose hint text is refreshed from UiLevelSealLogic every 0.1 s by a
 * looping timer. It also shows a go-to button and an exchange-rate line built from the game
 * config's exp_to_anima value. The go-to button opens the battle apply UI and then closes the
 * popup; the close button only closes it.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiLevelSealDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("封印提示内容")]
        UILabel m_labelHint;
        [SerializeField]
        [Header("前往按钮")]
        GameObject m_objGoto;
        [SerializeField]
        [Header("前往文本")]
        UILabel m_labelGoto;
        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_objClose;
        [SerializeField]
        [Header("兑换比率")]
        UILabel m_labelCovert;

        UiLevelSealLogic m_iLogic;
        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiLevelSealLogic;
            // The looping timer keeps the hint current while the popup is open, and the direct
            // call below fills it before the first tick.
            TimeCallBack.BeginForNormalCallBack(this, 0.1f, _FreshTime, TimeCallBack.E_Style.Loop);
            _FreshTime(null);
            if(m_labelGoto != null)
            {
                m_labelGoto.text = CTools.GetTextByStrID(90160864);
            }
            ToolsForUI.AddClickEvent(m_objGoto, OnClickGoto);
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            if(m_labelCovert != null)
            {
                m_labelCovert.text = CTools.GetTextByStrID(90094392, GameConfigData.Get().exp_to_anima);
            }
        }
        void OnClickClose(GameObject go)
        {
            this.UiLogic.Close();
        }
        void OnClickGoto(GameObject go)
        {
            // The battle apply UI is opened before this popup closes itself.
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.BattleApply, 0, 0, string.Empty);
            this.UiLogic.Close();
        }
        void _FreshTime(object iTarget)
        {
            if(m_labelHint != null && m_iLogic != null)
            {
                m_labelHint.text = m_iLogic.HintText;
            }
        }
        public override void Release()
        {
            // Stops the 0.1 s refresh loop so that it ends with the popup.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }
    }

}
