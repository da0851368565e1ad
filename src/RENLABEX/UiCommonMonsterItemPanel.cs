/*
 * Shows a monster's icon and, when it is clicked, opens the monster tip for that monster through
 * the given CMoudlePlay.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX
{
	namespace Ui
	{
		public class UiCommonMonsterItemPanel : NGUIPanelBase
		{
			public UISprite uiSpriteMonster;
			public GameObject m_objBack;
			CMoudlePlay m_iMoudlePlay;
			MonsterData m_aMonsterData;
			public override void Init()
			{
				base.Init();
			}

			public override void Release()
			{
				m_iMoudlePlay = null;
				base.Release();
			}

			/// <summary>
			/// The click handler is set only when the sprite, the data and its icon are all
			/// present; without a CMoudlePlay the click does nothing.
			/// </summary>
			public void SetData(MonsterData aData, CMoudlePlay iMoudlePlay = null)
			{
				m_iMoudlePlay = iMoudlePlay;
				m_aMonsterData = aData;
				if (null != uiSpriteMonster && null != aData &&null != aData.icon)
				{
					SetIcon(uiSpriteMonster, aData.icon, null, false);
					UIEventListener.Get(m_objBack).onClick = OnClickMonster;
				}
			}

			void OnClickMonster(GameObject go)
			{
				if (null != m_iMoudlePlay)
				{
					m_iMoudlePlay.MonsterTipLogic.OpenWithMonsterData(m_aMonsterData);
				}
			}
		}
	}
}
