/*
 * Runs the jewel combine window: a recycled scroll list on the left shows the jewels the logic
 * object has put in ShowJewel, and the right side shows the selected jewel and its first cost
 * material. ShowFinished hooks the filter toggle, builds the list, subscribes to
 * CombineResultUpdate and fills the type popup. Each filter change has the logic rebuild ShowJewel
 * before the list and right side are redrawn. SelectCombineJewelData, BEnoughMaterial and
 * CombineNum are shared state: InitRightUI writes them and the two combine buttons read them, so
 * InitRightUI must run after every selection or inventory change. A combine request goes out
 * through the logic, and its CombineResultUpdate event triggers the redraw and the effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;
using RaycastHit = UnityEngine.RaycastHit;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Window view bound to UIJewelCombineLogic; the owner must assign UiLogic before Init, since
    /// Init casts it straight away.
    /// </summary>
    [BomberUiPanelEditor]
    public class UIJewelCombineDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("有宝石的Obj")]
        private GameObject m_HaveJewelObj;

        [SerializeField, Tooltip("右边没有宝石的Obj")]
        private GameObject m_RightNotHaveJewelObj;

        [SerializeField, Tooltip("左边没有宝石的Obj")]
        private GameObject m_LeftNotHaveJewelObj;

        [SerializeField, Tooltip("显示可合成的宝石")]
        private UIToggle m_ShowCanCombine;

        [SerializeField, Tooltip("目标宝石名称")]
        private UILabel m_TargetJewelName;

        [SerializeField, Tooltip("目标宝石Icon")]
        private UISprite m_TargetJewelIcon;

        [SerializeField, Tooltip("目标宝石品质")]
        private UISprite m_TargetJewelQuality;

        [SerializeField,Tooltip("材料宝石名称")]
        private UILabel m_MaterialJewelName;

        [SerializeField, Tooltip("材料宝石Icon")]
        private UISprite   m_MaterialJewelIcon;

        [SerializeField, Tooltip("材料宝石品质")]
        private UISprite   m_MaterialJewelQuality;

        [SerializeField, Tooltip("材料宝石数量")]
        private UILabel m_MateriallNum;

        [SerializeField, Tooltip("可合成的数量")]
        private UILabel m_CanCombineNum;

        [SerializeField, Tooltip("当前显示的宝石类型")]
        private UILabel m_ShowTypeLabel;

        [SerializeField, Tooltip("合成按钮")]
        private GameObject m_CombineBtn;

        [SerializeField, Tooltip("合成所有按钮")]
        private GameObject m_CombineAllBtn;

        [SerializeField, Tooltip("宝石类型列表")]
        private RENLABEXPopupList m_JewelType;

        [SerializeField, Tooltip("宝石合成特效")]
        private GameObject m_JewelEffect;

        [SerializeField, Header("新增"), Tooltip("宝石挂点")]
        private RENLABEXListControl m_uiRENLABEXJewelListControl;

        private List<UIJewelCombineItemPanel> JewelItemList = new List<UIJewelCombineItemPanel>();

        /// <summary>
        /// Passed by ref to LoadUiEffect and RemoveUiEffect, which keep the effect's load state in
        /// it across calls.
        /// </summary>
        private bool m_JewelEffectKey = false;
        UIJewelCombineLogic CombineLogic;
        /// <summary>
        /// Points at an element of CombineLogic.ShowJewel and is compared by ==, so it is cleared
        /// whenever a rebuilt list no longer contains that same entry.
        /// </summary>
        JewelData SelectCombineJewelData;//选择合成的宝石
        EJewelType JewelType = EJewelType.E_Attack;
        /// <summary>
        /// Set only by InitRightUI; CombineOne and CombineAll use it to choose between sending a
        /// request and showing a notice.
        /// </summary>
        bool BEnoughMaterial = false;
        /// <summary>
        /// Whole combines the owned material allows, e.g. 7 owned at 3 each gives 2; it is
        /// refreshed only while materials are enough.
        /// </summary>
        int CombineNum = 0;
        public override void Init()
        {
            CombineLogic = base.UiLogic as UIJewelCombineLogic;
            base.Init();
            // Both buttons are routed through handlers that check the current selection and
            // material state before any request is sent.
            UIEventListener.Get(m_CombineBtn).onClick = CombineOne;
            UIEventListener.Get(m_CombineAllBtn).onClick = CombineAll;
            if (m_JewelEffect != null)
            {
                // The effect stays hidden until a combine result arrives.
                m_JewelEffect.SetActive(false);
            }
            if (m_uiRENLABEXJewelListControl != null)
            {
                // The list control calls SetUpObj for each index it needs a cell for, so cell
                // building depends on ShowJewel already being filled.
                m_uiRENLABEXJewelListControl.EventSetupObj = this.SetUpObj;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The toggle handler rebuilds the list for the current type, so the left side also
            // follows the filter and not only the popup.
            EventDelegate.Add(m_ShowCanCombine.onChange,OnValueChange);
            InitUI();
            // Called once by hand so the first view reflects the toggle's starting value.
            OnValueChange();
        }

        public override void Release()
        {
            if (m_JewelEffect != null)
            {
                // Uses the same effect id that RefreshCombineResult loads, so the loaded instance
                // is the one removed.
                RemoveUiEffect(91101061, m_JewelEffect.transform, ref m_JewelEffectKey);
            }
            if (m_uiRENLABEXJewelListControl != null)
            {
                m_uiRENLABEXJewelListControl.Release(base.UiLogic);
            }
            if (null != CombineLogic)
            {
                // Detaches the handler InitUI attached, so a closed window gets no more result
                // callbacks.
                CombineLogic.CombineResultUpdate -= RefreshCombineResult;
            }
            
            base.Release();
        }


        void InitUI()
        {
            DynamicLoadJewelPanel();
            InitRightUI();
            m_ShowTypeLabel.text = CommonLogicDesigner.GetJewelTypeLabel(JewelType);
            // From here on, every combine result from the logic redraws this window through
            // RefreshCombineResult.
            CombineLogic.CombineResultUpdate += RefreshCombineResult;
            InitJewelTypes();
        }


        void DynamicLoadJewelPanel()
        {
            // Drops a selection that the latest ShowJewel no longer holds; SetUpObj then picks
            // index 0 again when that cell is built.
            if (SelectCombineJewelData != null)
            {
                bool _Haveflag = true;
                for (int i = 0; i < CombineLogic.ShowJewel.Count; i++)
                {
                    if (SelectCombineJewelData == CombineLogic.ShowJewel[i])
                    {
                        _Haveflag = false;
                    }
                }
                if (_Haveflag)
                {
                    SelectCombineJewelData = null;
                }
            }
            if (m_uiRENLABEXJewelListControl != null)
            {
                // Rebuilds the cells for the new count, which calls back into SetUpObj per index.
                m_uiRENLABEXJewelListControl.RefreshCellCount(CombineLogic.ShowJewel.Count, true, true);
            }
        }

        /// <summary>
        /// 添加cell回调事件
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject cell = null;
            // Reuses a pooled cell when one is queued and only loads the prefab under the list
            // control when the queue is empty.
            if (this.m_uiRENLABEXJewelListControl.CellQueue.Count > 0)
            {
                cell = m_uiRENLABEXJewelListControl.CellQueue.Dequeue();
            }
            else
            {
                cell = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/JewelCombineWindow_LeftModel.prefab", m_uiRENLABEXJewelListControl.transform);
            }
            if (cell == null)
            {
                // Without a cell nothing is set up for this index, and the null goes back to the
                // list control.
                return null;
            }
            UIJewelCombineItemPanel _CombineItem = cell.GetComponent<UIJewelCombineItemPanel>();
            if (_CombineItem != null)
            {
                // UiLogic must be set before Init, because the item's Init casts it to read
                // inventory counts in InitData.
                _CombineItem.UiLogic = this.UiLogic;
                _CombineItem.Init();
                _CombineItem.InitData(CombineLogic.ShowJewel[nIndex]);
                _CombineItem.OnClickJewlItem = ChangeSelectJewel;
                // With no selection the first cell takes it, e.g. after a filter change clears the
                // choice, cell 0 becomes selected and every other new cell is switched off.
                if (SelectCombineJewelData == null)
                {
                    if (nIndex == 0)
                    {
                        SelectCombineJewelData = CombineLogic.ShowJewel[nIndex];
                        _CombineItem.SetSelect(1);
                    }
                    else
                    {
                        _CombineItem.SetSelect(0);
                    }
                }
                else
                {
                    // Otherwise only the cell holding the selected entry is switched on, so a
                    // recycled cell drops an earlier highlight.
                    if (CombineLogic.ShowJewel[nIndex] == SelectCombineJewelData)
                    {
                        _CombineItem.SetSelect(1);
                    }
                    else
                    {
                        _CombineItem.SetSelect(0);
                    }
                }
            }
            return cell;
        }

        /// <summary>
        /// 释放cell回调事件。
        /// </summary>
        private void OnReleasejewelItem(UIJewelCombineItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                // Detaches the click handler and releases the panel so the cell no longer calls
                // back into this window.
                vPanel.OnClickJewlItem -= ChangeSelectJewel;
                vPanel.Release();
            }
        }

        void RefreshCombineResult()
        {
            // ShowJewel is not rebuilt here; whatever list the logic holds after the combine is
            // shown, and the selection is cleared if its entry is gone.
            DynamicLoadJewelPanel();
            if (CombineLogic.ShowJewel.Count == 0)
            {
                CommonDesigner.SetObjectVisable(m_LeftNotHaveJewelObj, true);
                CommonDesigner.SetObjectVisable(m_HaveJewelObj, false);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_LeftNotHaveJewelObj, false);
                CommonDesigner.SetObjectVisable(m_HaveJewelObj, true);
            }
            if (m_JewelEffect != null)
            {
                // Turning the effect off before loading and back on afterwards restarts it for
                // each result; NormalCallBack hides it again one second later.
                m_JewelEffect.SetActive(false);
                LoadUiEffect(91101061, m_JewelEffect.transform, ref m_JewelEffectKey);
                m_JewelEffect.SetActive(true);
                TimeCallBack.BeginForNormalCallBack(this, 1f, NormalCallBack);
            }
            // Runs last so the material count and CombineNum reflect the inventory after the
            // combine.
            InitRightUI();
        }

        void NormalCallBack(System.Object iTarget)
        {
            if (m_JewelEffect != null)
            {
                m_JewelEffect.SetActive(false);
            }
        }


        void InitRightUI()
        {
            if (SelectCombineJewelData == null)
            {
                // With no selection the right side keeps its old text, and the flags keep their
                // last values.
                return;
            }
            JewelData _JewelData = SelectCombineJewelData;
            ItemBaseData _BaseData = null;
            // If the item id has no entry, the target labels keep their previous content; the same
            // happens for the material lookup below.
            if (ItemBaseData.Dict.TryGetValue(_JewelData.JewelItemID, out _BaseData))
            {
                m_TargetJewelName.text = TxtData.GetItemNameFormatedByQuality(_BaseData.quality, _BaseData.name);
                SetIcon(m_TargetJewelIcon, _BaseData.icon);
                if (m_TargetJewelQuality != null)
                {
                    SetQualityIcon(m_TargetJewelQuality,_BaseData.quality);
                }
            }
            // Only the first cost material is shown and checked.
            IdAndIntValue _MaterialID = _JewelData.CostMaterials[0];
            if (ItemBaseData.Dict.TryGetValue(_MaterialID.nID, out _BaseData))
            {
                m_MaterialJewelName.text = TxtData.GetItemNameFormatedByQuality(_BaseData.quality, _BaseData.name);
                SetIcon(m_MaterialJewelIcon, _BaseData.icon);
                if (m_MaterialJewelQuality != null)
                {
                    SetQualityIcon(m_MaterialJewelQuality, _BaseData.quality);
                }
            }
            int _MeNumber = CombineLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(_MaterialID.nID);
            // Shown as owned/required, e.g. "7/3": green with a combine count of 7/3 = 2 by
            // integer division, while 2 of 3 turns red and hides the count.
            m_MateriallNum.text = _MeNumber + "/" + _MaterialID.nValue;
            if (_MeNumber >= _MaterialID.nValue)
            {
                m_MateriallNum.color = Color.green;
                if (m_CanCombineNum != null)
                {
                    CommonDesigner.SetObjectVisable(m_CanCombineNum.gameObject, true);
                }
                CombineNum = _MeNumber / _MaterialID.nValue;
                if (m_CanCombineNum != null)
                {
                    m_CanCombineNum.text = CombineNum.ToString();
                }
                BEnoughMaterial = true;
            }
            else
            {
                m_MateriallNum.color = Color.red;
                if (m_CanCombineNum != null)
                {
                    CommonDesigner.SetObjectVisable(m_CanCombineNum.gameObject, false);
                }
                // CombineNum is left unchanged here; it is not used on this path, because
                // CombineAll checks this flag first.
                BEnoughMaterial = false;
            }
        }

        void OnValueChange()
        {
            // Resets to the state where jewels are shown before the logic is asked to refill
            // ShowJewel.
            CommonDesigner.SetObjectVisable(m_RightNotHaveJewelObj, false);
            CommonDesigner.SetObjectVisable(m_HaveJewelObj, true);
            CommonDesigner.SetObjectVisable(m_LeftNotHaveJewelObj, false);
            CombineLogic.GetShowJewel(JewelType, m_ShowCanCombine.value);
            // Both empty placeholders appear only when the combinable filter is on and nothing
            // matches; with the filter off, an empty list still shows the jewel area.
            if (m_ShowCanCombine.value && CombineLogic.ShowJewel.Count == 0)
            {
                CommonDesigner.SetObjectVisable(m_RightNotHaveJewelObj, true);
                CommonDesigner.SetObjectVisable(m_LeftNotHaveJewelObj, true);
                CommonDesigner.SetObjectVisable(m_HaveJewelObj, false);
            }
            DynamicLoadJewelPanel();
            // A null argument keeps the selection and only redraws the right side.
            ChangeSelectJewel(null);
        }

        void CombineOne(GameObject vObj)
        {
            if (SelectCombineJewelData == null)
            {
                return;
            }
            if (BEnoughMaterial)
            {
                // Asks for exactly one combine of the selected jewel; the result comes back
                // through CombineResultUpdate.
                CombineLogic.CombinedJewelUpMsg(SelectCombineJewelData.JewelItemID, 1);
            }
            else
            {
                CombineLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162136));
            }
        }

        void CombineAll(GameObject vObj)
        {
            if (SelectCombineJewelData == null)
            {
                return;
            }
            if (BEnoughMaterial)
            {
                // Asks for as many combines as the last InitRightUI counted.
                CombineLogic.CombinedJewelUpMsg(SelectCombineJewelData.JewelItemID, CombineNum);
            }
            else
            {
                CombineLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162136));
            }
        }


        void ChangeSelectJewel(UIJewelCombineItemPanel vCombineItem)
        {
            // Only the clicked cell is switched on here; other cells are not touched by this
            // method.
            if (vCombineItem != null)
            {
                SelectCombineJewelData = vCombineItem.JewelStructure;
                vCombineItem.SetSelect(1);
            }
            InitRightUI();
        }


        #region 下拉选项

        void InitJewelTypes()
        {
            if (m_JewelType != null)
            {
                // The callback is detached while the list is refilled and attached again before
                // the first entry is selected.
                m_JewelType.Clear();
                m_JewelType.EventCallBack = null;
            }
            for (int i = 0; i < CombineLogic.ALLJewelTypes.Count; i++)
            {
                // Each entry's data is its position i, which ChangeJewelType casts to EJewelType,
                // so the order of ALLJewelTypes has to follow the enum's numbering.
                m_JewelType.AddItem(CTools.GetTextByStrID(CombineLogic.ALLJewelTypes[i]), i);
            }
            m_JewelType.EventCallBack = ChangeJewelType;
            m_JewelType.DirectSelect(0);
        }


        void ChangeJewelType()
        {
            int _Type = 0;
            // A failed parse leaves 0, which selects the type at enum value 0.
            int.TryParse(m_JewelType.data.ToString(), out _Type);
            JewelType = (EJewelType)_Type;
            OnValueChange();
            m_ShowTypeLabel.text = CommonLogicDesigner.GetJewelTypeLabel(JewelType);
        }

        #endregion

        #region 左上方关闭按钮事件

        /// <summary>
        /// 返回
        /// </summary>
        [BomberUiMethodEditor]
        void CloseDesigner()
        {
            // Closing is left to the logic object.
            CombineLogic.Close();
        }
        #endregion
    }
}
