// autogeneratetag[Do not delete me:OD90+fqB89tAhQSFgmSauQ==]
using RENLABEX.Net;
using LiteExtra;
using LiteNet;
using ProtoBuf;
using UnityEngine;
using message;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Shows an equipment item's old enchant properties and battle power next to its new ones, and
    /// sends the player's choice to keep or discard the new result to the server. ShowFinished gets
    /// the logic object, wires the close, confirm and cancel buttons and the back event, then
    /// builds both columns in SetUI. Before building, GetCmpPropId reorders one property list so
    /// entries sharing a prop id with the other list sit at the same index. Left values are
    /// recorded by prop id so each matching right row can show an up or down mark. Confirm sends
    /// isConfirm 1, while cancel, close and back send 2, after an ask box when that choice keeps
    /// the lower battle power.
    /// </summary>
    public class UiEquipFumoCmpPropDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("左边属性table")]
        private UITable LeftPropertyTable;
        [SerializeField]
        [Tooltip("左边属性滚动条")]
        private UIScrollView LeftPropertyScrollView;
        [SerializeField]
        [Tooltip("左边战斗力")]
        private UILabel LeftGS;

        [SerializeField]
        [Tooltip("右边属性table")]
        private UITable RightPropertyTable;
        [SerializeField]
        [Tooltip("右边属性滚动条")]
        private UIScrollView RightPropertyScrollView;
        [SerializeField]
        [Tooltip("右边战斗力")]
        private UILabel RightGS;

        [SerializeField]
        [Tooltip("右边战斗力上箭头")]
        private GameObject RightGSUP;
        [SerializeField]
        [Tooltip("右边战斗力下箭头")]
        private GameObject RightGSDown;

        [SerializeField]
        [Tooltip("保存按钮")]
        private GameObject ConfirmBtn;
        [SerializeField]
        [Tooltip("取消按钮")]
        private GameObject CancleBtn;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject CloseBtn;

        /// <summary>
        /// Set in ShowFinished and dereferenced by SetUI and every click handler, so none of them
        /// may run before ShowFinished.
        /// </summary>
        private UiEquipFumoCmpPropLogic m_logic;

        /// <summary>
        /// Holds the row panels of both columns together; created lazily, so it stays null when no
        /// row is built, and it is cleared through ToolsForUI.ClearPanelList in SetUI and Release.
        /// </summary>
        private List<UiEquipFumoPropertyItemPanel> ltItem;

        /// <summary>
        /// Created on the first ask box and reused by later ones; Release closes it if one exists.
        /// </summary>
        private UiMessageBoxLogic boxlogic;

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref ltItem, UiLogic);
            // Unsubscribing stops the logic object from calling back into this released designer
            // on a later back event.
            m_logic.EventDoBack -= OnDoBackClick;
            if (boxlogic != null)
            {
                boxlogic.Close();
                boxlogic = null;
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            m_logic = UiLogic as UiEquipFumoCmpPropLogic;
            ToolsForUI.AddClickEvent(CloseBtn, ClickClose);
            ToolsForUI.AddClickEvent(ConfirmBtn, ClickConfirmBtn);
            ToolsForUI.AddClickEvent(CancleBtn, ClickCancleBtn);
            // Removing before adding keeps exactly one subscription even if ShowFinished runs more
            // than once.
            m_logic.EventDoBack -= OnDoBackClick;
            m_logic.EventDoBack += OnDoBackClick;
            SetUI();
        }

        private void SetUI()
        {
            // Clears rows from an earlier call so repeated SetUI calls do not stack duplicate
            // rows.
            ToolsForUI.ClearPanelList(ref ltItem, UiLogic);
            Dictionary<int, float> dicLeft = new Dictionary<int, float>();
            List<EquipItemPropInfo> ltOld = m_logic.Old != null ? m_logic.Old.prop : null;
            List<EquipItemPropInfo> ltNew = m_logic.New != null ? m_logic.New.prop : null;

            if (ltOld != null && ltNew != null)
            {
                // The shorter list sets the order and the longer one is reordered in place; with
                // equal counts the old list is reordered to follow the new. Example: old ids
                // [5,7], new ids [7,9,5] gives new [5,7,9].
                if (ltOld.Count < ltNew.Count)
                {
                    GetCmpPropId(ref ltOld, ref ltNew);
                }
                else
                {
                    GetCmpPropId(ref ltNew, ref ltOld);
                }
            }
            if (m_logic.Old != null)
            {
                SetLabelText(LeftGS, m_logic.Old.battlepower.ToString());
            }
            if (ltOld != null && LeftPropertyTable != null)
            {
                for (int i = 0; i < ltOld.Count; i++)
                {
                    // Each old property gets one row under the left table; rows whose prefab or
                    // panel component is missing are skipped but still count in the loop.
                    GameObject oItem = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/EnchantWindow_Enchant_Left_Model.prefab", LeftPropertyTable.transform);
                    if (oItem != null)
                    {
                        UiEquipFumoPropertyItemPanel panel = oItem.GetComponent<UiEquipFumoPropertyItemPanel>();
                        if (panel != null)
                        {
                            CEquipItemPropInfo prop = new CEquipItemPropInfo();
                            prop.nPropId = ltOld[i].propId;
                            // The random-range data for the row is looked up by the entry's randId
                            // in the PropertyRndData table.
                            prop.randData = LiteExtra.AData<PropertyRndData>.Dict[ltOld[i].randId];
                            prop.fPropValue = ltOld[i].propValue;
                            panel.Setup(prop, string.Empty);
                            // If the old list holds the same propId twice, the first value is kept
                            // for comparison.
                            if (!dicLeft.ContainsKey(prop.nPropId))
                            {
                                dicLeft.Add(prop.nPropId, prop.fPropValue);
                            }
                            if (ltItem == null)
                            {
                                ltItem = new List<UiEquipFumoPropertyItemPanel>(ltOld.Count);
                            }
                            ltItem.Add(panel);
                        }
                    }
                }
                // Repositioning once after all rows are added lays out the whole column.
                LeftPropertyTable.Reposition();
            }
            if (LeftPropertyScrollView != null)
            {
                // The scroll view is reset even when no rows were built, so it never keeps an old
                // scroll offset.
                LeftPropertyScrollView.ResetPosition();
            }

            if (m_logic.New != null)
            {
                SetLabelText(RightGS, m_logic.New.battlepower.ToString());
            }
            if (ltNew != null && RightPropertyTable != null)
            {
                for (int i = 0; i < ltNew.Count; i++)
                {
                    // The right column reuses the same row prefab as the left.
                    GameObject oItem = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/EnchantWindow_Enchant_Left_Model.prefab", RightPropertyTable.transform);
                    if (oItem != null)
                    {
                        UiEquipFumoPropertyItemPanel panel = oItem.GetComponent<UiEquipFumoPropertyItemPanel>();
                        if (panel != null)
                        {
                            CEquipItemPropInfo prop = new CEquipItemPropInfo();
                            prop.nPropId = ltNew[i].propId;
                            prop.randData = LiteExtra.AData<PropertyRndData>.Dict[ltNew[i].randId];
                            prop.fPropValue = ltNew[i].propValue;
                            panel.Setup(prop, string.Empty);
                            if (ltItem == null)
                            {
                                ltItem = new List<UiEquipFumoPropertyItemPanel>(ltNew.Count);
                            }
                            ltItem.Add(panel);
                            if (dicLeft.ContainsKey(prop.nPropId))
                            {
                                // The first flag is true when the new value is higher and the
                                // second when it is lower; e.g. left 10 and right 12 give (true,
                                // false). Equal values pass false for both, and ids absent from
                                // the left column get no call at all.
                                panel.ShowUpdown(dicLeft[prop.nPropId] < prop.fPropValue, dicLeft[prop.nPropId] > prop.fPropValue);
                            }
                        }
                    }
                }
                RightPropertyTable.Reposition();
            }
            if (RightPropertyScrollView != null)
            {
                RightPropertyScrollView.ResetPosition();
            }
            if (m_logic.Old != null && m_logic.New != null)
            {
                // The arrows are only touched when both items exist; equal battle power hides
                // both.
                ToolsForUI.FastSetActive(RightGSUP, m_logic.New.battlepower > m_logic.Old.battlepower);
                ToolsForUI.FastSetActive(RightGSDown, m_logic.New.battlepower < m_logic.Old.battlepower);
            }
        }

        /// <summary>
        /// For each index i of _ltold, moves the first _ltnew entry with the same propId to index
        /// i, so matching ids line up row by row; unmatched _ltnew entries drift to the end. Does
        /// nothing if either list is null or empty.
        /// </summary>
        private void GetCmpPropId(ref List<EquipItemPropInfo> _ltold, ref List<EquipItemPropInfo> _ltnew)
        {
            if (_ltold != null && _ltold.Count > 0 && _ltnew != null && _ltnew.Count > 0)
            {
                // 将new列表按照old的顺序重新排序
                for (int i = 0; i < _ltold.Count; i++)
                {
                    int propId = _ltold[i].propId;
                    // Find returns the first match, so with duplicate ids in _ltnew only one of
                    // them is moved for each old entry.
                    EquipItemPropInfo newP =  _ltnew.Find(p => p.propId == propId);
                    if (newP != null)
                    {
                        _ltnew.Remove(newP);
                        _ltnew.Insert(i, newP);
                    }
                }
            }
        }

        /// <summary>
        /// Closing routes through cancel, so it also discards the new result and may ask first.
        /// </summary>
        private void ClickClose(GameObject go)
        {
            ClickCancleBtn(null);
        }

        /// <summary>
        /// The back event takes the same path as the cancel button.
        /// </summary>
        private void OnDoBackClick()
        {
            ClickCancleBtn(null);
        }

        private void ClickCancleBtn(GameObject go)
        {
            // An ask box is shown only when discarding would give up higher new battle power;
            // otherwise the discard is sent at once.
            if (ShowSecondeConfirm(false))
            {
                if (boxlogic == null)
                {
                    boxlogic = new UiMessageBoxLogic();
                }
                // The send and the window close happen only inside this delegate, so nothing is
                // sent until the message box invokes it.
                UiMessageBoxLogic.DelegateBtnCallBack dele = delegate
                {
                    CAgreeEnchant2046 message = new CAgreeEnchant2046();
                    message.isConfirm = 2;
                    ATPackage.Instance.SendToServer(message, m_logic.MoudlePlay.Master.NetGame);
                    UiLogic.Close();
                };
                boxlogic.OpenAskBox(CTools.GetTextByStrID(90171890), dele);
            }
            else
            {
                CAgreeEnchant2046 message = new CAgreeEnchant2046();
                message.isConfirm = 2;
                ATPackage.Instance.SendToServer(message, m_logic.MoudlePlay.Master.NetGame);
                UiLogic.Close();
            }
        }

        private void ClickConfirmBtn(GameObject go)
        {
            // An ask box is shown only when saving would keep lower new battle power; otherwise
            // the save is sent at once.
            if (ShowSecondeConfirm(true))
            {
                if (boxlogic == null)
                {
                    boxlogic = new UiMessageBoxLogic();
                }
                UiMessageBoxLogic.DelegateBtnCallBack dele = delegate
                {
                    CAgreeEnchant2046 message = new CAgreeEnchant2046();
                    message.isConfirm = 1;
                    ATPackage.Instance.SendToServer(message, m_logic.MoudlePlay.Master.NetGame);
                    UiLogic.Close();
                };
                boxlogic.OpenAskBox(CTools.GetTextByStrID(90171889), dele);
            }
            else
            {
                CAgreeEnchant2046 message = new CAgreeEnchant2046();
                message.isConfirm = 1;
                ATPackage.Instance.SendToServer(message, m_logic.MoudlePlay.Master.NetGame);
                UiLogic.Close();
            }
        }

        /// <summary>
        /// Returns true only when the chosen action keeps the weaker item: saving with new 900
        /// against old 1000, or discarding with new 1000 against old 900. Equal power, or either
        /// item missing, gives false.
        /// </summary>
        private bool ShowSecondeConfirm(bool _issave)
        {
            if (m_logic.New != null && m_logic.Old != null)
            {
                if (_issave && m_logic.New.battlepower < m_logic.Old.battlepower)
                {
                    return true;
                }
                else if (!_issave && m_logic.New.battlepower > m_logic.Old.battlepower)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
// autogeneratetag[Do not delete me:OD90+fqB89tAhQSFgmSauQ==]
