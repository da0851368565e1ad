/*
 * Backs the view-video window opened for an item. AnalyseParas looks up the item config by nPara1
 * and keeps nPara2 as the bind flag. The video path, the para8 count, the accepted index range and
 * the tip texts are all read from that item's para fields. Submit checks the chosen index against
 * the range when para3 is "0", sends a use-item message with the index through _Submit, and closes
 * the window. Open hooks Close to the disconnect and map-change events so the window closes on
 * either, and Close unhooks them.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Ui
{


    public class UiVideoLogic : BomberUiLogicBase
    {
        private const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ViewVideoWindow/ui_ViewVideoWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;

        private ItemBaseData m_aItem;
        /// <summary>
        /// Bind flag from nPara2, sent unchanged as isBind.
        /// </summary>
        private int nBind;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiVideoLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strDesigner, TUiResourceType.EUi, false);

            m_iMoudlePlay.Master.LogicReConnect.EventDelegateDisConnect += Close;
            m_iMoudlePlay.EventChangingMap += Close;

            base.Open();
        }

        public override void Close()
        {
            m_iMoudlePlay.Master.LogicReConnect.EventDelegateDisConnect -= Close;
            m_iMoudlePlay.EventChangingMap -= Close;

            base.Close();
        }

        public string SourcePath
        {
            get
            {
                // Empty path when no item is set.
                if (m_aItem == null) { return ""; }
                return SourceData.GetSourcePath(m_aItem.para5);
            }
        }

        public int nDivCount
        {
            get
            {
                if (m_aItem == null)
                    return 0;
                return m_aItem.para8;
            }
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            AData<ItemBaseData>.Dict.TryGetValue(nPara1, out m_aItem);
            nBind = nPara2;
        }

        public bool Success(int nIdx)
        {
            if (m_aItem != null)
            {
                int nStart = System.Convert.ToInt32(m_aItem.para4);
                int nEnd = System.Convert.ToInt32(m_aItem.para8);
                // Inclusive range check: para4 3 and para8 5 accept 3, 4 and 5 and reject 6.
                return nIdx >= nStart && nIdx <= nEnd;
            }
            return false;
        }

        public void Submit(int nIdx)
        {
            if (m_aItem != null)
            {
                // With para3 "0" only an index in range is sent; any other value sends whatever
                // index was chosen.
                if (m_aItem.para3 == "0")
                {
                    if (Success(nIdx))
                    {
                        _Submit(nIdx);
                    }
                    else
                    {
                        // A wrong index returns before Close, so the window stays open for another
                        // try.
                        return;
                    }
                }
                else
                {
                    _Submit(nIdx);
                }
            }

            // Also reached when no item is set, which closes without sending anything.
            Close();
        }

        /// <summary>
        /// Expects m_aItem to be set; Submit only calls it after its null check.
        /// </summary>
        public void _Submit(int nIdx)
        {
            message.CRoleUseItem142 CRoleUseItem = new message.CRoleUseItem142();
            CRoleUseItem.itemId = m_aItem.iId;
            CRoleUseItem.isBind = nBind;
            CRoleUseItem.itemNum = 1;
            CRoleUseItem.bagType = ItemBaseData.GetBagType(m_aItem.iId);
            // The chosen index goes to the server as an extra parameter of the use-item message.
            CRoleUseItem.mParams.Add(nIdx);
            ATPackage.Instance.SendToServer(CRoleUseItem, CGameMaster.Instance.NetGame, null);
        }

        public string GetVideoTips(E_TipsType eTipsType)
        {
            if (m_aItem != null)
            {
                // para1 must hold exactly two comma-separated text ids, success first and failure
                // second; any other count returns null, and int.Parse throws if an entry is not a
                // number.
                string[] tipsArr = m_aItem.para1.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (tipsArr != null && tipsArr.Length == 2)
                {
                    if (eTipsType == E_TipsType.Succ)
                    {
                        return CTools.GetTextByStrID(int.Parse(tipsArr[0]));
                    }
                    else if (eTipsType == E_TipsType.Fail)
                    {
                        return CTools.GetTextByStrID(int.Parse(tipsArr[1]));
                    }
                }
            }
            // Also returned for tips types other than Succ and Fail.
            return null;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Video;
        }
    }

}
