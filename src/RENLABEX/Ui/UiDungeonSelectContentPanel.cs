/*
 * Fills one dungeon entry of a selection list from the DungeonData record given to Init, and keeps
 * its countdown current. Init stores the logic and the record, then SetupPanel writes the world
 * name, dungeon name, camp label, entry count and picture, and switches between the open and
 * not-open widgets using IsOpen. While the record is open, a one-second repeating TimeCallBack
 * owned by this panel calls TimeUpdate, which refreshes the remaining time or rebuilds the panel
 * once IsOpen reads false. Release clears the record and stops that timer, and a click hands the
 * record back to the logic.
 */
using RENLABEX;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDungeonSelectContentPanel : NGUIPanelBase
    {
        [SerializeField]
        UILabel m_lblWorldName;
        [SerializeField]
        UILabel m_lblDungeonName;
        [SerializeField]
        UILabel m_lblFirstOpenName;
        [SerializeField]
        GameObject m_objDungeonNotOpen;
        [SerializeField]
        GameObject m_objDungeonTime;
        [SerializeField]
        GameObject m_objDungeonEnterNum;
        [SerializeField]
        GameObject m_objDungeonComp;
        [SerializeField]
        UILabel m_lblOpenTime;
        [SerializeField]
        UILabel m_lblEnterNumber;
        [SerializeField]
        UILabel m_lblExpAddOn;
        [SerializeField]
        UILabel m_lblDropAddOn;
        [SerializeField]
        UILabel m_lblComp;
        [SerializeField]
        UISprite m_sprState;
        [SerializeField]
        UITexture m_texBigPic;
        [SerializeField]
        UIButton m_btnOpen;

        /// <summary>
        /// Record shown by this panel; it is null before Init and after Release, and then
        /// SetupPanel, TimeUpdate and SetTime return early.
        /// </summary>
        UiDungeonSelectLogic.DungeonData m_aDungeonData;
        UiDungeonSelectLogic m_iUiLogic;

        public void Init(UiDungeonSelectLogic _iLogic, UiDungeonSelectLogic.DungeonData _aDungeonData)
        {
            base.Init();
            m_iUiLogic = _iLogic;
            m_aDungeonData = _aDungeonData;
            SetupPanel();
        }
        public override void Release()
        {
            m_aDungeonData = null;
            // Stops the repeating tick started in SetupPanel, because the callbacks are registered
            // with this panel as their owner.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }
        void SetupPanel()
        {
            if (m_aDungeonData == null)
            {
                return;
            }
			
			// The world name is written only when the belong id exists in the WorldData table;
			// otherwise the label keeps whatever text it had.
			if (AData<WorldData>.Dict.ContainsKey(m_aDungeonData.aDungeonData.nWorldBelongId))
			{			
				Set(m_lblWorldName, AData<WorldData>.Dict[m_aDungeonData.aDungeonData.nWorldBelongId].name);
			}
			
			if (m_aDungeonData.aDungeonData.strName != null)
			{
				Set(m_lblDungeonName, m_aDungeonData.aDungeonData.strName);
			}
			
            Show(m_lblFirstOpenName, m_aDungeonData.IsOpen);
            Set(m_lblFirstOpenName, m_aDungeonData.strOpenName);

            Show(m_objDungeonComp, m_aDungeonData.IsOpen);
            Set(m_lblComp, getCompName(m_aDungeonData.nOpenCamp));


            Show(m_objDungeonNotOpen, (!m_aDungeonData.IsOpen));
            Show(m_objDungeonTime, m_aDungeonData.IsOpen);
            
            Show(m_objDungeonEnterNum, m_aDungeonData.IsOpen);
            // Shown as entered over allowed, e.g. nEnterNum 3 and nEnterPlayer 10 give "3/10".
            Set(m_lblEnterNumber, string.Format("{0}/{1}", m_aDungeonData.nEnterNum, m_aDungeonData.aDungeonData.nEnterPlayer));
            if (m_texBigPic != null &&  m_aDungeonData.aDungeonData.pic_id != null)
            {
                SetTexture(m_texBigPic, m_aDungeonData.aDungeonData.pic_id, false);
            }

            // Any earlier repeat is stopped first, so a rebuild from TimeUpdate never stacks a
            // second one-second timer.
            TimeCallBack.StopAllSelf(this);
            if (m_aDungeonData.IsOpen)
            {
                TimeCallBack.BeginForNormalCallBack(this, 1f, TimeUpdate, TimeCallBack.E_Style.E_Style_Repeat);
            }
            // SetTime runs once here so the label is filled at once rather than after the first
            // tick.
            SetTime();
        }
        /// <summary>
        /// Camp ids 1 and 2 map to two localized texts; any other id, including 0, gives an empty
        /// label.
        /// </summary>
        string getCompName(int nId)
        {
            if (nId == 1)
                return CTools.GetTextByStrID(90090957);
            else if (nId == 2)
                return CTools.GetTextByStrID(90090958);
            return string.Empty;
        }
        void TimeUpdate(object iTarget)
        {
            if (m_aDungeonData == null)
            {
                return;
            }
            if (m_aDungeonData.IsOpen)
            {
                SetTime();
            }
            else
            {
                // Once the record is no longer open, SetupPanel rebuilds the layout, and because
                // it stops the timer without starting a new one, the ticking ends.
                SetupPanel();
            }
        }
        void SetTime()
        {
            if (m_aDungeonData == null)
            {
                return;
            }
            // nCloseTimer is compared with TickCount divided by 1000, so both are in seconds; e.g.
            // nCloseTimer 5000 at TickCount 4,940,000 leaves 60, which GetTimeStr turns back into
            // 60000 for the formatter.
            if (m_aDungeonData.IsOpen)
                Set(m_lblOpenTime, GetTimeStr(m_aDungeonData.nCloseTimer - (int)(CTools.TickCount()/1000f)));
        }
        string GetTimeStr(int p)
        {
            return CTools.Get00TimeFormat(p*1000);
        }
        string GetDoubleDigitNumber(int nNum)
        {
            // Pads single digits with a leading zero, e.g. 7 becomes "07", while 10 and above use
            // plain ToString.
            if (nNum < 10)
            {
                return string.Format("0{0}", nNum);
            }
            return nNum.ToString();
        }
        void Set(UILabel lblTarget, string strTarget)
        {
            if (lblTarget != null)
            {
                lblTarget.text = strTarget;
            }
        }

        void Show(Component aComp, bool bState)
        {
            if (aComp != null && aComp.gameObject != null) aComp.gameObject.SetActive(bState);
        }

        void Show(GameObject aComp, bool bState)
        {
            if (aComp != null) aComp.SetActive(bState);
        }

        [BomberUiMethodEditor]
        void OnClickMe()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenDugeonInfo(m_aDungeonData);
            }
        }
    }
}
