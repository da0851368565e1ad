/*
 * Drives the property details popup, which works the same way as the main property panel but uses
 * its own prefab set. Open registers the details window as EUi and five element and list prefabs
 * as EPanel, then hooks FightLogic's property-change event. Close unhooks it. Changes for the
 * player's own sprite are passed on to the view through EventSpritePropertyChange. PropGroup runs
 * a fresh query on each read. The window reports the pop-up level.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteNet;

namespace RENLABEX.Ui
{
    #region 主角属性面板
    public class UiRolePropertyMoreLogic : BomberUiLogicBase
    {
        #region 引用
        // 战斗逻辑对象
        private CMoudlePlay m_iMoudleplay;
        #endregion

        #region 属性

        // 属性详情资源名称-UI
        public const string const_strPropertyWindow
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleAttributWindow/ui_RoleAttribut_DetailsWindow.prefab";

        // 技能资源名称-技能Element
        public const string const_strSkillItem
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/AttributDetails_skillModel.prefab";
        // 属性资源名称-属性Element
        public const string const_strAttrItem
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/AttributDetails_attributeModel.prefab";
        // 技能资源名称-技能Panle
        public const string const_strSkillPanel
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/AttributDetails_ListModel_2.prefab";
        // 属性资源名称-属性Panle
        public const string const_strAttrPanelPath
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/AttributDetails_ListModel_1.prefab";
        // 属性资源名称-白线Model
        public const string const_strWhitelinePath
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleAttributDetails_lineModel.prefab";
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudleplay;
            }
        }

        #region 属性相关
        public List<List<PropertyData>> PropGroup
        {
            get
            {
                // Asks for group id -1 and builds a new array and query on every read. Callers
                // that loop over the result should store it first.
                return m_iMoudleplay.LogicUi.GetRoleInfoWndPropertyGroup(new int[] { -1 });
            }
        }
        #endregion

        public delegate void DelegateSpritePropertyChange(CSprite aSprite, MELRATRADictionary<int, float> arrPropList);
        /// <summary>
        /// Public delegate field that the details view subscribes to. It receives the sprite and
        /// its changed properties only while this logic is open and only for PlayerSelf sprites.
        /// </summary>
        public DelegateSpritePropertyChange EventSpritePropertyChange;

        #endregion

        #region 构造方法
        public UiRolePropertyMoreLogic(CMoudlePlay iMoudleplay)
        {
            m_iMoudleplay = iMoudleplay;
        }
        #endregion

        #region Ui打开关闭

        /// <summary>
        /// 属性详情界面打开
        /// </summary>
        public override void Open()
        {
            // The window prefab is registered as EUi and the element and list prefabs as EPanel,
            // all before base.Open.
            AddNeedResources(const_strPropertyWindow, TUiResourceType.EUi);
            AddNeedResources(const_strSkillItem, TUiResourceType.EPanel);
            AddNeedResources(const_strAttrItem, TUiResourceType.EPanel);
            AddNeedResources(const_strSkillPanel, TUiResourceType.EPanel);
            AddNeedResources(const_strAttrPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWhitelinePath, TUiResourceType.EPanel);

            // This subscription pairs with the removal in Close. Opening twice without closing
            // would attach the handler twice.
            m_iMoudleplay.FightLogic.EventSpritePropertyChange += OnSpritePropertyChange;
            base.Open();            
        }

        /// <summary>
        /// 属性详情界面关闭
        /// </summary>
        public override void Close()
        {
            // Unhooks before base.Close so no change reaches the view after it closes.
            m_iMoudleplay.FightLogic.EventSpritePropertyChange -= OnSpritePropertyChange;
            base.Close();
        }

        #region 响应界面属性点变更
        /// <summary>
        /// 响应界面属性点变更
        /// </summary>
        private void OnSpritePropertyChange(CSprite aSprite, MELRATRADictionary<int, float> arrPropList)
        {
            // Sprites that are not the player's own are ignored.
            if (aSprite.SpriteType != CSprite.ESpriteType.PlayerSelf)
            {
                return ;
            }
            
            if (EventSpritePropertyChange != null)
            {
                EventSpritePropertyChange.Invoke(aSprite, arrPropList);
            }    
        }
        #endregion

        #region imp BomberUiLogicBase

        /// <summary>
        /// Pop-up level, so the window stacks over other windows rather than sitting at the main UI
        /// level.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        #endregion
        #endregion
    }
    #endregion
}
