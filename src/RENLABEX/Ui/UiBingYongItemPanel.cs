/*
 * Shows one BingYong item in a selection list. Setup fills the icon, name, grade, level, equipped
 * marker and red dot from a BingYongMainInfo, and it stores that entry's id and list index. A
 * click reports the stored index to the details logic through SelectedBingYong, and the owning
 * list turns the selection frame on or off through SetSelectState. SetUseStatus and ReSetRedPoint
 * look the entry up again by the stored id, so they show the right entry only after Setup has run.
 * Release puts the index back to -1 and the id back to 0.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Engine;

/************************************************
*功能说明 : 兵佣选择子面板
************************************************/

namespace RENLABEX.Ui
{
    public class UiBingYongItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("兵佣选择挂点")]
        private GameObject m_uiBingYongObj = null;

        [SerializeField]
        [Header("兵佣当前状态挂点")]
        private GameObject m_uiBingYongStaus = null;

        [SerializeField]
        [Header("兵佣Icon")]
        private UISprite m_uiBingYongIcon = null;

        [SerializeField]
        [Header("兵佣名字")]
        private UILabel m_uiBingYongName = null;

        [SerializeField]
        [Header("兵佣的阶")]
        private UILabel m_uiBingYongGrade = null;

        [SerializeField]
        [Header("兵佣的等级")]
        private UILabel m_uiBiongYongLV = null;

        [SerializeField]
        [Header("兵佣未激活锁挂点")]
        private GameObject m_uiBiongYongLock = null;

        [SerializeField]
        [Header("兵佣红点")]
        private GameObject m_uiRedPoint = null;

        [SerializeField]
        [Header("点击挂点")]
        private GameObject m_uiButton = null;

        //当前兵佣的逻辑
        private UiBingYongDetailsLogic m_iLogic = null;

        /// <summary>
        /// Stays -1 until Setup assigns a list position, and Release sets it back to -1.
        /// </summary>
        private int m_nIndex = -1;

        //当前兵佣的ID
        private int curBingYongId;

        public int Index
        {
            get { return m_nIndex; }
        }

        //选中兵佣的委托
        public DelegateOnClickItemPanel EventDelegateOnClickItemPanel;
        public delegate void DelegateOnClickItemPanel(BingYongMainInfo info);

        public override void Init()
        {
            base.Init();
            // The explicit cast expects the panel's UiLogic to be a UiBingYongDetailsLogic and
            // throws InvalidCastException for any other type.
            this.m_iLogic = (UiBingYongDetailsLogic)this.UiLogic;
            //初始化点击函数
            if (this.m_uiButton != null)
            {
                // Assigning onClick replaces any handler already on the button instead of adding a
                // second one.
                UIEventListener.Get(this.m_uiButton).onClick = this.OnClickItem;
            }

            //初始化选中框隐藏
            if(this.m_uiBingYongObj)
            {
                // The selection frame starts hidden, and only SetSelectState turns it on.
                CTools.SetActive(m_uiBingYongObj, false);
            }
        }

        public override void Release()
        {
            base.Release();
            m_nIndex = -1;
            curBingYongId = 0;
        }

        private void OnClickItem(GameObject go)
        {
            //点击当前兵佣选中
            if(this.m_iLogic != null)
            {
                // Passes false as the second argument, while the list's drag callback passes true
                // for the same call.
                m_iLogic.SelectedBingYong(m_nIndex, false);
            }
        }
            

        #region 布局信息的设置
        public void Setup(BingYongMainInfo info, int nIndex)
        {
            // A null info leaves every widget, the stored index and the stored id as they were.
            if (null == info)
            {
                return;
            }
            //赋值兵佣ID
            curBingYongId = info.BingYongId;

            this.m_nIndex = nIndex;

            BingYongBaseData baseData = info.CurBingYongBaseData;
            BingYongLevelData lvData = info.CurBingYongLevelData;

            // The icon, name and equipped marker need base data and keep their old content without
            // it, while grade and level below are still refreshed.
            if (baseData != null)
            {
                //设置兵佣Icon
                if (this.m_uiBingYongIcon != null)
                {
                    SetIcon(this.m_uiBingYongIcon, baseData.icon);
                }
                //设置兵佣名字
                if (this.m_uiBingYongName != null)
                {
                    this.m_uiBingYongName.text = CTools.GetTextByStrID(baseData.name);
                }

                if (m_uiBingYongStaus != null)
                {
                    //如果兵佣已经装备挂出装备的标识
                    CTools.SetActive(m_uiBingYongStaus, info.CurBingYongStaus ==BingYongStaus.EN_UnLock_Equiped);
                }
            }


            if (this.m_uiBingYongGrade != null)
            {
                // Grade and level are hidden only for the EN_Lock status, and every other status
                // shows them.
                CTools.SetActive(m_uiBingYongGrade.gameObject, info.CurBingYongStaus != BingYongStaus.EN_Lock);
                // Without level data the text falls back to "0阶". Otherwise the by_grade text id
                // is resolved and "阶" is appended to it.
                m_uiBingYongGrade.text = lvData == null ? "0阶" : CTools.GetTextByStrID(lvData.by_grade) + "阶";
            }
            if (this.m_uiBiongYongLV != null)
            {
                CTools.SetActive(m_uiBiongYongLV.gameObject, info.CurBingYongStaus != BingYongStaus.EN_Lock);
                // The level value is printed after "Lv.", so a value of 5 shows "Lv.5", and
                // missing level data shows "Lv.0".
                m_uiBiongYongLV.text = lvData == null ? "Lv.0" : "Lv." + lvData.by_lvl_text.ToString() ;
            }
            //设置红点
            ReSetRedPoint();
        }
        #endregion

        #region 设置当前兵佣的选中状态
        public void SetSelectState(bool state)
        {
            if(this.m_uiBingYongObj)
            {
                CTools.SetActive(m_uiBingYongObj, state);
            }
        }
        #endregion

        #region 设置兵佣装备状态
        public void SetUseStatus()
        {
            if (this.m_uiBingYongStaus)
            {
                // Reads the live entry by the stored id, so the marker follows the current status
                // and not the info passed to Setup. An unknown id leaves the marker unchanged.
                BingYongMainInfo info = m_iLogic.MoudlePlay.LogicBingYong.GetBingYongInfoByID(curBingYongId);
                if (null != info)
                {
                    //如果兵佣已经装备挂出装备的标识
                    CTools.SetActive(m_uiBingYongStaus, info.CurBingYongStaus == BingYongStaus.EN_UnLock_Equiped);
                }
            }
        }
        #endregion

        #region 设置兵佣红点
        /// <summary>
        /// The checks short-circuit in the order written. CanCombineEquip takes no id, so whenever
        /// it holds, every item that is refreshed shows its dot.
        /// </summary>
        public void ReSetRedPoint()
        {
            // Hidden first, so the dot stays visible only when at least one of the checks below
            // passes.
            CTools.SetActive(m_uiRedPoint, false);
            /*
             * 红点的几种情况：
             * 1、解锁条件满足
             * 2、升级或升阶条件满足
             * 3、更换装备条件满足
             * 4、合成装备条件满足
            */
            if (m_iLogic.MoudlePlay.LogicBingYong.CanUnLock(curBingYongId) ||
                    m_iLogic.MoudlePlay.LogicBingYong.CanLevelUpOrGrade(curBingYongId) ||
                    m_iLogic.MoudlePlay.LogicBingYong.CanChangeEquip(curBingYongId) ||
                    m_iLogic.MoudlePlay.LogicBingYong.CanCombineEquip())
            {
                CTools.SetActive(m_uiRedPoint, true);
            }
        }
        #endregion
    }	
}
