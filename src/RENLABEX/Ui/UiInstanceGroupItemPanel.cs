/*
 * Builds one chapter entry in an instance-group list. Init stores the list logic, the group data
 * and the open flag, then subscribes the click handler. It then sets the background, the lock, the
 * condition label and the red point. Clicking an open entry asks the list logic for difficulty
 * info. Clicking a locked entry shows a notice built from the same unlock rules as the label.
 * Release undoes the subscription and hides the special-mode root, and the red-point state is read
 * from the global instance logic.
 */
using RENLABEX.Game;
using RENLABEX.Data;


using LiteExtra;
using System.Collections.Generic;

using message;


namespace RENLABEX.Ui
{
    using UnityEngine;
    /// <summary>
    /// <副本章节物品_代码生成>
    /// </summary>
    public class UiInstanceGroupItemPanel : NGUIPanelBase
    {
        [SerializeField,
            Tooltip("背景图片")]
        private UITexture m_aInstanceCopyTexture;
        [SerializeField]
        public UISprite m_aOpenObj;
        [SerializeField,
            Tooltip("锁")]
        public GameObject m_aLockObj;
        [SerializeField,
            Tooltip("点击区域")]
        public GameObject m_aBoxObj;
        [SerializeField,
            Tooltip("开启条件")]
        public UILabel m_aOpenCondition;
        [SerializeField,
            Header("红点")]
        public GameObject m_aRedPoint;
        [SerializeField,
            Header("修罗模式框和特效根节点")]
        public GameObject m_specialRoot;

        private InstanceGroupData m_aInstanceGroupData;
        private UiInstanceGroupListLogic m_iUiLogic;
        private bool m_bIsOpen;
        //是否修罗模式
        private bool m_isSpecialPattern;

        /// <summary>
        /// Holds the instance logic's list of newly opened instances, read only to choose the open
        /// label text.
        /// </summary>
        private List<InstanceOpenNewInfo> aInstanceOpenNewInfo;

