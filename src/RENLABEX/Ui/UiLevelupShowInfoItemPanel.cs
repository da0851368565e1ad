/*
 * Renders one entry of a level list from a UiFunctionNoticeLogic.LevelShowInfo and reports clicks
 * on gift entries. InitItem stores the info, draws it once through SetTheItemShow and hooks the
 * click. Text-only entries get a description and a colour; gift entries also get the level number,
 * an icon, claimed or unclaimed backgrounds, effects, a looping tween and a divider line. The
 * owner can later call SetTheEffertHide, SetSelected or SetTheToggle to update the entry, and
 * RevertItem to detach its callback.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiLevelupShowInfoItemPanel : NGUIDesignerBase
    {
        [SerializeField, Header("图片展示")]
        private UISprite item_sprite;
        [SerializeField, Header("文字描述")]
        private UILabel item_des;
        /// <summary>
        /// Whether this object is assigned also decides which rule SetTheLabelColor uses to colour
        /// the description.
        /// </summary>
        [SerializeField, Header("可领取宝箱")]
        private GameObject item_effert;
        [SerializeField, Header("可领取特效")]
        private GameObject m_uiItem_effert;
        [SerializeField, Header("已领取底图")]
        private GameObject item_haveGet;
        [SerializeField, Header("未领取底图")]
        private GameObject item_NotGet;
        [SerializeField, Header("当前等级")]
        private UILabel cur_level;
        [SerializeField, Header("按钮左侧横线")]
        private GameObject have_get_btn_png;
        [SerializeField, Header("动画显示")]
        private UITweener theTweener;
        [SerializeField, Header("选中图片")]
        private UIToggle theSelect_png;

        /// <summary>
        /// The three colours split entries into passed (below the role level, or canlook/Finish),
        /// current (equal to the role level) and not yet reached (above it, or nostart).
        /// </summary>
        [SerializeField, Header("已过等级字色")]
        private Color color_Level_small = Color.green;
        [SerializeField, Header("当前等级字色")]
        private Color color_Level_cur = Color.yellow;
        [SerializeField, Header("未到等级字色")]
        private Color color_Level_big = Color.white;
        [Header("模板高度")]
        public float theItemHeght = 42;

        /// <summary>
        /// Must be set through InitItem before any other method runs, because the display, colour,
        /// tween and click code all read it without a null check, except OnClickItem.
        /// </summary>
        public UiFunctionNoticeLogic.LevelShowInfo theInfo;
        /// <summary>
        /// Receives the thelevel of a clicked gift entry; RevertItem sets it back to null.
        /// </summary>
        public System.Action<int> OnClickTheItem;

        /// <summary>
        /// theInfo is stored before SetTheItemShow because drawing reads it; onClick is assigned
        /// rather than added, so calling InitItem again replaces the handler instead of stacking a
        /// second one.
        /// </summary>
        public void InitItem(UiFunctionNoticeLogic.LevelShowInfo m_info)
        {
            theInfo = m_info;
            SetTheItemShow();
            UIEventListener.Get(this.gameObject).onClick = OnClickItem;
        }
        /// <summary>
        /// Only the callback is cleared; the displayed state and theInfo remain, so a later click
        /// no longer reaches the previous owner.
        /// </summary>
        public void RevertItem()
        {
            OnClickTheItem = null;
        }

        void SetTheItemShow()
        {
            // Level types other than the three listed leave the entry exactly as it was.
            switch (theInfo.theLevelType)
            {
                case UiFunctionNoticeLogic.theLevelInfoType.info:
                    {
                        SetUIlabel(item_des, theInfo.theTxtShow);
                        SetTheLabelColor();
                        break;
                    }
                // titleInfo is drawn the same way as info: text and colour only.
                case UiFunctionNoticeLogic.theLevelInfoType.titleInfo:
                    {
                        SetUIlabel(item_des, theInfo.theTxtShow);
                        SetTheLabelColor();
                        break;
                    }
                case UiFunctionNoticeLogic.theLevelInfoType.gift:
                    {
                        SetUIlabel(item_des, theInfo.theTxtShow);
                        SetTheLabelColor();
                        SetUIlabel(cur_level, theInfo.thelevel.ToString());
                        SetUISprite(item_sprite, theInfo.iconPath);
                        // The resize to native pixel size runs 0.5 s after SetIcon instead of
                        // right away, and it checks item_sprite again because the callback runs
                        // after this method has returned.
                        TimeCallBack.BeginForNormalCallBack(this, 0.5f, (obj) =>
                        {
                            if (item_sprite != null)
                            {
                                item_sprite.MakePixelPerfect();
                            }
                        });
                        if (theInfo.theInfoState == UiFunctionNoticeLogic.theLevelInfoState.haveget || theInfo.theInfoState == UiFunctionNoticeLogic.theLevelInfoState.isShopEnough)
                        {
                            if (item_haveGet != null)
                                item_haveGet.SetActive(true);
                            if (item_NotGet != null)
                                item_NotGet.SetActive(false);
                        }
                        else
                        {
                            if (item_haveGet != null)
                                item_haveGet.SetActive(false);
                            if (item_NotGet != null)
                                item_NotGet.SetActive(true);
                        }

                        // The two backgrounds follow isHaveGet: Finish shows the claimed
                        // background and hides the unclaimed one, and every other state does the
                        // opposite.
                        if (item_haveGet != null)
                            item_haveGet.SetActive(theInfo.isHaveGet == UiMainWndLogic.FunctionState.Finish);
                        if (item_NotGet != null)
                            item_NotGet.SetActive(!(theInfo.isHaveGet == UiMainWndLogic.FunctionState.Finish));



                        // Effects are updated only when the chest object is assigned. The chest
                        // stays visible until Finish, the extra effect shows only at canlook, and
                        // the tween loops only at canlook and is stopped in every other state.
                        if (item_effert != null)
                        {
                            item_effert.SetActive(!(theInfo.isHaveGet == UiMainWndLogic.FunctionState.Finish));
                            if (m_uiItem_effert != null)
                            {
                                m_uiItem_effert.SetActive(theInfo.isHaveGet == UiMainWndLogic.FunctionState.canlook);
                            }
                            if (theInfo.isHaveGet == UiMainWndLogic.FunctionState.canlook)
                            {
                                if (theTweener != null && theTweener != null)
                                {
                                    theTweener.style = UITweener.Style.Loop;

                                    theTweener.enabled = true;
                                }
                            }
                            else if (theInfo.isHaveGet == UiMainWndLogic.FunctionState.nostart)
                            {
                                if (theTweener != null)
                                {
                                    theTweener.enabled = false;
                                }
                            }
                            else
                            {
                                if (theTweener != null)
                                {
                                    theTweener.enabled = false;
                                }
                            }
                        }

                        if (have_get_btn_png != null)
                        {
                            // The divider line beside the button is hidden only when the info
                            // state is isShopEnough.
                            have_get_btn_png.SetActive(!(theInfo.theInfoState == UiFunctionNoticeLogic.theLevelInfoState.isShopEnough));
                        }

                        break;
                    }

            }
        }
        /// <summary>
        /// When item_effert is assigned, colour comes from isHaveGet; an unlisted state keeps the
        /// current colour. Otherwise thelevel is compared with the role level: with role level 10,
        /// level 8 gets color_Level_small, 10 gets color_Level_cur and 12 gets color_Level_big.
        /// </summary>
        void SetTheLabelColor()
        {
            if (item_effert != null)
            {
                switch (theInfo.isHaveGet)
                {
                    case UiMainWndLogic.FunctionState.nostart:
                        if (item_des != null)
                            item_des.color = color_Level_big;
                        break;
                    case UiMainWndLogic.FunctionState.canlook:
                        if (item_des != null)
                            item_des.color = color_Level_small;
                        break;
                    case UiMainWndLogic.FunctionState.Finish:
                        if (item_des != null)
                            item_des.color = color_Level_small;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (theInfo.thelevel < CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel)
                {
                    if (item_des != null)
                        item_des.color = color_Level_small;
                }
                else if (theInfo.thelevel == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel)
                {
                    if (item_des != null)
                        item_des.color = color_Level_cur;
                }
                else
                {
                    if (item_des != null)
                        item_des.color = color_Level_big;
                }
            }
        }

        /// <summary>
        /// Switches the entry to its claimed look: both effects off, claimed background on, toggle
        /// cleared. The tween is left as it is.
        /// </summary>
        public void SetTheEffertHide()
        {
            if (item_effert != null)
            {
                item_effert.SetActive(false);
            }
            if (m_uiItem_effert != null)
            {
                m_uiItem_effert.SetActive(false);
            }
            if (item_haveGet != null)
                item_haveGet.SetActive(true);
            if (item_NotGet != null)
                item_NotGet.SetActive(false);


            if (theSelect_png != null)
            {
                theSelect_png.value = false;
            }
        }
        /// <summary>
        /// The active sprite is switched on directly before the value is set, so the highlight
        /// shows even if the toggle does not change its sprite on its own.
        /// </summary>
        public void SetSelected()
        {
            if (theSelect_png != null)
            {
                if (theSelect_png.activeSprite != null)
                {

                    ToolsForUI.FastSetActive(theSelect_png.activeSprite, true);
                }
                theSelect_png.value = true;

            }
        }
        /// <summary>
        /// Reapplies only the tween rule from the gift branch of SetTheItemShow, looping at canlook
        /// and stopped otherwise, and does nothing when theTweener is unassigned; no toggle is
        /// touched.
        /// </summary>
        public void SetTheToggle()
        {
            if (theTweener != null)
            {
                if (theInfo.isHaveGet == UiMainWndLogic.FunctionState.canlook)
                {
                    if (theTweener != null && theTweener != null)
                    {
                        theTweener.style = UITweener.Style.Loop;

                        theTweener.enabled = true;
                    }
                }
                else if (theInfo.isHaveGet == UiMainWndLogic.FunctionState.nostart)
                {
                    if (theTweener != null)
                    {
                        theTweener.enabled = false;
                    }
                }
                else
                {
                    if (theTweener != null)
                    {
                        theTweener.enabled = false;
                    }
                }

            }
        }

        /// <summary>
        /// A null message keeps the label's current text instead of blanking it.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }
        /// <summary>
        /// The icon path comes from the SourceData entry for sourceID. A null entry or a null
        /// SourcePath leaves the sprite unchanged.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }
        }
        private void SetUISprite(UISprite m_sprite, string path)
        {
            if (m_sprite != null && path != null)
            {
                SetIcon(m_sprite, path);
            }
        }

        [BomberUiMethodEditor]
        private void OnClickItem(GameObject go)
        {
            // Clicks on info and titleInfo entries, or before InitItem, are ignored.
            if (theInfo != null && theInfo.theLevelType == UiFunctionNoticeLogic.theLevelInfoType.gift)
            {
                if (OnClickTheItem != null)
                    OnClickTheItem(theInfo.thelevel);
            }
        }
    }
}
