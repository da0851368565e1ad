/*
 * Keeps the data behind a window that shows property totals, built from a list of server message
 * entries. OpenUI first fills CBingYongShowInfo from those entries and the player's career type,
 * then Open registers the window and panel prefabs before the base class opens. BingYongPropInfo
 * adds up each property id across all entries, and it scores every entry on its own through
 * CTools.GetGsValueByProperty. Close drops the info object, so each new opening starts from an
 * empty one.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;
using UnityEngine.EventSystems;
namespace RENLABEX.Ui
{
    public class UiBingYongAllProPertyLogic:BomberUiLogicBase
    {
        const string m_strBingYong_PropertyWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_PropertyWindow.prefab";
        public const string strBingYong_UnLockProp  = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_PropertyModel.prefab";

        BingYongPropInfo m_aCBingYongShowInfo;
        public BingYongPropInfo CBingYongShowInfo
        {
            get 
            {
                if (m_aCBingYongShowInfo == null)
                {
                    m_aCBingYongShowInfo = new BingYongPropInfo();
                }
                return m_aCBingYongShowInfo;
            }
        }

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiBingYongAllProPertyLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }
        public override void Open()
        {
            AddNeedResources(m_strBingYong_PropertyWindow, TUiResourceType.EUi, false);
            AddNeedResources(strBingYong_UnLockProp, TUiResourceType.EPanel, false);
            base.Open();
        }
        public override void Close()
        {
                        // Setting the field to null makes the CBingYongShowInfo getter build a
                        // fresh instance on next access, so old totals do not carry over.
                        m_aCBingYongShowInfo = null;
            base.Close();
        }

        public void OpenUI(List<message.BingYongPropInfo> lists)
        {
            // The data must be filled before Open so the window sees it when the base class shows
            // it; the career type decides how properties are scored.
            CBingYongShowInfo.SetBingYongData(lists, m_iMoudlePlay.RoleInfo.CareerType);
            Open();
        }

    }

    public class BingYongPropInfo
    {
        List<IdAndIntValue> m_ltBingYongPower;
        public List<IdAndIntValue> ltBingYongPower
        {
            get { return m_ltBingYongPower; }
        }

        Dictionary<int, int> m_dicBingYongAllProp;
        public Dictionary<int, int> DicBingYongAllProp
        {
            get { return m_dicBingYongAllProp; }
        }
	
        public BingYongPropInfo()
        {
            m_dicBingYongAllProp = new Dictionary<int, int>();
            m_ltBingYongPower = new List<IdAndIntValue>();
        }
        /// <summary>
        /// Both collections are cleared first, so each call replaces earlier data instead of adding
        /// to it. For entries A {1:10, 2:5} and B {1:3}, DicBingYongAllProp becomes {1:13, 2:5} and
        /// ltBingYongPower holds two items, A.id and B.id, each with that entry's own score.
        /// </summary>
        public void SetBingYongData(List<message.BingYongPropInfo> lis, int career)
        {
            m_dicBingYongAllProp.Clear();
            m_ltBingYongPower.Clear();
            for(int i=0;i<lis.Count;i++)
            {
                Dictionary<int, float> temp = new Dictionary<int, float>();
                for (int n = 0; n < lis[i].propValue.Count; n++)
                {
                    // Dictionary.Add throws if one entry lists the same propId twice; repeats
                    // across different entries are summed in the total below instead.
                    temp.Add(lis[i].propValue[n].propId, (float)lis[i].propValue[n].propVal);

                    if (m_dicBingYongAllProp.ContainsKey(lis[i].propValue[n].propId))
                    {
                        m_dicBingYongAllProp[lis[i].propValue[n].propId] += lis[i].propValue[n].propVal;
                    }
                    else
                    {
                        m_dicBingYongAllProp.Add(lis[i].propValue[n].propId, lis[i].propValue[n].propVal);
                    }

                }
                IdAndIntValue temp1 = new IdAndIntValue();
                temp1.nID = lis[i].id;
                // The float score is cast to int, which drops the fraction toward zero.
                temp1.nValue = (int)CTools.GetGsValueByProperty(temp, career);
                m_ltBingYongPower.Add(temp1);
            }
        }
    }

}
