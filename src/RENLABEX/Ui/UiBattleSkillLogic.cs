/*
 * Builds one SkillModel per server skill entry, loads the window's prefabs and, while open,
 * listens for skill updates from the dragon vein logic. A click on a skill runs three checks in
 * order: max level, then cooldown, then item cost. Each failed check shows a notice and stops; if
 * all pass, a use request goes to the server. A server update finds the model with the same skill
 * id, refreshes its level and cost, shows a notice and may play an effect on the player's own
 * sprite. Close unsubscribes, resets every model and drops the list, so the next Open starts from
 * fresh models.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using BattleSkillInfo = RENLABEX.Game.BattleSkillInfo;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Battle skill window: shows a skill list, checks the level cap, cooldown and cost before
    /// sending a use request, and reacts to server updates.
    /// </summary>
    public class UiBattleSkillLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Both prefab paths are registered in Open, the first as the window and the second as a
        /// panel resource.
        /// </summary>
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_CourseWindow/ui_DragonVein_SkillWindow.prefab";
        public const string const_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_CourseWindow/skill_model.prefab";

        private CMoudlePlay m_iMoudlePlay;
        private List<SkillModel> m_ltSkillModels;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public UiBattleSkillLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public List<SkillModel> LtSkillModels
        {
            get { return m_ltSkillModels;}
        }

        /// <summary>
        /// 开启界面
        /// </summary>
        public void Open(List<BattleSkillInfo> battleSkillInfos)
        {
            // Closing first resets the old models before new ones are built; the Open() call below
            // then sees the window as not showing.
            if (IsShowing)
            {
                Close();
            }
            // The list is always created, so an absent skill list gives an empty window.
            m_ltSkillModels = new List<SkillModel>();
            if (battleSkillInfos!=null)
            {
                for (int i = 0, max = battleSkillInfos.Count; i < max; i++)
                {
                    SkillModel model = new SkillModel();
                    // If the skill id is missing from the config table, SetUp leaves the model
                    // without SkillInfo. Both the update lookup and the click handler then skip
                    // it.
                    model.SetUp(battleSkillInfos[i]);
                    m_ltSkillModels.Add(model);
                }
            }
            Open();
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            // Resources must be registered before base.Open, which is what shows the window.
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPanelPath, TUiResourceType.EPanel, false);
            // Subscribed on each open and removed in Close; every open is preceded by Close when
            // showing, so one handler stays attached.
            MoudlePlay.LogicDragonVein.EventBattleSkillUpdate += HandleBattleSkillUpdate;
            base.Open();
        }

        public override void Close()
        {
            MoudlePlay.LogicDragonVein.EventBattleSkillUpdate -= HandleBattleSkillUpdate;
            if (m_ltSkillModels !=null)
            {
                for (int i = 0,max = m_ltSkillModels.Count; i < max; i++)
                {
                    if (m_ltSkillModels[i] != null)
                    {
                        m_ltSkillModels[i].Reset();
                    }
                }
                // After this, an update that arrives before the next Open finds no list and does
                // nothing.
                m_ltSkillModels = null;
            }
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }




        /// <summary>
        /// Updates from the server for skills not in the list are ignored.
        /// </summary>
        private void HandleBattleSkillUpdate(BattleSkillInfo info)
        {
            if (info==null)
            {
                return;
            }
            if (m_ltSkillModels!=null)
            {
                // Find returns the first match, so if two entries share a skill id, only the first
                // model is updated.
                SkillModel model = m_ltSkillModels.Find(p => p!=null && p.SkillInfo!=null && p.SkillInfo.BattleSkillId == info.BattleSkillId);
                if (model!=null)
                {
                    model.UpdateModel(info);
                    // 播放文顿
                    if (model.ESkillType == SkillModel.SkillType.Buff)
                    {
                        // For Buff skills, para6 is a text id formatted with the total effect. For
                        // example, 3 uses with a para2 of 5 gives "15". Other types pass para6
                        // straight to ShowNotice.
                        MoudlePlay.ShowNotice(
                            CTools.GetTextByStrID(model.SkillData.para6, 
                            new object[] { (model.SkillInfo.UseCount * model.SkillData.para2).ToString() }), 0);
                    }
                    else
                    {
                        MoudlePlay.ShowNotice(model.SkillData.para6, 0);
                    }
                    // 播放特效
                    CPlayerSelfSprite selfSprite = this.MoudlePlay.World.Self;
                    // An effect id of 0 means no effect is played; the effect is shown at the zero
                    // offset.
                    if (selfSprite != null && model.SkillData.pick_effect_id != 0)
                    {
                        selfSprite.PlayEffect(model.SkillData.pick_effect_id, UnityEngine.Vector3.zero);
                    }
                }
            }
        }

        // 点击战力技能
        public void OnClickBattleSkill(SkillModel model)
        {
            // A model whose SetUp found no config or info fails this test, so the click is
            // ignored.
            if (model != null && model.SkillInfo!=null && model.SkillData!=null)
            {
                // At max level only an info notice is shown and no request is sent.
                if (model.IsLevelMax)
                {
                    if (model.ESkillType == SkillModel.SkillType.Buff)
                    {
                        // 弹出 固定文顿 全部技能use_para代表角色能力
                        MoudlePlay.ShowNotice(
                            CTools.GetTextByStrID(model.SkillData.para5,
                            new object[] { (model.SkillInfo.UseCount * model.SkillData.para2).ToString() }), 0);
                    }
                    else
                    {
                        // 弹出 固定文顿（最高等级），全部技能use_para代表使用后的效果
                        MoudlePlay.ShowNotice(model.SkillData.para5, 0);
                    }
                    // Returning here keeps a max-level skill from reaching the cooldown and cost
                    // checks.
                    return;
                }
                // 技能CD
                if (model.SkillInfo.UseCd - CTools.TickCount() > 0)
                {
                    // 文顿
                    MoudlePlay.ShowNotice(90162088, 0);
                    return;
                }
                // 测试判断升级的材料是否足够
                if (model.NextLevelCost != null
                    && MoudlePlay.ItemLogic.GetItemCountIgnoreBind(model.NextLevelCost.nItemDataID, true) < model.NextLevelCost.nNumber)
                {
                    // 文顿
                    MoudlePlay.ShowNotice(
                        CTools.GetTextByStrID(90162077, new object[] { model.NextLevelCost.aItemData.name }), 0);
                    // A model with no NextLevelCost skips this check and goes straight to the
                    // request.
                    return;
                }
                // 发送协议
                MoudlePlay.LogicDragonVein.SendUseBattleSkillMsg(model.SkillInfo.BattleSkillId);
            }
        }



        /// <summary>
        /// 技能模型
        /// </summary>
        public class SkillModel : DataModel
        {
            /// <summary>
            /// SetUp casts the config type straight to this enum, so a type number with no member
            /// here still becomes a SkillType and matches none of the named cases.
            /// </summary>
            public enum SkillType
            {
                None,       //无
                Buff,       //buff
                CallCar,    //坐骑
                CallMonster,//召唤
                Use = 4,
            }
            BattleSkillInfo m_aSkillInfo;
            BattleSkillData m_aSkillData;
            bool m_bIsLevelMax;
            ItemNeed m_aNextLevelCost;
            SkillType m_eSkillType;

            public BattleSkillInfo SkillInfo { get { return m_aSkillInfo; } }
            public BattleSkillData SkillData { get { return m_aSkillData; } }
            public bool IsLevelMax { get { return m_bIsLevelMax; } }
            public ItemNeed NextLevelCost { get { return m_aNextLevelCost; } }
            public SkillType ESkillType
            {
                get { return m_eSkillType; }
            }

            /// <summary>
            /// 启动模块
            /// </summary>
            /// <param name="info"></param>
            public void SetUp(BattleSkillInfo info)
            {
                if (info == null)
                {
                    return;
                }
                // When the id is not in the table, TryGetValue sets m_aSkillData to null and
                // UpdateModel is not called. SkillInfo therefore stays null and the type stays at
                // its default.
                if (AData<BattleSkillData>.Dict.TryGetValue(info.BattleSkillId, out m_aSkillData))
                {
                    // The cast relies on the config's type numbers matching the enum's values,
                    // such as 1 for Buff and 4 for Use.
                    m_eSkillType = (SkillType)m_aSkillData.type;
                    UpdateModel(info);
                }
            }

            /// <summary>
            /// 更新模块
            /// </summary>
            /// <param name="info"></param>
            public void UpdateModel(BattleSkillInfo info)
            {
                if (info == null)
                {
                    return;
                }
                m_aSkillInfo = info;
                if (m_aSkillData != null)
                {
                    // cost_type holds one cost per level, so UseCount at or beyond its length
                    // means max level; 3 entries and 3 uses is max.
                    m_bIsLevelMax = m_aSkillData.cost_type.Length <= info.UseCount;
                    if (!m_bIsLevelMax)
                    {
                        // The cost for the next use is the entry indexed by the current use count.
                        m_aNextLevelCost = m_aSkillData.cost_type[info.UseCount].costItem;
                    }
                }
                // ChangeNotify runs even without config data, so listeners still see the new
                // server info.
                ChangeNotify();
            }

            /// <summary>
            /// 重置模块
            /// </summary>
            public override void Reset()
            {
                // Every cached field is cleared, so a reset model holds no server info or config
                // and has no type.
                base.Reset();
                m_aSkillData = null;
                m_bIsLevelMax = false;
                m_aNextLevelCost = null;
                m_eSkillType = SkillModel.SkillType.None;
                m_aSkillInfo = null;
            }
        }
    }
}
