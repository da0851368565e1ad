/*
 * Runs the 小秘密 window, which asks the player to pick a choice for an item. AnalyseParas looks up
 * the item by id and stores the bind flag, and the other members read that item's para fields.
 * Until an item is found, Success returns false, SourcePath returns an empty string and
 * GetPhotoTips returns null. Open turns touch input off until the prefab has loaded, and it ties
 * Close to disconnect and map-change events. Select checks the choice against the item's data,
 * sends a use-item packet carrying the choice, and closes the window.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    //小秘密
    public class UiPhotoLogic : BomberUiLogicBase
    {
        #region 常量

        private const string const_strDesigner =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_ViewPhotoWindow/ui_ViewPhotoWindow.prefab";

        #endregion 常量

        #region 成员变量

        private CMoudlePlay m_aMoudlePlay;

        private int nBind;

        private ItemBaseData m_aItem;

        #endregion 成员变量

        #region 成员属性

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        #endregion 成员属性

        public UiPhotoLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // Closing a window that is already showing runs the unsubscribes in Close, so the
            // handlers below stay attached only once.
            if (IsShowing)
            {
                Close();
            }
            // Touch stays off while the prefab loads. DesignerLoadFinish turns it back on, and so
            // does Close, in case the window closes before loading ends.
            Main.Instance.NGUIHandler.EnableTouch(false);
            AddNeedResources(const_strDesigner, BomberUiLogicBase.TUiResourceType.EUi, false);
            // The window closes itself on a disconnect or a map change. Close removes both
            // handlers.
            m_aMoudlePlay.Master.LogicReConnect.EventDelegateDisConnect += Close;
            m_aMoudlePlay.EventChangingMap += Close;
            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            Main.Instance.NGUIHandler.EnableTouch(true);
            base.DesignerLoadFinish();
        }

        public override void Close()
        {
            Main.Instance.NGUIHandler.EnableTouch(true);
            m_aMoudlePlay.Master.LogicReConnect.EventDelegateDisConnect -= Close;
            m_aMoudlePlay.EventChangingMap -= Close;
            base.Close();
        }

        public bool Success(int nSelect)
        {
            if (m_aItem != null)
            {
                // The correct choice is para4 read as an int. For example, para4 "3" with nSelect
                // 3 returns true, and with nSelect 2 returns false.
                int nSuccess = System.Convert.ToInt32(m_aItem.para4);
                return (nSelect == nSuccess);
            }
            return false;
        }

        public void Select(int nSelect)
        {
            //根据小秘密表 判断选中的是否是正确的 如果是错误的  需要提示 碰撞到了错误的地方 传入回城  传送至最近的传送门  之前地图
            if (m_aMoudlePlay != null && m_aItem != null)
            {
                // When para3 is empty or "0", only the correct choice is sent. A wrong choice
                // returns here without sending anything and without closing the window.
                if ((string.IsNullOrEmpty(m_aItem.para3)) || (m_aItem.para3 == "0"))
                {
                    if (Success(nSelect))
                    {
                        _Select(nSelect);
                    }
                    else
                    {
                        return;
                    }
                }
                else//碰到或用到都可以使用
                {
                    _Select(nSelect);
                }
            }

            // The window also closes when there is no item or no play module, even though nothing
            // was sent.
            this.Close();
        }

        private void _Select(int nSelect)
        {
            // The packet uses one unit of the stored item, with the bind flag from AnalyseParas
            // and the bag type taken from the item id. The chosen value is added to the packet's
            // parameters. The return value of SendToServer is ignored.
            CRoleUseItem142 pack = new CRoleUseItem142();
            pack.itemId = m_aItem.iId;
            pack.isBind = nBind;
            pack.itemNum = 1;
            pack.bagType = ItemBaseData.GetBagType(m_aItem.iId);
            pack.mParams.Add(nSelect);
            ATPackage.Instance.SendToServer(pack, CGameMaster.Instance.NetGame, null);
        }

        public int Int_GetRightRegion()
        {
            int iRightRegion = -1;
            // The item has a right region only when para7 is 1; otherwise the result is -1. For
            // example, para7 "1" with para4 "5" gives 5, and para7 "0" gives -1.
            if (System.Convert.ToInt32(m_aItem.para7) == 1)
            {
                iRightRegion = System.Convert.ToInt32(m_aItem.para4);
            }
            return iRightRegion;
        }

        public string SourcePath
        {
            get
            {
                if (m_aItem == null)
                {
                    return "";
                }
                // para5 is resolved into a path through SourceData.
                return RENLABEX.Data.SourceData.GetSourcePath(m_aItem.para5);
            }
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            // When the id is not in the item table, TryGetValue sets m_aItem to null, which clears
            // any item left over from an earlier call.
            AData<ItemBaseData>.Dict.TryGetValue(nPara1, out m_aItem);
            nBind = nPara2;
        }

        /// <summary>
        /// 获得小秘密文本
        /// </summary>
        public string GetPhotoTips(E_TipsType eTipsType)
        {
            if (m_aItem == null)
            {
                return null;
            }

            // para1 is a comma list of text ids in the order description, fail, tips, and empty
            // entries are dropped. Each entry used must parse as an int, or int.Parse throws.
            var aStr = m_aItem.para1.Split(",".ToCharArray(),
                System.StringSplitOptions.RemoveEmptyEntries);
            if (aStr != null && aStr.Length >= 2)
            {
                if (eTipsType == E_TipsType.Description)
                {
                    //描述文本
                    return CTools.GetTextByStrID(int.Parse(aStr[0]));
                }
                else if (eTipsType == E_TipsType.Fail)
                {
                    //失败提示
                    return CTools.GetTextByStrID(int.Parse(aStr[1]));
                }
            }
            // The tips text needs a third entry. For example, "11,22" returns null for Tips, while
            // "11,22,33" returns the text for 33.
            if (aStr != null && aStr.Length > 2 && eTipsType == E_TipsType.Tips)
            {
                //提示文本
                return CTools.GetTextByStrID(int.Parse(aStr[2]));
            }
            return null;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Photo;
        }
    }
}
