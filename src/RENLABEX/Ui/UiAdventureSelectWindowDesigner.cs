/*
 * Builds the adventure selection window from the config string adventure_list. Init splits it on
 * commas and turns each "menu:texture:text" part into an AdventureSelect record. ShowFinished
 * destroys any earlier pages, then creates one page GameObject for every three entries under
 * uiTable, each 1280 units to the right of the last. It places one card prefab per entry on its
 * page and wires the card up with UiLogic, Init and then SetData. The UICenterOnChild on uiTable
 * reports the centred page to Center, which lights the matching page dot. The close button and the
 * cards all close through the same UiCommonSelectWindowLogic.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAdventureSelectWindowDesigner : NGUIDesignerBase
    {
        #region 界面组件
        [SerializeField, Header("ScrollView")]
        public UIScrollView uiScrollView;
        [SerializeField, Header("列表挂点")]
        public GameObject uiTable;
        [SerializeField, Header("页面点")]
        public GameObject[] uiArrImgSelect;
        [SerializeField, Header("关闭")]
        public GameObject uiClose;
    
        #endregion
        #region 变量

        UiCommonSelectWindowLogic m_aLogic;
        List<AdventureSelect> m_arrAdventureSelectData;
        List<GameObject> m_arrObj;
        List<UiAdventureSelectPanel> m_arrAdventureSelectPanel;
        UICenterOnChild m_aUICenterOnChild;
        /// <summary>
        /// The start value differs from the first page index, so the first Center call always
        /// updates the dots.
        /// </summary>
        int CurIndex = -10;

        /// <summary>
        /// One parsed entry of the adventure list, handed to a card's SetData.
        /// </summary>
        public class AdventureSelect
        {
            public MeunButtonData m_aMeunButtonData;
            public int m_aTextureID;
            public int m_aTxtID;
            /// <summary>
            /// Expects exactly three colon-separated numbers. For "79000025:5:7" it gets menu
            /// button 79000025 (if that ID is in the table), texture 5 and text 7. Any other part
            /// count leaves the fields as null, 0 and 0. int.Parse throws on a part that is not a
            /// number.
            /// </summary>
            public AdventureSelect(string arrTxt)
            {
                string[] id = arrTxt.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (id.Length == 3)
                {
                    // An unknown menu ID leaves m_aMeunButtonData null, and the card then shows
                    // the entry as unavailable.
                    if (AData<MeunButtonData>.Dict.ContainsKey(int.Parse(id[0])))
                        this.m_aMeunButtonData = AData<MeunButtonData>.Dict[int.Parse(id[0])];
                    this.m_aTextureID = int.Parse(id[1]);
                    this.m_aTxtID = int.Parse(id[2]);
                }
            }
        }



        #endregion
        #region 函数
        public override void Init()
        {
            base.Init();
            m_aLogic = (UiCommonSelectWindowLogic)this.UiLogic;
            if (uiClose != null)
            {
                UIEventListener.Get(uiClose).onClick = CloseUI;
            }
            if (uiTable != null)
            {
                m_aUICenterOnChild = uiTable.GetComponent<UICenterOnChild>();
            }
            if (m_aUICenterOnChild != null)
            {
                // Center runs each time the scroll view snaps a page to the centre.
                m_aUICenterOnChild.onCenter += Center;
            }
            string idList = GameConfigData.Get().adventure_list;
            m_arrAdventureSelectData = new List<AdventureSelect>();
            m_arrObj = new List<GameObject>();
            m_arrAdventureSelectPanel = new List<UiAdventureSelectPanel>();
            if (!string.IsNullOrEmpty(idList))
            {
                // Empty parts, such as the gap in "a,,b", are dropped, so every remaining part
                // becomes one entry.
                string[] arrStrs = idList.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < arrStrs.Length; i++)
                {
                    AdventureSelect aAdventureSelect = new AdventureSelect(arrStrs[i]);
                    m_arrAdventureSelectData.Add(aAdventureSelect);
                }
            }
        }

        void Center(GameObject centeredObject)
        {
            // onCenter can fire again for the page that is already centred. Returning early skips
            // redrawing the dots.
            if (CurIndex == m_aUICenterOnChild.mCurIndex)
            {
                return;
            }
            CurIndex = m_aUICenterOnChild.mCurIndex;
            for (int i = 0; i < uiArrImgSelect.Length; i++)
            {
                if (uiArrImgSelect[i] != null)
                {
                    uiArrImgSelect[i].gameObject.SetActive(false);
                }
            }
            // Needs one dot in uiArrImgSelect for each page index that mCurIndex can report.
            uiArrImgSelect[CurIndex].gameObject.SetActive(true);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Clears the pages from an earlier show, so showing the window again does not stack
            // duplicate cards.
            if (m_arrObj != null)
            {
                for (int i = 0; i < m_arrObj.Count; i++)
                {
                    if (m_arrObj[i] != null)
                    {
                        Destroy(m_arrObj[i]);
                    }
                }
                m_arrObj.Clear();
            }
            int num = m_arrAdventureSelectData.Count;
            int num2 = 0;
            // The page count is the number of entries divided by three, rounded up. For 7 entries,
            // 7/3 is 2 with remainder 1, giving 3 pages.
            if(num%3==0)
            {
                num2 = num / 3;
            }
            else
            {
                num2 = num / 3 + 1;
            }
            for (int i = 0; i < num2; i++)
            {
                GameObject aGameObject = new GameObject();
                aGameObject.transform.parent = uiTable.transform;
                aGameObject.transform.localPosition = new Vector3(i*1280, 0, 0);
                aGameObject.transform.localScale = new Vector3(1, 1, 1);
                if(m_arrObj == null)
                {
                    m_arrObj = new List<GameObject>();
                }
                // Pages take the table's layer, so the cards under them are drawn with the scroll
                // view.
                aGameObject.layer = uiTable.layer;
                m_arrObj.Add(aGameObject);
            }

            for (int i = 0; i < m_arrAdventureSelectData.Count; i++)
            {
                // Entry i goes on page i/3: entries 0 to 2 on page 0, entries 3 to 5 on page 1,
                // and so on.
                GameObject aPanel = m_aLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_AdventureSelectWindow/AdventureSelectWindow_Model.prefab", m_arrObj[i/3].transform);
                if(m_arrAdventureSelectPanel == null)
                {
                    m_arrAdventureSelectPanel = new List<UiAdventureSelectPanel>();
                }
                // A partly filled last page is spaced on its own. One card sits at x 0. Two cards
                // sit at -250 and 250, because i%3 is 0 and then 1.
                if ((i/3 == num2-1)&&num%3!=0)
                {
                    if (num % 3 == 1)
                    {
                        aPanel.transform.localPosition = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        aPanel.transform.localPosition = new Vector3(-250 + (i % 3)*500 , 0, 0);
                    }
                }
                else
                {
                    // A full page places its three cards at x -415, 0 and 415.
                    aPanel.transform.localPosition = new Vector3(-415 + (i % 3) * 415, 0, 0);
                }
            
                aPanel.transform.localScale = new Vector3(1,1,1);
                UiAdventureSelectPanel aAdventureSelectPanel = aPanel.GetComponent<UiAdventureSelectPanel>();
                // UiLogic must be set before Init, because the card casts it there. Init must run
                // before SetData, which uses the logic and red point that Init fetches.
                aAdventureSelectPanel.UiLogic = this.UiLogic;
                aAdventureSelectPanel.Init();
                aAdventureSelectPanel.SetData(m_arrAdventureSelectData[i]);
            }
        }

        void CloseUI(GameObject go)
        {
            m_aLogic.Close();
        }

        public override void Release()
        {
            base.Release();
            // Destroying each page also destroys the cards parented under it.
            if (m_arrObj != null)
            {
                for (int i = 0; i < m_arrObj.Count; i++)
                {
                    if (m_arrObj[i] != null)
                    {
                        Destroy(m_arrObj[i]);
                    }
                }
            }
        }
        #endregion
    }
}
