/********************************************************************
	created:	2014/06/09
	created:	9:6:2014   09:48:52
	file base:	UiHonorMainLogic
	file ext:	cs
	
	purpose:	会阶界面逻辑
*********************************************************************/
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Logic for the honor rank window: it loads the main prefab and three panel prefabs, listens
    /// to HonorLogic rank updates while open, and works out the combat power gained by a rank-up by
    /// taking GsValue before the request and subtracting it from GsValue after the update.
    /// </summary>
    public class UiHonorMainLogic : BomberUiLogicBase
    {
        //主界面的布局文件 
        private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/ui_HonorTitle_MainWindow.prefab";
        public const string strHonorConditionDetailsPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_PropertyModel.prefab";
        public const string strHonorUpLevelPropertyPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_PropertyChangeWindow/PropertyChangeWindow_propertylistModel.prefab";
        public const string strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";
        //游戏数据模型对象
        private CMoudlePlay m_iMoudlePlay = null;

        /// <summary>
        /// 升级阶级成功的回调
        /// </summary>
        public delegate void DelegateHonorUpLevel(EHonorArticleType eType);
        /// <summary>
        /// Raised from UpdateHonorLevel for every article type, after nPlayerFight is updated for
        /// Honor.
        /// </summary>
        public DelegateHonorUpLevel EventHonorUpLevel;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public HonorModel HonorParamModel
        {
            get { return MoudlePlay.HonorLogic.HonorParamModel; }
        }

        /// <summary>
        /// 下一阶的等阶数据
        /// </summary>
        public HonorData HonorNextTemplate
        {
            get 
            {
                // Unlike NextGsPreview, this does not check HonorParamModel for null.
                return HonorParamModel.HonorNextTemplate;
            }
        }

        /// <summary>
        /// 预览下一阶属性的GS
        /// </summary>
        public int NextGsPreview
        {
            get
            {
                // Gives 0 when the model or the next template is missing, and uses the global play
                // module's career type.
                return HonorParamModel != null && HonorParamModel.HonorNextTemplate != null
                    ? (int)HonorParamModel.HonorNextTemplate.GetAddonGs(CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType)
                    : 0;
            }
        }

        /// <summary>
        /// -1 means the career has not been resolved yet.
        /// </summary>
        private int _nRoleCareerType = -1;
        public UiHonorMainLogic(CMoudlePlay MoudlePlay)
        {
            m_iMoudlePlay = MoudlePlay;
        }

        public override void Open()
        {
            // 装载面板数据
            AddNeedResources(strMainUi, TUiResourceType.EUi);
            AddNeedResources(strHonorConditionDetailsPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strHonorUpLevelPropertyPanelPath, TUiResourceType.EPanel);
            AddNeedResources(strCommonItemPathUi, TUiResourceType.EPanel);
            // Each Open adds one subscription and each Close removes one, so the two must stay
            // paired or updates arrive more than once.
            MoudlePlay.HonorLogic.EventUpdateHonorLevel += UpdateHonorLevel;
            base.Open();
        }
        public override void Close()
        {
            MoudlePlay.HonorLogic.EventUpdateHonorLevel -= UpdateHonorLevel;
            base.Close();
        }

        private void UpdateHonorLevel(EHonorArticleType eType)
        {
            if (eType == EHonorArticleType.Honor)
            {
                // nFight holds the value taken at the last click, or 0 if there was none. Example:
                // GsValue 1000 at the click and 1150 after the update give nPlayerFight 150.
                nPlayerFight = m_iMoudlePlay.RoleInfo.GsValue - nFight;
            }
            if (EventHonorUpLevel != null)
            {
                EventHonorUpLevel.Invoke(eType);
            }
        }

        //升级武勋是获得战力提示
        public int nPlayerFight { get; private set; }
        private int nFight;

        public void OnClickHonorUpLevel()
        {
            // Takes the power value before sending, so UpdateHonorLevel can compute the gain.
            nFight = m_iMoudlePlay.RoleInfo.GsValue;
            MoudlePlay.HonorLogic.SendRankUpLevel(EHonorArticleType.Honor);
        }

        public void OnClickHonorDetails(bool bCur = true)
        {
            MoudlePlay.HonorLogic.aUiHonorLevelPandectLogic.Open(bCur);
        }

        public void OnClickArticle(EHonorArticleType eType, DelegateOpenFinish callbackOpenFinish = null, DelegateClose
            callbackClose = null)
        {
            // Callbacks are replaced only when given, so callbacks from an earlier call stay in
            // place otherwise.
            MoudlePlay.HonorLogic.aUiHonorCheckArticleLogic.Open(eType);
            if (callbackOpenFinish != null)
            {
                MoudlePlay.HonorLogic.aUiHonorCheckArticleLogic.EventOpenFinish = callbackOpenFinish;
            }
            if (callbackClose != null)
            {
                MoudlePlay.HonorLogic.aUiHonorCheckArticleLogic.EventClose = callbackClose;
            }
        }


        public void OnClickEnergy(Transform traPoint)
        {
            MoudlePlay.UiCurrencyTipLogic.ShowMiniWindow(CTools.GetTextByStrID(90060905), E_CurrencyTipShowType.ClickShowTime, traPoint, 3);
        }
        
        public int nRoleCareerType
        {
            get
            {
                // Once found, the career is cached and not looked up again; while the role
                // template is missing it stays -1 and is looked up on every read.
                if (_nRoleCareerType == -1)
                {
                    RoleBase roleTemplate = null;
                    if (AData<RoleBase>.Dict.TryGetValue(MoudlePlay.RoleInfo.JobID, out roleTemplate))
                    {
                        if (roleTemplate != null)
                        {
                            _nRoleCareerType = roleTemplate.career;
                        }
                    }
                }
                return _nRoleCareerType;
            }
        }

        public int GetHonorParamID(HonorData.EHonorParamType eType)
        {
            // Returns 0 when there is no current honor template.
            if (HonorParamModel.HonorTempLate == null)
            {
                return 0;
            }
            return HonorParamModel.HonorTempLate.GetParamByCareerType(nRoleCareerType, eType);
        }

        #region 界面基类相关
        // 界面类型
        public override E_UIForType UIType() { return E_UIForType.UI_Honor; }
        #endregion
    }
}
