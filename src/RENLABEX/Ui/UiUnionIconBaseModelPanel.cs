/*
 * Shows one selectable union banner base in the icon selection list. Init casts the panel's logic
 * to the selection logic, reads the player's union icon info and finds the click object's
 * collider. Setup must run after Init, because it uses that info to set the name, images, lock,
 * toggle and clickability from a UnionIconState. A click raises EventOnSelectIconBase with this
 * panel's GameObject, and SetSelectState scales the panel to show selection.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.DataTemplate;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionIconBaseModelPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("战旗名字")]
        public UILabel m_uiName;

        [SerializeField]
        [Tooltip("背景图")]
        public UITexture m_uiBackgroundTex;

        [SerializeField]
        [Tooltip("前景图")]
        public UITexture m_uiForegroundTex;

        [SerializeField]
        [Tooltip("锁")]
        public GameObject m_uiLock;

        [SerializeField]
        [Tooltip("点击")]
        public GameObject m_uiUnionClickObject;

        [SerializeField]
        [Tooltip("选中状态")]
        public UIToggle m_uiSelectState;

        BoxCollider GOBoxCollider;

        public DelegateOnSelectIconBase EventOnSelectIconBase;

        public delegate void DelegateOnSelectIconBase(GameObject onj);

        private int nIconBaseId;

        public int NIconBaseId
        {
            get { return nIconBaseId; }
            set { nIconBaseId = value; }
        }

        public UnionIconState IconState;

        private UiUnionSelectIconLogic m_uiSelectIconLogic = null;

        public override void Init()
        {
            // This is a direct cast, so the owning logic must be a UiUnionSelectIconLogic or Init
            // throws.
            m_uiSelectIconLogic = (UiUnionSelectIconLogic)UiLogic;

            // Setup compares each icon's iId with m_nIconFloorId from this info to decide whether
            // the toggle starts on.
            m_aIconInfo = m_uiSelectIconLogic.GetPlayerUnionIconInfo();

            ToolsForUI.AddClickEvent(this.m_uiUnionClickObject, this.OnSelectMe);

            if (m_uiUnionClickObject != null)
            {
                GOBoxCollider = m_uiUnionClickObject.GetComponent<BoxCollider>();
            }
            base.Init();
        }

        RENLABEX.Game.CUnionIconInfo m_aIconInfo = null;

        public void Setup(UnionIconState iconState)
        {
            IconState = iconState;
            NIconBaseId = IconState.IconData.iId;
            if (m_uiName != null)
            {
                m_uiName.text = CTools.GetTextByStrID(iconState.IconData.NameId);
            }

            if (m_uiBackgroundTex != null)
            {
                SetTexture(m_uiBackgroundTex, iconState.IconData.BigIconId_Background, false);
            }

            if (m_uiForegroundTex != null)
            {
                SetTexture(m_uiForegroundTex, iconState.IconData.BigIconId_Foreground, false);
            }

            if (m_uiLock != null)
            {
                // The lock shows only when the icon is not unlocked.
                CTools.SetActive(m_uiLock, !iconState.UnlockState);
            }

            if (m_uiSelectState != null)
            {
                m_uiSelectState.Set((m_aIconInfo.m_nIconFloorId == iconState.IconData.iId));
            }

            if (GOBoxCollider != null)
            {
                // An OpenState of 0 disables the collider so the item cannot be clicked, and any
                // other value enables it.
                if (iconState.IconData.OpenState == 0)
                {
                    GOBoxCollider.enabled = false;
                }
                else
                {
                    GOBoxCollider.enabled = true;
                }
            }
        }

        /// <summary>
        /// 按钮选择
        /// </summary>
        /// <param name="go"></param>
        public void OnSelectMe(GameObject go)
        {
            if (EventOnSelectIconBase != null)
            {
                // Passes the whole GameObject rather than the id; the id is available through
                // NIconBaseId.
                EventOnSelectIconBase(gameObject);
            }
        }

        public void SetSelectState(bool state)
        {
            if (state)
            {
                // A selected item tweens to 0.85 scale over 0.1, and a deselected one tweens back
                // to Vector3.one.
                TweenScale.Begin(gameObject, 0.1f, new Vector3(0.85f, 0.85f));
            }
            else
            {
                TweenScale.Begin(gameObject, 0.1f, Vector3.one);
            }
        }


        public override void Release()
        {
            if (m_uiSelectState != null)
            {
                // The toggle and callback are cleared so nothing stays selected and no old
                // listener is called after release.
                m_uiSelectState.Set(false);
            }
            EventOnSelectIconBase = null;
            base.Release();
        }
    }
}
