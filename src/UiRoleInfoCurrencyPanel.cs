/*
 * Drives one currency entry of the role info bar: its name, icon and count, a press-and-hold tip,
 * and an optional add button. Setup fills the entry from an item record and the player's role
 * info, with a different count format for certain item ids. A press on the collider starts a 0.2
 * second timer that raises EventShowCurrencyNum with true. Release of the press or the start of a
 * drag cancels the timer and raises it with false. The add button raises EventAddCurrencyClick
 * with the item id, and Release clears both delegates.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX;

/// <summary>
/// 资源UI 信息管理
/// </summary>
public class UiRoleInfoCurrencyPanel : UiItemCommonPanelBase
{
    /// <summary>
    /// 界面自身 Script 
    /// </summary>
    public UiRoleInfoCurrencyPanel m_uiRoleInfoCurrencyPanel;

    /// <summary>
    /// 资源控件名字
    /// </summary>
    public UILabel m_uiRoleInfoCurrencyName;
    /// <summary>
    /// 资源控件数量
    /// </summary>
    public UILabel m_uiRoleInfoCurrencyCount;
    /// <summary>
    /// 资源图片
    /// </summary>
    public UISprite m_uiRoleInfiCurrencySprite;

    /// <summary>
    /// 等级黑色图片
    /// </summary>
    public UISprite m_uiRoleInfoBlackSprite;
    /// <summary>
    /// 等级黄色图片
    /// </summary>
    public UISprite m_uiRoleInfoLightSprite;
    
    /// <summary>
    /// 碰撞体
    /// </summary>
    public GameObject m_objRoleInfoCurrencyBox;

    /// <summary>
    /// 新添加功能按钮
    /// </summary>
    [Header("新加功能UI")]
    [SerializeField]
    [Tooltip("添加跳转界面的按钮")]
    private GameObject m_objAddCurrencyBtnCollider;

    /// <summary>
    /// Subscribers receive the entry itself and whether its tip should be shown (true) or hidden
    /// (false).
    /// </summary>
    public delegate void DelegateShowCurrencyNum(UiRoleInfoCurrencyPanel uiRoleInfoCurrencyPanel,bool bIsShow);

    public DelegateShowCurrencyNum EventShowCurrencyNum; 

    public delegate void DelegateAddCurrencyClick(int id);

    public DelegateAddCurrencyClick EventAddCurrencyClick;

    /// <summary>
    /// This mirrors the last press state, so it is true while the collider is held down.
    /// </summary>
    private bool m_bIsShow = false;

    private ItemBaseData m_aItemBaseData = null;

    public ItemBaseData ItemData
    {
        get{ return m_aItemBaseData;}
    }

    public bool IsShow
    {
        get { return m_bIsShow; }
    }

    public override void Init()
    {
        base.Init();
        //资源内容的点击
        if (m_objRoleInfoCurrencyBox != null)
        {
            // The handlers are assigned with =, so any handlers already set on this collider's
            // listener are replaced.
            UIEventListener.Get(m_objRoleInfoCurrencyBox).onPress = OnPressCurrency;
            UIEventListener.Get(m_objRoleInfoCurrencyBox).onDragStart = OnDragStartCurrency;
        }
    }

    /// <summary>
    /// 拖拽资源
    /// </summary>
    /// <param name="go"></param>
    private void OnDragStartCurrency(GameObject go)
    {
        HideCurrencyTipPanel(false);
    }

    /// <summary>
    /// 按下资源碰撞体
    /// </summary>
    /// <param name="go"></param>
    /// <param name="bPress"> 判断是按下还是弹起 </param>
    private void OnPressCurrency(GameObject go, bool bPress)
    {
        if (m_objRoleInfoCurrencyBox == null)
            return;
        m_bIsShow = bPress;
        if (bPress == true)
        {
            // The timer is owned by the collider object, so restarting and cancelling it affect
            // only this entry's delay.
            TimeCallBack.StopAllSelf(m_objRoleInfoCurrencyBox);
            TimeCallBack.BeginForNormalCallBack(m_objRoleInfoCurrencyBox, 0.2f, ShowCurrencyTipPanel);
        }
        else
        {
            HideCurrencyTipPanel(false);
        }
    }

    /// <summary>
    /// 显示资源tip数值面板
    /// </summary>
    private void ShowCurrencyTipPanel(object iTarget)
    {
        HideCurrencyTipPanel(true);
    }

    /// <summary>
    /// 隐藏tip数值面板
    /// </summary>
    /// <param name="bIsShow"></param>
    private void HideCurrencyTipPanel(bool bIsShow)
    {
        if (EventShowCurrencyNum != null)
        {
            // Showing only raises the event. Hiding also cancels the pending timer first, so a
            // quick tap never shows the tip. When no subscriber exists, nothing happens, including
            // the cancel.
            if (bIsShow)
            {
                EventShowCurrencyNum(this, true);
            }
            else
            {
                TimeCallBack.StopAllSelf(m_objRoleInfoCurrencyBox);
                EventShowCurrencyNum(this, false);
            }
        }
    }

    /// <summary>
    /// 设置资源信息
    /// </summary>
    /// <param name="uiRoleInfoLogic"></param>
    /// <param name="aItemBase"></param>
    public void Setup(int i, UiBagLogic uiRoleInfoLogic, ItemBaseData aItemBase)
    {
        // With a null logic or a null item the method returns early, so the entry keeps whatever
        // it showed before.
        if (uiRoleInfoLogic == null)
            return;
        if (aItemBase != null)
        {
            if (m_uiRoleInfoLightSprite != null)
            {
                m_uiRoleInfoLightSprite.gameObject.SetActive(false);
            }
            if (m_uiRoleInfoBlackSprite != null)
            {
                m_uiRoleInfoBlackSprite.gameObject.SetActive(true);
            }
            m_aItemBaseData = aItemBase;
            if (m_uiRoleInfoCurrencyName != null)
            {
                m_uiRoleInfoCurrencyName.text = aItemBase.name;
            }
            //隐藏添加功能碰撞体
            if (m_objAddCurrencyBtnCollider != null)
            {
                // The add button is hidden first for every item and re-enabled only in the two
                // branches for the ids marked 体力 and 耐力 below.
                m_objAddCurrencyBtnCollider.SetActive(false);                
            }

            //数量（需要数量类型转换）
            if (m_uiRoleInfoCurrencyCount != null)
            {
                CRoleInfo aRoleInfo = uiRoleInfoLogic.MoudlePlay.RoleInfo;

                if (aItemBase.iId == 50000008)
                {
                    m_uiRoleInfoCurrencyCount.text = aRoleInfo.Contribution.ToString();
                }
                else if (aItemBase.iId == 50000010)// 体力
                {
                    //数量
                    if (m_objAddCurrencyBtnCollider != null)
                    {
                        m_objAddCurrencyBtnCollider.SetActive(true);
                        UIEventListener.Get(m_objAddCurrencyBtnCollider).onClick = OnClickAddCurrency;
                    }

                    CPlayerSelfSprite aPlayer = uiRoleInfoLogic.MoudlePlay.World.Self;
                    int iPhysical = 0;
                    if (aPlayer != null)
                    {
                        // The cap is 0 when the world has no Self player, so any positive Vitality
                        // then appears over the cap.
                        iPhysical = (int)aPlayer.MechPropertyFight[CPropertyFightMechanism.TPropertyType.EnumPropertyPhysicalMax];
                    }
                    var iActualPhysical = aRoleInfo.Vitality.ToString();
                    if (aRoleInfo.Vitality > iPhysical)
                    {
                        // Values above the cap are wrapped in NGUI colour markup. For example,
                        // Vitality 130 with a cap of 120 shows the marked 130 followed by "/120".
                        iActualPhysical = "[fe4366]" + iActualPhysical + "[-]";
                    }
                    m_uiRoleInfoCurrencyCount.text = iActualPhysical + "/" + iPhysical.ToString();
                }
                else if (aItemBase.iId == 50000023)// 耐力
                {
                    //数量
                    if (m_objAddCurrencyBtnCollider != null)
                    {
                        m_objAddCurrencyBtnCollider.SetActive(true);
                        UIEventListener.Get(m_objAddCurrencyBtnCollider).onClick = OnClickAddCurrency;
                    }
                    var iActualStamina = string.Empty;
                    // This branch shows the role's Physical value against EnumPropertyStaminaMax,
                    // using the same over-cap colouring as the branch above.
                    var iStamina = aRoleInfo.Physical;
                    iActualStamina = iStamina.ToString();
                    CPlayerSelfSprite aPlayer = uiRoleInfoLogic.MoudlePlay.World.Self;
                    int iShowMax = 0;
                    if (aPlayer != null)
                    {
                        iShowMax = (int)aPlayer.MechPropertyFight[CPropertyFightMechanism.TPropertyType.EnumPropertyStaminaMax];
                    }
                    if (iStamina > iShowMax)
                    {
                        iActualStamina = "[fe4366]" + iStamina.ToString() + "[-]";
                    }
                    m_uiRoleInfoCurrencyCount.text = iActualStamina + "/" + iShowMax.ToString();
                }
                else if (aItemBase.iId == 50000206)
                {
                    //数量
                    m_uiRoleInfoCurrencyCount.text = aRoleInfo.GetCurrencyNum(CTools.GetCurrencyType(aItemBase.iId)) + "/" + GameConfigData.Get().uniontreasury_carry_limit;
                }
                else
                {
                    // For any other id, the count comes from GetCurrencyNum using the currency
                    // type that CTools maps from the item id.
                    m_uiRoleInfoCurrencyCount.text = aRoleInfo.GetCurrencyNum(CTools.GetCurrencyType(aItemBase.iId)).ToString();
                }

            }
            if (m_uiRoleInfiCurrencySprite != null)
            {
                //图片
                SetIcon(m_uiRoleInfiCurrencySprite, aItemBase.icon);
            }
        }
    }


    /// <summary>
    /// 点击界面碰撞器
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickAddCurrency(GameObject obj)
    {
        if (EventAddCurrencyClick != null)
        {
            // This is bound only in the branches that set m_aItemBaseData first, so the id is the
            // one shown when the button was enabled.
            EventAddCurrencyClick(m_aItemBaseData.iId);
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public override void Release()
    {
        // The delegates are cleared before the base release so that no outside listener stays
        // referenced or is called after release.
        EventShowCurrencyNum = null;
        EventAddCurrencyClick = null;
        base.Release();
    }
}
