/*
 * Drives one jewel socket of the selected equipment part, addressed by a zero-based index that
 * server entries match as PosId = index + 1. SetPerHoleJewelInfo compares the role's level or peak
 * level with the configured open level. It then sets BLock and shows one of three states: a lock
 * with its requirement text, an empty socket with a plus sign, or the inlaid jewel's icon, level
 * and first property. A click selects the hole through the shared UIJewelDesigner. A repeat click
 * on the already selected hole may offer to combine the inlaid jewel, then clears the designer's
 * selection. Both the refresh and the click refresh the red point from the matching server entry.
 */
using UnityEngine;

using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 打造的孔面板
    /// </summary>
    public class UIJewelHolePanel : NGUIPanelBase
    {
        #region NGUI Components
        /// <summary>
        /// 选中Obj
        /// </summary>
        [SerializeField, Header("选中Obj")]
        public UISprite m_SelectObj;

        /// <summary>
        /// 常显颜色的Obj
        /// </summary>
        [SerializeField, Header("常显颜色的Obj")]
        public UISprite m_NormalColorObj;

        /// <summary>
        /// 锁Obj
        /// </summary>
        [SerializeField, Header("锁Obj")]
        public GameObject m_LockObj;

        /// <summary>
        /// 加号Obj
        /// </summary>
        [SerializeField, Header("加号Obj")]
        public GameObject m_AddObj;

        /// <summary>
        /// 显示等级信息
        /// </summary>
        [SerializeField, Header("显示等级信息")]
        public UILabel m_ShowLevelInfo;

        /// <summary>
        /// 属性Obj
        /// </summary>
        [SerializeField, Header("属性Obj")]
        public GameObject m_PropertyObj;

        /// <summary>
        /// 属性值
        /// </summary>
        [SerializeField, Header("属性值")]
        public UILabel m_PropertyValue;

        /// <summary>
        /// 宝石Icon
        /// </summary>
        [SerializeField, Header("宝石Icon")]
        public UISprite m_JewelIcon;

        /// <summary>
        /// 点击Obj
        /// </summary>
        [SerializeField, Header("点击Obj")]
        public GameObject m_ClickObj;

        /// <summary>
        /// 孔的Obj
        /// </summary>
        [SerializeField, Header("孔的Obj")]
        public GameObject m_HoleObj;

        /// <summary>
        /// 特效
        /// </summary>
        [SerializeField, Header("特效")]
        private GameObject m_uiEffect;

        /// <summary>
        /// 可合成提示
        /// </summary>
        [SerializeField, Header("可合成提示")]
        private GameObject m_uiCanCombineObj;
        /// <summary>
        /// Passed by ref to LoadUiEffect in PlayEffect and to RemoveUiEffect in Release, so both
        /// calls share the same flag for this panel's effect.
        /// </summary>
        private bool m_bEffectKey;

        #endregion

        #region Attribute

        /// <summary>
        /// Assigned in Init with an `as` cast, so it is null when UiLogic is of another type; the
        /// refresh and click paths dereference it.
        /// </summary>
        private UIPartJewelLogic JewelLogic;//界面的Logic
        private UiCommonRedPointPanel m_aCommonRedPoint;//小红点
        /// <summary>
        /// Looked up on m_ClickObj, not on this panel's own object, and cached; the lookup repeats
        /// on every access while the result stays null.
        /// </summary>
        public UiCommonRedPointPanel GetCommonRedPoint
        {
            get
            {
                if (null == m_aCommonRedPoint)
                {
                    m_aCommonRedPoint = m_ClickObj.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aCommonRedPoint;
            }
        }
        /// <summary>
        /// Zero-based index into the part's config arrays (InlayType, OpenLevelLimit,
        /// acquire_item); server entries and the designer use the one-based id m_nPosId + 1.
        /// </summary>
        private int m_nPosId;//位置Id
        /// <summary>
        /// Counts clicks on the hole that is already current in the designer; an odd count runs the
        /// combine check and resets it to 0, as do selecting another hole, Release and ResetClick.
        /// </summary>
        private int m_click;

        /// <summary>
        /// Shared selection holder for the holes; this panel reports clicks to it and reads
        /// CurHoleId to tell a first click from a repeat one.
        /// </summary>
        public UIJewelDesigner m_aJewelDesigner;
        [HideInInspector]
        public bool BLock;

        /// <summary>
        /// Server socket entry found by PosId in the unlocked branch of SetPerHoleJewelInfo; a
        /// locked refresh leaves the previous value in place.
        /// </summary>
        private JewelPositionStructure vCurHole;

        #endregion

        #region 初始化

        public override void Init()
        {
            ToolsForUI.AddClickEvent(this.gameObject, SelectHoleObj);
            JewelLogic = this.UiLogic as UIPartJewelLogic;
            if (m_uiEffect != null)
            {
                // The effect stays hidden until PlayEffect activates it.
                m_uiEffect.SetActive(false);
            }
            CTools.SetActive(m_uiCanCombineObj, false);
        }

        public override void Release()
        {
            m_click = 0;
            if (m_uiEffect != null)
            {
                RemoveUiEffect(91101062, m_uiEffect.transform, ref m_bEffectKey);
            }
        }
        #endregion

        #region 配置表数据

        /// <summary>
        /// 配置表数据
        /// </summary>
        /// <param name="nPosId"></param>
        public void SetData(int nPosId)
        {
            // Only stores the index; SetPerHoleJewelInfo must run afterwards so that BLock and
            // vCurHole match this index before clicks arrive.
            m_nPosId = nPosId;
        }

        #endregion

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="vObj"></param>
        public void SelectHoleObj(GameObject vObj)
        {
            if (vObj == this)
            {
                return;
            }
            // Locked holes, as decided by the last SetPerHoleJewelInfo, ignore clicks entirely.
            if (BLock)
            {
                return;
            }
            m_aJewelDesigner.SelectPerHole(m_nPosId + 1);
            UIToggle aToggle = this.gameObject.GetComponent<UIToggle>();
            if (aToggle != null)
            {
                aToggle.value = true;
            }
            int posId = JewelLogic.CurrentConfigData.iId;
            int holeId = m_nPosId + 1;
            
            // ReSetRedPosition runs first and also refreshes the red point; the get-jewel window
            // opens only when it returns false, the hole entry exists and is empty (JewelId 0),
            // and the part has acquisition items.
            if (!ReSetRedPosition() && vCurHole != null && vCurHole.JewelId == 0 && JewelLogic.CurrentConfigData.acquire_item != null)
            {
                JewelLogic.OpenJewelGetWindow(JewelLogic.CurrentConfigData.acquire_item[m_nPosId]);
            }
            // Example: with CurHoleId 2, clicking hole 3 (m_nPosId 2) takes the else branch and
            // sets CurHoleId to 3 and m_click to 0; clicking it again makes m_click 1, so the
            // combine check runs and CurHoleId returns to -1.
            if (m_aJewelDesigner.CurHoleId == holeId)
            {
                m_click++;
                if (m_click % 2 == 1)
                {
                    // Combining is offered only when server data allows it for this part and hole,
                    // a jewel is inlaid, and a GameObject came with the click.
                    if (JewelLogic.CurrentServerData.CanCombineJewelUpInEquip(posId, holeId) && vCurHole.JewelId != 0 && vObj != null)
                    {
                        JewelData data = null;
                        if (JewelData.Dict.TryGetValue(vCurHole.JewelId, out data))
                        {
                            ItemBaseData item = null;
                            // The confirmation text embeds the jewel item's localized name; the
                            // combine request is sent only from the confirm callback.
                            if (ItemBaseData.Dict.TryGetValue(data.JewelItemID, out item))
                                JewelLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90177895, CTools.GetTextByStrID(item.name_id)), () =>
                                {
                                    JewelLogic.CombinedJewelUpInEquipMsg(posId, holeId);

                                }, string.Empty);
                        }

                    }
                    // Reset even when no prompt appeared, so the next click on this hole selects
                    // it afresh instead of counting as a repeat.
                    m_click = 0;
                    m_aJewelDesigner.SetCurHoleId(-1);
                    return;
                }


            }
            else
            {
                m_click = 0;
                m_aJewelDesigner.SetCurHoleId(holeId);
            }



        }

        #region 红点

        public void PlayEffect()
        {
            if (m_uiEffect != null)
            {
                // Switching the object off before the load and on after it re-enables the effect
                // on every call, even if it was already active.
                m_uiEffect.SetActive(false);
                LoadUiEffect(91101062, m_uiEffect.transform, ref m_bEffectKey);
                m_uiEffect.SetActive(true);
            }
        }

        /// <summary>
        /// Returns the server red key for this hole after pushing it to the red point; returns
        /// false when locked, when logic, server data or the entry is missing, or when no red point
        /// component exists.
        /// </summary>
        public bool ReSetRedPosition()
        {
            if (BLock)
            {
                return false;
            }
            if (JewelLogic != null && JewelLogic.CurrentServerData != null && JewelLogic.CurrentServerData.InlayPosInfo != null)
            {
                JewelPositionStructure info = JewelLogic.CurrentServerData.InlayPosInfo.Find(delegate (JewelPositionStructure P)
                {
                    return P.PosId == m_nPosId + 1;
                });
                if (GetCommonRedPoint != null && info != null)
                {
                    GetCommonRedPoint.RedPointStateChange(info.m_nRedKey);
                    return info.m_nRedKey;
                }
            }
            return false;
        }
        #endregion

        #region 刷新显示

        /// <summary>
        /// 显示Obj
        /// </summary>
        public void SetPerHoleJewelInfo()
        {
            // The property row is hidden first; only the inlaid-jewel branch shows it again.
            CommonDesigner.SetObjectVisable(m_uiEffect, false);
            CommonDesigner.SetObjectVisable(m_PropertyObj, false);
            // The socket colour comes from the config InlayType at this index, cast to EJewelType.
            SetIcon(m_NormalColorObj, CommonLogicDesigner.GetHoleJewelColorIcon((EJewelType)JewelLogic.CurrentConfigData.InlayType[m_nPosId]));
            m_HoleObj.name = m_nPosId.ToString();
            int nLimitLevel = JewelLogic.CurrentConfigData.OpenLevelLimit[m_nPosId];
            // For limits above 1000000, peak level is compared with the limit minus 1000000; e.g.
            // limit 1000050 unlocks at peak level 50, while limit 40 needs role level 40.
            if (JewelLogic.MoudlePlay.RoleInfo.RoleLevel >= nLimitLevel || (nLimitLevel > 1000000 && JewelLogic.MoudlePlay.RoleInfo.RolePeakLevel >= nLimitLevel - 1000000))
            {
                BLock = false;
                CommonDesigner.SetObjectVisable(m_LockObj, false);
                vCurHole = JewelLogic.CurrentServerData.InlayPosInfo.Find(delegate (JewelPositionStructure P)
                {
                    return P.PosId == m_nPosId + 1;
                });
                if (GetCommonRedPoint != null && vCurHole != null)
                {
                    GetCommonRedPoint.RedPointStateChange(vCurHole.m_nRedKey);
                }

                // Without a server entry the hole counts as unlocked, but the add, icon and level
                // objects keep their previous visibility.
                if (vCurHole == null) return;
                if (vCurHole.JewelId != 0)
                {
                    CommonDesigner.SetObjectVisable(m_AddObj, false);
                    CommonDesigner.SetObjectVisable(m_JewelIcon.gameObject, true);
                    CommonDesigner.SetObjectVisable(m_ShowLevelInfo.gameObject, true);
                    CommonDesigner.SetObjectVisable(m_PropertyObj, true);

                    //镶嵌了宝石
                    JewelData aData = null;
                    if (JewelData.Dict.TryGetValue(vCurHole.JewelId, out aData))
                    {
                        //设置宝石属性
                        IdAndIntValue PropertyInfo = aData.JewelProperties[0];
                        PropertyData property = null;
                        if (PropertyData.Dict.TryGetValue(PropertyInfo.nID, out property))
                        {
                            // Only the first property is shown, as its display text plus "+" and
                            // the value; e.g. a value of 30 ends in "+30".
                            m_PropertyValue.text = property.clt_show + "+" + PropertyInfo.nValue;
                        }
                        ItemBaseData Itemdata = null;
                        if (ItemBaseData.Dict.TryGetValue(aData.JewelItemID, out Itemdata))
                        {
                            SetIcon(m_JewelIcon, Itemdata.icon);
                        }
                        m_ShowLevelInfo.text = CTools.GetTextByStrID(90060906, aData.JewelLevel);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_AddObj, true);
                    CommonDesigner.SetObjectVisable(m_JewelIcon.gameObject, false);
                    CommonDesigner.SetObjectVisable(m_ShowLevelInfo.gameObject, false);
                }
            }
            else
            {
                // Locking hides the add sign and icon and clears the red point; the requirement
                // text below replaces the level label.
                BLock = true;
                CommonDesigner.SetObjectVisable(m_LockObj, true);
                CommonDesigner.SetObjectVisable(m_AddObj, false);
                CommonDesigner.SetObjectVisable(m_JewelIcon.gameObject, false);
                if (GetCommonRedPoint != null)
                {
                    GetCommonRedPoint.RedPointStateChange(false);
                }
                //阶位等级
                if (nLimitLevel > 1000000)
                {
                    // Peak-type limits show the limit minus 1000000 (1000050 shows 50), other
                    // limits show the raw level; the label changes only if the template exists and
                    // the label is assigned.
                    TxtData txt = null;
                    if (TxtData.Dict.TryGetValue(90160804, out txt) && m_ShowLevelInfo != null)
                    {
                        CommonDesigner.SetObjectVisable(m_ShowLevelInfo.gameObject, true);
                        m_ShowLevelInfo.text = string.Format(txt.Txt, nLimitLevel - 1000000);
                    }
                }
                else
                {
                    TxtData txt = null;
                    if (TxtData.Dict.TryGetValue(90094416, out txt) && m_ShowLevelInfo != null)
                    {
                        CommonDesigner.SetObjectVisable(m_ShowLevelInfo.gameObject, true);
                        m_ShowLevelInfo.text = string.Format(txt.Txt, nLimitLevel);
                    }
                }
            }
        }

        /// <summary>
        /// 设置可合成提示
        /// </summary>
        public void SetCanCombineTips(bool _staus)
        {
            // Independent of SetPerHoleJewelInfo, which never touches this hint.
            CTools.SetActive(m_uiCanCombineObj, _staus);
        }

        #endregion

        /// <summary>
        /// 重置点击数量
        /// </summary>
        public void ResetClick()
        {
            // After this, the next click on the hole while it is still current counts as a repeat:
            // it runs the combine check and deselects the hole.
            m_click = 0;
        }
    }

}
