/*
 * Base map component: one icon with a label and an optional click button, placed on a UiMapPanel
 * from a MapComponetConfig. MapPanel must be set before Init, which hooks the click, enables the
 * collider except on the Rader map type and schedules OnInit through TimeCallBack. OnInit then
 * applies the panel's rotation, scale and depth. Setup fills icon, position and text from the
 * config, clicks report the stored config through EventComponetClick, and Release clears every
 * reference and the pending callback.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiMapComponetPanel : NGUIPanelBase
    {
        public delegate void DelegateComponetClick(MapComponetConfig aComponet);

        //! Members
        public DelegateComponetClick                EventComponetClick;
        /// <summary>
        /// Opaque owner token; CheckToken compares against it by reference.
        /// </summary>
        private object                              m_objCheckToken;

        public RenlabexUISprite                  m_uiSpriteIcon;
        public UILabel                      m_uiLabel;
        public GameObject                   m_objBtn;

        private string                      m_strPath;

        protected MapComponetConfig         m_aConfig = null;        // 组件配置
        private UiMapPanel                   m_aMapPanel = null;      // 所属maptemplate
        private BoxCollider                  m_aColldier = null;      // 碰撞体



        public void SetupCheckToken(object objCheckToken)
        {
            m_objCheckToken = objCheckToken;
        }

        /// <summary>
        /// Null never matches, even when no token was set; otherwise the same object reference must
        /// be passed, so a different but equal object returns false.
        /// </summary>
        public bool CheckToken(object objCheckToken)
        {
            if (objCheckToken == null)
            {
                return false;
            }
            else
            {
                return objCheckToken == m_objCheckToken;
            }
        }
        
        public string StrPath { get { return m_strPath; } set { m_strPath = value; } }

        public UiMapPanel MapPanel { get { return m_aMapPanel; } 
            set { m_aMapPanel = value; } }
        
        public MapComponetConfig Config { get { return m_aConfig; } }

        /// <summary>
        /// Key for this class's TimeCallBack entries, separate from the panel itself, so subclasses
        /// stopping callbacks keyed on this do not cancel the pending OnInit.
        /// </summary>
        private object m_objCallback = new object();

        /// <summary>
        /// Only toggles icon and label; subclasses add their extra widgets.
        /// </summary>
        public override void SetActive(bool _Active)
        {
            if (m_uiSpriteIcon != null)
                ToolsForUI.FastSetActive(m_uiSpriteIcon, _Active);

            if (m_uiLabel != null)
                ToolsForUI.FastSetActive(m_uiLabel, _Active);
        }

        public override void Init()
        {
            // Without a map panel nothing is hooked or scheduled, so MapPanel has to be assigned
            // first.
            if (MapPanel == null ) { return; }

            base.Init();

            if (m_objBtn != null)
            {
                ToolsForUI.AddClickEvent(m_objBtn, OnBtnClikc);
                if (m_aColldier == null)
                {
                    m_aColldier = m_objBtn.GetComponent<BoxCollider>();
                }
            }

            if (m_aColldier != null)
            {
                if (MapPanel.MapType == UiMapPanel.E_MapType.Rader)//小地图的话，不需要碰撞体
                {
                    m_aColldier.enabled = false;
                }
                else
                {
                    m_aColldier.enabled = true;
                }
            }

            // OnInit runs later through this callback, keyed on m_objCallback so Release can
            // cancel it.
            TimeCallBack.BeginForHowManyFramesAfterCallBack(m_objCallback, 1, OnShowFinish);
        }

        void OnShowFinish(object iTarget)
        {
            OnInit();
        }

        /// <summary>
        /// Subclasses override this and change depth after calling base, since SetDefaultDepth
        /// writes 30 here.
        /// </summary>
        public virtual void OnInit()
        {
            if (null != MapPanel)
            {
                MapPanel.SetDefaultRotaion(this);
                MapPanel.SetScale(this);
            }

            SetDefaultDepth();
        }
        public override void Release()
        {
            m_objCheckToken = null;
            m_aConfig = null;
            m_aMapPanel = null;
            EventComponetClick = null;
            // Restores the unit scale that SetScale may have changed.
            if (transform != null)
            {
                transform.localScale = Vector3.one;
            }
            if (m_objBtn != null)
            {
                // Passing null detaches the click handler.
                ToolsForUI.AddClickEvent(m_objBtn, null);
            }

            TimeCallBack.StopAllSelf(m_objCallback);
            base.Release();
        }

        /// <summary>
        /// 继承方法建议调用base.Setup(aConfig) 不然会界面定位会出错
        /// </summary>
        public void Setup(MapComponetConfig aConfig, bool bSetDefault = false)
        {
            // A null config changes nothing, including the stored one.
            if (aConfig == null)
                return;

            m_aConfig = aConfig;
            if (m_uiSpriteIcon != null)
            {
                if(!SetIcon(m_uiSpriteIcon, aConfig.Icon, null, bSetDefault))
                {
                    SetActive(false);
                }
            }

            // ABSOLUTE positions are used as local coordinates directly, with z 0 from Unity's
            // Vector2 conversion; other types are converted by the map panel.
            if (aConfig.PosType == E_MapComponetPositionType.ABSOLUTE)
            {
                transform.localPosition = aConfig.V2Pos;
            }
            else
            {
                MapPanel.SetupComponetPos(this, aConfig.V2Pos);
            }
            
            if (m_uiLabel != null)
            {
                m_uiLabel.text = m_aConfig.Text;
            }            
        }

        private void OnBtnClikc(GameObject go)
        {
            if (EventComponetClick != null)
            {
                EventComponetClick(m_aConfig);
            }
        }

        /// <summary>
        /// Scales x and y only, keeping z at 1; e.g. 0.5 gives (0.5, 0.5, 1).
        /// </summary>
        public void SetScale(float fScale)
        {
            if (transform != null)
            {
                transform.localScale = new Vector3(fScale, fScale, 1);
            }
        }

        /// <summary>
        /// Does nothing when this object has no UIWidget; in NGUI a higher depth draws on top.
        /// </summary>
        public void SetDepth(int nDepth)
        {
            UIWidget aObj;
            aObj = GetComponent<UIWidget>();
            if (aObj != null)
            {
                aObj.depth = nDepth;
            }
        }

        public void SetDefaultDepth()
        {
            SetDepth(30);
        }
    }
}
