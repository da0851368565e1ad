/*
 * Fills one row describing a way of playing, with its description, an optional go-to button and an
 * alternating background. The row keeps the PlayingMethodData it was given. A click on the button
 * asks the module behind UISecondJobLogic to open the UI type and the two parameters stored in
 * GoToBtn.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 异能玩法UIItem
    /// </summary>
    public class UIPlayingMethodItemPanel : NGUIPanelBase
    {
        //--玩法描述
        [SerializeField]
        [Header("玩法描述")]
        UILabel m_PlayingDesc;
        //--前往按钮
        [SerializeField]
        [Header("前往按钮")]
        GameObject m_PlayingObj;
        //--背景Obj
        [SerializeField]
        [Header("背景Obj")]
        GameObject m_BgObj;

        PlayingMethodData LevelData;
        UISecondJobLogic SecondeLogic;
        public override void Init()
        {
            SecondeLogic = this.UiLogic as UISecondJobLogic;
            base.Init();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        public override void Release()
        {
            base.Release();
        }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        /// <param name="vLevelData">V level data.</param>
        public void InitData(PlayingMethodData vLevelData, int nIndex)
        {
            if (vLevelData == null)
            {
                return;
            }
            LevelData = vLevelData;
            // Without GoToBtn data the button is hidden and no click handler is added.
            if (LevelData.GoToBtn != null)
            {
                CommonDesigner.SetObjectVisable(m_PlayingObj, true);
                m_PlayingObj.AddClickEvent(OnClickGotoBtn);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_PlayingObj, false);
            }
            m_PlayingDesc.text = LevelData.ShowLabel.Txt;
            if (m_BgObj == null)
            {
                return;
            }
            //--奇数行设置背景
            if (nIndex / 2 % 2 == 0)
            {
                CommonDesigner.SetObjectVisable(m_BgObj, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_BgObj, false);
            }
        }
        /// <summary>
        /// 点击前往按钮
        /// </summary>
        /// <param name="vObj">V object.</param>
        void OnClickGotoBtn(GameObject vObj)
        {
            // Passes the stored target UI type and both parameters straight to the module's
            // OpenUiForType.
            SecondeLogic.MoudlePlay.OpenUiForType(LevelData.GoToBtn.eToUiType, LevelData.GoToBtn.nPara1, LevelData.GoToBtn.nPara2);
        }
    } 
}
