/*
 * Supports a window for equipping or replacing an arm item in one slot of a skill. Open(skillId,
 * info) copies the skill id, the slot info, the slot position id and the currently slotted item
 * from that info, then loads the window and two panel prefabs. The view calls GetCanInlayArmList
 * to fill the candidate list from the role's skill info. ChangeOrInlayArm sends request 1790 to
 * place an arm in a slot. Close clears the item, the ids and the candidate list but keeps the slot
 * info, and a reconnect closes the window.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 装备和卸下 战纹界面
    /// </summary>
    public class UiSkillArmChangeLogic : BomberUiLogicBase
    {
        #region MoudlePlay
        /// <summary>
        /// 玩法模组
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        #endregion

        #region CArmItemInfo
        /// <summary>
        /// 当前道具
        /// </summary>
        public CArmItemInfo ArmItemInfo
        {
            get { return m_armItemInfo; }
        }
        #endregion

        #region SkillId
        /// <summary>
        /// 符文Id
        /// </summary>
        public int SkillId
        {
            get { return m_skillId; }
        }
        #endregion

        #region PositionId
        /// <summary>
        /// 符文槽位Id
        /// </summary>
        public int PositionId
        {
            get { return m_positionId; }
        }
        #endregion

        #region CSkillArmSlotPositionInfo
        /// <summary>
        /// 槽位信息
        /// </summary>
        public CSkillArmSlotPositionInfo SkillArmSlotPositionInfo
        {
            get { return  m_aPositionInfo; }
        }
        #endregion

        #region CanInlayArmList
        /// <summary>
        /// 可装备列表
        /// </summary>
        public List<CArmItemInfo> CanInlayArmList
        {
            get { return m_canInlayArmList; }
        }
        /// <summary>
        /// Starts as an empty list and is replaced wholesale by GetCanInlayArmList; Close empties
        /// whichever list it holds at that time in place.
        /// </summary>
        List<CArmItemInfo> m_canInlayArmList = new List<CArmItemInfo>();
        #endregion

        public const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_DetailHeraldryWindow.prefab";
        public const string const_StrArmItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ItemModel.prefab";
        public const string const_StrPropertyItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/DetailHeraldryWindow_PropertyModel.prefab";

        CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// 当前道具信息
        /// </summary>
        CArmItemInfo m_armItemInfo;
        /// <summary>
        /// 所属符文
        /// </summary>
        CSkillArmSlotPositionInfo m_aPositionInfo;
        int m_skillId;
        int m_positionId;
        /// <summary>
        /// 构造函数.
        /// </summary>
        public UiSkillArmChangeLogic(CMoudlePlay moudlePlay)
        {
            m_aMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public void Open(int skillId,CSkillArmSlotPositionInfo  info)
        {
            m_skillId = skillId;
            m_aPositionInfo = info;
            // The slot info is dereferenced here, so Open needs a non-null info.
            m_positionId = info.slotPositionId;
            m_armItemInfo = info.armItemInfo;
            Open();
        }
        #region 获取可替换战纹列表
        /// <summary>
        /// 获取可替换战纹列表
        /// </summary>
        public void GetCanInlayArmList()
        {
            // Uses the skill id and slot info stored by Open, so it must be called after Open and
            // before Close.
            m_canInlayArmList = MoudlePlay.RoleInfo.SkillInfo.GetCanInlayArmsByPositionInfo(m_skillId,m_aPositionInfo);
        }
        #endregion

        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrArmItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrPropertyItem, TUiResourceType.EPanel, false);

            base.Open();
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public override void Close()
        {
            // The slot info field is not reset here, so SkillArmSlotPositionInfo still returns the
            // last slot after closing.
            m_armItemInfo = null;
            m_skillId = 0;
            m_positionId = 0;
            m_canInlayArmList.Clear();
            base.Close();
        }
        /// <summary>
        /// 断线重连刷新界面
        /// </summary>
        public override void ReconnectRefresh()
        {
            // The window is closed before the base reconnect handling runs, so no stale slot state
            // is shown after reconnecting.
            Close();
            base.ReconnectRefresh();
        }
        #region 符文替换是否
        /// <summary>
        /// 符文更换或装备
        /// </summary>
        public void ChangeOrInlayArm(int skillId,int slotPositionId, int armId)
        {
            // The ids come from the arguments, not from the stored fields, so the caller chooses
            // which skill and slot to send.
            CRequestAddSlotPositionItemIdMsg1790 msg = new CRequestAddSlotPositionItemIdMsg1790();
            msg.skillId = skillId;
            msg.slotPositionId = slotPositionId;
            msg.armId = armId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        #endregion
    }
}
