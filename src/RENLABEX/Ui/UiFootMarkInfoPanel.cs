/*
 * Displays one footmark's details: name, icon, descriptions, expiry time, lock state, the equip or
 * activate button and a universal-activation button. It also shows a 3D preview of the player's
 * own character wearing that footmark. Init takes the UiFootMarkMainLogic, registers click
 * handlers, subscribes to item material updates and builds a first preview. Setup stores the
 * CFootMarkInfo, fills the widgets, rebuilds the preview and lays out the buttons, and Refresh
 * replays Setup with the stored info. Material updates re-run SetUpBtns, so the universal button
 * follows item counts. Release unsubscribes, destroys the preview model and clears the stored
 * info.
 */
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;
using static TimeCallBack;
using System.Globalization;
using RENLABEX;
using RENLABEX.Engine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiFootMarkInfoPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// 足迹名称
        /// </summary>
        [SerializeField]
        [Tooltip("足迹名称")]
        public UILabel m_uiLabelName = null;

        [SerializeField]
        [Tooltip("足迹icon")]
        RenlabexUISprite m_uiSpriteMountIcon = null;

        /// <summary>
        /// 足迹描述
        /// </summary>
        [SerializeField]
        [Tooltip("足迹描述")]
        public UILabel m_uiLabelDesc = null;

        /// <summary>
        /// 坐骑rp描述
        /// </summary>
        [SerializeField]
        [Tooltip("坐骑rp描述")]
        public UILabel m_uiLabelRpDesc = null;

        /// <summary>
        /// 足迹剩余时间
        /// </summary>
        [SerializeField]
        [Tooltip("足迹剩余时间")]
        public UILabel m_uiLabelLeftTime = null;

        /// <summary>
        /// Parent of the 3D preview model. ShowRoleInfo resets its rotation to 180 degrees around Y
        /// after each attach.
        /// </summary>
        [SerializeField]
        [Tooltip("足迹模型挂点")]
        public Transform m_trsAttach = null;

        [SerializeField]
        [Tooltip("坐骑模型手动旋转")]
        private UITouchSpinNew m_uiTouchSpinNew = null;

        /// <summary>
        /// Hidden in Init. Setup shows it only while the displayed footmark is not in use.
        /// </summary>
        [SerializeField]
        [Tooltip("装备按钮Collider")]
        public GameObject m_aPutonCollider = null;

        /// <summary>
        /// Written only while the footmark is not in use, using GetPutonText.
        /// </summary>
        [SerializeField]
        [Tooltip("装备按钮文字")]
        public UILabel m_uiLabelPuton = null;

        [SerializeField]
        [Tooltip("装备中uisprite")]
        RenlabexUISprite m_uiSpriteEquiped = null;

        [SerializeField]
        [Tooltip("显示角色按钮碰撞")]
        public GameObject m_aShowRoleCollider = null;

        [SerializeField]
        [Tooltip("属性详情按钮")]
        public GameObject m_ButtonPropertyDetail = null;

        /// <summary>
        /// Active exactly when the displayed footmark is not open.
        /// </summary>
        [SerializeField]
        [Tooltip("未解锁足迹")]
        public Transform m_traNoLock = null;

        [SerializeField]
        [Tooltip("未解锁table")]
        UITable m_uiTableNoLock;

        [SerializeField]
        [Tooltip("足迹战力")]
        UILabel m_uiLabelGSValue;

        [SerializeField]
        [Tooltip("装备中按钮")]
        Transform m_traEquipedBtn;

        [SerializeField]
        [Tooltip("足迹阶级")]
        UILabel m_uilabelFootMark;

        /// <summary>
        /// Visible only when the universal state is not E_None and the footmark is not in use; see
        /// SetUpBtns.
        /// </summary>
        [SerializeField]
        [Tooltip("万能激活按钮")]
        GameObject m_uiUniversalBtn;

        [SerializeField]
        [Tooltip("激活和万能激活Table")]
        UITable m_uiBtnTable;

        [SerializeField]
        [Tooltip("万能激活按钮label")]
        UILabel m_labelUniversal;

        Timer m_uiTimer = new Timer();//ui计时器

        /// <summary>
        /// The footmark being shown. Setup sets it, ShowRoleInfo may fill it with the lowest-grade
        /// footmark when it is still null, and Release clears it.
        /// </summary>
        CFootMarkInfo m_aFootMarkInfo = null;

        //角色模型
        CSpriteModel m_aRoleSpriteModel = null;

        //足迹逻辑
        public UiFootMarkMainLogic m_aLogic;

        //显示角色
        bool m_bShowRole = false;
        bool m_bHasRole = false;
        /// <summary>
        /// A copy of the player's avatar, made once and reused for every preview; only its
        /// aFootMarkId is changed. Release sets it to null, so the next preview copies the player's
        /// avatar again.
        /// </summary>
        CAvatar avatar = null;

        /// <summary>
        /// m_aLogic comes from an as-cast and is null under any other logic type. Most handlers
        /// below use it without a check, so UiLogic must be a UiFootMarkMainLogic.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_aLogic = UiLogic as UiFootMarkMainLogic;

            ToolsForUI.AddClickEvent(m_aPutonCollider, OnClickPuton);
            ToolsForUI.AddClickEvent(m_aShowRoleCollider, OnClickShowRole);
            ToolsForUI.AddClickEvent(m_ButtonPropertyDetail, OnClickPropertyBtn);
            ToolsForUI.AddClickEvent(m_uiUniversalBtn, OnClickUniversalBtn);

            CLogicItem itemLogic = CGameMaster.Instance.MoudlePlay.ItemLogic;
            // Removing before adding keeps a single subscription across repeated Init calls.
            itemLogic.EventUpdateMaterial -= UpdateItemNum;
            itemLogic.EventUpdateMaterial += UpdateItemNum;

            // These start hidden, and Setup decides their visibility once a footmark is known.
            CommonDesigner.SetObjectVisable(m_traEquipedBtn, false);
            CommonDesigner.SetObjectVisable(m_uiSpriteEquiped, false);
            CommonDesigner.SetObjectVisable(m_aPutonCollider, false);

            // Builds the first preview. Before any Setup call it falls back to the lowest-grade
            // footmark.
            OnClickShowRole(null);
        }

        public void RefreshGsValue(int nNewValue)
        {
            if (m_uiLabelGSValue != null)
            {
                m_uiLabelGSValue.text = nNewValue.ToString();
            }
        }

        /// <summary>
        /// Universal activation goes through LogicBackWing with the FootMark appearance type.
        /// Nothing happens when no footmark is displayed.
        /// </summary>
        void OnClickUniversalBtn(GameObject go)
        {
            if (m_aFootMarkInfo != null)
            {
                CGameMaster.Instance.MoudlePlay.LogicBackWing.UseUniversalItem(m_aFootMarkInfo.FootMarkId, E_ApperanceType.FootMark);
            }
        }

        void OnClickPropertyBtn(GameObject go)
        {
            m_aLogic.OpenPropTips();
        }

        private void OnClickShowRole(GameObject go)
        {
            ShowRoleInfo();
        }

        /// <summary>
        /// Does nothing while the world has no Self. Each call destroys the previous preview model
        /// before loading a new one, so only one model is attached at a time.
        /// </summary>
        void ShowRoleInfo()
        {
            if (m_aLogic.MoudlePlay.World.Self != null)
            {
                if (avatar == null)
                {
                    avatar = new CAvatar();
                    avatar.Copy(m_aLogic.MoudlePlay.World.Self.ModelComponent.Avatar);
                }

                if (m_aFootMarkInfo == null)
                {
                    int nMinFootMarkId = m_aLogic.MoudlePlay.LogicFootMark.GetGradeMinFootMarkId();
                    // If this returns null, no model is loaded and the current preview is left as
                    // it was.
                    m_aFootMarkInfo = m_aLogic.MoudlePlay.LogicFootMark.GetFootMarkInfoById(nMinFootMarkId);
                }

                if (m_aFootMarkInfo != null)
                {
                    if (m_aRoleSpriteModel != null)
                    {
                        m_aRoleSpriteModel.Destroy();
                        m_aRoleSpriteModel = null;
                    }

                    avatar.aFootMarkId = m_aFootMarkInfo.FootMarkId;
                    m_aRoleSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, avatar);
                    m_aRoleSpriteModel.EventOnModelFinish += SetAnimator;

                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aRoleSpriteModel, m_trsAttach);
                    m_trsAttach.localEulerAngles = new Vector3(0, 180f, 0);
                }
            }
        }

        void SetAnimator()
        { 
          
        }

        void OnClickPuton(GameObject go)
        {
            if (m_aLogic == null)
            {
                return;
            }

            // m_aFootMarkInfo must be set here. Open footmarks are equipped through Use. Locked
            // footmarks of type 1 only show a notice naming the grade from grade_id. Other locked
            // footmarks are activated through Active.
            if (m_aFootMarkInfo.Open)
            {
                m_aLogic.Use(m_aFootMarkInfo.FootMarkId);
            }
            else
            {
                if (m_aFootMarkInfo.CurFootMarkData.footMarkType == 1)
                {
                    //提示xx阶可激活
                    FootMarkGradeData aGradeData = null;
                    AData<FootMarkGradeData>.Dict.TryGetValue(m_aFootMarkInfo.CurFootMarkData.grade_id, out aGradeData);
                    if (aGradeData != null)
                    {
                        // The format string is checked for null because string.Format throws on a
                        // null format.
                        if (CTools.GetTextByStrID(90176021) != null)
                        {
                            m_aLogic.MoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90176021), CTools.GetTextByStrID(aGradeData.name_id)), 0);
                        }
                    }
                }
                else
                {
                    m_aLogic.Active(m_aFootMarkInfo.FootMarkId);
                }
            }
        }

        /// <summary>
        /// Replays Setup with the stored footmark. Because Setup returns early on null, this does
        /// nothing after Release.
        /// </summary>
        public void Refresh()
        {
            Setup(m_aFootMarkInfo);
        }

        /// <summary>
        /// A null argument keeps the previous footmark and display. The info is stored even when
        /// CurFootMarkData is null, but the widgets are only updated when it is present.
        /// </summary>
        public void Setup(CFootMarkInfo aFootMarkInfo)
        {
            if (aFootMarkInfo == null)
            {
                return;
            }

            m_aFootMarkInfo = aFootMarkInfo;

            if (aFootMarkInfo.CurFootMarkData != null)
            {
                //足迹名字
                if (m_uiLabelName != null)
                {
                    m_uiLabelName.text = CTools.GetTextByStrID(aFootMarkInfo.CurFootMarkData.name_id);
                }

                //足迹icon
                if (m_uiSpriteMountIcon != null)
                {
                    SetIcon(m_uiSpriteMountIcon, aFootMarkInfo.CurFootMarkData.pic_id);
                }

                //足迹描述
                if (m_uiLabelDesc != null)
                {
                    m_uiLabelDesc.text = CTools.GetTextByStrID(aFootMarkInfo.CurFootMarkData.des_id);
                }

                //rp描述
                if (m_uiLabelRpDesc != null)
                {
                    m_uiLabelRpDesc.text = CTools.GetTextByStrID(aFootMarkInfo.CurFootMarkData.rp_id);
                }

                //剩余时间
                if (m_uiLabelLeftTime != null)
                {
                    // A positive LeftTime is converted by ConvertIntDateTime and formatted as
                    // "yyyy-MM-dd HH:mm:ss" with the invariant culture. It is then prefixed with a
                    // text entry and coloured yellow. Zero or a negative value hides the label.
                    if (aFootMarkInfo.LeftTime > 0)
                    {
                        if (m_uiLabelLeftTime != null)
                        {
                            m_uiLabelLeftTime.gameObject.SetActive(true);
                        }
                        string strLeftTime = string.Empty;
                        strLeftTime = CTools.ConvertIntDateTime((int)aFootMarkInfo.LeftTime).ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                        strLeftTime = ToolsForUI.AddColorCode(Color.yellow, CTools.GetTextByStrID(90097133) + strLeftTime);
                        m_uiLabelLeftTime.text = strLeftTime;
                    }
                    else
                    {
                        m_uiLabelLeftTime.gameObject.SetActive(false);
                    }
                }

                if (m_traNoLock != null)
                {
                    m_traNoLock.gameObject.SetActive(!aFootMarkInfo.Open);
                }
                if (m_uiTableNoLock != null)
                {
                    // Repositioning after the lock object's visibility change keeps the table
                    // layout consistent.
                    m_uiTableNoLock.Reposition();
                }
                // Rebuilds the preview so the character wears this footmark.
                OnClickShowRole(null);

                if (m_uiSpriteEquiped != null)
                {
                    if (m_aLogic.IsFootMarkUse(m_aFootMarkInfo.FootMarkId))
                    {
                        m_uiSpriteEquiped.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_uiSpriteEquiped.gameObject.SetActive(false);

                        if (m_uiLabelPuton != null)
                        {
                            // This branch runs only when the footmark is not in use, so
                            // GetPutonText returns either the open-but-unused text or the locked
                            // text here.
                            m_uiLabelPuton.text = GetPutonText();
                        }
                    }
                }
                CommonDesigner.SetObjectVisable(m_aPutonCollider, !m_aLogic.IsFootMarkUse(m_aFootMarkInfo.FootMarkId));

                SetUpBtns();

                //足迹阶位
                if (m_uilabelFootMark != null)
                {
                    if (m_aLogic.FootMarkSystemInfo != null)
                    {
                        // The CurGrade id is looked up in the MountGrateData table. If there is no
                        // entry, the label is left unchanged.
                        int nGradeId = m_aLogic.FootMarkSystemInfo.CurGrade;
                        MountGrateData aGradeData = null;
                        AData<MountGrateData>.Dict.TryGetValue(nGradeId, out aGradeData);
                        if (aGradeData != null)
                        {
                            m_uilabelFootMark.text = aGradeData.name;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns one of three texts: open and in use, open and not in use, or locked. It returns
        /// empty when there is no logic.
        /// </summary>
        string GetPutonText()
        {
            if (m_aLogic == null)
            {
                return string.Empty;
            }

            if (m_aFootMarkInfo.Open)
            {
                if (m_aLogic.IsFootMarkUse(m_aFootMarkInfo.FootMarkId))
                {
                    return CTools.GetTextByStrID(90092012);
                }
                else
                {
                    return CTools.GetTextByStrID(90092011);
                }
            }
            else
            {
                return CTools.GetTextByStrID(90092013);
            }
        }

        /// <summary>
        /// Clearing the avatar and the footmark means the next Init or Setup starts from a fresh
        /// copy and a new selection.
        /// </summary>
        public override void Release()
        {
            CLogicItem itemLogic = CGameMaster.Instance.MoudlePlay.ItemLogic;
            itemLogic.EventUpdateMaterial -= UpdateItemNum;

            avatar = null;
            if (m_aRoleSpriteModel != null)
            {
                m_aRoleSpriteModel.Destroy();
                m_aRoleSpriteModel = null;
            }
            m_aFootMarkInfo = null;

            base.Release();
        }

        /// <summary>
        /// The item id is ignored, so any material change recomputes the buttons.
        /// </summary>
        void UpdateItemNum(int nItemId)
        {
            SetUpBtns();
        }

        void SetUpBtns()
        {
            // The state stays 0 when no footmark is set. In that case the universal button's
            // visibility is left as it was, and only the label and layout are updated.
            E_ApperanceUniversalState eUniversalState = 0;
            if (m_aFootMarkInfo != null)
            {
                eUniversalState = eUniversalState = m_aLogic.MoudlePlay.LogicBackWing.GetApperanceUniversalState(m_aFootMarkInfo.FootMarkId, E_ApperanceType.FootMark);
                CommonDesigner.SetObjectVisable(m_uiUniversalBtn, eUniversalState != E_ApperanceUniversalState.E_None && !m_aLogic.IsFootMarkUse(m_aFootMarkInfo.FootMarkId));
            }
            if (m_labelUniversal != null)
            {
                // E_NotSelect gets one text, and every other state gets the other.
                m_labelUniversal.text = eUniversalState == E_ApperanceUniversalState.E_NotSelect ? CTools.GetTextByStrID(90301114) : CTools.GetTextByStrID(90301113);
            }
            if (m_uiBtnTable != null)
            {
                // Repositioning runs after the universal button may have changed visibility, so
                // the remaining buttons close up.
                m_uiBtnTable.Reposition();
            }
        }
    }
}
