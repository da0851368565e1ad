/*
 * Shows a popup of several received items and reveals them one at a time. Init sets the background
 * type and the reveal interval from mlogic. ShowFinished then runs InitTheDesigner, which picks
 * one of three layouts by item count and sets the medal cost, description, title and buttons by
 * MulitItemType. Through SetTheItem it also creates one panel per item. ShowTheAni fills one panel
 * per timer tick keyed on show_obj. After the last item, OnItemShowFinished can start a delayed
 * medal change, and Update toggles the scroll arrows. Release stops the timers and hands every
 * panel back to the logic.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using RENLABEX.Data;
using RENLABEX.Game;
////// 这个类由ui编辑器自动生成，请勿手动改动
//////

namespace RENLABEX.Ui
{
    //编辑器代码中标识类名字和路径的宏   只用加在类名声明上面，
    [BomberUiPanelEditor]
    public class UiGetMulit_ItemDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Cast from UiLogic in Init; every item list, medal and button setting below is read from
        /// it.
        /// </summary>
        UiGetMulit_ItemLogic mlogic;

        /// <summary>
        /// Panels in creation order, so panel i shows mlogic.allTheItem[i] during the reveal and in
        /// the medal change step.
        /// </summary>
        private List<UiGetMulit_ItemPanel> CurItemPanel_List = new List<UiGetMulit_ItemPanel>();

        /// <summary>
        /// Table of the layout InitTheDesigner chose; ShowNext builds on it again.
        /// </summary>
        private UITable Cur_Pos;

        [Header("描述文字")]
        [SerializeField]
        UILabel m_des;


        /// <summary>
        /// The three layouts below are exclusive: InitTheDesigner turns on exactly one root by item
        /// count and fills its table.
        /// </summary>
        [Header("小于等于5个挂点")]
        [SerializeField]
        GameObject panel_less_5;
        [Header("小于等于5个挂点_tabel")]
        [SerializeField]
        UITable panel_less_5_table;

        [Header("5到10个之间挂点")]
        [SerializeField]
        GameObject panel_5_to_10;
        [Header("5到10个之间挂点_tabel")]
        [SerializeField]
        UITable panel_5_to_10_tabel;

        [Header("大于10个挂点")]
        [SerializeField]
        GameObject morethan_10;
        [Header("大于10个挂点_tabel")]
        [SerializeField]
        UITable morethan_10_tabel;

        /// <summary>
        /// Scroll view of the over-10 layout; its vertical bar is moved during the reveal and read
        /// by Update for the arrows.
        /// </summary>
        [Header("大于10个的Uicroview")]
        [SerializeField]
        UIScrollView theScrollview_moreThan_10;

        /// <summary>
        /// Both arrows stay hidden while items are revealed and are only toggled by Update after
        /// the reveal ends.
        /// </summary>
        [Header("上箭头")]
        [SerializeField]
        GameObject the_up_Arrow;

        [Header("下箭头")]
        [SerializeField]
        GameObject the_down_Arrow;

        [Header("新功能增加")]
        [Tooltip("标题图片")]
        [SerializeField]
        private UITexture m_uiTitleIcon;
        [Tooltip("左侧按钮")]
        [SerializeField]
        private UiBtnModel m_uiLeftBtn;
        [Tooltip("右侧按钮")]
        [SerializeField]
        private UiBtnModel m_uiRightBtn;

        /// <summary>
        /// Shown for every type except OPEN_WITH_ITEM_CARD, together with m_objClickClose.
        /// </summary>
        [Tooltip("点击空白区域关闭的开关")]
        [SerializeField]
        private GameObject m_objNullCloseSwitch;

        [Tooltip("点击关闭按钮")]
        [SerializeField]
        private GameObject m_objClickClose;


        /// <summary>
        /// Text comes from mlogic.nCloseBtnTxtId, or from a default text id when that is 0.
        /// </summary>
        [Tooltip("关闭按钮文字")]
        [SerializeField]


        private UILabel m_objCloseBtnTxt;

        /// <summary>
        /// Loaded in Init and removed in Release with the same effect id and objEffectKey.
        /// </summary>
        [Tooltip("全屏射线特效")]
        [SerializeField]
        private GameObject m_objEffect;


        /// <summary>
        /// Shown only when the items were opened with a medal; it holds the tip, the cost icon and
        /// the cost number.
        /// </summary>
        [Header("控制勋章需要的UI显示节点")]
        [SerializeField]
        private GameObject m_MedalShowObj;
        [Header("单独给勋章做的一句话提示")]
        [SerializeField]
        private UILabel m_MedalTip;

        [Header("单独给勋章做的货币数量")]
        [SerializeField]
        private UILabel m_costnum;

        [Header("单独给勋章做的货币icon")]
        [SerializeField]
        private RenlabexUISprite m_costicon;
        #region
        //控制开启特效的bool值
        bool objEffectKey;

        /// <summary>
        /// Binds one button to a BtnDesc: a click runs its callback and then closes the owning UI.
        /// </summary>
        [Serializable]
        public class UiBtnModel
        {
            [SerializeField]
            [Tooltip("按钮点击事件")]
            public GameObject uiBtnClick;
            [SerializeField]
            [Tooltip("按钮文本")]
            public UILabel uiBtnLabel;
            private BomberUiLogicBase UiLogic;
            private UiMessageBoxWithItemLogic.BtnDesc aBtnDesc;
            /// <summary>
            /// Assigning onClick replaces any earlier handler, so a second SetUp rebinds the button
            /// instead of adding another call.
            /// </summary>
            public void SetUp(UiMessageBoxWithItemLogic.BtnDesc btn, BomberUiLogicBase uiLogic)
            {
                UiLogic = uiLogic;
                aBtnDesc = btn;
                if (uiBtnClick != null)
                {
                    UIEventListener.Get(uiBtnClick).onClick = OnClick;
                }
                if (uiBtnLabel != null)
                {
                    uiBtnLabel.text = aBtnDesc.strBtnText;
                }
            }
            /// <summary>
            /// The callback runs first and IsShowing is checked afterwards, so a UI that is no
            /// longer showing is not closed again.
            /// </summary>
            private void OnClick(GameObject go)
            {
                if (aBtnDesc.EventCallback != null)
                {
                    aBtnDesc.EventCallback();
                }
                if (UiLogic.IsShowing)
                {
                    UiLogic.Close();
                }
            }
        };
        #endregion
        public override void Init()
        {

            mlogic = (UiGetMulit_ItemLogic)UiLogic;
            //重置设定
          
            CurIndex = 0;
            // Interval between two reveals, doubled when an aMulitItemModel exists, so 0.5 s
            // becomes 1 s. CurIndex is reset just above so that a reused designer starts again
            // from the first item.
            fTheShowTime = theShowTime;
            if (mlogic != null)
            {
                // Item-card opens get BLACK_CLICK_TRANS and all other types get BLACK_CLICK_CLOSE;
                // InitTheDesigner also hides the close controls for item-card opens.
                if (mlogic.EMulitItemType == MulitItemType.OPEN_WITH_ITEM_CARD)
                {
                    m_eBackgroundType = BomberUiLogicBase.E_BackGroundType.BLACK_CLICK_TRANS;
                }
                else
                {
                    m_eBackgroundType = BomberUiLogicBase.E_BackGroundType.BLACK_CLICK_CLOSE;
                }

                if (mlogic.aMulitItemModel != null)
                {
                    fTheShowTime = theShowTime * 2;
                }
            }

            if (m_objClickClose != null)
            {
                ToolsForUI.AddClickEvent(m_objClickClose, OnClickClose);
            }

            if (m_objEffect != null)
            {
                // objEffectKey is passed by ref so the state it records can be handed to
                // RemoveUiEffect in Release.
                LoadUiEffect(91101130, m_objEffect.transform, ref objEffectKey);
            }

            base.Init();
        }
        void OnClickClose(GameObject go)
        {
            if (mlogic != null)
            {
                mlogic.Close();
            }
        }
        
        public override void ShowFinished()
        {

            InitTheDesigner();
            base.ShowFinished();
        }

        public override void Release()
        {
            // All three timers are stopped first so a pending reveal or medal change cannot reach
            // the panels released below.
            TimeCallBack.StopAllSelf(Change_obj);
            TimeCallBack.StopAllSelf(show_obj);
            TimeCallBack.StopAllSelf(m_uiDelayTimer);
            for (int i = 0; i < CurItemPanel_List.Count; i++)
            {
                CurItemPanel_List[i].ReleaseItem();
                // Each panel goes back to the logic that created it, and the list is then cleared
                // so the next show builds a fresh set.
                mlogic.RemovePanel(CurItemPanel_List[i].gameObject);
            }

            if (m_objEffect != null)
            {
                RemoveUiEffect(91101130, m_objEffect.transform, ref objEffectKey);
            }
            CurItemPanel_List.Clear();
            base.Release();
        }
        private void InitTheDesigner()
        {

            // Layout by count: 0 to 5 items use panel_less_5, 11 or more use morethan_10, and 6 to
            // 10 fall to the last branch, so 7 items show panel_5_to_10.
            if (mlogic.allTheItem.Count <= 5)
            {
                if (panel_less_5 != null)
                {
                    panel_less_5.SetActive(true);
                }

                if (panel_5_to_10 != null)
                {
                    panel_5_to_10.SetActive(false);
                }

                if (morethan_10 != null)
                {
                    morethan_10.SetActive(false);
                }
                Cur_Pos = panel_less_5_table;
                SetTheItem(panel_less_5_table);

            }
            else if (mlogic.allTheItem.Count > 10)
            {
                if (panel_less_5 != null)
                {
                    panel_less_5.SetActive(false);
                }

                if (panel_5_to_10 != null)
                {
                    panel_5_to_10.SetActive(false);
                }

                if (morethan_10 != null)
                {
                    morethan_10.SetActive(true);
                }
                Cur_Pos = morethan_10_tabel;
                SetTheItem(morethan_10_tabel);

            }
            else
            {
                if (panel_less_5 != null)
                {
                    panel_less_5.SetActive(false);
                }

                if (panel_5_to_10 != null)
                {
                    panel_5_to_10.SetActive(true);
                }

                if (morethan_10 != null)
                {
                    morethan_10.SetActive(false);
                }
                Cur_Pos = panel_5_to_10_tabel;
                SetTheItem(panel_5_to_10_tabel);

            }



            // The medal block runs only for medal opens; HERO and JOIN each read the first open
            // cost of their chest data and the player's matching currency.
            ToolsForUI.FastSetActive(m_MedalShowObj, mlogic.bOpenWithMedalItem != MedalType.None);
            if (mlogic.bOpenWithMedalItem != MedalType.None)
            {
                SetLabelText(m_MedalTip, 90098445);
                int Id = 0;
                int costNum = 0;
                int costCurNum = 0;
                if (mlogic.bOpenWithMedalItem == MedalType.HERO)
                {
                    var bage = CGameMaster.Instance.MoudlePlay.LogicMedal.oChestData;
                    Id = bage.opencost[0].nID;
                    costNum = bage.opencost[0].nValue;
                    costCurNum = CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.HERO_MEDAL, true);
                }
                else if (mlogic.bOpenWithMedalItem == MedalType.JOIN)
                {
                    var bage = CGameMaster.Instance.MoudlePlay.LogicUnionMedal.oChestData;
                    Id = bage.opencost[0].nID;
                    costNum = bage.opencost[0].nValue;
                    costCurNum = CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.JOIN_MEDAL, true);
                }
                ItemBaseData itemBase;
                if (ItemBaseData.Dict.TryGetValue(Id, out itemBase))
                {
                    SetIcon(m_costicon, itemBase.icon);
                }

                // The cost is wrapped in NGUI colour markup, red when the player holds less than
                // the cost and white otherwise; holding 30 against a cost of 50 gives
                // "[FF0000FF]50[-]".
                int CostNum = costNum;
                string Costnum;
                if (costCurNum < CostNum)
                {
                    Costnum = "[FF0000FF]" + CostNum + "[-]";
                }
                else
                {
                    Costnum = "[FFFFFFFF]" + CostNum + "[-]";
                }
                SetLabelText(m_costnum, Costnum);
            }
            string str_final = null;

            // Description text: StrItemSource when it is set; otherwise a formatted text with the
            // opened item's name, or a fallback text when that item id has no row.
            if (string.IsNullOrEmpty(mlogic.StrItemSource))
            {
                ItemBaseData itemBase;
                if (ItemBaseData.Dict.TryGetValue(mlogic.theOpenID, out itemBase))
                {
                    str_final = CTools.GetTextByStrID(90095904, CTools.GetTextByStrID(itemBase.name_id));
                }
                else
                {
                    str_final = CTools.GetTextByStrID(90096460);
                }

            }
            else
            {
                str_final = mlogic.StrItemSource;

            }


            if (m_des != null)
            {
                // The description is visible only for NORMAL, though the else branch below writes
                // it for every type other than the two card and money types.
                CommonDesigner.SetObjectVisable(m_des.gameObject, mlogic.EMulitItemType == MulitItemType.NORMAL);
            }

            // Item-card opens swap the close controls for the left and right buttons; every other
            // type shows the close controls and hides those buttons.
            CommonDesigner.SetObjectVisable(m_objClickClose, mlogic.EMulitItemType != MulitItemType.OPEN_WITH_ITEM_CARD);
            CommonDesigner.SetObjectVisable(m_objNullCloseSwitch, mlogic.EMulitItemType != MulitItemType.OPEN_WITH_ITEM_CARD);

            CommonDesigner.SetObjectVisable(m_uiLeftBtn.uiBtnClick, mlogic.EMulitItemType == MulitItemType.OPEN_WITH_ITEM_CARD);
            CommonDesigner.SetObjectVisable(m_uiRightBtn.uiBtnClick, mlogic.EMulitItemType == MulitItemType.OPEN_WITH_ITEM_CARD);


            if (m_uiTitleIcon != null)
            {
                CommonDesigner.SetObjectVisable(m_uiTitleIcon.gameObject, mlogic.EMulitItemType == MulitItemType.OPEN_WITH_ITEM_CARD || mlogic.EMulitItemType == MulitItemType.OPEN_WITH_MONEY_ITEM);
            }

            // Only item-card opens bind the buttons to mlogic.btnLeft and btnRight; money-item
            // opens only set the title texture.
            if (mlogic.EMulitItemType == MulitItemType.OPEN_WITH_ITEM_CARD)
            {
                SetTexture(m_uiTitleIcon, mlogic.nTitleIconID);
                m_uiLeftBtn.SetUp(mlogic.btnLeft, mlogic);
                m_uiRightBtn.SetUp(mlogic.btnRight, mlogic);
            }
            else if (mlogic.EMulitItemType == MulitItemType.OPEN_WITH_MONEY_ITEM)
            {
                SetTexture(m_uiTitleIcon, mlogic.nTitleIconID);
            }
            else
            {
                SetUIlabel(m_des, str_final);
            }

            // A close text id of 0 selects the default close text.
            if (m_objCloseBtnTxt != null)
            {
                m_objCloseBtnTxt.text = mlogic.nCloseBtnTxtId != 0 ? CTools.GetTextByStrID(mlogic.nCloseBtnTxtId) : CTools.GetTextByStrID(90099994);
            }
        }

        /*--------这就是分界线------------------------------------------------------------------------------------------------*/

        void SetTheItem(UITable _ts)
        {
            // A missing table or item list stops before any panel is created or any reveal starts.
            if (_ts == null)
            {
                return;
            }
            if (mlogic.allTheItem == null)
            {
                return;
            }
            AddAllItem(_ts);
           
            // theCurTabel is the table ShowTheAni repositions after each reveal; the first reveal
            // runs at once, not after a delay.
            theCurTabel = _ts;
            ShowTheAni(show_obj);
        }
        private void AddAllItem(UITable _ts)
        {
            // One panel per item is created before any data is set; ShowTheAni fills them in
            // order.
            for (int i = 0; i < mlogic.allTheItem.Count; i++)
            {
                AddSingleItem(_ts);
            }
        }
        private void AddSingleItem(UITable _ts)
        {
            // Instantiates the icon prefab under the table; an object without UiGetMulit_ItemPanel
            // is not added to the list.
            GameObject theCure = mlogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RewardedWindow/RewardedPopup_IconModel.prefab",_ts.transform);
            if (theCure != null)
            {
                UiGetMulit_ItemPanel temp_1 = (UiGetMulit_ItemPanel)theCure.GetComponent(typeof(UiGetMulit_ItemPanel));
                if (temp_1 != null)
                {
                    // Scale is forced to one, and PreSet runs before the panel is stored;
                    // ShowTheAni calls PreSet again just before it sets the data.
                    temp_1.transform.localScale = Vector3.one;
                    temp_1.UiLogic = mlogic;
                    temp_1.PreSet();
                    CurItemPanel_List.Add(temp_1);
                }   
            }
        }
        /// <summary>
        /// Timer key for the reveal; Release and the final reveal step stop all timers registered
        /// on it.
        /// </summary>
        object show_obj = new object();
        float fTheShowTime;
        int CurIndex;
        UITable theCurTabel;
        /// <summary>
        /// False while items are still being revealed; Update only drives the arrows once it is
        /// true.
        /// </summary>
        bool isFinish;
        [Header("间隙时间")]
        public float theShowTime = 0.5f;
        /// <summary>
        /// Each call reveals one item and schedules itself again after fTheShowTime until all items
        /// are shown. With 3 items at 0.5 s, the items appear at 0, 0.5 and 1.0 s, and the finish
        /// step runs at 1.5 s.
        /// </summary>
        private void ShowTheAni(object iTarget)
        {
            // With an aMulitItemModel, the item revealed last is checked first. OpenShow runs for
            // it when IsShow is true. While IsAppreciation is false, the tick is rescheduled
            // without advancing CurIndex.
            if (mlogic.aMulitItemModel != null)
            {
                if (CurIndex-1>=0)
                {
                    // Unity's bool conversion is false for a destroyed panel, and that case skips
                    // the check.
                    if (CurItemPanel_List[CurIndex-1])
                    {
                        var tempItem = CurItemPanel_List[CurIndex - 1].aItemInfo.TempLate;
                        if (mlogic.aMulitItemModel.IsShow(tempItem))
                        {
                            mlogic.aMulitItemModel.OpenShow(tempItem);
                        }
                        if (!mlogic.aMulitItemModel.IsAppreciation())
                        {
                            TimeCallBack.BeginForNormalCallBack(show_obj, fTheShowTime, ShowTheAni, TimeCallBack.E_Style.E_Style_Once);
                            return;
                        }

                    }
                }

            }
            // Once every item is shown, the bar is set to 1, the reveal timer is stopped and the
            // medal change step starts.
            if (CurIndex == mlogic.allTheItem.Count)
            {
                isFinish = true;
                if (theScrollview_moreThan_10.verticalScrollBar != null)
                {
                    theScrollview_moreThan_10.verticalScrollBar.value = 1;
                }
                TimeCallBack.StopAllSelf(show_obj);

                OnItemShowFinished();

                return;
            }
            else
            {
                // Only the first tick of an over-10 list resets the scroll view and lays out the
                // table.
                if (CurIndex == 0)
                {
                    if (mlogic.allTheItem.Count > 10)
                    {
                        if (theScrollview_moreThan_10.verticalScrollBar != null)
                        {
                            theScrollview_moreThan_10.ResetPosition();
                        }
                        if (morethan_10_tabel != null)
                        {
                            morethan_10_tabel.Reposition();
                        }
                    }
                }
                CurItemPanel_List[CurIndex].PreSet();
                CurItemPanel_List[CurIndex].gameObject.SetActive(true);
                isFinish = false;
                CTools.SetActive(the_down_Arrow, false);
                CTools.SetActive(the_up_Arrow, false);
                // For over-10 lists the bar is held near 0 while CurIndex is 0 to 10 and set to 1
                // from index 11 on.
                if (mlogic.allTheItem.Count > 10)
                {
                    if (CurIndex <= 10)
                    {
                        if (theScrollview_moreThan_10 != null && theScrollview_moreThan_10.verticalScrollBar != null)
                        {
                            theScrollview_moreThan_10.verticalScrollBar.value = 0.00001f;
                        }
                    }
                    else
                    {
                        if (theScrollview_moreThan_10 != null && theScrollview_moreThan_10.verticalScrollBar != null)
                        {
                            theScrollview_moreThan_10.verticalScrollBar.value = 1;
                        }
                    }

                }
                // Data is set before CurIndex advances, so index i always gets allTheItem[i]; the
                // table is then repositioned around the newly active panel.
                CurItemPanel_List[CurIndex].SetData(mlogic.allTheItem[CurIndex]);
                CurIndex++;
                theCurTabel.Reposition();
                TimeCallBack.BeginForNormalCallBack(show_obj, fTheShowTime, ShowTheAni, TimeCallBack.E_Style.E_Style_Once);
            }


        }
        private void ReFreshThePos()
        {

        }

        /// <summary>
        /// Has the timer callback signature and builds the items again on Cur_Pos through
        /// SetTheItem.
        /// </summary>
        void ShowNext(object iTarget)
        {
            SetTheItem(Cur_Pos);
        }

        /// <summary>
        /// Timer key for the delayed medal change; stopped in Release.
        /// </summary>
        private object Change_obj = new object();
        public float theChangeTime = 0.1f;
        /// <summary>
        /// Acts only for medal opens: 1.5 s after the reveal ends, each panel whose item has a
        /// ChangeToID above 0 runs Change, with panel i paired to item i.
        /// </summary>
        void OnItemShowFinished()
        {
            if (mlogic.bOpenWithMedalItem != MedalType.None)
            {
                TimeCallBack.BeginForNormalCallBack(Change_obj, 1.5f, (iTarget) =>
                {                   
                    TimeCallBack.StopAllSelf(Change_obj);
                    for (int i = 0; i < mlogic.allTheItem.Count; i++)
                    {
                        if (mlogic.allTheItem[i].ChangeToID > 0)
                        {
                            CurItemPanel_List[i].Change();
                        }

                    }
                }, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        /// <summary>
        /// Runs every frame but acts only after the reveal. At 0.95 or more only the up arrow
        /// shows, at 0.05 or less only the down arrow shows, and in between both show, so a value
        /// of 0.5 shows both.
        /// </summary>
        void Update()
        {
             
            if (theScrollview_moreThan_10 != null && theScrollview_moreThan_10.verticalScrollBar != null&&isFinish)
            {
              
                if (theScrollview_moreThan_10.verticalScrollBar.value >= 0.95f)
                {
                    CTools.SetActive(the_down_Arrow, false);
                    CTools.SetActive(the_up_Arrow, true);
                }
                else
                {
                    if (theScrollview_moreThan_10.verticalScrollBar.value <= 0.05f)
                    {
                        CTools.SetActive(the_down_Arrow, true);
                        CTools.SetActive(the_up_Arrow, false);
                    }
                    else
                    {
                        CTools.SetActive(the_down_Arrow, true);
                        CTools.SetActive(the_up_Arrow, true);
                    }

                }

            }

        }

        /// <summary>
        /// Stopped in Release together with the two keyed timers.
        /// </summary>
        TimeCallBack.Timer m_uiDelayTimer = new TimeCallBack.Timer();

        /// <summary>
        /// A null message clears the label instead of leaving the old text in place.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
                else
                {
                    m_label.text = string.Empty;
                }
            }

        }

        /// <summary>
        /// Sets the icon from the source row's path; a null row or a null path leaves the sprite
        /// unchanged.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (SourceData.Dict[sourceID] != null)
                {

                    if (SourceData.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, SourceData.Dict[sourceID].SourcePath);
                    }

                }
            }
        }

        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath != null)
                {
                    SetIcon(m_sprite, sourcePath);
                }
            }
        }

        /// <summary>
        /// Passes the source row to SetTexture only when the id has a row; otherwise the texture is
        /// left unchanged.
        /// </summary>
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData temp;
            if (SourceData.Dict.TryGetValue(soureID, out temp))
            {
                SetTexture(m_texture, SourceData.Dict[soureID]);
            }

        }
        #region BomberEditor method define DO_NOT_MANUAL_EDIT
        /// <summary>
        /// ///button点击的默认事件,按钮模板命名为：buttonDeafault 会自动生成类似此方法
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickClose()
        {
            // Closes through mlogic directly; Init binds m_objClickClose to the GameObject
            // overload above, not to this method.
            mlogic.Close();
        }
        #endregion
    }
}
