/*
 * Shows where an item can be obtained. Init can dock the window under a parent supplied by
 * UiQuickItemOriginLogic. It then creates UiFuncBtnPanel buttons inside a UITable, a quick-buy
 * entry first and then the item's sorted source buttons, fills the description label and sizes the
 * background to fit. The window closes itself if the logic has the wrong type or no button could
 * be made. Button clicks go through OpenFunction and the close button through CloseItemOrigin,
 * both forwarding to the logic, and each created button is kept so Release can release and remove
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiQuickItemOriginDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UITable m_uiTableFroms;

        [SerializeField]
        private UISprite m_uiSpriteBG;

        [SerializeField]
        private Transform m_trsRoot;

        [SerializeField]
        [Tooltip("需要刷新Anchors的物体")]
        private List<UIWidget> m_uiUpdateAnchors;

        [SerializeField]
        [Tooltip("ScrollView")]
        private UIScrollView m_uiScrollView;

        [SerializeField]
        [Tooltip("下面显示的说明文字")]
        private UILabel m_uiTextLabel;

        [SerializeField]
        [Tooltip("关闭界面按钮")]
        private GameObject m_objClose;

        /// <summary>
        /// Buttons created in Init; Release walks this list to release each panel and remove it
        /// from UiLogic.
        /// </summary>
        private List<UiFuncBtnPanel> m_ltBtns = new List<UiFuncBtnPanel>();

        /// <summary>
        /// Text panels whose count enters the background height and which Release also releases.
        /// </summary>
        private List<UiLabelPanel> m_ltTxts = new List<UiLabelPanel>();

        /// <summary>
        /// UiLogic cast once in Init; the click handlers below do nothing while it is null.
        /// </summary>
        private UiQuickItemOriginLogic m_iLogic;

        public override void Init()
        {
            // A UiLogic of another type makes the cast null, so the window is closed and nothing
            // else is set up.
            m_iLogic = (this.UiLogic as UiQuickItemOriginLogic);
            if (null == m_iLogic)
            {
                this.UiLogic.Close();
                return;
            }
            if (null != m_objClose)
            {
                UIEventListener.Get(m_objClose).onClick = CloseItemOrigin;
            }

            // With a parent supplied, the window is first moved under it to measure where it lands
            // on screen, and only then is it decided whether it stays there.
            Transform tranParent = m_iLogic.TransPar;
            if (null != tranParent && null != m_trsRoot)
            {
                Transform tranOld = transform.parent;
                transform.parent = tranParent;
                transform.localPosition = Vector3.zero;

                // The close button's world position is used when present, else the window's own,
                // and is converted to screen pixels by the camera that renders this layer.
                Vector3 vPos = transform.position;
                if (null != m_objClose)
                {
                    vPos = m_objClose.transform.position;
                }
                Camera cameSelf = NGUITools.FindCameraForLayer(gameObject.layer);
                if (null != cameSelf)
                {
                    vPos = cameSelf.WorldToScreenPoint(vPos);
                }
                // If that point is at or beyond the left or right screen edge (e.g. x = 0 or x =
                // Screen.width), docking is abandoned and the window returns to its old parent.
                if (vPos.x <= 0 || vPos.x >= Screen.width)
                {
                    tranParent = null;
                    transform.parent = tranOld;
                    transform.localPosition = Vector3.zero;
                }
                else
                {
                    // Docked beside its parent, the window shows no black or normal backdrop.
                    m_bShowBlackBackground = false;
                    m_eBackgroundType = BomberUiLogicBase.E_BackGroundType.None;
                    transform.parent = tranParent;
                    transform.localPosition = Vector3.zero;
                }
            }

            // The parent is null here when the logic supplied none or the edge check above reset
            // it; the window then uses the black, normal backdrop.
            if (tranParent == null)
            {
                m_bShowBlackBackground = true;
                m_eBackgroundType = BomberUiLogicBase.E_BackGroundType.eBGT_Normal;
            }

            base.Init();

            // Buttons and layout are built only when the table, logic and item data all exist.
            if (null != m_uiTableFroms && null != m_iLogic && null != m_iLogic.ItemData)
            {
                int nBtnHeight = 0;

                int nTextHeight = 0;

                int nSpace = 10;
                if (null != m_uiTableFroms)
                {
                    // Row spacing is twice the table's vertical padding, e.g. padding.y 8 gives
                    // 16, and it feeds the background height below.
                    nSpace = (int)m_uiTableFroms.padding.y * 2;
                }

                bool bFindFrom = false;
                if (null != m_uiTableFroms)
                {
                    if (null != m_iLogic.ItemData.quick_access && m_iLogic.ItemData.quick_access.Length > 0)
                    {
                        // Whenever the item has quick_access data, the quick-buy entry is added to
                        // the table before any source button.
                        GameObject objOrigin = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ItemSourceTipsWindow_ItemSource_ButtonModel.prefab", m_uiTableFroms.transform);

                        if (null == objOrigin)
                        {
                            BLog.E("Can Load prefab:Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ItemSourceTipsWindow_ItemSource_ButtonModel.prefab");
                            // A missing prefab ends Init here, so no source buttons, label text,
                            // empty check or layout step run.
                            return;
                        }
                        UiFuncBtnPanel uiBtn = objOrigin.GetComponent<UiFuncBtnPanel>();
                        if (null == uiBtn)
                        {
                            GameObject.Destroy(objOrigin);
                            BLog.E("Component <UiFuncBtnPanel> is missing from prefab:Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ItemSourceTipsWindow_ItemSource_ButtonModel.prefab");
                            return;
                        }

                        // Button height is measured once, from the first button's icon, e.g. icon
                        // height 80 at scale 0.75 gives 60.
                        if (0 == nBtnHeight && null != uiBtn.m_uiSpriteIcon)
                        {
                            nBtnHeight = (int)(uiBtn.m_uiSpriteIcon.height * uiBtn.m_uiSpriteIcon.transform.localScale.y);
                        }

                        uiBtn.UiLogic = this.UiLogic;
                        uiBtn.Init();
                        // Quick-buy setup passes the item id and the logic's nQuickBuyNum as the
                        // two parameters, and this entry always shows the recommend icon.
                        uiBtn.Setup(m_iLogic.MoudlePlay, E_UIForType.eUIFor_QuickMenu, m_iLogic.ItemData.iId, m_iLogic.nQuickBuyNum, CTools.GetTextByStrID(90094425), string.Empty);
                        uiBtn.ShowRecommendIcon();
                        // Clicks come back through OpenFunction, which forwards type and
                        // parameters to the logic.
                        uiBtn.EventOpenFunction = OpenFunction;
                        m_ltBtns.Add(uiBtn);
                        bFindFrom = true;
                    }
                    if (null != m_iLogic.ItemData.arrComfromButton)
                    {
                        // Sorting a copied list leaves the order of the item data's own array
                        // unchanged.
                        List<UpLevelButtonInfo> ltFrom = new List<UpLevelButtonInfo>(m_iLogic.ItemData.arrComfromButton);
                        // Recommended entries come first; among entries with equal bRecommend, the
                        // higher nBtnTxtID comes first, e.g. 9 before 5. List.Sort is not stable,
                        // so entries that compare equal may appear in any order.
                        ltFrom.Sort((UpLevelButtonInfo x, UpLevelButtonInfo y) =>
                        {
                            if (x.bRecommend != y.bRecommend)
                            {
                                if (x.bRecommend)
                                {
                                    return -1;
                                }
                                if (y.bRecommend)
                                {
                                    return 1;
                                }
                            }
                            else if (x.nBtnTxtID > y.nBtnTxtID)
                            {
                                return -1;
                            }
                            else if (x.nBtnTxtID < y.nBtnTxtID)
                            {
                                return 1;
                            }
                            return 0;
                        });
                        for (int i = 0; i < ltFrom.Count; i++)
                        {
                            UpLevelButtonInfo iFrom = ltFrom[i];
                            if (null == iFrom)
                            {
                                continue;
                            }

                            GameObject objOrigin = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ItemSourceTipsWindow_ItemSource_ButtonModel.prefab", m_uiTableFroms.transform);

                            if (null == objOrigin)
                            {
                                BLog.E("Can Load prefab:Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ItemSourceTipsWindow_ItemSource_ButtonModel.prefab");
                                // Unlike the quick-buy case, a failure here only stops adding
                                // further buttons; those already made stay and the label and
                                // layout steps still run.
                                break;
                            }
                            UiFuncBtnPanel uiBtn = objOrigin.GetComponent<UiFuncBtnPanel>();
                            if (null == uiBtn)
                            {
                                GameObject.Destroy(objOrigin);
                                BLog.E("Component <UiFuncBtnPanel> is missing from prefab:Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ItemSourceTipsWindow_ItemSource_ButtonModel.prefab");
                                break;
                            }
                            if (0 == nBtnHeight && null != uiBtn.m_uiSpriteIcon)
                            {
                                nBtnHeight = (int)(uiBtn.m_uiSpriteIcon.height * uiBtn.m_uiSpriteIcon.transform.localScale.y);
                            }
                            uiBtn.UiLogic = this.UiLogic;
                            uiBtn.Init();
                            TxtData iTxtData = null;
                            // A text id with no TxtData entry leaves the button label empty.
                            AData<TxtData>.Dict.TryGetValue(iFrom.nBtnTxtID, out iTxtData);
                            // Each source passes its own target UI type and two parameters, which
                            // OpenFunction later receives unchanged.
                            uiBtn.Setup(m_iLogic.MoudlePlay, iFrom.eToUiType, iFrom.nPara1, iFrom.nPara2, null != iTxtData ? iTxtData.Txt : string.Empty, string.Empty);
                            uiBtn.EventOpenFunction = OpenFunction;
                            if (iFrom.bRecommend)
                            {
                                uiBtn.ShowRecommendIcon();
                            }
                            m_ltBtns.Add(uiBtn);

                            bFindFrom = true;
                        }
                    }

                    // With neither a quick-buy nor a source button, the window closes without
                    // filling the label or sizing the background.
                    if (!bFindFrom)
                    {
                        m_iLogic.Close();
                        return;
                    }

                    if (null != m_uiTextLabel)
                    {
                        string strText = string.Empty;

                        string strLevel1 = ",";

                        // Source texts are joined with commas, e.g. texts A, B and C give "A,B,C",
                        // and inserted into text 90095007; with no source texts the label is
                        // cleared.
                        if (m_iLogic.ItemData.arrComfromTxt != null && m_iLogic.ItemData.arrComfromTxt.Length > 0)
                        {
                            for (int i = 0; i < m_iLogic.ItemData.arrComfromTxt.Length; ++i)
                            {
                                // The last element gets no trailing comma.
                                if (i + 1 >= m_iLogic.ItemData.arrComfromTxt.Length)
                                {
                                    strText += CTools.GetTextByStrID(m_iLogic.ItemData.arrComfromTxt[i]);
                                }
                                else
                                {
                                    strText += CTools.GetTextByStrID(m_iLogic.ItemData.arrComfromTxt[i]) + strLevel1;
                                }
                            }
                            m_uiTextLabel.text = CTools.GetTextByStrID(90095007, strText);
                        }
                        else
                        {
                            m_uiTextLabel.text = strText;
                        }
                    }
                }

                if (null != m_uiTableFroms)
                {
                    // The table is repositioned only after every button has been parented under
                    // it, then the scroll view is reset to its start position.
                    m_uiTableFroms.Reposition();
                }

                if (null != m_uiScrollView)
                {
                    m_uiScrollView.ResetPosition();
                }
                if (null != m_uiSpriteBG)
                {
                    // Height = button height × (buttons + 1) + text height × texts + one more
                    // button height + (buttons + texts + 0.5) × spacing; e.g. 3 buttons of 60 with
                    // spacing 20 and no texts give 240 + 60 + 70 = 370.
                    m_uiSpriteBG.height = (int)(nBtnHeight * (m_ltBtns.Count + 1) + nTextHeight * m_ltTxts.Count + nBtnHeight + (m_ltBtns.Count + m_ltTxts.Count + 0.5f) * nSpace);

                    if (null != m_uiUpdateAnchors)
                    {
                        // Anchors are reset after the resize so the listed widgets recompute their
                        // positions against the new background height.
                        for (int i = 0; i < m_uiUpdateAnchors.Count; ++i)
                        {
                            m_uiUpdateAnchors[i].ResetAnchors();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards a button's target type and parameters to the logic.
        /// </summary>
        void OpenFunction(E_UIForType eType, int nPar1, int nPar2)
        {
            if (null != m_iLogic)
            {
                m_iLogic.OpenFunction(eType, nPar1, nPar2);
            }
        }

        /// <summary>
        /// Click handler of m_objClose; it closes through the logic, like the empty case in Init.
        /// </summary>
        void CloseItemOrigin(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.Close();
            }
        }

        /// <summary>
        /// Releases the panel before removing its GameObject from UiLogic; null entries are
        /// ignored.
        /// </summary>
        void ClearPanel(NGUIPanelBase aPanel)
        {
            if (null == aPanel)
            {
                return;
            }
            aPanel.Release();
            UiLogic.RemovePanel(aPanel.gameObject);
        }

        /// <summary>
        /// Buttons and text panels are released before the base Release runs.
        /// </summary>
        public override void Release()
        {
            for (int i = 0; i < m_ltBtns.Count; ++i)
            {
                ClearPanel(m_ltBtns[i]);
            }
            for (int i = 0; i < m_ltTxts.Count; ++i)
            {
                ClearPanel(m_ltTxts[i]);
            }
            m_ltBtns.Clear();
            base.Release();
        }
    }
}
