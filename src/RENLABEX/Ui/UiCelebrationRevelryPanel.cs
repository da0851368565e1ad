/*
 * Runs the firework purchase sub-panel, filling it from the current revelry info. SetUp maps each
 * model hook type to its scene transform and subscribes to jade-count and activity-refresh events.
 * It then shows the model, the firework item, the reward item slots and the other players' reward
 * log, and bounds the quantity setter by the jade balance. The purchase button hands the chosen
 * quantity, unit price and item id to the logic. Release removes the subscriptions and destroys
 * the model and the log labels that were created.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using UnityEngine;
using LiteCommon;
using RENLABEX.Engine;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiCelebrationRevelryPanel : UiCelebrationSubPanelBase
    {
        /// <summary>
        /// The enum values are None = 0 through Backacc = 5. LoadModel casts the parsed type number
        /// straight to this enum, so the numbers in the model string must follow this order.
        /// </summary>
        private enum ModelHookType
        {
            None,
            Horse,      //坐骑
            Fashion,    //时装
            Weapon,     //武器
            Pet,        //鬼宠
            Backacc,    //背饰
        }

        //坐骑模型挂点
        [SerializeField]
        [Tooltip("坐骑模型挂点")]
        private Transform m_aModle;

        //时装挂点
        [SerializeField]
        [Header("时装模型挂点")]
        private Transform RoleModelHookTs;

        //武器挂点
        [SerializeField]
        [Header("武器模型挂点")]
        private Transform WeaponModelHookTs;

        //鬼宠挂点
        [SerializeField]
        [Header("鬼宠模型挂点")]
        private Transform PetModelHookTs;

        //背饰挂点
        [SerializeField]
        [Header("背饰模型挂点")]
        private Transform BackAccModelHookTs;

        //模型名称
        [SerializeField]
        [Header("模型名称")]
        private UILabel m_uiModelNameL;

        /// <summary>
        /// Slot i shows entry i of LtOutputProp. Slots with no matching entry stay hidden.
        /// </summary>
        [SerializeField]
        [Header("三个重要道具奖励列表挂点")]
        private UiCommonSmallItemPanel[] m_uiLtItemReward;

        //狂欢道具(烟花)
        [SerializeField]
        [Header("狂欢道具(烟花)")]
        private UiCommonSmallItemPanel m_fireworkItem;

        //购买按钮
        [SerializeField]
        [Header("购买按钮")]
        private GameObject m_uiPurchaseBtn;

        //花费鬼钻数
        [SerializeField]
        [Header("花费钻石")]
        private UILabel m_uiPriceL;

        //购买数量
        [SerializeField]
        [Header("购买数量")]
        private UILabel m_uiBugCountL;

        //最大购买按钮
        [SerializeField]
        [Header("最大购买按钮")]
        private GameObject m_maxBtn;

        //其他玩家的奖励列表
        [SerializeField]
        [Header("其他玩家奖励列表")]
        private UITable m_rewardLogTable;

        /// <summary>
        /// The scroll position is reset only when new log labels have been created, so a plain text
        /// refresh keeps the current scroll.
        /// </summary>
        [SerializeField]
        [Header("LogScrollview")]
        private UIScrollView m_rewardLogScrollView;

        //其余玩家奖励以及显示的预制体
        [SerializeField]
        [Header("其余玩家奖励显示预制体")]
        private GameObject m_uiLogLabel;

        //修改购买的烟花数量
        [SerializeField]
        [Header("修改数量")]
        public UiValueSetter m_aValueSetter;

        /// <summary>
        /// Clicking it asks the logic to open the full prop list.
        /// </summary>
        [SerializeField]
        [Header("查看全部按钮")]
        public GameObject m_btnShowAll;

        //当前活动数据
        private RENLABEX.Game.CLogicOperateActivity.CCelebrationRevelryInfo theCurInfo; 
        //其他玩家的礼花奖励列表
        private List<UILabel> m_ltLogLabel; 

        //模型
        private CSpriteModel m_aSpriteModel; 

        /// <summary>
        /// Built by InitModelHook on each SetUp and nulled on Release. LoadModel uses it to turn a
        /// model type number into a hook transform.
        /// </summary>
        private Dictionary<ModelHookType, Transform> dic_modelhook;

        public UiCelebrationRevelryPanel()
        {
        }

        /// <summary>
        /// The base SetUp runs first because it assigns m_aUiLogic and starts the countdown, and
        /// everything below reads m_aUiLogic. If the revelry info is null, the events stay
        /// subscribed and the panel stays unfilled; Release still removes the subscriptions.
        /// </summary>
        public override void SetUp(UiFireworkCelebrationLogic aUiLogic)
        {
            base.SetUp(aUiLogic);
           
            if (m_aUiLogic == null)
            {
                BLog.E("UiFireworkCelebrationLogic is null!!!");
                return;
            }

            // This must run before LoadModel, which looks up hooks in the dictionary it fills.
            InitModelHook();

            //数量变化监听
            m_aUiLogic.m_iMoudlePlay.EventCoinNumChanged += RefreshCoinChanged;

            //活动信息刷新监听
            m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventCele2InfoRefresh += RefreshLog;

            // A fresh list on each SetUp. Release destroys the labels held in the previous list.
            m_ltLogLabel = new List<UILabel>();

            theCurInfo = m_aUiLogic.FireworkCelebrationInfo.CelebrationRevelryInfo;
            if (theCurInfo == null)
            {
                BLog.E("庆典礼花数据为空!!!");
                return;
            }
            if (m_uiModelNameL != null)
                m_uiModelNameL.text = theCurInfo.ModelName;      //模型名称

            //------数字设定器的初始化
            ValueSetterInit(m_aUiLogic.m_iMoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade,true));

           
            //--------模型

            LoadModel(theCurInfo.ModelId);

            //---------礼花
            if (m_fireworkItem != null)
            {
                m_fireworkItem.gameObject.SetActive(true);
                m_fireworkItem.UiLogic = m_aUiLogic;
                m_fireworkItem.Init();
                m_fireworkItem.SetupData(theCurInfo.ItemId);
                m_fireworkItem.AddClickEvent(m_aUiLogic.m_iMoudlePlay, m_aUiLogic);
            }


            //----------物品

            if (m_uiLtItemReward != null && m_uiLtItemReward.Length > 0)
            {
                for (int i = 0; i < m_uiLtItemReward.Length; i++)
                {
                    // Every slot is hidden first and only re-shown when it has data. For example,
                    // three slots and two props leave the third slot hidden.
                    CommonDesigner.SetObjectVisable(m_uiLtItemReward[i].gameObject, false);
                    if (i >= theCurInfo.LtOutputProp.Count)
                        continue;
                    CommonDesigner.SetObjectVisable(m_uiLtItemReward[i].gameObject, true);
                    m_uiLtItemReward[i].UiLogic = m_aUiLogic;
                    m_uiLtItemReward[i].Init();

                    //绑定数据
                    m_uiLtItemReward[i].SetupData(theCurInfo.LtOutputProp[i]);
                    m_uiLtItemReward[i].AddClickEvent(m_aUiLogic.m_iMoudlePlay, m_aUiLogic);
                }
            }


            //奖励log

            if (m_rewardLogTable != null)
            {
                RefreshRewardLog();
            }

            if (m_uiBugCountL != null)
            {
                //初始化显示为1
                m_uiBugCountL.text = m_aValueSetter.Value.ToString();
            }

            ToolsForUI.AddClickEvent(m_uiPurchaseBtn, OnPurchaseBtnClick);
            ToolsForUI.AddClickEvent(m_btnShowAll, OnShowAllBtnClick);

            // This handler is added with += on the listener. Release removes it by setting onClick
            // to null.
            UIEventListener.Get(m_maxBtn).onClick += OnMaxBtnClick;
        }

        /// <summary>
        /// Looks up the jade currency's item id in the item table and returns that item's name, or
        /// an empty string if there is no entry. The name fills the insufficient-currency notice.
        /// </summary>
        public string GetConsumeMoneyName()
        {
            int itemid = CTools.GetCurrencyId(E_CoinType.Jade);
            ItemBaseData _itembase = null;
            if ( AData< ItemBaseData>.Dict.TryGetValue(itemid,out _itembase) && _itembase!=null )
            {
                return _itembase.name;
            }
            return string.Empty;
        }
        

        //不显示的隐藏掉模型
        private void LoadModel(string _show)
        {
            // Any previous model is destroyed first. Only the first comma-separated entry of the
            // string is used, read as type:id. For example, "3:1001,1:2002" puts source 1001 on
            // the Weapon hook and ignores "1:2002".
            ReleaseModel();
            if (string.IsNullOrEmpty(_show)) return;
            string[] splittmp = _show.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (splittmp.Length > 0)
            {
                string[] splittmp2 = splittmp[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (splittmp2.Length > 0)
                {
                    int _modeltype = 0;
                    // A failed parse leaves the type at 0, which skips the hook and model steps
                    // completely, so the hooks keep their current visibility.
                    int.TryParse(splittmp2[0], out _modeltype);
                    if (splittmp2.Length > 1 && _modeltype!=0)
                    {
                        int _modelId = 0;
                        int.TryParse(splittmp2[1], out _modelId);

                        // A type with no dictionary entry, such as 7, gives a null hook, and
                        // SetHookVisible then hides every hook.
                        Transform ts = (dic_modelhook.ContainsKey((ModelHookType)_modeltype)) ? dic_modelhook[(ModelHookType)_modeltype] : null;

                        SetHookVisible(ts);

                        SourceData _sd = null;
                        // If the id has no SourceData entry, the chosen hook is shown but no model
                        // is created.
                        if ( AData<SourceData>.Dict.TryGetValue(_modelId,out _sd) )
                        {
                            m_aSpriteModel = new CSpriteModel(null)
                            {
                                ResourcePersistType = ResourceManager.E_ResourcePersistType.Last
                            };
                            m_aSpriteModel.Create("unionwarseasonmodel", _sd.SourcePath);
                            // The model is parented under the chosen hook transform, which may be
                            // null.
                            UiLogic.Attach3DSpriteModel(m_aSpriteModel, ts, true);
                        }
                    }
                    
                }
            }
        }

        private void InitModelHook()
        {
            // Clearing before the Adds matters because Dictionary.Add throws on a duplicate key
            // when SetUp runs again.
            if (dic_modelhook == null)
                dic_modelhook = new Dictionary<ModelHookType, Transform>();
            else
                dic_modelhook.Clear();

            dic_modelhook.Add(ModelHookType.Horse,m_aModle);
            dic_modelhook.Add(ModelHookType.Fashion, RoleModelHookTs);
            dic_modelhook.Add(ModelHookType.Weapon, WeaponModelHookTs);
            dic_modelhook.Add(ModelHookType.Pet, PetModelHookTs);
            dic_modelhook.Add(ModelHookType.Backacc, BackAccModelHookTs);
        }

        /// <summary>
        /// Activates only the hook equal to ts and deactivates every other non-null hook. A null ts
        /// therefore hides all of them.
        /// </summary>
        private void SetHookVisible(Transform ts)
        {
            var items = dic_modelhook.GetEnumerator();
            while(items.MoveNext())
            {
                if (items.Current.Value!=null)
                {
                    if (ts!=null && ts == items.Current.Value)
                    {
                        ts.gameObject.SetActive(true);
                    }
                    else
                    {
                        items.Current.Value.gameObject.SetActive(false);
                    }
                }
            }
        }

        private void ReleaseModel()
        {
            // The reference is nulled after Destroy, so a second call does nothing.
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
        }

        //点击购买按钮
        private void OnPurchaseBtnClick(GameObject go)
        {
            if (m_aUiLogic!=null && m_aValueSetter!=null)
            {
                // Only quantity, unit price and item id are passed here. The logic handles the
                // total cost and the request.
                m_aUiLogic.PurchaseFirework(m_aValueSetter.Value,theCurInfo.Price,theCurInfo.ItemId);
            }
        }

        //点击查看全部按钮
        private void OnShowAllBtnClick(GameObject go)
        {
            m_aUiLogic.OpenPropListUi();
        }

        //点击最大值
        private void OnMaxBtnClick(GameObject go)
        {
            if (theCurInfo==null || m_aValueSetter == null)
                return;
            // Compares the balance with the setter's maximum times the price and only shows a
            // notice when the balance is lower. For example, with price 10 and jade 5, the maximum
            // is clamped to 1 and 5 < 10 shows the notice. With jade 500 the maximum is 50 and 500
            // < 500 is false, so nothing happens.
            int jadeValue = m_aUiLogic.m_iMoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true);
            if (jadeValue < m_aValueSetter.MaxValue*theCurInfo.Price)
            {
                m_aUiLogic.m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90091077,GetConsumeMoneyName()));
            }
            
        }

        //刷新鬼钻数
        private void  RefreshCoinChanged(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            // Only jade changes rebuild the setter. Re-initialising it puts the quantity back to
            // 1.
            if (eCoinType != E_CoinType.Jade) return;

            ValueSetterInit(nNowNum);
        }

        //------设置放大缩小按钮的
        private void ValueSetterInit(int jadeValue)
        {
            //购买一个最小一个
            int minValue = 1;
            //超出钻石限制的个数,超出99以上,设置为最多买99个
            bool isOverLimit = jadeValue / theCurInfo.Price > 99;
            // Integer division, so Price must be nonzero. For example, at price 20, jade 2500
            // gives 125, which is capped at 99 and sets isOverLimit. Jade 30 gives 1, and jade 10
            // gives 0, which is raised to 1.
            int maxValue = (jadeValue / theCurInfo.Price > 99) ? 99 : (jadeValue / theCurInfo.Price);
            if (maxValue < 1)
                maxValue = 1;
            // Assigned, not added, so repeated inits replace the handler instead of stacking it.
            // The handler disables the reduce button at the minimum and shows quantity times
            // price.
            m_aValueSetter.EventValueChanged =
                (int nValue) =>
                {
                    if (theCurInfo == null) return;

                    if (nValue <= minValue)
                    {
                        m_aValueSetter.SetReduceBtn(false);
                    }
                    else
                    {
                        m_aValueSetter.SetReduceBtn(true);
                    }

                    if (m_uiPriceL != null)
                        m_uiPriceL.text = (nValue*theCurInfo.Price).ToString();
                };

            // Math.Min(1, maxValue) is always 1 because maxValue is at least 1 here. The limit
            // callback shows the 99-cap notice when the balance would allow more, and otherwise
            // the insufficient-currency notice.
            m_aValueSetter.Init(Math.Min(1,maxValue), minValue, maxValue, false,
                (bool bIsUpper) =>
                {
                    if (bIsUpper)
                    {
                        if (isOverLimit)
                        {                            
                            m_aUiLogic.m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90173998));
                        }else
                        {

                            m_aUiLogic.m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90091077, GetConsumeMoneyName()));   
                        }
                    }
                });
        }

        //刷新log
        private void RefreshLog()
        {
            // The info is re-read because the refresh event can replace the object held in
            // theCurInfo.
            theCurInfo = m_aUiLogic.FireworkCelebrationInfo.CelebrationRevelryInfo;

            RefreshRewardLog();

        }

        //刷新其他玩家的奖励Log
        private void RefreshRewardLog()
        {            
            // Reuses existing labels by index and instantiates new ones only when the log is
            // longer than the list. Labels past the current log count are left as they are.
            bool isAdd = false;
            for (int i = 0; i < theCurInfo.LtGetPropLog.Count; i++)
            {
                if (i < m_ltLogLabel.Count)
                {
                    m_ltLogLabel[i].text = theCurInfo.LtGetPropLog[i];
                }
                else
                {
                    isAdd = true;
                    GameObject go = UnityEngine.Object.Instantiate(m_uiLogLabel);
                    // Assigning transform.parent keeps the world scale, so localScale is reset to
                    // one afterwards to match the table.
                    go.transform.parent = m_rewardLogTable.transform;
                    UILabel label = (UILabel)go.GetComponent(typeof(UILabel));
                    label.text = theCurInfo.LtGetPropLog[i];
                    go.transform.localScale = Vector3.one;
                    if (label != null)
                    {
                        ToolsForUI.FastSetActive(label, true);
                    }
                    m_ltLogLabel.Add(label);
                }
            }

            // The table is repositioned on every refresh, since existing labels may have new text.
            m_rewardLogTable.Reposition();

            if (isAdd && m_rewardLogScrollView!= null)
            {
                m_rewardLogScrollView.ResetPosition();
            }
        }

        public override void Release()
        {
            // Cleanup only runs if SetUp assigned the logic, because every unsubscription goes
            // through it.
            if (m_aUiLogic != null)
            {
                UIEventListener.Get(m_maxBtn).onClick = null;

                //资源数量监听
                m_aUiLogic.m_iMoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;

                //活动信息刷新
                m_aUiLogic.m_iMoudlePlay.LogicOperateActivity.EventCele2InfoRefresh -= RefreshLog;
                theCurInfo = null;
                if (dic_modelhook != null)
                {
                    dic_modelhook.Clear();
                    dic_modelhook = null;
                }
                ReleaseModel();
                if (m_ltLogLabel != null)
                {
                    // Each label is removed from the front of the list before its GameObject is
                    // destroyed, until the list is empty.
                    while (m_ltLogLabel.Count > 0)
                    {
                        UILabel label = m_ltLogLabel[0];
                        m_ltLogLabel.Remove(m_ltLogLabel[0]);
                        UnityEngine.Object.Destroy(label.gameObject);
                    }
                }
            }
            
            base.Release();
        }
    }
}
