/*
 * One action button in the menu list. SetData stores the action type, sets the label from the
 * logic's text id and hooks the click, which calls ExecuteAction with that type. Release unhooks
 * the click and drops the logic reference.
 */
using UnityEngine;

public class UiMenuListItem : RENLABEX.Ui.NGUIPanelBase
{
	public UILabel m_uiLabelButtonName;
	public UIButton m_uiButton;

	private UiMenuListLogic m_uiLogic;
	/// <summary>
	/// Max until SetData runs; before then a click does nothing because m_uiLogic is still null.
	/// </summary>
	private E_MenuButtonListItemType m_eMenuItemType = E_MenuButtonListItemType.Max;

	public void SetData(E_MenuButtonListItemType eMenuItemType)
	{
		// UiLogic must already be assigned by the caller.
		m_uiLogic = (UiMenuListLogic)UiLogic;
		m_eMenuItemType = eMenuItemType;

		if (m_uiLabelButtonName != null && m_uiLogic != null) 
        {
			m_uiLabelButtonName.text = CTools.GetTextByStrID(m_uiLogic.GetMenuListButtonTxtId(eMenuItemType));
		}

        if (m_uiButton != null)
        {
            UIEventListener.Get(m_uiButton.gameObject).onClick += OnButtonClick;
        }
	}

    public override void Release()
    {
        if (m_uiButton != null)
        {
            UIEventListener.Get(m_uiButton.gameObject).onClick -= OnButtonClick;
        }

        m_uiLogic = null;

        base.Release();
    }

    private void OnButtonClick(GameObject go)
    {
        if (m_uiLogic != null)
        {
            m_uiLogic.ExecuteAction(m_eMenuItemType);
        }
    }
}
