/*
 * Drives the achievement detail popup: it builds an AchievementDetail from an achievement, stores
 * it, opens the tips window, and exposes the stored detail and model through two properties.
 * Showing a new achievement while the popup is visible closes it first, and Close clears the
 * stored detail. Button handlers then act on the stored model. They can share it, jump to the
 * window its template names, list the items behind its analysis text, or show an item's tips.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiAchievementPopDetailsLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        /// <summary>
        /// Detail built by the last show call; stored just before Open and cleared by Close.
        /// </summary>
        private AchievementDetail m_aAchievementDetail;
        /// <summary>
        /// Achievement last passed to the public ShowPopDetail; Share, OnGoWindowClick and
        /// OnClickTextLabel act on it.
        /// </summary>
        private CAchievementBase m_model;

        public UiAchievementPopDetailsLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public CAchievementBase AchievementBaseModelParam { get { return m_model; } }
        public AchievementDetail AchievementDetailInfo { get { return m_aAchievementDetail;} }

        public override bool AutoPop()
        {
            return true;
        }

        #region Loader
        public const string const_strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_TipsWindow/ui_Achievement_TipsWindow.prefab";
        public const string strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab";
        public const string strCommonItemText = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_TipsWindow/Achievement_TipsLabel.prefab";

        public override void Open()
        {
            AddNeedResources(const_strPathUi, TUiResourceType.EUi, false);
            AddNeedResources(UiAchievementPopDetailsLogic.strCommonItemPathUi, TUiResourceType.EPanel, false);
            AddNeedResources(UiAchievementPopDetailsLogic.strCommonItemText, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Builds a detail from a plain AchievementModel by looking up its template by nId. A
        /// failed lookup is logged and the detail still opens with null Data. It does not set
        /// m_model, so the model-based handlers keep acting on whatever achievement was shown
        /// before.
        /// </summary>
        private void ShowPopDetail(AchievementModel _model,bool _showShare = false)
        {
            AchievementDetail detail = new AchievementDetail();
            AchievementData data = null;
            if (!AData<AchievementData>.Dict.TryGetValue(_model.nId,out data)) {
                LiteCommon.BLog.E("AchievementData 解析" + _model.nId + "为空");
            }
            detail.Data = data;
            detail.FinishTime = _model.strFinishTime;
            detail.IsFinished = _model.bFinish;
            detail.CanShare = _showShare;
            this.CustomPopDetail(detail);
        }
        public void ShowPopDetail(CAchievementBase _model, bool _bShowAchiTypeSwitch = false, bool _showShare = false)
        {
            // A null achievement closes the popup instead of showing an empty one.
            if (_model == null)
            {
                Close();
                return;
            }
            // Close runs before the new detail is stored, since Close nulls m_aAchievementDetail;
            // in the reverse order the fresh detail would be wiped.
            if(IsShowing)
            {
                Close();
            }
            
            m_model = _model;
            AchievementDetail detail = new AchievementDetail();
            detail.Data = _model.TemplateDate;
            detail.bShowAchiTypeSwitch = _bShowAchiTypeSwitch;
            detail.IsFinished = _model.bFinish;
            detail.FinishTime = _model.nFinishTime;
            detail.CurProgress = _model.nProgress;
            detail.MaxProgress = _model.nMaxProgress;
            detail.CanShare = _showShare;
            
            // The text flag and analysis list come from the achievement itself; OnClickTextLabel
            // later reads the same AnalysisLt.
            detail.IsShowText = _model.IsShowText();
            detail.AnalysisStr = _model.AnalysisLt;
            
            this.CustomPopDetail(detail);
        }

        public void OnClickTextLabel() 
        {
            if (m_model == null)
                return;

            if (m_model.TemplateDate == null)
                return;

            // Only templates with nShowType 2 open the collected-items view. Any other value, a
            // missing model or a missing template ends the click here.
            if (m_model.TemplateDate.nShowType != 2)
                return; 

            UiCollectItemsLogic uiCollectItemsLogic = new UiCollectItemsLogic(m_aMoudlePlay);

            // Copies each analysis entry's nID in order. For example, entries with ids 11, 12 and
            // 13 give the array [11, 12, 13] passed to the collect-items window.
            int[] _itemIds = new int[m_model.AnalysisLt.Count];
            for(int i = 0 ; i < _itemIds.Length; i++)
            {
                _itemIds[i] = m_model.AnalysisLt[i].nID;
            }

            uiCollectItemsLogic.Open(_itemIds);
        }   

        private void CustomPopDetail(AchievementDetail _detail)
        {
            m_aAchievementDetail = _detail;
            Open();
        }

        /// <summary>
        /// Closes the popup only after handing the model to the share call; with no template
        /// nothing happens and the popup stays open.
        /// </summary>
        public void Share() 
        {
            if (m_aMoudlePlay != null && m_model.TemplateDate != null)
            {
                m_aMoudlePlay.LogicAchievement.ShareAchievement(m_model);
                this.Close();
            }
        }
        public void OnGoWindowClick() 
        {
            // The jump target and both parameters come from the template's achievementUIForType.
            // The popup closes after the request and stays open when that entry is missing.
            if (m_aMoudlePlay != null && m_model.TemplateDate != null && m_model.TemplateDate.achievementUIForType != null)
            {
                m_aMoudlePlay.OpenUiForType(m_model.TemplateDate.achievementUIForType.eToUiType, m_model.TemplateDate.achievementUIForType.nPara1, m_model.TemplateDate.achievementUIForType.nPara2,"");
                this.Close();
            }
        }
        #endregion

        #region Base

        public override void Close()
        {
            m_aAchievementDetail = null;
            base.Close();
        }

        public void OnClickItem(CItemBaseInfo itemInfo)
        {
            MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemInfo(itemInfo);
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        #endregion
    }
}
