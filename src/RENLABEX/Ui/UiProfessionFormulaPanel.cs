/*
 * Draws one formula entry in a profession list and reports clicks on it. SetItem reads the
 * formula's template, the product's item data and the current profession level to fill in the
 * name, icon, quality frames, recommend mark and lock state. It then picks a status text by
 * checking, in order, the level requirement, material costs and currency costs, and stops at the
 * first one that is not met. A click passes the stored formula to OnClickEvent, which the list
 * owner supplies.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using LiteCommon;


namespace RENLABEX.Ui{
	public class UiProfessionFormulaPanel : NGUIPanelBase {



		[SerializeField,Tooltip("图标")]
		private RenlabexUISprite icon;
		[SerializeField,Tooltip("背景")]
		private UISprite background;
		[SerializeField,Tooltip("品质框")]
		private UISprite quality;
		[SerializeField,Tooltip("名称文本框")]
		private UILabel nameLabel;
		[SerializeField,Tooltip("数量文本框")]
		private UILabel numLabel;
		[SerializeField,Tooltip("状态文本框")]
		private UILabel stateLabel;
		[SerializeField,Tooltip("锁对象")]
		private GameObject lockObj;
		[SerializeField,Tooltip("推荐标")]
		private GameObject recommendObj;
		[SerializeField,Tooltip("选中标")]
		private GameObject selectedObj;
		[SerializeField,Tooltip("拖动区")]
		private UIDragScrollView dragScrollView;
		[Header("事件挂点")]
		[SerializeField,Tooltip("点击整块事件")]
		private GameObject clickBtn;

		[Header("特效挂点")]
		[SerializeField,Tooltip("新配方挂点")]
		private GameObject newEffHook;




		

		private UiProfessionDetailLogic m_logic;
		private ProfessionFormulaInfo info;

		public System.Action<ProfessionFormulaInfo> OnClickEvent;

		public override void Init ()
		{
			m_logic = (UiProfessionDetailLogic)UiLogic;
			// The serialized clickBtn is replaced by this object, so the whole entry is clickable
			// and the null check always passes.
			clickBtn = gameObject;
			if(clickBtn != null){
				clickBtn.AddClickEvent(OnClickItem);
			}
			base.Init ();
		}

		public override void Release ()
		{
			// Clearing the handler keeps a reused entry from calling back into its previous owner.
			OnClickEvent = null;
			base.Release ();
		}


		/// <summary>
		/// SetItem needs Init to have run, because it uses m_logic, and it needs professionInfo to
		/// be set. It always clears the selection mark, so the owner must call SetSelected again
		/// afterwards.
		/// </summary>
		public void SetItem(ProfessionFormulaInfo info){
			this.info = info;
			if(selectedObj != null){
				selectedObj.SetActive(false);
			}
			if(nameLabel != null){
				nameLabel.text = CTools.GetTextByStrID(info.Template.name);
			}

			if(numLabel != null){
				numLabel.text = string.Empty;
			}
			ItemBaseData data;
			if(AData<ItemBaseData>.Dict.TryGetValue(info.Template.product_id.Key,out data)){
				SetIcon(icon,data.icon);
				SetQualityBgIcon(background,data.quality);
				SetQualityIcon(quality,data.quality);
			}else{
				BLog.E(this,"ERROR: 副职业配方产物不存在！Id = "+info.Template.product_id.Key);
			}

			if(recommendObj != null){
				bool recommend = false;
				// The formula is recommended when its id appears anywhere in the current level
				// template's recommend array.
				for (int i = 0; i < m_logic.professionInfo.LevelTemplate.recommend.Length; i++) {
					if(m_logic.professionInfo.LevelTemplate.recommend[i] == info.formulaId){
						recommend = true;
						break;
					}
				}
				recommendObj.SetActive(recommend);
			}

			if(lockObj != null){
				// The lock shows when the formula is inactive or above the current level, but
				// graying depends only on level. For example, with interest_level 5 and level 3,
				// the entry is locked, gray, and its text quotes 5.
				lockObj.SetActive(!info.actived || info.Template.interest_level > m_logic.professionInfo.level);
			}

			if(icon != null){
				icon.gray = info.Template.interest_level > m_logic.professionInfo.level;
			}

			if(stateLabel != null){
				if(info.Template.interest_level > m_logic.professionInfo.level){
					stateLabel.text = CTools.GetTextByStrID(90098528,info.Template.interest_level);
				}else{
					bool enough = true;
					//比较材料需求，和玩家身上同名物品的数量相加
					if(info.Template.para1Costs != null){
						for (int i = 0; i < info.Template.para1Costs.Length; i++) {
							int itemID = info.Template.para1Costs[i].Key;
							int count = info.Template.para1Costs[i].Value;
							var itemCount = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemID, true);
							if(itemCount < count){
								enough = false;
								stateLabel.text = CTools.GetTextByStrID(90098527);
								break;
							}
						}
					}

					if(enough){
						// gold_cost has no null check, unlike para1Costs, so templates must supply
						// an array.
						for (int i = 0; i < info.Template.gold_cost.Length; i++) {
							int itemID = info.Template.gold_cost[i].Key;
							int count = info.Template.gold_cost[i].Value;
							var itemCount = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemID, true);
							if(itemCount < count){
								// Only these two item IDs get their own message; a shortfall in
								// any other currency leaves the label's earlier text in place.
								if(itemID == 50000001){
									//比较金币需求
									stateLabel.text = CTools.GetTextByStrID(90098984);
								}else if(itemID == 50000010){
									//比较绑元需求
									stateLabel.text = CTools.GetTextByStrID(90098983);
								}
								enough = false;
								break;
							}
						}
					}

					if(enough){
						// This is reached only when every material and currency cost is covered.
						stateLabel.text = CTools.GetTextByStrID(90098526,string.Empty);
					}
				}
			}
		}

		public void SetScrollView(UIScrollView scrollView){
			if(dragScrollView != null){
				dragScrollView.scrollView = scrollView;
			}
		}

		/// <summary>
		/// This overrides the recommend state that SetItem worked out.
		/// </summary>
		public void SetRecommend(bool selected){
			if(recommendObj != null){
				recommendObj.SetActive(selected);
			}
		}

		void OnClickItem(GameObject go){
			if(OnClickEvent != null){
				// This sends the last formula passed to SetItem, or null if SetItem was never
				// called.
				OnClickEvent(info);
			}
		}


		public void SetSelected(bool selected){
			if(selectedObj != null){
				selectedObj.SetActive(selected);
			}
		}
	}

}
