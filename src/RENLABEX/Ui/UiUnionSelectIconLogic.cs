/*
 * Runs the union icon picker pop-up. Open hooks two union events, asks the server for the unlocked
 * icon ids and fills the color list from config. The server reply reaches RefreshUnionIconList,
 * which rebuilds the icon list and passes it to the view through EventRefreshIconList. Confirming
 * a different icon checks union funds, asks the player to confirm, then sends the change. The
 * answer comes back through OnChangeUnionIconEvent, which forwards it and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Game;
using RENLABEX.DataTemplate;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    public class UiUnionSelectIconLogic:BomberUiLogicBase
    {
        private E_UnionIconChangeType m_openType;
        /// <summary>
        /// Holds the icon picked in OnClickSureBtn for the confirm callback. It is not cleared on
        /// Close.
        /// </summary>
        private CUnionIconInfo m_aIconInfo;
        private CMoudlePlay m_iMoudlePlay;

        private List<int> m_ltOpenIconIds;
        private  List<UnionIconState> m_ltUnionIconList;
        private List<UnionIconColorData> m_ltIconColorList; 

        public E_UnionIconChangeType OpenType
        {
            get { return m_openType;}
        }

        public List<int> OpenIconIds
        {
            get { return m_ltOpenIconIds; }
        }

        public List<UnionIconState> UnionIconListInfo
        {
            get { return m_ltUnionIconList; }
        }
        public List<UnionIconColorData> UnionIconColorListInfo
        {
            get { return m_ltIconColorList; }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionSelectIconLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        private const string const_strUnionIconWindowPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_BigFlagWindow.prefab";
        public const string const_strUnionIconBaseListmodelPath =@"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/BigFlagWindow_BigFlagModel.prefab";
        public const string const_strIconColorListModelPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/SurfaceMainWindow2_colorpalette_model.prefab";

        public override void Open()
        {
            // Opening a window that is already showing does nothing and leaves its handlers as
            // they are.
            if (IsShowing)
                return;

            AddNeedResources(const_strUnionIconWindowPath, TUiResourceType.EUi);
            AddNeedResources(const_strUnionIconBaseListmodelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strIconColorListModelPath, TUiResourceType.EPanel);
     
            m_iMoudlePlay.LogicUnion.EventChangeUnionIconInfo += OnChangeUnionIconEvent;
            m_iMoudlePlay.LogicUnion.EventRefreshUnionIconOpenIds += RefreshUnionIconList;
            // The request goes out after both handlers are hooked, so the reply reaches
            // RefreshUnionIconList. The color list is built locally and is ready before base.Open.
            m_iMoudlePlay.LogicUnion.SendRequestUnionIconOpenList();
            InitColorData();
            base.Open();
         
        }

        public delegate void DelegateRefreshIconList(List<UnionIconState> UnionIconList);
        public DelegateOnClickSure EventOnChangeUnionIconSure;
        public DelegateRefreshIconList EventRefreshIconList;

        void RefreshUnionIconList(List<int> ltopenids)
        {
            if (m_ltUnionIconList == null)
                m_ltUnionIconList = new List<UnionIconState>();

            m_ltUnionIconList.Clear();
            // Lists every config icon except those marked Hidden, in the table's enumeration
            // order. An icon whose id appears in ltopenids is marked unlocked. Afterwards
            // m_ltOpenIconIds is replaced by a copy of ltopenids.
            IEnumerator<KeyValuePair<int, UnionIconData>> t = LiteExtra.AData<UnionIconData>.Dict.GetEnumerator();
            while (t.MoveNext())
            {
                if (t.Current.Value != null)
                {
                    if (t.Current.Value.OpenState != (int)E_UnionIconOpenType.Hidden)
                    {
                      
                        UnionIconState iconstate = new UnionIconState();
                        iconstate.IconData = t.Current.Value;
                        if (ltopenids.Contains(t.Current.Value.iId))
                        {
                            iconstate.UnlockState = true;
                        }
                        else
                        {
                            iconstate.UnlockState = false;
                        }
                        m_ltUnionIconList.Add(iconstate);
                    }
                }
            }
            //覆盖已解锁ID列表
            if (m_ltOpenIconIds == null)
                m_ltOpenIconIds = new List<int>();

            m_ltOpenIconIds.Clear();
            m_ltOpenIconIds.AddRange(ltopenids);
            if (EventRefreshIconList != null)
            {
                EventRefreshIconList(m_ltUnionIconList);
            }
        }

        public void InitColorData()
        {
            if (m_ltIconColorList == null)
                m_ltIconColorList = new List<UnionIconColorData>();

            m_ltIconColorList.Clear();
            IEnumerator<KeyValuePair<int, UnionIconColorData>> t = LiteExtra.AData<UnionIconColorData>.Dict.GetEnumerator();
            while (t.MoveNext())
            {
                if (t.Current.Value != null)
                {
                    m_ltIconColorList.Add(t.Current.Value);
                }
            }
        }
        public CUnionIconInfo GetPlayerUnionIconInfo()
        {       
            return m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionIconInfo;
        }

        public void OnClickSureBtn(CUnionIconInfo info)
        {
            m_aIconInfo = info;
            // Equality comes from CUnionIconInfo.Equals. Choosing the icon the union already has
            // just closes the window, at no cost.
            if (m_aIconInfo.Equals(m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionIconInfo))
            {
                Close();
                return;
            }


            int changeIconCost = UnionConfigData.GetData().reviseicon_spend;
            // If funds are below reviseicon_spend, only a notice is shown. Otherwise an ask box
            // shows the cost through text 90090587, and the change is sent only from its confirm
            // callback.
            if (m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionMoney < changeIconCost)//公会资金是否充足
            {
                m_iMoudlePlay.ShowNotice(90095589);
                return;
            }
            else
            {
                string changeIconMoney = string.Format(LiteExtra.AData<TxtData>.Dict[90090587].Txt, changeIconCost.ToString());
                m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(changeIconMoney, OnSureChangeUnionIcon);
                return;
            }
        }

        private void OnSureChangeUnionIcon()
        {
            if (m_aIconInfo!=null)
            {
                m_iMoudlePlay.LogicUnion.SendChangeUnionIcon(m_aIconInfo);                
            }
        }

        public delegate void DelegateOnClickSure(CUnionIconInfo aIconInfo);
        public void OnChangeUnionIconEvent(CUnionIconInfo aIconInfo)
        {
            // The success notice is shown only when a listener is attached, but the window closes
            // either way.
            if (EventOnChangeUnionIconSure != null)
            {
                EventOnChangeUnionIconSure(aIconInfo);
                m_iMoudlePlay.ShowNotice(90090597);
            }
            Close();
        }

        
        public override void Close()
        {
            // Only EventOnChangeUnionIconSure is reset here, so EventRefreshIconList keeps its
            // listener across Close. The color list is not emptied and is rebuilt on the next
            // Open.
            EventOnChangeUnionIconSure = null;

            m_iMoudlePlay.LogicUnion.EventChangeUnionIconInfo -= OnChangeUnionIconEvent;
            m_iMoudlePlay.LogicUnion.EventRefreshUnionIconOpenIds -= RefreshUnionIconList;
            if (m_ltOpenIconIds != null)
                m_ltOpenIconIds.Clear();

            if (m_ltUnionIconList != null)
                m_ltUnionIconList.Clear();
            
            base.Close();
        }
    }

    /// <summary>
    /// One row of the picker: a config icon and whether the server reported it as unlocked.
    /// </summary>
    public class UnionIconState
    {
        public UnionIconData IconData;
        public bool UnlockState;//未解锁为false，已解锁为true
    }

}
