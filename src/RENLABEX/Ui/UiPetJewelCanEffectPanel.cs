/*
 * Fills one pet name label from the info's string id and wraps it in one of two NGUI color tags,
 * chosen by PetUnLock; a null info leaves the label unchanged.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiPetJewelCanEffectPanel : NGUIPanelBase
	{
		[Tooltip("鬼宠名字")]
		[SerializeField] private UILabel m_lab_PetName = null;

		public override void Init()
		{
			base.Init();
		}

		public void SetData(JewelPetEffectInfo info)
		{
			if(info != null)
			{
				string strPetName = global::CTools.GetTextByStrID(info.petName);
				// 名字
				if (m_lab_PetName != null)
				{
					if (info.PetUnLock)
					{
						m_lab_PetName.text = "[ced7fd]" + strPetName + "[-]";
					}
					else
					{
						m_lab_PetName.text = "[A3A6B9FF]" + strPetName + "[-]";
					}
				}
			}
		}
	}

}
