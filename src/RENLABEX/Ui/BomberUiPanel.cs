/*
 * Base component for UI panels. Each instance registers with BomberUiManager under its runtime
 * type name when OnSpawned runs and unregisters when OnDespawned runs, so GetBomberPanelByName can
 * find it. Subclasses override the empty virtual hooks for init, show, reconnect, depth and table
 * updates.
 */
using UnityEngine;
using LiteCommon;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    public class BomberUiPanel : MonoBehaviour
    {
        public bool m_setColorA = false;
        public float m_ColorA = 0f;

        protected string strTypeName = "";
        /// <summary>
        /// GetType returns the runtime type, so a subclass registers under its own full type name,
        /// namespace included, rather than under BomberUiPanel.
        /// </summary>
        public BomberUiPanel()
        {
            strTypeName = this.GetType().ToString();
        }

        private BomberUiLogicBase uiLogic = null; 
        public BomberUiLogicBase UiLogic
        {
            get { return uiLogic; }
            set { uiLogic = value; }
        }

        [HideInInspector]
        protected Texture2D mBlurTexture;

        [HideInInspector]
        public BomberUiPanel ParentPanel = null;


        protected void OnSpawned()
        {
            BomberUiManager.Instance.AddBomberPanel(strTypeName, this);
        }

        /// <summary>
        /// The logic is also dropped on despawn, so a reused instance starts without the logic of
        /// its previous use.
        /// </summary>
        protected void OnDespawned()
        {
            BomberUiManager.Instance.RemoveBomberPanel(strTypeName, this);
            uiLogic = null;
        }

        public virtual void Release()
        {
            this.UiLogic = null;
        }

        public virtual void Init()
        {
        }

        public virtual void ShowFinished()
        {
        }

        public virtual void ReconnectRefresh()
        {
        }

        public virtual void AddTableItem()
        {
        }

        public virtual void AddTableItem(int key)
        {
        }

        public virtual void RemoveTableItem()
        {
        }

        public virtual void RemoveTableItem(int key)
        {
        }

        /// <summary>
        /// 设置窗口子界面深度
        /// </summary>
        public virtual void SetWindowDepth(int nDepth)
        {

        }
        /// <summary>
        /// 刷新窗口Z值
        /// </summary>
        public virtual void RefreshWindowZ()
        {

        }
    }
}
