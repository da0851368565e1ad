/*
 * Shows one mount as a selectable list item. Setup stores the mount and its click callback,
 * colours the quality background and then calls RefreshStatus. RefreshStatus asks the owning
 * UiMountMainLogic whether the mount is in use and whether an unlock item exists, and from that
 * sets the icon's grey state, the hint objects, the grade label, the icon's visibility and the
 * lock sprite. Init must run before Setup because it caches the logic that RefreshStatus and
 * IsCanClick use. Clicks on the collider pass the stored mount to the callback, and IsCanClick
 * reads the next-grade state that SetNextGrateMount left behind.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMountListPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// Receives the clicked mount and the item itself, so the receiver can change this item's
        /// toggle.
        /// </summary>
        public delegate void DelegateClick(CMountInfo aMount, UiMountListPanel panel);

        [SerializeField]
        [Tooltip("坐骑图标")]
        RenlabexUISprite m_aIcon;

        [SerializeField]
        [Tooltip("可解锁的提示")]
        GameObject m_aCanUnLockHint;

        [SerializeField]
        [Tooltip("乘骑中的提示")]
        GameObject m_aUseHint;

        [SerializeField]
        [Tooltip("点击碰撞")]
        GameObject m_aCollider;

        [SerializeField]
        [Tooltip("UIToggle")]
        UIToggle m_uiToggle;

        [SerializeField]
        [Tooltip("未解锁问号sprite")]
        RenlabexUISprite m_uiSptiteNoLockSprite;

        [SerializeField]
        [Tooltip("坐骑品质bg")]
        RenlabexUISprite m_uiSpriteQualityBg;

        [SerializeField]
        [Tooltip("坐骑阶数")]
        UILabel m_uiMountGrate;

        /// <summary>
        /// Cached in Init from UiLogic; RefreshStatus and IsCanClick dereference it.
        /// </summary>
        UiMountMainLogic m_aLogic;
        /// <summary>
        /// Set by SetNextGrateMount when the next grade row's dis_mountbase equals this mount's id;
        /// such a mount is shown and can be clicked even while it is not open.
        /// </summary>
        bool m_bIsNextGrate;//是否显示为下一阶的坐骑
        /// <summary>
        /// Stays null until Setup, so a click before that does nothing.
        /// </summary>
        DelegateClick m_aEvent;
        CMountInfo m_aMount;

        /// <summary>
        /// The grade row at grade_id + 1, kept from the last SetNextGrateMount call that found one;
        /// while it is null, IsCanClick never rejects a click.
        /// </summary>
        MountGrateData m_aNextGrateData;

        public UiMountListPanel()
        {

        }

        /// <summary>
        /// Resets the item: icon not grey, both hints handled, no question-mark sprite and toggle
        /// off. m_aMount is still null at this point, so SetupUse leaves the grade label untouched.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // The as-cast leaves m_aLogic null when UiLogic is some other type.
            m_aLogic = this.UiLogic as UiMountMainLogic;
            SetupUse(false);
            SetupOpen(true);
            SetupUnLock(false);
            m_bIsNextGrate = false;

            ToolsForUI.AddClickEvent(m_aCollider, OnClick);
            SetMountUnLock(false);
            SetToggleState(false);
        }

        public override void Release()
        {
            SetToggleState(false);
            base.Release();
        }

        /// <summary>
        /// The GameObject argument is ignored; the callback always receives the stored mount and
        /// this item.
        /// </summary>
        void OnClick(GameObject go)
        {
            if (m_aEvent != null)
            {
                m_aEvent(m_aMount, this);
            }

        }
        /// <summary>
        /// 是否可以被点击
        /// </summary>
        /// <returns></returns>
        public bool IsCanClick()
        {
            // Reads m_aMount, so Setup must have stored a mount first.
            MountBaseData mountdata = AData<MountBaseData>.Dict[m_aMount.MountId];
            if (mountdata != null && mountdata.is_fashion == 0)
            {
                // A click is refused only for a non-fashion mount that is not open, not shown as
                // the next grade, has a next-grade row and has no unlock item.
                if (!m_aMount.Open && !m_bIsNextGrate && m_aNextGrateData != null && !m_aMount.bCanUnLock)
                {
                    // The notice is formatted with the name of the grade row keyed by the mount's
                    // own grade_id; the toggle is then turned off so the item does not look
                    // selected.
                    MountGrateData NextMountData = AData<MountGrateData>.Dict[m_aMount.MountData.grade_id];
                    if (NextMountData != null)
                    {
                        m_aLogic.MoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90094738), NextMountData.name), 0, true, false);
                        SetToggleState(false);
                        return false;
                    }
                }
            }
            // Reached in every other case, including when the base data row is null.
            return true;
        }

        public void SetToggleState(bool IsTrue)
        {
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(IsTrue);
            }
        }

        /// <summary>
        /// 获得坐骑信息
        /// </summary>
        public CMountInfo Mount
        {
            get { return m_aMount; }
        }

        /// <summary>
        /// 设置坐骑表现状态
        /// </summary>
        /// <param name="bSet">true为打开, false为关闭</param>
        public void Set(bool bSet)
        {
            SetToggleState(bSet);
            OnClick(m_aCollider);
        }

        /// <summary>
        /// 设置坐骑信息
        /// </summary>
        /// <param name="aMount"></param>
        /// <param name="dl">点击回调</param>
        public void Setup(CMountInfo aMount, DelegateClick dl)
        {
            // On invalid input nothing is stored, so any earlier mount and callback stay in place.
            if (aMount == null || aMount.MountData == null) { return; }

            m_aMount = aMount;
            m_aEvent = dl;

            if (m_uiSpriteQualityBg != null)
            {
                ItemBaseData itemData = null;
                // If no item row exists, the background sprite keeps its old quality image, but it
                // is still greyed for a mount that is not open.
                AData<ItemBaseData>.Dict.TryGetValue(aMount.MountData.item_id, out itemData);
                if (itemData != null)
                {
                    this.SetQualityIcon(m_uiSpriteQualityBg, itemData.quality);
                }

                m_uiSpriteQualityBg.gray = !aMount.Open;
            }
            RefreshStatus();
        }

        /// <summary>
        /// The use hint is switched on at every call, and only the fashion branch switches it off
        /// again. In use, the label shows the fixed in-use text. Otherwise a non-fashion mount
        /// shows its grade name, and a fashion mount gets an empty label.
        /// </summary>
        void SetupUse(bool bUse)
        {
            if (m_aUseHint != null)
            {
                m_aUseHint.SetActive(true);
                if (bUse)
                {
                    if (m_uiMountGrate != null)
                    {
                        m_uiMountGrate.text = "[1ff634]" + CTools.GetTextByStrID(90095376) + "[-]"; //坐骑阶数显示已乘骑
                    }
                }
                else if (m_uiMountGrate != null && m_aMount != null)
                {
                    if (m_aMount.MountData.is_fashion == 0)
                    {
                        // Spirit mounts look up the same grade_id in the spirit grade table
                        // instead of the normal grade table.
                        if (m_aMount.MountData.is_spirit == 1)//灵兽的 单独显示
                        {
                            MountBaseSpiritGradeData spiritdata = null;
                            AData<MountBaseSpiritGradeData>.Dict.TryGetValue(m_aMount.MountData.grade_id, out spiritdata);
                            if (spiritdata != null)
                            {
                                m_uiMountGrate.text = spiritdata.GradeName;
                            }
                        }
                        else
                        {
                            MountGrateData mountgradedata = null;
                            AData<MountGrateData>.Dict.TryGetValue(m_aMount.MountData.grade_id, out mountgradedata);
                            if (mountgradedata != null)
                            {
                                m_uiMountGrate.text = mountgradedata.name;
                            }
                        }
                    }
                    else
                    {
                        m_aUseHint.SetActive(false);
                        m_uiMountGrate.text = string.Empty;
                    }
                }
            }
        }

        void SetupOpen(bool bOpen)
        {
            if (m_aIcon != null)
            {
                m_aIcon.gray = !bOpen;
            }
        }

        void SetupUnLock(bool bUnLockHint)
        {
            if (m_aCanUnLockHint != null)
            {
                m_aCanUnLockHint.SetActive(bUnLockHint);
            }
        }

        /// <summary>
        /// 坐骑锁的状态
        /// </summary>
        /// <param name="bUnLock">true为没有解锁</param>
        void SetMountUnLock(bool bUnLock)
        {
            if (m_uiSptiteNoLockSprite != null)
            {
                    m_uiSptiteNoLockSprite.gameObject.SetActive(bUnLock);
            }
        }

        /// <summary>
        /// Looks up the grade after nGrateId: for grade_id 4, row 5 is read, and if row 5's
        /// dis_mountbase equals nMountId the mount counts as next grade. If row 5 is missing, both
        /// next-grade fields keep their earlier values.
        /// </summary>
        void SetNextGrateMount(int nMountId, int nGrateId, bool bIsCanUnLock)
        {
            int nNextGrateId = nGrateId + 1;
            MountGrateData grateData = null;
            AData<MountGrateData>.Dict.TryGetValue(nNextGrateId, out grateData);
            if (grateData != null)
            {
                m_aNextGrateData = grateData;
                m_bIsNextGrate = nMountId == grateData.dis_mountbase;
            }

            MountBaseData BaseData = AData<MountBaseData>.Dict[nMountId];
            if (BaseData != null)
            {
                if (m_aIcon != null)
                {
                    if (BaseData.is_fashion == 0)
                    {
                        // A non-fashion mount that is neither next grade nor open has its icon
                        // hidden.
                        if (!m_bIsNextGrate && !m_aMount.Open)//下阶的和解锁了的都显示（不是下阶的没有解锁  不显示坐骑）
                        {
                            m_aIcon.gameObject.SetActive(false);
                        }
                        else
                        {   
                            m_aIcon.gameObject.SetActive(true);
                            if (m_aIcon != null)
                            {
                                SetIcon(m_aIcon, m_aMount.MountData.icon);
                            }
                        }
                    }
                    else if (BaseData.is_fashion == 1)
                    {
                        m_aIcon.gameObject.SetActive(true);
                        if (m_aIcon != null)
                        {
                            SetIcon(m_aIcon, m_aMount.MountData.icon);
                        }
                    }
                }

                if (m_uiSptiteNoLockSprite != null)
                {
                    // With no unlock item, the lock appears for a non-fashion mount exactly when
                    // its icon was hidden above.
                    if (!bIsCanUnLock)//正常
                    {

                        if (BaseData.is_fashion == 0)
                        {
                            SetMountUnLock(!m_aMount.Open && !m_bIsNextGrate);
                        }
                        else if (BaseData.is_fashion == 1)//时装 不显示锁
                        {
                            SetMountUnLock(false);
                        }
                    }
                    else//显示解锁
                    {
                        if (m_aIcon != null)
                        {
                            m_aIcon.gameObject.SetActive(true);
                            SetIcon(m_aIcon, m_aMount.MountData.icon);
                        }
                        SetMountUnLock(false);
                    }
                }
            }
        }

        void SetMountIcon()
        {
            if (m_aIcon != null)
            {
                m_aIcon.gameObject.SetActive(true);
                SetIcon(m_aIcon, m_aMount.MountData.icon);
            }
        }

        /// <summary>
        /// 刷新该item的状态（是否正在使用，是否解锁）
        /// </summary>
        public void RefreshStatus()
        {
            bool bIsCanUnLock = m_aLogic.HaveUnLockItem(m_aMount.MountId);
            SetupOpen(m_aMount.Open);
            SetupUse(m_aLogic.IsMountUse(m_aMount.MountId));
            // The unlock hint appears only for a mount that is not open and has an unlock item.
            SetupUnLock(!m_aMount.Open && bIsCanUnLock);
            // SetNextGrateMount decides whether the icon or the lock is shown and stores the
            // next-grade data.
            SetNextGrateMount(m_aMount.MountId, m_aMount.MountData.grade_id, bIsCanUnLock);
        }
    }

}
