/*
 * Drives one hole slot of a panel: the hole is found by asking the panel logic for m_nHoleId, and
 * its look is rebuilt by Setup. SetMountHole wires the toggle click, resolves the logic, takes the
 * hole and subscribes to its EventUpdate, so every update from the hole calls Setup again. Setup
 * picks one of four looks: no hole, hole not open, open with a part, and open but empty. Clicks
 * forward the current hole to whoever is listening on EventOnClick. Release drops the subscription
 * and the hole reference.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneHolePanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("未解锁根节点")]
        GameObject m_objUnLock;

        [SerializeField]
        [Tooltip("未安装根节点")]
        GameObject m_objUnSetup;

        [SerializeField]
        [Tooltip("安装后显示图标")]
        RenlabexUISprite m_uiSpriteIcon;

        [SerializeField]
        [Tooltip("点击碰撞")]
        GameObject m_objCollider;

        [SerializeField]
        [Tooltip("点击toggle")]
        UIToggle m_uiToggleHole;

        [SerializeField]
        [Tooltip("已安装品质")]
        RenlabexUISprite m_uiSpriteQuality;

        [SerializeField]
        [Tooltip("小红点")]
        GameObject m_objMountPoint;

        [SerializeField]
        [Tooltip("名字")]
        UILabel m_uiNameLabel;

        /// <summary>
        /// Set per instance. When true, the quality sprite is hidden on empty or locked holes, and
        /// an installed part uses SetMountHoleQualityIcon. When false, the quality sprite stays
        /// visible in every state and SetQualityIcon is used.
        /// </summary>
        public bool bIsRound;

        /// <summary>
        /// Key handed to the logic's GetHole; it decides which hole this widget mirrors.
        /// </summary>
        [SerializeField]
        [Tooltip("部件位置ID")]
        int m_nHoleId;

        UiMountSpiritStoneLogic m_aLogic;

        /// <summary>
        /// Null when the logic returns no hole for m_nHoleId, or after Release; Setup shows the
        /// locked look for null.
        /// </summary>
        CMountSpiritStoneHoleInfo m_aHole;

        public CMountSpiritStoneHoleInfo Hole
        {
            get { return m_aHole; }
        }

        public override void Init()
        {
            base.Init();
            SetMountHole();
        }

        /// <summary>
        /// Init calls this, and it can also be called again from outside. The toggle handler is
        /// attached even when no logic is found, but the hole and the visuals are only set when the
        /// logic is present.
        /// </summary>
        public void SetMountHole()
        {
            if (null != m_uiToggleHole)
            {
                ToolsForUI.AddClickEvent(m_uiToggleHole.gameObject, OnClickHole);
            }
            // An 'as' cast, so logic of any other type gives null: Setup is then skipped and the
            // widgets keep their prefab state.
            m_aLogic = this.UiLogic as UiMountSpiritStoneLogic;
            if (null != m_aLogic)
            {
                m_aHole = m_aLogic.GetHole(m_nHoleId);
                if (null != m_aHole)
                {
                    // Keeps the slot live: later changes to the hole re-run Setup through OnUpdate
                    // until Release unsubscribes.
                    m_aHole.EventUpdate += OnUpdate;
                }
                Setup();
            }
        }

        void Setup()
        {
            // No hole: show the locked root, hide the icon, the red point and the empty-slot root,
            // and clear the name.
            if (null == m_aHole)
            {
                if (null != m_objMountPoint)
                {
                    m_objMountPoint.gameObject.SetActive(false);
                }

                if (null != m_uiSpriteIcon)
                {
                    m_uiSpriteIcon.gameObject.SetActive(false);
                }
                if (null != m_uiSpriteQuality)
                {
                    if (bIsRound)
                    {
                        m_uiSpriteQuality.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_uiSpriteQuality.gameObject.SetActive(true);
                    }
                }
                if (null != m_objUnSetup)
                {
                    m_objUnSetup.SetActive(false);
                }

                if (null != m_objUnLock)
                {
                    m_objUnLock.SetActive(true);
                }

                if (null != m_uiNameLabel)
                {
                    m_uiNameLabel.text = string.Empty;
                }
                return;
            }
            // An existing hole that is open shows either its part or the empty-slot root; a closed
            // one falls to the locked look at the end.
            if (m_aHole.Open)
            {
                if (null != m_uiNameLabel)
                {
                    // Looks up the name table by HoleId with no presence check, so the table must
                    // hold every hole id the logic can return.
                    MountSpiritStoneData aMountSpiritStoneData = LiteExtra.AData<MountSpiritStoneData>.Dict[m_aHole.HoleId];
                    m_uiNameLabel.text = aMountSpiritStoneData.name;
                }
                // 在装备中的
                if (m_aHole.PartItem != null)
                {
                    CMountSpiritStonePartItemInfo partItem = m_aHole.PartItem;
                    if (null != partItem)
                    {
                        if (null != m_uiSpriteIcon)
                        {
                            m_uiSpriteIcon.gameObject.SetActive(true);
                            // The icon path comes from the part's model data; the icon is turned
                            // on before the sprite is set.
                            SetIcon(m_uiSpriteIcon, partItem.aModelData.icon.SourcePath);
                        }
                        if (null != m_uiSpriteQuality)
                        {
                            m_uiSpriteQuality.gameObject.SetActive(true);
                            // Both branches set the quality sprite from the same quality value and
                            // differ only in the helper, chosen by bIsRound.
                            if (bIsRound)
                            {
                                SetMountHoleQualityIcon(m_uiSpriteQuality, partItem.aModelData.quality);
                            }
                            else
                            {
                                SetQualityIcon(m_uiSpriteQuality, partItem.aModelData.quality);
                            }
                        }
                    }
                    if (null != m_objUnSetup)
                    {
                        m_objUnSetup.SetActive(false);
                    }
                    if (null != m_objUnLock)
                    {
                        m_objUnLock.SetActive(false);
                    }
                    if (null != m_objMountPoint)
                    {
                        m_objMountPoint.gameObject.SetActive(false);
                    }
                    if (null != m_objMountPoint)
                    {
                        // After being hidden above, the red point is turned on again only when
                        // CompareGsValue returns true for the part's GS and this hole's id.
                        bool bIsTrue = m_aLogic.CompareGsValue(partItem.GS, Hole.HoleId);
                        m_objMountPoint.gameObject.SetActive(bIsTrue);
                    }
                }
                // 没装备的
                else
                {
                    if (null != m_uiSpriteIcon)
                    {
                        m_uiSpriteIcon.gameObject.SetActive(false);
                    }
                    if (null != m_uiSpriteQuality)
                    {
                        if (bIsRound)
                        {
                            m_uiSpriteQuality.gameObject.SetActive(false);
                        }
                        else
                        {
                            m_uiSpriteQuality.gameObject.SetActive(true);
                        }
                    }
                    if (null != m_objMountPoint)
                    {
                        // An empty hole compares with 0 in place of a part's GS, so the red point
                        // can still show on an empty slot.
                        bool bIsTrue = m_aLogic.CompareGsValue(0, Hole.HoleId);
                        m_objMountPoint.gameObject.SetActive(bIsTrue);
                    }
                    if (null != m_objUnSetup)
                    {
                        m_objUnSetup.SetActive(true);
                    }
                    if (null != m_objUnLock)
                    {
                        m_objUnLock.SetActive(false);
                    }
                }
            }
            // 未开启
            else
            {
                // Closed but existing hole: the name is filled here, unlike the no-hole branch,
                // which clears it.
                if (null != m_uiNameLabel)
                {
                    MountSpiritStoneData aMountSpiritStoneData = LiteExtra.AData<MountSpiritStoneData>.Dict[m_aHole.HoleId];
                    m_uiNameLabel.text = aMountSpiritStoneData.name;
                }
                if (null != m_objMountPoint)
                {
                    m_objMountPoint.gameObject.SetActive(false);
                }

                if (null != m_uiSpriteIcon)
                {
                    m_uiSpriteIcon.gameObject.SetActive(false);
                }

                if (null != m_uiSpriteQuality)
                {
                    if (bIsRound)
                    {
                        m_uiSpriteQuality.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_uiSpriteQuality.gameObject.SetActive(true);
                    }
                }
                if (null != m_objUnSetup)
                {
                    m_objUnSetup.SetActive(false);
                }

                if (null != m_objUnLock)
                {
                    m_objUnLock.SetActive(true);
                }

            }
        }
        public delegate void DelegateOnClick(CMountSpiritStoneHoleInfo aHole);

        /// <summary>
        /// Public multicast field, so any holder can assign or add handlers. Each handler receives
        /// m_aHole, which can be null.
        /// </summary>
        public DelegateOnClick EventOnClick;

        /// <summary>
        /// The GameObject argument is ignored; only the stored hole is passed on.
        /// </summary>
        void OnClickHole(GameObject go)
        {
            if (null != EventOnClick)
            {
                EventOnClick(m_aHole);
            }
        }


        public override void Release()
        {
            // Unsubscribing before clearing the reference stops the hole from calling Setup on a
            // released widget; with no hole, only base.Release runs.
            if (null != m_aHole)
            {
                m_aHole.EventUpdate -= OnUpdate;
                m_aHole = null;
            }
            base.Release();
        }

        private void OnUpdate()
        {
            Setup();
        }

        /// <summary>
        /// Triggers the same path as a real click; m_objCollider is passed only to fit the handler
        /// signature.
        /// </summary>
        public void Click()
        {
            OnClickHole(m_objCollider);
        }

        /// <summary>
        /// Sets only the toggle's checked state; the hole and EventOnClick are not touched.
        /// </summary>
        public void SetTrue(bool bIsTrue)
        {
            if (null != m_uiToggleHole)
            {
                m_uiToggleHole.value = bIsTrue;
            }
        }
    }

}
