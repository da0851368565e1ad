/*
 * Pools of flying text panels for one direction, left, middle or right, and, for middle text, one
 * font colour per instance. The constructor stores the direction and colour and fetches the
 * matching MemoryPool from MemoryPoolManager by prefab path. GetFlyTextPanel spawns from that
 * pool, passing a create callback that loads the same prefab under m_Parent, and
 * ReleaseFlyTextPanel hands panels back to it. nCount tracks the panels in use against the limit
 * that IsFull reports. Release destroys the pool's panels through a matching release callback and
 * zeroes the count. Only one pool field is filled per instance; every other pool field stays null
 * for its lifetime.
 */
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 飘字类
    /// FLYWORDTEXT_LEFT ========= 左上 
    /// FLYWORDTEXT_MIDDLE ===== 中央
    /// FLYWORDTEXT_RIGHT ========= 右下
    /// </summary>
    public class UIRoamFlyWorldInfo : UIRoamBase
    {
        /// <summary>
        /// Filled only for the left direction, from the left label model prefab; the colour plays
        /// no part in choosing it.
        /// </summary>
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_LeftFlyTextPanel;
        /// <summary>
        /// Generic centre pool, used for middle text whose colour has no dedicated case in the
        /// switches. It is filled from the centre label model prefab.
        /// </summary>
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleFlyTxtPanel;
        /// <summary>
        /// Filled only for the right direction, from the right label model prefab, whatever the
        /// colour.
        /// </summary>
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_RightFlyTxtPanel;

        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleHeadInfoFlyPanel_Red;
        
        
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleHeadInfoFlyPanel_BrightRed;        // 亮红 Protected              7
        
        
        
        
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleHeadInfoFlyPanel_Rosiness;
        
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleHeadInfoFlyPanel_Gray;             // 灰色 miss                  1
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleHeadInfoFlyPanel_DarkGrey;
        /// <summary>
        /// Like every other middle colour pool, the fields from here down are filled only when the
        /// direction is middle and the colour matches; otherwise they stay null.
        /// </summary>
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleHeadInfoFlyPanel_Green;           // 绿色 recover                2
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleHeadInfoFlyPanel_Yellow;           // 黄色 Increase_MP            6
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleHeadInfoFlyPanel_Blue;             // 蓝色 Vampire                8
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleHeadInfoFlyPanel_DamageSmash;      // 粉色                        10
        private MemoryPool<UiRoamHeadInfoFlyTextPanel> m_MiddleHeadInfoFlyPanel_DamageBlock;      // 墨绿色                      9



        /// <summary>
        /// One limit for every direction and colour. An instance reports full at 10 panels in use,
        /// whichever pool it holds.
        /// </summary>
        private const int MAX_ROAMHEAD = 10;
        private const int INIT_ROAMHEAD = 5;
        /// <summary>
        /// Number of panels handed out and not yet returned. Only a non-null spawn raises it and
        /// only a successful despawn lowers it, so failed calls leave the count unchanged.
        /// </summary>
        private int nCount = 0;

        /// <summary>
        /// Fixed at construction. InitMemoryPool, GetFlyTextPanel, ReleaseFlyTextPanel and Release
        /// all switch on these two values, so they must stay unchanged for the pool lookups to
        /// agree.
        /// </summary>
        private UIRoamFlyConbination.FLYWORDTEXT m_eWordText;
        private E_FlyWordFontColor               m_eFontColor;

        /// <summary>
        /// The pool is fetched here, so the direction and colour must already be final. m_Parent is
        /// not read until a panel is spawned.
        /// </summary>
        public UIRoamFlyWorldInfo(UIRoamFlyConbination.FLYWORDTEXT eWordText, E_FlyWordFontColor eFontColor)
        {
            // The direction is stored before InitMemoryPool runs because that method switches on
            // it.
            m_eWordText = eWordText;
            m_eFontColor = eFontColor;
            // Called last so that both fields are already set; with them unset the switch would
            // pick the wrong pool or none.
            InitMemoryPool();
        }

        /// <summary>
        /// There is no setter, so the direction that chose the pool cannot drift away from it
        /// later.
        /// </summary>
        public UIRoamFlyConbination.FLYWORDTEXT EWordText
        {
            get { return m_eWordText; }
        }

        /// <summary>
        /// Read-only like EWordText. The colour only matters for middle text.
        /// </summary>
        public E_FlyWordFontColor EFontColor
        {
            get {return m_eFontColor;}
        }

        /// <summary>
        /// Fetches the pool for the current direction and colour by prefab path. The same path must
        /// appear in the matching create callback, so that newly built panels belong to the prefab
        /// the pool is keyed on.
        /// </summary>
        private void InitMemoryPool()
        {
            // For left and right a single pool per side is fetched and the colour is ignored. A
            // direction with no case leaves every pool field null, and GetFlyTextPanel then
            // returns null.
            switch (m_eWordText)
            {
                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_LEFT:
                {
                    // The path must stay identical to the one in OnFlyTextLeftInfoCreate.
                    m_LeftFlyTextPanel = MemoryPoolManager.Instance.GetMemoryPool<UiRoamHeadInfoFlyTextPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromLeftLabelModel.prefab");
                }
                break;

                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_MIDDLE:
                {
                    // Colours with no case of their own fall to the default, which uses the
                    // generic centre label pool. Spawn, despawn and release use the same default,
                    // so any colour added here must be added to all four switches.
                    switch (m_eFontColor)
                    {
                        // Each named colour maps to its own numbered prefab. The same
                        // colour-to-prefab pairs appear again in the create callbacks further
                        // down.
                        case E_FlyWordFontColor.E_FlyWordFontColor_BrightRed:
                        {
                            m_MiddleHeadInfoFlyPanel_BrightRed = MemoryPoolManager.Instance.
                                GetMemoryPool<UiRoamHeadInfoFlyTextPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number7.prefab");
                        }
                        break;
                        case E_FlyWordFontColor.E_FlyWordFontColor_Gray:
                        {
                            m_MiddleHeadInfoFlyPanel_Gray = MemoryPoolManager.Instance.
                                GetMemoryPool<UiRoamHeadInfoFlyTextPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number1.prefab");
                        }
                        break;
                        case E_FlyWordFontColor.E_FlyWordFontColor_Green:
                        {
                            m_MiddleHeadInfoFlyPanel_Green = MemoryPoolManager.Instance.
                                GetMemoryPool<UiRoamHeadInfoFlyTextPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number2.prefab");
                        }
                        break;
                        case E_FlyWordFontColor.E_FlyWordFontColor_Yellow:
                        {
                            m_MiddleHeadInfoFlyPanel_Yellow = MemoryPoolManager.Instance.
                                GetMemoryPool<UiRoamHeadInfoFlyTextPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number6.prefab");
                        }
                        break;
                        case E_FlyWordFontColor.E_FlyWordFontColor_DamageSmash:
                        {
                            m_MiddleHeadInfoFlyPanel_DamageSmash = MemoryPoolManager.Instance.
                                GetMemoryPool<UiRoamHeadInfoFlyTextPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number10.prefab");
                        }
                        break;
                        case E_FlyWordFontColor.E_FlyWordFontColor_DamageBlock:
                        {
                            m_MiddleHeadInfoFlyPanel_DamageBlock = MemoryPoolManager.Instance.
                                GetMemoryPool<UiRoamHeadInfoFlyTextPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number9.prefab");
                        }
                        break;
                        case E_FlyWordFontColor.E_FlyWordFontColor_Blue:
                        {
                            m_MiddleHeadInfoFlyPanel_Blue = MemoryPoolManager.Instance.
                                GetMemoryPool<UiRoamHeadInfoFlyTextPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number8.prefab");
                        }
                        break;
                        default:
                        {
                            // Any middle colour not listed above lands here, on the centre label
                            // model prefab that OnFlyTextMiddleInfoCreate also loads.
                            m_MiddleFlyTxtPanel = MemoryPoolManager.Instance.
                                GetMemoryPool<UiRoamHeadInfoFlyTextPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromCenterLabelModel.prefab");
                        }
                        break;
                    }
                }
                break;

                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_RIGHT:
                {
                    // The path must stay identical to the one in OnFlyTextRightInfoCreate.
                    m_RightFlyTxtPanel = MemoryPoolManager.Instance.GetMemoryPool<UiRoamHeadInfoFlyTextPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromRightLabelModel.prefab");
                }
                break;
            }
        }

        /// <summary>
        /// Gets the panels and then hands them all back through ReleaseFlyTextPanel, so they wait
        /// idle in the pool and nCount is unchanged. A count of zero or less does nothing.
        /// </summary>
        public void PreLoadFlyTextPanel(int nPerLoadCount = 1)
        {
            // All panels are taken before any is handed back, so none of these spawns can be given
            // a panel that this same loop has just returned.
            System.Collections.Generic.List<UiRoamHeadInfoFlyTextPanel> ltPanel = new System.Collections.Generic.List<UiRoamHeadInfoFlyTextPanel>();
            for (int i = 0; i < nPerLoadCount; i++)
            {
                ltPanel.Add(GetFlyTextPanel());
            }

            // Example: with nPerLoadCount 3, the first loop raises nCount by 3 and this loop
            // lowers it by 3, as long as each despawn reports true.
            for (int i = 0; i < ltPanel.Count; i++)
            {
                ReleaseFlyTextPanel(ltPanel[i]);
            }
        }

        /// <summary>
        /// Returns null when the direction matches no case. A non-null result is re-parented under
        /// m_Parent and counted as in use. The caller must return it with ReleaseFlyTextPanel on
        /// this same instance, because that is where the matching pool lives.
        /// </summary>
        public UiRoamHeadInfoFlyTextPanel GetFlyTextPanel()
        {
            UiRoamHeadInfoFlyTextPanel tpl = null;
           

            // Direction and colour are the same values InitMemoryPool switched on, so this switch
            // reaches the field that was filled there.
            switch (m_eWordText)
            {
                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_LEFT:
                {
                    tpl = m_LeftFlyTextPanel.Spawn(OnFlyTextLeftInfoCreate);
                }
                break;

                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_MIDDLE:
                {
                    // Each colour case spawns from its own pool and passes the create callback
                    // that loads that pool's numbered prefab.
                    switch (m_eFontColor)
                    {
                        case E_FlyWordFontColor.E_FlyWordFontColor_BrightRed:
                        {
                            tpl = m_MiddleHeadInfoFlyPanel_BrightRed.Spawn(OnCreateMiddleRoamHeadInfoPanel_BrightRed);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Gray:
                        {
                            tpl = m_MiddleHeadInfoFlyPanel_Gray.Spawn(OnCreateMiddleRoamHeadInfoPanel_Gray);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Green:
                        {
                            tpl = m_MiddleHeadInfoFlyPanel_Green.Spawn(OnCreateMiddleRoamHeadInfoPanel_Green);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Yellow:
                        {
                            tpl = m_MiddleHeadInfoFlyPanel_Yellow.Spawn(OnCreateMiddleRoamHeadInfoPanel_Yellow);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_DamageSmash:
                        {
                            tpl = m_MiddleHeadInfoFlyPanel_DamageSmash.Spawn(OnCreateMiddleRoamHeadInfoPanel_DamageSmash);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_DamageBlock:
                        {
                            tpl = m_MiddleHeadInfoFlyPanel_DamageBlock.Spawn(OnCreateMiddleRoamHeadInfoPanel_DamageBlock);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Blue:
                        {
                            tpl = m_MiddleHeadInfoFlyPanel_Blue.Spawn(OnCreateMiddleRoamHeadInfoPanel_Blue);
                        }
                        break;

                        default:
                        {
                            // Paired with the default branch of InitMemoryPool, so an unlisted
                            // colour spawns from the generic centre pool.
                            tpl = m_MiddleFlyTxtPanel.Spawn(OnFlyTextMiddleInfoCreate);
                        }
                        break;
                    }
                }
                break;

                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_RIGHT:
                {
                    // The right pool is used for every colour when the direction is right.
                    tpl = m_RightFlyTxtPanel.Spawn(OnFlyTextRightInfoCreate);
                }
                break;
            }

            // A null spawn is returned as it is. It is neither re-parented nor counted.
            if (tpl != null)
            {
                // Re-parenting is needed because a recycled panel may no longer be under m_Parent.
                // The create callbacks only set the parent for newly built panels.
                tpl.transform.parent = this.m_Parent;
                nCount++;
            }

            return tpl;
        }

        /// <summary>
        /// nCount is lowered only when the pool accepts the item. Passing an item from another
        /// pool, or passing the same item twice, leaves the count as it is, as long as Despawn
        /// reports such cases as false.
        /// </summary>
        public void ReleaseFlyTextPanel(UiRoamHeadInfoFlyTextPanel item)
        {
            // Stays false when the direction matches no case, so nCount is only lowered after a
            // real despawn.
            bool ret = false ;
            switch (m_eWordText)
            {
                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_LEFT:
                {
                    ret = m_LeftFlyTextPanel.Despawn(item);
                }
                break;

                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_MIDDLE:
                {
                    // This reaches the same colour case as GetFlyTextPanel did, because the colour
                    // cannot change between the two calls.
                    switch (m_eFontColor)
                    {
                        case E_FlyWordFontColor.E_FlyWordFontColor_BrightRed:
                        {
                            ret = m_MiddleHeadInfoFlyPanel_BrightRed.Despawn(item);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Gray:
                        {
                            ret = m_MiddleHeadInfoFlyPanel_Gray.Despawn(item);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Green:
                        {
                            ret = m_MiddleHeadInfoFlyPanel_Green.Despawn(item);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Yellow:
                        {
                            ret = m_MiddleHeadInfoFlyPanel_Yellow.Despawn(item);
                        }
                        break;
                        case E_FlyWordFontColor.E_FlyWordFontColor_DamageSmash:
                        {
                            ret = m_MiddleHeadInfoFlyPanel_DamageSmash.Despawn(item);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_DamageBlock:
                        {
                            ret = m_MiddleHeadInfoFlyPanel_DamageBlock.Despawn(item);
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Blue:
                        {
                            ret = m_MiddleHeadInfoFlyPanel_Blue.Despawn(item);
                        }
                        break;

                        default:
                        {
                            // An unlisted colour goes back to the generic centre pool, matching
                            // the pool it was spawned from.
                            ret = m_MiddleFlyTxtPanel.Despawn(item);
                        }
                        break;
                    }
                }
                break;

                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_RIGHT:
                {
                    ret = m_RightFlyTxtPanel.Despawn(item);
                }
                break;
            }

            // Example: with nCount at 4, a despawn reporting true leaves 3, and one reporting
            // false leaves 4.
            if (ret)
            {
                nCount--;
            }
        }

        /// <summary>
        /// Create callback used by the pool when it has nothing to reuse. The new panel is loaded
        /// straight under m_Parent.
        /// </summary>
        private Transform OnFlyTextLeftInfoCreate()
        {
            // The parent is set here for the new object, and GetFlyTextPanel sets it again after
            // every spawn.
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromLeftLabelModel.prefab", this.m_Parent);
            return obj.transform;
        }

        /// <summary>
        /// Release callbacks run once per pooled panel when the whole pool is released. They
        /// destroy the panel's GameObject instead of keeping it.
        /// </summary>
        private void OnFlyTextLeftRelease(UiRoamHeadInfoFlyTextPanel tran)
        {
            // Removal goes through UiLogic, the same object that created the panel in the create
            // callback.
            UiLogic.RemovePanel(tran.gameObject);
        }

        
        /// <summary>
        /// Builds panels for the generic centre pool. It uses the same path as the default branch
        /// in InitMemoryPool.
        /// </summary>
        private Transform OnFlyTextMiddleInfoCreate()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromCenterLabelModel.prefab", this.m_Parent);
            return obj.transform;
        }

        /// <summary>
        /// Paired with m_MiddleFlyTxtPanel in the default branch of Release.
        /// </summary>
        private void OnFlyTextMiddleInfoRelease(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }

        
        /// <summary>
        /// Builds panels for the right pool. The path must match InitMemoryPool's right case.
        /// </summary>
        private Transform OnFlyTextRightInfoCreate()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromRightLabelModel.prefab", this.m_Parent);
            return obj.transform;
        }

        /// <summary>
        /// Paired with m_RightFlyTxtPanel in Release.
        /// </summary>
        private void OnFlyTextRightInfoRelease(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }


        /// <summary>
        /// Builds gray panels from the Number1 prefab, the same path InitMemoryPool uses for Gray.
        /// </summary>
        private Transform OnCreateMiddleRoamHeadInfoPanel_Gray()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number1.prefab", this.m_Parent);
            return obj.transform; 
        }

        /// <summary>
        /// Passed to the gray pool's Release, so each pooled gray panel is removed.
        /// </summary>
        private void OnReleaseMiddleRoamHeadInfoPanel_Gray(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }
        
        /// <summary>
        /// Builds green panels from the Number2 prefab, matching InitMemoryPool's Green case.
        /// </summary>
        private Transform OnCreateMiddleRoamHeadInfoPanel_Green()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number2.prefab", this.m_Parent);
            return obj.transform; 
        } 
        /// <summary>
        /// Passed to the green pool's Release.
        /// </summary>
        private void OnReleaseMiddleRoamHeadInfoPanel_Green(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }
        private Transform OnCreateMiddleRoamHeadInfoPanel_Red()
        {
            return null ;
        }

        private void OnReleaseMiddleRoamHeadInfoPanel_Red(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }

        private Transform OnCreateMiddleRoamHeadInfoPanel_DarkGrey()
        {
            return null ;
        }

        private void OnReleaseMiddleRoamHeadInfoPanel_DarkGrey(UiRoamHeadInfoFlyTextPanel tran)
        {

            UiLogic.RemovePanel(tran.gameObject);
        }
        private Transform OnCreateMiddleRoamHeadInfoPanel_Rosiness()
        {
            return null;
        }
        private void OnReleaseMiddleRoamHeadInfoPanel_Rosiness(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }
        /// <summary>
        /// Builds yellow panels from the Number6 prefab, matching InitMemoryPool's Yellow case.
        /// </summary>
        private Transform OnCreateMiddleRoamHeadInfoPanel_Yellow()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number6.prefab", this.m_Parent);
            return obj.transform;
        }
        /// <summary>
        /// Passed to the yellow pool's Release.
        /// </summary>
        private void OnReleaseMiddleRoamHeadInfoPanel_Yellow(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }
        
        
        /// <summary>
        /// Builds DamageSmash panels from the Number10 prefab, matching InitMemoryPool's
        /// DamageSmash case.
        /// </summary>
        private Transform OnCreateMiddleRoamHeadInfoPanel_DamageSmash()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number10.prefab", this.m_Parent);
            return obj.transform;
        }
        
        /// <summary>
        /// Passed to the DamageSmash pool's Release.
        /// </summary>
        private void OnReleaseMiddleRoamHeadInfoPanel_DamageSmash(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }
        /// <summary>
        /// Builds DamageBlock panels from the Number9 prefab, matching InitMemoryPool's DamageBlock
        /// case.
        /// </summary>
        private Transform OnCreateMiddleRoamHeadInfoPanel_DamageBlock()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number9.prefab", this.m_Parent);
            return obj.transform; 
        }
        /// <summary>
        /// Passed to the DamageBlock pool's Release.
        /// </summary>
        private void OnReleaseMiddleRoamHeadInfoPanel_DamageBlock(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }


        /// <summary>
        /// Builds BrightRed panels from the Number7 prefab, matching InitMemoryPool's BrightRed
        /// case.
        /// </summary>
        private Transform OnCreateMiddleRoamHeadInfoPanel_BrightRed()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number7.prefab", this.m_Parent);
            return obj.transform; 
        }
        /// <summary>
        /// Passed to the BrightRed pool's Release.
        /// </summary>
        private void OnReleaseMiddleRoamHeadInfoPanel_BrightRed(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }

        /// <summary>
        /// Builds blue panels from the Number8 prefab, matching InitMemoryPool's Blue case.
        /// </summary>
        private Transform OnCreateMiddleRoamHeadInfoPanel_Blue()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number8.prefab", this.m_Parent);
            return obj.transform; 
        }
        /// <summary>
        /// Passed to the blue pool's Release.
        /// </summary>
        private void OnReleaseMiddleRoamHeadInfoPanel_Blue(UiRoamHeadInfoFlyTextPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }



        /// <summary>
        /// Full at 10 panels in use (MAX_ROAMHEAD). For example, after 10 spawns and 1 successful
        /// release the count is 9, so it is no longer full. Spawning does not check this limit
        /// itself.
        /// </summary>
        public override bool IsFull()
        {
            // Uses greater-or-equal, so any count at or above 10 reads as full, not just exactly
            // 10.
            return (nCount >= MAX_ROAMHEAD);
        }

        /// <summary>
        /// Only the pool for this instance's direction and colour is released. After that its field
        /// is null, so spawning or despawning again would fail on the null pool. nCount is reset
        /// even when the pool was already gone.
        /// </summary>
        public override void Release()
        {
            // This follows the same switch shape as InitMemoryPool. Each case gives its pool the
            // release callback for its own prefab, so pooled panels are removed through UiLogic.
            switch (m_eWordText)
            {
                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_LEFT:
                {
                    // The null check means a second Release call skips the pool and only zeroes
                    // nCount.
                    if (m_LeftFlyTextPanel != null)
                    {
                        m_LeftFlyTextPanel.Release(OnFlyTextLeftRelease);
                        // Cleared so that a later Release does not release the same pool a second
                        // time.
                        m_LeftFlyTextPanel = null;
                    }
                }
                break;

                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_MIDDLE:
                {
                    switch (m_eFontColor)
                    {
                        case E_FlyWordFontColor.E_FlyWordFontColor_BrightRed:
                        {
                            if (m_MiddleHeadInfoFlyPanel_BrightRed != null)
                            {
                                m_MiddleHeadInfoFlyPanel_BrightRed.Release(OnReleaseMiddleRoamHeadInfoPanel_BrightRed);
                                m_MiddleHeadInfoFlyPanel_BrightRed = null;
                            }
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Gray:
                        {
                            if (m_MiddleHeadInfoFlyPanel_Gray != null)
                            {
                                m_MiddleHeadInfoFlyPanel_Gray.Release(OnReleaseMiddleRoamHeadInfoPanel_Gray);
                                m_MiddleHeadInfoFlyPanel_Gray = null;
                            }
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Green:
                        {
                            if (m_MiddleHeadInfoFlyPanel_Green != null)
                            {
                                m_MiddleHeadInfoFlyPanel_Green.Release(OnReleaseMiddleRoamHeadInfoPanel_Green);
                                m_MiddleHeadInfoFlyPanel_Green = null;
                            }
                        }
                        break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Yellow:
                        {
                            if (m_MiddleHeadInfoFlyPanel_Yellow != null)
                            {
                                m_MiddleHeadInfoFlyPanel_Yellow.Release(OnReleaseMiddleRoamHeadInfoPanel_Yellow);
                                m_MiddleHeadInfoFlyPanel_Yellow = null;
                            }
                        }
                        break;

						case E_FlyWordFontColor.E_FlyWordFontColor_DamageSmash:
						{
							if (m_MiddleHeadInfoFlyPanel_DamageSmash != null)
							{
								m_MiddleHeadInfoFlyPanel_DamageSmash.Release(OnReleaseMiddleRoamHeadInfoPanel_DamageSmash);
								m_MiddleHeadInfoFlyPanel_DamageSmash = null;
							}
						}
						break;

						case E_FlyWordFontColor.E_FlyWordFontColor_DamageBlock:
						{
							if (m_MiddleHeadInfoFlyPanel_DamageBlock != null)
							{
								m_MiddleHeadInfoFlyPanel_DamageBlock.Release(OnReleaseMiddleRoamHeadInfoPanel_DamageBlock);
								m_MiddleHeadInfoFlyPanel_DamageBlock = null;
							}
						}
						break;

                        case E_FlyWordFontColor.E_FlyWordFontColor_Blue:
                        {
                            if (m_MiddleHeadInfoFlyPanel_Blue != null)
                            {
                                m_MiddleHeadInfoFlyPanel_Blue.Release(OnReleaseMiddleRoamHeadInfoPanel_Blue);
                                m_MiddleHeadInfoFlyPanel_Blue = null;
                            }
                        }
                        break;

                        default:
                        {
                            if (m_MiddleFlyTxtPanel != null)
                            {
                                // The default branch pairs the generic centre pool with
                                // OnFlyTextMiddleInfoRelease, matching its create callback.
                                m_MiddleFlyTxtPanel.Release(OnFlyTextMiddleInfoRelease);
                                m_MiddleFlyTxtPanel = null;
                            }
                        }
                        break;
                    }
                }
                break;

                case UIRoamFlyConbination.FLYWORDTEXT.FLYWORDTEXT_RIGHT:
                {
                    if (m_RightFlyTxtPanel != null)
                    {
                        // The right pool is released with the right-side callback for any colour,
                        // as only the direction picked it.
                        m_RightFlyTxtPanel.Release(OnFlyTextRightInfoRelease);
                        m_RightFlyTxtPanel = null;
                    }
                }
                break;
            }

            // Zeroed however many panels were still out, so IsFull reports false after Release.
            nCount = 0;
        }
    }
}
