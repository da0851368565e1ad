/*
 * Represents one selectable cell in a selection grid, such as an instance difficulty, a match
 * difficulty or an adventure function. It holds the id the owner reads back through SelectId,
 * along with the lock state. Owners call Init first, then one of the Setup/SetUp overloads, and
 * listen on EventCommonTeamTarget, which fires with this panel on click. SetObjIsSelect swaps
 * between the selected and normal visuals and loads an index-specific effect.
 * SetInstanceRewardShow drives the reward chest, its red dots and a one-second countdown on
 * m_timer. Release clears the delegate, the cached data, the timer and the effects.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;
using LiteExtra;

/// <summary>
/// 副本选择状态16个（精英本，首领本，十六宫格）--组队目标选择
/// </summary>
public class UiCommonSelectSpritePanel : NGUIPanelBase {



    /// <summary>
    /// Owners receive the clicked panel itself and read SelectId and isLock from it.
    /// </summary>
    public delegate void DelegateCommonTeamTarget(UiCommonSelectSpritePanel uiCommonSelectSpritPanel);

    [Tooltip("未开放--锁")]
    public GameObject m_uiLock = null;

    // 选中
    [SerializeField]
    [Tooltip("ItemId")]
    private int nSelectId = 0;
    public int SelectId
    {
        get
        {
            return nSelectId;
        }
        set
        {
            nSelectId = value;
        }
    }


    // 开启时的等级label
    [Tooltip("开放等级显示Label")]
    [SerializeField]
    private UILabel uiLvText;

    /// <summary>
    /// 未解锁时 需要变色的图片列表
    /// </summary>
    [SerializeField]
    [Header("未解锁时 需要变颜色的图片列表")]
    private List<RenlabexUISprite> m_uiLockColor;



    /// <summary>
    /// 需要战力root
    /// </summary>
    [SerializeField]
    [Header("推荐战力root")]
    private GameObject m_uiNeedFightPowerObj = null;

    /// <summary>
    /// 需要战斗力点数
    /// </summary>
    [SerializeField]
    [Header("推荐战斗力点数")]
    private UILabel m_uiFightPowerLabel = null;



    [SerializeField]
    [Header("选中")]
    private GameObject m_uiSelectObj = null;

    [SerializeField]
    [Header("正常")]
    private GameObject m_uiNormalObj = null;

    /// <summary>
    /// 需要头衔 --新增
    /// </summary>
    [SerializeField]
    [Header("新增（头衔的说明 放在推荐战力的root下）")]
    private UILabel m_uiNeedHonorLabel = null;

    [SerializeField]
    [Header("推荐")]
    private GameObject m_uiRecommend = null;

    /// <summary>
    /// Drives the looping countdown for the reward chest. Release and RefreshInstanceRewardTime
    /// stop it.
    /// </summary>
    private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();

    // 开启时的label
    [Tooltip("已开放时显示的label")]
    [SerializeField]
    private UILabel uiOpenText;

    /// <summary>
    /// 对应的数据
    /// </summary>
    private InstanceData _instanceData = null;

    /// <summary>
    /// 前置本的数据 
    /// </summary>
    private InstanceData _preInstanceData = null;

    /// <summary>
    /// 是不是解锁
    /// </summary>
    private bool b_IsLock = false;


    [SerializeField]
    [Header("宝箱区域")]
    private GameObject m_uiRewardObj = null;

    [SerializeField]
    [Tooltip("宝箱图片")]
    private RenlabexUISprite m_uiRewardSprite = null;

    [SerializeField]
    [Tooltip("宝箱冷却label")]
    private UILabel uiRewardCdLabel = null;

    [SerializeField]
    [Tooltip("打开时宝箱红点")]
    private GameObject m_uiRedDotOpen = null;

    [SerializeField]
    [Tooltip("关闭时宝箱红点")]
    private GameObject m_uiRedDotClose = null;

    /// <summary>
    /// 难度item 发生选中时 的动作
    /// </summary>
    public DelegateCommonTeamTarget EventCommonTeamTarget;

    public bool bBeforeOpen = false;

    /// <summary>
    /// 推荐战力
    /// </summary>
    private int m_nRecommendGS = 0;

    /// <summary>
    /// 自己战力
    /// </summary>
    private int m_nGs = 0;

    /// <summary>
    /// 按钮index
    /// </summary>
    private int Index = 0;

    /// <summary>
    /// 宝箱数值奖励
    /// </summary>
    private CInstanceOpenInfo m_aRewardInfo = null;

    public UiCommonSelectSpritePanel UiDifficultyGameObject
    {
        get
        {
            return this;
        }
    }
    /// <summary>
    /// 难度Item 对应的本ID 数据
    /// </summary>
    public InstanceData CurrentInstanceData
    {
        get
        {
            // The data is loaded lazily from the instance table by nSelectId and then cached until
            // Release or the setter replaces it. A missing id returns null and is retried on the
            // next access.
            if (_instanceData == null)
            {
                if (AData<InstanceData>.Dict.TryGetValue(nSelectId, out _instanceData))
                {
                    return _instanceData;
                }
            }
            return _instanceData;
        }
        set { _instanceData = value; }
    }
    /// <summary>
    /// 前置本的数据 
    /// </summary>
    public InstanceData PreInstanceData
    {
        get
        {
            if (_preInstanceData == null)
            {
                if (CurrentInstanceData == null )
                {
                    return null;
                }
                // The prerequisite lookup is cached separately, and Release clears it together
                // with the instance cache.
                if (AData<InstanceData>.Dict.TryGetValue(CurrentInstanceData.worldcopy_prepose, out _preInstanceData))
                {
                    return _preInstanceData;
                }
            }
            return _preInstanceData;
        }
    }




    /// <summary>
    /// True means locked. It is set only by SetupLockState, as the inverse of its argument, and
    /// reset to false by Release.
    /// </summary>
    public bool isLock
    {
        get { return b_IsLock; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        // The whole cell is the click target. The reward area gets its own click handler.
        UIEventListener.Get(gameObject).onClick = OnClickMe;
        ToolsForUI.AddClickEvent(m_uiRewardObj, OnClickReward);
        if( m_uiLock!= null )
        {
            m_uiLock.SetActive(false);
        }
        // Init leaves the cell unselected and shows the lock icon hidden until a Setup call sets
        // the lock state.
        SetObjIsSelect(false);
    }

    /// <summary>
    /// 默认情况下的设置（每个项目不一样的）
    /// </summary>
    /// <param name="teamTarget"></param>
    public void Setup( RENLABEX.Data.TeamTarget teamTarget, RENLABEX.Data.TeamTarget aTeamTarget )
    {
        if( teamTarget != null )
        {
            // A null target leaves SelectId unchanged.
            nSelectId = teamTarget.nId;
            
        }
    }

    /// <summary>
    /// 设置需要战力
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="point"></param>
    public void SetupNeedFightPoint(bool isShow, int point = 0, int RecommendGS  = 0)
    {
        // Both values are stored for SetObjIsSelect, which shows the recommendation badge only
        // when both are non-zero and equal. The label, however, shows point.
        m_nRecommendGS = RecommendGS;
        m_nGs = point;
        if( m_uiNeedFightPowerObj!= null )
        {
            m_uiNeedFightPowerObj.SetActive(isShow);
        }
        if( isShow )
        {
            if( m_uiFightPowerLabel != null )
            {
                m_uiFightPowerLabel.text = point.ToString();
            }

            // 显示称号
            if( m_uiNeedHonorLabel != null )
            {
                // When isShow is false, only the root is hidden, and the power and honor labels
                // keep their old text.
                CommonDesigner.SetObjectVisable(m_uiNeedHonorLabel.gameObject, isShow);
                if (CurrentInstanceData != null)
                {
                    if (CurrentInstanceData.nNeedHonorLevel > 0)
                    {
                        // The honor requirement is shown green when the player's honor level
                        // satisfies it and red otherwise. Instances with no required level clear
                        // the label.
                        m_uiNeedHonorLabel.text = (CGameMaster.Instance.MoudlePlay.HonorLogic.IsSatisfyHonorLevel(CurrentInstanceData.nNeedHonorLevel) ? "[1FF634]" : "[ff0000]") + CTools.GetTextByStrID(90060896, new object[] { 
                        HonorData.GetHonorParamByType(CurrentInstanceData.nNeedHonorLevel, HonorData.EHonorParamType.Name) });
                    }
                    else
                    {
                        m_uiNeedHonorLabel.text = string.Empty;
                    }
                }
            }
        }

        
    }

    public void SetupLockState(bool isUnlock)
    {
        // The lock icon and the level-requirement text show only when locked, and the open text
        // only when unlocked. Listed sprites are blackened while locked.
        b_IsLock = !isUnlock;
        if( m_uiLock!= null )
        {
            m_uiLock.SetActive(b_IsLock);
        }


        if( uiLvText != null )
        {
            ToolsForUI.FastSetActive(uiLvText, b_IsLock);
        }

        if( uiOpenText != null )
        {
            CTools.SetActive(uiOpenText.gameObject, !b_IsLock);
        }

        if( m_uiLockColor != null )
        {
            for( int i = 0; i < m_uiLockColor.Count; ++ i )
            {
                if (m_uiLockColor[i] != null)
                {
                    m_uiLockColor[i].black = b_IsLock;
                }
            }
        }

    }




    /// <summary>
    /// 通过类型设置是否显示
    /// </summary>
    /// <param name="aDate"></param>
    public void SetUp(RENLABEX.Data.MeunButtonData aDate, bool isUnlock)
    {
        if (uiLvText != null)
        {
            // The prompt is computed before the null check, but it is shown only when data exists.
            // Null data blanks both labels.
            string str = CTools.GetMeunButtonPrompt(aDate);
            if (aDate != null)
            {
                uiLvText.text = str;
            }
            else
            {
                uiLvText.text = string.Empty;
            }
          
        }

        if( uiOpenText != null )
        {
            if (aDate != null)
            {
                uiOpenText.text = aDate.function_Title_Name;
            }
            else
            {
                uiOpenText.text = string.Empty;
            }
            
        }
        SetupLockState(isUnlock);

    }


    /// <summary>
    /// 副本选择状态16个（精英本，首领本，十六宫格）
    /// </summary>
    /// <param name="nInstanceDataID"></param>
    /// <param name="isUnlock"></param>
    public void Setup( int nInstanceDataID, bool isUnlock, bool _bBeforeOpen = false, int index = 0 , CInstanceOpenInfo  rewardInfo =null)
    {
        // Index and the reward info are stored before SetInstanceRewardShow runs, because that
        // method reads them. Index later selects the effect set in SetObjIsSelect and Release.
        Index = index;
        nSelectId = nInstanceDataID;
        bBeforeOpen = _bBeforeOpen;
        m_aRewardInfo = rewardInfo;
        SetupLockState(isUnlock);
        // Lock state is applied before the reward display is refreshed.
        SetInstanceRewardShow();
    }



    /// <summary>
    /// 设置难度Item
    /// </summary>
    /// <param name="aMatchDifficulty"></param>
    public void Setup(MatchDifficulty aMatchDifficulty)
    {
        if (aMatchDifficulty != null)
        {
            nSelectId = aMatchDifficulty.nId;
        }
    }

   


    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="go"></param>
    private void OnClickMe(GameObject go)
    {
        // The click is ignored when no owner has subscribed.
        if (EventCommonTeamTarget != null)
        {
            EventCommonTeamTarget(this);
        }
    }

    /// <summary>
    /// This key is shared by reference across every LoadUiEffect and RemoveUiEffect call on this
    /// cell.
    /// </summary>
    private bool EffectKey = false;
    private bool m_bIsPanelSelected = false;



    /// <summary>
    /// 设置是否是选中项
    /// </summary>
    /// <param name="_isSelect"></param>
    public void SetObjIsSelect(bool _isSelect,bool _isSpecialPattern = false)
    {
        if (_isSelect && m_uiSelectObj != null) 
        {
            // Only indexes 0, 1 and 2 have effects. Each index has a normal effect and a
            // special-pattern effect, and any other index loads none.
            switch(Index)
            {
                case(0):
                    if (_isSpecialPattern)
                    {
                        LoadUiEffect(91101764, m_uiSelectObj.transform, ref EffectKey);
                    }
                    else
                    {
                        LoadUiEffect(91101054, m_uiSelectObj.transform, ref EffectKey);
                    }
                    break;
                case(1):
                    if (_isSpecialPattern)
                    {
                        LoadUiEffect(91101765, m_uiSelectObj.transform, ref EffectKey);
                    }
                    else
                    {
                        LoadUiEffect(91101056, m_uiSelectObj.transform, ref EffectKey);
                    }
                   
                    break;
                case(2):
                    if (_isSpecialPattern)
                    {
                        LoadUiEffect(91101766, m_uiSelectObj.transform, ref EffectKey);
                    }
                    else
                    {
                        LoadUiEffect(91101055, m_uiSelectObj.transform, ref EffectKey);
                    }
                    break;
                default:
                    break;
            }
        }

        CommonDesigner.SetObjectVisable(m_uiSelectObj, _isSelect);
        CommonDesigner.SetObjectVisable(m_uiNormalObj, !_isSelect);

        if( m_uiRecommend!= null )
        {
            // The recommendation badge is hidden on every call and can reappear only through the
            // delayed callback.
            m_uiRecommend.SetActive(false);
        }


        // The badge is scheduled 0.2 seconds later only when the cell is selected and the player
        // and recommended values are both non-zero and equal. For example, 5000 and 5000 shows it,
        // while 4000 and 5000 does not.
        if ( _isSelect && m_nGs != 0 && m_nRecommendGS != 0 && m_nGs == m_nRecommendGS )
        {
            // 选中 并且显示推荐
            TimeCallBack.BeginForNormalCallBack(this, 0.2f, NormalCallBack);
        }

        // The selected flag must be updated before SetInstanceRewardShow, which branches on it.
        m_bIsPanelSelected = _isSelect;
        SetInstanceRewardShow();

    }

    private void NormalCallBack(object iTarget)
    {
        // The badge is shown only if the cell is still selected when the delay ends, so
        // deselecting within 0.2 seconds suppresses it.
        if( m_uiRecommend!= null && m_bIsPanelSelected )
        {
            m_uiRecommend.SetActive(true);
        }
    }

    public override void Release()
    {
        // Dropping the delegate removes every subscription the owner added with +=.
        EventCommonTeamTarget = null;
        b_IsLock = false;
        _instanceData = null;
        _preInstanceData = null;
        m_aRewardInfo = null;
        m_bIsPanelSelected = false;
        // This stops the chest countdown loop.
        TimeCallBack.StopAllSelf(m_timer);
        if (m_uiSelectObj != null)
        {
            // Both the normal and special-pattern effects for this Index are removed, because
            // either may have been loaded.
            switch (Index)
            {
            case (0):
                RemoveUiEffect(91101054, m_uiSelectObj.transform, ref EffectKey);
                RemoveUiEffect(91101764, m_uiSelectObj.transform, ref EffectKey);
                break;
            case (1):
                RemoveUiEffect(91101056, m_uiSelectObj.transform, ref EffectKey);
                RemoveUiEffect(91101765, m_uiSelectObj.transform, ref EffectKey);
                break;
            case (2):
                RemoveUiEffect(91101055, m_uiSelectObj.transform, ref EffectKey);
                RemoveUiEffect(91101766, m_uiSelectObj.transform, ref EffectKey);
                break;
            default:
                break;
            }
        }
        base.Release();
       
    }


    /// <summary>
    /// 宝箱及冷却时间显示
    /// </summary>
    public void SetInstanceRewardShow()
    {
        // Without reward info, the chest and the closed-state red dot are hidden, and the
        // first-reward check below is skipped.
        if (m_aRewardInfo == null)
        {
            CTools.SetActive(m_uiRewardObj, false);
            CTools.SetActive(m_uiRedDotClose, false);
            return;
        }
        E_InstanceRewardState state = m_aRewardInfo.eInstanceRewardState;

        // When selected, the chest shows for any state except None, and the open red dot only when
        // the reward is claimable (Normal).
        if (m_bIsPanelSelected)
        {
            CTools.SetActive(m_uiRedDotClose, false);
            CTools.SetActive(m_uiRewardObj, state != E_InstanceRewardState.None);
            CTools.SetActive(m_uiRedDotOpen, state == E_InstanceRewardState.Normal);
            if (uiRewardCdLabel != null)
            {
                if (state == E_InstanceRewardState.Cool)
                {
                    RefreshInstanceRewardTime(null);
                    // The label is filled once immediately, then refreshed every second by the
                    // loop until the cooldown ends.
                    TimeCallBack.BeginForNormalCallBack(m_timer, 1f, RefreshInstanceRewardTime, TimeCallBack.E_Style.Loop);
                }
                else if (state == E_InstanceRewardState.Open)
                {
                    uiRewardCdLabel.text = CTools.GetTextByStrID(90161932);
                }
                else if (state == E_InstanceRewardState.Normal)
                {
                    uiRewardCdLabel.text = CTools.GetTextByStrID(90161933);
                }
            }
        }
        else
        {
            // When unselected, the chest is hidden and only the closed red dot signals a claimable
            // reward.
            CTools.SetActive(m_uiRewardObj, false);

            CTools.SetActive(m_uiRedDotClose, state == E_InstanceRewardState.Normal);
        }

        // A pending first-clear reward forces the closed red dot on, whether or not the cell is
        // selected.
        E_InstanceFirstRewardState aRewardState = CGameMaster.Instance.MoudlePlay.InstanceLogic.GetRewardState(CurrentInstanceData.iId);
        if (aRewardState == E_InstanceFirstRewardState.First)
        {
            CTools.SetActive(m_uiRedDotClose, true);
        }
    }

    private void OnClickReward(GameObject go)
    {
        if (m_aRewardInfo == null)
        {
            return;
        }
        // Only the Normal state sends a claim request for this instance. Any other state shows a
        // message box listing the instance's box_reward items.
        if (m_aRewardInfo.eInstanceRewardState == E_InstanceRewardState.Normal)
        {
            CGameMaster.Instance.MoudlePlay.InstanceLogic.SendGetInstanceBoxRewardMsg(m_aRewardInfo.nInstanceId);
        }
        else
        {
            if (CurrentInstanceData != null)
            {
                    UiMessageBoxWithItemLogic.BtnDesc btnOk = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90100343), null);/// 确定
                    CGameMaster.Instance.MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90161934), string.Empty, CTools.GetTextByStrID(90161935), CurrentInstanceData.box_reward, btnOk);
            }
        }
    }

    private void RefreshInstanceRewardTime(object iTarget)
    {
        if (m_aRewardInfo == null || uiRewardCdLabel == null )
        {
            TimeCallBack.StopAllSelf(m_timer);
            return;
        }
        // The remaining time is the cooldown end minus the current server time, both in
        // milliseconds, and a zero end time means no cooldown. For example, 1,000,000 minus
        // 940,000 gives 60,000 ms to format.
        int value = m_aRewardInfo.nInstanceRewardCd == 0 ? 0 : (int)(m_aRewardInfo.nInstanceRewardCd - CGameMaster.Instance.CurServerTimeMS);
        if (value > 0)
        {
            uiRewardCdLabel.text = CTools.Get00_00_00TimeFormat(value);
        }
        else
        {
            // Once the cooldown reaches zero, the loop stops and the label shows the same text as
            // the Open state.
            TimeCallBack.StopAllSelf(m_timer);
            uiRewardCdLabel.text = CTools.GetTextByStrID(90161932);// 打开
        }
    }
}
