/*
 * Map icon for an NPC whose picture depends on task state. Setup accepts either a CNpcSprite or an
 * integer NPC ID, and an ID is resolved to a live sprite through the world when one exists. With a
 * sprite, the icon tracks its position through a repeating TimeCallBack and redraws when the
 * sprite raises EventUpdateTaskIcon; with only an ID, the icon stays where base setup put it.
 * SetMidMapIconId picks a task-state icon from SourceData, falls back to the NPC's own map icon,
 * and hides the component when neither gives a path. Release unhooks the task event and stops the
 * timer before the base release.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Map;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	/// <summary>
	/// NPC地图控制
	/// </summary>
	public class UiMapComponetNpcPanel : UiMapComponetPanel
	{
        private CNpcSprite m_aNpcSprite = null;

		public override void OnInit()
		{
			base.OnInit();
		    SetDepth(90);
		}

        public override void Release()
        {
            if (m_aNpcSprite != null)
            {
                // The unsubscribe has to happen before ClearRoamSprite, because that call nulls
                // the only reference to the sprite.
                m_aNpcSprite.EventUpdateTaskIcon -= OnTaskUpdate;
            }
            ClearRoamSprite();
            base.Release();
        }

        private void Setup(MapComponetConfig aConfig,int nNpcId)
        {
            // Static path: there is no sprite, timer or event, and the icon type comes from
            // LogicTask.
            base.Setup(aConfig);
            SetMidMapIconId(nNpcId);
        }

        private void Setup(MapComponetConfig aConfig, CNpcSprite aNpcSprite)
        {
            // This clears any earlier sprite and its timer before a new one is bound, so repeated
            // setups do not stack callbacks. It also removes the earlier sprite's task-icon
            // handler.
            if (m_aNpcSprite != null)
                m_aNpcSprite.EventUpdateTaskIcon -= OnTaskUpdate;
            ClearRoamSprite();
            base.Setup(aConfig);
            // A null sprite, or one without TemplateData, leaves the component after base setup
            // with no icon set and no timer started.
            if (aNpcSprite == null || aNpcSprite.TemplateData == null)
                return;
            SetMidMapIconId(aNpcSprite.TemplateData.iId,aNpcSprite.m_nShowType);
            m_aNpcSprite = aNpcSprite;
            m_aNpcSprite.EventUpdateTaskIcon += OnTaskUpdate;
            // Places the icon once straight away, then registers OnMoveSync with TimeCallBack
            // using this as owner, which is how ClearRoamSprite's StopAllSelf can cancel it later.
            OnMoveSync(this);
            TimeCallBack.BeginForNormalCallBack(this, 0, OnMoveSync);
        }

	    private void OnTaskUpdate(int type)
	    {
	        if (m_aNpcSprite != null)
	        {
	            // The event's type is used directly as the show type, so the LogicTask lookup is
	            // skipped.
	            SetMidMapIconId(m_aNpcSprite.TemplateData.iId,type);
	        }
	    }

        private void ClearRoamSprite()
        {
            TimeCallBack.StopAllSelf(this);
            m_aNpcSprite = null;
        }

        private void OnMoveSync(object iTarget)
        {
            // The icon is repositioned only while it is active in the hierarchy and the map is
            // Rader; on other map types this timer does not move it.
            if (gameObject.activeInHierarchy && MapPanel != null && MapPanel.MapType == RENLABEX.Ui.UiMapPanel.E_MapType.Rader)
            {
                Vector3 v3MapPosition = Vector3.zero;
                // When MapConfig has no instance, v3MapPosition stays zero and the icon is placed
                // at that point.
                if (null != RENLABEX.Map.MapConfig.Instance)
	                RENLABEX.Map.MapConfig.Instance.ToServer(m_aNpcSprite.Position, ref v3MapPosition);
                MapPanel.SetupComponetPos(this, v3MapPosition);
            }
        }

        public void Setup(MapComponetConfig aConfig, object objPara)
        {
            if (objPara is CNpcSprite)
            {
                Setup(aConfig, objPara as CNpcSprite);
            }
            else
            {
                // Any objPara that is not a sprite is unboxed as an int, so other types throw an
                // InvalidCastException. An ID with no live sprite falls back to the static setup.
                CNpcSprite aNpcSprite = MapPanel.MoudlePlay.World.GetNpcSprite((int) objPara);
                if (aNpcSprite != null)
                    Setup(aConfig, aNpcSprite);
                else
                {
                    Setup(aConfig, (int)objPara);
                }
            }
        }

        private void SetMidMapIconId(int nNpcId, int type = -1)
        {
            SourceData pSourceContent = null;
	        int nShowType = 0;
	        // -1 means no type was given, so the type is read from LogicTask.GetTaskIconType.
	        if (type == -1)
	        {
	            nShowType = MapPanel.MoudlePlay.LogicTask.GetTaskIconType(nNpcId, null);
	        }
	        else
	        {
	            nShowType = type;
	        }
            
            // Show types 1, 2 and 3 each map to their own SourceData entry. Any other type, or an
            // entry missing from the table, leaves pSourceContent null and sends the code to the
            // NpcData fallback.
            if (nShowType == 1)
            {
	            AData<SourceData>.Dict.TryGetValue(91201245,out pSourceContent);
            }

	        if (nShowType == 2)
            {
	            AData<SourceData>.Dict.TryGetValue(91201243,out pSourceContent);
            }

	        if (nShowType == 3)
            {
	            AData<SourceData>.Dict.TryGetValue(91201244,out pSourceContent);
            }

            string strNpcIcon = string.Empty;
            if (pSourceContent == null)
            {
                NpcData mNpcData = null;
                if (AData<NpcData>.Dict.TryGetValue(nNpcId, out mNpcData))
                {
                    strNpcIcon = mNpcData.icon_onmap;
                }
            }
            else
            {
                strNpcIcon = pSourceContent.SourcePath;
            }

            // An empty path hides the whole component rather than showing a blank icon.
            if (!string.IsNullOrEmpty(strNpcIcon))
            {
                SetActive(true);
                SetIcon(m_uiSpriteIcon, strNpcIcon, null, true);
            }
            else
            {
                SetActive(false);
            }
        }
	}
}