        /// <summary>
        /// If aData is null, only the logic, flags and click handler are set. The visuals and the
        /// red point are then left untouched.
        /// </summary>
        public void Init(UiInstanceGroupListLogic logic, InstanceGroupData aData, bool isOpen, bool isSpecialPattern = false)
        {
            base.Init();
            UiLogic = logic;
            aInstanceOpenNewInfo = logic.MoudlePlay.InstanceLogic.aInstanceOpenNewInfo;
            m_iUiLogic = logic;
            m_bIsOpen = isOpen;
            m_isSpecialPattern = isSpecialPattern;
            m_aInstanceGroupData = aData;
            // Each call adds one more handler and Release removes one, so Init and Release must
            // alternate or a click fires the handler more than once.
            UIEventListener.Get(m_aBoxObj).onClick += OnClickOneInstanceGroup;

            if (m_aInstanceGroupData == null)
                return;

            // Init only ever turns the special root on. A reused panel relies on Release to hide
            // it again.
            if(isSpecialPattern)
                CommonDesigner.SetObjectVisable(m_specialRoot, true);
            // The background comes from the group's copy_pic1, whether or not the group is open.
            SetTexture(m_aInstanceCopyTexture, m_aInstanceGroupData.copy_pic1);
            if (m_bIsOpen)
            {
                if (null != m_aLockObj)
                {
                    m_aLockObj.SetActive(false);
                }
            }
            else
            {
                if (null != m_aLockObj)
                {
                    m_aLockObj.SetActive(true);
                }
            }
            if (m_aOpenCondition != null)
            {
                if (isOpen)
                {
                    // This is the default text for an open group. It is replaced below only when a
                    // newly opened instance belongs to this group.
                    m_aOpenCondition.text = CTools.GetTextByStrID(90094555);

                    if (aInstanceOpenNewInfo != null && m_aInstanceGroupData != null)
                    {
                        // The loop stops at the first record whose group id matches (the break on
                        // 181), even if none of its instances is found in arrInstanceID. The
                        // position j of the matching instance picks the text. For example, a match
                        // at arrInstanceID[1] gives 90097812, or 90171895 in special mode.
                        // Positions beyond 2 keep the default text.
                        for (int i = 0; i < aInstanceOpenNewInfo.Count; i++)
                        {
                            if (aInstanceOpenNewInfo[i].instanceGroupId == m_aInstanceGroupData.iId)
                            {
                                for (int j = 0; j < m_aInstanceGroupData.arrInstanceID.Length; j++)
                                {
                                    if (m_aInstanceGroupData.arrInstanceID[j] == aInstanceOpenNewInfo[i].instanceId)
                                    {
                                        switch (j)
                                        {
                                            case 0:
                                                if (isSpecialPattern)
                                                {
                                                    //修罗模式开启信息
                                                    m_aOpenCondition.text = CTools.GetTextByStrID(90171894);
                                                }
                                                else
                                                {
                                                    m_aOpenCondition.text = CTools.GetTextByStrID(90097811);
                                                }

                                                break;
                                            case 1:
                                                if (isSpecialPattern)
                                                {
                                                    //修罗模式开启信息
                                                    m_aOpenCondition.text = CTools.GetTextByStrID(90171895);
                                                }
                                                else
                                                {
                                                    m_aOpenCondition.text = CTools.GetTextByStrID(90097812);
                                                }
                                                break;
                                            case 2:
                                                if (isSpecialPattern)
                                                {
                                                    //修罗模式开启信息
                                                    m_aOpenCondition.text = CTools.GetTextByStrID(90171896);
                                                }
                                                else
                                                {
                                                    m_aOpenCondition.text = CTools.GetTextByStrID(90097813);
                                                }
                                                break;
                                        }
                                        // This break stops the search at the first matching
                                        // position.
                                        break;

                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // An open_level of -1 blanks the label. The click handler shows a fixed notice
                    // for this case instead.
                    if (m_aInstanceGroupData.open_level == -1)
                    {
                        m_aOpenCondition.text = string.Empty;
                    }
                    else
                    {
                        // The predecessor is resolved in a chain: first instance of this group,
                        // then its worldcopy_prepose instance, then that instance's
                        // belong_group_id group. Each step runs only if the previous one found
                        // something. arrInstanceID must have at least one entry, or the [0] index
                        // throws.
                        InstanceData data = null;
                        InstanceData preInstanceData = null;
                        InstanceGroupData preAData = null;
                        if (InstanceData.Dict.TryGetValue(m_aInstanceGroupData.arrInstanceID[0], out data)
                            && data != null)
                            InstanceData.Dict.TryGetValue(data.worldcopy_prepose, out preInstanceData);
                        if (preInstanceData != null)
                            InstanceGroupData.Dict.TryGetValue(preInstanceData.belong_group_id, out preAData);
                        // Levels above 1000000 are shown with 1000000 subtracted and use different
                        // texts. For example, 1000045 displays 45 with 90094557, while a plain 45
                        // displays 45 with 90094556.
                        if (m_aInstanceGroupData.open_level > 1000000)
                        {
                            // The special-mode text also names the predecessor group and its
                            // difficulty. If either lookup failed, the plain level text is used
                            // instead.
                            if (isSpecialPattern && preInstanceData != null && preAData != null)
                            {
                                m_aOpenCondition.text = CTools.GetTextByStrID(90171449, CTools.GetTextByStrID(preAData.instance_group_name),
                                    CTools.GetTextByStrID(preInstanceData.difficulty_name), m_aInstanceGroupData.open_level - 1000000);
                            }
                            else
                            {
                                m_aOpenCondition.text = CTools.GetTextByStrID(90094557, m_aInstanceGroupData.open_level - 1000000);
                            }
                        }
                        else
                        {
                            // This branch follows the same fallback rule as above, but shows
                            // open_level unchanged.
                            if (isSpecialPattern && preInstanceData != null && preAData != null)
                            {
                                m_aOpenCondition.text = CTools.GetTextByStrID(90171451, CTools.GetTextByStrID(preAData.instance_group_name),
                                CTools.GetTextByStrID(preInstanceData.difficulty_name), m_aInstanceGroupData.open_level);
                            }
                            else
                            {
                                m_aOpenCondition.text = CTools.GetTextByStrID(90094556, m_aInstanceGroupData.open_level);
                            }
                        }
                    }
                }
            }
            //红点检测
            RefreshRedPoint();
        }
        /// <summary>
        /// Release clears the mode flag, removes the handler added by Init and hides the special
        /// root before the base release.
        /// </summary>
        public override void Release()
        {
            m_isSpecialPattern = false;
            UIEventListener.Get(m_aBoxObj).onClick -= OnClickOneInstanceGroup;
            CommonDesigner.SetObjectVisable(m_specialRoot, false);
            base.Release();
        }
        /// <summary>
        /// This handler uses the values stored by Init, so it should only fire after Init has run
        /// with non-null group data.
        /// </summary>
        private void OnClickOneInstanceGroup(GameObject go)
        {
            if (m_bIsOpen)
            {
                // An open entry passes its group id to the list logic, which requests the
                // difficulty info.
                m_iUiLogic.RequestInstanceDifficultInfo(m_aInstanceGroupData.iId);
            }
            else
            {
                if (m_aInstanceGroupData.open_level == -1)
                {
                    // This notice matches the blank label shown for open_level -1.
                    m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094560), 0, true, false);
                }
                else
                {
                    // This repeats the label's predecessor lookup and level offset, using the
                    // stored m_isSpecialPattern. The plain cases use the notice texts 90094559 and
                    // 90094558 rather than the label texts, while the special cases reuse 90171449
                    // and 90171451.
                    InstanceData data = null;
                    InstanceData preInstanceData = null;
                    InstanceGroupData preAData = null;
                    if (InstanceData.Dict.TryGetValue(m_aInstanceGroupData.arrInstanceID[0], out data)
                        && data != null)
                        InstanceData.Dict.TryGetValue(data.worldcopy_prepose, out preInstanceData);
                    if (preInstanceData != null)
                        InstanceGroupData.Dict.TryGetValue(preInstanceData.belong_group_id, out preAData);
                    // An open_level of 1000030, for example, yields a notice for level 30.
                    if (m_aInstanceGroupData.open_level > 1000000)
                    {
                        if(m_isSpecialPattern && preInstanceData != null && preAData != null)
                        {
                            m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171449, CTools.GetTextByStrID(preAData.instance_group_name), 
                                CTools.GetTextByStrID(preInstanceData.difficulty_name), m_aInstanceGroupData.open_level - 1000000), 0, true, false);
                        }
                        else
                        {
                            m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094559, m_aInstanceGroupData.open_level - 1000000), 0, true, false);
                        }
                    }
                    else
                    {
                        if(m_isSpecialPattern && preInstanceData != null && preAData != null)
                        {
                            m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171451, CTools.GetTextByStrID(preAData.instance_group_name), 
                                CTools.GetTextByStrID(preInstanceData.difficulty_name), m_aInstanceGroupData.open_level), 0, true, false);
                        }
                        else
                        {
                            m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094558, m_aInstanceGroupData.open_level), 0, true, false);
                        }
                    }
                }
            }
        }
        //刷新红点
        public void RefreshRedPoint()
        {
            // The dot defaults to hidden, including when no group data has been set.
            bool redPointFlag = false;

            if (m_aInstanceGroupData != null)
            {
                // This reads from CGameMaster.Instance rather than m_iUiLogic, so other code can
                // call it to refresh an entry. The dot shows if the group id is in the reward
                // red-point list or the group still has a first reward. A null list falls through
                // to the first-reward check.
                if ((CGameMaster.Instance.MoudlePlay.InstanceLogic.ltInstanceGroupRewardRedPoint != null
                    && CGameMaster.Instance.MoudlePlay.InstanceLogic.ltInstanceGroupRewardRedPoint.Contains(m_aInstanceGroupData.iId)) ||
                    CGameMaster.Instance.MoudlePlay.InstanceLogic.IsHaveGroupFirstReward(m_aInstanceGroupData.iId))
                {
                    redPointFlag = true;
                }
            }

            // The state is set on every call, so a dot left from an earlier refresh is cleared
            // once the conditions stop holding.
            CTools.SetActive(m_aRedPoint, redPointFlag);
        }
    }
}
