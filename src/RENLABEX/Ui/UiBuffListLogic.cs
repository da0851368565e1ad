/*
 * Open queues two prefabs, the window as a UI resource and the list item as a panel resource, and
 * then lets the base class load them. Buffs are read from the world's Self sprite on each call and
 * are not cached here. A clicked buff goes to one tips window that is created on first use.
 */
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Buff list window. It reads the player sprite's buffs and opens a shared tips window on
    /// demand.
    /// </summary>
    public class UiBuffListLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Item prefab path, registered as a panel resource in Open, unlike the window prefab,
        /// which is registered as a UI resource.
        /// </summary>
        public const string const_StrBuffListItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BuffListWindow/BuffListWindow_BuffListModel.prefab";
        
        #region Ref
            private CMoudlePlay m_iMoudlePlay;
            private UiBuffTipsLogic m_aBuffTipsLogic;
        #endregion

        #region Out Ref

            public CSprite SelfSprite
            {
                get
                {
                    // Yields null while the module or its world is missing, so there is no sprite
                    // to read buffs from yet.
                    if (null != m_iMoudlePlay && null != m_iMoudlePlay.World)
                        return m_iMoudlePlay.World.Self;
                    return null;
                }
            }
        #endregion


        #region Ctrl
            private string m_strWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BuffListWindow/ui_BuffListWindow.prefab";
        #endregion


        public UiBuffListLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
        
        public override void Open()
        {
            //加载UI模型
            AddNeedResources(m_strWndPath, TUiResourceType.EUi);
            //加载子模型
            AddNeedResources(const_StrBuffListItem, TUiResourceType.EPanel);

           
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }
    
        /// <summary>
        /// 因为Buff的数量可能没这么快加载回来，所以只能返回一个链表
        /// </summary>
        /// <returns></returns>
        public List<CBuffData> GetBuffList()
        {
            CSprite self = SelfSprite;
            // Callers must handle null, meaning no Self sprite, as well as a list that may still
            // be empty.
            if (null == self)
                return null;
            return self.BuffList;

        }
 
        public void OpenBuffTips(CBuffData aData)
        {
            // One tips logic is created lazily and reused for every buff clicked.
            if (null == m_aBuffTipsLogic)
                m_aBuffTipsLogic = new UiBuffTipsLogic(m_iMoudlePlay);
            // Reopening replaces the buff the tips showed before and passes no close callback, so
            // any earlier callback is cleared.
            m_aBuffTipsLogic.Open(aData);
        }
     
    }
}
