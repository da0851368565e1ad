/*
 * Shows one entry of the treasure hub: depending on the stored TreasureDataType it fills the
 * picture, the description label, the lock marker and the red point, and it passes clicks to
 * OnClickItem. Init(type, param) stores the type and index, hooks the click, then runs the
 * parameterless Init, which reads its state from the UiTreasureLogic reached through UiLogic. For
 * INSTANCE_GROUP, param indexes both GetInstanceGroups() and instanceDescId. The acupoint and
 * shovel entries read an open flag from a main-function record instead. OnClickObj checks those
 * same open flags again and shows a notice instead of calling back while the function is closed.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTreasureItemPanel : NGUIPanelBase
    {
        [Header("参数配置")]
        [SerializeField]
        [Tooltip("常规色值")]
        private Color textureNormalColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        /// <summary>
        /// Index into the instance group list and instanceDescId. The default -1, or any value
        /// outside the list, makes Init skip the group display.
        /// </summary>
        [SerializeField]
        [Tooltip("配置参数")]
        private int param = -1;
        [SerializeField]
        [Tooltip("锁定色值")]
        private Color textureLockColor = new Color(0.5859375f, 0.5859375f, 0.5859375f, 1.0f);
        [SerializeField]
        [Header("红点")]
        private GameObject aRedPointObj;
        [SerializeField]
        [Tooltip("大图")]
        private UITexture texture;
        [SerializeField]
        [Tooltip("奖励描述")]
        private UILabel awardLabel;

        [SerializeField]
        [Tooltip("锁挂点")]
        private GameObject lockObj;
        [SerializeField]
        [Tooltip("配置目标类型")]
        private TreasureDataType type;
        [SerializeField]
        [Tooltip("点击事件")]
        [Header("事件挂点")]
        private GameObject clickObj;
        private UiCommonRedPointPanel redpoint;
        /// <summary>
        /// Receives the stored type and param when a click passes the open checks. Release clears
        /// it.
        /// </summary>
        public Action<TreasureDataType, int> OnClickItem;
        private UiTreasureLogic m_logic;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="type">大类型</param>
        /// <param name="param">配置表中target表字段</param>
        public void Init(TreasureDataType type, int param = -1)
        {
            // The type and index are set before the parameterless Init runs, because that Init
            // branches on them.
            this.type = type;
            this.param = param;
            ToolsForUI.AddClickEvent(clickObj, OnClickObj);
            Init();
        }

        /// <summary>
        /// 初始化界面显示
        /// </summary>
        public override void Init()
        {
            // Precondition: UiLogic must be a UiTreasureLogic, because every type branch below
            // dereferences m_logic.
            m_logic = UiLogic as UiTreasureLogic;
            if (this.type == TreasureDataType.INSTANCE_GROUP)
            {
                //副本区域
                List<CInvadeSwitchModel> groups = m_logic.GetInstanceGroups();
                // With param -1 or past the end of the list, the texture, tint, lock and
                // description keep whatever they showed before.
                if (param >= 0 && param < groups.Count)
                {
                    // 地图 icon 
                    CInvadeSwitchModel model = groups[param];
                    SetTexture(this.texture, model.GroupData.treasure_pic);
                    if (this.texture != null)
                    {
                        // bSwitch drives both the tint and the lock marker, so an unlocked group
                        // shows the normal colour with no lock, and a locked one shows the grey
                        // tint with the lock.
                        if (model.bSwitch)
                        {
                            this.texture.color = textureNormalColor;
                        }
                        else
                        {
                            this.texture.color = textureLockColor;
                        }
                    }
                    //锁配置
                    if (this.lockObj != null)
                    {
                        lockObj.SetActive(!model.bSwitch);
                    }
                    //奖励描述
                    if (this.awardLabel != null)
                    {
                        // Requires instanceDescId to have an entry for every index that passed the
                        // bounds check on groups.
                        this.awardLabel.text = CTools.GetTextByStrID(m_logic.instanceDescId[param]);
                    }
                }
            }
            else if (this.type == TreasureDataType.FieldBoss)
            {
                //野外区域
                if (this.awardLabel != null)
                {
                    // FieldBoss has no locked state here: the lock is always hidden and the
                    // texture colour is never changed.
                    this.awardLabel.text = CTools.GetTextByStrID(m_logic.fieldBossDescId);
                }
                //锁配置
                if (this.lockObj != null)
                {
                    lockObj.SetActive(false);
                }
            }
            else if (this.type == TreasureDataType.FIND_ACUPOINTS)
            {
                // Counts as closed when GetMainFuncinfo returns no record for the function id.
                bool isOpen = false;
                CMainFuncinfo _info = m_logic.MoudlePlay.LogicUi.GetMainFuncinfo((int)E_MainFuncOpen.EMF_WuDao5);
                if (_info != null)
                    isOpen = _info.MainFuncState;
                //找穴区域
                if (this.awardLabel != null)
                {
                    this.awardLabel.text = CTools.GetTextByStrID(m_logic.findAcupointsDescId);
                }
                if (this.texture != null)
                {
                    if (isOpen)
                    {
                        this.texture.color = textureNormalColor;
                    }
                    else
                    {
                        this.texture.color = textureLockColor;
                    }
                }
                //锁配置
                if (this.lockObj != null)
                {
                    lockObj.SetActive(!isOpen);
                }
            }
            else if (this.type == TreasureDataType.Shovel)
            {
                bool isOpen = false;
                CMainFuncinfo _info = m_logic.MoudlePlay.LogicUi.GetMainFuncinfo((int)E_MainFuncOpen.EMF_ShovelEntTreasure);
                if (_info != null)
                    isOpen = _info.MainFuncState;
                //锹探区域
                if (this.awardLabel != null)
                {
                    this.awardLabel.text = CTools.GetTextByStrID(m_logic.shovelDescId);
                }
                if (this.texture != null)
                {
                    if (isOpen)
                    {
                        this.texture.color = textureNormalColor;
                    }
                    else
                    {
                        this.texture.color = textureLockColor;
                    }
                }
                //锁配置
                if (this.lockObj != null)
                {
                    lockObj.SetActive(!isOpen);
                }
            }
            //设置副本红点
            SetItemRedPoint();
            base.Init();
        }

        /// <summary>
        /// 点击一个按钮
        /// </summary>
        private void OnClickObj(GameObject go)
        {
            // Only FIND_ACUPOINTS and Shovel are gated here. INSTANCE_GROUP and FieldBoss go
            // straight to the callback, even for a group shown as locked.
            if (this.type == TreasureDataType.FIND_ACUPOINTS)
            {
                bool isOpen = false;
                CMainFuncinfo _info = m_logic.MoudlePlay.LogicUi.GetMainFuncinfo((int)E_MainFuncOpen.EMF_WuDao5);
                if (_info != null)
                    isOpen = _info.MainFuncState;
                //找穴区域
                if (!isOpen)
                {
                    // While closed, a notice with the unlock task's minimum level appears only if
                    // that task id exists in the TaskTemplate data. Otherwise the click is dropped
                    // with no message.
                    if (AData<TaskTemplate>.Dict.ContainsKey(_info.MainFuncData.open_taskid))
                    {
                        m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098138, AData<TaskTemplate>.Dict[_info.MainFuncData.open_taskid].triggerCondData.levelCheckData.levelMin), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                    }
                    return;
                }
            }
            else if (this.type == TreasureDataType.Shovel)
            {
                bool isOpen = false;
                CMainFuncinfo _info = m_logic.MoudlePlay.LogicUi.GetMainFuncinfo((int)E_MainFuncOpen.EMF_ShovelEntTreasure);
                if (_info != null)
                    isOpen = _info.MainFuncState;
                //锹探区域
                if (!isOpen)
                {
                    // Shovel's notice takes open_level from the function record directly, with no
                    // task lookup.
                    m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90160003, _info.MainFuncData.open_level), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                    return;
                }
            }
            if (OnClickItem != null)
            {
                OnClickItem(this.type, this.param);
            }
        }

        public override void Release()
        {
            // Dropping the callback before base.Release stops a released panel from calling back
            // into its former owner.
            OnClickItem = null;
            base.Release();
        }

        public void SetItemRedPoint()
        {
            // The red point shows only for an instance group whose model has a pending entry in
            // ltInstanceGroupRewardRedPoint or a first reward. Every other case ends hidden,
            // including missing logic or an out-of-range param.
            if (this.type != TreasureDataType.INSTANCE_GROUP || this.m_logic == null)
            {
                CTools.SetActive(this.aRedPointObj, false);
                return;
            }

            List<CInvadeSwitchModel> groups = m_logic.GetInstanceGroups();
            if (groups != null && param >= 0 && param < groups.Count)
            {
                CInvadeSwitchModel model = groups[param];
                if (model != null)
                {
                    int groupId = model.nID;
                    // The reward list may be null, so membership is tested only when it exists.
                    // IsHaveGroupFirstReward is consulted in either case.
                    if ((m_logic.MoudlePlay.InstanceLogic.ltInstanceGroupRewardRedPoint != null && m_logic.MoudlePlay.InstanceLogic.ltInstanceGroupRewardRedPoint.Contains(groupId))
                      || m_logic.MoudlePlay.InstanceLogic.IsHaveGroupFirstReward(groupId))
                    {
                        CTools.SetActive(this.aRedPointObj, true);
                        return;
                    }
                }
            }

            CTools.SetActive(this.aRedPointObj, false);
        }
    }
}
