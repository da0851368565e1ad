/*
 * Shows one mount part slot and keeps it in step with its CMountHoleInfo. SetMountHole, which Init
 * calls and a parent can call again, takes the refit logic from UiLogic, looks up the hole by the
 * serialized m_nHoleId, subscribes to its EventUpdate and renders it through Setup. Every later
 * EventUpdate re-runs Setup through OnUpdate. Setup picks one of three looks: locked, open but
 * empty, or open with a part installed. Taps on the toggle, or calls to Click, raise EventOnClick
 * with the current hole, and Release drops the subscription so the hole no longer drives this
 * panel.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 某部件界面（某一部位部件界面）
    /// </summary>
    public class UiMountHolePanel : NGUIPanelBase
    {
        #region 成员变量

        /// <summary>
        /// 未解锁根节点
        /// </summary>
        [SerializeField, Tooltip("未解锁根节点")]
        private GameObject m_objUnLock;
        /// <summary>
        /// 未安装根节点
        /// </summary>
        [SerializeField, Tooltip("未安装根节点")]
        private GameObject m_objUnSetup;
        /// <summary>
        /// 安装后显示图标
        /// </summary>
        [SerializeField, Tooltip("安装后显示图标")]
        private RenlabexUISprite m_uiSpriteIcon;
        /// <summary>
        /// 点击碰撞
        /// </summary>
        [SerializeField, Tooltip("点击碰撞")]
        private GameObject m_objCollider;
        /// <summary>
        /// 点击toggle
        /// </summary>
        [SerializeField, Tooltip("点击toggle")]
        private UIToggle m_uiToggleHole;
        /// <summary>
        /// 安装后已安装部件品质边框
        /// </summary>
        [SerializeField, Tooltip("已安装品质")]
        private RenlabexUISprite m_uiSpriteQuality;
        /// <summary>
        /// 小红点
        /// </summary>
        [SerializeField, Tooltip("小红点")]
        private GameObject m_objMountPoint;
        /// <summary>
        /// 坐骑部件位置样式 true圆形 false矩形
        /// </summary>
        public bool bIsRound = false;

        /// <summary>
        /// 部件位置ID
        /// </summary>
        [SerializeField, Tooltip("部件位置ID")]
        private int m_nHoleId;

        /// <summary>
        /// 改装逻辑
        /// </summary>
        private UiMountRefitLogic m_aLogic;
        /// <summary>
        /// 坐骑部件位置
        /// </summary>
        private CMountHoleInfo m_aHole;
        /// <summary>
        /// 某部件界面点击委托
        /// </summary>
        public DelegateOnClick EventOnClick;
        #endregion

        #region 公共接口
        /// <summary>
        /// 某部件界面点击委托类型
        /// </summary>
        /// <param name="aHole"></param>
        public delegate void DelegateOnClick(CMountHoleInfo aHole);

        /// <summary>
        /// 坐骑部件位置
        /// </summary>
        public CMountHoleInfo Hole
        {
            get
            {
                return this.m_aHole;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            SetMountHole();
        }
        /// <summary>
        /// 设置某部件界面信息
        /// </summary>
        public void SetMountHole()
        {
            if (m_uiToggleHole != null)
            {
                // The toggle's GameObject gets OnClickHole as its click handler, so a tap raises
                // EventOnClick with whatever hole is current at the moment of the tap.
                ToolsForUI.AddClickEvent(m_uiToggleHole.gameObject, OnClickHole);
            }
            // The as-cast gives null when UiLogic is missing or is another logic type; the lookup
            // and rendering below are then skipped and the panel keeps its previous hole and look.
            this.m_aLogic = base.UiLogic as UiMountRefitLogic;
            if (this.m_aLogic != null)
            {
                if (this.m_aHole != null)
                {
                    this.m_aHole.EventUpdate -= OnUpdate;
                }
                // GetHole resolves the slot from the serialized m_nHoleId; if it returns null,
                // Setup returns at once and no widget state changes.
                this.m_aHole = this.m_aLogic.GetHole(this.m_nHoleId);
                if (this.m_aHole != null)
                {
                    // The handler is detached from the previous hole above, so each call leaves
                    // exactly one subscription for Release to remove.
                    this.m_aHole.EventUpdate += OnUpdate;
                }
                // Setup reads m_aLogic in its open branches, which is why it runs only inside this
                // branch.
                Setup();
            }
        }
        /// <summary>
        /// 设置装备（界面开始后执行）
        /// </summary>
        private void Setup()
        {
            // With no hole resolved, every widget is left exactly as it was.
            if (this.m_aHole == null)
            {
                return;
            }
            // Open decides between the locked look (the final else branch) and the two unlocked
            // looks, which split on whether PartItem is set.
            if (this.m_aHole.Open == true)
            {
                // The return value of this id-taking call is discarded, so only its effect on the
                // logic counts here; the parameterless GetMountPartItem is read later in the
                // empty-slot branch.
                this.m_aLogic.GetMountPartItem(m_aHole.HoleId);
                if (this.m_aHole.PartItem != null)
                {
                    // The as-cast leaves mountPart null if PartItem is some other item type, and
                    // then the icon and quality frame are not touched.
                    CMountPartItemInfo mountPart = this.m_aHole.PartItem as CMountPartItemInfo;
                    if (mountPart != null)
                    {
                        if (this.m_uiSpriteIcon != null)
                        {
                            this.m_uiSpriteIcon.gameObject.SetActive(true);
                            this.SetIcon(this.m_uiSpriteIcon, mountPart.aModelData.icon.SourcePath);
                        }
                        if (this.m_uiSpriteQuality != null)
                        {
                            this.m_uiSpriteQuality.gameObject.SetActive(true);
                            // Round slots draw their frame with SetMountHoleQualityIcon and
                            // rectangular ones with SetQualityIcon, both keyed by the part's
                            // quality.
                            if (bIsRound == true)
                            {
                                SetMountHoleQualityIcon(this.m_uiSpriteQuality, mountPart.aModelData.quality);
                            }
                            else
                            {
                                SetQualityIcon(this.m_uiSpriteQuality, mountPart.aModelData.quality);
                            }
                        }
                    }
                    if (this.m_objUnSetup != null)
                    {
                        this.m_objUnSetup.SetActive(false);
                    }
                    if (this.m_objUnLock != null)
                    {
                        this.m_objUnLock.SetActive(false);
                    }
                    if (this.m_objMountPoint != null)
                    {
                        this.m_objMountPoint.gameObject.SetActive(false);
                    }


                    //IF有背包（比较)战力 去掉大于背包的部件
                    if (this.m_objMountPoint != null)//以背包战力比较
                    {
                        // The red dot ends up showing the result of CompareGsValue on the
                        // installed part's GS, which replaces the hidden state set just above.
                        bool bShow = this.m_aLogic.CompareGsValue(mountPart.GS);
                        this.m_objMountPoint.gameObject.SetActive(bShow);
                    }
                }
                else
                {
                    if (this.m_uiSpriteIcon != null)
                    {
                        this.m_uiSpriteIcon.gameObject.SetActive(false);
                    }
                    if (this.m_uiSpriteQuality != null)
                    {

                        // An empty open slot hides the quality frame when round but keeps it
                        // visible when rectangular; the locked branch below follows the same rule.
                        if (bIsRound == true)
                        {
                            this.m_uiSpriteQuality.gameObject.SetActive(false);
                        }
                        else
                        {
                            this.m_uiSpriteQuality.gameObject.SetActive(true);
                        }
                    }
                    if (this.m_objMountPoint != null)
                    {
                        bool bShow = false;
                        // The red dot turns on as soon as one candidate part's level_limited
                        // passes RoleInfo.ComparisonLevel, and the loop then breaks. A null or
                        // empty candidate list leaves it hidden. For example, with three
                        // candidates where only the second passes, bShow becomes true after two
                        // iterations.
                        if (this.m_aLogic.GetMountPartItem() != null && this.m_aLogic.GetMountPartItem().Count > 0)
                        {
                            for (int i = 0; i < this.m_aLogic.GetMountPartItem().Count; i++)
                            {
                                if (this.m_aLogic.MoudlePlay.RoleInfo.ComparisonLevel(this.m_aLogic.GetMountPartItem()[i].aModelData.level_limited))
                                {
                                    bShow = true;
                                    break;
                                }
                            }
                        }
                        this.m_objMountPoint.gameObject.SetActive(bShow);
                    }
                    if (this.m_objUnSetup != null)
                    {
                        this.m_objUnSetup.SetActive(true);
                    }
                    if (this.m_objUnLock != null)
                    {
                        this.m_objUnLock.SetActive(false);
                    }
                }
            }
            else
            {
                // Locked slot: only the unlock root is shown, while the icon, red dot and
                // empty-slot root are hidden.
                if (this.m_objMountPoint != null)
                {
                    this.m_objMountPoint.gameObject.SetActive(false);
                }
                if (this.m_uiSpriteIcon != null)
                {
                    this.m_uiSpriteIcon.gameObject.SetActive(false);
                }
                if (this.m_uiSpriteQuality != null)
                {
                    if (bIsRound == true)
                    {
                        this.m_uiSpriteQuality.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.m_uiSpriteQuality.gameObject.SetActive(true);
                    }
                }
                if (this.m_objUnSetup != null)
                {
                    this.m_objUnSetup.SetActive(false);
                }
                if (this.m_objUnLock != null)
                {
                    this.m_objUnLock.SetActive(true);
                }
            }

        }
        /// <summary>
        /// 点击某部件位置
        /// </summary>
        /// <param name="go"></param>
        private void OnClickHole(GameObject go)
        {
            // With no listener attached, the tap does nothing; m_aHole may be null and is passed
            // on as is.
            if (EventOnClick != null)
            {
                EventOnClick(m_aHole);
            }
        }

        /// <summary>
        /// 释放当前界面（析构界面执行）
        /// </summary>
        public override void Release()
        {
            // Unsubscribing and clearing m_aHole means a later EventUpdate can no longer re-run
            // Setup, and any Setup call after Release returns at once.
            if (this.m_aHole != null)
            {
                this.m_aHole.EventUpdate -= OnUpdate;
                this.m_aHole = null;
            }
            base.Release();
        }
        /// <summary>
        /// 刷新坐骑部件位置
        /// </summary>
        private void OnUpdate()
        {
            // Re-renders from the hole's current data, so changes to Open or PartItem show without
            // another SetMountHole call.
            Setup();
        }
        #endregion

        #region 触发点击（功能相同）
        /// <summary>
        /// 触发点击（功能相同）
        /// </summary>
        public void Click()
        {
            // m_objCollider is passed only to fit the handler's signature. OnClickHole ignores it,
            // so this raises EventOnClick the same way a tap does, without changing the toggle.
            OnClickHole(m_objCollider);
        }
        /// <summary>
        /// 设置选中
        /// </summary>
        /// <param name="bIsTrue"></param>
        public void SetTrue(bool bIsTrue)
        {
            if (this.m_uiToggleHole != null)
            {
                // This sets the selection look only; it goes through the toggle's value, not
                // through the click handler that raises EventOnClick.
                this.m_uiToggleHole.value = bIsTrue;
            }
        }
        #endregion
    }
}
