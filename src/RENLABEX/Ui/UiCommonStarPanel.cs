/*
 * Shows one member slot of a match result: a star, the member's name and a head icon chosen by
 * career and sex. SetUp(info) picks ON when the member accepted and OFF otherwise, then fills the
 * label and the icon. SetUp(type) stores the type in m_starType, which IsStarONState reads later.
 * ON and OFF both show the open sprite, greyed for OFF, and keep the off sprite hidden; UnShow
 * only hides the switch object.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiCommonStarPanel : NGUIPanelBase 
	{
		//整体的开关
		[SerializeField]
		[Tooltip("整体的开关")]
		public GameObject uiStarSwitch;

		//开启样式
		[SerializeField]
		[Tooltip("开启样式")]
		public RenlabexUISprite uiStarOpen; 

		//未开启样式
		[SerializeField]
		[Tooltip("未开启样式")]
		public UISprite uiStarOff;

		//特效挂点
		[SerializeField]
		[Header("特效挂点")]
		public GameObject uiEffect;

		//角色名称文本
		[SerializeField]
		[Header("角色名称文本")]
		public UILabel roleNameLabel;

		//角色头像
		[SerializeField]
		[Header("角色头像")]
		public UISprite roleHeadIcon;

		//状态图标
		[SerializeField]
		[Header("状态图标")]
		public UISprite stateIcon;

		bool EffectKey;

        private EStarShowType m_starType;
		public void SetUp(CMatchResultMemberInfo info)
		{
			if (info.accepted)
			{
				SetUp(EStarShowType.ON);
			}
			else
			{
				SetUp(EStarShowType.OFF);
			}

			if (roleNameLabel != null)
			{
				roleNameLabel.text = info.name;
			}

			RoleBase roleData;
			// An unknown career leaves the head icon unchanged, while the name is still set.
			if(AData<RoleBase>.Dict.TryGetValue (info.career,out roleData))
			{
				SetIcon(roleHeadIcon, roleData.GetHeadIconBySex(info.sex));
			}
		}

        public void SetUp(EStarShowType type)
        {
            // Stored before the switch, so any value, including UnShow, is what IsStarONState
            // compares against.
            m_starType = type;

            switch (type)
            {
                case EStarShowType.UnShow:
                    SetActive(this.uiStarSwitch, false);
                    
                    break;

                case EStarShowType.OFF:
                case EStarShowType.ON:
                    SetActive(this.uiStarSwitch, true);
					if (uiStarOpen != null)
					{
						uiStarOpen.gameObject.SetActive(true);
                    // Grey whenever the type is not ON; in this case branch that means OFF.
                    uiStarOpen.gray = (type != EStarShowType.ON);
                    }

                    if (uiStarOff != null)
                    {
                        uiStarOff.gameObject.SetActive(false);
                    }

                    break;
            }

        }

        public override void Release()
        {
            base.Release();
        }

        public bool IsStarONState()
        {
            return (m_starType == EStarShowType.ON);
        }

        private void SetActive(GameObject obj, bool bSwitch)
        {
            if (obj != null)
            {
                obj.SetActive(bSwitch);
            }
        }
	}	
}
