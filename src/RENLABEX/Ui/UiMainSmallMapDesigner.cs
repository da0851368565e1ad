/*
 * Drives the small Rader-type map panel. Init binds its UiMapPanel, wires the click that opens the
 * detail map, and hooks a single scene-name refresh to three events: the logic's map-change event
 * and both line-state events on LogicVLine. The scene-name label is rebuilt from the WorldData of
 * the current world whenever one of those events fires, and once during Init. If the player's own
 * entity already exists at Init, OnSelfEnterScene runs at once to set the map's scale and
 * contents. Release mirrors Init: it removes each handler Init added and switches the map to
 * BigMap before releasing it.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    // 各个地图界面驱动类
    [BomberUiPanelEditor]
    public class UiMainSmallMapDesigner : NGUIDesignerBase
    {
        public UiMapPanel m_aUiMap;
		
		[SerializeField, Header("打开详情地图")]
        private GameObject m_objOpenDetial;

		private UiMainSmallMapLogic m_iUiLogic;

		[SerializeField, Tooltip("场景名字")]
		public UILabel m_aSceneName;
        
		// 逻辑绑定
        public override void Init()
        {
            // UiLogic is cast without a check, so this designer must be paired with a
            // UiMainSmallMapLogic, and any other type throws here.
            m_iUiLogic = (UiMainSmallMapLogic)UiLogic;

            AddClickEvent(m_objOpenDetial, OnChangeToDetial);
			if (m_aUiMap != null)
			{
				// These fields are assigned before m_aUiMap.Init() so they are already in place
				// when that call runs.
				m_aUiMap.UiLogic = UiLogic;
				m_aUiMap.MoudlePlay = m_iUiLogic.MoudlePlay;
				m_aUiMap.MapType = UiMapPanel.E_MapType.Rader;
				m_aUiMap.Init();
			}
            
			m_iUiLogic.EventChangingMapCall += EventChangingMapCall;
			m_iUiLogic.EventHide += Hide;

            // Handles the case where the player entity existed before this panel was created, so
            // the map is set up without waiting for a later enter-scene call.
            if(m_iUiLogic.MoudlePlay.World != null && m_iUiLogic.MoudlePlay.World.Self != null)
            {
                OnSelfEnterScene();
            }

            m_iUiLogic.MoudlePlay.LogicVLine.EventLineStateRefresh += EventChangingMapCall;
            m_iUiLogic.MoudlePlay.LogicVLine.EventLineStateUpData += EventChangingMapCall;
            // Fills the label right away rather than leaving it empty until one of the subscribed
            // events fires.
            EventChangingMapCall();
            base.Init();
        }
		// 打开详情地图
        private void OnChangeToDetial(GameObject go)
        {
            m_iUiLogic.OpenDetial();
        }
			
        private void EventChangingMapCall()
        {
		    WorldData mWorldData = null;
			// TryGetValue leaves mWorldData null when CurWorldId has no entry, and in that case
			// the label keeps its previous text.
			AData<WorldData>.Dict.TryGetValue(m_iUiLogic.MoudlePlay.CurWorldId, out mWorldData);
			if (mWorldData != null)
            {
				if (m_aSceneName != null)
				{   
					// A line suffix is added only when world_type is 1 and the current line is at
					// least 1; other world types, and lines of 0 or below, show just the name. For
					// example, with m_nCurrVLine 2 the text is the name, then the getColor prefix,
					// then "(" plus the localised text formatted with 2, then ")".
					if (mWorldData.world_type != 1)
					{   
						m_aSceneName.text = mWorldData.name;
					}
					else if (m_iUiLogic.MoudlePlay.LogicVLine.m_nCurrVLine >= 1)
					{
						m_aSceneName.text = mWorldData.name + getColor() + "(" + CTools.GetTextByStrID(90098950, m_iUiLogic.MoudlePlay.LogicVLine.m_nCurrVLine) + ")";
					}
					else
					{
						m_aSceneName.text = mWorldData.name;
					}
				}
			}
        }

        /// <summary>
        /// Turns m_nVLineState into "[c]" followed by localised text. States 1, 2 and 3 each use
        /// their own text ID, and any other value falls back to the same text as state 1.
        /// </summary>
        private string getColor()
        {
            string Color = string.Empty;
            switch (m_iUiLogic.MoudlePlay.LogicVLine.m_nVLineState)
            {
                case 1:
                    Color = "[c]" + CTools.GetTextByStrID(90098953);
                    break;
                case 2:
                    Color = "[c]" + CTools.GetTextByStrID(90098952);
                    break;
                case 3:
                    Color = "[c]" + CTools.GetTextByStrID(90098951);
                    break;
                default:
                    Color = "[c]" + CTools.GetTextByStrID(90098953);
                    break;
            }
            return Color;
        }

        /// <summary>
        /// Handler for the logic's EventHide; its bool goes straight to the scene-hide tween.
        /// </summary>
        private void Hide(bool key)
        {
            SetHideSceneTween(key);
        }

		
		/// <summary>
		/// 玩家进入场景后
		/// </summary>
		public override void OnSelfEnterScene()
        {
			base.OnSelfEnterScene();

			if(m_aUiMap != null)
			{
				// The scale is set before Setup. It comes from GetSmallMapScale, so it is 0.6 when
				// the world has no usable small_scaling_small.
				m_aUiMap.InitScale = GetSmallMapScale(m_iUiLogic.WorldId);
				m_aUiMap.Setup(m_iUiLogic.WorldId);
				m_aUiMap.SetSameCampAndEnemyInMapDisplay();
			}
        }

		// 逻辑解绑
        public override void Release()
        {
            if(m_aUiMap != null)
            {
                m_aUiMap.MapType = UiMapPanel.E_MapType.BigMap;
                m_aUiMap.Release();
            }
            m_iUiLogic.EventChangingMapCall -= EventChangingMapCall;

            m_iUiLogic.MoudlePlay.LogicVLine.EventLineStateRefresh -= EventChangingMapCall;
            m_iUiLogic.MoudlePlay.LogicVLine.EventLineStateUpData -= EventChangingMapCall;

			m_iUiLogic.EventHide -= Hide;
            base.Release();
        }

        public override void ShowFinished()
        {
            // When the logic asks to skip animation, each non-null tweener is sampled at factor 1
            // with the finished flag set, which jumps it to its end state. In that case the base
            // ShowFinished is not called.
            if (m_iUiLogic != null && m_iUiLogic.UnPlayAnimator)
            {
                if (ArrTweener != null && ArrTweener.Count > 0)
                {
                    for (int i = 0; i < ArrTweener.Count; i++)
                    {
                        if (ArrTweener[i] != null)
                        {
                            ArrTweener[i].Sample(1f, true);
                        }
                    }
                }
            }
            else
            {
                base.ShowFinished();
            }
        }
		
		// 点击小地图外侧图片打开地图
		[BomberUiMethodEditor]
		public void ClickMe()
		{
			// Does nothing when Init has not yet set the logic.
			if(m_iUiLogic != null)
				m_iUiLogic.OpenMap();
		}
		
		private float GetSmallMapScale(int nWorldId)
		{
			WorldData mWorldData;
			// Returns the configured value only when the world exists and its value is positive,
			// so an entry of 0 or below falls through to the 0.6 default.
			if(AData<WorldData>.Dict.TryGetValue(nWorldId, out mWorldData) && mWorldData != null && mWorldData.small_scaling_small > 0)
			{
				return mWorldData.small_scaling_small;
			}

			return 0.6f;
		}
    }
}
