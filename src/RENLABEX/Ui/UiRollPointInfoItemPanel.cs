/*
 * Shows one item up for a roll. SetData stores a CLogicItem.CRollItemInfo, and MakeShowInfo fills
 * the name, icon, quality background and count from the ItemBaseData entry for its template ID,
 * then starts a countdown on the time bar. The need button, the give-up button and the end of the
 * countdown all report through EventOnClickNeedOrGiveUp with the stored roll ID; an expired
 * countdown counts as give-up. Clicking the item reports its template ID through EventClickItem.
 * Release clears those two delegates and stops the countdown before the panel is removed.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiRollPointInfoItemPanel : UiItemCommonPanelBase
    {
        public delegate void DelegateOnClickNeedOrGiveUp(int nRollID, bool bNeed);

        public delegate void DelegateOnClickItem(int nItemTemplateID);

        public delegate void DleegateOnViewItemInfo(int nItemId);

        /// <summary>
        /// 需要或者放弃 委托
        /// </summary>
        public DelegateOnClickNeedOrGiveUp EventOnClickNeedOrGiveUp;

        /// <summary>
        /// 点击物品
        /// </summary>
        public DelegateOnClickItem EventClickItem;

        /// <summary>
        /// 预览物品
        /// </summary>
        public DleegateOnViewItemInfo EventViewItem;

        /// <summary>
        /// 物品名字
        /// </summary>
        public UILabel m_aLabelName;

        /// <summary>
        /// 时间条
        /// </summary>
        public UIProgressBar m_aTimeBar;

        /// <summary>
        /// 物品ICON 
        /// </summary>
        public UISprite m_aSpriteIcon;

        /// <summary>
        /// 物品背景
        /// </summary>
        public UISprite m_aSpriteBackground;

        /// <summary>
        /// 物品数量
        /// </summary>
        public UILabel m_aLabelNum;

        /// <summary>
        /// 显示物品信息
        /// </summary>
        private CLogicItem.CRollItemInfo m_aInfo;

        /// <summary>
        /// Roll ID of the item last passed to SetData, or 0 before any item has been set.
        /// </summary>
        public int RollID
        {
            get
            {
                if (m_aInfo != null)
                {
                    return m_aInfo.nRollID;
                }
                return 0;
            }
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {

            // The delegates are cleared and the time bar is stopped only when the panel belongs to
            // a UI logic; otherwise only the base release runs.
            if (UiLogic != null)
            {
                // 销毁时注销事件
                EventClickItem = null;
                EventOnClickNeedOrGiveUp = null;
                if (m_aTimeBar != null)
                {
                    // Stops the actions on the time bar object, which is where MakeShowInfo
                    // started the countdown whose end calls OnClickGiveUp.
                    ActionBase.Stop(m_aTimeBar.gameObject);
                }
                UiLogic.RemovePanel(gameObject);
            }
            base.Release();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(CLogicItem.CRollItemInfo aInfo)
        {
            // A null argument is ignored, so the previous item and its display stay in place.
            if (aInfo == null)
            {
                return;
            }

            m_aInfo = aInfo;

            MakeShowInfo();
        }

        /// <summary>
        /// 设置物品信息
        /// </summary>
        private void MakeShowInfo()
        {
            if (m_aInfo == null) return;

            // 获取Data数据
            if (AData<ItemBaseData>.Dict.ContainsKey(m_aInfo.nTemplateDataID))
            {
                ItemBaseData aData = AData<ItemBaseData>.Dict[m_aInfo.nTemplateDataID];
                if (aData != null)
                {

                    if (m_aLabelName != null && aData.name != null)
                    {
                        m_aLabelName.color = UnityEngine.Color.white;

                        // 设置名字
                        m_aLabelName.text = TxtData.GetItemNameFormatedByQuality(aData.quality, aData.name);
                    }
                    // 设置ICON
                    if (m_aSpriteIcon != null)
                    {
                        // 设置 icon name
                        SetIcon(m_aSpriteIcon, aData.icon);
                    }
                    // 设置背景
                    if (m_aSpriteBackground != null)
                    {
                        SetQualityIcon(m_aSpriteBackground, aData.quality);
                    }
                    // 设置数量
                    if (m_aLabelNum != null)
                    {
                        m_aLabelNum.color = UnityEngine.Color.white;

                        // Items whose data type is 99 show an empty count; all other items show
                        // nNum.
                        if (aData.type == 99)
                        {
                            m_aLabelNum.text = string.Empty;
                        }
                        else
                        {
                            m_aLabelNum.text = m_aInfo.nNum.ToString();
                        }
                    }

                    // 时间条：进度走完是物品消失的时间
                    if (m_aTimeBar != null)
                    {
                        // Remaining time is the end tick minus the current tick. Dividing it by
                        // the configured roll_select_time gives the fraction of the full window
                        // still left: 5000 remaining out of 10000 gives 0.5.
                        float nCurrTime = m_aInfo.nEndTime - CTools.TickCount();
                        float nTimeV = nCurrTime / (float)GameConfigData.Get().roll_select_time;
                        // Starts the bar animation with the remaining time divided by 1000 and the
                        // starting fraction, and registers OnTimeFinish to run when the animation
                        // completes.
                        ActionProgressBarValueTo.Begin(m_aTimeBar, nCurrTime / 1000f, nTimeV, 0, 0, OnTimeFinish);
                    }
                }
            }
            else
            {
                // An unknown template ID only logs an error; the widgets keep whatever they showed
                // before.
                LiteCommon.BLog.E(" UiRollPointInfoItemPanel MakeShowInfo Get ItemBaseData Error ");
            }
        }

        /// <summary>
        /// 时间条进度回调
        /// </summary>
        /// <param name="aSender"></param>
        private void OnTimeFinish(UnityEngine.GameObject aSender)
        {
            // When the countdown completes before any choice, the panel answers as if give-up were
            // clicked and sends bNeed false.
            OnClickGiveUp();
        }

        /// <summary>
        /// 点击需求按钮
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickNeed()
        {
            if (EventOnClickNeedOrGiveUp != null)
            {
                // Sends the stored roll ID with bNeed true; nothing happens when no listener is
                // attached.
                EventOnClickNeedOrGiveUp(m_aInfo.nRollID, true);
            }
        }

        /// <summary>
        /// 点击放弃按钮
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickGiveUp()
        {
            if (EventOnClickNeedOrGiveUp != null)
            {
                EventOnClickNeedOrGiveUp(m_aInfo.nRollID, false);
            }
        }

        /// <summary>
        /// 点击了 Item 的Button
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickItem()
        {
            if (EventClickItem != null)
            {
                // Reports the item's template data ID rather than its roll ID.
                EventClickItem(m_aInfo.nTemplateDataID);
            }
        }
    }
}
