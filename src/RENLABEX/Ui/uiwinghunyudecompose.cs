/*
 * Runs the window that breaks soul-feather bag items down into soul jade. OpenByMsg turns each
 * entry of a server message into a CSoulFeatherBagItemInfo. Views change each entry's nSelectNum,
 * and the yield is the sum over entries of nSelectNum times nResolveNum. Confirm asks the player
 * first, then sends the whole list through LogicWing and closes. Close drops the list, so it
 * exists only while the window is open.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiWingHunYuDecomposeLogic : BomberUiLogicBase
    {        
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/ui_BeiShi_HunYuExpWindow.prefab";
        /// <summary>
        /// This item prefab is public and is loaded as an EPanel resource next to the window
        /// prefab.
        /// </summary>
        public const string const_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShi_HunYuExpWindow_ItemModel.prefab";

        public List<CSoulFeatherBagItemInfo> LtBagItems { get { return m_ltBagItems; } }
        private List<CSoulFeatherBagItemInfo> m_ltBagItems;
       
        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            // After closing, LtBagItems is null and GetCurTotalResolveNum returns 0.
            m_ltBagItems = null;
            base.Close();
        }

        public void OpenByMsg(SSoulFeatherBagItemInfo2656 _msg)
        {
            // Close has to come before the list is rebuilt, because Close sets m_ltBagItems to
            // null and would discard a list built earlier.
            if (IsShowing)
            {
                Close();
            }
            m_ltBagItems = new List<CSoulFeatherBagItemInfo>();
            // A message without an item list still leaves an empty list rather than null.
            if (_msg.soulFeatherBagItemInfo != null)
            {
                CSoulFeatherBagItemInfo info = null;
                for (int i = 0; i < _msg.soulFeatherBagItemInfo.Count; i++)
                {
                    info = new CSoulFeatherBagItemInfo();
                    info.SetUp(_msg.soulFeatherBagItemInfo[i]);
                    m_ltBagItems.Add(info);
                }
            }
            Open();
        }

        /// <summary>
        /// 计算当前分解过后能获得的魂玉
        /// </summary>
        /// <returns></returns>
        public int GetCurTotalResolveNum()
        {
            int nNum = 0;
            if (m_ltBagItems != null)
            {
                for (int i = 0; i < m_ltBagItems.Count; i++)
                {
                    // Example: one entry with nSelectNum 2 and nResolveNum 10 plus one with 1 and
                    // 5 gives 2*10 + 1*5 = 25.
                    nNum += m_ltBagItems[i].nSelectNum * m_ltBagItems[i].nResolveNum;
                }
            }
            return nNum;
        }

        /// <summary>
        /// 点击按钮分解
        /// </summary>
        public void OnClickConfirm()
        {
            // An empty list and a list with nothing selected both show the same notice and send
            // nothing.
            if (m_ltBagItems == null || m_ltBagItems.Count == 0)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90177006, 0);
                return;
            }
            int nSelectNum = 0;
            for (int i = 0; i < m_ltBagItems.Count; i++)
            {
                nSelectNum += m_ltBagItems[i].nSelectNum;
            }
            if (nSelectNum == 0)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90177006, 0);
                return;
            }
            // The send and the close happen only when the player accepts. The full list is sent,
            // including entries whose nSelectNum is 0.
            CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90176998, delegate ()
            {
                CGameMaster.Instance.MoudlePlay.LogicWing.SendCSoulFeatherBagResolveInfo2657(m_ltBagItems);
                // Close nulls m_ltBagItems, which is why it comes after the list has been handed
                // to the send call.
                Close();                 
            }, "");
        }

        /// <summary>
        /// Only the first entry with a matching item id is removed. The call does nothing when the
        /// list is null or has no match.
        /// </summary>
        public void RemoveItemFromList(int itemId)
        {
            if (m_ltBagItems != null)
            {
                for (int i = 0; i < m_ltBagItems.Count; i++)
                {
                    if (m_ltBagItems[i].nItemId == itemId)
                    {
                        m_ltBagItems.RemoveAt(i);
                        return;
                    }
                }
            }
        }
    } 

    /// <summary>
    /// SoulFeatherBagItemInfo
    /// </summary>
    public class CSoulFeatherBagItemInfo
    {
        public int nItemId;
        public int nItemNumber;
        public int nResolveNum;
        public bool bActivateState;
        /// <summary>
        /// SetUp leaves this at its default of 0, so a freshly built entry counts as unselected and
        /// adds nothing to the resolve total.
        /// </summary>
        public int nSelectNum;
        public int nWingId;
        public void SetUp(SoulFeatherBagItemInfo info)
        {
            nItemId = info.itemId;
            nItemNumber = info.currentNumber;
            nResolveNum = info.resolveNum;
            bActivateState = info.activateState;
            // The wing id is taken from the message's horcruxId field.
            nWingId = info.horcruxId;
        }
    }
}
