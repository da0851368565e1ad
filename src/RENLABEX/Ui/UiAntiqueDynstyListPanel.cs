/*
 * A list entry for one dynasty in the antique collection view. It shows the dynasty icon and name
 * sprites, the total count and a collect-progress label. InitLogic must run before Setup: it
 * stores the UiAuthenticateSelectLogic that Setup queries for counts, then calls Init, which binds
 * the click area. A click on that area passes this panel to EvntOnClickAntiqueDynastyPanel, so the
 * listener can read AntiqueDynastyData from it.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiAntiqueDynstyListPanel : NGUIPanelBase
    {
        /// <summary>
        /// 界面单击回调
        /// </summary>
        /// <param name="panel"></param>
        public delegate void DelegateOnClickAntiqueDynastyPanel(UiAntiqueDynstyListPanel panel);
        /// <summary>
        /// 朝代icon
        /// </summary>
        [SerializeField]
        private UISprite m_uiSpriteDynastyIcon;

        /// <summary>
        /// 朝代name
        /// </summary>
        [SerializeField]
        private UISprite m_uiSpriteDynastyName;

        /// <summary>
        /// 收藏总数
        /// </summary>
        [SerializeField]
        private UILabel m_uiLabelTotalNum;


        /// <summary>
        /// 采集进度
        /// </summary>
        [SerializeField]
        private UILabel m_uiLabelProgress;


        /// <summary>
        /// 被收集进度
        /// </summary>
        [SerializeField]
        private UILabel m_uiLabelCollectNum;


        /// <summary>
        /// The object whose click Init binds to OnClickAntiqueDynastyPanel; if unset, the panel
        /// never raises its click event.
        /// </summary>
        [SerializeField]
        private Transform m_traAntiqueClickArea;


        /// <summary>
        /// 朝代数据
        /// </summary>
        private AntiqueDynastyData m_aAntiqueDynastyData;


        /// <summary>
        /// 界面点击回调
        /// </summary>
        public DelegateOnClickAntiqueDynastyPanel EvntOnClickAntiqueDynastyPanel;


        /// <summary>
        /// 关联朝代逻辑
        /// </summary>
        private UiAuthenticateSelectLogic m_uiAntiqueDynastyLogic;


        /// <summary>
        /// 朝代数据
        /// </summary>
        public AntiqueDynastyData AntiqueDynastyData { get { return m_aAntiqueDynastyData; } }


	    /// <summary>
	    /// 初始化
	    /// </summary>
	    public override void Init()
	    {
		    base.Init();

            if (m_traAntiqueClickArea != null)
            {
                // Assigned with =, so repeated Init calls keep a single handler and replace any
                // other handler on this object.
                UIEventListener.Get(m_traAntiqueClickArea.gameObject).onClick = this.OnClickAntiqueDynastyPanel;
            }
	    }


        /// <summary>
        /// Sets the logic before Init, because Setup dereferences m_uiAntiqueDynastyLogic without a
        /// null check whenever the total label is assigned.
        /// </summary>
        public void InitLogic(UiAuthenticateSelectLogic uiAntiqueDynastyLogic)
        {
            m_uiAntiqueDynastyLogic = uiAntiqueDynastyLogic;
            Init();
        }

        /// <summary>
        /// 界面单击
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAntiqueDynastyPanel(GameObject go)
        {
            if (EvntOnClickAntiqueDynastyPanel != null)
            {
                EvntOnClickAntiqueDynastyPanel(this);
            }
        }


        /// <summary>
        /// 设定数据
        /// </summary>
        /// <param name="aData"></param>
        public void Setup(AntiqueDynastyData aData)
        {
            // A null aData is ignored, so the panel keeps its previous data and labels.
            if (aData != null)
            {

                m_aAntiqueDynastyData = aData;
                // A sprite is changed only when its picture name is non-null; otherwise it keeps
                // whatever it showed before.
                if (m_uiSpriteDynastyIcon != null && aData.pic != null)
                {
                    SetIcon(m_uiSpriteDynastyIcon, aData.pic);
                }
                if (m_uiSpriteDynastyName != null && aData.name_pic != null)
                {
                    SetIcon(m_uiSpriteDynastyName, aData.name_pic);
                }

                if (m_uiLabelTotalNum != null)
                {
                    m_uiLabelTotalNum.text = m_uiAntiqueDynastyLogic.GetTotalCount(aData).ToString();
                }
                // Stays 0 here, so the progress label reads 0 over the maximum. For example, if
                // GetAntiqueCollectCount returns 12, it shows 0/12, and the collect label shows 0.
                short nCollectCount = 0;
                if (m_uiLabelProgress != null)
                {
                    // The dynasty id is cast to E_YearsType to pick the year group, and the
                    // returned count is narrowed to short.
                    short maxCollectCount =
                            (short)m_uiAntiqueDynastyLogic.GetAntiqueCollectCount((E_YearsType) aData.iId);

                    m_uiLabelProgress.text = nCollectCount +"/" + maxCollectCount;
                }
                if (m_uiLabelCollectNum != null)
                {
                    m_uiLabelCollectNum.text = nCollectCount.ToString();
                }
            }
        }



    }
}
