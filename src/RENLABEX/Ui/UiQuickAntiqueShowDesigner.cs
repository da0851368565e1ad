/*
 * Displays one antique item in a quick-view panel and keeps the panel in step with a
 * UiQuickAntiqueShowLogic instance. Item data arrives from that logic in two ways: through its
 * refresh event, or through its current AntiqueItemInfo once the panel finishes showing. Either
 * way it goes into Setup, which fills the labels, icon and quality background and loads a quality
 * effect. Setup also hides part of the UI and delays the 3D model by configured timers. Clicking
 * the background asks the logic for the next item, which comes back through the event. Release
 * undoes the model, effect, timers and subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;


namespace RENLABEX.Ui {
	public class UiQuickAntiqueShowDesigner : NGUIDesignerBase
	{
		[SerializeField]
		[Tooltip("模板挂点")]
		private Transform m_objAntiquePos;				//模板挂点
		[SerializeField]
		[Tooltip("物品名字")]
		private UILabel m_uiAntiqueNameLabel;				//物品名字
		[SerializeField]
		[Tooltip("物品完整度值")]
		private UILabel m_uiAntiqueIntegrity;				//物品完整度
		[SerializeField]
		[Tooltip("物品完整度的字")]
		private UILabel m_uiAntiqueIntegrityText;		//物品完整度的字

		[SerializeField]
		[Tooltip("物品估值")]
		private UILabel m_uiAntiqueMoney;				//物品估值
		[SerializeField]
		[Tooltip("物品图片")]
		private UISprite m_uiAntiqueIcon;				//物品图片
		[SerializeField]
		[Tooltip("物品背景图")]
		private UISprite m_uiAntiqueBg;					//物品背景图

		[SerializeField]
		[Tooltip("物品碰撞")]
		private GameObject m_uiAntiqueCollider;		    //物品碰撞

		[Header("新增")]
		[SerializeField]
		[Tooltip("古董特效的开关")]
		private List<GameObject> m_arrAntiqueEffectSwitch;		//古董特效的开关
		[SerializeField]
		[Tooltip("古董特效播放的时候隐藏的UI")]
		private GameObject m_uiPlayAntiqueEffectHideUiSwitch;	//古董特效播放的时候隐藏的UI
		/// <summary>
		/// Delay in seconds before the stand model is built; each new item restarts the wait.
		/// </summary>
		[SerializeField]
		[Tooltip("特效播放的时间显示模型的时间")]
		private float m_fPlayEffectShow3DModelTime = 1f;		//特效播放的时间显示模型的时间
		[SerializeField]
		[Tooltip("特效播放的时间显示Ui的时间")]
		private float m_fPlayEffectShowUiTime = 1f;				//特效播放的时间显示Ui的时间
		[SerializeField]
		[Tooltip("按钮上的文字")]
		private UILabel m_uiBtnLable;							//按钮上的文字
        [SerializeField]
        [Tooltip("古董特效播放root")]
        private GameObject m_objAntiqueQualityEffectRoot;       //古董特效播放root

        /// <summary>
        /// UiLogic cast once in Init. It is nulled in Release, so calls after release find it
        /// missing.
        /// </summary>
        private UiQuickAntiqueShowLogic m_uiQuickAntiqueLogic;

		
		public UiQuickAntiqueShowDesigner(){
		}

		public override void Init()
		{ 
			base.Init();
			// The subscription made here is removed in Release. The two must stay paired, or the
			// logic keeps calling a released designer.
			m_uiQuickAntiqueLogic = (UiQuickAntiqueShowLogic)UiLogic;
			//注册委托
			if(m_uiQuickAntiqueLogic != null){
				m_uiQuickAntiqueLogic.EventOnRefreshAntique += OnRefreshAntique;
			}

            //设置物品详细界面
            if (m_uiAntiqueCollider != null)
            {
                // The click opens appraisal using the button type chosen in the most recent Setup.
                UIEventListener.Get(m_uiAntiqueCollider).onClick = OnClickQuickAntieDetail;
            }
		}

        //点击背景物品更换
		protected override void ClickMyBack(GameObject go)
		{
			// Only asks for the next item. The panel is refilled when the logic raises
			// EventOnRefreshAntique back into OnRefreshAntique.
			if(m_uiQuickAntiqueLogic != null){
                //更换物品信息
                m_uiQuickAntiqueLogic.ShowNextAntique();
			}
		}

        //更换古董信息
		private void OnRefreshAntique(CAntiqueItemInfo aAntiqueItemInfo)
		{
			if(aAntiqueItemInfo != null)
			{
				Setup(aAntiqueItemInfo);
			}
		}

		public override void ShowFinished()
		{
			base.ShowFinished();
			// Covers the first item, which may be set on the logic before the refresh event is
			// subscribed or raised.
			if(m_uiQuickAntiqueLogic.AntiqueItemInfo != null)
			{
				Setup(m_uiQuickAntiqueLogic.AntiqueItemInfo);
			}
		}


		/// <summary>
		/// Stand model currently attached under m_objAntiquePos. Every path that replaces or
		/// releases it calls Destroy first.
		/// </summary>
		private CSpriteModel m_aAntiqueStands;
		/// <summary>
		/// Passed by ref to LoadUiEffect and RemoveUiEffect, so those base methods can record and
		/// read the effect's state.
		/// </summary>
		private bool m_bAntiqueQualityEffectKey;
		/// <summary>
		/// Last effect id chosen from quality. It is kept because Release needs it to remove the
		/// same effect.
		/// </summary>
		private int m_nEffectId;


		/// <summary>
		/// 给古董添加底座模型
		/// </summary>
		/// <param name="aAntiqueItemInfo">A antique item info.</param>
		private void AddAntiqueModel(CAntiqueItemInfo aAntiqueItemInfo)
		{
			if(m_objAntiquePos == null)
			{
				return;
			}

            // The timer callback can arrive after Setup has already destroyed the old stand, so
            // this check covers whatever model exists at that moment.
            if (m_aAntiqueStands != null)
            {
                m_aAntiqueStands.Destroy();
                m_aAntiqueStands = null;
            }
            //创建底座  
            m_aAntiqueStands = new CSpriteModel(null);
            m_aAntiqueStands.ResourcePersistType = ResourceManager.E_ResourcePersistType.AutoByRefCnt;
            m_aAntiqueStands.Create("AntiqueStands", aAntiqueItemInfo.AntiqueBaseData.strAntique3DModelPath, true, 20);
            BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aAntiqueStands, m_objAntiquePos, true);
        }
        /// <summary>
        /// 有时间后 显示重做 特效 然后再显示古董详情
        /// </summary>
        private object objShowModel = new object();
        /// <summary>
        /// objShowModel and objShowUi are separate timer keys. Stopping one cancels only its own
        /// pending callback.
        /// </summary>
        private object objShowUi = new object();
        /// <summary>
        /// Refills the panel for one item. A null item changes nothing.
        /// </summary>
        private void Setup(CAntiqueItemInfo aAntiqueItemInfo)
		{
			if(m_uiQuickAntiqueLogic == null){
				return;
			}

			if(aAntiqueItemInfo != null)
			{
                //设置古董详情碰撞可点击
                CommonDesigner.SetObjectVisable(m_uiAntiqueCollider, true);
				// A completion state of 0 gives the repair label and type. Any other state, or
				// missing degree info, gives assessment.
				if(m_uiBtnLable != null){
                    //设置按钮显示
                    if (null != aAntiqueItemInfo.VislbleDegressInfo && aAntiqueItemInfo.VislbleDegressInfo.nComplateState == 0)
                    {
                        m_uiBtnLable.text = CTools.GetTextByStrID(90094281);  //为修复
                        eType = UiQuickAntiqueShowLogic.E_QuickAntiqueBtnType.ANTIQUE_REPAIR;
                    }
                    else
                    {
                        m_uiBtnLable.text = CTools.GetTextByStrID(90090296);   //为评估
                        eType = UiQuickAntiqueShowLogic.E_QuickAntiqueBtnType.ANTIQUE_ASSESSMENT;
                    }
				}
                //设置模型
                if (m_aAntiqueStands != null)
                {
                    m_aAntiqueStands.Destroy();
                    m_aAntiqueStands = null;
                }
                // Pending callbacks under this key are stopped before a new one starts. When items
                // are switched quickly, only the latest item's model is built, about 1 second
                // later by default.
                TimeCallBack.StopAllSelf(objShowModel);
                TimeCallBack.BeginForNormalCallBack(objShowModel, m_fPlayEffectShow3DModelTime, (object obj) =>
                {
                    AddAntiqueModel(aAntiqueItemInfo);
                }, TimeCallBack.E_Style.Normal);
                //设置ui显示对应的开关
                CommonDesigner.SetObjectVisable(m_uiPlayAntiqueEffectHideUiSwitch, false);
                // The hidden UI block comes back after m_fPlayEffectShowUiTime. Cancelling first
                // stops an earlier timer from revealing it too soon.
                TimeCallBack.StopAllSelf(objShowUi);
                TimeCallBack.BeginForNormalCallBack(objShowUi, m_fPlayEffectShowUiTime, (object obj) => 
                {
                    CommonDesigner.SetObjectVisable(m_uiPlayAntiqueEffectHideUiSwitch,true);
                }, TimeCallBack.E_Style.Normal);

                //加载新的特效
                if (m_objAntiqueQualityEffectRoot != null)
                {
                    // Maps the item's quality to a UI effect id. The quality comment on each case
                    // names the colour.
                    switch ((E_Quality)aAntiqueItemInfo.nQuality)
                    {
                        case E_Quality.E_Quality_Blue:
                            {
                                m_nEffectId = 91101075;//蓝色
                            }
                            break;
                        case E_Quality.E_Quality_Green:
                            {
                                m_nEffectId = 91101076;//绿色
                            }
                            break;
                        case E_Quality.E_Quality_Orange:
                            {
                                m_nEffectId = 91101073;//橙色
                            }
                            break;
                        case E_Quality.E_Quality_Purple:
                            {
                                m_nEffectId = 91101077;//紫色
                            }
                            break;
                        case E_Quality.E_Quality_Red:
                            {
                                m_nEffectId = 91101074;//红色
                            }
                            break;
                        default:
                            break;
                    }
                    // The effect loads under the root with the id left in m_nEffectId.
                    LoadUiEffect(m_nEffectId, m_objAntiqueQualityEffectRoot.transform, ref m_bAntiqueQualityEffectKey);
                }

                //设置古董详情界面
                if (m_uiAntiqueNameLabel != null)
				{
                    m_uiAntiqueNameLabel.text = TxtData.GetItemNameFormatedByQuality(aAntiqueItemInfo.nQuality, aAntiqueItemInfo.GetName());
				}

				// Integrity is scaled to a whole percentage before a colour format is picked. For
				// example, 0.856 becomes 85 because the int cast truncates. The result is used as
				// the format string for the integrity caption below.
				string fontColor = ToolsForUI.GetColorByNum((int)(aAntiqueItemInfo.VisibleInfo.m_fIntegrity*100));
				if(m_uiAntiqueIntegrity != null)
				{
					m_uiAntiqueIntegrity.text = m_uiQuickAntiqueLogic.MoudlePlay.LogicAntique.GetAntiqueCompletion(aAntiqueItemInfo.VisibleInfo.m_fIntegrity);
				}
				if(m_uiAntiqueIntegrityText != null)
				{
					m_uiAntiqueIntegrityText.text = string.Format(fontColor,CTools.GetTextByStrID(90156643));
				}

				if(m_uiAntiqueMoney != null && aAntiqueItemInfo.VisibleInfo != null)
				{
					// The displayed value is computed by the antique module from the visible price
					// value and the item, not read straight from the data.
					int nMoney = m_uiQuickAntiqueLogic.MoudlePlay.LogicAntique.GetAntiqueMoney(aAntiqueItemInfo.VisibleInfo.nAntiquePriceValue, aAntiqueItemInfo);
					m_uiAntiqueMoney.text = nMoney.ToString();
				}
				
				if(m_uiAntiqueIcon != null)
				{
					SetIcon(m_uiAntiqueIcon, aAntiqueItemInfo.aModelData.icon, null, false);
				}

				if(m_uiAntiqueBg != null){
					SetQualityIcon(m_uiAntiqueBg, aAntiqueItemInfo.aModelData.quality);
				}
			}
		}

	    private void OnModelFinish()
	    {
		    
	    }

        /// <summary>
        /// 更告古董信息
        /// </summary>
        /// <param name="iTarget"></param>
        private void OnRefeshShowAntiqueInfo(object iTarget)
        {
            // Same request as ClickMyBack. The event then carries the new item back.
            m_uiQuickAntiqueLogic.ShowNextAntique();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
		{
			// Tears down in this order: model, effect, timers, event subscription, logic
			// reference, and finally the base release.
			if(m_aAntiqueStands != null)
			{
				m_aAntiqueStands.Destroy();
				m_aAntiqueStands = null;
			}
            if (m_objAntiqueQualityEffectRoot != null)
            {
                // Uses the id and flag saved by Setup, so the removed effect is the one that was
                // loaded.
                RemoveUiEffect(m_nEffectId, m_objAntiqueQualityEffectRoot.transform, ref m_bAntiqueQualityEffectKey);
            }
            m_nEffectId = 0;
            // Stops delayed model or UI callbacks from running after release.
            TimeCallBack.StopAllSelf(objShowModel);
            TimeCallBack.StopAllSelf(objShowUi);
            TimeCallBack.StopAllSelf(this);
			if(m_uiQuickAntiqueLogic != null)
			{
				m_uiQuickAntiqueLogic.EventOnRefreshAntique -= OnRefreshAntique;
			}
			m_uiQuickAntiqueLogic = null;
			base.Release();
		}

        /// <summary>
        /// 点击古董物品的处理
        /// </summary>
        private UiQuickAntiqueShowLogic.E_QuickAntiqueBtnType eType;
        /// <summary>
        /// eType is whatever the last Setup chose: repair or assessment.
        /// </summary>
        private void OnClickQuickAntieDetail(GameObject go)
        {
            m_uiQuickAntiqueLogic.OpenAntiqueAppraisal(eType);
        }
    }
}
