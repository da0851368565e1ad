/*
 * Drives the main character's property panel and passes property changes from combat to its view.
 * Open registers the main window prefab and eleven panel prefabs, then hooks the fight logic's
 * sprite-property-change event before calling base.Open. Close unhooks that event before
 * base.Close. Each incoming change is checked, and only changes for the player's own sprite are
 * passed on through EventSpritePropertyChange. The property-group getters ask the module's UI
 * logic again on every read. The class can also open the property details window or the peak-level
 * point window.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteNet;
namespace RENLABEX.Ui
{
    #region 主角属性面板
    public class UiRolePropertyLogic : UiFrameViewLogic
    {
        #region 引用
        // 战斗逻辑对象
        private CMoudlePlay m_iMoudleplay;
        #endregion

        #region 属性
       
        // 属性资源名称-UI
        public const string const_strPropertyWindow
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_Role_AttributWindow.prefab";
        // 技能资源名称-技能Element
        public const string const_strSkillItem
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_Skill_Model.prefab";
        // 属性资源名称-属性Element
        public const string const_strAttrItem
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/Role_attribute_MODEL.prefab";
        // 技能资源名称-技能Panle
        public const string const_strSkillPanel
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_SkillList_Model.prefab";
        // 属性资源名称-属性Panle
        public const string const_strAttrPanelPath
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_attribute_Model.prefab";
        // 属性资源名称-白线Model
        public const string const_strWhitelinePath
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttribut_LineModel.prefab";

        //角色参数Model
        public const string const_strRoleParamModelPath
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleInfo_RoleInfoModel.prefab";

        /// <summary>
        /// The signature matches OnSpritePropertyChange, which is attached to FightLogic's event,
        /// so a view handler receives exactly what the fight logic reported.
        /// </summary>
        public delegate void DelegateSpritePropertyChange(CSprite aSprite, MELRATRADictionary<int, float> arrPropList);
        /// <summary>
        /// This is a plain public delegate field, not an event, so views attach handlers with +=.
        /// It fires only while this logic is hooked to FightLogic, from Open until Close, and only
        /// for PlayerSelf sprites.
        /// </summary>
        public DelegateSpritePropertyChange EventSpritePropertyChange;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudleplay;
            }
        }

        #region 属性相关
        /// <summary>
        /// Every read builds a new id array and runs the group query again, and nothing is cached.
        /// A caller that iterates the result several times should keep the returned list. Groups
        /// come back for ids 1, 2 and 6, in that order.
        /// </summary>
        public List<List<PropertyData>> PropGroup
        {
            get
            {
                return m_iMoudleplay.LogicUi.GetRoleInfoWndPropertyGroup(new int[]{1, 2, 6});
            }
        }

        /// <summary>
        /// Works like PropGroup, with its own query on each read, but asks only for group id 3.
        /// </summary>
        public List<List<PropertyData>> AllPropGroup
        {
            get
            {
                return m_iMoudleplay.LogicUi.GetRoleInfoWndPropertyGroup(new int[]{3});
            }
        }
        #endregion

        #endregion

        #region 构造方法
        /// <summary>
        /// The module is stored without a null check, and every other member dereferences it.
        /// </summary>
        public UiRolePropertyLogic(CMoudlePlay iMoudleplay)
        {
            m_iMoudleplay = iMoudleplay;
        }
        #endregion

        #region Ui打开关闭

        /// <summary>
        /// These five detail-view paths hold the same values as the constants in
        /// UiRolePropertyMoreLogic. Loading them here lets this panel create detail elements as
        /// well.
        /// </summary>
        public const string const_strAllSkillItem
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/AttributDetails_skillModel.prefab";

        public const string const_strAllAttrItem
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/AttributDetails_attributeModel.prefab";

        public const string const_strAllSkillPanel
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/AttributDetails_ListModel_2.prefab";

        public const string const_strAllAttrPanelPath
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/AttributDetails_ListModel_1.prefab";

        public const string const_strAllWhitelinePath
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttributDetails_lineModel.prefab";

        /// <summary>
        /// 主角属性界面打开
        /// </summary>
        public override void Open()
        {
            // The window prefab is registered as EUi and every other prefab as EPanel. All of them
            // are registered before base.Open runs.
            AddNeedResources(const_strPropertyWindow, TUiResourceType.EUi);
            AddNeedResources(const_strSkillItem, TUiResourceType.EPanel);
            AddNeedResources(const_strAttrItem, TUiResourceType.EPanel);
            AddNeedResources(const_strSkillPanel, TUiResourceType.EPanel);
            AddNeedResources(const_strAttrPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWhitelinePath, TUiResourceType.EPanel);
            AddNeedResources(const_strAllSkillItem, TUiResourceType.EPanel);
            AddNeedResources(const_strAllAttrItem, TUiResourceType.EPanel);
            AddNeedResources(const_strAllSkillPanel, TUiResourceType.EPanel);
            AddNeedResources(const_strAllAttrPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strAllWhitelinePath, TUiResourceType.EPanel);
            AddNeedResources(const_strRoleParamModelPath, TUiResourceType.EPanel);

            // Each Open adds one handler and each Close removes one. Calling Open and Close in
            // pairs keeps exactly one subscription.
            m_iMoudleplay.FightLogic.EventSpritePropertyChange += OnSpritePropertyChange;
            base.Open();            
        }

        /// <summary>
        /// 主角属性界面关闭
        /// </summary>
        public override void Close()
        {
            // The handler is removed before base.Close, so no change is forwarded to a closing
            // view.
            m_iMoudleplay.FightLogic.EventSpritePropertyChange -= OnSpritePropertyChange;
            base.Close();
        }

        #region 界面属性变更服务器返回
        /// <summary>
        /// 验证界面是否可以打开
        /// </summary>
        public override bool VerifyOpen()
        {
            // The panel is refused while the player is on the battle server. A notice is shown and
            // false is returned, so the open does not go ahead.
            if (MoudlePlay.bInBattleServer)
            {
                // 在战斗服中不能操作
                MoudlePlay.ShowNotice(90099269);
                return false;
            }
            return true;

        }

        private void OnSpritePropertyChange(CSprite aSprite, MELRATRADictionary<int, float> arrPropList)
        {
            // Changes for any other sprite type, such as monsters or other players, are dropped
            // here.
            if (aSprite.SpriteType != CSprite.ESpriteType.PlayerSelf)
            {
                return ;
            }
            
            // The field may have no handlers when no view has subscribed, and then nothing is
            // invoked.
            if (EventSpritePropertyChange != null)
            {
                EventSpritePropertyChange.Invoke(aSprite, arrPropList);
            }    
        }
        #endregion

        //打开属性详情界面
        public void OpenMoreProperty()
        {
            // A new details logic is built on every call, and this class keeps no reference to it.
            // Closing it is up to that instance.
            UiRolePropertyMoreLogic aUiRolePropertyMoreLogic = new UiRolePropertyMoreLogic(m_iMoudleplay);
            aUiRolePropertyMoreLogic.Open();
        }

        //打开属性加点界面
        public void OpenPeakLevelAddProperty()
        {
            // Uses the module's shared point-allocation window instead of creating a new one.
            MoudlePlay.UiPeakLevelAddPropertyPoint.Open();
        }

        #endregion
    }
    #endregion
}
