/*
 * Lists the trials and shows the trial score bar. Init casts the logic, registers a callback for
 * response ID 1373 that refreshes every item's ratio, subscribes RefreshScore to score updates,
 * and builds a DynamicTable of items from a prefab under listTable. ShowFinished fills item i from
 * trialInfos[i] and refreshes the score. If defaultOpenType is non-zero, it also opens that
 * trial's info. The score button sends the score message only after two checks pass. Release
 * unregisters the callback and the event and clears the table.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTrialListDesigner : NGUIDesignerBase
    {
        #region UI挂点

        [SerializeField, Tooltip("试炼项挂点")]
        private UITable listTable;

        [SerializeField, Tooltip("体力剩余")]
        private UILabel physicalLabel;

        [SerializeField, Tooltip("点数进度文本")]
        private UILabel scoreProgressLabel;

        [SerializeField, Tooltip("点数进度条")]
        private UIProgressBar scoreProgress;

        [SerializeField, Tooltip("祈灵按钮图片")]
        private RenlabexUISprite scoreBtnSprite;

        #endregion

        #region 事件挂点

        [Header("事件挂点")] [SerializeField, Tooltip("祈灵按钮点击事件")]
        private GameObject scoreBtnClickObj;

        #endregion

        private UiTrialListLogic m_logic;

        private DynamicTable<UiTrialListItem> trialListItems;

        public override void Init()
        {
            m_logic = UiLogic as UiTrialListLogic;
            // Registered with the same ID and handler that Release unregisters. Each matching
            // response refreshes the ratio on every list item.
            ATPackage.Instance.RegistResponseCallback<SUpdateTrialActiveValueMsg1371>(1373, HandleSOpenDoubleRatioResultMsg);
            m_logic.MoudlePlay.TrialLogic.OnTrialScoreUpdate += RefreshScore;
            // Items come from the prefab under listTable. OnItemInit points each new item's click
            // at OnClickItem.
            trialListItems = new DynamicTable<UiTrialListItem>(UiLogic,
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/BrokenArrayWindow_ListModel.prefab",
                listTable.transform, OnItemInit);

            ToolsForUI.AddClickEvent(scoreBtnClickObj, OnClickScoreBtn);
            base.Init();
        }

        private void HandleSOpenDoubleRatioResultMsg(SUpdateTrialActiveValueMsg1371 msg)
        {
            for (int i = 0; i < trialListItems.Count; i++)
            {
                trialListItems[i].RefreshRatio();
            }
        }

        public override void ShowFinished()
        {
            // The list and the score are refreshed before base.ShowFinished runs.
            RefreshTable();
            RefreshScore();
            // A non-zero defaultOpenType is cast to TrialType, and that trial's info view is
            // opened straight after the list is filled.
            if (m_logic.defaultOpenType != 0)
            {
                m_logic.ShowInfoLogic(m_logic.MoudlePlay.TrialLogic.GetTrialInfo((TrialType) m_logic.defaultOpenType));
            }

            base.ShowFinished();
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SUpdateTrialActiveValueMsg1371>(1373, HandleSOpenDoubleRatioResultMsg);
            m_logic.MoudlePlay.TrialLogic.OnTrialScoreUpdate -= RefreshScore;
            if (trialListItems != null)
            {
                trialListItems.Clear();
                trialListItems = null;
            }

            base.Release();
        }

        private void OnItemInit(UiTrialListItem item)
        {
            item.OnClickEvent = OnClickItem;
        }

        private void OnClickScoreBtn(GameObject go)
        {
            // The checks run in order. Any trial with a ratio above 1 shows one notice and stops,
            // and a score below max shows another. The message is sent only when neither applies,
            // so for example a score of 80 of 100 with all ratios at 1 stops at the second check.
            foreach (var info in m_logic.trialInfos)
            {
                if (info.ratio > 1)
                {
                    m_logic.MoudlePlay.ShowNotice(90100565);
                    return;
                }
            }
            int score = m_logic.MoudlePlay.TrialLogic.TrialScore;
            int max = m_logic.MoudlePlay.TrialLogic.TrialScoreMax;
            if (score < max)
            {
                m_logic.MoudlePlay.ShowNotice(90100564);
                return;
            }

            m_logic.MoudlePlay.TrialLogic.SendDoScoreMsg();
        }

        void OnClickItem(TrialInfo info)
        {
            m_logic.ShowInfoLogic(info);
        }

        private void RefreshTable()
        {
            var infos = m_logic.trialInfos;
            // Item i shows trialInfos[i]. The table is laid out once, after all items are set.
            for (int i = 0; i < infos.Length; i++)
            {
                trialListItems[i].SetItem(infos[i]);
            }
            listTable.Reposition();
        }

        void RefreshScore()
        {
            int score = m_logic.MoudlePlay.TrialLogic.TrialScore;
            int max = m_logic.MoudlePlay.TrialLogic.TrialScoreMax;
            if (scoreBtnSprite != null)
            {
                // The button stays gray until the score reaches max, which is the same condition
                // OnClickScoreBtn tests.
                scoreBtnSprite.gray = score < max;
            }

            if (scoreProgressLabel != null)
            {
                scoreProgressLabel.text = CTools.GetTextByStrID(90100566);
            }

            if (scoreProgress != null)
            {
                // The float cast keeps the division from being an integer one. For example, a
                // score of 30 with a max of 120 gives 0.25.
                scoreProgress.value = ((float) score) / max;
            }
        }

        [BomberUiMethodEditor]
        private void OnClickTips()
        {
            m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.E_HelpSpirit);
        }

        [BomberUiMethodEditor]
        private void OnClickPhysical()
        {
        }

        [BomberUiMethodEditor]
        private void OnClickClose()
        {
            UiLogic.Close();
        }
    }
}
