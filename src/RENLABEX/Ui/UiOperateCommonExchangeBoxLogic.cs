/*
 * Holds the data for an exchange-box window of an operate activity. The constructor keeps the
 * activity logic. Open queues the window prefab and the box item prefab before the base open.
 * SetBoxInfo replaces the box list, the claimed box ids and the score in one step, then raises
 * EventRefrehUI so a shown view can redraw. Close drops every subscriber of that event before the
 * base close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Game;
using message;


#region using
#endregion

/// <summary>
/// OperateCommonExchangeBox Logic
/// </summary>
namespace RENLABEX.Ui
{
    public class UiOperateCommonExchangeBoxLogic : BomberUiLogicBase
    {

        #region const define
        /// <summary>
        /// 骨架资源路径 Const
        /// </summary>
        const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckGoldenEggsWindow/ui_LuckLuckGoldenEggs_RankBoxWindow.prefab";

        /// <summary>
        /// 战利品物品
        /// </summary>
        public const string strBoxItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckGoldenEggsWindow/LuckGoldenEggsRankWindow_RankBoxModel.prefab";
        #endregion

        //外部数据定义
        #region external define
        public List<CNewLuckWheelBoxData> BoxData { get; private set; }
        /// <summary>
        /// Ids of boxes already claimed. SetBoxInfo stores the caller's list reference, so the list
        /// is shared with the caller rather than copied.
        /// </summary>
        public List<int> ltHaveGotBoxId;
        public CLogicOperateActivity LogicOperate { get; private set; }
        public int CurScore {get;private set;}
        public Action EventRefrehUI;
        #endregion

        #region constructed function
        /// <summary>
        /// 构造函数
        /// </summary>
        public UiOperateCommonExchangeBoxLogic(CLogicOperateActivity _logicoperate)
        {
            LogicOperate = _logicoperate;
        }
        #endregion

        #region override function
        public override void Close()
        {
            // Cleared first so that a view which subscribed while the window was open is not
            // called by a later SetBoxInfo after closing.
            EventRefrehUI = null;
            base.Close();
        }
        public override void Open()
        {
            //添加骨架资源
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(strBoxItem, TUiResourceType.EPanel);
            base.Open();
        }
        #endregion


        #region logical function

        /// <summary>
        /// All three values are assigned before the event fires, so a handler reading BoxData,
        /// ltHaveGotBoxId and CurScore sees one matching set. With no subscriber the data is only
        /// stored.
        /// </summary>
        public void SetBoxInfo(List<CNewLuckWheelBoxData> _data,List<int> _ltHaveGotBoxId , int MyScore)
        {
            BoxData = _data;
            ltHaveGotBoxId = _ltHaveGotBoxId;
            CurScore = MyScore;
            if (EventRefrehUI!=null)
            {
                EventRefrehUI();
            }
        }

        #endregion

    }
}
