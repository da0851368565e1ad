/*
 * One activity tile in the union main window. Init hooks clicks on the collider object, subscribes
 * ChangeActiveState to the union tech refresh and dragon red-point events and
 * ChangeUnionOrderRedPointState to the union order event, then resets the visuals; Release removes
 * those same subscriptions, so the two calls must be paired. SetupActiveItemInfo stores the
 * activity, then draws its title, icon, lock, a red point chosen by activity type, and the
 * condition text, and the event handlers redraw by calling it again with the stored info. A click
 * on an activity that is not open shows a notice instead of raising EventOnItemBtnClick.
 */
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 联盟主界面行动，Panel
    /// </summary>
    class UiUnionMainWindowActivityItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("图片")]
        public UISprite m_uiIcon = null;
        [SerializeField, Tooltip("标题")]
        public UILabel m_uiLabelTitle = null;
        [SerializeField, Tooltip("点击区域")]
        public GameObject m_uiObjBoxCollider = null;
        [SerializeField, Tooltip("锁状态")]
        public GameObject m_uiObjLock = null;
        [SerializeField, Tooltip("红点")]
        public GameObject m_uiRedPoint = null;
        [SerializeField, Tooltip("特效挂点")]
        public GameObject m_uiEffect = null;
        [SerializeField, Tooltip("工会开发条件挂点")]
        public UILabel m_labelCondition = null;
        /// <summary>
        /// Set by the cast in Init; it is null when UiLogic is not a UiUnionMainLogic.
        /// </summary>
        UiUnionMainLogic m_iUiLogic = null;
        private RENLABEX.Data.UnionActivityData _activityData = null;

        public RENLABEX.Data.UnionActivityData ActivityData
        {
            get { return _activityData; }
        }
        /// <summary>
        /// Stored by SetupActiveItemInfo and read again by the refresh handlers and by the click
        /// check.
        /// </summary>
        public RENLABEX.Game.CUnionActivityInfo UnionActiveInfo = null;
        private int _activeEndTime = 0;
        public int ActiveEndTime
        {
            get {
                // Seconds left until the end time, turned into milliseconds: an end of 1000 with
                // server time 990 gives 10000, and the value goes negative once the end time has
                // passed.
                return (_activeEndTime - (int)RENLABEX.Game.CGameMaster.Instance.CurServerTime) * 1000;
            }
        }

        public delegate void DelegateOnItemBtnClick(RENLABEX.Data.UnionActivityData activityData);
        public DelegateOnItemBtnClick EventOnItemBtnClick = null;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiUnionMainLogic;
            ToolsForUI.AddClickEvent(m_uiObjBoxCollider, OnBtnClick);
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUnion.theUnionTecRefresh += ChangeActiveState; //联盟特质刷新显示红点
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUnion.UnionOrder.EventUnionOrderActivity += ChangeUnionOrderRedPointState;//联盟订单奖励刷新的红点
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.DragonLogic.RefreshRedPointPrompt += ChangeActiveState; //commander小红点刷新的回调
            // ResetComponent hides the collider, so the tile cannot be clicked until
            // SetupActiveItemInfo shows it again.
            ResetComponent();
            base.Init();
        }

        private void OnBtnClick(GameObject go)
        {
            // The not-open check runs only when both the info and the logic are set; otherwise the
            // click goes straight to the event.
            if (UnionActiveInfo != null && m_iUiLogic!=null)
            {
                if(UnionActiveInfo.ActiveState == E_UnionActivityState.NoOpen)
                {
                    m_iUiLogic.MoudlePlay.ShowNotice(UnionActiveInfo.ActivityData.NotOpenTips, 0, true, false);
                    return;
                }
            }
            if (EventOnItemBtnClick != null)
            {
                // Passes whichever data was stored last, by either SetupActiveItemInfo or
                // SetupAcitveItemInfo.
                EventOnItemBtnClick(_activityData);
            }
        }

        public void SetupActiveItemInfo(RENLABEX.Game.CUnionActivityInfo activityInfo)
        {
            // Null info or data returns early and keeps the previous display and stored state.
            if(activityInfo == null|| activityInfo.ActivityData == null)
            {
                return;
            }
            UnionActiveInfo = activityInfo;
            _activityData = activityInfo.ActivityData;
            if(m_uiLabelTitle != null)
            {
                m_uiLabelTitle.text = activityInfo.ActivityData.title;
            }
            SetIcon(m_uiIcon, activityInfo.ActivityData.image_id);
            // This shows the click area again after ResetComponent hid it.
            SetObjectActive(m_uiObjBoxCollider, true);
            if (UnionActiveInfo.ActiveState == E_UnionActivityState.NoOpen)
            {
                SetObjectActive(m_uiObjLock, true);
            }else
            {
                SetObjectActive(m_uiObjLock, false);
            }

            bool isShowRedPoint = false;
            // The red point can show only while the activity is InTime; the data id is cast to the
            // activity type, and types with no check here keep it hidden. For example, an id equal
            // to E_UAT_UnionTask takes its value from CheckTaskActivityRedPoint.
            if(activityInfo.ActiveState == E_UnionActivityState.InTime)
            {
                E_UnionActivityType activeType = (E_UnionActivityType)activityInfo.ActivityData.iId;
                switch (activeType)
                {
                    case E_UnionActivityType.E_UAT_None:
                        break;
                    case E_UnionActivityType.E_UAT_UnionTask:
                        isShowRedPoint = m_iUiLogic.MoudlePlay.LogicUnion.CheckTaskActivityRedPoint();
                        break;
                    case E_UnionActivityType.E_UAT_UnionFighting:
                        break;
                    case E_UnionActivityType.E_UAT_UnionTechnology:
                        isShowRedPoint = m_iUiLogic.MoudlePlay.LogicUnion.UnionTechStudy.CheckTechnologyRedpoint();
                        break;
                    case E_UnionActivityType.E_UAT_PersonalRanking:
                        break;
                    case E_UnionActivityType.E_UAT_UnionRanking:
                        break;
                    case E_UnionActivityType.E_UAT_Warehouse:
                        isShowRedPoint = m_iUiLogic.MoudlePlay.LogicRedBag.WareHouseRedPoint;
                        break;
                    case E_UnionActivityType.E_UAT_UnionOdrer:
                        isShowRedPoint = m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.CheckUnionOrderRedPoint();
                        break;
                    case E_UnionActivityType.UnionActivityContribute:
                        break;
                    case E_UnionActivityType.Commander:
                        // The commander tile shows the red point if either the team check or the
                        // first-open flag is true.
                        isShowRedPoint = m_iUiLogic.MoudlePlay.DragonLogic.BDragonTeamRedPoint() || m_iUiLogic.MoudlePlay.DragonLogic.IsFirstDragonTeamOpen;
                        break;
                }
            }

            if (m_uiRedPoint != null)
            {
                m_uiRedPoint.SetActive(isShowRedPoint);
            }
            // The condition text is written whatever the activity state is.
            if (m_labelCondition != null && activityInfo != null && activityInfo.ActivityData != null)
            {
                m_labelCondition.text = activityInfo.ActivityData.NotOpenLabel;
            }
        }
        /// <summary>
        /// Redraws from the stored info; if none has been stored yet, SetupActiveItemInfo returns
        /// at once.
        /// </summary>
        private void ChangeActiveState()
        {
            SetupActiveItemInfo(UnionActiveInfo);
        }
        /// <summary>
        /// Draws from static data only: it sets the title and icon but leaves UnionActiveInfo, the
        /// lock, the red point and the collider as they were.
        /// </summary>
        public void SetupAcitveItemInfo(RENLABEX.Data.UnionActivityData _data)
        {
            if(_data == null)
            {
                return;
            }
            _activityData = _data;
            if (m_uiLabelTitle != null)
            {
               m_uiLabelTitle.text = _data.title;
            }
            //绘画和修改机器人同效果，只是换一个图片，但是真正处理还是绘画
            if (_data.iId == 1)
            {
                base.SetIcon(m_uiIcon, 91202846);
            }
            else
            {
                SetIcon(m_uiIcon, _data.image_id);
            }
        }
        /// <summary>
        /// 重置组件显示状态
        /// </summary>
        public void ResetComponent()
        {
            if (m_uiLabelTitle != null)
            {
                m_uiLabelTitle.text = string.Empty;
            }
            if (m_uiObjBoxCollider != null)
            {
                m_uiObjBoxCollider.SetActive(false);
            }
            if (m_uiRedPoint != null)
            {
                m_uiRedPoint.SetActive(false);
            }
            if (m_uiEffect != null)
            {
                m_uiEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Called by the group panel for the configured activity ids; ResetComponent turns the
        /// effect off again.
        /// </summary>
        public void SetPanelItemEffectState(bool state)
        {
            if (m_uiEffect != null)
                m_uiEffect.SetActive(state);
        }
        private void SetObjectActive(GameObject go,bool state)
        {
            if (go != null)
            {
                go.SetActive(state);
            }
        }
        private void SetLabelActive(UILabel label,bool state)
        {
            if(label != null)
            {
                label.gameObject.SetActive(state);
            }   
        }

        /// <summary>
        /// Resets the visuals, removes the three handlers added in Init, and clears the click
        /// delegate and stored data.
        /// </summary>
        public override void Release()
        {
            ResetComponent();
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUnion.theUnionTecRefresh -= ChangeActiveState; //联盟特质刷新显示红点
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUnion.UnionOrder.EventUnionOrderActivity -= ChangeUnionOrderRedPointState;//联盟订单奖励刷新的红点

            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.DragonLogic.RefreshRedPointPrompt -= ChangeActiveState;
            EventOnItemBtnClick = null;
            _activityData = null;
            base.Release();
        }

        /// <summary>
        /// Reacts only when this tile is the union order activity; the red point needs both the
        /// order check and the InTime state, so a pending reward on an activity that is not open
        /// stays hidden.
        /// </summary>
        private void ChangeUnionOrderRedPointState()
        {
            if(m_iUiLogic != null && UnionActiveInfo != null && UnionActiveInfo.ActivityData != null && UnionActiveInfo.ActivityData.iId == (int)E_UnionActivityType.E_UAT_UnionOdrer)
            {
                bool isShowRedPoint = m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.CheckUnionOrderRedPoint() &&
                    UnionActiveInfo.ActiveState == E_UnionActivityState.InTime;
                if (m_uiRedPoint != null)
                {
                    m_uiRedPoint.SetActive(isShowRedPoint);
                }
            }
        }
    }
}
