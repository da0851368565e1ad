/*
 * Shows the result and confirmation window for spirit stone actions. Open(type) stores
 * StoneResultType and loads both prefabs before the base Open; the parameterless Open only calls
 * the base. The public fields are filled in by whoever opens the window, and the button handlers
 * read them. The confirm button sends a CComposeSpiritStoneEquipMsg20117 request. The JingLian
 * buttons fire the linked logic's EventRefreshUi before closing.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneResultLogic : BomberUiLogicBase
    {

        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_ConflictWindow/ui_Mounts_AccountWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Set only by Open(type); the parameterless Open leaves it unchanged.
        /// </summary>
        public SpiritStoneResultType StoneResultType; //结果提示窗口类型

        public List<CMountSpiritStonePartItemInfo> resultInfos;

        public CMoudlePlay MoudlePlay => m_iMoudlePlay;


        public List<int> hechengItems = new List<int>();
        /// <summary>
        /// When true, the confirm button also stores today's date under
        /// UiMountSpiritStoneLogic.OneMoreTime.
        /// </summary>
        public bool todayNotOpen;
        public int hechengid;
        public int hechengnum;
        public int specialId;
        /// <summary>
        /// Links back to the calling screen so that buttons can close it; it may be null.
        /// </summary>
        public UiMountSpiritStoneHeChengLogic heChengLogic;
        public UiMountSpiritStoneJingLianLogic jingLianLogic;
        public UiMountSpiritStoneResultLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }
        public void Open(SpiritStoneResultType type)
        {
            StoneResultType = type;
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }
        /// <summary>
        /// Adds no resources and keeps the earlier StoneResultType.
        /// </summary>
        public override void Open()
        {
            base.Open();

        }
        public override void Close()
        {
            base.Close();
        }


        // **按钮监听函数实现**
        public void OnClickTipEnterBtn()//确定
        {
            // Both branches send the same compose request from hechengid, hechengnum and
            // specialId. They differ only in whether the date, formatted as "yyyy:MM:dd", is saved
            // first.
            if (todayNotOpen)
            {
                string dateTime = System.DateTime.Now.ToString("yyyy:MM:dd");
                PlayerPrefs.SetString(UiMountSpiritStoneLogic.OneMoreTime, dateTime);

                CComposeSpiritStoneEquipMsg20117 msg = new CComposeSpiritStoneEquipMsg20117();
                msg.targetId = hechengid;
                msg.num = hechengnum;
                msg.specialItemId = specialId;
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
            }
            else
            {
                CComposeSpiritStoneEquipMsg20117 msg = new CComposeSpiritStoneEquipMsg20117();
                msg.targetId = hechengid;
                msg.num = hechengnum;
                msg.specialItemId = specialId;
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
            }
            Close();
        }

        public void OnClickTipCancelBtn()//取消
        {
            Close();
        }

        /// <summary>
        /// Closes the linked HeCheng screen as well when one is set.
        /// </summary>
        public void OnClickHeChengRstEnterBtn()//合成成功界面--前往骑术界面
        {
            if (heChengLogic != null)
            {
                heChengLogic.Close();
            }
            Close();
        }
        public void OnClickHeChengRstContinueBtn()//合成成功界面--继续界面
        {
            Close();
        }

        public void OnClickJingLianEnterBtn()//精炼成功界面 --- 前往
        {

            if (jingLianLogic != null && jingLianLogic.EventRefreshUi != null)
            {
                jingLianLogic.EventRefreshUi();
            }

            // Unlike the other handlers, this one also closes the refine screen when one is
            // attached.
            if (jingLianLogic != null)
            {
                jingLianLogic.Close();
            }
            Close();
        }

        /// <summary>
        /// Refreshes the list, then closes only this window; the JingLian screen stays open.
        /// </summary>
        public void OnClickJingLianContinueBtn()//精炼成功界面--继续
        {

            if (jingLianLogic != null && jingLianLogic.EventRefreshUi != null)
            {
                jingLianLogic.EventRefreshUi();
            }

            Close();
        }

        /// <summary>
        /// The refresh runs again here, after GetResult already refreshed once on the failed reply.
        /// </summary>
        public void OnClickJingLianFailed()//精炼失败界面
        {

            if (jingLianLogic != null && jingLianLogic.EventRefreshUi != null)
            {
                jingLianLogic.EventRefreshUi();
            }
            Close();
        }




    }
}
