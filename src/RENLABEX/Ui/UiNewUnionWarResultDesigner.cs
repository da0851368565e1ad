/*
 * Result screen for a union war match. After it has been shown, it turns on one of the win, fail
 * or draw objects according to the result held by its logic. A background click closes it and may
 * then open the wind-up window. Init caches the cast logic, which both ShowFinished and the
 * background handler read.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarResultDesigner : NGUIDesignerBase
    {
        #region public
        [SerializeField]
        [Header("胜利")]
        GameObject m_aWinObj;
        [SerializeField]
        [Header("失败")]
        GameObject m_aFailObj;
        [SerializeField]
        [Header("平局")]
        GameObject m_aDeuceObj;
        #endregion

        private UiNewUnionWarResultLogic m_iUiLogic;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            m_iUiLogic = (UiNewUnionWarResultLogic)UiLogic;
            base.Init();
        }

        /// <summary>
        /// 界面释放
        /// </summary>
        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// 界面显示结束
        /// </summary>
        public override void ShowFinished()
        {
            // E_Result.None changes nothing, so the three objects keep whatever visibility they
            // had in the prefab.
            switch (m_iUiLogic.Result)
            {
                case E_Result.None:
                    break;
                case E_Result.Win:
                    CommonDesigner.SetObjectVisable(m_aWinObj, true);
                    CommonDesigner.SetObjectVisable(m_aFailObj, false);
                    CommonDesigner.SetObjectVisable(m_aDeuceObj, false);
                    break;
                case E_Result.Fail:
                    CommonDesigner.SetObjectVisable(m_aWinObj, false);
                    CommonDesigner.SetObjectVisable(m_aFailObj, true);
                    CommonDesigner.SetObjectVisable(m_aDeuceObj, false);
                    break;
                case E_Result.Deuce:
                    CommonDesigner.SetObjectVisable(m_aWinObj, false);
                    CommonDesigner.SetObjectVisable(m_aFailObj, false);
                    CommonDesigner.SetObjectVisable(m_aDeuceObj, true);
                    break;
            }
        }

        #region 背景点击
        /// <summary>
        /// 点击背景
        /// </summary>
        /// <param name="go"></param>
        protected override void ClickMyBack(GameObject go)
        {
            // Only the ClickClose background type reacts. The null check covers a click that
            // arrives before Init has cached the logic.
            if (m_eBackgroundType == BomberUiLogicBase.E_BackGroundType.ClickClose && m_iUiLogic != null)
            {
                //关闭界面
                m_iUiLogic.Close();

                // The wind-up window is opened only when end-of-battle information is present, and
                // only after this window's Close call has been made.
                if (m_iUiLogic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarWindUpLogic.NewUnionWarEndBattleInfo != null)
                {
                    m_iUiLogic.MoudlePlay.LogicNewUnionWar.UiNewUnionWarWindUpLogic.Open();
                }
                
            }
        }
        #endregion
    } 
}
