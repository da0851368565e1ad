/*
 * Fills the ladder MVP detail window from its logic object: the MVP name, points, honour icon and
 * camp name, plus a 3D character model built from the result's MVP avatar and projected into the
 * 2D UI. Init caches the typed logic, ShowFinished fills the view whenever that logic is present,
 * and Release destroys the model. The model handle is the only state kept between calls, and it is
 * destroyed before a new one is loaded so repeated shows do not stack models.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiLadderMvpDetailDesigner : NGUIDesignerBase
    {
        #region 事件
        #endregion

        #region 序列化变量
        [SerializeField, Tooltip("Mvp的名字")]
        UILabel m_uiMvpName;
        [SerializeField, Tooltip("MVP的人物模型的挂点")]
        Transform m_uiMvpModelPoint;
        [SerializeField, Tooltip("MVP的人物模型的挂点")]
        public Melratra3dTo2dModelCullInfo m_info3dTo2dInfo;
        [SerializeField, Tooltip("公会名字")]
        UILabel m_uiUnionName;
        [SerializeField, Tooltip("分数")]
        UILabel m_uiScore;
        [SerializeField, Tooltip("头衔的图标")]
        UISprite m_uiHonorIcon;
        #endregion

        #region 成员属性
        /// <summary>
        /// Cast of UiLogic taken in Init; it is null when the window's logic is of another type,
        /// and then ShowFinished leaves the view untouched.
        /// </summary>
        private UiLadderMvpDetailLogic m_iUiLogic;
        /// <summary>
        /// Model currently on screen, owned by this designer and destroyed both before reloading in
        /// InitUi and in Release.
        /// </summary>
        CSpriteModel m_aSpriteModel = null;
        #endregion

        #region 方法
        public override void Init()
        {
            // The as-cast yields null rather than throwing when the logic is not a
            // UiLadderMvpDetailLogic.
            m_iUiLogic = UiLogic as UiLadderMvpDetailLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if(null != m_iUiLogic)
            {
                InitUi();
            }
            base.ShowFinished();
        }

        private void InitUi()
        {
            // Both the ladder result and the MVP model are required; with either missing no label,
            // icon or model is touched and any model loaded earlier stays.
            if(null != m_iUiLogic.LadderResult && null != m_iUiLogic.MvpModel)
            {
                if(null != m_uiMvpName)
                {
                    m_uiMvpName.text = m_iUiLogic.MvpModel.strName;
                }
                if(null != m_uiScore)
                {
                    m_uiScore.text = m_iUiLogic.MvpModel.nPoint.ToString();
                }
                // The icon depends on both the honour level and the career, so the same level can
                // show a different sprite for each career.
                SetHonorIconByID(m_uiHonorIcon,m_iUiLogic.MvpModel.HonorLevel,m_iUiLogic.MvpModel.nCareer);

                if(null != m_aSpriteModel)
                {
                    m_aSpriteModel.Destroy();
                    m_aSpriteModel = null;
                }
                if (null != m_aSpriteModel)
                {
                    m_aSpriteModel.Destroy();
                    m_aSpriteModel = null;
                }

                if (null != m_uiUnionName)
                {
                    m_uiUnionName.text = m_iUiLogic.LadderResult.aMvpInfo.strMvpCampName;
                }
                // The model is built from the result's MVP avatar, while the name, score and icon
                // above come from MvpModel.
                m_aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common,
                m_iUiLogic.LadderResult.aMvpAvatar, null);

                // The projection needs both the loaded model and the cull info; the cull info's Y
                // offset, scale and transform world position place the model in the UI.
                if(null != m_aSpriteModel && null != m_info3dTo2dInfo)
                {
                    m_aSpriteModel.ChangeLayer(12);
                    Melratra3dTo2dModelCullCamera.Instance.Show3dTo2dModel(m_info3dTo2dInfo.f2dModelPosY, m_info3dTo2dInfo.f2dModelScale,
                        m_aSpriteModel.ObjRoot,m_info3dTo2dInfo.transform.position);
                }
            }
        }

        public override void Release()
        {
            // Destroys the model this designer created before the base release runs.
            if(null != m_aSpriteModel)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
            base.Release();
        }
        #endregion

        #region 回调函数
        #endregion

        #region 消息处理
        #endregion
    }
} 
