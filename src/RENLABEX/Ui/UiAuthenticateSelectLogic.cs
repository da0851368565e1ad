/*
 * Logic for the dynasty selection window. Open queues the window and row prefabs, rebuilds the
 * list of dynasties whose open_or_not flag is 1, then shows the window, and Close empties that
 * list. Collected counts per dynasty come from LogicAntique on the shared CMoudlePlay, and
 * AnalyseParas keeps a dynasty id and a collection id passed in.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiAuthenticateSelectLogic : UiFrameViewLogic
    {
        public const string strAuthenticateSelectPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_SelectDynastyWindow/ui_Antique_SelectDynastyWindow.prefab";
        //单个朝代的控件路径
        public const string strAnthenticaterSelectListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_SelectDynastyWindow/Antique_SelectDynastyWindow_DynastyModel.prefab";

        private CMoudlePlay m_iMoudlePlay = null;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        private int m_nCollectId = 0;
        private int m_nDynastyId = 0;

        private List<AntiqueDynastyData> m_ltAntiqueDynasty;

        public UiAuthenticateSelectLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;            
        }

        public override void Open()
        {
            // A second Open while showing does nothing, so the list is not rebuilt.
            if (IsShowing)
            {
                return;
            }
            AddNeedResources(strAuthenticateSelectPath, TUiResourceType.EUi);

            //需要创建的模块控件路径
            AddNeedResources(strAnthenticaterSelectListModelPath, TUiResourceType.EPanel);

            GetAntiqueDynastyList();

            base.Open();
        }

        public List<AntiqueDynastyData> ltAntiqueDynasty
        {
            get { return m_ltAntiqueDynasty; }
        }

        //根据时代取得时代对象
        public void GetAntiqueDynastyList()
        {
            // A new list is built on each call. Ids 1 through Count are read, so the table must
            // hold consecutive ids starting at 1, and the result follows id order. Example: ids 1
            // to 4 with flags 1, 0, 1, 1 give dynasties 1, 3 and 4.
            m_ltAntiqueDynasty = new List<AntiqueDynastyData>();

            for (int i = 0; i < AData<AntiqueDynastyData>.Dict.Count; i++)
            {
                if (AData<AntiqueDynastyData>.Dict[i+1].open_or_not==1)
                {
                    m_ltAntiqueDynasty.Add(AData<AntiqueDynastyData>.Dict[i+1]);
                }
            }
        }

        //根据时代取得收集品已经收集了 的数量
        public int GetAntiqueCollectCount(E_YearsType eYearType)
        {          
            // The integer value of eYearType is passed as the dynasty id.
            return m_iMoudlePlay.LogicAntique.GetCurCountByDynsty((int)eYearType);
        }
        //根据等级取得总数量
        //目前策划需求不需要使用配置表里的总数量
        public int GetTotalCount(AntiqueDynastyData aData)
        {
            return 0;
        }

        public override void Close()
        {
            if (m_ltAntiqueDynasty != null && m_ltAntiqueDynasty.Count>0)
            {
                m_ltAntiqueDynasty.Clear();                
            }
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        public void OpenCollectPanel()
        {
           
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // After the base class handles the values, nPara1 is kept as the dynasty id and nPara2
            // as the collection id.
            base.AnalyseParas(nPara1, nPara2);
            m_nDynastyId = nPara1;
            m_nCollectId = nPara2;
        }
    }
}
