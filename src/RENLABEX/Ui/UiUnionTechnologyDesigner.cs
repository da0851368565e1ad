/*
 * Drives the union technology donation panel. Init takes the shared UI logic, subscribes to its
 * contribution-success event and wires the close button. ShowFinished fills the remaining-count
 * label and binds each donation item to its config row. Release tears the items and the event
 * subscription down. A donation click goes from an item's OnClickItem callback through
 * OnClickTheStudy to the logic's OnClickContribute. When the logic later raises
 * ContributeSuccessRefresh, the matching item plays its success effect and the count label is read
 * again.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiUnionTechnologyDesigner : NGUIDesignerBase
    {
        //////////////////////////////////////////////////////////////////////////
        //界面
        [SerializeField][Header("剩余次数")]UILabel m_uiLeftCount;
        [SerializeField][Header("关闭按键")]GameObject m_objClose;
        [SerializeField][Header("灵币捐献遮罩")]GameObject m_objCover;
        UiUnionTechnologyLogic mlogic;
        [SerializeField][Header("捐献模板")]UiunionStudyTecItemPanel[] allTheStudyItem=new UiunionStudyTecItemPanel[3];
        public UiUnionTechnologyDesigner()
        {
        }
        public override void Init()
        {
            // mlogic must be set before InitTheEvent runs, because InitTheEvent does nothing while
            // mlogic is null.
            mlogic=(UiUnionTechnologyLogic)UiLogic;
            InitTheEvent(true);
            base.Init();
        }
        public override void ShowFinished()
        {
            InitTheDesigenr();
            base.ShowFinished();
        }
        public override void Release()
        {
            for (int t = 0; t < allTheStudyItem.Length;t++ )
            {
                if (allTheStudyItem[t]!=null)
                {
                    allTheStudyItem[t].Release();
                }
            }
            // The items are released first, then the success event is detached, so a later
            // broadcast does not reach this released panel.
            InitTheEvent(false);
            base.Release();
        }
       void  InitTheEvent(bool isListening)
        {
            if (mlogic!=null)
            {
                if (isListening)
                {
                    mlogic.ContributeSuccessRefresh+=HandleContributeSuccessRefresh;
                    ToolsForUI.AddClickEvent(m_objClose,OnClickClose);
                }
                else
                {
                    mlogic.ContributeSuccessRefresh-=HandleContributeSuccessRefresh;
                }
            }
        }
        void InitTheDesigenr()
        {
            SetLabelText(m_uiLeftCount, mlogic.MoudlePlay.LogicUnion.UnionTechStudy.TheLeftStudyCounts.ToString());
            // Items are bound only when the config's technical_study row count equals the number
            // of serialized slots. On a mismatch none of them is initialised, and they keep
            // whatever they showed before.
            if (UnionConfigData.GetData().technical_study.Length==allTheStudyItem.Length)
            {
               for(int c=0;c<allTheStudyItem.Length;c++)
               {
                   allTheStudyItem[c].UiLogic=UiLogic;
                   allTheStudyItem[c].Init();
                   // Each item gets a 1-based index as well as its row, so slot 0 gets 1 and slot
                   // 2 gets 3.
                   allTheStudyItem[c].SetData(UnionConfigData.GetData().technical_study[c], c + 1);
                   allTheStudyItem[c].OnClickItem=OnClickTheStudy;
               }
            }
            // The cover is shown while the dragon vein activity is closed and hidden while it is
            // open.
            CTools.SetActive(m_objCover, !CGameMaster.Instance.MoudlePlay.LogicUnionDragonVein.IsDragonVeinActivityOpen);
        }
        /// <summary>
        /// Only the first non-null item whose type equals the broadcast type shows the effect. The
        /// count label is refreshed even when no item matches.
        /// </summary>
        void HandleContributeSuccessRefresh(int  type)
        {
            for (int j = 0; j < allTheStudyItem.Length;j++ )
            {
                if (allTheStudyItem[j] != null)
                {
                    if (allTheStudyItem[j].type == type)
                    {
                        allTheStudyItem[j].ShowSuccessEffect();
                        break;
                    }
                  
                }
            }
            SetLabelText(m_uiLeftCount, mlogic.MoudlePlay.LogicUnion.UnionTechStudy.TheLeftStudyCounts.ToString());
        }
        void OnClickTheStudy(int _type)
        {
            mlogic.OnClickContribute(_type);
        }
        void OnClickClose(GameObject go)
        {
            mlogic.Close();
        }
    }
}
