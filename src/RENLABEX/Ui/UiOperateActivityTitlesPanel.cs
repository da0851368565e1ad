/*
 * Shows one selectable title tab in the operate activity list. SetData stores the activity ID,
 * binds a click handler to the tab's own object and writes the title into both the selected and
 * unselected labels. It also loads the two textures and sets a type badge from the activity's
 * configured type. Clicking calls the owner's clickNotice callback with the stored ID and then
 * sends an operate log for it. The owner sets the red point and the toggle state through the
 * public setters.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX;
using message;
using ProtoBuf;
using LiteNet;
using LiteExtra;
using System;
namespace RENLABEX.Ui {
    [BomberUiPanelEditor]
    public class UiOperateActivityTitlesPanel : NGUIDesignerBase
    {
        [SerializeField]
        [Header("活动标题")]
        UILabel theTitleLabel;

        [SerializeField]
        [Header("活动标题_关")]
        UILabel theTitleLabel_Close;

        [SerializeField]
        [Header("标志图片")]
        UITexture theTitleTexture;

        [SerializeField]
        [Header("标志图片_关")]
        UITexture theTitleTexture_Close;

        [SerializeField]
        [Header("开关")]
        UIToggle theUIToggle;

        [SerializeField]
        [Header("红点")]
        GameObject theRedPoint;

        [SerializeField]
        [Header("开关")]
        UIToggle theTToggle_obj;

        /// <summary>
        /// Set by the owner; it receives the tab's activity ID on each click and is skipped when
        /// null.
        /// </summary>
        public Action<int> clickNotice;

        
        /// <summary>
        /// Activity ID from the last SetData, used both for the badge lookup and by the click
        /// handler.
        /// </summary>
        public int theItemClickID = 0;
        #region 'Type'Mark
        [SerializeField]
        [Header("类型图片")]
        RenlabexUISprite theTypeMark;

        [SerializeField]
        [Header("类型文字")]
        UILabel theTypeText;

        [SerializeField]
        [Header("类型节点")]
        GameObject theTypeRoot;

        #endregion

        public UiOperateActivityTitlesPanel()
            : base()
        { }

        public void SetData(string _thetitle, string _thePath_Texture, string _thePath_Texture_select, int _theID)
        {
          
            theItemClickID = _theID;
            // The handler is bound on the panel's own game object rather than on a child widget.
            ToolsForUI.AddClickEvent(this.gameObject, OnClickTheTitle);
           
            if (theTitleLabel != null)
            {
                theTitleLabel.text = _thetitle;
            }

            if (theTitleLabel_Close != null)
            {
                theTitleLabel_Close.text = _thetitle;
            }

            if (theTitleTexture != null)
            {
                // The select path goes to theTitleTexture and the plain path to
                // theTitleTexture_Close, matching the two label variants above.
                DownLoadTheTexture(theTitleTexture, _thePath_Texture_select, false);
            }

            if (theTitleTexture_Close != null)
            {
                DownLoadTheTexture(theTitleTexture_Close, _thePath_Texture, false);
            }

            // The badge shows only when the activity has a type with an item ID above zero, and is
            // hidden otherwise. When the ID is absent from the activity table, the badge root is
            // left as it was.
            if (AData<TheOperateAcivityData>.Dict.ContainsKey(theItemClickID))
            {
                if (AData<TheOperateAcivityData>.Dict[theItemClickID].optype != null)
                {
                    int itmeTypeID = AData<TheOperateAcivityData>.Dict[theItemClickID].optype.itemID;

                    if (itmeTypeID > 0)
                    {
                        // The item ID picks the sprite through GetTypeSpriteID, and the type's
                        // content text goes into the label.
                        SetIcon(theTypeMark, GetTypeSpriteID(itmeTypeID), null);
                        SetLabelText(theTypeText, AData<TheOperateAcivityData>.Dict[theItemClickID].optype.theContent);
                        ToolsForUI.FastSetActive(theTypeRoot, true);

                    }
                    else
                    {
                        ToolsForUI.FastSetActive(theTypeRoot, false);
                    }
                }
                else
                {
                    ToolsForUI.FastSetActive(theTypeRoot, false);
                }
            }
           
        }

        /// <summary>
        /// 点击标题
        /// </summary>
        /// <param name="go"></param>
        void OnClickTheTitle(GameObject go)
        {
            //view点击后选中
            if (clickNotice != null)
            {
                // The callback runs before the log is sent, and the log is sent even when no
                // callback is set.
                clickNotice(theItemClickID);
            }

            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.SendOperateLog(theItemClickID);
        }

        #region '转盘标题'
        /// <summary>
        /// 设置红点显示
        /// </summary>
        /// <param name="isShow">是否显示</param>
        public void SetTheRedPoint(bool isShow)
        {
            CommonDesigner.SetObjectVisable(theRedPoint, isShow);
        }

        /// <summary>
        /// 选中转盘
        /// </summary>
        public void SetTheToggle(bool isEnable)
        {
            if (theTToggle_obj != null)
            {
                // Sets the toggle's value directly; nothing happens when no toggle is assigned.
                theTToggle_obj.value = isEnable;
            }
        }

        #endregion

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// 获取类型对应的图片ID
        /// </summary>
        /// <param name="_TYPE"></param>
        /// <returns></returns>
        private int GetTypeSpriteID(int _TYPE)
        {
            // Maps types 1 to 5 onto five consecutive sprite IDs, so type 3 gives 91203858. Any
            // other value, such as 0 or 6, returns 0.
            int returnValue = 0;

            switch (_TYPE)
            {
                case 1:
                    returnValue = 91203856;
                    break;
                case 2:
                    returnValue = 91203857;
                    break;
                case 3:
                    returnValue = 91203858;
                    break;
                case 4:
                    returnValue = 91203859;
                    break;
                case 5:
                    returnValue = 91203860;
                    break;
                default:

                    break;
            }

            return returnValue;
        }
    }
}
