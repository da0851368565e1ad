/*
 * Drives the mail inbox screen: Init subscribes to mail events on the logic object and requests
 * the mail list. When the list arrives, a pooled scrolling list rebuilds its cells through
 * MailSetupObj and the first mail is selected. Showing a mail fills the sender, title, body, total
 * and unread counts, rebuilds the attachment cells from six item lists and sets the pick button's
 * gray state and text. Button clicks go to the logic object. A text-layout part splits text into
 * plain and URL segments and lays them out as wrapped labels, using positionX/positionY as a
 * running cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    //邮件
    [BomberUiPanelEditor]
    public class UiMailPanel : NGUIPanelBase
    {
        /// <summary>
        /// Drives the scrolling mail list; Init points its EventSetupObj at MailSetupObj, and its
        /// CellQueue supplies cells that can be reused.
        /// </summary>
        [SerializeField][Header("邮件滑动")] private RENLABEXListControl m_aMailRENLABEXListControl;           //邮件滑动
        [SerializeField] private UIScrollView m_aMailListScroll;                                     //邮件滑动
        [SerializeField] private Transform m_mailTransContainer;                                    //邮件滑动

        [SerializeField] private UILabel m_aMailSender;                                             //邮件发送者
        [SerializeField] private UILabel m_aMailTitle;                                              //邮件标题
        /// <summary>
        /// One segment produced by ParseSymbol: the text and whether ShowSymbol renders it as a
        /// plain label or as a clickable URL.
        /// </summary>
        public class LabelType
        {
            public string info;
            public InfoType type;
            public LabelType(string text, InfoType tp)
            {
                info = text;
                type = tp;
            }
        }
        /// <summary>
        /// Rendering kind of a LabelType segment; ShowSymbol switches on it.
        /// </summary>
        public enum InfoType : int
        {
            Text = 0,
            Url = 1
        }
        [SerializeField] private UILabel m_aMailContent;                                            //邮件内容
        [SerializeField] private UILabel m_aMailCount;                                              //邮件数目
        [SerializeField] private UILabel m_aMailNoReadCount;                                        //未读数目
        [SerializeField] private UITable m_aMailAttachmentTabel;                                    //邮件附件自动格子
        [SerializeField] private UIScrollView m_aMailAttachmentListScroll;                          //邮件附件自动格子
        /// <summary>
        /// Parent under which OnShowMailContentInfo creates one attachment panel per attached item.
        /// </summary>
        [SerializeField] private Transform m_mailAttachmentTransContainer;                          //邮件附件canvas挂载点
        [SerializeField] private UIPanel m_aScrollViewPanel;                                        //刷新奖励物品要重置坐标
        [SerializeField] private GameObject m_aAnchor;                                              //刷新奖励物品要重置坐标
        [SerializeField] private UILabel m_aPickOneMailLabel;                                       //单领取按钮文本

        [SerializeField][Header("领取按钮")] private GameObject m_objPickOneMail;                     //单个领取
        [SerializeField][Header("领取按钮的背景图")] private RenlabexUISprite m_objPickOneMailIcon;        //单个领取图标
        [SerializeField][Header("一键领取")] private GameObject m_objOneKeyPickMail;                  //一键领取
        [SerializeField][Header("一键删除")] private GameObject m_objOneKeyDeleteMail;                //一键删除
        [SerializeField][Header("一键领取的按钮背景图")] private RenlabexUISprite m_uiBtnOneKeyPickIcon;        //单个领取图标


        /// <summary>
        /// Mail content panels cleared through ToolsForUI.ClearPanelList; the list cells themselves
        /// come from MailSetupObj and are not added here.
        /// </summary>
        private List<UiMailContentPanel> m_ltMailList;
        /// <summary>
        /// Attachment panels of the mail currently shown; cleared and refilled by every
        /// OnShowMailContentInfo call.
        /// </summary>
        private List<UiMailAttachmentPanel> m_ltMailAttachmentList;
        /// <summary>
        /// Backs the list cells: MailSetupObj indexes it by cell index, so it must hold at least as
        /// many entries as the count passed to RefreshCellCount. It is replaced by reference with
        /// the list received from the event.
        /// </summary>
        private List<RENLABEX.Game.CLogicMail.MailInfoData> m_arrMailInfoList = new List<RENLABEX.Game.CLogicMail.MailInfoData>();
        /// <summary>
        /// Taken from UiLogic in Init and set to null in Release; handlers that check it do nothing
        /// after Release.
        /// </summary>
        private UiFriendMainLogic m_iUiLogic;


        /// <summary>
        /// Shown while there is mail and hidden when there is none, by HideDetailParts;
        /// m_ObjNoMailTip is toggled the opposite way.
        /// </summary>
        [SerializeField][Header("没有邮件需要隐藏的对象")]
        private GameObject[] m_arrHideObjs;

        [SerializeField][Header("邮件说明ScrollView")]
        private UIScrollView m_aMailDescription;

        [SerializeField][Header("没有邮件时的提示")]
        private GameObject m_ObjNoMailTip;
        const int const_MaxBufferCount = 2;

        /// <summary>
        /// Prefab that CreateTextLabel instantiates when no cached label is available; it must
        /// carry a UILabel component.
        /// </summary>
        [SerializeField][Header("label预制体")]
        public GameObject Label;
        /// <summary>
        /// Parent for created text labels; when it is unassigned, CreateTextLabel uses this panel's
        /// transform.
        /// </summary>
        [SerializeField][Tooltip("邮件内容挂点")]
        private Transform m_trsChatRoot;

        /// <summary>
        /// Url正则表达式
        /// </summary>
        public const string strUrl = @"(https?|ftp|file)://[-A-Za-z0-9+&@#/%?=~_|!:,.;]+[-A-Za-z0-9+&@#/%=~_|]";

        /// <summary>
        /// X at which every wrapped line starts (through WordSide and Reset). Because it is
        /// negative, GetWidgetWidth adds twice its size: 545 - (-10 * 2) = 565.
        /// </summary>
        private const int SIDE_SPACE = -10;
        /// <summary>
        /// Cell Height
        /// </summary>
        private int cellHeight = 36;
        /// <summary>
        /// Max Line Width
        /// </summary>
        private int MaxLineWidth = (638 - 93);

        
        /// <summary>
        /// Y of the first text line; each wrap lowers positionY by cellHeight (36), so the third
        /// line sits at 2 - 72 = -70.
        /// </summary>
        const int INIT_Y = 2;

        /// <summary>
        /// Running layout cursor: CreateTextLabel advances positionX by each label's width and
        /// moves it back to WordSide on a wrap. Its start value equals SIDE_SPACE.
        /// </summary>
        int positionX = -10;//坐标X变量
        int positionY = INIT_Y;//坐标Y变量

        /// <summary>
        /// 当前显示
        /// </summary>
        private List<UILabel> labelCur;
        /// <summary>
        /// Labels parked for reuse; CreateTextLabel takes from the front, while Reset moves current
        /// labels here and then destroys every entry, so the list is empty after Reset.
        /// </summary>
        private List<UILabel> labelCaches;
        /// <summary>
        /// Segments built by ParseSymbol for the text being laid out; Reset clears them, so
        /// SetContent renders only its own text.
        /// </summary>
        private List<LabelType> list;//信息类型-
        public override void Init()
        {
            base.Init();
            // Created lazily, so a second Init keeps the existing lists and their labels.
            if (labelCaches == null)            labelCaches = new List<UILabel>();    
            if (list == null)                   list = new List<LabelType>();         
            if (labelCur == null)               labelCur = new List<UILabel>();

            if (this.UiLogic != null)
            {
                m_iUiLogic = (UiFriendMainLogic)this.UiLogic;
                // Each handler is removed before it is added, so repeated Init calls do not
                // subscribe twice; removal works with a new delegate instance because delegate
                // equality compares target and method.
                m_iUiLogic.MoudlePlay.LogicMail.EventReceiveMailInfo -= new CLogicMail.DelegateReceiveMailInfo(OnReceiveMailInfoList);
                m_iUiLogic.MoudlePlay.LogicMail.EventReceiveMailInfo += new CLogicMail.DelegateReceiveMailInfo(OnReceiveMailInfoList);
                m_iUiLogic.MoudlePlay.LogicMail.EventShowMailContentInfo -= new CLogicMail.DelegateShowMailContentInfo(OnShowMailContentInfo);
                m_iUiLogic.MoudlePlay.LogicMail.EventShowMailContentInfo += new CLogicMail.DelegateShowMailContentInfo(OnShowMailContentInfo);
                m_iUiLogic.EventShowMailContentInfo -= new UiFriendMainLogic.DelegateShowMailContentInfo(OnShowMailContentInfo);
                m_iUiLogic.EventShowMailContentInfo += new UiFriendMainLogic.DelegateShowMailContentInfo(OnShowMailContentInfo);
                
            }
            

            ToolsForUI.AddClickEvent(m_objOneKeyPickMail, this.OneKeyPickAllMail);
            ToolsForUI.AddClickEvent(m_objOneKeyDeleteMail, this.OneKeyDeleteMail);
            ToolsForUI.AddClickEvent(m_objPickOneMail, this.PickMail);
            // Blanks the detail view and shows the no-mail tip until OnReceiveMailInfoList
            // supplies data.
            setMailContentNull();
            //初始化回调
            if (m_aMailRENLABEXListControl != null)
            {
                // Set before the mail list is requested, because the list control builds every
                // cell through this callback.
                m_aMailRENLABEXListControl.EventSetupObj = MailSetupObj;
            }
            // Requested last, after the handlers and the cell callback are in place.
            if (m_iUiLogic != null) m_iUiLogic.MoudlePlay.LogicMail.GetMailInfos();
        }
        
        /// <summary>
        /// Builds the cell for index nIndex. It reuses a queued cell when CellQueue has one,
        /// otherwise it creates one from the prefab under the list control, then binds it to
        /// m_arrMailInfoList[nIndex]. The prefab must carry UiMailContentPanel, and nIndex must be
        /// below the length of that list.
        /// </summary>
        private GameObject MailSetupObj(int nIndex)
        {
            GameObject objBullet = null;
            if (m_aMailRENLABEXListControl != null && m_aMailRENLABEXListControl.CellQueue.Count > 0)
            {
                objBullet = m_aMailRENLABEXListControl.CellQueue.Dequeue();
            }
            if (objBullet == null)
            {
                objBullet = this.m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_EmailWindow/EmailWindow_email.prefab", m_aMailRENLABEXListControl.transform);
            }
            if (objBullet != null)
            {
                UiMailContentPanel aBulletPanel = objBullet.GetComponent<UiMailContentPanel>();
                aBulletPanel.Init(m_iUiLogic, this.m_arrMailInfoList[nIndex]);
            }
            return objBullet;
        }
        public override void Release()
        {
            // Laid-out text labels are reset first; when there is no logic object, the method
            // returns early without calling base.Release.
            Reset();
            if (m_iUiLogic == null) return;
            m_iUiLogic.MoudlePlay.LogicMail.EventReceiveMailInfo -= new CLogicMail.DelegateReceiveMailInfo(OnReceiveMailInfoList);
            m_iUiLogic.MoudlePlay.LogicMail.EventShowMailContentInfo -= new CLogicMail.DelegateShowMailContentInfo(OnShowMailContentInfo);
            m_iUiLogic.EventShowMailContentInfo -= new UiFriendMainLogic.DelegateShowMailContentInfo(OnShowMailContentInfo);
            if (m_aMailRENLABEXListControl != null)
            {      
                // Runs while m_iUiLogic is still set, because OnReleasePanel removes each cell
                // through it; the field is cleared only afterwards.
                m_aMailRENLABEXListControl.Release(OnReleasePanel);
            }
            m_iUiLogic = null;
            base.Release();
        }
        /// <summary>
        /// Called for each cell the list control releases: the cell's UiMailContentPanel is
        /// released and its object is removed through the logic object. Reset here affects only
        /// this panel's text labels.
        /// </summary>
        private void OnReleasePanel(GameObject aObj)
        {
            Reset();
            UiMailContentPanel aBulletPanel = aObj.GetComponent<UiMailContentPanel>();
            if (aBulletPanel != null)
            {
                aBulletPanel.Release();
            }
            m_iUiLogic.RemovePanel(aObj);
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
        }


        /// <summary>
        /// Handles a new mail list: it swaps in the data, releases the old cells and resizes and
        /// refreshes the list control so that MailSetupObj rebuilds the cells. An empty list clears
        /// the detail view; otherwise the detail parts are shown and the first mail is selected.
        /// </summary>
        private void OnReceiveMailInfoList(List<RENLABEX.Game.CLogicMail.MailInfoData> mailInfoList)
        {
            if (m_aMailRENLABEXListControl != null)
            {
                // Assigned before RefreshCellCount so that MailSetupObj indexes the new data.
                m_arrMailInfoList = mailInfoList;

                m_aMailRENLABEXListControl.Release(OnReleasePanel);

                m_aMailRENLABEXListControl.RefreshCellCount(mailInfoList.Count);
                m_aMailRENLABEXListControl.Refresh();
            }
            else
            {
                setMailContentNull();
                return;
            }


            // Example: an empty list leaves zero cells, then the labels are blanked, the counts
            // read "0" and the no-mail tip appears.
            if (mailInfoList == null || mailInfoList.Count == 0)
            {
                setMailContentNull();
                return;
            }
            HideDetailParts(false);
            
            ToolsForUI.ClearPanelList(ref this.m_ltMailList, this.m_iUiLogic);
            
            this.m_ltMailList = new List<UiMailContentPanel>();

            // Selects mail index 0; displaying it comes back through the EventShowMailContentInfo
            // subscription to OnShowMailContentInfo.
            m_iUiLogic.ShowMailContentInfo(mailInfoList[0]);
            // Grays the one-key pick button when no mail has unclaimed attachments.
            UpdateMailOneKeyPick();
        }
        /// <summary>
        /// Fills the detail view for mailInfo. It counts unread mail over the logic's MailInfoList,
        /// fills the labels, refreshes the list cells, rebuilds the attachments and sets up the
        /// pick button. Example: 5 mails with 2 unread show "5" and "2".
        /// </summary>
        private void OnShowMailContentInfo(string oldMailId, RENLABEX.Game.CLogicMail.MailInfoData mailInfo)
        {
            // A null mail leaves the previous detail on screen.
            if (mailInfo == null) return;
            int unReadNum = 0;
            if (m_iUiLogic.MoudlePlay.LogicMail.MailInfoList != null)
            {
                foreach (RENLABEX.Game.CLogicMail.MailInfoData info in m_iUiLogic.MoudlePlay.LogicMail.MailInfoList)
                {
                    if (!info.bIsMailReaded)
                    {
                        unReadNum++;
                    }
                }
        
            }

            // The sender is a string-table id resolved through CTools.GetTextByStrID; the title
            // and body are shown as stored.
            Set(m_aMailSender, CTools.GetTextByStrID( mailInfo.sender));
            Set(m_aMailTitle,  mailInfo.mailTitle);
            Set(m_aMailContent, mailInfo.mailContent);
            Set(m_aMailCount, m_iUiLogic.MoudlePlay.LogicMail.MailInfoList.Count.ToString());
            Set(m_aMailNoReadCount, unReadNum.ToString());

            // Scrolls the body back to its start for the newly shown mail.
            if (m_aMailDescription != null)
            {
                m_aMailDescription.ResetPosition();
            }

            setMailReaded(oldMailId, mailInfo);

            // Old attachment panels are cleared before rebuilding so that they do not pile up
            // across selections.
            ToolsForUI.ClearPanelList(ref this.m_ltMailAttachmentList, this.m_iUiLogic);
            if (this.m_ltMailAttachmentList == null)
            {
                this.m_ltMailAttachmentList = new List<UiMailAttachmentPanel>();
            }
            else
            {
                this.m_ltMailAttachmentList.Clear();
            }


                      
            
            // The loops run in a fixed order (normal items, equipment, antiques, mount parts,
            // spirit-stone parts, eight-diagram items), which is the display order. A failed panel
            // creation is skipped, so fewer panels than attachments may appear.
            foreach (RENLABEX.Game.CNormalItemInfo item in mailInfo.itemInfoList)
            {
                GameObject objPanel = this.m_iUiLogic.AddPanelWithPathAndLoacalData(this.m_iUiLogic.StrMailAttachmentPath, this.m_mailAttachmentTransContainer);
                if (null == objPanel)
                    continue;

                UiMailAttachmentPanel itemPanel = objPanel.GetComponent<UiMailAttachmentPanel>();
                itemPanel.gameObject.SetActive(true);
                itemPanel.Init(this.m_iUiLogic);
                itemPanel.SetItemInfo(item);
                this.m_ltMailAttachmentList.Add(itemPanel);
            }


            // Equipment, antique, mount-part and spirit-stone attachments all go through
            // SetEquipInfo; only eight-diagram items use SetEightDiagramInfo.
            foreach (RENLABEX.Game.CEquipItemInfo item in mailInfo.equipItemList)
            {
                GameObject objPanel = this.m_iUiLogic.AddPanelWithPathAndLoacalData(this.m_iUiLogic.StrMailAttachmentPath, this.m_mailAttachmentTransContainer);
                if (null == objPanel)
                    continue;

                UiMailAttachmentPanel itemPanel = objPanel.GetComponent<UiMailAttachmentPanel>();
                itemPanel.gameObject.SetActive(true);
                itemPanel.Init(this.m_iUiLogic);
                itemPanel.SetEquipInfo(item);
                this.m_ltMailAttachmentList.Add(itemPanel);
            }
            foreach (RENLABEX.Game.CAntiqueItemInfo item in mailInfo.CAntiqueItemInfoList)
            {
                GameObject objPanel = this.m_iUiLogic.AddPanelWithPathAndLoacalData(this.m_iUiLogic.StrMailAttachmentPath, this.m_mailAttachmentTransContainer);
                if (null == objPanel)
                    continue;

                UiMailAttachmentPanel itemPanel = objPanel.GetComponent<UiMailAttachmentPanel>();
                itemPanel.gameObject.SetActive(true);
                itemPanel.Init(this.m_iUiLogic);
                itemPanel.SetEquipInfo(item);
                this.m_ltMailAttachmentList.Add(itemPanel);
            }

            

            foreach (RENLABEX.Game.CMountPartItemInfo item in mailInfo.MountPartItemInfoList)
            {
                GameObject objPanel = this.m_iUiLogic.AddPanelWithPathAndLoacalData(this.m_iUiLogic.StrMailAttachmentPath, this.m_mailAttachmentTransContainer);
                if (null == objPanel)
                    continue;

                UiMailAttachmentPanel itemPanel = objPanel.GetComponent<UiMailAttachmentPanel>();
                itemPanel.gameObject.SetActive(true);
                itemPanel.Init(this.m_iUiLogic);
                itemPanel.SetEquipInfo(item);
                this.m_ltMailAttachmentList.Add(itemPanel);
            }
            foreach (RENLABEX.Game.CMountSpiritStonePartItemInfo item in mailInfo.MountSpiritStonePartItemInfoList)
            {
                GameObject objPanel = this.m_iUiLogic.AddPanelWithPathAndLoacalData(this.m_iUiLogic.StrMailAttachmentPath, this.m_mailAttachmentTransContainer);
                if (null == objPanel)
                    continue;

                UiMailAttachmentPanel itemPanel = objPanel.GetComponent<UiMailAttachmentPanel>();
                itemPanel.gameObject.SetActive(true);
                itemPanel.Init(this.m_iUiLogic);
                itemPanel.SetEquipInfo(item);
                this.m_ltMailAttachmentList.Add(itemPanel);
            }
            foreach (RENLABEX.Game.CEightDiagramEquipInfo item in mailInfo.EightDiagramEquipInfoList)
            {
                GameObject objPanel = this.m_iUiLogic.AddPanelWithPathAndLoacalData(this.m_iUiLogic.StrMailAttachmentPath, this.m_mailAttachmentTransContainer);
                if (null == objPanel)
                    continue;

                UiMailAttachmentPanel itemPanel = objPanel.GetComponent<UiMailAttachmentPanel>();
                itemPanel.gameObject.SetActive(true);
                itemPanel.Init(this.m_iUiLogic);
                itemPanel.SetEightDiagramInfo(item);
                this.m_ltMailAttachmentList.Add(itemPanel);
            }
            // An unpicked mail gets an active pick button with one text. A picked mail gets a
            // grayed button with another text, and the one-key pick state is refreshed as well.
            if (mailInfo.bIsMailPicked == false)
            {
                ToolsForUI.SetBtnGray(m_objPickOneMail, false, m_objPickOneMailIcon);
                Set(m_aPickOneMailLabel, CTools.GetTextByStrID(90200196));
            }
            else
            {
                ToolsForUI.SetBtnGray(m_objPickOneMail, true, m_objPickOneMailIcon);
                Set(m_aPickOneMailLabel,  CTools.GetTextByStrID(90200308));
                UpdateMailOneKeyPick();
            }
            // Repositioned only after every panel is added so that the table lays them all out,
            // then the attachment scroll returns to its start.
            if (null != m_aMailAttachmentTabel)
                this.m_aMailAttachmentTabel.Reposition();
            if (null != m_aMailAttachmentListScroll)
                this.m_aMailAttachmentListScroll.ResetPosition();
        }
        private void UpdateMailOneKeyPick()
        {
            // Gray when IsHaveUnclaimedMail returns false; it is skipped while any of the three
            // references is missing.
            if (m_uiBtnOneKeyPickIcon != null && m_iUiLogic != null && m_iUiLogic.MoudlePlay.LogicMail!=null)
            {
                m_uiBtnOneKeyPickIcon.gray = !m_iUiLogic.MoudlePlay.LogicMail.IsHaveUnclaimedMail();
            }
        }

        /// <summary>
        /// FOR INNER CALL
        /// </summary>
        /// <param name="aCellObj"></param>
        /// <param name="nIndex"></param>
        private void OnListCtrlRefreshInfo(GameObject aCellObj, int nIndex)
        {
            // Binds a cell to the logic's MailInfoList entry and marks it chosen when its mailId
            // equals the logic's current mailId; an out-of-range index leaves the cell untouched.
            List<RENLABEX.Game.CLogicMail.MailInfoData> mList = m_iUiLogic.MoudlePlay.LogicMail.MailInfoList;            
            if (mList == null || nIndex >= mList.Count)
                return;
            UiMailContentPanel aFriendPanel = aCellObj.GetComponent<UiMailContentPanel>();
            if (aFriendPanel != null)
            {
                aFriendPanel.Init(this.m_iUiLogic, mList[nIndex]);
                aFriendPanel.setIsChoose(m_iUiLogic.mailId == mList[nIndex].mailId);
            }

        }


        /// <summary>
        /// Empty state: the labels are blank, both counts read "0", the attachment and mail panel
        /// lists are cleared, the no-mail tip is shown and the mail red point is switched off.
        /// </summary>
        private void setMailContentNull()
        {
            Set(m_aMailSender, string.Empty);
            Set(m_aMailTitle, string.Empty);
            Set(m_aMailContent, string.Empty);
            Set(m_aMailCount, "0"); 
            Set(m_aMailNoReadCount, "0");
            ToolsForUI.ClearPanelList(ref this.m_ltMailAttachmentList, this.m_iUiLogic);
            ToolsForUI.ClearPanelList(ref this.m_ltMailList, this.m_iUiLogic);
            HideDetailParts(true);
            m_iUiLogic.MoudlePlay.LogicMail.ChangeMailRedPoint(false);
        }

        /// <summary>
        /// True hides the detail objects and shows the no-mail tip; false does the reverse. Null
        /// entries are skipped.
        /// </summary>
        private void HideDetailParts(bool _bHide)
        {
            if (m_arrHideObjs != null)
            {
                for (int i = 0; i < m_arrHideObjs.Length; i++)
                {
                    if (m_arrHideObjs[i] != null)
                    {
                        m_arrHideObjs[i].SetActive(!_bHide);
                    }
                }
            }
            if (m_ObjNoMailTip != null)
            {
                m_ObjNoMailTip.SetActive(_bHide);
            }

        }

        /// <summary>
        /// Assigns text only when the serialized label is assigned, so missing fields are
        /// tolerated.
        /// </summary>
        private void Set(UILabel lblTarget, string strTarget)
        {
            if (lblTarget != null)
            {
                lblTarget.text = strTarget;
            }
        }

        /// <summary>
        /// Only refreshes the list control with Refresh(false).
        /// </summary>
        private void setMailReaded(string oldMailId, RENLABEX.Game.CLogicMail.MailInfoData mailInfo)
        {
            if (m_aMailRENLABEXListControl != null)
            {
                m_aMailRENLABEXListControl.Refresh(false);
            }
        }

        [BomberUiMethodEditor]
        public void CloseMe()
        {
            if (this.m_iUiLogic != null)
            {
                this.m_iUiLogic.Close();
            }
        }

        public void RemoveMail()
        {
            if (this.m_iUiLogic != null)
            {
                this.m_iUiLogic.RemoveOneMailInfo();
            }
        }

        /// <summary>
        /// Click handlers wired in Init; each forwards to the logic object and does nothing once
        /// m_iUiLogic is null.
        /// </summary>
        public void PickMail(GameObject go)
        {
            if (this.m_iUiLogic != null)
            {
                this.m_iUiLogic.PickOneMailAttachment();
            }
        }

        public void OneKeyPickAllMail(GameObject go)
        {
            if (this.m_iUiLogic != null)
            {
                this.m_iUiLogic.OneKeyPickMail();
            }
        }
        public void OneKeyDeleteMail(GameObject go)
        {
            if (this.m_iUiLogic != null)
            {
                this.m_iUiLogic.OneKeyDeleteMail();
            }
        }

        /// <summary>
        /// 设置内容.
        /// </summary>
        /// <param name="strTarget">Text.</param>
        private void SetContent(string strTarget)
        {
            // Reset comes first, so the cursor restarts at (-10, 2) and earlier labels and
            // segments are gone before the new text is parsed and laid out.
            Reset();
            ParseSymbol(strTarget);
            ShowSymbol(list);
        }

        /// <summary>
        /// X at which each wrapped line restarts.
        /// </summary>
        private int WordSide
        {
            get
            {
                return SIDE_SPACE;
            }
        }

#region  能够链接显示
        /// <summary>
        /// Splits value into ordered segments appended to list. For text A U B, where U matches
        /// strUrl, it yields Text A, Url U, Text B. After each match, str is cut past it, so later
        /// IndexOf calls search only the remaining text. A null or empty value adds nothing.
        /// </summary>
        private void ParseSymbol(string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            int start = 0;
            int indexEnd = 0;
            string str0;
            string str = value;

            MatchCollection mc = Regex.Matches(value, strUrl);
            if (mc.Count > 0)
            {

                string strTemp;
                // m advances only when its value equals mc[i]. While the two stay in step, every
                // match becomes a Url segment; otherwise the match is kept as a Text segment.
                IEnumerator iEnumerator = mc.GetEnumerator();

                Match m = null;
                if (iEnumerator.MoveNext())
                {
                    m = (Match)iEnumerator.Current;
                }

                for (int i = 0; i < mc.Count; i++)
                {
                    strTemp = mc[i].Value;

                    // When the match is not found in the remaining text, start is -1, str is left
                    // unchanged and only the match itself is added.
                    start = str.IndexOf(strTemp);
                    indexEnd = start + strTemp.Length;
                    if (start > -1)
                    {
                        str0 = str.Substring(0, start);
                        if (!string.IsNullOrEmpty(str0))
                            list.Add(new LabelType(str0, InfoType.Text));
                        str = str.Substring(indexEnd);
                    }
                    if (m != null && m.Value == mc[i].Value)
                    {
                        if (!string.IsNullOrEmpty(strTemp))
                            list.Add(new LabelType(strTemp, InfoType.Url));
                        if (iEnumerator.MoveNext())
                        {
                            m = (Match)iEnumerator.Current;
                        }
                    }
                    else
                    {
                        list.Add(new LabelType(strTemp, InfoType.Text));
                    }
                }
                // Text after the last URL becomes the final Text segment.
                if (!string.IsNullOrEmpty(str))
                    list.Add(new LabelType(str, InfoType.Text));
            }
            else
            {
                // Without any match, the whole value is one Text segment.
                list.Add(new LabelType(str, InfoType.Text));
            }
        }

        /// <summary>
        /// Renders the segments in order, so the shared cursor lets a URL continue on the same line
        /// as the text before it.
        /// </summary>
        private void ShowSymbol(List<LabelType> list)
        {
            foreach (var info in list)
            {
                switch (info.type)
                {
                    case InfoType.Text:
                        CreateTextLabel(info.info);
                        break;
                    case InfoType.Url:
                        CreateUrl(info.info);
                        break;
                }
            }
        }

        /// <summary>
        /// Wraps value in NGUI url, color and underline markup, then lays out only the bare URL
        /// with CreateTextLabel so that wrapping measures the visible characters. Each resulting
        /// line is put back into the markup, gets a collider and opens the link on click.
        /// </summary>
        private void CreateUrl(string value)
        {
            value = string.Format("[url={0}]" + "[D88811FF][u]" + "{0}" + "[-][/u][/url]", value);
            MatchCollection mc = Regex.Matches(value, strUrl);
            if (mc.Count > 0)
            {
                if (!string.IsNullOrEmpty(mc[0].Value))
                {
                    // The regex finds the URL inside "[url=...]" ending before "]", and only the
                    // visible copy is preceded by "]", so str1 becomes the markup with that copy
                    // replaced by {0}. Each line's label then shows its own piece of the URL while
                    // linking to the full one.
                    string str1 = value.Replace("]" + mc[0].Value + "[", "]{0}[");
                    List<UILabel> ls = CreateTextLabel(mc[0].Value);
                    for (int i = 0; i < ls.Count; i++)
                    {
                        ls[i].text = ToolsForUI.AddColorShellCode(string.Format(str1, ls[i].text));
                        AttachBoxCollider(ls[i]);
                        UIEventListener.Get(ls[i].gameObject).onClick = OnClickUrl;
                    }
                }
            }
            else
            {
                CreateTextLabel(value);
            }
        }

        /// <summary>
        /// Takes a label from the cache front or instantiates one, wraps value to the width left
        /// between positionX and the widget edge, and keeps only the first wrapped line on that
        /// label at the cursor. When text remains, the cursor moves to the next line start and the
        /// method recurses. It returns the labels in order. Example: with the cursor at 200, the
        /// line wraps within 565 - 200 = 365.
        /// </summary>
        private List<UILabel> CreateTextLabel(string value)
        {
            List<UILabel> LabelList = new List<UILabel>();

            UILabel mTempLabel;


            if (labelCaches.Count > 0)
            {
                mTempLabel = labelCaches[0];
                labelCaches.Remove(mTempLabel);
                if (mTempLabel != null)
                {
                    ToolsForUI.FastSetActive(mTempLabel, true);
                }
            }
            else
            {
                GameObject go = GameObject.Instantiate(Label) as GameObject;
                go.transform.parent = m_trsChatRoot != null ? m_trsChatRoot : this.transform;
                mTempLabel = go.GetComponent(typeof(UILabel)) as UILabel;
                go.transform.localScale = Vector3.one;
                if (mTempLabel != null)
                {
                    ToolsForUI.FastSetActive(mTempLabel, true);
                }
            }
            LabelList.Add(mTempLabel);

            mTempLabel.UpdateNGUIText();
            string StrLineChange = string.Empty;
            string mStrTemp = string.Empty;
            NGUIText.fontSize = mTempLabel.fontSize;
            NGUIText.finalSize = mTempLabel.fontSize;
            NGUIText.dynamicFont = mTempLabel.trueTypeFont;
            NGUIText.rectWidth = (GetWidgetWidth() - this.positionX);
            // A cursor at or past the right edge gives a width of zero or less; the clamp keeps
            // WrapText's width positive.
            if (NGUIText.rectWidth < 1)
            {
                NGUIText.rectWidth = 1;
            }
            // Large limits make WrapText wrap by width only, without truncating long text.
            NGUIText.maxLines = 10000;
            NGUIText.rectHeight = 10000;
            NGUIText.encoding = true;
            NGUIText.Update(false);
            NGUIText.WrapText(value, out StrLineChange);
            // Only the first wrapped line goes on this label; its length, removeIndex, is how much
            // of value it consumed.
            int lineChaeIndex = StrLineChange.IndexOf("\n");
            if (lineChaeIndex > -1)
            {
                mStrTemp = StrLineChange.Substring(0, lineChaeIndex);
            }
            else
            {
                mStrTemp = StrLineChange;
            }
            int removeIndex = mStrTemp.Length;

            mTempLabel.text = mStrTemp;
            mTempLabel.color = Color.white;
            mTempLabel.gameObject.transform.localPosition = new Vector3(this.positionX, this.positionY, 0f);


            this.positionX += mTempLabel.width;

            labelCur.Add(mTempLabel);
            StrLineChange = StrLineChange.Remove(0, removeIndex);
            if (StrLineChange.Length > 0)
            {
                this.positionX = this.WordSide;
                this.positionY = this.positionY - cellHeight;
                // The rest is taken from the original value rather than from the wrapped string,
                // and leading newlines are stripped so that the next line does not start empty.
                StrLineChange = value.Remove(0, removeIndex);
                while (StrLineChange.IndexOf("\n", StringComparison.Ordinal) == 0)
                {
                    StrLineChange = StrLineChange.Remove(0, 1);
                }
                // One recursion per extra line, so the depth equals the number of wrapped lines.
                LabelList.AddRange(CreateTextLabel(StrLineChange));
            }

            return LabelList;

        }
       
        private int GetWidgetWidth()
        {
            // 545 - (-10 * 2) = 565.
            return MaxLineWidth - SIDE_SPACE * 2;
        }

        /// <summary>
        /// Gives a link label a collider so that NGUI clicks reach it, sized to the label width and
        /// 1.7 times its height. UIDragScrollView lets a drag that starts on the link still scroll
        /// the view.
        /// </summary>
        private void AttachBoxCollider(UILabel aLabel)
        {
            if (aLabel)
            {
                BoxCollider bc = aLabel.GetComponent<BoxCollider>();
                if (!bc)
                {
                    bc = aLabel.gameObject.AddComponent<BoxCollider>();
                }
                UIDragScrollView dsv = aLabel.GetComponent<UIDragScrollView>();
                if (!dsv)
                {
                    dsv = aLabel.gameObject.AddComponent<UIDragScrollView>();
                }
                bc.size = new Vector3(aLabel.width, aLabel.height * 1.7f);
                bc.center = new Vector3(aLabel.width / 2, -aLabel.height / 2);
            }
        }
        /// <summary>
        /// Reads the URL under the last touch point from the label's url markup and opens it only
        /// when one is found.
        /// </summary>
        private void OnClickUrl(GameObject go)
        {
            UILabel Label = go.GetComponent<UILabel>();
            if (Label)
            {
                string url = Label.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(url))
                {
                    AndroidFunctionLinker.Instance.OpenWeb(url);
                }
            }
        }
#endregion 能够链接显示

#region 队列管理
        /// <summary>
        /// Returns the cursor to (-10, 2), clears the segments and deactivates the current labels
        /// into the cache. It then destroys every cached label, so the next layout instantiates
        /// fresh labels from the Label prefab.
        /// </summary>
        void Reset()
        {
            this.positionX = SIDE_SPACE;
            this.positionY = INIT_Y;
            if (list != null)
            {
                list.Clear();
            }
            if (labelCur != null)
            {
                while (labelCur.Count > 0)
                {
                    UILabel mTempLabel = labelCur[0];
                    labelCur.Remove(mTempLabel);
                    labelCaches.Add(mTempLabel);
                    if (mTempLabel != null)
                    {
                        ToolsForUI.FastSetActive(mTempLabel, false);
                    }
                }
            }
            if (labelCaches != null)
            {
                while (labelCaches.Count > 0)
                {
                    UILabel label = labelCaches[0];
                    labelCaches.Remove(labelCaches[0]);
                    GameObject.Destroy(label.gameObject);               
                }

            }
        }
#endregion
    }

}
