/*
 * Shows a popup for another player. The header holds the head icon, job, title, guild, level,
 * power and VIP badge, and below it is one button per menu entry. Init hides the root object and
 * hooks the logic's waiting callback, its head-frame refresh event and the close area's click.
 * ShowFinished then shows the popup, rebuilds it from the logic's m_aMenuListInfo and refreshes
 * the head frame. Each rebuild tears down the previous buttons, creates fresh UiMenuListItem
 * prefabs under the table and stretches both backgrounds to fit them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiMenuListDesigner : RENLABEX.Ui.NGUIDesignerBase
{
    public UILabel m_uiLabelName;
    public UILabel m_uiLabelPower;
    public Transform m_TransClickArea;
    public UITable m_uiTable;
    public UISprite m_uiSpriteBg;
    public UISprite m_uiSpriteBg2;
    public Transform m_transMove;

    [SerializeField][Header("头像Icon")]
    private UISprite m_HeadIcon;

    [SerializeField][Header("玩家头像框")]
    private UISprite m_uiHeadFrameIcon;

    [SerializeField][Header("头衔")]
    private UISprite m_CampIcon;

    [SerializeField][Header("工会名称")]
    private UILabel m_UnionName;

    [SerializeField][Header("等级")]
    private UILabel m_LevelNum;

    [SerializeField][Header("职业")]
    private UILabel m_uiJobLabel;

    [SerializeField][Header("等待图")]
    private GameObject m_backgroudn_png;

    [SerializeField][Header("Vip图标")]
    private UISprite m_spVip;
	    
	//---------------------
	private UiMenuListLogic m_uiLogic;
	private MenuListInfo m_aMenuListInfo;
    /// <summary>
    /// Buttons made by the last OnShowMenuList. Each is released and handed to
    /// m_uiLogic.RemovePanel before the list is rebuilt or the designer is released.
    /// </summary>
    private List<UiMenuListItem> m_ltUiMenuButtonListItem = new List<UiMenuListItem>();

    public override void Init()
	{
        base.Init();

        // Stays hidden until ShowFinished has applied the data and calls SetActive(true).
        gameObject.SetActive (false);

		m_uiLogic = (UiMenuListLogic)UiLogic;

        // Lets the logic toggle the waiting image through WaitTingMsg; Release sets this back to
        // null.
        m_uiLogic.WaitTingMsg = WaitTingMsg;

        m_uiLogic.EventRefreshHeadFrame += RefreshHeadFrame;

        // The waiting image starts hidden and is shown only when the logic calls
        // WaitTingMsg(true).
        if(m_backgroudn_png!=null)
            m_backgroudn_png.SetActive (false);

        if (m_TransClickArea != null) 
        {
			UIEventListener.Get(m_TransClickArea.gameObject).onClick += OnClickClose;
		}
	}

    void WaitTingMsg(bool isShow)
    {
        if (m_backgroudn_png != null)
            m_backgroudn_png.SetActive(isShow);
    }

    private void RefreshHeadFrame()
    {
        if(m_uiHeadFrameIcon != null)
        {
            // The frame sprite is visible only for a nonzero HeadFrameId; zero hides it and skips
            // the table lookup.
            RENLABEX.Ui.CommonDesigner.SetObjectVisable(m_uiHeadFrameIcon, m_uiLogic.HeadFrameId == 0 ? false : true);

            if (m_uiLogic.HeadFrameId != 0)
            {
                RENLABEX.Data.HeadFrameData headFrameData = null;

                // If the id is missing from the HeadFrameData table, the sprite stays visible with
                // the icon it already had.
                if (LiteExtra.AData<RENLABEX.Data.HeadFrameData>.Dict.TryGetValue(m_uiLogic.HeadFrameId, out headFrameData) && headFrameData != null)
                {
                    SetIcon(m_uiHeadFrameIcon, headFrameData.headframe_chat_resource);
                }
            }
        }
    }

    public override void ShowFinished()
	{
		base.ShowFinished();

        gameObject.SetActive (true);

        // Reads the info from the logic on every show, so showing again rebuilds from the current
        // data.
        OnShowMenuList (m_uiLogic.m_aMenuListInfo);

        RefreshHeadFrame();
    }

    public override void Release()
	{
        m_uiLogic.WaitTingMsg = null;

        m_uiLogic.EventRefreshHeadFrame -= RefreshHeadFrame;

        if (m_TransClickArea != null) 
        {
			UIEventListener.Get(m_TransClickArea.gameObject).onClick -= OnClickClose;
		}

		if (m_uiLogic != null) 
        {
            // Each item is released before its object is removed, so its click handler is unhooked
            // first.
            for (int i = 0; i < m_ltUiMenuButtonListItem.Count; ++i)
            {
                if (m_ltUiMenuButtonListItem != null)
                {
                    m_ltUiMenuButtonListItem[i].Release();

                    m_uiLogic.RemovePanel(m_ltUiMenuButtonListItem[i].gameObject);
                }
            }
            m_ltUiMenuButtonListItem.Clear ();
		}

		base.Release();
    }
    
    /// <summary>
    /// Moves the popup to the info's world position unless bIsDefaultPosition is set; a position
    /// with x and y both zero also leaves it where it is.
    /// </summary>
    private void UpdateViewPosition()
    {
        if (m_aMenuListInfo != null && !m_aMenuListInfo.bIsDefaultPosition)
        {
            if(m_transMove != null)
            {
                Vector3 vPosition = m_aMenuListInfo.vPosition;
                if (vPosition.x != 0 || vPosition.y != 0)
                {
                    // The world position is applied first and then the background's local offset
                    // is subtracted, so the background lands on the point. For example, a
                    // background at local (100, -40) with a target at local (300, 200) gives (200,
                    // 240).
                    m_transMove.position = vPosition;

                    Vector3 vNewPosition = m_transMove.localPosition;
                    vNewPosition.x -= m_uiSpriteBg.transform.localPosition.x;
                    vNewPosition.y -= m_uiSpriteBg.transform.localPosition.y;

                    m_transMove.localPosition = vNewPosition;
                }
            }
        }
    }

	private void OnClickClose( GameObject go )
	{
        if (m_uiLogic != null) 
        {
	        // Passes Max, the same value UiMenuListItem holds before SetData assigns a type.
	        m_uiLogic.CloseMenuList(E_MenuButtonListItemType.Max);
        }
    }

	private void OnShowMenuList(MenuListInfo menuListInfo)
	{
        // Removes the old buttons first, so repeated shows do not stack duplicates in the table.
        for (int i = 0; i < m_ltUiMenuButtonListItem.Count; ++i) 
        {
			if (m_ltUiMenuButtonListItem != null)
			{
				m_ltUiMenuButtonListItem[i].Release();

				m_uiLogic.RemovePanel(m_ltUiMenuButtonListItem[i].gameObject);
			}
		}
		m_ltUiMenuButtonListItem.Clear ();

		m_aMenuListInfo = menuListInfo;

        // Runs after m_aMenuListInfo is replaced because UpdateViewPosition reads that field. With
        // a null info the position and header stay as they were and only the buttons are cleared.
        UpdateViewPosition();

        if (menuListInfo != null) 
        {
            if (m_HeadIcon != null)
            {
                RENLABEX.Data.RoleBase role = null;

                // If nCarrer is a RoleBase key, the icon comes from that role by sex and the job
                // label shows the role's name. Otherwise the info's own strIcon and tittle are
                // used. nRoleId 110 overrides the icon in both branches.
                if (LiteExtra.AData<RENLABEX.Data.RoleBase>.Dict.TryGetValue(menuListInfo.nCarrer, out role))
                {
                    //专属机器人
                    if (menuListInfo.nRoleId == 110)
                    {
                        SetIcon(m_HeadIcon, 91203504);                        
                    }
                    else
                    {
                        SetIcon(m_HeadIcon, role.GetHeadIconBySex (menuListInfo.eSex));
                    }

                    if (m_uiJobLabel != null)
                    {
                        m_uiJobLabel.text = role.oName;
                    }
                }
                else
                {
                    //专属机器人
                    if (menuListInfo.nRoleId == 110)
                    {
                        SetIcon(m_HeadIcon, 91203504);
                    }
                    else
                    {
                        SetIcon(m_HeadIcon, menuListInfo.strIcon);
                    }

                    if (m_uiJobLabel != null)
                    {
                        m_uiJobLabel.text = menuListInfo.tittle;
                    }
                }
            }

			// nCarrer values above 10000000 use the id-based honor icon; lower values use the
			// type-based one.
			if(menuListInfo.nCarrer > 10000000)
			{
				SetHonorIconByID(m_CampIcon, menuListInfo.HonorLevel, menuListInfo.nCarrer);
			}
			else
			{
            	SetHonorIconByType (m_CampIcon, menuListInfo.HonorLevel, menuListInfo.nCarrer);
			}
            

            if (m_UnionName != null)
            {
                if (!string.IsNullOrEmpty(menuListInfo.UnionName))
                {
                    m_UnionName.gameObject.SetActive(true);
                    m_UnionName.text = menuListInfo.UnionName;
                }
                else
                {
                    m_UnionName.gameObject.SetActive(false);
                }
            }

            if (m_LevelNum != null)
            {
                int _levelNum = 0;

                // GetOtherPlayerLevel fills _levelNum from LevelNum and PeakLevel, and its result
                // picks which of two text formats shows the number.
                bool ifResultNormal = RENLABEX.Ui.CommonLogicDesigner.GetOtherPlayerLevel(menuListInfo.LevelNum, menuListInfo.PeakLevel, ref _levelNum);
                if (ifResultNormal)
                {
                    m_LevelNum.text =
                        StringBuilderEx.Instance.Clean()
                            .Append(CTools.GetTextByStrID(90094665, _levelNum))
                            .Get();
                }
                else
                {
                    m_LevelNum.text = CTools.GetTextByStrID(90096443, _levelNum.ToString());
                }
            }
            
            if (m_uiLabelName != null) 
            {
                m_uiLabelName.text = menuListInfo.strRoleName;
            }

            if (m_uiLabelPower != null) 
            {
                // A power of -1 or below is shown as "???" instead of a number.
                m_uiLabelPower.text = (menuListInfo.nPower <= -1) ? "???" : (menuListInfo.nPower+string.Empty);
            }
			
			var menus = menuListInfo.GetMenuItems();
            if (menus != null && m_uiTable != null) 
            {
                // The background starts at 170 and grows by 55 at each even index whose button was
                // created. For example, five buttons add at i = 0, 2 and 4, giving 170 + 3 × 55 =
                // 335.
                float fBgInitHeight = 170f;

                for (int i = 0, max = menus.Count; i < max; i++) 
                {
                    if (m_uiLogic != null)
                    {
                        // Each entry gets its own prefab instance under the table. A null object,
                        // or one without UiMenuListItem, is skipped and not tracked.
                        GameObject itemGo = m_uiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_InteractionInfoWindow/InteractionInfo_button.prefab", m_uiTable.transform);

                        if (itemGo != null) 
                        {
                            UiMenuListItem item = itemGo.GetComponent<UiMenuListItem>();
                            if (item != null) 
                            {
                                // The local transform is reset so the table's Reposition alone
                                // decides where the button sits.
                                item.transform.localPosition = Vector3.zero;
                                item.transform.localRotation = Quaternion.identity;
                                item.transform.localScale = Vector3.one;
                                // UiLogic must be set before SetData, because SetData reads and
                                // casts it.
                                item.UiLogic = m_uiLogic;
                                item.SetData(menus[i]);
                                m_ltUiMenuButtonListItem.Add(item);

                                if (i % 2 == 0)
                                {
                                    fBgInitHeight += 55;
                                }
                            }
                        }
                    }
                }

                if (m_uiSpriteBg != null)
                {
                    m_uiSpriteBg.height = (int) fBgInitHeight;
                }

                if (m_uiSpriteBg2 != null)
                {
                    m_uiSpriteBg2.height = (int) fBgInitHeight;
                }

                // Lays out all the new buttons in one pass after they have been created.
                m_uiTable.Reposition();
            }

            if (m_spVip != null)
            {
                // The VIP badge is shown only when the level maps to a positive icon id; zero or
                // less hides it.
                int iVipIconId = RENLABEX.Data.VipData.GetIconIdByVipLv(menuListInfo.nVipLv);

                if (iVipIconId > 0)
                {
                    m_spVip.gameObject.SetActive(true);
                    SetIcon(m_spVip, iVipIconId);
                }
                else
                {
                    m_spVip.gameObject.SetActive(false);
                }
            }
        }
    }
}
