/*
 * Draws one team-matching target as a selectable row and, when it is picked, fills its difficulty
 * toggles. InitData binds a TeamMatchingData and a callback, and preselects the row when its id
 * matches the target already held by the UITeamTargetLogic. A click on the row, or SelectMe,
 * stores it as the logic's pending target and runs RefreshGroup. RefreshGroup reports the licence
 * flag through the callback, then either hides the difficulty area or labels and checks the
 * toggles, writing the chosen instance to TempTargetInstance. Clicking a locked difficulty shows a
 * level or prerequisite notice and restores the previous choice; Init must run before InitData,
 * since it fetches the logic object.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UITeamTargetItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// Receives true when the target's MatchingLicense equals 1; RefreshGroup calls it on every
        /// refresh.
        /// </summary>
        public delegate void ClickItem(bool _bshow);
        [SerializeField]
        [Header("目标名称")]
        private UILabel m_GroupName;
        [SerializeField]
        [Header("选中的目标名称")]
        private UILabel m_SelectGroupName;
        [SerializeField]
        [Header("点击的按钮")]
        private GameObject m_ClickBtn;
        [SerializeField]
        [Header("选中按钮")]
        private UIToggle m_SelectToggle;
        [SerializeField]
        [Header("难度节点")]
        private GameObject m_DiffRoot;
        [SerializeField]
        [Header("难度选项")]
        private UILabel[] m_arrDiffName;
        [SerializeField]
        [Header("目标图标")]
        private RenlabexUISprite m_Icon;
        [SerializeField]
        [Header("难度Toggle")]
        private UIToggle[] m_arrDiffToggle;

        public TeamMatchingData TargetTemplteData;

        /// <summary>
        /// Taken from UiLogic in Init; supplies the committed target (TargetTemplateData,
        /// TargetInstanceId) and receives this row's pending choice (TempTargetTemplateData,
        /// TempTargetInstance).
        /// </summary>
        private UITeamTargetLogic TargetLogic;

        /// <summary>
        /// Copied from the target's iInstanceGroupId when it has difficulties and zero otherwise;
        /// ClicKToggle passes it to CheckInstanceOpened.
        /// </summary>
        private int mInstanceGroupId;

        /// <summary>
        /// Kept from RefreshGroup for ClicKToggle: TargetToggle is the toggle of the committed
        /// instance or of the last opened difficulty clicked, MaxToggle the last opened toggle in
        /// array order; both are the choice restored when a locked difficulty is clicked.
        /// </summary>
        private UIToggle MaxToggle;
        private UIToggle TargetToggle;

        private ClickItem OnClickItem;

        public override void Init()
        {
            TargetLogic = UiLogic as UITeamTargetLogic;
            // Lets the selection toggle be set to false, which ShowFinished, Release and InitData
            // rely on when this row is not the chosen target.
            m_SelectToggle.optionCanBeNone = true;

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Runs after base.ShowFinished, so the row is unselected once it is shown.
            m_SelectToggle.value = false;
        }

        public override void Release()
        {
            m_SelectToggle.value = false;
            // Clearing the group id means a reused row has no difficulty group until RefreshGroup
            // runs again.
            mInstanceGroupId = 0;
            base.Release();
        }

        public void InitData(TeamMatchingData vTargetData, ClickItem _clickevent)
        {
            // A null target returns before anything is bound, so the row keeps its earlier data
            // and click handler.
            if (vTargetData == null)
                return;
            OnClickItem = _clickevent;
            TargetTemplteData = vTargetData;
            mInstanceGroupId = 0;
            ToolsForUI.AddClickEvent(m_ClickBtn, OnClickGroup);
            m_GroupName.text = TargetTemplteData.TargetName;
            m_SelectGroupName.text = TargetTemplteData.TargetName;

            CTools.SetActive(m_GroupName.gameObject, true);
            CTools.SetActive(m_SelectGroupName.gameObject, false);

            // Preselects the row only when its id equals the committed target; it then also
            // becomes the pending target, so the toggles reflect the committed instance.
            if (TargetLogic.TargetTemplateData.iId == TargetTemplteData.iId)
            {
                TargetLogic.TempTargetTemplateData = TargetTemplteData;
                m_SelectToggle.value = true;
                RefreshGroup();
            }
            else
            {
                m_SelectToggle.value = false;
            }
            if (m_Icon != null)
            {
                SetIcon(m_Icon, vTargetData.TargetIcon, null);
            }
        }

        /// <summary>
        /// The toggle is set true even when the row is already the pending target; only the refresh
        /// is skipped then, so repeated clicks do not reset the chosen difficulty.
        /// </summary>
        private void OnClickGroup(GameObject go)
        {
            if (m_SelectToggle != null)
            {
                m_SelectToggle.value = true;
            }
            if (TargetLogic.TempTargetTemplateData != null && TargetLogic.TempTargetTemplateData.iId == TargetTemplteData.iId)
            {
                return;
            }
            mInstanceGroupId = 0;
            TargetLogic.TempTargetTemplateData = TargetTemplteData;
            RefreshGroup();
        }

        public void SelectDiffEasy()
        {
        }
        public void SelectDiffNormal()
        {
        }
        public void SelectDiffHard()
        {
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        private void RefreshGroup()
        {
            // The callback fires before the difficulty check, so listeners get the licence flag
            // for targets with or without difficulties.
            if (OnClickItem != null)
                OnClickItem(TargetTemplteData.MatchingLicense == 1);
            InstanceData[] arrInstance = TargetLogic.GetArrInstance(TargetTemplteData);
            // 单人组队目标无难度选择
            if (null == arrInstance)
            {
                // Without difficulties the pending instance becomes 0 and the plain name label
                // replaces the selected one.
                CTools.SetActive(m_DiffRoot, false);
                TargetLogic.TempTargetInstance = 0;
                CTools.SetActive(m_GroupName.gameObject, true);
                CTools.SetActive(m_SelectGroupName.gameObject, false);
                return;
            }
            // 多人组队目标
            CTools.SetActive(m_DiffRoot, true);
            CTools.SetActive(m_GroupName.gameObject, false);
            CTools.SetActive(m_SelectGroupName.gameObject, true);
            mInstanceGroupId = TargetTemplteData.iInstanceGroupId;
            if (m_arrDiffName != null)
            {
                // Labels are filled only for indices present in both arrays; extra instances or
                // labels are left untouched.
                for (int i = 0; i < arrInstance.Length; i++)
                {
                    if (i < m_arrDiffName.Length && m_arrDiffName[i] != null)
                    {
                        m_arrDiffName[i].text = CTools.GetTextByStrID(arrInstance[i].difficulty_name);
                    }
                }
            }
            MaxToggle = null;
            TargetToggle = null;
            // Despite its name this stores an instance id, that of the last opened difficulty
            // seen.
            int MaxOpenIndex = 0;
            if (m_arrDiffToggle != null)
            {
                for (int i = 0; i < arrInstance.Length; i++)
                {
                    // Checked for every instance, but only used when the toggle exists and is not
                    // the committed one.
                    bool bIsOpen = TargetLogic.MoudlePlay.InstanceLogic.CheckInstanceOpened(mInstanceGroupId, arrInstance[i].iId);
                    if (i < m_arrDiffToggle.Length && m_arrDiffToggle[i] != null)
                    {
                        m_arrDiffToggle[i].value = false;
                        UIEventListener.Get(m_arrDiffToggle[i].gameObject).onClick = ClicKToggle;
                        // The committed instance wins over any opened one. Example: with ids A, B,
                        // C and B committed, B is checked; with none committed and A, B opened, C
                        // locked, the loop ends with MaxToggle on B, so B is checked and becomes
                        // the pending instance.
                        if (TargetLogic.TargetInstanceId == arrInstance[i].iId)
                        {
                            m_arrDiffToggle[i].value = true;
                            TargetToggle = m_arrDiffToggle[i];
                            TargetLogic.TempTargetInstance = arrInstance[i].iId;
                        }
                        else
                        {
                            if (bIsOpen)
                            {
                                MaxToggle = m_arrDiffToggle[i];
                                MaxOpenIndex = arrInstance[i].iId;
                            }
                        }
                    }
                }
                // If nothing matches the committed instance and no difficulty is opened, every
                // toggle stays off and TempTargetInstance keeps its earlier value.
                if (TargetToggle != null)
                {
                    TargetToggle.value = true;
                }
                else
                {
                    if (MaxToggle != null)
                    {
                        MaxToggle.value = true;
                        TargetLogic.TempTargetInstance = MaxOpenIndex;
                    }
                }
            }
        }


        
        /// <summary>
        /// Finds the clicked toggle by comparing game objects and reads the instance at the same
        /// index of the target's instance array.
        /// </summary>
        private void ClicKToggle(GameObject go)
        {
            for (int i = 0; i < m_arrDiffToggle.Length; i++)
            {
                if (go == m_arrDiffToggle[i].gameObject)
                {
                    InstanceData[] arrInstance = TargetLogic.GetArrInstance(TargetTemplteData);
                    // An opened difficulty becomes the pending instance and the toggle restored
                    // after later locked clicks.
                    if (TargetLogic.MoudlePlay.InstanceLogic.CheckInstanceOpened(mInstanceGroupId, arrInstance[i].iId))
                    {
                        TargetLogic.TempTargetInstance = arrInstance[i].iId;
                        m_arrDiffToggle[i].value = true;
                        TargetToggle = m_arrDiffToggle[i];
                    }
                    else
                    {
                        InstanceData iData;
                        if(InstanceData.Dict.TryGetValue(arrInstance[i].iId,out iData))
                        {
                            bool bRes = false;
                            // A requirement above zero is checked first; the boolean from
                            // GetPlayerLevel picks both the notice text and, in
                            // GetIfSelfLevelEnough, whether the role's peak level or plain level
                            // is compared with the value written to _peaklevel.
                            if (iData.level_enter_need > 0)
                            {
                                int _peaklevel = 0;
                                bool bIsPeakLevelEnough = CTools.GetPlayerLevel(iData.level_enter_need, ref _peaklevel);
                                if (!GetIfSelfLevelEnough(_peaklevel, bIsPeakLevelEnough))
                                {
                                    // Marking a level failure suppresses the prerequisite notice
                                    // below, so at most one notice is shown per click.
                                    bRes = true;
                                    if (bIsPeakLevelEnough)
                                    {
                                        CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90161937, _peaklevel), 0, true);
                                    }
                                    else
                                    {
                                        CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90161936, _peaklevel), 0, true);
                                    }
                                }
                               
                            }

                            InstanceData iPreData;
                            // When the level is enough or not required, the notice names the
                            // prerequisite instance, if worldcopy_prepose is found in the table.
                            if (!bRes && InstanceData.Dict.TryGetValue(iData.worldcopy_prepose, out iPreData))
                            {
                                TargetLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094595, CTools.GetTextByStrID(iPreData.difficulty_name)), 0, true);
                            }
                        }

                        // The locked toggle is turned off and the previous choice checked again;
                        // the pending instance is not changed.
                        m_arrDiffToggle[i].value = false;
                        if (TargetToggle != null)
                        {
                            TargetToggle.value = true;
                        }
                        else
                        {
                            if (MaxToggle != null)
                            {
                                MaxToggle.value = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 选择当前目标
        /// </summary>
        public void SelectMe()
        {
            // Passes null because OnClickGroup does not use its argument.
            OnClickGroup(null);
        }

        /// <summary>
        /// 判断自己是否满足该次元对应的等级要求(通过巅峰等级或者直接角色等级判断)
        /// </summary>
        /// <param name="nLevel"></param>
        /// <param name="bIsPeakLevel"></param>
        /// <returns></returns>
        private bool GetIfSelfLevelEnough(int nLevel, bool bIsPeakLevel)
        {
            // Without role info the level counts as not enough, so ClicKToggle shows the level
            // notice.
            if (CGameMaster.Instance.MoudlePlay.RoleInfo == null)
            {
                return false;
            }

            if (bIsPeakLevel)
            {
                return CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel >= nLevel;
            }
            else
            {
                return CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel >= nLevel;
            }
        }
    }
}
