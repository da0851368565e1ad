/*
 * Shows a clickable slogan banner for an operate activity and turns a click into either opening a
 * game function or opening a web address. Init stores the logic, runs the base initialisation,
 * picks the title image source from the activity info and binds the click handler. Both Init and
 * the click handler read the inherited theInfo for their settings.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using LiteCommon;
using RENLABEX.Net;
using message;
using ProtoBuf;
using LiteNet;
using RENLABEX.UI;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiOperateActivitySloganPanel : UiOperaActivityPanelBase
    {
        [SerializeField]
        [Header("标志图片")]
        UITexture theTitleTexture;

        [SerializeField]
        [Header("红点")]
        GameObject theRedPoint;

        [SerializeField]
        [Header("点击事件挂点")]
        GameObject theClickObj;

        UiOperateActivityLogic m_iLogic;
        public UiOperateActivitySloganPanel()
            : base()
        { 
        
        }
        /// <summary>
        /// UiLogic is assigned before base.Init, and theInfo is read only after it.
        /// </summary>
        public override void Init(UiOperateActivityLogic iLogic, int _theActivityID)
        {
            UiLogic = iLogic;
            m_iLogic = iLogic;
            base.Init(iLogic, _theActivityID);

            if (theTitleTexture != null)
            {
                // A trimmed value of "0" downloads the background address into the title texture.
                // Otherwise, a number such as "120" loads local texture 120, and any other text
                // loads a resource by that name.
                if (theInfo.TheBg_title_Url.Trim().Equals("0"))
                {
                    DownLoadTheTexture(theTitleTexture, theInfo.TheBgUrl, false);
                }
                else
                {
                    int theTextID = 0;
                    if (int.TryParse(theInfo.TheBg_title_Url, out theTextID))
                    {
                        SetTexture(theTitleTexture, theTextID, false);//通过本地资源存放的ID获取图片
                    }
                    else
                    {
                        SetTexture(theTitleTexture, theInfo.TheBg_title_Url, false);//通过资源名字获取图片
                    }
                }
            }

            ToolsForUI.AddClickEvent(theClickObj, OnClickTheTexture);
        }

        public override void RestThePanel()
        {
           
        }

        /// <summary>
        /// Type 1 opens a game function and type 2 opens the text as a URL. Any other type, or a
        /// null info, does nothing.
        /// </summary>
        void OnClickTheTexture(GameObject go)
        {
            if (theInfo != null)
            {
                if (theInfo.button_function_type == 1)
                {
                    // The text is split on colons and commas into a function ID and two
                    // parameters, and missing or unparseable parts stay 0. So "12:3,4" opens
                    // function 12 with {3, 4}, and "12" opens it with {0, 0}.
                    string[] arrStr = theInfo.button_function.Split(new char[] { ':',','});

                    int p_FunitionID = 0;
                    int p_para1 = 0;
                    int p_para2 = 0;
                    if (arrStr.Length > 0)
                    {
                        int.TryParse(arrStr[0], out p_FunitionID);
                    }

                    if (arrStr.Length > 1)
                    {
                        int.TryParse(arrStr[1], out p_para1);
                    }

                    if (arrStr.Length > 2) {
                        int.TryParse(arrStr[2], out p_para2);
                    }

                    CGameMaster.Instance.MoudlePlay.OpenFunction((E_UIForType)p_FunitionID, new int[] { p_para1, p_para2 });
                }
                else if (theInfo.button_function_type == 2)
                {
                    Application.OpenURL(theInfo.button_function);
                }
            }
        }

        #region 转盘标题
        /// <summary>
        /// 设置红点显示
        /// </summary>
        /// <param name="isShow">是否显示</param>
        public void SetTheRedPoint(bool isShow)
        {
            CommonDesigner.SetObjectVisable(theRedPoint, isShow);
        }
        #endregion

        public override void Release()
        { 
            base.Release();
        }
        
    }
}
