/*
 * One side of a solo-war match screen that shows either a matched role or a waiting placeholder.
 * SetData with a record fills the four labels from it, loads the role model, hides the matching
 * effect and shows the match-success flash. With a null record it puts one placeholder text into
 * all four labels and leaves the model slot empty. In that case it shows the matching effect
 * instead of the flash. ShowRoleInfo always destroys the old model first, and Release destroys the
 * model and releases both effect panels before clearing references.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiSoloWarRolePanel : NGUIPanelBase
    {
        /// <summary>
        /// 服务器label
        /// </summary>
        [SerializeField]
        [Tooltip("服务器名字")]
        private UILabel m_lab_ServerName;
        /// <summary>
        /// 角色名
        /// </summary>
        [SerializeField]
        [Tooltip("角色名字")]
        private UILabel m_lab_Name;
        /// <summary>
        /// 参战次数
        /// </summary>
        [SerializeField]
        [Tooltip("参战次数")]
        private UILabel m_lab_WarCount;
        /// <summary>
        /// 参战胜率
        /// </summary>
        [SerializeField]
        [Tooltip("参战胜率")]
        private UILabel m_lab_WinPer;
        /// <summary>
        /// 背景图片
        /// </summary>
        [SerializeField]
        [Tooltip("没人的背景")]
        private GameObject m_obj_BG;

        /// <summary>
        /// 走一个匹配特效
        /// </summary>
        [SerializeField]
        [Tooltip("匹配特效")]
        private UiEffectLoadPanel m_Effect;
        /// <summary>
        /// 匹配完成一闪的特效
        /// </summary>
        [SerializeField]
        [Tooltip("匹配成功一闪特效")]
        private UiEffectLoadPanel m_EffectTran;
        [Header("模型挂点")]
        /// <summary>
        /// 挂点
        /// </summary>
        [SerializeField]
        [Tooltip("模型挂点")]
        private Transform m_TransModelHost;
        /// <summary>
        /// 逻辑层
        /// </summary>
        UiSoloWarLogic m_iUiLogic;
        /// <summary>
        /// 数据层
        /// </summary>
        CSoloWarBattleRoleInfo m_info;
        /// <summary>
        /// 模型
        /// </summary>
        CSpriteModel m_aRoleSpriteModel = null;
        /// <summary>
        /// 初始化面版
        /// </summary>
        public override void Init()
        {
            base.Init();
            // "as" yields null instead of throwing when UiLogic is another logic type.
            m_iUiLogic = UiLogic as UiSoloWarLogic;
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            m_info = null;
            // The model is destroyed before the references are cleared. m_Effect and m_EffectTran
            // are both released here.
            ReleaseSpriteModel();
            m_aRoleSpriteModel = null;
            if(null != m_Effect)
            {
                m_Effect.Release();
            }
            if(null != m_EffectTran)
            {
                m_EffectTran.Release();
            }
            m_iUiLogic = null;
            base.Release();
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="info"></param>
        public void SetData(CSoloWarBattleRoleInfo info)
        {
            m_info = info;
            if(info != null)
            {
                if(null != m_lab_ServerName)
                {
                    m_lab_ServerName.text = m_info.m_ServerName;
                }
                if(null != m_lab_Name)
                {
                    m_lab_Name.text = m_info.m_RoleName;
                }
                if(null != m_lab_WarCount)
                {
                    // The attack count and win rate are passed as arguments into formatted texts
                    // looked up by id.
                    m_lab_WarCount.text = CTools.GetTextByStrID(90175965, m_info.m_nAttackNum);
                }
                if(null != m_lab_WinPer)
                {
                    m_lab_WinPer.text = CTools.GetTextByStrID(90175966, m_info.m_nAttackWinPer);
                }
                // The model for the new record replaces any model loaded for an earlier record.
                ShowRoleInfo();

                // Matched state: the looping match effect is turned off and the one-shot success
                // flash is turned on.
                if(null != m_Effect)
                {
                    m_Effect.SetActive(false);
                }
                if (null != m_EffectTran)
                {
                    m_EffectTran.SetActive(true);
                }
            }
            else
            {
                // One looked-up text is reused for both names. It is also fed into the count and
                // win-rate templates so their value slots show the placeholder as well.
                string nStr = CTools.GetTextByStrID(90175997);
                if (null != m_lab_ServerName)
                {
                    m_lab_ServerName.text = nStr;
                }
                if (null != m_lab_Name)
                {
                    m_lab_Name.text = nStr;
                }
                if (null != m_lab_WarCount)
                {
                    m_lab_WarCount.text = CTools.GetTextByStrID(90175965, nStr);
                }
                if (null != m_lab_WinPer)
                {
                    m_lab_WinPer.text = CTools.GetTextByStrID(90175966, nStr);
                }
                // Because m_info is null here, this call only destroys the previous model and
                // loads nothing.
                ShowRoleInfo();
                // Waiting state: the effects are the reverse of the matched branch, with the
                // matching effect on and the flash off.
                if (null != m_Effect)
                {
                    m_Effect.SetActive(true);
                }
                if (null != m_EffectTran)
                {
                    m_EffectTran.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 加载模型 
        /// </summary>
        public void ShowRoleInfo()
        {
            ReleaseSpriteModel();

            // Without a record or a host transform no model is created, and the slot stays empty
            // after the release above.
            if ((m_info != null) && (m_TransModelHost != null))
            {
                
                // The model is loaded from the avatar, given the host's layer and fitted to the
                // host. It is then handed to the UI manager with this panel's UiLogic.
                m_aRoleSpriteModel = (CSpriteModel)CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, m_info.m_Avatar, null);
                m_aRoleSpriteModel.ChangeLayer(m_TransModelHost.gameObject.layer);             
                m_aRoleSpriteModel.RootFitTo(m_TransModelHost, true);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aRoleSpriteModel, m_TransModelHost);
            }
        }
        /// <summary>
        /// 释放Spine
        /// </summary>
        private void ReleaseSpriteModel()
        {
            if (m_aRoleSpriteModel != null)
            {
                m_aRoleSpriteModel.Destroy();
                m_aRoleSpriteModel = null;
            }

        }

    }
}
