/*
 * Shows a panel for a download run by CGameMaster: a progress bar with a percent label, a row of
 * reward items read from GameConfigData, and one button whose visibility and label depend on the
 * progress, the downloading flag and m_eLebianAwardState. The designer only forwards Init,
 * ShowFinished, Release and Update to its serialized UiAheaddownloadPanel. Show wires the buttons,
 * builds the rewards and subscribes to three CGameMaster events, each of which recomputes the
 * button through RefreshDownloadBtnState. Release removes those handlers and the reward panels,
 * and between events Update repaints the progress bar on a timer.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    public class UiAheadDownloadDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Serialized sub-panel that holds all widgets and behaviour; every forwarding method below
        /// skips it when it is null.
        /// </summary>
        public UiAheaddownloadPanel panelData;

        public UiAheadDownloadDesigner()
            : base() { }

        public override    void Init()
        {
            // The base is initialised first, so the panel receives UiLogic only after base setup
            // has run.
            base.Init();
            if (null != panelData)
            {
                panelData.Init(UiLogic);
            }
        }

        public override void Release()
        {
            if (null != panelData)
            {
                // The panel is torn down before the base, while uiLogic can still remove its
                // reward items.
                panelData.Release();
            }

            base.Release();
        }

        public override void ShowFinished()
        {
            // Panel content is filled only once the base reports the show as finished, not in
            // Init.
            base.ShowFinished();

            if (null != panelData)
            {
                panelData.Show();
            }
        }

        void Update()
        {
            if (null != panelData)
            {
                // Forwards each frame to the panel's throttled progress refresh.
                panelData.Update();
            }
        }
    }

    [Serializable]
    public class UiAheaddownloadPanel 
    {
        public UILabel uiNoticeLabel;
        public UISlider uiProgress;
        public UILabel uiProgressText;
        public UITable uiRewardTable;

        public UnityEngine.GameObject uiDownloadBtn;
        public UILabel uiDownloadBtnText;
        public UnityEngine.GameObject uiCloseBtn;
        /// <summary>
        /// Set by Init; used to create and remove reward items and to close the window, so Init
        /// must run before Show or Release.
        /// </summary>
        BomberUiLogicBase uiLogic = null;

        /// <summary>
        /// Reward item panels created by SetAwardData, kept so Release can release each one and
        /// remove its GameObject.
        /// </summary>
        List<UiItemCommonPanel> itemList = new List<UiItemCommonPanel>();

        public UiAheaddownloadPanel()
        {
          
        }

        public void Init(BomberUiLogicBase logic)
        {
            uiLogic = logic;
        }

        public void Release()
        {
            // Each += in Show adds one handler and each -= here removes one, so Show and Release
            // are meant to run in pairs.
            CGameMaster.Instance.OnChange4GDownloadState -= OnChange4GDownloadState;
            CGameMaster.Instance.OnChangeNetworkType -= OnChangeNetworkType;
            CGameMaster.Instance.OnLebianDownloadFInish -= OnRefreshPanelState;

            for (int i = 0; i < itemList.Count; ++i)
            {
                itemList[i].Release();
                uiLogic.RemovePanel(itemList[i].gameObject);
            }

            itemList.Clear();
        }

        public void Show()
        {
            if (null != uiDownloadBtn)
            {
                UIEventListener.Get(uiDownloadBtn).onClick = OnClickDownloadBtn;
            }

            if (null != uiCloseBtn)
            {
                UIEventListener.Get(uiCloseBtn).onClick = OnCliclCLose;
            }

            if ( null != uiNoticeLabel)
            {
                uiNoticeLabel.text = CTools.GetTextByStrID(90100622);
            }

            CGameMaster.Instance.OnChange4GDownloadState += OnChange4GDownloadState;

            // The initial button state is computed here from the current progress and flag; later
            // changes arrive through the subscribed events.
            int nProgress = CGameMaster.Instance.GetLebianDownloadProgress();
            bool bDownload = CGameMaster.Instance.LebianDownloading;
            RefreshDownloadBtnState(nProgress, bDownload);


            SetAwardData();

            CGameMaster.Instance.OnLebianDownloadFInish += OnRefreshPanelState;
            CGameMaster.Instance.OnChangeNetworkType += OnChangeNetworkType;
        }

        void OnRefreshPanelState()
        {
            int nProgress = CGameMaster.Instance.GetLebianDownloadProgress();
            bool bDownload = CGameMaster.Instance.LebianDownloading;
            RefreshDownloadBtnState(nProgress, bDownload);
        }

        public void SetAwardData()
        {
            if (null != uiRewardTable)
            {
                // One item panel is built per configured award entry; a null array leaves the
                // table empty.
                ItemNeed[] aAward = GameConfigData.Get().fenbao_download_award_array;

                if (null !=  aAward)
                {
                    for (int i = 0; i < aAward.Length; ++i)
                    {
                         UnityEngine.GameObject item = uiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab", uiRewardTable.transform);
				
                        // If the prefab fails to load, that award is skipped, so itemList can hold
                        // fewer entries than aAward.
                        if (null != item)
					    {
                            UiItemCommonPanel panel = item.GetComponent<UiItemCommonPanel>();
						    panel.transform.localScale = UnityEngine.Vector3.one;
                            panel.EventOnSelected = OnClickSelectedItem;
                            panel.Init();
                            panel.Setup(aAward[i].nItemDataID, aAward[i].nNumber, false);
						    itemList.Add(panel);
					    }
                    }

                    // The table is laid out once, after all items are added.
                    uiRewardTable.Reposition();
                }
            }
        }

        void OnClickSelectedItem( UiItemCommonPanel panel)
        {
            // Opens the item tips window for the clicked item's model id, owned by this window's
            // uiLogic.
            CGameMaster.Instance.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(panel.CellData.Meta.aModelData.iId, uiLogic, null, false, true, false, false, 1);
        }

        void OnChangeNetworkType()
        {
            int nProgress = CGameMaster.Instance.GetLebianDownloadProgress();
            bool bDownload = CGameMaster.Instance.LebianDownloading;
            RefreshDownloadBtnState(nProgress, bDownload);
        }

        void OnChange4GDownloadState(bool bDownload)
        {
           // The downloading flag comes from the event argument instead of LebianDownloading,
           // while the progress is still read from CGameMaster.
           int nProgress = CGameMaster.Instance.GetLebianDownloadProgress();
           RefreshDownloadBtnState(nProgress, bDownload);
        }

        /// <summary>
        /// Four cases: below 100 and downloading hides the button; below 100 and idle shows it with
        /// the download text; 100 or more with E_LEBIAN_AWARD_NO_OBTAIN shows it with a second
        /// text; 100 or more with KLQ hides it. Any other award state leaves the button as it was.
        /// Every case then repaints the progress bar.
        /// </summary>
        void RefreshDownloadBtnState(int bProgress, bool bDownload)
        {
            if (bProgress < 100)
            {
                if (bDownload)
                {
                    if (null != uiDownloadBtn)
                    {
                        uiDownloadBtn.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (null != uiDownloadBtn)
                    {
                        uiDownloadBtn.gameObject.SetActive(true);
                    }

                    if (null != uiDownloadBtnText)
                    {
                        uiDownloadBtnText.text = CTools.GetTextByStrID(90190143);
                    }
                }
            }
            else
            {

               if (CGameMaster.Instance.m_eLebianAwardState == CGameMaster.E_LEBIAN_AWARD_STATE.E_LEBIAN_AWARD_NO_OBTAIN)
                {
                    if (null != uiDownloadBtn)
                    {
                        uiDownloadBtn.gameObject.SetActive(true);
                    }

                    if (null != uiDownloadBtnText)
                    {
                        uiDownloadBtnText.text = CTools.GetTextByStrID(90190144);
                    }
                }
               else if (CGameMaster.Instance.m_eLebianAwardState == CGameMaster.E_LEBIAN_AWARD_STATE.KLQ)
                {
                    if (null != uiDownloadBtn)
                    {
                        uiDownloadBtn.gameObject.SetActive(false);
                    }
                }
            }
            


            RefreshProgress();
        }

        /// <summary>
        /// Below 100 while idle, the click starts the download, hides the button and closes the
        /// window; below 100 while downloading it does nothing; at 100 or more it sends the award
        /// request and hides the button.
        /// </summary>
        void OnClickDownloadBtn(UnityEngine.GameObject go)
        {
            int nProgress = CGameMaster.Instance.GetLebianDownloadProgress();
            bool bDownload = CGameMaster.Instance.LebianDownloading;

            if (nProgress < 100)
            {
                if (bDownload)
                {
                }
                else
                {
                    CGameMaster.Instance.LebianOpenDownload();

                    if (null != uiDownloadBtn)
                    {
                        uiDownloadBtn.gameObject.SetActive(false);
                    }

                    uiLogic.Close();
                }
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.SendGetLebianAwareMsg();

                {
                    if (null != uiDownloadBtn)
                    {
                        uiDownloadBtn.gameObject.SetActive(false);
                    }
                }
            }


            // The flag is read again because LebianOpenDownload may have changed it, but the
            // progress read before the click is reused.
            bool bReDownload = CGameMaster.Instance.LebianDownloading;
            RefreshDownloadBtnState(nProgress, bReDownload);
        }

        void OnCliclCLose(UnityEngine.GameObject go)
        {
            if (null != uiLogic)
            {
                uiLogic.Close();
            }
        }

        void RefreshProgress()
        {
            int nProgress = CGameMaster.Instance.GetLebianDownloadProgress();
            // Negative progress is shown as 0, for example -5 gives slider 0 and text "0%"; values
            // above 100 are not clamped.
            if (nProgress < 0)
            {
                nProgress = 0;
            }

            if ( null != uiProgress)
            {
                // Maps percent to the slider's 0..1 range, for example 37 gives 0.37 and the text
                // "37%".
                uiProgress.sliderValue = (nProgress * 1.0f / 100.0f);
            }

            if ( null != uiProgressText)
            {
                uiProgressText.text = nProgress + "%";
            }
        }
        /// <summary>
        /// Seconds accumulated since the last progress repaint; reset to 0 each time it passes 0.3.
        /// </summary>
        float m_nBeginTime = 0.0f;
        public void Update()
        {
            m_nBeginTime += UnityEngine.Time.deltaTime;
            // Throttles the repaint to about three times a second instead of every frame;
            // event-driven refreshes happen separately.
            if (m_nBeginTime > 0.3f)
            {
                m_nBeginTime = 0.0f;
                RefreshProgress();
            }
        }
    }
}
